/*
 * A user identity made of organization ID, user context ID, user ID and a free-form AdditionalData
 * string, usable through IIdentityUser and the BaseSerializableData base. Equality with another
 * user and the copy constructor both work on the three ID values only, so AdditionalData neither
 * affects comparison nor survives copying.
 */
using System;
using TeltaNia.Common.Interfaces;
using TeltaNia.Common.Logging;

using TeltaNia.Common.Util; 

namespace TeltaNia.BRAVELIA.Data.OpenService
{
    public class DUserIdentification : BaseSerializableData<DUserIdentification>, IIdentityUser
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zUserID;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zOrganizationID;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zUserContextID;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string zAdditionalData;
        

        //////////////////////////////////////////////////////////////////////////
        #region IIdentityUser Members
        #region IIdentityOrganization Members
        #region Properties
        public string UserID { [System.Diagnostics.DebuggerStepThrough()]get { return this.zUserID; } [System.Diagnostics.DebuggerStepThrough()]set { this.zUserID = value; } }
        /// <summary>
        /// Each property is a plain pass-through; nulls are stored, but a null in any of the three
        /// IDs makes Equals throw when it is called on this instance.
        /// </summary>
        public string OrganizationID { [System.Diagnostics.DebuggerStepThrough()]get { return this.zOrganizationID; } [System.Diagnostics.DebuggerStepThrough()]set { this.zOrganizationID = value; } }
        public string UserContextID { [System.Diagnostics.DebuggerStepThrough()]get { return this.zUserContextID; } [System.Diagnostics.DebuggerStepThrough()]set { this.zUserContextID = value; } }
        public string AdditionalData { [System.Diagnostics.DebuggerStepThrough()]get { return this.zAdditionalData; } [System.Diagnostics.DebuggerStepThrough()]set { this.zAdditionalData = value; } }
        #endregion
        #endregion
        #endregion
        //////////////////////////////////////////////////////////////////////////


        //////////////////////////////////////////////////////////////////////////
        #region IEquatable<IIdentityUser> Members
        //
        // Summary:
        //     Returns a value indicating whether this instance is equal to a specified
        //     user.
        //
        // Parameters:
        //   _OtherUser:
        //     A user to compare to this instance.
        //
        // Returns:
        //     true if _OtherUser has the same organization, user context and user ID
        //     as this instance; otherwise, false.
        public bool Equals(IIdentityUser _OtherUser)
        {
            // The three strings are compared with string.Equals, which is ordinal and
            // case-sensitive, in the order organization, context, user, stopping at the first
            // mismatch; "Org1" against "org1" gives false. A null ID on this instance or a null
            // _OtherUser throws NullReferenceException.
            return this.OrganizationID.Equals(_OtherUser.OrganizationID) && this.UserContextID.Equals(_OtherUser.UserContextID) && this.UserID.Equals(_OtherUser.UserID);
        }

        public bool Equals(IIdentityOrganization _OtherOrganization)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool Equals(IIdentityUserContext _OtherUserContext)
        {
            throw new Exception("The method or operation is not implemented.");
        }  
        #endregion
        //////////////////////////////////////////////////////////////////////////


        //////////////////////////////////////////////////////////////////////////
        #region Constructors
        public DUserIdentification()
        {
        }

        /// <summary>
        /// Copies organization, context and user IDs through the setters; AdditionalData stays
        /// null, and a null _Source throws NullReferenceException.
        /// </summary>
        public DUserIdentification(IIdentityUser _Source)
        {
            OrganizationID = _Source.OrganizationID;
            UserContextID = _Source.UserContextID;
            UserID = _Source.UserID;
        }
        #endregion
        //////////////////////////////////////////////////////////////////////////
    }
}
