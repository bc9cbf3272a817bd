/*
 * Carries an SMS-enable flag and a first response string in a BasicDataOutFS-derived data object.
 * Both are plain stored values.
 */
namespace TeltaNia.BRAVELIA.Data.Addon
{
    using TeltaNia.BRAVELIA.Data.FromServer;
    using System;
    using System.Diagnostics;

    [Serializable]
    public class DCheckPointRecovery2PreFS : BasicDataOutFS<DCheckPointRecovery2PreFS>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _enableSendSms = false;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _responseOne;

        public bool EnableSendSms
        {
            [DebuggerStepThrough]
            get
            {
                return this._enableSendSms;
            }
            [DebuggerStepThrough]
            set
            {
                this._enableSendSms = value;
            }
        }

        public string ResponseOne
        {
            [DebuggerStepThrough]
            get
            {
                // Unlike the string getters in the nearby check-point types, this one does no null
                // replacement, so a ResponseOne that was never set reads as null.
                return this._responseOne;
            }
            [DebuggerStepThrough]
            set
            {
                this._responseOne = value;
            }
        }
    }
}
