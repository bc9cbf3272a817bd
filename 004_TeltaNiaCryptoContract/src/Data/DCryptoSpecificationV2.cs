/*
 * Describes one crypto specification record: an id and status text, creation and update times, the
 * category, target, target spec and organization it belongs to, a flag with a validity window, and
 * the crypto type, algorithm and data id. Every property is a plain field wrapper, and
 * XmlSerializer writes them in the declared Order, with times as dateTime. GetHashCode rebuilds an
 * XOR over the two times, category, target, target spec, crypto type and algorithm on each call.
 * Equals uses it as a quick filter before comparing most of those members. Clone goes through the
 * copy constructor.
 */
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using TeltaNia.Crypto.Contract.Constants;
using TeltaNia.Common.Util;

namespace TeltaNia.Crypto.Contract.Data
{
	public class DCryptoSpecificationV2 :
        System.ICloneable, System.IDisposable
	{
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string pId;

        /// <summary>
        /// Left at DateTime.MinValue when never set; it feeds both Equals and GetHashCode.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime pTimeCreated;

        /// <summary>
        /// Feeds GetHashCode but is not compared in Equals.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime pTimeUpdated;

        /// <summary>
        /// Free text; shown by ToString but neither compared nor hashed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string pStatus;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string pCategory;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string pTarget;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string pTargetSpec;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string pOrganizationId;

        /// <summary>
        /// Neither this flag nor the TimeLimitedValidFrom and TimeLimitedValidTo window takes part
        /// in Equals or GetHashCode, and this class checks no relation between the three.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool pIsTimeLimited;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime pTimeLimitedValidFrom;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime pTimeLimitedValidTo;

        /// <summary>
        /// Together with pCryptoAlgorithm it is compared in Equals and hashed, so changing either
        /// after the record is placed in a hashed collection changes the hash it reports there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string pCryptoType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string pCryptoAlgorithm;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string pCryptoDataId;

        /// <summary>
        /// Scratch storage for GetHashCode, rebuilt from zero on each call, so no setter has to
        /// reset it after a change.
        /// </summary>
        private int HashCode;

		#region Standard properties

        /// <summary>
        /// Carried and serialized, but outside Equals, GetHashCode and ToString.
        /// </summary>
        [XmlElement(ElementName = "Id", Order = 1, DataType = "string", Type = typeof(string))]
        public string Id
        {
            [DebuggerStepThrough]
            get { return this.pId; }
            [DebuggerStepThrough]
            set { this.pId = value; }
        }

        /// <summary>
        /// dateTime writes the value in ISO 8601 form with its offset set by Kind: a Utc value ends
        /// in Z, a Local one carries the local offset and an Unspecified one has none.
        /// </summary>
        [XmlElement(ElementName = "TimeCreated", Order = 2, DataType = "dateTime", Type = typeof(System.DateTime))]
        public System.DateTime TimeCreated
        {
            [DebuggerStepThrough]
            get { return this.pTimeCreated; }
            [DebuggerStepThrough]
            set { this.pTimeCreated = value; }
        }

        [XmlElement(ElementName = "TimeUpdated", Order = 3, DataType = "dateTime", Type = typeof(System.DateTime))]
        public System.DateTime TimeUpdated
        {
            [DebuggerStepThrough]
            get { return this.pTimeUpdated; }
            [DebuggerStepThrough]
            set { this.pTimeUpdated = value; }
        }

        [XmlElement(ElementName = "Status", Order = 4, DataType = "string", Type = typeof(string))]
        public string Status
        {
            [DebuggerStepThrough]
            get { return this.pStatus; }
            [DebuggerStepThrough]
            set { this.pStatus = value; }
        }

        [XmlElement(ElementName = "Category", Order = 5, DataType = "string", Type = typeof(string))]
        public string Category
        {
            [DebuggerStepThrough]
            get { return this.pCategory; }
            [DebuggerStepThrough]
            set { this.pCategory = value; }
        }

        [XmlElement(ElementName = "Target", Order = 6, DataType = "string", Type = typeof(string))]
        public string Target
        {
            [DebuggerStepThrough]
            get { return this.pTarget; }
            [DebuggerStepThrough]
            set { this.pTarget = value; }
        }

        [XmlElement(ElementName = "TargetSpec", Order = 7, DataType = "string", Type = typeof(string))]
        public string TargetSpec
        {
            [DebuggerStepThrough]
            get { return this.pTargetSpec; }
            [DebuggerStepThrough]
            set { this.pTargetSpec = value; }
        }

        [XmlElement(ElementName = "OrganizationId", Order = 8, DataType = "string", Type = typeof(string))]
        public string OrganizationId
        {
            [DebuggerStepThrough]
            get { return this.pOrganizationId; }
            [DebuggerStepThrough]
            set { this.pOrganizationId = value; }
        }

        /// <summary>
        /// boolean writes true or false as the element text.
        /// </summary>
        [XmlElement(ElementName = "IsTimeLimited", Order = 9, DataType = "boolean", Type = typeof(bool))]
        public bool IsTimeLimited
        {
            [DebuggerStepThrough]
            get { return this.pIsTimeLimited; }
            [DebuggerStepThrough]
            set { this.pIsTimeLimited = value; }
        }


        [XmlElement(ElementName = "TimeLimitedValidFrom", Order = 10, DataType = "dateTime", Type = typeof(System.DateTime))]
        public System.DateTime TimeLimitedValidFrom
        {
            [DebuggerStepThrough]
            get { return this.pTimeLimitedValidFrom; }
            [DebuggerStepThrough]
            set { this.pTimeLimitedValidFrom = value; }
        }

        [XmlElement(ElementName = "TimeLimitedValidTo", Order = 11, DataType = "dateTime", Type = typeof(System.DateTime))]
        public System.DateTime TimeLimitedValidTo
        {
            [DebuggerStepThrough]
            get { return this.pTimeLimitedValidTo; }
            [DebuggerStepThrough]
            set { this.pTimeLimitedValidTo = value; }
        }

        [XmlElement(ElementName = "CryptoType", Order = 12, DataType = "string", Type = typeof(string))]
        public string CryptoType
        {
            [DebuggerStepThrough]
            get { return this.pCryptoType; }
            [DebuggerStepThrough]
            set { this.pCryptoType = value; }
        }

        [XmlElement(ElementName = "CryptoAlgorithm", Order = 13, DataType = "string", Type = typeof(string))]
        public string CryptoAlgorithm
        {
            [DebuggerStepThrough]
            get { return this.pCryptoAlgorithm; }
            [DebuggerStepThrough]
            set { this.pCryptoAlgorithm = value; }
        }

        [XmlElement(ElementName = "CryptoDataId", Order = 14, DataType = "string", Type = typeof(string))]
        public string CryptoDataId
        {
            [DebuggerStepThrough]
            get { return this.pCryptoDataId; }
            [DebuggerStepThrough]
            set { this.pCryptoDataId = value; }
        }
        #endregion 

        /// <summary>
        /// Leaves the strings null, IsTimeLimited false and every time at DateTime.MinValue until
        /// set.
        /// </summary>
        public DCryptoSpecificationV2()
        {
        }

        /// <summary>
        /// Strings are immutable and DateTime and bool are values, so the two instances share
        /// nothing either can change in the other. A null argument throws NullReferenceException at
        /// the first read.
        /// </summary>
        public DCryptoSpecificationV2(DCryptoSpecificationV2 _CryptoSpecificationV2)
        {
            this.Id = _CryptoSpecificationV2.Id;
            this.TimeCreated = _CryptoSpecificationV2.TimeCreated;
            this.TimeUpdated = _CryptoSpecificationV2.TimeUpdated;
            this.Status = _CryptoSpecificationV2.Status;
            this.Category = _CryptoSpecificationV2.Category;
            this.Target = _CryptoSpecificationV2.Target;
            this.TargetSpec = _CryptoSpecificationV2.TargetSpec;
            this.IsTimeLimited = _CryptoSpecificationV2.IsTimeLimited;
            this.TimeLimitedValidFrom = _CryptoSpecificationV2.TimeLimitedValidFrom;
            this.TimeLimitedValidTo = _CryptoSpecificationV2.TimeLimitedValidTo;
            this.CryptoType = _CryptoSpecificationV2.CryptoType;
            this.CryptoAlgorithm = _CryptoSpecificationV2.CryptoAlgorithm;
            this.CryptoDataId = _CryptoSpecificationV2.CryptoDataId;
        }

        public void Clear()
        {
        }

        /// <summary>
        /// Lists status, classification, validity window and crypto choice; Id, the creation and
        /// update times, OrganizationId and CryptoDataId are not in the text.
        /// </summary>
        public override string ToString()
        {
            ToStringUtil ts = new ToStringUtil(typeof(DCryptoSpecification));
            ts.Add("Status", this.Status);
            ts.Add("Category", this.Category);
            ts.Add("Target", this.Target);
            ts.Add("TargetSpec", this.TargetSpec);
            ts.Add("IsTimeLimited", this.IsTimeLimited);
            ts.Add("TimeLimitedValidFrom", this.TimeLimitedValidFrom);
            ts.Add("TimeLimitedValidTo", this.TimeLimitedValidTo);
            ts.Add("CryptoType", this.CryptoType);
            ts.Add("CryptoAlgorithm", this.CryptoAlgorithm);
            return ts.ToString();
        }

        public override bool Equals(object obj)
        {
            bool result = false;
            if (obj is DCryptoSpecificationV2)
            {
                DCryptoSpecificationV2 other = (DCryptoSpecificationV2)obj;
                // Unequal hashes end the check as unequal; equal hashes still need the comparisons
                // below, because different member values can XOR to the same result.
                if (this.GetHashCode() == other.GetHashCode())
                {
                    // DateTime.Equals compares ticks and ignores Kind, so 12:00 Utc and 12:00
                    // Local with the same ticks count as the same creation time.
                    result = this.TimeCreated.Equals(other.TimeCreated);
                    result = result && object.Equals(this.Category, other.Category);
                    result = result && object.Equals(this.Category, other.Category);
                    result = result && object.Equals(this.Target, other.Target);
                    result = result && object.Equals(this.TargetSpec, other.TargetSpec);
                    result = result && object.Equals(this.CryptoType, other.CryptoType);
                    // Id, Status, OrganizationId, CryptoDataId, TimeUpdated and the time-limit
                    // members are not compared here; of these only TimeUpdated feeds the hash, so
                    // records differing only in the others compare equal.
                    result = result && object.Equals(this.CryptoAlgorithm, other.CryptoAlgorithm);
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        public override int GetHashCode()
        {
            // Recomputed on every call from the current field values.
            this.HashCode = 0;
            if (this.HashCode == 0)
            {
                // XOR makes the result independent of the order in which members are folded in,
                // and a record hashes the same on each call as long as none of these members has
                // changed.
                this.HashCode ^= this.TimeCreated.GetHashCode();
                // TimeUpdated is cast to object so it goes through the same object-based
                // CompareUtil hashing used for the strings.
                this.HashCode ^= CompareUtil.GetHashCode((object)this.TimeUpdated);
                this.HashCode ^= CompareUtil.GetHashCode(this.Category);
                this.HashCode ^= CompareUtil.GetHashCode(this.Target);
                this.HashCode ^= CompareUtil.GetHashCode(this.TargetSpec);
                this.HashCode ^= CompareUtil.GetHashCode(this.CryptoType);
                this.HashCode ^= CompareUtil.GetHashCode(this.CryptoAlgorithm);
            }
            return this.HashCode;
        }

        /// <summary>
        /// Returns the copy constructor's result as object, as ICloneable requires.
        /// </summary>
        public object Clone()
        {
            return new DCryptoSpecificationV2(this);
        }

        public void Dispose()
        {
            this.Clear();
        }
	}
}
