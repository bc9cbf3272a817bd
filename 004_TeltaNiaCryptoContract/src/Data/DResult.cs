/*
 * DReadResult and DReadResultList derive from this type, and XmlSerializer writes these base
 * members before their own payload; ToString reports code, text and parameters through
 * ToStringUtil.
 */
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using TeltaNia.Common.Util;
using TeltaNia.Crypto.Contract.Constants;
using System.Collections.Generic;

namespace TeltaNia.Crypto.Contract.Data
{
    /// <summary>
    /// Base result with status code, text and parameters, serialized under the TeltaNia namespace.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "ReturnStatus", Namespace = "TeltaNia")]
    public class DResult
    {
        /// <summary>
        /// Until assigned, StatusCode holds the enum's zero value.
        /// </summary>
        private ConstantsCrypto.EStatusCode pStatusCode;
        public override string ToString()
        {
            ToStringUtil ts = new ToStringUtil(typeof(DResult));
            ts.Add("Code", this.StatusCode);
            ts.Add("Text", this.StatusText);
            ts.Add("Parameters", this.Parameters);
            return ts.ToString();
        }

        [XmlElement(ElementName = "StatusCode")]
        public ConstantsCrypto.EStatusCode StatusCode
        {
            [DebuggerStepThrough]
            get { return this.pStatusCode; }
            [DebuggerStepThrough]
            set { this.pStatusCode = value; }
        }
        private string pStatusText;

        [XmlElement(ElementName = "StatusText")]
        public string StatusText
        {
            [DebuggerStepThrough]
            get { return this.pStatusText; }
            [DebuggerStepThrough]
            set { this.pStatusText = value; }
        }
        private List<string> pParameters;

        /// <summary>
        /// The getter creates the list on first read and so never returns null; an empty list is
        /// therefore written as an empty StatusParameters element, and assigning null only makes
        /// the next read start a fresh list.
        /// </summary>
        [XmlArray(ElementName ="StatusParameters", IsNullable =true)]
        public List<string> Parameters
        {
            [DebuggerStepThrough]
            get { if (this.pParameters == null) { this.pParameters = new List<string>(); } return this.pParameters; }
            [DebuggerStepThrough]
            set { this.pParameters = value; }
        }

        public DResult()
        {
        }
    }
}
