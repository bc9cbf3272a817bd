/*
 * Describes one server endpoint for XmlSerializer: whether it is enabled, its URL, how requests
 * reach it through a proxy, and a client certificate given by path and by data fields, each stored
 * as an attribute of a Server element.
 */
using System;
using System.Xml.Serialization;

namespace TeltaNia.PasswordManager.WindowsClient.Common.Configuration
{
    [Serializable, XmlType("Server")]
    public class DServer
    {
        /// <summary>
        /// If this attribute is absent when loading, Enabled keeps its default of false.
        /// </summary>
        [XmlAttribute("Enabled")]
        public bool Enabled { get; set; }

        [XmlAttribute("Url")]
        public string Url { get; set; }
        [XmlAttribute("Proxy")]
        public string Proxy { get; set; }
        /// <summary>
        /// A missing attribute likewise leaves this flag false.
        /// </summary>
        [XmlAttribute("ProxyByPassOnLocal")]
        public bool ProxyByPassOnLocal { get; set; }
        [XmlAttribute("ProxyByPassList")]
        public string ProxyByPassList { get; set; }
        [XmlAttribute("ProxyCredentialDomain")]
        public string ProxyCredentialDomain { get; set; }
        [XmlAttribute("ProxyCredentialUsername")]
        public string ProxyCredentialUsername { get; set; }
        [XmlAttribute("ProxyCredentialPassword")]
        public string ProxyCredentialPassword { get; set; }
        [XmlAttribute("ProxyPacFile")]
        public string ProxyPacFile { get; set; }
        [XmlAttribute("ClientCertificatePath")]
        public string ClientCertificatePath { get; set; }
        [XmlAttribute("ClientCertificateData")]
        public string ClientCertificateData { get; set; }
        [XmlAttribute("ClientCertificatePassword")]
        public string ClientCertificatePassword { get; set; }
        /// <summary>
        /// A missing attribute leaves Timeout at 0, and this class does not fix its unit.
        /// </summary>
        [XmlAttribute("Timeout")]
        public int Timeout { get; set; }
    }
}
