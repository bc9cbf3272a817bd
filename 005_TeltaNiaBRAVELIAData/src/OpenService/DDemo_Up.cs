/*
 * A serializable data holder for a user name and an enrollment flag, built on the shared
 * BaseSerializableData base typed to itself; ToString hands the whole instance to ToStringSupport
 * rather than listing fields by hand.
 */
using System;

using TeltaNia.Common.Interfaces;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Exceptions;

using TeltaNia.Common.Util; 

namespace TeltaNia.BRAVELIA.Data.OpenService
{
    [Serializable] 
    public class DDemo_Up : BaseSerializableData<DDemo_Up>
    {
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(DDemo_Up));

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zUserName;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool zIsUserEnrolled;



        /// <summary>
        /// The text comes entirely from ToStringSupport given this instance; no field is formatted
        /// in this method.
        /// </summary>
        public override string ToString()
        {
            return new ToStringSupport().ToString(this);    
        }

        //////////////////////////////////////////////////////////////////////////     
        #region Properties
        public string UserName { [System.Diagnostics.DebuggerStepThrough()]get { return this.zUserName; } [System.Diagnostics.DebuggerStepThrough()]set { this.zUserName = value; } }
        /// <summary>
        /// Both properties pass straight through to their fields with no checks, and IsUserEnrolled
        /// starts out false.
        /// </summary>
        public bool IsUserEnrolled { [System.Diagnostics.DebuggerStepThrough()]get { return this.zIsUserEnrolled; } [System.Diagnostics.DebuggerStepThrough()]set { this.zIsUserEnrolled = value; } }
        #endregion
        //////////////////////////////////////////////////////////////////////////       
    }
}
