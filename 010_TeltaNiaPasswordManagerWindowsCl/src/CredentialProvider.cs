/*
 * Chooses the credential view Windows gets for a usage scenario. A failed configuration or an
 * unsupported scenario gives an inactive view, held in a shared static field. Otherwise each call
 * gets a fresh active view.
 */
namespace TeltaNia.PasswordManager.WindowsClient.CredentialProvider
{
    using System;
    using System.Net.NetworkInformation;
    using System.Runtime.InteropServices;
    using System.Security.Principal;
    using TeltaNia.Common.Logging;
    using log4net;

    [Guid("00000000-E838-4E54-B52B-D1B7E295963A")]
    [ProgId("TeltaNia.PasswordManager.WindowsClient.CredentialProvider")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class CredentialProvider : CredentialProviderBase
    {
        #region Static Fields

        /// <summary>
        /// Static, so it is shared by every provider instance and call. The configuration-failure
        /// path always replaces it, while the unsupported-scenario path creates it only when it is
        /// still null.
        /// </summary>
        public static CredentialView NotActive;

        #endregion

        #region Fields

        private static readonly IALog Logger = ALogManager.GetLogger(typeof(CredentialProvider));

        #endregion

        protected override CredentialView Initialize(Interop2._CREDENTIAL_PROVIDER_USAGE_SCENARIO cpus, uint dwFlags)
        {
            using (Tracer.GetTracer(Logger))
            {
                Logger.DebugFormat("CredentialProviderUsageScenario (CPUS): {0}", cpus.ToString());
                // The cast to CredentialFlag makes the log show flag names instead of a raw
                // number.
                Logger.DebugFormat("DWFlags: {0}", ((CredentialFlag)dwFlags).ToString());

                // The view is inactive when WindowsClientConfig is null, or when FlowControl lacks
                // the ContinueOnConfigurationFailure flag.
                if (PasswordManager.WindowsClient.Common.Configuration.Config.WindowsClientConfig == null ||
                    !PasswordManager.WindowsClient.Common.Configuration.Config.FlowControl.HasFlag(
                        PasswordManager.WindowsClient.Common.FlowControls.ContinueOnConfigurationFailure))
                {
                    Logger.Error(
                        "Initialization of the DalneNor Credential Provider failed as there was a problem loading the configuration.");
                    NotActive = new CredentialView(this) {Active = false};
                    return NotActive;
                }

                if (!IsSupportedScenario(cpus))
                {
                    Logger.Info("This is not a supported usage scenario!");
                    if (NotActive == null)
                    {
                        NotActive = new CredentialView(this) {Active = false};
                    }

                    return NotActive;
                }

                Logger.Info("This is a supported usage scenario!");
                // Each supported call builds a new active view rather than reusing one.
                return new CredentialView(this) {Active = true};
            }
        }
    }
}
