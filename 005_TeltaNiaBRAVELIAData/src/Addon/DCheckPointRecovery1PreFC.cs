/*
 * Holds one user name in a serializable data object built on the generic base. The getter returns
 * string.Empty whenever the stored name is null or empty, and it does not write that value back,
 * so readers never see null.
 */
namespace TeltaNia.BRAVELIA.Data.Addon
{
    using System;
    using System.Diagnostics;

    [Serializable]
    public class DCheckPointRecovery1PreFC : BaseSerializableData<DCheckPointRecovery1PreFC>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _username;

        public string Username
        {
            [DebuggerStepThrough]
            get
            {
                if (!string.IsNullOrEmpty(this._username))
                {
                    return this._username;
                }
                return string.Empty;
            }
            [DebuggerStepThrough]
            set
            {
                this._username = value;
            }
        }
    }
}
