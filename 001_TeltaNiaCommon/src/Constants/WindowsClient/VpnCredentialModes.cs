/*
 * Four ways of supplying VPN credentials, numbered 0 to 3 in declared order.
 */
namespace TeltaNia.Common.Constants.WindowsClient {
    public enum VpnCredentialModes {
        SpecificCredentials = 0,
        SpecificPassword,
        LocalConfigured,
        UserCredentials
    }
}
