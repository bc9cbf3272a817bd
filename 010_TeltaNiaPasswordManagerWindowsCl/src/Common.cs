namespace TeltaNia.PasswordManager.WindowsClient.CredentialProvider
{
    using System;
    using System.Net.NetworkInformation;
    using System.Security.Principal;
    using TeltaNia.Common.Logging;
    using log4net;

    internal static class CredentialProviderCommon
    {
        #region Private Static Fields

        private static readonly IALog Logger = ALogManager.GetLogger(typeof(CredentialProviderCommon));

        #endregion

        // The function retrieves the authentication package id of the Negotiate protocol which is used to pack the serialized credential when logging in the user
        public static int RetrieveNegotiateAuthPackage(out uint authPackage)
        {
            using (Tracer.GetTracer(Logger))
            {
                uint status;
                IntPtr lsaHandle;

                // Connect to the LSA server through an untrusted connection
                status = PInvoke.LsaConnectUntrusted(out lsaHandle);

                using (var negotiateAuthenticationPackageName = new PInvoke.LsaStringWrapper("Negotiate"))
                {
                    // Lookup the authentication package
                    status = PInvoke.LsaLookupAuthenticationPackage(lsaHandle, ref negotiateAuthenticationPackageName._string, out authPackage);
                }

                // Close the handle to the LSA server
                PInvoke.LsaDeregisterLogonProcess(lsaHandle);

                // The returned status comes from the package lookup, and authPackage holds the
                // package id only when that status is success.
                return (int)status;
            }
        }

        public static string GetNameFromSid(string value)
        {
            using (Tracer.GetTracer(Logger))
            {
                // Throws ArgumentException if value is not a valid SID string.
                var sid = new SecurityIdentifier(value);
                var account = (NTAccount)sid.Translate(typeof(NTAccount));

                return account.ToString();
            }
        }
    }
}
