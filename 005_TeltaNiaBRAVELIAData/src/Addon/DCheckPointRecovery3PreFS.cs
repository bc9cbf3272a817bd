/*
 * Carries a user name, two response strings and a challenge in a BasicDataOutFS-derived data
 * object. All four properties store and return their fields unchanged, so unset values read as
 * null rather than as an empty string. This differs from the defaulting getters in
 * DCheckPointRecovery3FS.
 */
namespace TeltaNia.BRAVELIA.Data.Addon
{
    using TeltaNia.BRAVELIA.Data.FromServer;
    using System;
    using System.Diagnostics;

    [Serializable]
    public class DCheckPointRecovery3PreFS : BasicDataOutFS<DCheckPointRecovery3PreFS>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _username;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _responseOne;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _responseTwo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _challenge;

        /// <summary>
        /// This property is spelled UserName, while the other check-point types expose Username.
        /// Because C# names are case-sensitive, any code that matches members by exact name treats
        /// the two as different.
        /// </summary>
        public string UserName
        {
            [DebuggerStepThrough]
            get
            {
                return this._username;
            }
            [DebuggerStepThrough]
            set
            {
                this._username = value;
            }
        }

        public string ResponseOne
        {
            [DebuggerStepThrough]
            get
            {
                return this._responseOne;
            }
            [DebuggerStepThrough]
            set
            {
                this._responseOne = value;
            }
        }

        public string ResponseTwo
        {
            [DebuggerStepThrough]
            get
            {
                return this._responseTwo;
            }
            [DebuggerStepThrough]
            set
            {
                this._responseTwo = value;
            }
        }

        public string Challenge
        {
            [DebuggerStepThrough]
            get
            {
                return this._challenge;
            }
            [DebuggerStepThrough]
            set
            {
                this._challenge = value;
            }
        }
    }
}
