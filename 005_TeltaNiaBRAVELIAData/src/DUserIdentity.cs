/*
 * Carries a user's organization, user context and user IDs, plus a free AdditionalData string. It
 * offers equality at three widths: organization only; organization and context; or all three IDs.
 * AdditionalData never takes part in equality or hashing. The copy constructor and the
 * three-argument constructor fill the IDs, and the static Assert checks that an identity has all
 * three before it is used. The parameterless constructor leaves every field null until the setters
 * are called.
 */
using System;
using System.Diagnostics;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Interfaces;
using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data
{
    public class DUserIdentity :
        IIdentityUser, IIdentityUserContext, IIdentityOrganization
    {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zOrganizationID;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zUserContextID;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zUserID;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zAdditionalData;

        #region Constructors

        /// <summary>
        /// Required default constructor
        /// </summary>
        public DUserIdentity()
        {
            // Default constructor
        }

        /// <summary>
        /// Just shadows the users IIdentityUser properties
        /// </summary>
        /// <param name="_User">The user to shadow</param>
        public DUserIdentity(IIdentityUser _User)
        {
            // A null user is reported before any property is read. AdditionalData is not copied
            // and stays null.
            DalneNorAssertException.Assert(_User != null, "Missing User");

            OrganizationID = _User.OrganizationID;
            UserContextID = _User.UserContextID;
            UserID = _User.UserID;
        }

        public DUserIdentity(string _OrganizationId, string _UserContextId, string _UserId)
        {
            // No checks are made, so null or empty parts are stored as they are; Assert can reject
            // such an identity afterwards.
            OrganizationID = _OrganizationId;
            UserContextID = _UserContextId;
            UserID = _UserId;
        }
        #endregion Constructors


        #region Equals Overrides
        /// <summary>
        /// Checks whether the other identity (Organization, UserContext, UserID)
        /// is equal to this. It does not check for AdditionalData.
        /// </summary>
        public bool Equals(IIdentityUser _OtherUser)
        {
            // The result starts as false, so a null argument falls through and returns false. For
            // example, organization "O1", context "C1" and user "U1" compared with "O1", "C1",
            // "U2" gives false here because UserID differs.
            bool equals = false;

            if (_OtherUser != null)
            {
                if (OrganizationID.Equals(_OtherUser.OrganizationID) &&
                    UserContextID.Equals(_OtherUser.UserContextID) && 
                    UserID.Equals(_OtherUser.UserID))
                {
                    equals = true;
                }
            }

            return equals;
        }
        /// <summary>
        /// Checks whether the other context (Organization, UserContext)
        /// is equal to this. It does not check UserID nor AdditionalData.
        /// </summary>
        public bool Equals(IIdentityUserContext _OtherUserContext)
        {
            // The same pattern covers two fields: in the example above, the two identities are
            // equal here because UserID is not compared.
            bool equals = false;

            if (_OtherUserContext != null)
            {
                if (OrganizationID.Equals(_OtherUserContext.OrganizationID) &&
                    UserContextID.Equals(_OtherUserContext.UserContextID))
                {
                    equals = true;
                }
            }

            return equals;
        }

        /// <summary>
        /// Only compares the Organizations
        /// </summary>
        public bool Equals(IIdentityOrganization _OtherOrganization)
        {
            // A null argument gives false; otherwise only OrganizationID decides the result.
            bool equals = false;

            if (_OtherOrganization != null)
            {
                if (OrganizationID.Equals(_OtherOrganization.OrganizationID))
                {
                    equals = true;
                }
            }

            return equals;
        }
        #endregion Equals Overrides

        public override string ToString()
        {
            ToStringSupport supporter = new ToStringSupport();
            return supporter.ToString(this);
        }


        public override int GetHashCode()
        {
            // The three string hashes are combined with XOR, which ignores order. Identities whose
            // values are swapped between fields therefore share a hash, such as organization "A"
            // with context "B" versus organization "B" with context "A".
            return OrganizationID.GetHashCode() ^ UserContextID.GetHashCode() ^ UserID.GetHashCode();
        }




        public static void Assert(IIdentityUser _UserIdentity)
        {
            // The checks run in a fixed order: the object, then OrganizationID, UserContextID and
            // UserID. Each message names the part being checked, and StringUtil.IsValid decides
            // what counts as present.
            DalneNorAssertException.Assert(_UserIdentity != null, "Missing UserIdentity");
            DalneNorAssertException.Assert(StringUtil.IsValid(_UserIdentity.OrganizationID), "Missing UserIdentity.OrganizationID");
            DalneNorAssertException.Assert(StringUtil.IsValid(_UserIdentity.UserContextID), "Missing UserIdentity.UserContextID");
            DalneNorAssertException.Assert(StringUtil.IsValid(_UserIdentity.UserID), "Missing UserIdentity.UserID");
        }
        #region IIdentityUser Member
        public string OrganizationID
        {
            [DebuggerStepThrough]
            get { return zOrganizationID; }
            [DebuggerStepThrough]
            set { zOrganizationID = value; }
        }
        public string UserContextID
        {
            [DebuggerStepThrough]
            get { return zUserContextID; }
            [DebuggerStepThrough]
            set { zUserContextID = value; }
        }
        public string UserID
        {
            [DebuggerStepThrough]
            get { return zUserID; }
            [DebuggerStepThrough]
            set { zUserID = value; }
        }
        /// <summary>
        /// No constructor, equality check or hash in this class reads this slot.
        /// </summary>
        public string AdditionalData
        {
            [DebuggerStepThrough]
            get { return zAdditionalData; }
            [DebuggerStepThrough]
            set { zAdditionalData = value; }
        }
        #endregion
    }   // End Of Class (DUserIdentity)
}       // End Of Namespace
