/*
 * Holds one network share record: a timestamp, a domain and user name, the share name,
 * description, path and type, and a free-text extra field. Every property passes straight through
 * to its backing field, with no checks, so a path or type is kept exactly as supplied. The class
 * passes itself as the type argument of BaseSerializableData and implements IBaseSerializableData.
 * Its own code only stores values.
 */
using System;
using System.Diagnostics;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
    public class DClientDataNetworkShareInformation : BaseSerializableData<DClientDataNetworkShareInformation>, IBaseSerializableData
    {
        /// <summary>
        /// Never null. An unset Time reads as DateTime.MinValue.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime zTime;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zTimeStatusIndex;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zDomainName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zUsername;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zShareName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zShareDescription;

        /// <summary>
        /// The path is a plain string. It is not normalised, checked for existence or tested
        /// against ShareName.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zSharePath;

        /// <summary>
        /// ShareType is held as text, so any value is accepted without conversion.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zShareType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zAdditionalData;

        /// <remarks/>
        public DateTime Time
        {
            // These accessors are marked DebuggerStepThrough so the debugger skips them, and the
            // hidden fields avoid showing each value twice.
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
        public string ShareName
        {
            [DebuggerStepThrough]
            get => zShareName;
            [DebuggerStepThrough]
            set => zShareName = value;
        }

        /// <remarks/>
        public string ShareDescription
        {
            [DebuggerStepThrough]
            get => zShareDescription;
            [DebuggerStepThrough]
            set => zShareDescription = value;
        }

        /// <remarks/>
        public string SharePath
        {
            [DebuggerStepThrough]
            get => zSharePath;
            [DebuggerStepThrough]
            set => zSharePath = value;
        }

        /// <remarks/>
        public string ShareType
        {
            [DebuggerStepThrough]
            get => zShareType;
            [DebuggerStepThrough]
            set => zShareType = value;
        }

        /// <remarks/>
        public string AdditionalData
        {
            [DebuggerStepThrough]
            get => zAdditionalData;
            [DebuggerStepThrough]
            set => zAdditionalData = value;
        }
    }
}
