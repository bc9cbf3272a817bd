/*
 * Carries a reply with an error code, two flags named ManualInputEnabled and ListingEnabled, a
 * listing data string and extra data, and derives from BasicDataOutFS over its own type. Both
 * flags default to false and are set independently, so both, one or neither can be on. ListingData
 * and AdditionalData never read as null.
 */
using TeltaNia.BRAVELIA.Data.FromServer;
using System.Diagnostics;
using System.Security.Cryptography;

namespace TeltaNia.BRAVELIA.Data.Addon
{
    public class DBitLockerIdentifyRecoveryKeyIdPreFS : BasicDataOutFS <DBitLockerIdentifyRecoveryKeyIdPreFS>, IBasicDataOutFS
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zErrorCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool zManualInputEnabled;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool zListingEnabled;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zListingData;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zAdditionalData;

        /// <summary>
        /// This getter returns zErrorCode as it is, unlike the ErrorCode of the other reply types
        /// here, so an unset code reads as null rather than string.Empty.
        /// </summary>
        public string ErrorCode { get => zErrorCode; set => zErrorCode = value; }
        public bool ManualInputEnabled { get => zManualInputEnabled; set => zManualInputEnabled = value; }
        public bool ListingEnabled { get => zListingEnabled; set => zListingEnabled = value; }
        public string ListingData { get => zListingData ?? (zListingData = string.Empty); set => zListingData = value; }
        public string AdditionalData { get => zAdditionalData ?? (zAdditionalData = string.Empty); set => zAdditionalData = value; }
    }
}
