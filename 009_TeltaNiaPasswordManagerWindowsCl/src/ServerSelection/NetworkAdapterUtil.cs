using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace TeltaNia.PasswordManager.WindowsClient.Common.ServerSelection
{
    /// <summary>
    /// The network adapter util.
    /// </summary>
    public static class NetworkAdapterUtil
    {
        /// <summary>
        /// Get list of valid network interfaces
        /// </summary>
        /// <returns>list of valid network interfaces</returns>
        public static List<NetworkInterface> GetValidNetworkInteraces()
        {
            var validInterfaces = new List<NetworkInterface>();
            var allAdapters = NetworkInterface.GetAllNetworkInterfaces();

            foreach (var a in allAdapters)
            {
                // Loopback adapters, adapters that are not up and receive-only adapters are
                // skipped, since none of them can send traffic to another host.
                if (NetworkInterfaceType.Loopback != a.NetworkInterfaceType &&
                    OperationalStatus.Up == a.OperationalStatus && !a.IsReceiveOnly)
                {
                    validInterfaces.Add(a);
                }
            }

            // Empty when no adapter passes the filter; never null.
            return validInterfaces;
        }
    }
}
