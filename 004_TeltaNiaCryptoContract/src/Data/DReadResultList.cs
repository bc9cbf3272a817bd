/*
 * Extends DResult with a list of persistent keys, written as a CryptoSpecificationList element
 * holding one DPersistentKey element per key. The getter creates the list on first read, so
 * callers and XmlSerializer always get a list to add to.
 */
using System.Xml.Serialization;
using System.Diagnostics;
using System.Collections.Generic;

namespace TeltaNia.Crypto.Contract.Data
{
    [XmlRoot(ElementName = "ReadResultList")]
    public class DReadResultList : DResult
    {
        private List<DPersistentKey> pPersistentKeyList;

        [XmlArray(ElementName = "CryptoSpecificationList", Order = 1)]
        public List<DPersistentKey> PersistentKeyList
        {
            [DebuggerStepThrough]
            get { if (this.pPersistentKeyList == null)  { this.pPersistentKeyList = new List<DPersistentKey>(); }  return this.pPersistentKeyList; }
            [DebuggerStepThrough]
            set { this.pPersistentKeyList = value; }
        }

        public DReadResultList() : base()
        {
        }
    }
}
