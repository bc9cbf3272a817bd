/*
 * Runs the client side of a password reset session and then makes its result usable for normal
 * Windows logon. InitializeSession stores an encrypted, Base64-encoded description of the machine
 * in the shared config options. FinalizeSession decodes it and hands its session id to
 * CheckOperationDataAndUpdatePasswordCache, which asks the server what happened, may open a VPN,
 * logs on as the user with the new password and reports the outcome back. Network and VPN state is
 * shared through the static Config.FlowControl flags that ProbeDomainController, OpenVPN, CloseVPN
 * and the finalize path read and change. Every server call encrypts a serialized request and
 * decrypts the reply.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.DirectoryServices.Protocols;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Policy;
using System.Security.Principal;
using System.Threading;
using System.Xml;
using TeltaNia.Common.Config;
using TeltaNia.Common.Constants.WindowsClient;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.Crypto.Application.Service;
using TeltaNia.Crypto.Contract.Constants;
using TeltaNia.Crypto.Contract.Interface;
using TeltaNia.BRAVELIA.Data;
using TeltaNia.BRAVELIA.Data.OpenService;
using TeltaNia.BRAVELIA.Data.PMWebService;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using TeltaNia.PasswordManager.WindowsClient.Common.OpenService;
using TeltaNia.PasswordManager.WindowsClient.Common.ServerSelection;
using TeltaNia.PasswordManager.WindowsClient.Common.Util;

namespace TeltaNia.PasswordManager.WindowsClient.Common
{
    /// <summary>
    /// Instance fields carry state between the steps of one finalize run: the VPN utility, the last
    /// server reply and the progress callback. Static members need no instance and work only from
    /// their arguments, the shared Config and system state.
    /// </summary>
    public sealed class WindowsClientHelper
    {
        #region Fields
        /// <summary>
        /// Holds the VPN opened by OpenVPN or by the partial-VPN step of
        /// CheckOperationDataAndUpdatePasswordCache, so the close steps of that method can reach
        /// it. It is set to null after a close and after a failed partial open. CloseVPN replaces
        /// it with a fresh instance built from the stored configuration instead of using what is
        /// here.
        /// </summary>
        private VpnUtility VpnUtility;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICryptoEngine _cryptoEngine;
        /// <summary>
        /// Last reply from RemoteGetOperationDataFromWindowsClientSession.
        /// ImpersonateAndUpdatePasswordCache and the three wait properties read it, so it must be
        /// assigned first; the wait properties dereference it without a null check.
        /// </summary>
        private DWindowsClientGetResetPasswordData_Down _operationData;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FPAdapter _zFpAdapter;
        /// <summary>
        /// Set only by FinalizeSession. CheckOperationDataAndUpdatePasswordCache calls it at every
        /// progress step without a null check, so that method depends on FinalizeSession having
        /// stored a callback first; a null callback would raise an exception that its outer
        /// handlers log and swallow.
        /// </summary>
        private ProgressUpdateCallbackDelegate ProgressUpdateCallback;

        #endregion

        #region Constructor

        public WindowsClientHelper()
        {
            Protect();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The first read fetches the engine from the CryptoService instance and caches it, so
        /// every later encrypt and decrypt in this instance uses the same engine.
        /// </summary>
        private ICryptoEngine CryptoEngine =>
            _cryptoEngine ?? (_cryptoEngine = CryptoService.GetInstance().GetCryptoEngine());

        private DWindowsClientGetResetPasswordData_Down OperationData
        {
            get { return _operationData; }
            set { _operationData = value; }
        }

        /// <summary>
        /// Server values are whole seconds passed as the seconds argument; TimeSpan normalizes
        /// larger values, so 90 becomes one minute thirty and TotalMilliseconds gives 90000 for
        /// Thread.Sleep. Zero or negative values skip the wait because the callers test
        /// TotalSeconds &gt; 0.
        /// </summary>
        private TimeSpan ImpersonationWaitBefore => new TimeSpan(0, 0, OperationData.ImpersonationWaitBefore);

        /// <summary>
        /// Pause taken while still logged on as the user after a successful logon, before the logon
        /// object is disposed.
        /// </summary>
        private TimeSpan ImpersonationWaitAfter => new TimeSpan(0, 0, OperationData.ImpersonationWaitAfter);

        /// <summary>
        /// Pause between a failed logon attempt and the next one; it is never taken after the last
        /// attempt, because that attempt throws first.
        /// </summary>
        private TimeSpan ImpersonationWaitBetweenRetries => new TimeSpan(0, 0, OperationData.ImpersonationWaitBetweenRetries);

        private FPAdapter FPAdapter { get { return _zFpAdapter; } set { _zFpAdapter = value; } }

        #endregion

        #region Delegates

        /// <summary>
        /// One logger shared by all instances and static methods; each method also hands it to
        /// Tracer.GetTracer.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(WindowsClientHelper));

        /// <summary>
        /// Receives text returned by TextLibrary.GetText for a key and an English default.
        /// </summary>
        public delegate void ProgressUpdateCallbackDelegate(string progressText);

        #endregion

        #region Methods

        #region Public

        internal static void Protect()
        {
            using (Tracer.GetTracer(Logger, true))
            {
            }
        }

        private static StrongName GetStrongName(Evidence oEvidence)
        {
            using (Tracer.GetTracer(Logger, true))
            {
                IEnumerator enumerator = oEvidence.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    object o = enumerator.Current;
                    if (o is StrongName)
                    {
                        return (StrongName)o;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Builds &lt;install&gt;\TeltaNia\Configuration\PMWindowsClient\ and prefers
        /// PMWindowsClient.MasterConfig.xml there. If that file is missing it returns the
        /// Config.xml path without checking that it exists. Returns null on any exception.
        /// </summary>
        internal static string GetConfigFileName(Assembly assembly)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    string assemblyInstallLocation;
                    // Without a configured InstallLocation the base is "C:\Program Files", which
                    // gives "C:\Program Files\TeltaNia\".
                    using (var cfgInstallLocation = new ConfigString("InstallLocation", "C:\\Program Files",
                        ConfigBase.ConfigSource.ConfigFile))
                    {
                        // The base comes from the config file source; Path.Combine adds a
                        // separator only when the base lacks one, so D:\Apps and D:\Apps\ give the
                        // same folder, and the appended backslash marks the result as a directory
                        // for the later Combine calls.
                        assemblyInstallLocation = Path.Combine(cfgInstallLocation.Value(), "TeltaNia") + "\\";
                    }
                    if (string.IsNullOrEmpty(assemblyInstallLocation))
                    {
                        try
                        {
                            assemblyInstallLocation = Path.GetDirectoryName(
                                            Path.GetDirectoryName(
                                                assembly.Location)) + "\\";
                        }
                        catch (Exception e1)
                        {
                            Logger.Error("An Exception occured in method 'GetConfigFile(..)' when calling method 'GetDirectoryName(.)!", e1);
                            Logger.Error("-> Returning: null");
                            return null;
                        }
                    }
                    // With a base of D:\Apps\X\ the two Combine steps and the file name give
                    // D:\Apps\X\Configuration\PMWindowsClient\PMWindowsClient.MasterConfig.xml as
                    // the first candidate.
                    string configFileDir = Path.Combine(assemblyInstallLocation, "Configuration");
                    configFileDir = Path.Combine(configFileDir, "PMWindowsClient");
                    string sMasterConfigFile = Path.Combine(configFileDir, "PMWindowsClient.MasterConfig.xml");
                    if (!File.Exists(sMasterConfigFile))
                    {
                        sMasterConfigFile = Path.Combine(configFileDir, "PMWindowsClient.Config.xml");
                    }
                    Logger.Debug("-> Returning: " + sMasterConfigFile);
                    tracer.Success();
                    return sMasterConfigFile;
                }
                catch (Exception e2)
                {
                    // Any failure, including a config read error, is logged and turned into null,
                    // so callers must handle a null path rather than an exception.
                    Logger.Error("An Exception occured in method 'GetConfigFile(..)'!", e2);
                    Logger.Error("-> Returning: null");
                    return null;
                }
            }
        }

        /// <summary>
        /// Finishes the server-side operation on this machine: decides whether a VPN is needed,
        /// fetches the session's operation data and, when a new password is available, logs on with
        /// it and reports the result. Exceptions other than a thread abort are logged by the outer
        /// handlers and not passed on, so callers cannot tell success from failure by exceptions.
        /// Any VPN still flagged open is closed before returning.
        /// </summary>
        public void CheckOperationDataAndUpdatePasswordCache(string _SessionInfoId)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // This try/finally sits inside the logging handlers, so the VPN cleanup in its
                    // finally runs before any exception is logged.
                    try
                    {
                        // Without UpdatePasswordCache set to a boolean True, nothing past this
                        // test runs and the method only performs the VPN cleanup in the finally
                        // below.
                        if (Config.ConfigOptionExistAndIsValidType("UpdatePasswordCache", TypeCode.Boolean) &&
                            Config.WindowsClientConfigOptions["UpdatePasswordCache"].
                                                Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            // Domain-joined machines are checked before Azure AD ones; the Azure
                            // AD branch only logs and changes no flags.
                            if (Config.ComputerIsInMicrosoftAdDomain)
                            {
                                // Both names are needed: the NetBIOS name is compared with the
                                // domain returned by the server and sent in every request, and the
                                // DNS name drives the domain controller probe.
                                if (string.IsNullOrEmpty(Config.MicrosoftAdDomainInfo.ComputerDomainNetbiosName)
                                    || string.IsNullOrEmpty(Config.MicrosoftAdDomainInfo.ComputerDomainName))
                                {
                                    Logger.Info(
                                        "This machine is not member of a domain so there is nothing more to do for performed operations to be visible for " +
                                        "the normal Windows login interface.");
                                }
                                else
                                {
                                    // Only with UseFullVpnConnection True is the domain controller
                                    // probed again here; otherwise OnLocalNetwork keeps whatever
                                    // an earlier ProbeDomainController or OpenVPN call left in the
                                    // shared flags.
                                    if (
                                        Config.ConfigOptionExistAndIsValidType("UseFullVpnConnection",
                                            TypeCode.Boolean) &&
                                        Config.WindowsClientConfigOptions["UseFullVpnConnection"].
                                                            Equals("True", StringComparison.OrdinalIgnoreCase))
                                    {
                                        if (CheckDomainControllerConnection())
                                        {
                                            // OnLocalNetwork records the probe result for the VPN
                                            // decision below; it is added when a controller
                                            // answered and removed in the else branch when none
                                            // did.
                                            Config.FlowControl += FlowControls.OnLocalNetwork;
                                            Logger.Info(
                                                "This machine is member of a domain and the domain infrastructure is " +
                                                "connectable so there is really nothing more to do for performed operations to be visible for " +
                                                "the normal Windows login interface " +
                                                "but to be absolutely sure that the computer gets updated we call right away.");
                                        }
                                        else
                                        {
                                            Config.FlowControl -= FlowControls.OnLocalNetwork;
                                            Logger.Info(
                                                "This machine is member of a domain but the domain infrastructure is not " +
                                                "connectable so to make the performed operations visible for the normal Windows login interface we will check for " +
                                                "configuration and eventually the status of the performed operations.");
                                        }
                                    }

                                    // Decides whether a temporary VPN is needed for the logon. An
                                    // open VPN means none; on the local network one is planned
                                    // only if UsePartialVpnConnectionOnLocalNetwork is True; off
                                    // the local network one is always planned. For example, a
                                    // laptop away from the office with no VPN open ends with
                                    // VpnPartialUse set, and later checks may still cancel it.
                                    if (Config.FlowControl.HasFlag(FlowControls.VpnIsOpen))
                                    {
                                        Config.FlowControl -= FlowControls.VpnPartialUse;
                                    }
                                    else if (Config.FlowControl.HasFlag(FlowControls.OnLocalNetwork) &&
                                             Config.ConfigOptionExistAndIsValidType("UsePartialVpnConnectionOnLocalNetwork", TypeCode.Boolean) &&
                                             Config.WindowsClientConfigOptions["UsePartialVpnConnectionOnLocalNetwork"].
                                                                Equals("True", StringComparison.OrdinalIgnoreCase))
                                    {
                                        Config.FlowControl += FlowControls.VpnPartialUse;
                                    }
                                    else if (!Config.FlowControl.HasFlag(FlowControls.OnLocalNetwork))
                                    {
                                        Config.FlowControl += FlowControls.VpnPartialUse;
                                    }
                                    else
                                    {
                                        Config.FlowControl -= FlowControls.VpnPartialUse;
                                    }

                                    // Every progress update is followed by a sleep whose
                                    // milliseconds come from a named option; int.Parse throws
                                    // unless that option holds a whole number, and the outer
                                    // handlers then log the exception and end the run.
                                    ProgressUpdateCallback(TextLibrary.GetText(
                                         "SplashWindow-FinalizeSession-ProgressText-RetrieveOperationStatus",
                                         "Retrieving operation status from the server..."));
                                    Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                         "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Debug"]));
                                    // Stored in OperationData so ImpersonateAndUpdatePasswordCache
                                    // and the wait properties read the same reply; a failing
                                    // request is rethrown by that method and logged by the outer
                                    // handlers.
                                    OperationData = RemoteGetOperationDataFromWindowsClientSession(_SessionInfoId);
                                    Logger.Debug("Config.FlowControl", Config.FlowControl);
                                    // Only Success continues; Fail_Retry, Fail_Restart and any
                                    // other status throw, which the outer handlers log, so no
                                    // status report is sent for them.
                                    switch (OperationData.OperationStatus)
                                    {
                                        case OperationStatus.Success:
                                            {
                                                Logger.Debug("Result from call of RemoteGetOperationDataFromWindowsClientSession() is SUCCESS");
                                                ProgressUpdateCallback(TextLibrary.GetText(
                                                    "SplashWindow-FinalizeSession-ProgressText-RetrieveOperationStatusSucceeded",
                                                    "Succeeded to retrieve operation status from the server."));
                                                Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                                    "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Debug"]));
                                                PasswordSource oPasswordSource;
                                                // Converts the server's text value into
                                                // PasswordSource; NONE, tested next, means the user
                                                // did not finish and no password was changed.
                                                EnumHelper<PasswordSource>.TryParse(OperationData.PasswordSource, out oPasswordSource);
                                                // Read once here because two of the following
                                                // branches differ only in this value.
                                                bool suppressMessagesIfVpnIsDisabledLocally =
                                                    (Config.ConfigOptionExistAndIsValidType("SuppressMessagesIfVpnIsDisabledLocally", TypeCode.Boolean) &&
                                                      Config.WindowsClientConfigOptions["SuppressMessagesIfVpnIsDisabledLocally"].
                                                                            Equals("True", StringComparison.OrdinalIgnoreCase));
                                                WindowsClientOperationStatus impersonateStatus;
                                                // The branches are tested in order and the first
                                                // match wins: unfinished track, missing domain, user
                                                // or password, a foreign domain refused by
                                                // configuration, partial VPN disabled locally, then
                                                // VPN refused by license, enablement or permission.
                                                // Each of these only logs, reports progress and
                                                // adjusts flags; only the final else logs on and
                                                // reports a status to the server.
                                                if (oPasswordSource == PasswordSource.NONE)
                                                {
                                                    Logger.Info(
                                                        "The user did not finish the selected track and the Password was not changed");
                                                    ProgressUpdateCallback(TextLibrary.GetText(
                                                        "SplashWindow-FinalizeSession-ProgressText-RetrieveOperationStatusNoData",
                                                        "Retrieved no information about succeeded operations."));
                                                    Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                                        "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Debug"]));
                                                    // PasswordNotReset is added and nothing is reported
                                                    // to the server for this session.
                                                    Config.FlowControl += FlowControls.PasswordNotReset;
                                                }
                                                else 
                                                    if (string.IsNullOrEmpty(OperationData.Domain) ||
                                                      string.IsNullOrEmpty(OperationData.UserID) ||
                                                      string.IsNullOrEmpty(OperationData.EncryptedPassword))
                                                {
                                                    // Reached when the user finished but Domain, UserID
                                                    // or EncryptedPassword is empty; the logon below
                                                    // needs all three, so only
                                                    // NoPasswordInformationFromServer is added.
                                                    Logger.Info(
                                                        "The server did not return information about succeeded Password Reset or Password Change operations from the just ended session.");
                                                    ProgressUpdateCallback(TextLibrary.GetText(
                                                        "SplashWindow-FinalizeSession-ProgressText-RetrieveOperationStatusNoData",
                                                        "Retrieved no information about succeeded operations."));
                                                    Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                                        "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Debug"]));
                                                    Config.FlowControl += FlowControls.NoPasswordInformationFromServer;
                                                }
                                                else 
                                                    if (!OperationData.Domain.Equals(Config.MicrosoftAdDomainInfo.ComputerDomainNetbiosName,
                                                                                 StringComparison.OrdinalIgnoreCase) &&
                                                     Config.ConfigOptionExistAndIsValidType("UpdatePasswordCacheForAnyDomain", TypeCode.Boolean) &&
                                                     Config.WindowsClientConfigOptions["UpdatePasswordCacheForAnyDomain"].
                                                                            Equals("False", StringComparison.OrdinalIgnoreCase))
                                                {
                                                    // Refused only when UpdatePasswordCacheForAnyDomain
                                                    // exists and is exactly False; a missing option lets
                                                    // a foreign domain through to the logon. Example:
                                                    // the server returns domain SALES while the
                                                    // machine's NetBIOS domain is HQ and the option is
                                                    // False, so DomainNotReachable is added and no logon
                                                    // happens.
                                                    Logger.Info(
                                                        "The server returned information about succeeded Password Reset or Password Change operations for a domain that is not the same as the machine domain which is NOT accepted by configuration.");
                                                    ProgressUpdateCallback(TextLibrary.GetText(
                                                        "SplashWindow-FinalizeSession-ProgressText-RetrieveOperationStatusSucceededForOperationInDifferentDomain",
                                                        "Retrieved information about a succeeded operation for a different domain."));
                                                    Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                                        "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Debug"]));
                                                    Config.FlowControl += FlowControls.DomainNotReachable;
                                                }
                                                else 
                                                    if ((Config.FlowControl.HasFlag(FlowControls.VpnPartialUse) &&
                                                      Config.ConfigOptionExistAndIsValidType("UsePartialVpnConnection", TypeCode.Boolean) &&
                                                      Config.WindowsClientConfigOptions["UsePartialVpnConnection"].
                                                                            Equals("False", StringComparison.OrdinalIgnoreCase)) &
                                                     suppressMessagesIfVpnIsDisabledLocally)
                                                {
                                                    // Here VpnPartialUse is planned but
                                                    // UsePartialVpnConnection is exactly False. This
                                                    // branch and the next cover both settings of
                                                    // SuppressMessagesIfVpnIsDisabledLocally; both clear
                                                    // VpnPartialUse and neither logs on. The & operator
                                                    // evaluates both sides, which changes nothing here
                                                    // because both sides are plain booleans.
                                                    Logger.Warn(
                                                        "The use of VPN connection is disabled in the local configuration and 'SuppressMessagesIfVpnIsDisabledLocally' is set.");
                                                    ProgressUpdateCallback(TextLibrary.GetText(
                                                        "SplashWindow-FinalizeSession-ProgressText-RetrieveOperationStatusSucceededForOperationRequiringVpnButDisabledLocally",
                                                        "Retrieved information about a succeeded operation but this cannot be used as the VPN is disabled."));
                                                    Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                                        "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Debug"]));
                                                    Config.FlowControl -= FlowControls.VpnPartialUse;
                                                }
                                                else 
                                                    if ((Config.FlowControl.HasFlag(FlowControls.VpnPartialUse) &&
                                                     Config.ConfigOptionExistAndIsValidType("UsePartialVpnConnection", TypeCode.Boolean) &&
                                                     Config.WindowsClientConfigOptions["UsePartialVpnConnection"].
                                                                            Equals("False", StringComparison.OrdinalIgnoreCase)) &
                                                    !suppressMessagesIfVpnIsDisabledLocally)
                                                {
                                                    // Same outcome as the previous branch when
                                                    // SuppressMessagesIfVpnIsDisabledLocally is not
                                                    // True.
                                                    Logger.Warn(
                                                        "The use of VPN connection is disabled in the local configuration and 'SuppressMessagesIfVpnIsDisabledLocally' is set.");
                                                    ProgressUpdateCallback(TextLibrary.GetText(
                                                        "SplashWindow-FinalizeSession-ProgressText-RetrieveOperationStatusSucceededForOperationRequiringVpnButDisabledLocally",
                                                        "Retrieved information about a succeeded operation but this cannot be used as the VPN is disabled."));
                                                    Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                                        "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Debug"]));
                                                    Config.FlowControl -= FlowControls.VpnPartialUse;
                                                }
                                                else 
                                                    if (Config.FlowControl.HasFlag(FlowControls.VpnPartialUse) &&
                                                     Config.ConfigOptionExistAndIsValidType("UsePartialVpnConnection", TypeCode.Boolean) &&
                                                     Config.WindowsClientConfigOptions["UsePartialVpnConnection"].
                                                                            Equals("True", StringComparison.OrdinalIgnoreCase) &&
                                                     !OperationData.VpnLicensed)
                                                {
                                                    // With UsePartialVpnConnection True, the server's
                                                    // three VPN rights are checked in the order
                                                    // licensed, enabled, allowed, and the first one
                                                    // missing picks the message. A missing
                                                    // UsePartialVpnConnection option skips all three
                                                    // checks and goes straight to the logon with
                                                    // VpnPartialUse still set.
                                                    Logger.Warn(
                                                        "The server rejected the usage of the VPN feature because of license restrictions.");
                                                    ProgressUpdateCallback(TextLibrary.GetText(
                                                        "SplashWindow-FinalizeSession-ProgressText-RetrieveOperationStatusSucceededForOperationRequiringVpnButDisabledByLicense",
                                                        "Retrieved information about a succeeded operation but this cannot be used as the VPN is disabled."));
                                                    Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                                        "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Debug"]));
                                                    Config.FlowControl -= FlowControls.VpnPartialUse;
                                                }
                                                else 
                                                    if (Config.FlowControl.HasFlag(FlowControls.VpnPartialUse) &&
                                                     Config.ConfigOptionExistAndIsValidType("UsePartialVpnConnection", TypeCode.Boolean) &&
                                                     Config.WindowsClientConfigOptions["UsePartialVpnConnection"].
                                                                            Equals("True", StringComparison.OrdinalIgnoreCase) &&
                                                     !OperationData.VpnEnabled)
                                                {
                                                    Logger.Warn(
                                                        "The server rejected the usage of the VPN feature because the feature isnt enabled.");
                                                    ProgressUpdateCallback(TextLibrary.GetText(
                                                        "SplashWindow-FinalizeSession-ProgressText-RetrieveOperationStatusSucceededForOperationRequiringVpnButDisabledByServer",
                                                        "Retrieved information about a succeeded operation but this cannot be used as the VPN is disabled."));
                                                    Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                                        "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Debug"]));
                                                    Config.FlowControl -= FlowControls.VpnPartialUse;
                                                }
                                                else 
                                                    if (Config.FlowControl.HasFlag(FlowControls.VpnPartialUse) &&
                                                     Config.ConfigOptionExistAndIsValidType("UsePartialVpnConnection", TypeCode.Boolean) &&
                                                     Config.WindowsClientConfigOptions["UsePartialVpnConnection"].
                                                                            Equals("True", StringComparison.OrdinalIgnoreCase) &&
                                                     !OperationData.VpnAllowed)
                                                {
                                                    // Clearing VpnPartialUse in each refused case means
                                                    // no VPN is opened, no logon happens and no status
                                                    // is reported to the server.
                                                    Logger.Warn(
                                                        "The server rejected the usage of the VPN feature because you are not configured as authorized to use this feature.");
                                                    ProgressUpdateCallback(TextLibrary.GetText(
                                                        "SplashWindow-FinalizeSession-ProgressText-RetrieveOperationStatusSucceededForOperationRequiringVpnButDisallowedByServer",
                                                        "Retrieved information about a succeeded operation but this cannot be used as the VPN is disabled."));
                                                    Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                                        "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Debug"]));
                                                    Config.FlowControl -= FlowControls.VpnPartialUse;
                                                }
                                                else
                                                {
                                                    // A VPN that is already open, for example from
                                                    // OpenVPN, is used as is; missing server rights only
                                                    // produce warnings here and the logon still
                                                    // proceeds.
                                                    if (Config.FlowControl.HasFlag(FlowControls.VpnIsOpen))
                                                    {
                                                        if (!OperationData.VpnLicensed)
                                                        {
                                                            Logger.Warn("VpnIsOpen but NOT Licensed");
                                                        }

                                                        if (!OperationData.VpnEnabled)
                                                        {
                                                            Logger.Warn("VpnIsOpen but NOT Enabled");
                                                        }

                                                        if (!OperationData.VpnAllowed)
                                                        {
                                                            Logger.Warn("VpnIsOpen but NOT Allowed");
                                                        }
                                                    }

                                                    // Starts as failed, so any exception before the
                                                    // logon completes is reported to the server as
                                                    // Failure from the finally block below.
                                                    impersonateStatus = WindowsClientOperationStatus.Failure;
                                                    // The finally below runs after every logon attempt,
                                                    // successful or not: it closes a VPN that is not
                                                    // marked for full use and then reports
                                                    // impersonateStatus to the server.
                                                    try
                                                    {
                                                        // Logs acceptance only when
                                                        // UpdatePasswordCacheForAnyDomain is True; a foreign
                                                        // domain with the option missing also reaches the
                                                        // logon, without this message.
                                                        if (!OperationData.Domain
                                                            .Equals(Config.MicrosoftAdDomainInfo.ComputerDomainNetbiosName,
                                                                StringComparison.InvariantCultureIgnoreCase) &&
                                                            Config.ConfigOptionExistAndIsValidType("UpdatePasswordCacheForAnyDomain",
                                                                TypeCode.Boolean) &&
                                                            Config.WindowsClientConfigOptions["UpdatePasswordCacheForAnyDomain"].
                                                                   Equals("True", StringComparison.OrdinalIgnoreCase))
                                                        {
                                                            Logger.Info(
                                                                "The server returned information about succeeded Password Reset or Password Change operations for a domain that is not the same as the machine domain but this is accepted by configuration.");
                                                        }

                                                        // A planned partial VPN is opened before the logon;
                                                        // without VpnPartialUse the logon runs over the
                                                        // network as it is.
                                                        if (Config.FlowControl.HasFlag(FlowControls.VpnPartialUse))
                                                        {
                                                            ProgressUpdateCallback(TextLibrary.GetText(
                                                                "SplashWindow-FinalizeSession-ProgressText-RetrieveOperationStatusSucceededForOperationRequiringVpnAndAllowed",
                                                                "Retrieved information about a succeeded operation which will now be synchronized through a VPN connection..."));
                                                            Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                                                "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Info"]));
                                                            // Opens a partial VPN only if none is open yet. On
                                                            // failure VpnFailed is set and the exception is
                                                            // rethrown. The finally block still reports
                                                            // Failure before the outer handlers log it.
                                                            if (!Config.FlowControl.HasFlag(FlowControls.VpnIsOpen))
                                                            {
                                                                // A new VpnUtility is created for this partial
                                                                // connection and kept in the field so both finally
                                                                // blocks can close it.
                                                                VpnUtility = new VpnUtility();
                                                                // The VPN settings come from the server reply
                                                                // itself, through a conversion from the operation
                                                                // data type, not from the stored VpnConfiguration
                                                                // option that OpenVPN and CloseVPN use.
                                                                VpnUtility.VpnConfiguration = (VpnConfiguration)OperationData;
                                                                if (Logger.IsVerboseEnabled)
                                                                {
                                                                    // Logged only in encrypted form, serialized with the
                                                                    // same crypto engine used for server traffic.
                                                                    Logger.DebugFormat("VpnConfiguration from server on encrypted form [{0}]", VpnUtility.VpnConfiguration.Serialize(CryptoEngine));
                                                                }
                                                                Logger.Info("Calling the method 'OpenVpnConnection()' to have the VPN connection established.");
                                                                try
                                                                {
                                                                    ProgressUpdateCallback(TextLibrary.GetText(
                                                                        "SplashWindow-FinalizeSession-ProgressText-OpenPartialVpn",
                                                                        "Opening VPN connection..."));
                                                                    Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                                                        "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Debug"]));
                                                                    VpnUtility.OpenVpnConnection();
                                                                    Logger.Debug("VPN Connection established (II)");
                                                                    ProgressUpdateCallback(TextLibrary.GetText(
                                                                        "SplashWindow-FinalizeSession-ProgressText-OpenPartialVpnSucceeded",
                                                                        "Opening VPN connection... Succeded"));
                                                                    Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                                                        "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Debug"]));
                                                                    // VpnIsOpen makes the finally below close this
                                                                    // connection after the logon.
                                                                    Config.FlowControl += FlowControls.VpnIsOpen;
                                                                }
                                                                catch (DalneNorException e1)
                                                                {
                                                                    Logger.Error("VPN Connection failed (II)", e1);
                                                                    ProgressUpdateCallback(TextLibrary.GetText(
                                                                        "SplashWindow-FinalizeSession-ProgressText-OpenPartialVpnFailed",
                                                                        "Opening VPN connection... Failed"));
                                                                    Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                                                        "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Warning"]));
                                                                    // The field is dropped and VpnFailed added before
                                                                    // rethrowing; because VpnIsOpen was never added for
                                                                    // this attempt, the inner finally does not try to
                                                                    // close this connection.
                                                                    VpnUtility = null;
                                                                    Config.FlowControl += FlowControls.VpnFailed;
                                                                    throw;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                ProgressUpdateCallback(TextLibrary.GetText(
                                                                    "SplashWindow-FinalizeSession-ProgressText-OpenPartialVpnAllreadyOpen",
                                                                    "A VPN connection is already open."));
                                                                Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                                                    "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Debug"]));
                                                            }
                                                        }
                                                        else
                                                        {
                                                            ProgressUpdateCallback(TextLibrary.GetText(
                                                                "SplashWindow-FinalizeSession-ProgressText-RetrieveOperationStatusSucceededForOperationNotRequiringVpn",
                                                                "Retrieved information about a succeeded operation which will now be synchronized..."));
                                                            Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                                                "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Info"]));
                                                        }
                                                        // Only DalneNorNotAuthenticatedException is caught
                                                        // here; any other exception from the logon leaves
                                                        // with impersonateStatus still Failure.
                                                        try
                                                        {
                                                            Logger.Debug("Calling the method 'ImpersonateAndUpdatePasswordCache()' to have the Windows password cache updated.");
                                                            ProgressUpdateCallback(TextLibrary.GetText("SplashWindow-FinalizeSession-ProgressText-PerformingLogin",
                                                               "Performing login to synchronize password data into local cache..."));
                                                            Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                                                "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Debug"]));
                                                            // On success this moves the status to Success,
                                                            // which the finally block sends to the server.
                                                            ImpersonateAndUpdatePasswordCache();
                                                            ProgressUpdateCallback(TextLibrary.GetText(
                                                                "SplashWindow-FinalizeSession-ProgressText-PerformingLoginSucceeded",
                                                                "Performing login to synchronize password data into local cache... Succeeded"));
                                                            Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                                                "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Debug"]));
                                                            Logger.Debug("Done");
                                                            impersonateStatus = WindowsClientOperationStatus.Success;
                                                        }
                                                        catch (DalneNorNotAuthenticatedException)
                                                        {
                                                            // A logon that failed on every attempt shows the
                                                            // failed text and rethrows; the finally still sends
                                                            // Failure, and the outer handler logs this exception
                                                            // type only at debug level.
                                                            ProgressUpdateCallback(TextLibrary.GetText(
                                                                "SplashWindow-FinalizeSession-ProgressText-PerformingLoginFailed",
                                                                "Performing login to synchronize password data into local cache... Failed"));
                                                            Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                                                "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Error"]));
                                                            tracer.Success();
                                                            throw;
                                                        }
                                                    }
                                                    finally
                                                    {
                                                        Logger.Verbose("Config.FlowControl", Config.FlowControl);
                                                        // Closes the VPN unless VpnFullUse is set, so a
                                                        // connection marked for full use stays open past
                                                        // this step; the outer finally closes whatever is
                                                        // still flagged open.
                                                        if (Config.FlowControl.HasFlag(FlowControls.VpnIsOpen) &&
                                                            !Config.FlowControl.HasFlag(FlowControls.VpnFullUse))
                                                        {
                                                            try
                                                            {
                                                                Logger.Debug("Calling the method 'CloseVpnConnection()' to have the VPN connection closed.");

                                                                ProgressUpdateCallback(TextLibrary.GetText(
                                                                    "SplashWindow-FinalizeSession-ProgressText-ClosePartialVpn",
                                                                    "Closing VPN connection..."));
                                                                Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                                                    "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Debug"]));
                                                                VpnUtility.CloseVpnConnection();
                                                                Logger.Debug("Done");
                                                                ProgressUpdateCallback(TextLibrary.GetText(
                                                                    "SplashWindow-FinalizeSession-ProgressText-ClosePartialVpnSucceeded",
                                                                    "Closing VPN connection... Succeeded"));
                                                                Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                                                    "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Debug"]));
                                                            }
                                                            catch (DalneNorException e)
                                                            {
                                                                // A failed close is only reported; the field and
                                                                // VpnIsOpen are cleared below either way, so the
                                                                // outer finally will not try to close it again.
                                                                Logger.Error("CloseVpnConnection() failed.", e);
                                                                ProgressUpdateCallback(TextLibrary.GetText(
                                                                    "SplashWindow-FinalizeSession-ProgressText-ClosePartialVpnFailed",
                                                                    "Closing VPN connection... Failed"));
                                                                Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                                                    "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Warning"]));
                                                            }
                                                            catch (Exception e)
                                                            {
                                                                Logger.Error("CloseVpnConnection() failed.", e);
                                                                ProgressUpdateCallback(TextLibrary.GetText(
                                                                    "SplashWindow-FinalizeSession-ProgressText-ClosePartialVpnFailed",
                                                                    "Closing VPN connection... Failed"));
                                                                Thread.Sleep(int.Parse(Config.WindowsClientConfigOptions[
                                                                    "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Warning"]));
                                                            }

                                                            VpnUtility = null;
                                                            Config.FlowControl -= FlowControls.VpnIsOpen;
                                                        }
                                                        // An exception from this report replaces any
                                                        // exception already propagating from the try block,
                                                        // because it is thrown from inside a finally block.
                                                        try
                                                        {
                                                            Logger.Debug("Calling the method 'UpdateOperationStatusFromWindowsClientSession(..)' to notify the server about the status.");
                                                            UpdateOperationStatusFromWindowsClientSession(impersonateStatus, _SessionInfoId);
                                                            Logger.Debug("Done");
                                                        }
                                                        catch (DalneNorException e)
                                                        {
                                                            Logger.Error("UpdateOperationStatusFromWindowsClientSession(..) failed.", e);
                                                            throw;
                                                        }
                                                    }
                                                }
                                                break;
                                            }
                                        // The server reported that the operation data could not be
                                        // produced; the thrown exception is logged by the outer
                                        // handler for its type and the method returns without a
                                        // status report.
                                        case OperationStatus.Fail_Retry:
                                        case OperationStatus.Fail_Restart:
                                            {
                                                Logger.Debug(
                                                        "Result from call of RemoteGetOperationDataFromWindowsClientSession() is FAIL_RETRY or FAIL_RESTART");
                                                Logger.Info("No Operation data retrieved (2).");
                                                throw new DalneNorException(OperationData.OperationStatus.ToString());
                                            }
                                        default:
                                            {
                                                Logger.Debug(
                                                        "Result from call of RemoteGetOperationDataFromWindowsClientSession() is DEFAULT");
                                                Logger.Error(
                                                        "Failed to retrieve Operation Status from the Password Manager server.");
                                                throw new DalneNorException(OperationData.OperationStatus.ToString());
                                            }
                                    }
                                    // DomainNotReachable and NoPasswordInformationFromServer,
                                    // added by the branches above, are not removed by this method;
                                    // they are only logged here as a warning.
                                    if (Config.FlowControl.HasFlag(FlowControls.DomainNotReachable) ||
                                        Config.FlowControl.HasFlag(FlowControls.NoPasswordInformationFromServer))
                                    {
                                        Logger.Warn("Config.FlowControl: '" + Config.FlowControl + "'");
                                    }
                                    Logger.Debug("Config.FlowControl", Config.FlowControl);
                                    tracer.Success();
                                }
                            }
                            else if (Config.ComputerIsInMicrosoftAzureAdDomain)
                            {
                                Logger.Info(
                                        "This machine is member of a Azure domain so there is nothing more to do for performed operations to be visible for " +
                                        "the normal Windows login interface.");
                            }
                        }
                    }
                    finally
                    {
                        // Runs on every exit, including exceptions: any VPN still flagged open,
                        // whether opened earlier by OpenVPN or not closed above, is closed through
                        // the field. A close failure is only logged, and VpnIsClosing and
                        // VpnIsOpen are cleared regardless.
                        if (Config.FlowControl.HasFlag(FlowControls.VpnIsOpen))
                        {
                            Logger.Verbose("Closing the VPN Connection");
                            Config.FlowControl += FlowControls.VpnIsClosing;
                            try
                            {
                                VpnUtility.CloseVpnConnection();
                            }
                            catch (Exception e1)
                            {
                                Logger.Error("CloseVpnConnection() failed.", e1);
                            }
                            VpnUtility = null;
                            Config.FlowControl -= FlowControls.VpnIsClosing;
                            Config.FlowControl -= FlowControls.VpnIsOpen;
                        }
                        tracer.Success();
                        Logger.Debug("Config.FlowControl", Config.FlowControl);
                    }
                }
                catch (DalneNorNotAuthenticatedException e)
                {
                    Logger.Debug("", e);
                }
                catch (DalneNorException e)
                {
                    Logger.Error("", e);
                }
                catch (XmlException e)
                {
                    Logger.Error("", e);
                }
                catch (ThreadAbortException)
                {
                    Logger.InfoFormat("Aborted: {0}", Thread.CurrentThread.Name);
                    tracer.Success();
                }
                catch (Exception e)
                {
                    Logger.Fatal("", e);
                }
            }
        }

        /// <summary>
        /// Sends impersonateStatus for the session identified by sessionInfoId together with this
        /// machine's name and NetBIOS domain. A non-Success reply is only logged; exceptions from
        /// the request are not caught here and reach the caller.
        /// </summary>
        private void UpdateOperationStatusFromWindowsClientSession(WindowsClientOperationStatus impersonateStatus, string sessionInfoId)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                Logger.Info("Updating DalneNor Server with status for Password Cache update");

                DWindowsClientUpdateOperationStatus_Up oData =
                    new DWindowsClientUpdateOperationStatus_Up();
                oData.WCSessionInfoHostname =
                    Config.MicrosoftAdDomainInfo.ComputerName;
                oData.WCSessionInfoDomain =
                    Config.MicrosoftAdDomainInfo.ComputerDomainNetbiosName;
                // Local time, while InitializeSession sends UTC.
                oData.WCSessionInfoTimestamp = DateTime.Now;
                oData.WCSessionInfoGUID = sessionInfoId;
                oData.WCOperationStatus = impersonateStatus;
                Logger.Debug(oData.ToString());

                DWindowsClientUpdateOperationStatus_Down oDataResult =
                    RemoteWindowsClientUpdateOperationStatus_Proxy(oData);

                if (OperationStatus.Success == oDataResult.OperationStatus)
                {
                    Logger.Info(
                        "DalneNor Server updated successfully");
                }
                else
                {
                    Logger.InfoFormat(
                        "Failed DalneNor Server update, status: {0}",
                        oDataResult.OperationStatus);
                }
                tracer.Success();
            }
        }

        /// <summary>
        /// Logs on as the user with the new password, which makes Windows refresh its locally
        /// cached credential. The logon runs at most ImpersonationRetryCount + 1 times; for
        /// example, a count of 2 allows 3 attempts. Throws DalneNorNotAuthenticatedException when
        /// the last attempt fails.
        /// </summary>
        private void ImpersonateAndUpdatePasswordCache()
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                Logger.Info("Impersonation and Password Cache update");

                // Checks that a server reply was stored before any of its fields are read.
                DalneNorAssertException.Assert(OperationData != null, "Missing OperationData");

                string
                    sPassword = OperationData.EncryptedPassword;
                // The password arrives either V2-encrypted or as is; only a value the engine
                // recognises as V2 is decrypted, and anything else is passed to the logon
                // unchanged.
                if (CryptoEngine.IsValidV2(sPassword))
                {
                    sPassword = CryptoEngine.DecryptV2(sPassword);
                }

                string sDomain = OperationData.Domain;

                // With UpdatePasswordTargetsComputerDomain True the machine's NetBIOS domain
                // replaces the server's domain, so the logon targets the computer's domain even
                // when the server named another.
                if (Config.ConfigOptionExistAndIsValidType("UpdatePasswordTargetsComputerDomain", TypeCode.Boolean) &&
                    Config.WindowsClientConfigOptions["UpdatePasswordTargetsComputerDomain"].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    sDomain = Config.MicrosoftAdDomainInfo.ComputerDomainNetbiosName;
                }

                // If no domain is set, a dot is used which means the local machine
                if (string.IsNullOrEmpty(sDomain))
                {
                    sDomain = ".";
                }

                // Wait before the first attempt; for example, a server value of 3 sleeps 3000 ms.
                if (ImpersonationWaitBefore.TotalSeconds > 0)
                {
                    Logger.DebugFormat("Waiting '{0}' seconds before beginning impersonation.", ImpersonationWaitBefore.TotalSeconds);
                    Thread.Sleep((int)ImpersonationWaitBefore.TotalMilliseconds);
                }

                // The loop runs from 0 to ImpersonationRetryCount inclusive and a successful
                // attempt breaks out. With a count of 1: attempt 0 fails and waits, attempt 1
                // fails and throws. A negative count runs no attempt and the method returns
                // normally.
                for (int i = 0; i <= OperationData.ImpersonationRetryCount; i++)
                {
                    Logger.InfoFormat("Impersonation with UserID: '{0}', Domain: '{1}' and Password: '{2}', count: {3}", OperationData.UserID, sDomain, "******", (i + 1));
                    if (i > 0)
                    {
                        Logger.DebugFormat("This is retry number {0} of maximum {1} retries.", i, OperationData.ImpersonationRetryCount);
                    }
                    try
                    {
                        // The Impersonation object is created with the user, domain and plain
                        // password; reaching the body means the constructor did not throw, which
                        // counts as success. It is disposed when the using block ends, after the
                        // optional wait.
                        using (new Impersonation(OperationData.UserID, sDomain, sPassword))
                        {
                            Logger.Info("Impersonation succeeded!");
                            if (ImpersonationWaitAfter.TotalSeconds > 0)
                            {
                                Logger.DebugFormat("Waiting '{0}' seconds after completing impersonation.", ImpersonationWaitAfter.TotalSeconds);
                                Thread.Sleep((int)ImpersonationWaitAfter.TotalMilliseconds);
                            }
                            break;
                        }
                    }
                    catch (Win32Exception e)
                    {
                        // Only Win32Exception counts as a failed attempt; any other exception
                        // leaves the loop at once and reaches the caller.
                        Logger.Warn("Impersonation failed!", e);
                        // On the last attempt the failure becomes
                        // DalneNorNotAuthenticatedException, which
                        // CheckOperationDataAndUpdatePasswordCache treats as a failed logon.
                        if (i >= OperationData.ImpersonationRetryCount)
                        {
                            tracer.Success();
                            throw new DalneNorNotAuthenticatedException(string.Format("Impersonation failed after {0} tries", i));
                        }
                        if (ImpersonationWaitBetweenRetries.TotalSeconds > 0)
                        {
                            Logger.DebugFormat("Waiting '{0}' seconds before retrying impersonation.", ImpersonationWaitBetweenRetries.TotalSeconds);
                            Thread.Sleep((int)ImpersonationWaitBetweenRetries.TotalMilliseconds);
                        }
                    }
                }
                tracer.Success();
            } // Tracer
        } // ImpersonateAndUpdatePasswordCache

        /// <summary>
        /// Returns true when any domain controller of the machine's DNS domain answers an LDAP
        /// bind, stopping at the first that does. Returns false when the machine is not in an AD
        /// domain, the DNS domain name is empty, no controller answers, or the enumeration throws.
        /// </summary>
        public bool CheckDomainControllerConnection()
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                bool c_bRetVal = false;

                // Only check domain controller ports if the computer is a member of a domain.
                if (Config.ComputerIsInMicrosoftAdDomain)
                {
                    Logger.Info("Checking domain infrastructure connectivity");

                    if (!string.IsNullOrEmpty(Config.MicrosoftAdDomainInfo.ComputerDomainName))
                    {
                        try
                        {
                            IntPtr c_hDC;
                            // Opens an enumeration of the domain's controllers by DNS domain name
                            // with no options, site or server name; the handle is walked by
                            // DsGetDcNext and closed after the loop.
                            DomainInfo.DsGetDcOpen(
                                Config.MicrosoftAdDomainInfo.ComputerDomainName,
                                0,
                                null,
                                IntPtr.Zero,
                                null,
                                0,
                                out c_hDC);

                            bool c_bDone = false;

                            IntPtr c_iResult = IntPtr.Zero;
                            // Each DsGetDcNext call returns the next controller name as a native
                            // Unicode string in c_iResult, which is reset to zero before every
                            // call; Marshal.PtrToStringUni gives null for a zero pointer, and a
                            // null name ends the loop.
                            while (!c_bDone)
                            {
                                c_iResult = IntPtr.Zero;

                                IntPtr c_iAddress =
                                    IntPtr.Zero;
                                IntPtr c_iNameStructure =
                                    IntPtr.Zero;

                                try
                                {
                                    DomainInfo.DsGetDcNext(
                                        c_hDC,
                                        ref c_iAddress,
                                        out c_iNameStructure,
                                        out c_iResult);

                                    string
                                        c_sDomainControllerAddress =
                                        Marshal.PtrToStringUni(c_iResult);
                                    if (c_sDomainControllerAddress == null)
                                    {
                                        c_bDone = true;
                                    }
                                    else
                                    {
                                        Logger.Info("Checking connection to Domain Controller '" +
                                                    c_sDomainControllerAddress + "'...");

                                        using (
                                            LdapConnection ldapConnection =
                                                new LdapConnection(
                                                    new LdapDirectoryIdentifier(c_sDomainControllerAddress)))
                                        {
                                            try
                                            {
                                                // Five seconds per controller bound the time a
                                                // silent controller can take; with three controllers
                                                // that never answer, the probe can take about
                                                // fifteen seconds before returning false.
                                                ldapConnection.Timeout = new TimeSpan(0, 0, 5);
                                                // Bind uses the connection's default authentication
                                                // with the current user's credentials; any answer
                                                // proves the controller is reachable.
                                                ldapConnection.Bind();
                                                Logger.Info("Succeeded to connect to Domain Controller '" +
                                                            c_sDomainControllerAddress + "' (LDAP).");
                                                c_bRetVal = true;
                                                // break leaves the while loop, so later controllers
                                                // are not tried.
                                                break;
                                            }
                                            catch (LdapException lde)
                                            {
                                                // A refused bind still proves the controller
                                                // answered: LDAP result code 49 means invalid
                                                // credentials, so that case, matched by code or by
                                                // message text, counts as connected.
                                                if (lde.Message.ToLower().Contains("the supplied credential is invalid")
                                                    || (lde.ErrorCode == 49))
                                                {
                                                    Logger.Info(
                                                        "Succeeded to connect to Domain Controller '" +
                                                        c_sDomainControllerAddress + "' (LDAP).");
                                                    c_bRetVal = true;
                                                    break;
                                                }
                                                Logger.Warn("Failed to connect to Domain Controller '" +
                                                            c_sDomainControllerAddress + "' (LDAP).", lde);
                                            }
                                            catch (Exception e1)
                                            {
                                                Logger.Warn("Failed to connect to Domain Controller '" +
                                                            c_sDomainControllerAddress + "' (LDAP).", e1);
                                            }
                                        }
                                    }
                                }
                                catch (Exception e2)
                                {
                                    // Errors from one enumeration step are logged and the loop
                                    // goes on with the next call.
                                    Logger.Warn("Exception in CheckDomainControllerConnection (Exception)", e2);
                                }
                            }
                            // Frees the result buffer left by the last call, then closes the
                            // enumeration handle.
                            DomainInfo.NetApiBufferFree(c_iResult);
                            DomainInfo.DsGetDcClose(c_hDC);
                        }
                        catch (Exception e)
                        {
                            c_bRetVal = false;
                            Logger.Error("Exception in CheckDomainControllerConnection() (Exception)", e);
                        }
                        Logger.Debug(
                            c_bRetVal ? "On Local Network" : "Not on Local Network");
                    }
                    else
                    {
                        Logger.Debug("Config.MicrosoftAdDomainInfo.ComputerDomainName is empty");
                    }
                }
                tracer.Success();

                return c_bRetVal;
            }
        }

        /// <summary>
        /// Builds the session record that later calls decode: session id, UTC time, client type,
        /// machine and domain identity, language, time zone and optional IP address. The record is
        /// serialized, encrypted, Base64-encoded, stored under
        /// BrowserWindow-WindowsClientSessionInfo and returned; FinalizeSession and
        /// InteractFrontendServerSession reverse those steps. Exceptions are logged and rethrown.
        /// </summary>
        public string InitializeSession(string _SessionId)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    DWindowsClientSessionInfo_Up oDWindowsClientSessionInfo_Up =
                                    new DWindowsClientSessionInfo_Up();
                    oDWindowsClientSessionInfo_Up.WCSessionInfoGUID = _SessionId;
                    oDWindowsClientSessionInfo_Up.WCSessionInfoTimestamp = DateTime.UtcNow;
                    oDWindowsClientSessionInfo_Up.WCSessionInfoType =
                                        ClientType.WindowsClient.ToString();

                    // Hybrid is tested before AD and Azure AD, so a hybrid machine sends both the
                    // AD names and the tenant. Pure AD sends empty tenant fields, pure Azure AD
                    // sends the device name with empty domain fields, and an unjoined machine
                    // sends empty strings everywhere.
                    if (Config.ComputerIsInMicrosoftHybridAdDomain)
                    {
                        oDWindowsClientSessionInfo_Up.WCSessionInfoHostname =
                            Config.MicrosoftAdDomainInfo.ComputerName;
                        oDWindowsClientSessionInfo_Up.WCSessionInfoDomainType =
                            Config.WindowsClientConfigOptions["SupportedDomainType-HybridAd-UserRepositoryType"];
                        oDWindowsClientSessionInfo_Up.WCSessionInfoDomain =
                            Config.MicrosoftAdDomainInfo.ComputerDomainNetbiosName;
                        oDWindowsClientSessionInfo_Up.WCSessionInfoFullyQualifiedDomainName =
                            Config.MicrosoftAdDomainInfo.ComputerDomainName;
                        oDWindowsClientSessionInfo_Up.WCSessionInfoAzureAdTenantId =
                            Config.MicrosoftAzureAdDomainInfo.TenantId;
                        oDWindowsClientSessionInfo_Up.WCSessionInfoAzureAdTenantName =
                             Config.MicrosoftAzureAdDomainInfo.TenantDisplayName;
                    }
                    else if (Config.ComputerIsInMicrosoftAdDomain)
                    {
                        oDWindowsClientSessionInfo_Up.WCSessionInfoHostname =
                            Config.MicrosoftAdDomainInfo.ComputerName;
                        oDWindowsClientSessionInfo_Up.WCSessionInfoDomainType =
                            Config.WindowsClientConfigOptions["SupportedDomainType-Ad-UserRepositoryType"];
                        oDWindowsClientSessionInfo_Up.WCSessionInfoDomain =
                            Config.MicrosoftAdDomainInfo.ComputerDomainNetbiosName;
                        oDWindowsClientSessionInfo_Up.WCSessionInfoFullyQualifiedDomainName =
                            Config.MicrosoftAdDomainInfo.ComputerDomainName;
                        oDWindowsClientSessionInfo_Up.WCSessionInfoAzureAdTenantId =
                            "";
                        oDWindowsClientSessionInfo_Up.WCSessionInfoAzureAdTenantName =
                             "";
                    }
                    else if (Config.ComputerIsInMicrosoftAzureAdDomain)
                    {
                        // Azure AD does not have a host name
                        oDWindowsClientSessionInfo_Up.WCSessionInfoHostname =
                            Config.MicrosoftAzureAdDomainInfo.DeviceDisplayName;

                        oDWindowsClientSessionInfo_Up.WCSessionInfoDomainType =
                            Config.WindowsClientConfigOptions["SupportedDomainType-AzureAd-UserRepositoryType"];

                        oDWindowsClientSessionInfo_Up.WCSessionInfoDomain =
                            "";
                        oDWindowsClientSessionInfo_Up.WCSessionInfoFullyQualifiedDomainName =
                         "";
                        oDWindowsClientSessionInfo_Up.WCSessionInfoAzureAdTenantId =
                            Config.MicrosoftAzureAdDomainInfo.TenantId;
                        oDWindowsClientSessionInfo_Up.WCSessionInfoAzureAdTenantName =
                             Config.MicrosoftAzureAdDomainInfo.TenantDisplayName;
                    }
                    else
                    {
                        oDWindowsClientSessionInfo_Up.WCSessionInfoHostname = "";

                        oDWindowsClientSessionInfo_Up.WCSessionInfoDomainType =
                            "";
                        oDWindowsClientSessionInfo_Up.WCSessionInfoDomain =
                            "";
                        oDWindowsClientSessionInfo_Up.WCSessionInfoFullyQualifiedDomainName =
                            "";
                        oDWindowsClientSessionInfo_Up.WCSessionInfoAzureAdTenantId =
                            "";
                        oDWindowsClientSessionInfo_Up.WCSessionInfoAzureAdTenantName =
                             "";
                    }
                    CultureInfo culture = CultureInfo.InstalledUICulture; //use installed, operating system (UI language),
                    // Two-letter code of the installed UI culture, for example en for English
                    // (United States).
                    oDWindowsClientSessionInfo_Up.WCSessionInfoLanguage = culture.TwoLetterISOLanguageName;
                    // StandardName is sent even while daylight saving time is active; the offset
                    // on the next line does include it.
                    oDWindowsClientSessionInfo_Up.WCSessionInfoTimeZoneName = TimeZone.CurrentTimeZone.StandardName;

                    // Offset of local time from UTC in minutes as text, taken for the current
                    // moment; for example UTC+01:00 gives 60 and UTC-05:30 gives -330.
                    oDWindowsClientSessionInfo_Up.WCSessionInfoTimeZone = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalMinutes.ToString();

                    // IP collection defaults to on and geolocation to off when the options are not
                    // set.
                    ConfigBoolean oCollectIPAddressEnabled = new ConfigBoolean("CollectIPAddressEnabled", true, ConfigBase.ConfigSource.DevDefault);

                    if (oCollectIPAddressEnabled.Value())
                        oDWindowsClientSessionInfo_Up.WCSessionInfoIPAddress = GetLocalIPAddress();
                    else
                        oDWindowsClientSessionInfo_Up.WCSessionInfoIPAddress = "";

                    ConfigBoolean
                        ocollectGeolocationEnabled = new ConfigBoolean("CollectGeolocationEnabled", false, ConfigBase.ConfigSource.DevDefault);

                    if (ocollectGeolocationEnabled.Value())
                    {
                        oDWindowsClientSessionInfo_Up.WCSessionInfoGeoLocation = GetGeoLocation();
                    }
                    else
                    {
                        oDWindowsClientSessionInfo_Up.WCSessionInfoGeoLocation = "";
                    }

                    // Serialized, then encrypted, then Base64-encoded; readers must undo the steps
                    // in reverse order. The stored value is also what the method returns.
                    Config.WindowsClientConfigOptions["BrowserWindow-WindowsClientSessionInfo"] =
                                        Base64.EncodeBase64(
                                            CryptoEngine.Encrypt(
                                                                oDWindowsClientSessionInfo_Up.Serialize()));
                    return Config.WindowsClientConfigOptions["BrowserWindow-WindowsClientSessionInfo"];
                }
                catch (Exception e1)
                {
                    Logger.Error(
                        "An Exception occured in method 'InitializeSession(...)'!",
                        e1);
                    throw;
                }
            }
        }

        /// <summary>
        /// Records in the shared flags whether the machine can reach a domain controller and
        /// returns the same answer. Setting CheckDomainControllerConnectionResult to False skips
        /// the probe and forces the off-network answer, which removes OnLocalNetwork. Exceptions
        /// are logged and rethrown.
        /// </summary>
        public bool ProbeDomainController()
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    bool c_bRetVal = false;

                    Logger.Info("Checking whether we are on the same network as the Domain Controller");
                    bool DomainControllerConnectionResult = false;

                    if ( Config.ConfigOptionExistAndIsNotNull("CheckDomainControllerConnectionResult") &&
                        Config.WindowsClientConfigOptions["CheckDomainControllerConnectionResult"].Equals("False", StringComparison.OrdinalIgnoreCase) )
                    {
                        DomainControllerConnectionResult = false;
                    }
                    else
                    {
                        DomainControllerConnectionResult = CheckDomainControllerConnection();
                    }

                    if ( DomainControllerConnectionResult )
                    {
                        Logger.Info("On the same network as the Domain Controller");

                        Config.FlowControl += FlowControls.OnLocalNetwork;
                        c_bRetVal = true;
                    }
                    else
                    {
                        Logger.Info("Not on the same network as the Domain Controller");

                        Config.FlowControl -= FlowControls.OnLocalNetwork;
                    }
                    return c_bRetVal;

                }
                catch (Exception e)
                {
                    Logger.Error(
                        "An Exception occured in method 'ProbeDomainController(..)'!",
                        e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens the full VPN described by the stored VpnConfiguration option, unless the machine
        /// is found on the local network and skipping is allowed. Returns true when the VPN opened
        /// or was skipped; returns false when UseFullVpnConnection is not True, the configuration
        /// option is missing, or opening failed. A failed open adds VpnFailed and tries to close
        /// whatever part was set up.
        /// </summary>
        public bool OpenVPN()
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    bool c_bRetVal = false;

                    ConfigBoolean
                        cfgCheckDomainControllerConnection = new ConfigBoolean("WindowsClientCOM_OpenVpn_CheckDomainControllerConnection", true, ConfigBase.ConfigSource.DevDefault );

                    // The domain controller probe runs only when
                    // WindowsClientCOM_OpenVpn_CheckDomainControllerConnection is on, its default;
                    // when off, OnLocalNetwork is left unchanged and the decision below rests on
                    // configuration alone.
                    if ( cfgCheckDomainControllerConnection.Value() )
                    {
                        Logger.Info("Checking whether we are on the same network as the Domain Controller");

                        ConfigString
                            cfgDomainControllerConnectionResult = new ConfigString("WindowsClientCOM_OpenVpn_CheckDomainControllerConnectionResult", "true", ConfigBase.ConfigSource.DevDefault );

                        bool
                            DomainControllerConnectionResult = false;

                        // A result option of False forces the off-network answer without probing,
                        // which removes OnLocalNetwork and continues to the VPN step.
                        if ( cfgDomainControllerConnectionResult.Value().Equals("False", StringComparison.OrdinalIgnoreCase) )
                        {
                            DomainControllerConnectionResult = false;
                        }
                        else
                        {
                            DomainControllerConnectionResult = CheckDomainControllerConnection();
                        }

                        if ( DomainControllerConnectionResult )
                        {
                            Logger.Info("On the same network as the Domain Controller");

                            Config.FlowControl += FlowControls.OnLocalNetwork;

                            ConfigBoolean
                               cfgSkipVpnIfConnected = new ConfigBoolean("WindowsClientCOM_OpenVpn_SkipFullVpnIfConnected", true, ConfigBase.ConfigSource.DevDefault );

                            // With WindowsClientCOM_OpenVpn_SkipFullVpnIfConnected on, its
                            // default, VpnFullUse is removed and true is returned without opening
                            // anything.
                            if ( cfgSkipVpnIfConnected.Value() )
                            {//We are on the same network so no need to open a VPN
                                Logger.Info("Skipping the opening of VPN connection as we are on the same network as the Domain Controller");

                                Config.FlowControl -= FlowControls.VpnFullUse;
                                c_bRetVal = true;
                                return c_bRetVal;
                            }
                            else
                            {
                                Logger.Info("Not skipping the opening of VPN connection even though we are on the same network as the Domain Controller");                                
                            }
                        }
                        else
                        {
                            Logger.Info("Not on the same network as the Domain Controller");

                            Config.FlowControl -= FlowControls.OnLocalNetwork;
                        }
                    }
                    else
                    {
                        Logger.Info("Not checking whether we are on the same network as the Domain Controller");                        
                    }

                    // Reached when off the network, when probing is disabled, or when skipping is
                    // off. UseFullVpnConnection must be True and a VpnConfiguration value present;
                    // otherwise the method returns false without touching the VPN flags.
                    if (Config.ConfigOptionExistAndIsNotNull("UseFullVpnConnection") &&
                        Config.WindowsClientConfigOptions["UseFullVpnConnection"].Equals("True", StringComparison.OrdinalIgnoreCase) &&
                        Config.ConfigOptionExistAndIsNotNull("VpnConfiguration"))
                    {
                        try
                        {
                            Logger.Debug("VPN Connection opening (I)");
                            // VpnIsOpening marks the attempt while it runs; on success it is
                            // swapped for VpnIsOpen, which
                            // CheckOperationDataAndUpdatePasswordCache closes on exit when still
                            // set.
                            Config.FlowControl += FlowControls.VpnIsOpening;
                            VpnUtility = new VpnUtility();
                            VpnUtility.VpnConfiguration =
                                VpnConfiguration.DeSerialize(
                                    Config.WindowsClientConfigOptions["VpnConfiguration"]);
                            VpnUtility.OpenVpnConnection();
                            Logger.Debug("VPN Connection open succeeded (I)");
                            Config.FlowControl -= FlowControls.VpnIsOpening;
                            Config.FlowControl += FlowControls.VpnIsOpen;
                            c_bRetVal = true;
                            return c_bRetVal;
                        }
                        catch (DalneNorException e1)
                        {
                            // An application exception is handled here and any other by the
                            // general handler below; both add VpnFailed, return false and try to
                            // close whatever part of the connection was set up.
                            Logger.Warn("VPN connection open failed (I-A)", e1);
                            Config.FlowControl -= FlowControls.VpnIsOpening;

                            Config.FlowControl += FlowControls.VpnFailed;
                            c_bRetVal = false;
                            try
                            {
                                Logger.Debug("VPN Connection closing (I-A)");

                                Config.FlowControl += FlowControls.VpnIsClosing;
                                // Close attempt after a failed open; if it fails too, the field is
                                // dropped and the failure is only logged.
                                VpnUtility.CloseVpnConnection();
                                Logger.Debug("VPN Connection close succeeded (I-A)");
                                Config.FlowControl -= FlowControls.VpnIsClosing;
                            }
                            catch (DalneNorException e)
                            {
                                VpnUtility = null;
                                Logger.Warn("VPN connection close failed (I-A)", e);
                                Config.FlowControl -= FlowControls.VpnIsOpening;
                                Config.FlowControl += FlowControls.VpnFailed;
                            }
                            catch (Exception e)
                            {
                                VpnUtility = null;
                                Logger.Warn("VPN connection close failed (I-A)", e);
                                Config.FlowControl -= FlowControls.VpnIsOpening;
                                Config.FlowControl += FlowControls.VpnFailed;
                            }
                        }
                        catch (Exception e1)
                        {
                            Logger.Warn("VPN connection open failed (I-B)", e1);
                            Config.FlowControl -= FlowControls.VpnIsOpening;

                            Config.FlowControl += FlowControls.VpnFailed;
                            c_bRetVal = false;
                            try
                            {
                                Logger.Debug("VPN Connection closing (I-B)");

                                Config.FlowControl += FlowControls.VpnIsClosing;
                                VpnUtility.CloseVpnConnection();
                                Logger.Debug("VPN Connection close succeeded (I-B)");
                                Config.FlowControl -= FlowControls.VpnIsClosing;
                            }
                            catch (Exception e)
                            {
                                VpnUtility = null;
                                Logger.Warn("VPN connection close failed (I-B)", e);
                                Config.FlowControl -= FlowControls.VpnIsOpening;
                                Config.FlowControl += FlowControls.VpnFailed;
                            }
                        }
                    }
                    return c_bRetVal;
                }
                catch (Exception e1)
                {
                    Logger.Error(
                        "An Exception occured in method 'OpenVPN(..)'!",
                        e1);
                    throw;
                }
            }
        }

        /// <summary>
        /// Closes the VPN with a new VpnUtility built from the stored VpnConfiguration option
        /// rather than the field, so it needs only that option. On success VpnIsClosing and
        /// VpnIsOpen are removed and true is returned; any exception, including an unreadable
        /// configuration, adds VpnFailed and returns false.
        /// </summary>
        public bool CloseVPN()
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    bool c_bRetVal = false;
                    try
                    {
                        Logger.Debug("VPN Connection closing (I)");

                        Config.FlowControl += FlowControls.VpnIsClosing;
                        VpnUtility = new VpnUtility();
                        VpnUtility.VpnConfiguration =
                            VpnConfiguration.DeSerialize(
                                Config.WindowsClientConfigOptions["VpnConfiguration"]);
                        VpnUtility.CloseVpnConnection();
                        Logger.Debug("VPN Connection close succeeded (I)");
                        Config.FlowControl -= FlowControls.VpnIsClosing;
                        Config.FlowControl -= FlowControls.VpnIsOpen;
                        c_bRetVal = true;
                        return c_bRetVal;
                    }
                    catch (Exception e)
                    {
                        Logger.Warn("VPN connection close failed (I)", e);
                        Config.FlowControl -= FlowControls.VpnIsClosing;
                        Config.FlowControl += FlowControls.VpnFailed;
                        c_bRetVal = false;
                    }

                    return c_bRetVal;
                }
                catch (Exception e1)
                {
                    Logger.Error(
                        "An Exception occured in method 'CloseVPN(..)'!",
                        e1);
                    throw;
                }
            }
        }

        /// <summary>
        /// Entry point of the finalize run: stores the progress callback, then reads the session
        /// record InitializeSession stored and, when it holds a session id, runs
        /// CheckOperationDataAndUpdatePasswordCache. Returns true whenever that call was made, even
        /// if the operation itself failed, since that method swallows its errors. Returns false
        /// when no record is stored, the record is not V2-encrypted, it has no session id, or an
        /// exception occurs before the call.
        /// </summary>
        internal bool FinalizeSession(ProgressUpdateCallbackDelegate _ProgressUpdateCallback)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                bool c_bRetVal = false;
                WindowsImpersonationContext impersonationContext = null;
                // Must come before any progress update, including the one on the next line,
                // because every later step calls the field.
                ProgressUpdateCallback = _ProgressUpdateCallback;
                ProgressUpdateCallback(
                    TextLibrary.GetText("SplashWindow-FinalizeSession-ProgressText-FinalizeSessionIntro",
                                        "Finalizing Session..."));
                Thread.Sleep(
                    int.Parse(Config.WindowsClientConfigOptions[
                        "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Info"]));
                try
                {
                    string
                        c_sSessionId = string.Empty;
                    if (!string.IsNullOrEmpty(Config.WindowsClientConfigOptions["BrowserWindow-WindowsClientSessionInfo"]))
                    {
                        string tmp = Config.WindowsClientConfigOptions["BrowserWindow-WindowsClientSessionInfo"];
                        // Accepts the record either Base64-encoded, as InitializeSession stores
                        // it, or already decoded.
                        if (Base64.IsBase64String(tmp))
                        {
                            tmp = Base64.DecodeBase64(tmp);
                        }
                        // Only a record the engine recognises as V2 is decrypted; anything else
                        // leaves the result false without an error.
                        if (CryptoEngine.IsValidV2(tmp))
                        {
                            string sDWindowsClientSessionInfo_Up;
                            CryptoEngine.Decrypt(tmp, out sDWindowsClientSessionInfo_Up);
                            DWindowsClientSessionInfo_Up
                                sessionInfo = DWindowsClientSessionInfo_Up.DeSerialize(sDWindowsClientSessionInfo_Up);
                            if (!string.IsNullOrEmpty(sessionInfo.WCSessionInfoGUID))
                            {
                                c_sSessionId = sessionInfo.WCSessionInfoGUID;
                                CheckOperationDataAndUpdatePasswordCache(c_sSessionId);
                                c_bRetVal = true;
                            }
                        }
                    }
                    ProgressUpdateCallback(
                        TextLibrary.GetText("SplashWindow-FinalizeSession-ProgressText-FinalizeSessionCompleted",
                                            "Completed session finalization."));
                    Thread.Sleep(
                        int.Parse(Config.WindowsClientConfigOptions[
                            "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Info"]));
                    return c_bRetVal;
                }
                catch (Exception e1)
                {
                    // Shows the failure through the same callback and sleeps for the error
                    // duration before returning the flag, which is still true if the exception
                    // came after the finalize call had run.
                    Logger.Error(
                        "An Exception occured in method 'FinalizeSession'!",
                           e1);
                    ProgressUpdateCallback(
                        TextLibrary.GetText("SplashWindow-FinalizeSession-ProgressText-FinalizeSessionFailed",
                                            "Failed to finalize session!"));
                    Thread.Sleep(
                        int.Parse(Config.WindowsClientConfigOptions[
                            "SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Error"]));
                    return c_bRetVal;
                }
                finally
                {
                    if (impersonationContext != null)
                    {
                        impersonationContext.Undo();
                        impersonationContext = null;

                        Logger.Info("Impersonation ended");
                    }
                }

            }
        }

        /// <summary>
        /// Asks the server for the outcome of the session identified by _SessionInfoId, sending
        /// this machine's name, NetBIOS domain and local time. The request is serialized and
        /// encrypted, sent as WindowsClientGetResetPasswordData, and the reply decrypted and
        /// deserialized. Any exception is logged and rethrown.
        /// </summary>
        private DWindowsClientGetResetPasswordData_Down RemoteGetOperationDataFromWindowsClientSession(string _SessionInfoId)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    DalneNorAssertException.Assert(Config.SelectedService != null && Config.SelectedServer != null, "No identified service!");

                    Logger.Info("Requesting Password Reset status from DalneNor Server");

                    DWindowsClientGetResetPasswordData_Down result;
                    using (OpenService.OpenService openService = new OpenService.OpenService())
                    {
                        // Keeps the selected server URL up to and including its last slash and
                        // appends OpenService.asmx, so a URL ending in /app/Other.asmx ends in
                        // /app/OpenService.asmx. A URL without a slash yields just
                        // OpenService.asmx, since LastIndexOf returns -1 and Substring(0, 0) is
                        // empty.
                        string url = Config.SelectedServer.Url.Substring(0,
                                            Config.SelectedServer.Url.LastIndexOf(
                                                "/") + 1) + "OpenService.asmx";
                        openService.Url = url;
                        Logger.Debug(
                            "Defined OpenServiceUrl as: " +
                            openService.Url);

                        DWindowsClientGetResetPasswordData_Up
                            c_oData = new DWindowsClientGetResetPasswordData_Up();
                        c_oData.WCSessionInfoHostname =
                            Config.MicrosoftAdDomainInfo.ComputerName;
                        c_oData.WCSessionInfoDomain =
                            Config.MicrosoftAdDomainInfo.ComputerDomainNetbiosName;
                        c_oData.WCSessionInfoTimestamp = DateTime.Now;
                        c_oData.WCSessionInfoGUID = _SessionInfoId;

                        String c_sDataPlaintext = c_oData.Serialize();
                        String
                            sOpr = Operation.WindowsClientGetResetPasswordData.ToString();
                        String sResEncrypted = string.Empty;

                        String
                            c_sDataEncrypted = CryptoEngine.Encrypt(
                                                                     c_sDataPlaintext);
                        using (Tracer serviceTracer = Tracer.GetTracer(String.Format("Calling webservice Service({0},'***')", sOpr), Logger))
                        {
                            // Timeout in milliseconds: ServerRequestTimeout defaults to 30000, and
                            // a key of ServerRequestTimeout followed by the operation name
                            // overrides it for this call alone; with only ServerRequestTimeout set
                            // to 10000, this request waits 10000 ms.
                            ConfigInteger cfgWaitInMs = new ConfigInteger("ServerRequestTimeout", 30000, ConfigBase.ConfigSource.DevDefault);
                            ConfigInteger cfgWaitInMsForResetPasswordDataRequest = new ConfigInteger("ServerRequestTimeout" + sOpr, cfgWaitInMs.Value(), ConfigBase.ConfigSource.DevDefault);

                            openService.Timeout = cfgWaitInMsForResetPasswordDataRequest.Value();
                            // The operation name is passed as plain text beside the encrypted
                            // payload.
                            sResEncrypted = openService.Service(sOpr,c_sDataEncrypted);
                            serviceTracer.Success();
                        }

                        String c_sResPlaintext;
                        CryptoEngine.Decrypt(sResEncrypted, out c_sResPlaintext);

                        result = DWindowsClientGetResetPasswordData_Down.DeSerialize(c_sResPlaintext);
                        // Verbose logging writes the whole reply; otherwise only its status is
                        // logged.
                        if (Logger.IsVerboseEnabled)
                        {
                            Logger.Verbose(result);
                        }
                        else
                        {
                            Logger.DebugFormat("{0} - data.OperationStatus:{1}", sOpr, result.OperationStatus);
                        }
                    }
                    tracer.Success();
                    return result;
                }
                catch (Exception
                e)
                {
                    Logger.Error(
                                 "An Exception occurred in method 'RemoteGetOperationDataFromWindowsClientSession(string,string)'!", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Decodes the session record as FinalizeSession does, except that Base64 is required, and
        /// passes its session id and _sAddtionalData to RemoteInteractFrontendServerSession.
        /// Returns true once that call returns, whatever the reply; returns false when the record
        /// is empty, not Base64, not V2-encrypted or without a session id, or on any exception,
        /// including a null _sAddtionalData.
        /// </summary>
        public bool InteractFrontendServerSession(
            string _ServerUrl,
            string _SessionInfo,
            string _sAddtionalData)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                bool c_bRetVal = false;
                try
                {
                    String c_sSessionId = string.Empty;
                    if (!string.IsNullOrEmpty(_SessionInfo))
                    {
                        Logger.Debug("SessionInfo is not NULL.");
                        String c_sSessionInfo = _SessionInfo;
                        if (Base64.IsBase64String(c_sSessionInfo))
                        {
                            Logger.Debug("SessionInfo is a Base64 string. -> Decoding");
                            c_sSessionInfo = Base64.DecodeBase64(c_sSessionInfo);
                            Logger.Debug("Done");
                            String c_sSessionInfoPlainText = String.Empty;
                            if (CryptoEngine.IsValidV2(c_sSessionInfo))
                            {
                                Logger.Debug("SessionInfo is encrypted. -> Decrypting");
                                CryptoEngine.Decrypt(c_sSessionInfo, out c_sSessionInfoPlainText);
                                Logger.Debug("Done");

                                Logger.Debug("-> Deserializing into DWindowsClientSessionInfo_Up structure");
                                DWindowsClientSessionInfo_Up c_oSessionInfoData =
                                    DWindowsClientSessionInfo_Up.DeSerialize(c_sSessionInfoPlainText);
                                Logger.Debug("Done");
                                if (!string.IsNullOrEmpty(c_oSessionInfoData.WCSessionInfoGUID))
                                {
                                    Logger.Debug("Found a sessionId in struct.");
                                    c_sSessionId = c_oSessionInfoData.WCSessionInfoGUID;
                                    Logger.Debug("-> Calling 'IdentifyServerUrlForOpenService(..)'");
                                    Logger.Debug("Done");
                                    Logger.Debug("ServerUrl: " + _ServerUrl);
                                    Logger.Debug("-> Calling 'RemoteInteractFrontendServerSession(....)'");
                                    // The reply is not inspected; returning from the call is what
                                    // sets the result.
                                    RemoteInteractFrontendServerSession(
                                                                        _ServerUrl,
                                                                        c_sSessionId,
                                                                        _sAddtionalData.ToString());
                                    Logger.Debug("Done");
                                    // Returning true - so that the calling code does not assume an error has 
                                    // occurred just because the output contains no usable content
                                    c_bRetVal = true;
                                    c_bRetVal = true;
                                }
                                else
                                {
                                    Logger.Warn("Didn't find a sessionId in struct!");
                                }
                            }
                            else
                            {
                                Logger.Warn("SessionInfo is not encrypted!");
                            }
                        }
                        else
                        {
                            Logger.Warn("SessionInfo is not a Base64 string!");
                        }
                    }
                    else
                    {
                        Logger.Warn("SessionInfo is NULL!");
                    }
                    Logger.Debug("Result is " + (c_bRetVal ? "TRUE" : "FALSE"));
                    return c_bRetVal;
                }
                catch (Exception e)
                {
                    Logger.Error(
                        "An Exception occured in method 'InteractFrontendServerSession'!. Failed to interact with backend session! Returning 'NULL'. Reason: An Exception occurred in method 'InteractFrontendServerSession(in string, in string, in string, out string, out string)'!",
                        e);
                    return c_bRetVal;
                }
            }
        }

        private DWindowsClientInteractServerSession_Down RemoteInteractFrontendServerSession(string _ServerUrl, string _SessionInfoId, string _AdditionalData)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    DWindowsClientInteractServerSession_Down
                        c_oDataWindowsClient;

                    // Requires a selected service and server, like the other server calls.
                    DalneNorAssertException.Assert(Config.SelectedService != null && Config.SelectedServer != null, "No identified service!");

                    XmlPropertyUtil xmlUtil = new XmlPropertyUtil();
                    xmlUtil.ThrowExceptionAtFail = false;
                    xmlUtil.TreatEmptyAsNull = false;

                    Logger.Info("Interacting with PM Frontend Server");

                    using (OpenService.OpenService openService = new OpenService.OpenService())
                    {
                        string url = _ServerUrl.Substring(0,
                                            _ServerUrl.LastIndexOf(
                                                "/") + 1) + "OpenService.asmx";
                        openService.Url = url;
                        DWindowsClientInteractServerSession_Up
                            oDWindowsClientInteractServerSession_Up = new DWindowsClientInteractServerSession_Up();
                        oDWindowsClientInteractServerSession_Up.WCSessionInfoHostname =
                            Config.MicrosoftAdDomainInfo.ComputerName;
                        oDWindowsClientInteractServerSession_Up.WCSessionInfoDomain =
                            Config.MicrosoftAdDomainInfo.ComputerDomainNetbiosName;
                        oDWindowsClientInteractServerSession_Up.WCSessionInfoTimestamp = DateTime.Now;
                        oDWindowsClientInteractServerSession_Up.WCSessionInfoGUID = _SessionInfoId;
                        // The additional data is encrypted on its own before the whole request is
                        // serialized, so it sits inside the request as ciphertext.
                        oDWindowsClientInteractServerSession_Up.OperationAdditionalData =
                            CryptoEngine.Encrypt(_AdditionalData);

                        String
                            selectedServerUrl = Config.SelectedServer.Url.Substring(0,
                                    Config.SelectedServer.Url.LastIndexOf("/") + 1) + "OpenService.asmx";
                        openService.Url = selectedServerUrl;

                        String
                            c_sDataPlaintext = oDWindowsClientInteractServerSession_Up.Serialize();
                        CryptoEngine.Encrypt(c_sDataPlaintext);

                        String
                            sOpr = Operation.WindowsClientInteractServerSession.ToString();
                        String sResultEncrypted = string.Empty;

                        using (Tracer.GetTracer(String.Format("Calling webservice Service({0},'***')", sOpr), Logger))
                        {
                        }

                        String sResultPlaintext;
                        CryptoEngine.Decrypt(sResultEncrypted, out sResultPlaintext);
                        c_oDataWindowsClient =
                            DWindowsClientInteractServerSession_Down.DeSerialize(sResultPlaintext);
                        if (Logger.IsVerboseEnabled)
                        {
                            Logger.Verbose(c_oDataWindowsClient);
                        }
                        else
                        {
                            Logger.DebugFormat("{0} - data.OperationStatus:{1}", sOpr, c_oDataWindowsClient.OperationStatus);
                        }
                    }
                    tracer.Success();
                    return c_oDataWindowsClient;
                }
                catch (Exception
                e)
                {
                    Logger.Error(
                                 "An Exception occurred in method 'RemoteInteractFrontendServerSession(string,string)'!", e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Sends the WindowsClientUpdateOperationStatus operation and returns the server's decrypted reply. The
        /// timeout follows the same per-operation override rule as the status request.
        /// </summary>
        private DWindowsClientUpdateOperationStatus_Down
            RemoteWindowsClientUpdateOperationStatus_Proxy(
            DWindowsClientUpdateOperationStatus_Up request)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                DalneNorAssertException.Assert(Config.SelectedService != null && Config.SelectedServer != null, "No identified service!");

                {
                    Logger.Debug("Request", request.ToString());
                    DWindowsClientUpdateOperationStatus_Down
                        c_oDataWindowsClient;

                    using (OpenService.OpenService openService = new OpenService.OpenService())
                    {
                        // Same URL derivation as the status request: everything up to the last
                        // slash of the selected server URL plus OpenService.asmx.
                        string url = Config.SelectedServer.Url.Substring(0,
                                            Config.SelectedServer.Url.LastIndexOf(
                                                "/") + 1) + "OpenService.asmx";
                        openService.Url = url;
                        Logger.Debug(
                            "Defined OpenServiceUrl as: " +
                            openService.Url);

                        String
                            sOpr = Operation.WindowsClientUpdateOperationStatus.ToString();

                        String
                            c_sDataPlaintext = request.Serialize();

                        // With neither key set the timeout is 30000 ms; a
                        // ServerRequestTimeoutWindowsClientUpdateOperationStatus value overrides
                        // the general ServerRequestTimeout for this call.
                        ConfigInteger cfgWaitInMsForConfirmResetPassword = new ConfigInteger("ServerRequestTimeout" + sOpr, new ConfigInteger("ServerRequestTimeout", 30000, ConfigBase.ConfigSource.DevDefault).Value(), ConfigBase.ConfigSource.DevDefault );
                        openService.Timeout = cfgWaitInMsForConfirmResetPassword.Value();

                        String
                                c_sDataEncrypted =
                                            CryptoEngine.Encrypt(
                                                                 c_sDataPlaintext);

                        String sResEncrypted =
                                        openService.Service(
                                                             sOpr,
                                                             c_sDataEncrypted);

                        String c_sResPlaintext;

                        CryptoEngine.Decrypt(sResEncrypted, out c_sResPlaintext);

                        c_oDataWindowsClient =
                                        DWindowsClientUpdateOperationStatus_Down.DeSerialize(
                                                                                             c_sResPlaintext);
                        Logger.Debug("Response", c_oDataWindowsClient.ToString());
                    }
                    tracer.Success();
                    return c_oDataWindowsClient;
                }
            }
        }

        /// <summary>
        /// Starts impersonation according to a mode string and returns the new context, or returns
        /// _oImpersonationContext unchanged when the mode is unknown or any text argument is empty.
        /// The specific-user mode logs the account on interactively and impersonates it; the app
        /// pool and executing-user modes impersonate the current identity.
        /// </summary>
        private WindowsImpersonationContext
            GetImpersonationContext(
            string _sRequestId,
            string _sImpersonationMode,
            string _sImpersonationAccount,
            string _sImpersonationPassword,
            WindowsImpersonationContext _oImpersonationContext)
        {
            using (Tracer.GetTracer(Logger, true))
            {
                if (string.IsNullOrEmpty(_sImpersonationMode) || string.IsNullOrEmpty(_sImpersonationAccount) || string.IsNullOrEmpty(_sImpersonationPassword))
                {
                    Logger.Info("ImpersonationMode is 'None' or ImpersonateAccount is null or empty. We will not be using impersonation.");
                }
                else if (_sImpersonationMode.Equals("Impersonate as a Specific User") && !string.IsNullOrEmpty(_sImpersonationAccount))
                {
                    Logger.Info("ImpersonationMode is 'Impersonate as a Specific User' and ImpersonationAccount is NOT null or empty so we will be using impersonation.");

                    string username =
                        "** undefined **";
                    string domain =
                        "** undefined **";
                    string password =
                        "** undefined **";

                    if (_sImpersonationAccount.Contains("\\"))
                    {
                        domain = _sImpersonationAccount.Split(new char[] { '\\' })[0];
                        username = _sImpersonationAccount.Split(new char[] { '\\' })[1];
                        password = _sImpersonationPassword;
                    }
                    else
                    {
                        domain = ".";
                        username = _sImpersonationAccount;                        
                        password = _sImpersonationPassword;
                    }

                    IntPtr hToken = IntPtr.Zero;
                    // A LogonUser failure becomes a Win32Exception carrying the code from
                    // GetLastError, so the caller sees the Windows error.
                    if (!Advapi32Native.LogonUser(username, domain, password, (int)Advapi32Native.LogonType.Interactive,
                                          (int)Advapi32Native.LogonProvider.LOGON32_PROVIDER_DEFAULT, ref hToken))
                    {
                        int lastError = (int)Advapi32Native.GetLastError();
                        throw new Win32Exception(lastError);
                    }

                    // Use the token handle returned by LogonUser.
                    _oImpersonationContext = WindowsIdentity.Impersonate(hToken);
                    Logger.Info(string.Format("Succesfully impersonated user '\\\\{0}\\{1}'", domain, username));
                }
                else if (_sImpersonationMode.Equals("Impersonate as the IIS App Pool User") || _sImpersonationMode.Equals("Impersonate as the Executing User"))
                {
                    Logger.Info("ImpersonationMode is '" + _sImpersonationMode + "'");
                    _oImpersonationContext = WindowsIdentity.GetCurrent().Impersonate();
                    Logger.Info(string.Format("Succesfully impersonated user '{0}'", WindowsIdentity.GetCurrent().Name));
                }
                else
                {
                    Logger.Info("ImpersonationMode is 'None' or ImpersonateAccount is null or empty. We will not be using impersonation.");
                }
                return _oImpersonationContext;
            }
        }

        /// <summary>
        /// Returns the SID string of the thread's principal when it is a Windows identity, or an
        /// empty string when it is another principal type, has no user SID, or an exception occurs.
        /// </summary>
        public static string GetUserSid()
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                string c_sRetVal = "";

                try
                {
                    WindowsIdentity identity = Thread.CurrentPrincipal.Identity as WindowsIdentity;
                    if (identity != null && identity.User != null)
                    {
                        c_sRetVal = identity.User.ToString();
                    }

                    return c_sRetVal;
                }
                catch (Exception e)
                {
                    Logger.Error(
                        "An Exception occurred in method 'GetUserSid()'!", e);
                    return "";
                }
            }
        }

        #endregion

        #region Protected

        /// <summary>
        /// Appends "\TeltaNia" to the registry InstallLocation. When the value is missing, ToString
        /// on null throws, the exception is swallowed, and the result is "".
        /// </summary>
        protected static string GetInstallFolderFromRegistry()
        {
            string c_sInstallLocation = "";

            try
            {
                c_sInstallLocation =
                    Microsoft.Win32.Registry.GetValue(
                                                      "HKEY_LOCAL_MACHINE\\SOFTWARE\\TeltaNia\\Installation",
                                                      "InstallLocation", null).ToString();
                c_sInstallLocation += "\\TeltaNia";
            }
            catch
            {
            }

            return c_sInstallLocation;
        }

        /// <summary>
        /// Returns the first IPv4 address found, walking the valid interfaces and then each
        /// interface's unicast addresses in the order supplied; IPv6 addresses are skipped. Returns
        /// null when no IPv4 address exists or any step throws. InitializeSession calls it only
        /// when CollectIPAddressEnabled is on.
        /// </summary>
        public static string GetLocalIPAddress()
        {
            try
            {
                foreach (System.Net.NetworkInformation.NetworkInterface networkInterface in NetworkAdapterUtil.GetValidNetworkInteraces())
                {
                    FPAdapter adapter = new FPAdapter(networkInterface);
                    foreach (System.Net.NetworkInformation.UnicastIPAddressInformation ipAddressInformation in adapter.IpAddressList)
                    {
                        // Each address is rebuilt from its bytes, and only one of the InterNetwork
                        // family, that is IPv4, is returned.
                        FPIPAddress ipAddress =
                                        new FPIPAddress(ipAddressInformation.Address.GetAddressBytes());
                        if (ipAddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            return ipAddress.ToString();
                        }
                    }
                }
            }
            catch
            {
                return null;
            }
            return null;
        }

        public static string GetGeoLocation()
        {
            return null;
        }

        #endregion

        #endregion
    } // WindowsClientHelper Class
} // TeltaNia.PasswordManager.WindowsClient.Common Namespace
