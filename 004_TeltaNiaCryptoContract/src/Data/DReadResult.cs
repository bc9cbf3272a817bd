/*
 * Extends DResult's status code, text and parameters with one persistent key, serialized as a
 * PersistentKey element under a ReadResult root; a null key is left out of the XML.
 */
using System.Xml.Serialization;
using System.Diagnostics;

namespace TeltaNia.Crypto.Contract.Data
{
    [XmlRoot(ElementName = "ReadResult")]
    public class DReadResult : DResult
    { 
        private DPersistentKey pPersistentKey;

        [XmlElement(ElementName = "PersistentKey", Order = 1)]
        public DPersistentKey PersistentKey
        {
            [DebuggerStepThrough]
            get { return this.pPersistentKey; }
            [DebuggerStepThrough]
            set { this.pPersistentKey = value; }
        }

        public DReadResult() : base()
        {
        }
    }
}
