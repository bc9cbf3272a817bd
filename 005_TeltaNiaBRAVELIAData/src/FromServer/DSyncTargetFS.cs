/*
 * Describes one password sync target line: organization, user context and user IDs with display
 * names, a line ID, line type, target type, group ID and a selection flag. The interface Equals
 * overloads compare the matching ID strings, while Equals(DSyncTargetFS) and GetHashCode use only
 * organization and user context, so hash-based collections treat different users in one context as
 * a single entry. Order builds a text sort key, and Clone returns a member-wise copy.
 */
using TeltaNia.Common.Util;
using TeltaNia.Common.Interfaces;
using System;
using System.Diagnostics;

namespace TeltaNia.BRAVELIA.Data.FromServer
{
    public class DSyncTargetFS : IIdentityUser, IIdentityUserContext, IIdentityOrganization, IEquatable<DSyncTargetFS>
    {

        #region Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zOrganizationId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int zLineId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zUserContextId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zContextName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zUserId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zUserName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PasswordSyncTargetLineType zLineType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool zIsSelected;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zTargetType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zGroupId;

        #endregion Members

        #region Methods

        public DSyncTargetFS Clone()
        {
            // Each field is copied as is, so reassigning a property on the copy leaves the
            // original untouched.
            return (DSyncTargetFS)this.MemberwiseClone();
        }

        public override string ToString()
        {
            ToStringSupport zzSupport = new ToStringSupport();
            return zzSupport.ToString(this);
        }

        /// <summary>
        /// Ordinal, case-sensitive match of all three IDs; the argument and this target's
        /// OrganizationID must be non-null or a NullReferenceException follows, and a null
        /// UserContextID or UserID here fails the same way once reached.
        /// </summary>
        public bool Equals(IIdentityUser _OtherUser)
        {
            return this.OrganizationID.Equals(_OtherUser.OrganizationID)
            && this.UserContextID.Equals(_OtherUser.UserContextID)
            && this.UserID.Equals(_OtherUser.UserID);
        }

        public bool Equals(IIdentityUserContext _OtherUserContext)
        {
            return this.OrganizationID.Equals(_OtherUserContext.OrganizationID)
            && this.UserContextID.Equals(_OtherUserContext.UserContextID);
        }

        public bool Equals(IIdentityOrganization _OtherOrganization)
        {
            return this.OrganizationID.Equals(_OtherOrganization.OrganizationID);
        }

        /// <summary>
        /// Passing a DSyncTargetFS to Equals picks this overload over the interface ones, so UserID
        /// and LineID are ignored: two lines with the same organization and context but users u1
        /// and u2 compare equal. Cast the argument to IIdentityUser to include the user.
        /// </summary>
        public bool Equals(DSyncTargetFS _Other)
        {
            return this.OrganizationID.Equals(_Other.OrganizationID)
            && this.UserContextID.Equals(_Other.UserContextID);
        }

        /// <summary>
        /// The hash uses the same fields as Equals(DSyncTargetFS), organization and user context,
        /// so equal targets hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            // Both IDs must be non-null, and they must not change while the target is in a hash
            // set or is a dictionary key, or it will no longer be found.
            return OrganizationID.GetHashCode() ^ UserContextID.GetHashCode();
        }

        #endregion Methods

        #region Properties

        public string OrganizationID { 
            [DebuggerStepThrough]
            get { return this.zOrganizationId; }
            [DebuggerStepThrough]
            set { this.zOrganizationId = value; }
        }

        public int LineID {
            [DebuggerStepThrough]
            get { return this.zLineId; }
            [DebuggerStepThrough]
            set { this.zLineId = value; }
        }

        public string UserContextID {
            [DebuggerStepThrough]
            get { return this.zUserContextId; }
            [DebuggerStepThrough]
            set { this.zUserContextId = value; }
        }

        public string UserContextName {
            [DebuggerStepThrough]
            get { return this.zContextName; }
            [DebuggerStepThrough]
            set { this.zContextName = value; }
        }

        public string UserID {
            [DebuggerStepThrough]
            get { return this.zUserId; }
            [DebuggerStepThrough]
            set { this.zUserId = value; }
        }

        public string UserName {
            [DebuggerStepThrough]
            get { return this.zUserName; }
            [DebuggerStepThrough]
            set { this.zUserName = value; }
        }

        public PasswordSyncTargetLineType LineType {
            [DebuggerStepThrough]
            get { return this.zLineType; }
            [DebuggerStepThrough]
            set { this.zLineType = value; }
        }

        public bool IsSelected {
            [DebuggerStepThrough]
            get { return this.zIsSelected; }
            [DebuggerStepThrough]
            set { this.zIsSelected = value; }
        }

        public string Order {
            [DebuggerStepThrough]
            get {
                // The sort value comes from the helper for the current LineType, so lines of one
                // target type order by line type before names.
                string type_sortValue = PasswordSyncTargetLineTypeHelper.SortValue(LineType);
                // Example: TargetType T, sort value 2, context Ctx and user Ann give T;2;Ctx;Ann.
                // A null part becomes empty text, and when keys are compared as strings the target
                // type decides first.
                return TargetType + ";" + type_sortValue + ";" + UserContextName + ";" + UserName;
            }
        }

        public string TargetType {
            [DebuggerStepThrough]
            get { return this.zTargetType; }
            [DebuggerStepThrough]
            set { this.zTargetType = value; }
        }

        public string GroupID {
            [DebuggerStepThrough]
            get { return this.zGroupId; }
            [DebuggerStepThrough]
            set { this.zGroupId = value; }
        }

        #endregion Properties

    }
}
