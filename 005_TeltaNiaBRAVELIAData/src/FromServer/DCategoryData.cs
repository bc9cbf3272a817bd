/*
 * Key/value pair that serializes as a CategoryData XML element with Key and Value attributes, with
 * Value kept in Base64 form.
 */
using System;
using System.Xml.Serialization;
using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data.FromServer {

    [Serializable]
    [XmlType("CategoryData")]
    public class DCategoryData {

        /// <summary>
        /// Setting Value to null stores an empty string, so a new instance has both Key and Value
        /// equal to "".
        /// </summary>
        public DCategoryData() {
            Key = "";
            Value = null;
        }

        public DCategoryData(string _key, string _value) {
            Key = _key;
            // Plain text here, so always encoded: the setter keeps text that already reads as Base64.
            Value = Base64.EncodeBase64(_value ?? "");
        }

        [XmlAttribute("Key")]
        public string Key { get; set; }

        private string _value;

        [XmlAttribute("Value")]
        public string Value {
            get { return _value; }

            set {
                // Null and empty input become "". Anything that is neither Base64 nor empty gets
                // encoded, so a value read back from XML is not encoded a second time.
                if (string.IsNullOrEmpty(value) || Base64.IsBase64String(value)) {
                    _value = value ?? "";
                    return;
                }
                _value = Base64.EncodeBase64(value ?? "");
            }
        }
    }
}
