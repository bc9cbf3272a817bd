/*
 * Returns ResponseTwo and ErrorCode strings in a BasicDataOutFS-derived data object. Each getter
 * replaces a null field with string.Empty and stores it.
 */
namespace TeltaNia.BRAVELIA.Data.Addon
{
    using TeltaNia.BRAVELIA.Data.FromServer;
    using System;
    using System.Diagnostics;

    [Serializable]
    public class DCheckPointRecovery3FS : BasicDataOutFS<DCheckPointRecovery3FS>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zResponseTwo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zErrorCode;

        public string ResponseTwo
        {
            // A field set to null reads back as "" on the next get, and it holds "" from then on
            // until it is set again.
            [DebuggerStepThrough]
            get => 
                this.zResponseTwo ?? (this.zResponseTwo = string.Empty);
            [DebuggerStepThrough]
            set
            {
                this.zResponseTwo = value;
            }
        }

        public string ErrorCode
        {
            [DebuggerStepThrough]
            get => 
                this.zErrorCode ?? (this.zErrorCode = string.Empty);
            [DebuggerStepThrough]
            set
            {
                this.zErrorCode = value;
            }
        }
    }
}
