/*
 * Defines the keywords used in server-selection configuration XML, and an interface for reading a
 * node's attribute named by one of these keywords. The isMandatory flag tells an implementation
 * which case applies when the attribute is absent.
 */
using System.CodeDom.Compiler;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

using TeltaNia.Common;

using TeltaNia.PasswordManager.WindowsClient.Common.Util;
using System.Runtime.ExceptionServices;

namespace TeltaNia.PasswordManager.WindowsClient.Common.ServerSelection {
    /// <summary>
    /// No values are given, so Config is 0 and Loglevel is 34, in declaration order.
    /// </summary>
    public enum ConfigurationKeywords {
        Config,
        Records,
        Record,
        Conditions,
        Pings,
        Ping,
        Host,
        WebProbes,
        WebProbe,
        Target,
        Networks,
        Network,
        Lowrange,
        Highrange,
        DefaultGateways,
        DefaultGateway,
        Ip,
        DnsSuffixes,
        DnsSuffix,
        Name,
        DnsServers,
        DnsServer,
        DhcpServers,
        DhcpServer,
        Servers,
        Server,
        Url,
        Timeout,
        ClientCertificatePath,
        ClientCertificateData,
        ClientCertificatePassword,
        ProxyConfigString,
        ProxyConfigFile,
        Credentials,
        Loglevel
    }

    public interface IHelper {
        /// <summary>
        /// Returns the attribute's text for the keyword given as attributeName.
        /// </summary>
        string GetAttributeValue(XmlNode node, ConfigurationKeywords attributeName, bool isMandatory);
    }
}
