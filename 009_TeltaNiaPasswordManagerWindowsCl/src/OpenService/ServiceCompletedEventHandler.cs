using System.CodeDom.Compiler;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Xml.Schema;
using TeltaNia.Common.Logging;

namespace TeltaNia.PasswordManager.WindowsClient.Common.OpenService {
    [GeneratedCode("System.Web.Services", "4.8.4161.0")]
    public delegate void ServiceCompletedEventHandler(object sender, ServiceCompletedEventArgs e);
}
