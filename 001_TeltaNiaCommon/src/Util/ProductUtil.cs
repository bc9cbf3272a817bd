using TeltaNia.Common.Config;
using TeltaNia.Common.Exceptions;

namespace TeltaNia.Common.Util
{
    /// <summary>
    /// The Product Utility classes assists with a consolidation of the product identification process (so that it's not duplicated throughout TeltaNia)
    /// </summary>
    public class ProductUtil
    {
        /// <summary>
        /// Maps a client type name to the prefix used for its registry settings.
        /// </summary>
        /// <param name="sClientType"></param>
        /// <returns></returns>
        public static string IdentifyClientTypePrefixForRegistry(string sClientType)
        {
            string sClientTypePrefixName;

            // Lower-cased first, so matching ignores case; a null argument throws here.
            switch (sClientType.ToLower())
            {
                case "webstandard":
                case "selfserviceclient":
                    sClientTypePrefixName = "SelfServiceClient";
                    break;
                case "webhelpdesk":
                case "helpdeskclient":
                    sClientTypePrefixName = "HelpDeskClient";
                    break;
                case "webserviceprovider":
                case "serviceproviderclient":
                    sClientTypePrefixName = "ServiceProviderClient";
                    break;
                case "webadmin":
                case "administrationclient":
                    sClientTypePrefixName = "AdministrationClient";
                    break;
                case "notificationservice":
                    sClientTypePrefixName = "NotificationService";
                    break;
                case "enrollmentservice":
                    sClientTypePrefixName = "EnrollmentService";
                    break;
                // Unknown client types fall back to the self-service prefix rather than failing.
                default:
                    sClientTypePrefixName = "SelfServiceClient";
                    break;
            }
            return sClientTypePrefixName;
        }
    }
}
