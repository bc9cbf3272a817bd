using System.Net;

namespace TeltaNia.Common.Util
{
    /// <summary>
    /// An IP address of the client's adapters and of the configured network conditions.
    /// </summary>
    internal class FPIPAddress : IPAddress
    {
        internal FPIPAddress(byte[] address) : base(address)
        {
        }

        /// <summary>
        /// Parses an IPv4 or IPv6 address; false (and null) when the text is none.
        /// </summary>
        internal static bool TryParse(string ipString, out FPIPAddress address)
        {
            IPAddress parsed;
            if (ipString != null && IPAddress.TryParse(ipString.Trim(), out parsed))
            {
                address = new FPIPAddress(parsed.GetAddressBytes());
                return true;
            }
            address = null;
            return false;
        }
    }
}
