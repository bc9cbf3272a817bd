/*
 * Defines plain property bags for identity verification data from the server.
 * DIdentityVerificationDataFS carries status, data, result, request ID and session PIN strings,
 * plus an array of IdentityVerificationData records. Each record holds a group, an id, a time, a
 * status and the assigned user's account and contact details. IdentityVerificationAssignedUserData
 * holds a similar user profile as its own record with a numeric id. No class validates or converts
 * its values.
 */
using System.Xml.Serialization;

using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.BRAVELIA.Data.FromServer
{
    public class IdentityVerificationAssignedUserData
    {
        public int Id { get; set; }
        public string AccountID { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Company { get; set; }
        public string Department { get; set; }
        public string Organization { get; set; }
        public string Phone { get; set; }
        public string MobilePhone { get; set; }
        public string Email { get; set; }
    }

    public class DIdentityVerificationDataFS : BasicDataOutFS<DIdentityVerificationDataFS>, IBasicDataOutFS, IBaseSerializableData
    {
        public string Status { get; set; }
        public string Data { get; set; }
        public string Result { get; set; }
        public string RequestID { get; set; }
        public string SessionPin { get; set; }

        /// <summary>
        /// Each element copies the assigned user's details into its own properties instead of
        /// holding an IdentityVerificationAssignedUserData instance.
        /// </summary>
        public IdentityVerificationData[] Assignments { get; set; }

        string IBaseSerializableData.Serialize(ICryptoEngine _CryptoEngine)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }
    }

    public class IdentityVerificationData
    {
        public int GroupId { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Kept as a string, so any parsing into a date or time is left to the code that reads it.
        /// </summary>
        public string Time { get; set; }
        public string Status { get; set; }
        public string AssignedUserAccountID { get; set; }
        /// <summary>
        /// A second account identifier, stored independently of AssignedUserAccountID with no link
        /// between the two.
        /// </summary>
        public string AssignedUserAccountAltID { get; set; }
        public string AssignedUserName { get; set; }
        public string AssignedUserRole { get; set; }
        public string AssignedUserOrganization { get; set; }
        public string AssignedUserPhone { get; set; }
        public string AssignedUserMobilePhone { get; set; }
        public string AssignedUserEmail { get; set; }
        public string AssignedUserComments { get; set; }
    }
}
