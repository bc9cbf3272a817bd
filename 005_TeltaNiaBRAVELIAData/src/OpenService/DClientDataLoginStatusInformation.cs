/*
 * Holds one login status record: a timestamp, a domain and user name, and a NetBIOS domain name,
 * each a direct pass-through property. Unlike the other record classes here, it neither derives
 * from BaseSerializableData nor implements IBaseSerializableData, so it is a plain object. It also
 * has no AdditionalData field.
 */
using System;
using System.Diagnostics;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
    public class DClientDataLoginStatusInformation
    {
        /// <summary>
        /// An unset Time reads as DateTime.MinValue, because DateTime is a value type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime zTime;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zTimeStatusIndex;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zDomainName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zUsername;

        /// <summary>
        /// Stored separately from DomainName. Neither value is derived from or checked against the
        /// other.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zNetbiosDomainName;

        /// <remarks/>
        public DateTime Time
        {
            [DebuggerStepThrough]
            get => zTime;
            [DebuggerStepThrough]
            set => zTime = value;
        }

        /// <remarks/>
        public string TimeStatusIndex
        {
            [DebuggerStepThrough]
            get => zTimeStatusIndex;
            [DebuggerStepThrough]
            set => zTimeStatusIndex = value;
        }

        /// <remarks/>
        public string DomainName
        {
            [DebuggerStepThrough]
            get => zDomainName;
            [DebuggerStepThrough]
            set => zDomainName = value;
        }

        /// <remarks/>
        public string Username
        {
            [DebuggerStepThrough]
            get => zUsername;
            [DebuggerStepThrough]
            set => zUsername = value;
        }

        /// <remarks/>
        public string NetbiosDomainName
        {
            [DebuggerStepThrough]
            get => zNetbiosDomainName;
            [DebuggerStepThrough]
            set => zNetbiosDomainName = value;
        }
    }
}
