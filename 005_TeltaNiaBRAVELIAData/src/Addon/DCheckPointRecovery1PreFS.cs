/*
 * Carries a user name and an SMS-enable flag in a data object derived from BasicDataOutFS; the
 * base class's namespace is imported for that. Both properties are plain stored values, except
 * that the name getter replaces null.
 */
namespace TeltaNia.BRAVELIA.Data.Addon
{
    using TeltaNia.BRAVELIA.Data.FromServer;
    using System;
    using System.Diagnostics;

    [Serializable]
    public class DCheckPointRecovery1PreFS : BasicDataOutFS<DCheckPointRecovery1PreFS>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _username;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _enableSendSms = false;

        public string Username
        {
            [DebuggerStepThrough]
            get
            {
                // The ?? assignment runs only while the field is null, so the first read stores ""
                // in the field and later reads return it. An empty string that was set in is
                // returned as it is.
                return (this._username ?? (this._username = string.Empty));
            }
            [DebuggerStepThrough]
            set
            {
                this._username = value;
            }
        }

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
    }
}
