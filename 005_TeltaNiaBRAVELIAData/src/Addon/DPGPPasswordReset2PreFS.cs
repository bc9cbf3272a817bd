/*
 * Returns a recovery token, a temporary domain password, a flag for SMS delivery and the mobile
 * number used, in a BasicDataOutFS-derived data object. The token and password getters swap null
 * for a stored string.Empty. The flag and the number are plain stored values. The Rendering
 * attribute from TeltaNia.Common.Util marks the password with PlainText and PersonalInformation.
 */
namespace TeltaNia.BRAVELIA.Data.Addon
{
    using TeltaNia.Common.Util;
    using TeltaNia.BRAVELIA.Data.FromServer;
    using System;
    using System.Diagnostics;

    [Serializable]
    public class DPGPPasswordReset2PreFS : BasicDataOutFS<DPGPPasswordReset2PreFS>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zPGPRecoveryToken;
        /// <summary>
        /// The attribute is placed on both the field and the property. Code that reads attributes
        /// from either member finds the same two flags, combined with a bitwise OR.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Rendering(RenderingInstruction.PlainText | RenderingInstruction.PersonalInformation)]
        private string zTemporaryDomainPassword;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool zIsSentBySms;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zMobileNumberSentTo;

        public string PGPRecoveryToken
        {
            [DebuggerStepThrough]
            get => 
                this.zPGPRecoveryToken ?? (this.zPGPRecoveryToken = string.Empty);
            [DebuggerStepThrough]
            set
            {
                this.zPGPRecoveryToken = value;
            }
        }

        [Rendering(RenderingInstruction.PlainText | RenderingInstruction.PersonalInformation)]
        public string TemporaryDomainPassword
        {
            [DebuggerStepThrough]
            get => 
                this.zTemporaryDomainPassword ?? (this.zTemporaryDomainPassword = string.Empty);
            [DebuggerStepThrough]
            set
            {
                this.zTemporaryDomainPassword = value;
            }
        }

        public bool IsSentBySms
        {
            [DebuggerStepThrough]
            get => 
                this.zIsSentBySms;
            [DebuggerStepThrough]
            set
            {
                this.zIsSentBySms = value;
            }
        }

        public string MobileNumberSentTo
        {
            // This getter does no null replacement, so an unset number reads as null even when
            // IsSentBySms is true.
            [DebuggerStepThrough]
            get => 
                this.zMobileNumberSentTo;
            [DebuggerStepThrough]
            set
            {
                this.zMobileNumberSentTo = value;
            }
        }
    }
}
