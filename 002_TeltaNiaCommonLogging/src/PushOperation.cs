/*
 * Swaps the log4net thread-context "Operation" property for a new label and puts the old one back
 * on Dispose, so a using block scopes the label. Nested instances must be disposed innermost
 * first.
 */
namespace TeltaNia.Common.Logging
{
    using System;
    using System.Diagnostics;

    using log4net;

    public class PushOperation : IDisposable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zOldOperation;

        public void Dispose()
        {
            log4net.ThreadContext.Properties["Operation"] = OldOperation;
        }

        public PushOperation(string _Text)
        {
            OldOperation = log4net.ThreadContext.Properties["Operation"] as string;
            // A missing or non-string old value is restored as "Default".
            if (OldOperation == null)
            {
                OldOperation = "Default";
            }

            log4net.ThreadContext.Properties["Operation"] = _Text;
        }

        public string OldOperation
        {
            [DebuggerStepThrough]
            get
            {
                return zOldOperation;
            }
            [DebuggerStepThrough]
            protected set
            {
                zOldOperation = value;
            }
        }
    }
}
