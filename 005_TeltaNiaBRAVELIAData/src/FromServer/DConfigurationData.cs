/*
 * Key/value pair that serializes as a ConfigurationData XML element. Value is stored with a
 * "BASE64" marker prefix and decoded again when read.
 */
using System;
using System.Xml.Serialization;
using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data.FromServer {

    [Serializable]
    [XmlType("ConfigurationData")]
    public class DConfigurationData {

        public DConfigurationData() {
            Key = "";
            Value = null;
        }

        /// <summary>
        /// Unlike the Base64-only pair types, this constructor hands plain text to the setter, and
        /// the setter adds the prefix.
        /// </summary>
        public DConfigurationData(string _key, string _value) {
            Key = _key;
            Value = _value;
        }

        [XmlAttribute("Key")]
        public string Key { get; set; }

        private string _value;

        [XmlAttribute("Value")]
        public string Value {
            // A value is decoded only when it starts with the six-character prefix and the rest
            // passes IsBase64String. Anything else is returned as stored, including a value that
            // has the prefix but a malformed rest.
            get {
                if (!string.IsNullOrEmpty(_value) &&
                    _value.StartsWith("BASE64") &&
                    Base64.IsBase64String(_value.Substring(6))) {
                    return Base64.DecodeBase64(_value.Substring(6));
                }
                return _value;
            }

            set {
                // Example: setting "abc" stores "BASE64" followed by its encoding, and reading
                // returns "abc". A value that already starts with "BASE64" is stored unchanged,
                // and null becomes "".
                if (string.IsNullOrEmpty(value) || value.StartsWith("BASE64")) {
                    _value = value ?? "";
                    return;
                }
                _value = "BASE64" + Base64.EncodeBase64(value);
            }
        }
    }
}
