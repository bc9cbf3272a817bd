/*
 * Holds one generic record: a timestamp, a domain and user name, and a category, identifier and
 * value triple, plus a free-text extra field. Every property stores and returns its backing field
 * directly, with no parsing or checks, so the triple carries arbitrary text. The class passes
 * itself as the type argument of BaseSerializableData and implements IBaseSerializableData. Its
 * own code is plain storage.
 */
using System;
using System.Diagnostics;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
    public class DClientDataMiscellaneousInformation : BaseSerializableData<DClientDataMiscellaneousInformation>, IBaseSerializableData
    {
        /// <summary>
        /// Never null, because DateTime is a value type. An unset value reads as DateTime.MinValue.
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
        /// Category, Identifier and Value are independent strings. Nothing here enforces that they
        /// are present or unique, and a duplicate pair is stored as readily as a new one.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zCategory;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zIdentifier;

        /// <summary>
        /// Value holds any text. Numbers or flags kept here stay strings until some caller converts
        /// them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zAdditionalData;

        /// <remarks/>
        public DateTime Time
        {
            // These accessors carry DebuggerStepThrough so stepping passes over them.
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
        public string Category
        {
            [DebuggerStepThrough]
            get => zCategory;
            [DebuggerStepThrough]
            set => zCategory = value;
        }

        /// <remarks/>
        public string Identifier
        {
            [DebuggerStepThrough]
            get => zIdentifier;
            [DebuggerStepThrough]
            set => zIdentifier = value;
        }

        /// <remarks/>
        public string Value
        {
            [DebuggerStepThrough]
            get => zValue;
            [DebuggerStepThrough]
            set => zValue = value;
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
