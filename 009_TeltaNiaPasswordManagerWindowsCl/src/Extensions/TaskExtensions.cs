using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace TeltaNia.PasswordManager.WindowsClient.Common.Extensions
{
    /// <summary>
    /// Lets a pending web request be given up on a timeout or a cancellation.
    /// </summary>
    internal static class TaskExtensions
    {
        /// <summary>
        /// Waits for the response at most timeout milliseconds (no limit when 0 or less). A timeout
        /// ends in a TimeoutException "Timeout", a cancellation of the token in an
        /// OperationCanceledException "Cancellation"; either way the request is aborted first when
        /// abortOnCancellation is set. Faults of the request itself pass through unchanged.
        /// </summary>
        internal static async Task<WebResponse> WithCancellation(this Task<WebResponse> task, CancellationToken cancellationToken, Action abort, int timeout, bool abortOnCancellation)
        {
            TaskCompletionSource<bool> cancelled = new TaskCompletionSource<bool>();
            using (cancellationToken.Register(() => cancelled.TrySetResult(true)))
            {
                Task delay = timeout > 0 ? Task.Delay(timeout) : Task.Delay(Timeout.Infinite);
                Task finished = await Task.WhenAny(task, delay, cancelled.Task).ConfigureAwait(false);
                if (finished == task)
                {
                    return await task.ConfigureAwait(false);
                }
                if (abortOnCancellation && abort != null)
                {
                    abort();
                }
                if (finished == delay)
                {
                    throw new TimeoutException("Timeout");
                }
                throw new OperationCanceledException("Cancellation");
            }
        }
    }
}
