/*
 * Bundles four strings (Username, HelperId, Challenge and RemoteHelpType) and a SendSms flag in
 * one serializable data object on the generic base. Each string getter swaps null for string.Empty
 * and keeps it, so callers can read the strings without null checks. Setters store whatever they
 * are given, null included, and the next read turns that null back into an empty string. SendSms
 * stays false until it is set.
 */
namespace TeltaNia.BRAVELIA.Data.Addon
{
    using System;
    using System.Diagnostics;

    [Serializable]
    public class DCheckPointRecovery2FC : BaseSerializableData<DCheckPointRecovery2FC>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zUsername;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zHelperId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zChallenge;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zRemoteHelpType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool zSendSms;

        public string Username
        {
            // The assignment inside ?? writes "" into the field once, on the first read of a fresh
            // instance or after null was set. The HelperId, Challenge and RemoteHelpType getters
            // work the same way.
            [DebuggerStepThrough]
            get => 
                this.zUsername ?? (this.zUsername = string.Empty);
            [DebuggerStepThrough]
            set
            {
                this.zUsername = value;
            }
        }

        public string HelperId
        {
            [DebuggerStepThrough]
            get => 
                this.zHelperId ?? (this.zHelperId = string.Empty);
            [DebuggerStepThrough]
            set
            {
                this.zHelperId = value;
            }
        }

        public string Challenge
        {
            [DebuggerStepThrough]
            get => 
                this.zChallenge ?? (this.zChallenge = string.Empty);
            [DebuggerStepThrough]
            set
            {
                this.zChallenge = value;
            }
        }

        public string RemoteHelpType
        {
            [DebuggerStepThrough]
            get => 
                this.zRemoteHelpType ?? (this.zRemoteHelpType = string.Empty);
            [DebuggerStepThrough]
            set
            {
                this.zRemoteHelpType = value;
            }
        }

        public bool SendSms
        {
            [DebuggerStepThrough]
            get => 
                this.zSendSms;
            [DebuggerStepThrough]
            set
            {
                this.zSendSms = value;
            }
        }
    }
}
