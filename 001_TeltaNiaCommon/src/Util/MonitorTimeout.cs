using System;
using System.Threading;

namespace TeltaNia.Common.Util
{

	public static class MonitorTimeout
	{

		public delegate void CallBackAction();

		delegate void Wrapper();

		/// <summary>
		/// execute a method and generate a TimeoutException if the method does not finish by its own within the timeout.
		/// Tries to abort workling thread, but uncertain action (aborting in the middle of locks...)
		/// Your method should write a log or trace or whatever so you can see whats going on
		/// The trace should end up in the selected listener
		/// FYI: if you run this from Visual Studio the "DefaultTraceListener" catches everything even if you specify another listener
		/// </summary>
		public static void ExecuteMethodCall(int _TimeoutMilliSeconds, CallBackAction _CallBackAction)
		{
			// Captured by the wrapper so the timeout branch can abort the thread that actually
			// runs the callback.
			Thread workingThread = null;
			var startLock = new object();
			var timedOut = false;

			var wrapper =
				(Wrapper)
					delegate
					{
						lock (startLock)
						{
							if (timedOut)
							{
								return;
							}
							workingThread = Thread.CurrentThread;
						}
						_CallBackAction.Invoke();
					};

			// BeginInvoke runs the wrapper on a thread-pool thread, and the caller blocks below
			// for at most the timeout.
			var resultValue = wrapper.BeginInvoke(null, null);

			if (resultValue.AsyncWaitHandle.WaitOne(_TimeoutMilliSeconds, false))
			{
				// EndInvoke rethrows on the caller any exception the callback raised on the worker
				// thread.
				wrapper.EndInvoke(resultValue);
			}
			else
			{
				lock (startLock)
				{
					timedOut = true;
					if (workingThread == null)
					{
						throw new TimeoutException(string.Format("Method call did not start within timeout of {0} ms", _TimeoutMilliSeconds));
					}
				}
				workingThread.Abort();

				// Polls once a second, so the caller can wait about 10 more seconds before the
				// TimeoutException is thrown.
				var maxWaitForAbort = 10;

				while (!resultValue.IsCompleted && maxWaitForAbort-- > 0)
				{
					Thread.Sleep(1000);
				}

				// Both outcomes throw TimeoutException, and only the message differs.
				if (resultValue.IsCompleted)
				{
					throw new
						TimeoutException(
										string.Format("Thread {1} aborted successfully after Timout of {0} ms",
													  _TimeoutMilliSeconds, workingThread.Name ?? workingThread.ManagedThreadId.ToString()))
					;
				}
				throw new
					TimeoutException(
									string.Format("Unable to abort thread {1} after timout of {0} ms",
												  _TimeoutMilliSeconds, workingThread.Name ?? workingThread.ManagedThreadId.ToString()))
				;
			}

		}

	}
}
