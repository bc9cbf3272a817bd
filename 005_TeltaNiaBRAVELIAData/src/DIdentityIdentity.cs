/*
 * Holds an organization ID and an identity ID as plain strings and compares them with other
 * identities through the two interfaces it implements. IdentityEmpty is one shared instance whose
 * two IDs are both set to the string form of Guid.Empty.
 */
using System;
using System.Diagnostics;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Interfaces;
using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data
{
    public class DIdentityIdentity : IIdentityIdentity, IIdentityOrganization
    {
        public static readonly DIdentityIdentity IdentityEmpty = new DIdentityIdentity(Guid.Empty.ToString(), Guid.Empty.ToString());

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zOrganizationID;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zIdentityID;

        #region Equals Overrides

        public bool Equals(IIdentityOrganization _OtherOrganization)
        {
            // Only OrganizationID is compared; IdentityID is ignored, so two identities in the
            // same organization count as equal here.
            return OrganizationID.Equals(_OtherOrganization.OrganizationID);
        }


        public bool Equals(IIdentityIdentity _OtherIdentity)
        {
            // Both IDs must match; the same organization with a different IdentityID gives false.
            return OrganizationID.Equals(_OtherIdentity.OrganizationID) && IdentityID.Equals(_OtherIdentity.IdentityID);
        }

        #endregion Equals Overrides


        /// <summary>
        /// Values are stored as given with no checks, so null or empty IDs are accepted.
        /// </summary>
        public DIdentityIdentity(string _OrganizationId, string _IdentitysID)
        {
            OrganizationID = _OrganizationId;
            IdentityID = _IdentitysID;
        }

        #region IIdentityIdentity

        public string OrganizationID
        {
            [DebuggerStepThrough]
            get { return zOrganizationID; }
            [DebuggerStepThrough]
            set { zOrganizationID = value; }
        }

        public string IdentityID
        {
            [DebuggerStepThrough]
            get { return zIdentityID; }
            [DebuggerStepThrough]
            set { zIdentityID = value; }
        }

        #endregion IIdentityIdentity


    }    // End Of Class (DIdentityIdentity)
}        // End Of Namespace
