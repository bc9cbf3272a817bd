/*
 * Returns two strings, ResponseTwo and ErrorCode, in a BasicDataOutFS-derived data object. Both
 * getters return string.Empty in place of null, but they do it in different ways.
 */
namespace TeltaNia.BRAVELIA.Data.Addon
{
    using TeltaNia.BRAVELIA.Data.FromServer;
    using System;
    using System.Diagnostics;

    [Serializable]
    public class DCheckPointRecovery2FS : BasicDataOutFS<DCheckPointRecovery2FS>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _responseTwo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zErrorCode;

        public string ResponseTwo
        {
            [DebuggerStepThrough]
            get
            {
                // Both null and "" come back as string.Empty, and the field is left untouched. The
                // ErrorCode getter below differs: it stores its replacement on the first read.
                if (!string.IsNullOrEmpty(this._responseTwo))
                {
                    return this._responseTwo;
                }
                return string.Empty;
            }
            [DebuggerStepThrough]
            set
            {
                this._responseTwo = value;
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
