/*
 * Defines the object model that XmlSerializer maps to the client's XML configuration. The root
 * WindowsClientConfig element sits in a fixed namespace and holds Options as name/value pairs,
 * Services and BrowseRestrictions. Each Service carries an Enabled flag plus Conditions and
 * Servers lists. Each class holds only private fields behind plain get/set properties. The strings
 * in the XmlRoot, XmlType, XmlArray and XmlAttribute attributes set the element and attribute
 * names, so changing them changes which files load. DWebProbe repeats the URL, timeout, proxy and
 * certificate settings of DCondition but is not referenced by the other classes in this file.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

using System.Diagnostics;



namespace TeltaNia.PasswordManager.WindowsClient.Common.Configuration
{ // namespace TeltaNia.PasswordManager.WindowsClient.Common.Configuration
    #pragma warning disable 1591

    #region main class declaration

    /// <summary>
    /// The root element name and namespace must both match for deserialization to accept a
    /// document. The three XmlArray properties set Namespace to "", so their wrapper elements are
    /// expected without the root's namespace.
    /// </summary>
    [Serializable]
    [XmlRoot("WindowsClientConfig", Namespace = "http://www.teltania.com/WindowsClient")]
    public class DWindowsClientConfig
    {
        #region member declaration

        /// <summary>
        /// No field is initialized, so a freshly constructed instance has null lists until they are
        /// set.
        /// </summary>
        private List<DOption> options;
        private List<DService> services;
        private List<DBrowseRestriction> browseRestrictions;

        #endregion member declaration



        #region properties declaration

        /// <summary>
        /// DebuggerBrowsable(Never) hides the property from debugger variable views; the
        /// StepThrough attributes on the accessors make the debugger step over them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [XmlArray("Options", Namespace = "")]
        public List<DOption> Options
        {
            // The getter returns the stored list itself, so callers that add to it change this
            // object.
            [DebuggerStepThrough()]
            get
            {
                return this.options;
            }
            [DebuggerStepThrough()]
            set
            {
                this.options = value;
            }
        }

        /// <summary>
        /// Maps to a Services wrapper element whose children are Service elements, named by
        /// DService's XmlType.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [XmlArray("Services", Namespace = "")]
        public List<DService> Services
        {
            [DebuggerStepThrough()]
            get
            {
                return this.services;
            }
            [DebuggerStepThrough()]
            set
            {
                this.services = value;
            }
        }

        /// <summary>
        /// Maps to a BrowseRestrictions wrapper element, with no namespace like the other two
        /// arrays.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [XmlArray("BrowseRestrictions", Namespace = "")]
        public List<DBrowseRestriction> BrowseRestrictions
        {
            [DebuggerStepThrough()]
            get
            {
                return this.browseRestrictions;
            }
            [DebuggerStepThrough()]
            set
            {
                this.browseRestrictions = value;
            }
        }

        #endregion properties declaration
    } // TeltaNia.PasswordManager.WindowsClient.Common.Configuration.DWindowsClientConfig

    #endregion main class declaration



    #region detail class declaration

    /// <summary>
    /// One configuration entry, read from Name and Value attributes on an Option element.
    /// </summary>
    [Serializable]
    [XmlType("Option")]
    public class DOption
    {
        #region member declaration

        /// <summary>
        /// Both stay null when the attribute is absent, and a null property is left out when the
        /// object is serialized.
        /// </summary>
        private string name;
        private string value;

        #endregion member declaration



        #region properties declaration

        [XmlAttribute("Name")]
        public string Name
        {
            [DebuggerStepThrough()]
            get
            {
                return this.name;
            }
            [DebuggerStepThrough()]
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// The value is kept as raw text, and no parsing or checking happens in this class.
        /// </summary>
        [XmlAttribute("Value")]
        public string Value
        {
            [DebuggerStepThrough()]
            get
            {
                return this.value;
            }
            [DebuggerStepThrough()]
            set
            {
                this.value = value;
            }
        }

        #endregion properties declaration
    } // class DOption
    
    #endregion detail class declaration



    #region detail class declaration

    /// <summary>
    /// A service entry: an Enabled attribute plus Conditions and Servers wrapper elements.
    /// </summary>
    [Serializable]
    [XmlType("Service")]
    public class DService
    {
        #region member declaration

        private bool enabled;
        private List<DCondition> conditions;
        private List<DServer> servers;

        #endregion member declaration



        #region properties declaration

        /// <summary>
        /// XmlSerializer reads bool attributes as xs:boolean, accepting "true", "false", "1" or
        /// "0". "True" makes deserialization fail, and a missing attribute leaves false.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [XmlAttribute("Enabled")]
        public bool Enabled
        {
            [DebuggerStepThrough()]
            get
            {
                return this.enabled;
            }
            [DebuggerStepThrough()]
            set
            {
                this.enabled = value;
            }
        }

        /// <summary>
        /// The Conditions and Servers arrays set no namespace, so they take the default namespace
        /// in effect.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [XmlArray("Conditions")]
        public List<DCondition> Conditions
        {
            [DebuggerStepThrough()]
            get
            {
                return this.conditions;
            }
            [DebuggerStepThrough()]
            set
            {
                this.conditions = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [XmlArray("Servers")]
        public List<DServer> Servers
        {
            [DebuggerStepThrough()]
            get
            {
                return this.servers;
            }
            [DebuggerStepThrough()]
            set
            {
                this.servers = value;
            }
        }

        #endregion properties declaration
    } // class DService

    #endregion detail class declaration



    #region detail class declaration

    /// <summary>
    /// One Condition element, with every setting carried as an attribute. The strings are stored as
    /// written, and nothing here checks Status, Type, Host or Url.
    /// </summary>
    [Serializable]
    [XmlType("Condition")]
    public class DCondition
    {
        #region member declaration

        private string status;
        private string type;
        private string host;
        private string url;
        private string proxy;
        /// <summary>
        /// The bool and int fields default to false and 0 when their attributes are absent, since
        /// no default is declared.
        /// </summary>
        private bool proxyByPassOnLocal;
        private string proxyByPassList;
        private string proxyCredentialDomain;
        private string proxyCredentialUsername;
        private string proxyCredentialPassword;
        private string proxyPacFile;
        private string clientCertificatePath;
        private string clientCertificateData;
        private string clientCertificatePassword;
        private int timeout;

        #endregion member declaration



        #region properties declaration
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [XmlAttribute("Status")]
        public string Status
        {
            [DebuggerStepThrough()]
            get
            {
                return this.status;
            }
            [DebuggerStepThrough()]
            set
            {
                this.status = value;
            }
        }

        /// <summary>
        /// Stored as free text, so any set of allowed Type values is enforced elsewhere, if at all.
        /// </summary>
        [XmlAttribute("Type")]
        public string Type
        {
            [DebuggerStepThrough()]
            get
            {
                return this.type;
            }
            [DebuggerStepThrough()]
            set
            {
                this.type = value;
            }
        }

        [XmlAttribute("Host")]
        public string Host
        {
            [DebuggerStepThrough()]
            get
            {
                return this.host;
            }
            [DebuggerStepThrough()]
            set
            {
                this.host = value;
            }
        }

        [XmlAttribute("Url")]
        public string Url
        {
            [DebuggerStepThrough()]
            get
            {
                return this.url;
            }
            [DebuggerStepThrough()]
            set
            {
                this.url = value;
            }
        }

        [XmlAttribute("Proxy")]
        public string Proxy
        {
            [DebuggerStepThrough()]
            get
            {
                return this.proxy;
            }
            [DebuggerStepThrough()]
            set
            {
                this.proxy = value;
            }
        }

        /// <summary>
        /// Bool attribute, so the same xs:boolean rules as Enabled apply.
        /// </summary>
        [XmlAttribute("ProxyByPassOnLocal")]
        public bool ProxyByPassOnLocal
        {
            [DebuggerStepThrough()]
            get
            {
                return this.proxyByPassOnLocal;
            }
            [DebuggerStepThrough()]
            set
            {
                this.proxyByPassOnLocal = value;
            }
        }

        /// <summary>
        /// The bypass list is a single attribute string and is not split into entries here.
        /// </summary>
        [XmlAttribute("ProxyByPassList")]
        public string ProxyByPassList
        {
            [DebuggerStepThrough()]
            get
            {
                return this.proxyByPassList;
            }
            [DebuggerStepThrough()]
            set
            {
                this.proxyByPassList = value;
            }
        }

        [XmlAttribute("ProxyCredentialDomain")]
        public string ProxyCredentialDomain
        {
            [DebuggerStepThrough()]
            get
            {
                return this.proxyCredentialDomain;
            }
            [DebuggerStepThrough()]
            set
            {
                this.proxyCredentialDomain = value;
            }
        }

        [XmlAttribute("ProxyCredentialUsername")]
        public string ProxyCredentialUsername
        {
            [DebuggerStepThrough()]
            get
            {
                return this.proxyCredentialUsername;
            }
            [DebuggerStepThrough()]
            set
            {
                this.proxyCredentialUsername = value;
            }
        }

        /// <summary>
        /// Held and serialized as plain attribute text, like ClientCertificatePassword.
        /// </summary>
        [XmlAttribute("ProxyCredentialPassword")]
        public string ProxyCredentialPassword
        {
            [DebuggerStepThrough()]
            get
            {
                return this.proxyCredentialPassword;
            }
            [DebuggerStepThrough()]
            set
            {
                this.proxyCredentialPassword = value;
            }
        }

        [XmlAttribute("ProxyPacFile")]
        public string ProxyPacFile
        {
            [DebuggerStepThrough()]
            get
            {
                return this.proxyPacFile;
            }
            [DebuggerStepThrough()]
            set
            {
                this.proxyPacFile = value;
            }
        }

        [XmlAttribute("ClientCertificatePath")]
        public string ClientCertificatePath
        {
            [DebuggerStepThrough()]
            get
            {
                return this.clientCertificatePath;
            }
            [DebuggerStepThrough()]
            set
            {
                this.clientCertificatePath = value;
            }
        }

        /// <summary>
        /// ClientCertificatePath and ClientCertificateData are independent attributes; both may be
        /// present or absent.
        /// </summary>
        [XmlAttribute("ClientCertificateData")]
        public string ClientCertificateData
        {
            [DebuggerStepThrough()]
            get
            {
                return this.clientCertificateData;
            }
            [DebuggerStepThrough()]
            set
            {
                this.clientCertificateData = value;
            }
        }

        [XmlAttribute("ClientCertificatePassword")]
        public string ClientCertificatePassword
        {
            [DebuggerStepThrough()]
            get
            {
                return this.clientCertificatePassword;
            }
            [DebuggerStepThrough()]
            set
            {
                this.clientCertificatePassword = value;
            }
        }

        /// <summary>
        /// Must be an integer literal; a non-numeric Timeout makes deserialization throw
        /// InvalidOperationException, and an absent one gives 0.
        /// </summary>
        [XmlAttribute("Timeout")]
        public int Timeout
        {
            [DebuggerStepThrough()]
            get
            {
                return this.timeout;
            }
            [DebuggerStepThrough()]
            set
            {
                this.timeout = value;
            }
        } // Property Timeout

        #endregion properties declaration
    } // class DCondition
    
    #endregion detail class declaration


    /// <summary>
    /// A WebProbe element with the same attribute names as the matching DCondition settings, minus
    /// the host, status, type, bypass and proxy credential ones. Unlike the other classes, its
    /// properties carry no DebuggerBrowsable attribute, so they remain visible in debugger views.
    /// </summary>
    [Serializable]
    [XmlType("WebProbe")]
    public class DWebProbe
    {
        #region member declaration

        /// <summary>
        /// All fields start at null or 0 and keep those values for any attribute the XML omits.
        /// </summary>
        private string url;
        private int timeout;
        private string proxy;
        private string proxyPacFile;
        private string clientCertificatePath;
        private string clientCertificateData;
        private string clientCertificatePassword;

        #endregion member declaration
        #region properties declaration
        [XmlAttribute("Url")]
        public string Url
        {
            [DebuggerStepThrough()]
            get
            {
                return this.url;
            }
            [DebuggerStepThrough()]
            set
            {
                this.url = value;
            }
        }

        /// <summary>
        /// A missing Timeout attribute leaves 0, and a non-integer one fails deserialization.
        /// </summary>
        [XmlAttribute("Timeout")]
        public int Timeout
        {
            [DebuggerStepThrough()]
            get
            {
                return this.timeout;
            }

            [DebuggerStepThrough()]
            set
            {
                this.timeout = value;
            }
        }

        /// <summary>
        /// Proxy and ProxyPacFile are separate attributes; nothing here chooses between them.
        /// </summary>
        [XmlAttribute("Proxy")]
        public string Proxy
        {
            [DebuggerStepThrough()]
            get
            {
                return this.proxy;
            }

            [DebuggerStepThrough()]
            set
            {
                this.proxy = value;
            }
        }

        [XmlAttribute("ProxyPacFile")]
        public string ProxyPacFile
        {
            [DebuggerStepThrough()]
            get
            {
                return this.proxyPacFile;
            }
            [DebuggerStepThrough()]
            set
            {
                this.proxyPacFile = value;
            }
        }
        [XmlAttribute("ClientCertificatePath")]
        public string ClientCertificatePath
        {
            [DebuggerStepThrough()]
            get
            {
                return this.clientCertificatePath;
            }
            [DebuggerStepThrough()]
            set
            {
                this.clientCertificatePath = value;
            }
        }

        /// <summary>
        /// Kept as the raw attribute string; any decoding of the certificate text happens outside
        /// this class.
        /// </summary>
        [XmlAttribute("ClientCertificateData")]
        public string ClientCertificateData
        {
            [DebuggerStepThrough()]
            get
            {
                return this.clientCertificateData;
            }
            [DebuggerStepThrough()]
            set
            {
                this.clientCertificateData = value;
            }
        }

        [XmlAttribute("ClientCertificatePassword")]
        public string ClientCertificatePassword
        {
            [DebuggerStepThrough()]
            get
            {
                return this.clientCertificatePassword;
            }
            [DebuggerStepThrough()]
            set
            {
                this.clientCertificatePassword = value;
            }
        }
        #endregion properties declaration
    }
    #pragma warning restore 1591
} // namespace TeltaNia.PasswordManager.WindowsClient.Common.Configuration
