using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TeltaNia.Crypto.Contract;

namespace TeltaNia.PasswordManager.WindowsClient.Common
{
    /// <summary>
    /// BackgroundWorker that can also abort or interrupt its work thread and wait for it; IsAborted
    /// tells whether the work was stopped that way rather than by normal cancellation.
    /// </summary>
    class AbortableBackgroundWorker : BackgroundWorker
    {
        private Thread workerThread;
        private readonly ManualResetEvent workDone = new ManualResetEvent(true);

        int zManagedThreadId;
        internal int ManagedThreadId
        {
            get
            {
                return zManagedThreadId;
            }
            private set
            {
                zManagedThreadId = value;
            }
        }

        bool zIsAborted;
        internal bool IsAborted
        {
            get
            {
                return zIsAborted;
            }
            private set
            {
                zIsAborted = value;
            }
        }
        protected override void OnDoWork(DoWorkEventArgs e)
        {            
            // Captured on the pool thread running DoWork, so Abort, Interrupt and Join act on that
            // thread; before DoWork starts or after it ends they do nothing.
            workDone.Reset();
            workerThread = Thread.CurrentThread;
            ManagedThreadId = Thread.CurrentThread.ManagedThreadId;

            try
            {
                base.OnDoWork(e);
            }
            catch (ThreadAbortException)
            {
                e.Cancel = true;
                Thread.ResetAbort();
            }
            catch (ThreadInterruptedException)
            {
                // An interrupted run is reported to RunWorkerCompleted as cancelled instead of as
                // an error.
                e.Cancel = true;
            }
            finally
            {
                workerThread = null;
                workDone.Set();
            }
        }
        internal void Abort()
        {
            Thread thread = workerThread;
            if (thread != null)
            {
                // Set before the call, so the flag is already true when the work thread sees the
                // exception.
                IsAborted = true;
                thread.Abort();
            }
        }
        internal void Interrupt()
        {
            Thread thread = workerThread;
            if (thread != null)
            {
                IsAborted = true;
                thread.Interrupt();
            }
        }
        internal void Join()
        {
            // Blocks until DoWork returns; before DoWork starts or after it ends the event is
            // set, so this returns at once.
            workDone.WaitOne();
        }
    }
}
