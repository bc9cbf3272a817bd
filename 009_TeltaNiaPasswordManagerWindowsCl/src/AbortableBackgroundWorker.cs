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
            // thread; before DoWork starts they do nothing.
            workerThread = Thread.CurrentThread;
            ManagedThreadId = Thread.CurrentThread.ManagedThreadId;

            try
            {
                base.OnDoWork(e);
            }
            catch (ThreadAbortException)
            {
            }
            catch (ThreadInterruptedException)
            {
                // An interrupted run is reported to RunWorkerCompleted as cancelled instead of as
                // an error.
                e.Cancel = true;
            }
        }
        internal void Abort()
        {
            if (workerThread != null)
            {
                // Set before the call, so the flag is already true when the work thread sees the
                // exception.
                IsAborted = true;
                workerThread.Abort();
            }
        }
        internal void Interrupt()
        {
            if (workerThread != null)
            {
                IsAborted = true;
                workerThread.Interrupt();
            }
        }
        internal void Join()
        {
            if (workerThread != null)
            {
                // Blocks until the captured thread ends; that thread is a pool thread, so it may
                // keep running other work after DoWork returns.
                workerThread.Join();
            }
        }
    }
}
