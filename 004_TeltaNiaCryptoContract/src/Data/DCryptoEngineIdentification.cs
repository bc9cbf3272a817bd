/*
 * Names a crypto engine by category, target, target spec, organization id, index and master
 * version code, in a form XmlSerializer writes element by element in the declared Order. The
 * identifier text returned is composed from the first four parts each time it is read. GetHashCode
 * rebuilds an XOR of category, target, target spec, organization id and index on every call.
 * Equals uses that hash as a quick filter before comparing the same five parts. Clone goes through
 * the copy constructor, and since every part stays settable, the hash an instance reports changes
 * whenever a hashed part does.
 */
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using TeltaNia.Crypto.Contract.Constants;
using TeltaNia.Common.Util;

namespace TeltaNia.Crypto.Contract.Data
{
	public class DCryptoEngineIdentification :
        System.IDisposable
	{
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string pCryptoEngineIdentifier;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string pCategory;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string pTarget;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string pTargetSpec;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string pOrganizationId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int pIndex;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private VersionCode pMasterCryptoVersionCode;

        /// <summary>
        /// Scratch storage for GetHashCode: it is reset and refilled on each call, so its value
        /// between calls means nothing and no setter needs to touch it.
        /// </summary>
        private int HashCode;

		#region Standard properties

        [XmlElement(ElementName = "CryptoEngineIdentifier", Order = 1, DataType = "string", Type = typeof(string))]
        public string CryptoEngineIdentifier
        {
            [DebuggerStepThrough]
            get 
            {
                // Each of the four parts adds one segment, joined by underscores, and a null or
                // empty part becomes Undefined; for example Category "Db", Target null, TargetSpec
                // "Main" and OrganizationId "" read as "Db_Undefined_Main_Undefined". Index and
                // the version code never appear in the text.
                string _result = "";
                // category
                if (!string.IsNullOrEmpty(Category))
                {
                    _result = Category ?? "";
                }
                else
                {
                    _result = "Undefined";
                }

                // target
                if (!string.IsNullOrEmpty(Target))
                {
                    _result = _result + "_" +  Target;
                }
                else
                {
                    _result = _result + "_" + "Undefined";
                }

                // target spec
                if (!string.IsNullOrEmpty(TargetSpec))
                {
                    _result = _result + "_" + TargetSpec;
                }
                else
                {
                    _result = _result + "_" + "Undefined";
                }

                // OrganizationId
                if (!string.IsNullOrEmpty(OrganizationId))
                {
                    _result = _result + "_" + OrganizationId;
                }
                else
                {
                    _result = _result + "_" + "Undefined";
                }

                return _result ; 
            }
            [DebuggerStepThrough]
            set { this.pCryptoEngineIdentifier = value; }
        }

        [XmlElement(ElementName = "Category", Order = 2, DataType = "string", Type = typeof(string))]
        public string Category
        {
            [DebuggerStepThrough]
            get { return this.pCategory; }
            [DebuggerStepThrough]
            set { this.pCategory = value; }
        }

        [XmlElement(ElementName = "Target", Order = 3, DataType = "string", Type = typeof(string))]
        public string Target
        {
            [DebuggerStepThrough]
            get { return this.pTarget; }
            [DebuggerStepThrough]
            set { this.pTarget = value; }
        }

        [XmlElement(ElementName = "TargetSpec", Order = 4, DataType = "string", Type = typeof(string))]
        public string TargetSpec
        {
            [DebuggerStepThrough]
            get { return this.pTargetSpec; }
            [DebuggerStepThrough]
            set { this.pTargetSpec = value; }
        }

        [XmlElement(ElementName = "OrganizationId", Order = 5, DataType = "string", Type = typeof(string))]
        public string OrganizationId
        {
            [DebuggerStepThrough]
            get { return this.pOrganizationId; }
            [DebuggerStepThrough]
            set { this.pOrganizationId = value; }
        }


        [XmlElement(ElementName = "Index", Order = 6, DataType = "int", Type = typeof(int))]
        public int Index
        {
            [DebuggerStepThrough]
            get { return this.pIndex; }
            [DebuggerStepThrough]
            set { this.pIndex = value; }
        }

        /// <summary>
        /// Serialized as the VersionCode enum value name.
        /// </summary>
        [XmlElement(ElementName = "MasterCryptoVersionCode", Order = 7)]
        public VersionCode MasterCryptoVersionCode
        {
            [DebuggerStepThrough]
            get { return this.pMasterCryptoVersionCode; }
            [DebuggerStepThrough]
            set { this.pMasterCryptoVersionCode = value; }
        } 
		#endregion 

        /// <summary>
        /// All parts start unset, so CryptoEngineIdentifier reads
        /// Undefined_Undefined_Undefined_Undefined and Index is 0 until values are assigned.
        /// </summary>
        public DCryptoEngineIdentification()
        {
            this.Category = null;
            this.Target = null;
            this.TargetSpec = null;
            this.OrganizationId = null;
            this.Index = 0;
            this.MasterCryptoVersionCode = VersionCode.Undefined;
        }

        /// <summary>
        /// Only category and target must be given; the other parts fall back to the same defaults
        /// the parameterless constructor sets.
        /// </summary>
        public DCryptoEngineIdentification(string category, string target, string targetSpec = null, string organizationId = null, int index = 0, VersionCode masterCryptoVersionCode = VersionCode.Undefined)
        {
            this.Category = category;
            this.Target = target;
            this.TargetSpec = targetSpec;
            this.OrganizationId = organizationId;
            this.Index = index;
            this.MasterCryptoVersionCode = masterCryptoVersionCode;
        }

        /// <summary>
        /// Copies part by part; the strings are immutable and Index and the version code are
        /// values, so neither instance can change the other afterwards. A null argument throws
        /// NullReferenceException on the first read.
        /// </summary>
        public DCryptoEngineIdentification(DCryptoEngineIdentification cryptoEngineIdentification)
        {
            this.Category = cryptoEngineIdentification.Category;
            this.Target = cryptoEngineIdentification.Target;
            this.TargetSpec = cryptoEngineIdentification.TargetSpec;
            this.OrganizationId = cryptoEngineIdentification.OrganizationId;
            this.Index = cryptoEngineIdentification.Index;
            this.MasterCryptoVersionCode = cryptoEngineIdentification.MasterCryptoVersionCode;
        }

        public void Clear()
        {
        }

        /// <summary>
        /// Lists the composed identifier next to the parts it is built from, with the version code
        /// given by its enum name.
        /// </summary>
        public override string ToString()
        {
            ToStringUtil ts = new ToStringUtil(typeof(DCryptoSpecification));
            ts.Add("Identifier", this.CryptoEngineIdentifier);
            ts.Add("Category", this.Category);
            ts.Add("Target", this.Target);
            ts.Add("TargetSpec", this.TargetSpec);
            ts.Add("OrganizationId", this.OrganizationId);
            ts.Add("Index", this.Index);
            ts.Add("MasterCryptoVersionCode", this.MasterCryptoVersionCode.ToString());
            return ts.ToString();
        }

        public override bool Equals(object obj)
        {
            bool result = false;
            if (obj is DCryptoEngineIdentification)
            {
                DCryptoEngineIdentification other = (DCryptoEngineIdentification)obj;
                // Differing hashes end the check as unequal at once; matching hashes still need
                // the field comparisons below, since XOR results of different parts can coincide.
                if (this.GetHashCode() == other.GetHashCode())
                {
                    // object.Equals counts two nulls as equal but null and "" as different, so two
                    // instances whose identifiers both show Undefined for a part can still compare
                    // unequal.
                    result = object.Equals(this.Category, other.Category);
                    result = result && object.Equals(this.Target, other.Target);
                    result = result && object.Equals(this.TargetSpec, other.TargetSpec);
                    result = result && object.Equals(this.OrganizationId, other.OrganizationId);
                    // MasterCryptoVersionCode is left out here and in GetHashCode, so instances
                    // differing only in version code compare equal.
                    result = result && object.Equals(this.Index, other.Index);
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
            // The hash is recomputed on every call from the current field values.
            this.HashCode = 0;
            if (this.HashCode == 0)
            {
                // XOR makes the result independent of the order in which parts are folded in, and
                // only the parts compared in Equals feed it, so equal instances get equal hashes.
                this.HashCode ^= CompareUtil.GetHashCode(this.Category);
                this.HashCode ^= CompareUtil.GetHashCode(this.Target);
                this.HashCode ^= CompareUtil.GetHashCode(this.TargetSpec);
                this.HashCode ^= CompareUtil.GetHashCode(this.OrganizationId);
                // Index is cast to object so it goes through the same object-based CompareUtil
                // hashing as the string parts.
                this.HashCode ^= CompareUtil.GetHashCode((object)this.Index);
            }
            return this.HashCode;
        }

        /// <summary>
        /// Returns a field-by-field copy made by the copy constructor, typed as object.
        /// </summary>
        public object Clone()
        {
            return new DCryptoEngineIdentification(this);
        }

        public void Dispose()
        {
            this.Clear();
        }
	}
}
