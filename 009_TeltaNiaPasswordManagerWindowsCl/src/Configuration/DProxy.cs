/*
 * Holds one proxy's address, type and sign-in settings as a plain data class that XmlSerializer
 * reads and writes, with each property stored as an attribute of a Proxy element.
 */
using System;
using System.Xml.Serialization;

namespace TeltaNia.PasswordManager.WindowsClient.Common.Configuration
{
    [Serializable, XmlType("Proxy")]
    public class DProxy
    {
        [XmlAttribute("Hostname")]
        public string Hostname { get; set; }
        /// <summary>
        /// If the attribute is absent when loading, Port keeps its default of 0.
        /// </summary>
        [XmlAttribute("Port")]
        public int Port { get; set; }
        [XmlAttribute("Type")]
        public string Type { get; set; }
        [XmlAttribute("Authentication")]
        public string Authentication { get; set; }
        [XmlAttribute("Username")]
        public string Username { get; set; }
        [XmlAttribute("Password")]
        public string Password { get; set; }
    }
}
