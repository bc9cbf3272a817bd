/*
 * Holds the Windows client's process-wide settings and runtime state as static members of one
 * partial class: entries read from configuration files and the registry, appearance values, domain
 * membership facts, client certificate lists, the chosen service, server and proxy, and flags that
 * threads and callers set and read. The static constructor calls ReadConfiguration once, before
 * any static member is first used, so every property read follows that load. Most properties are
 * plain wrappers over private backing fields with no locking, and only FlowControl serializes
 * access through FlowControlLock. DomainControllerData is the one derived value: it checks and
 * decrypts the stored repository string through CryptoEngine on each read.
 */
using TeltaNia.Common;
using System.Collections.Generic;
using TeltaNia.Common.Config;
using Config_NS = TeltaNia.Common.Config;
using PasswordManager_NS = TeltaNia.PasswordManager;
using ClientCommon_NS = TeltaNia.PasswordManager.WindowsClient.Common;
using CC = TeltaNia.Common.Constants.TrackManagement;
using TeltaNia.Common.Logging;
using System.Collections;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.BRAVELIA.Data;
using TeltaNia.Crypto.Contract.Interface;
using System.Diagnostics;
using TeltaNia.Common.Util;

namespace TeltaNia.PasswordManager.WindowsClient.Common.Configuration
{
    internal partial class Config
    {
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(Config));
        /// <summary>
        /// Used by DomainControllerData, which calls it without a null check, so it has to be
        /// assigned before that property is read.
        /// </summary>
        private static ICryptoEngine CryptoEngine;

        /// <summary>
        /// Holds the domain controller data in the form CryptoEngine checks and decrypts; callers
        /// read it through DomainControllerData rather than here. It defaults to empty and is the
        /// only entry in this part built as ConfigStringUpdateable.
        /// </summary>
        internal static readonly ConfigStringUpdateable DomainControllerDataRepository = new ConfigStringUpdateable( "DomainControllerData", "", ConfigBase.ConfigSource.ConfigFilesAndRegistry );
        // Client Appearance
        internal static readonly ConfigString CustomLogoRegistry = new ConfigString("CustomLogo", string.Empty, ConfigBase.ConfigSource.ConfigFilesAndRegistry);
        internal static readonly ConfigString CustomImageRegistry = new ConfigString("CustomImage", string.Empty, ConfigBase.ConfigSource.ConfigFilesAndRegistry);
        /// <summary>
        /// The background color defaults to the hex color string #F2F8FB, while the other
        /// appearance entries default to empty, so an unset entry reads back as string.Empty.
        /// </summary>
        internal static readonly ConfigString CustomBackgroundColorRegistry = new ConfigString("CustomBackgroundColor", "#F2F8FB", ConfigBase.ConfigSource.ConfigFilesAndRegistry);
        internal static readonly ConfigString CustomTextRegistry = new ConfigString("CustomText", string.Empty, ConfigBase.ConfigSource.ConfigFilesAndRegistry);
        internal static readonly ConfigString CustomTextColorRegistry = new ConfigString("CustomTextColor", string.Empty, ConfigBase.ConfigSource.ConfigFilesAndRegistry);

        // Windows Client
        internal static DWindowsClientConfig WindowsClientConfig;
        /// <summary>
        /// State from loading WindowsClientConfig; the options dictionary is null until something
        /// assigns it, so readers should check before indexing.
        /// </summary>
        internal static bool WindowsClientConfigHasWarnings;
        internal static bool WindowsClientConfigHasErrors;
        internal static Dictionary<string, string> WindowsClientConfigOptions;

        /// <summary>
        /// Audit logging switches, all false at start; they are plain public fields, so any code in
        /// the assembly can change them and nothing here keeps them consistent with each other.
        /// </summary>
        internal static bool LogToAuditSystemEnabled = false;
        internal static bool LogToAuditSystemAutoStart = false;
        internal static bool LogToAuditSystemActivated = false;
        internal static bool LogToAuditSystemPaused = false;
        internal static bool LogToAuditSystemPausedByCode = false;

        /// <summary>
        /// Private and readonly, so no code outside Config can take this lock and the FlowControl
        /// accessors cannot deadlock against foreign locks on it.
        /// </summary>
        private static readonly object FlowControlLock = new object();
        /// <summary>
        /// Starts as Undefined through EnumWrapper's explicit conversion. DebuggerBrowsable(Never)
        /// on this and the other backing fields hides them from debugger variable windows, so only
        /// the properties show up.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static EnumWrapper< FlowControls > zFlowControl = (EnumWrapper<FlowControls>) FlowControls.Undefined;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static string zUserAgentStringPrimary;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static string zUserAgentStringSecondary;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static string zUserAgentStringTertiary;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static string zUserAgentStringCurrent;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static string zExecutionMode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static string zExecutionPhase;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static bool zComputerIsInMicrosoftAdDomain;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static bool zComputerIsInMicrosoftAzureAdDomain;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static bool zComputerIsInMicrosoftHybridAdDomain;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static DomainInfo.MicrosoftAdDomainInfo zMicrosoftAdDomainInfo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static DomainInfo.MicrosoftAzureAdDomainInfo zMicrosoftAzureAdDomainInfo;

        /// <summary>
        /// Readonly fixes the list instances, not their contents; the getters hand out these same
        /// lists, so anything one caller adds is seen by all, and ArrayList gives no thread safety
        /// of its own.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static readonly ArrayList zClientCertificatePaths = new ArrayList();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static readonly ArrayList zClientCertificateDatas = new ArrayList();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static readonly ArrayList zClientCertificatePasswords = new ArrayList();

        /// <summary>
        /// Unlike FlowControl, these flags are plain fields with no lock or volatile, so threads
        /// that coordinate through them get no ordering guarantee from the accessors.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static bool zServerAndProxySelectionThreadIsRunning;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static bool zServerAndProxySelectionThreadHasCompleted;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static bool zFinalizeSessionThreadIsRunning;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static bool zFinalizeSessionThreadHasCompleted;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static DService zSelectedService;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static DServer zSelectedServer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static string zProxyConfigFile;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static string zProxyRef;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static string zProxyConfigString;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static string zProductId;
        /// <summary>
        /// Static readonly with a get-only property, so it can only be assigned by a field
        /// initializer or the static constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static readonly string zDefaultLogo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static string zStartPage;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static string zEndPage;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static CC.TrackIdX zRequestedTrack;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static string zRequestedTrackArgs;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static string zCallerProgram;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private static readonly string zDalneNorInstallDir;

        /// <summary>
        /// Runs once per process, after the static field initializers, so the config entries above
        /// already exist when ReadConfiguration runs. If it throws, the type fails to initialize
        /// and every later access to Config throws TypeInitializationException.
        /// </summary>
        static Config()
        {
            ReadConfiguration( false );
        }

        /// <summary>
        /// Both accessors hold FlowControlLock for the single read or write only; a check-then-set
        /// sequence by a caller is not atomic and needs its own coordination.
        /// </summary>
        internal static EnumWrapper<FlowControls> FlowControl
        {
            [DebuggerStepThrough]
            get { lock ( FlowControlLock ) return zFlowControl; }
            [DebuggerStepThrough]
            set { lock ( FlowControlLock ) zFlowControl = (EnumWrapper<FlowControls>) value; }
        }

        /// <summary>
        /// The Program Files (x86) folder that the client's configuration lies under. Where the
        /// system names none (Mono answers ""), the programs' own folder, beside which the build
        /// copies the shipped configuration.
        /// </summary>
        internal static string ProgramFilesX86Folder
        {
            get
            {
                // GetFolderPath gives an empty string, not null, when the system has no such
                // folder, which the IsNullOrEmpty test below covers.
                string folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86);
                return string.IsNullOrEmpty(folder) ? System.AppDomain.CurrentDomain.BaseDirectory : folder;
            }
        }

        /// <summary>
        /// Four independent user agent strings with no validation; nothing here keeps the current
        /// one equal to any of the other three.
        /// </summary>
        internal static string UserAgentStringPrimary
        {
            [DebuggerStepThrough]
            get { return zUserAgentStringPrimary; }
            set { zUserAgentStringPrimary = value; }
        }
        internal static string UserAgentStringSecondary
        {
            [DebuggerStepThrough]
            get { return zUserAgentStringSecondary; }
            set { zUserAgentStringSecondary = value; }
        }
        internal static string UserAgentStringTertiary
        {
            [DebuggerStepThrough]
            get { return zUserAgentStringTertiary; }
            set { zUserAgentStringTertiary = value; }
        }
        internal static string UserAgentStringCurrent
        {
            [DebuggerStepThrough]
            get { return zUserAgentStringCurrent; }
            set { zUserAgentStringCurrent = value; }
        }
        /// <summary>
        /// Free-form strings with no checks on their values; they stay null until set.
        /// </summary>
        internal static string ExecutionMode
        {
            [DebuggerStepThrough]
            get { return zExecutionMode; }
            [DebuggerStepThrough]
            set { zExecutionMode = value; }
        }
        internal static string ExecutionPhase
        {
            [DebuggerStepThrough]
            get { return zExecutionPhase; }
            [DebuggerStepThrough]
            set { zExecutionPhase = value; }
        }

        /// <summary>
        /// Each domain flag is set on its own; nothing here makes them mutually exclusive or ties
        /// them to the domain info objects below.
        /// </summary>
        internal static bool ComputerIsInMicrosoftAdDomain
        {
            [DebuggerStepThrough]
            get { return zComputerIsInMicrosoftAdDomain; }
            [DebuggerStepThrough]
            set { zComputerIsInMicrosoftAdDomain = value; }
        }
        internal static bool ComputerIsInMicrosoftAzureAdDomain
        {
            [DebuggerStepThrough]
            get { return zComputerIsInMicrosoftAzureAdDomain; }
            [DebuggerStepThrough]
            set { zComputerIsInMicrosoftAzureAdDomain = value; }
        }
        internal static bool ComputerIsInMicrosoftHybridAdDomain
        {
            [DebuggerStepThrough]
            get { return zComputerIsInMicrosoftHybridAdDomain; }
            [DebuggerStepThrough]
            set { zComputerIsInMicrosoftHybridAdDomain = value; }
        }
        /// <summary>
        /// Null until assigned, so a true membership flag does not by itself mean the matching info
        /// object is present.
        /// </summary>
        internal static DomainInfo.MicrosoftAdDomainInfo MicrosoftAdDomainInfo
        {
            [DebuggerStepThrough]
            get { return zMicrosoftAdDomainInfo; }
            [DebuggerStepThrough]
            set { zMicrosoftAdDomainInfo = value; }
        }
        internal static DomainInfo.MicrosoftAzureAdDomainInfo MicrosoftAzureAdDomainInfo
        {
            [DebuggerStepThrough]
            get { return zMicrosoftAzureAdDomainInfo; }
            [DebuggerStepThrough]
            set { zMicrosoftAzureAdDomainInfo = value; }
        }

        /// <summary>
        /// Get-only, but returns the shared list itself, so callers fill and clear it in place.
        /// </summary>
        internal static ArrayList ClientCertificatePaths
        {
            [DebuggerStepThrough]
            get { return zClientCertificatePaths; }
        }
        internal static ArrayList ClientCertificateDatas
        {
            [DebuggerStepThrough]
            get { return zClientCertificateDatas; }
        }
        internal static ArrayList ClientCertificatePasswords
        {
            [DebuggerStepThrough]
            get { return zClientCertificatePasswords; }
        }

        /// <summary>
        /// Written by whoever runs the selection work and read by others; IsRunning and
        /// HasCompleted are separate fields, so a reader can see both false before the work starts.
        /// </summary>
        internal static bool ServerAndProxySelectionThreadIsRunning
        {
            [DebuggerStepThrough]
            get { return zServerAndProxySelectionThreadIsRunning; }
            set { zServerAndProxySelectionThreadIsRunning = value; }
        }
        internal static bool ServerAndProxySelectionThreadHasCompleted
        {
            [DebuggerStepThrough]
            get { return zServerAndProxySelectionThreadHasCompleted; }
            set { zServerAndProxySelectionThreadHasCompleted = value; }
        }

        internal static bool FinalizeSessionThreadIsRunning
        {
            [DebuggerStepThrough]
            get { return zFinalizeSessionThreadIsRunning; }
            set { zFinalizeSessionThreadIsRunning = value; }
        }
        internal static bool FinalizeSessionThreadHasCompleted
        {
            [DebuggerStepThrough]
            get { return zFinalizeSessionThreadHasCompleted; }
            set { zFinalizeSessionThreadHasCompleted = value; }
        }

        /// <summary>
        /// Null until a selection is made; readers should not assume one exists before the
        /// selection flags report completion.
        /// </summary>
        internal static DService SelectedService
        {
            [DebuggerStepThrough]
            get { return zSelectedService; }
            set { zSelectedService = value; }
        }
        internal static DServer SelectedServer
        {
            [DebuggerStepThrough]
            get { return zSelectedServer; }
            set { zSelectedServer = value; }
        }
        /// <summary>
        /// Proxy settings held as raw strings; no parsing or checking happens in these accessors.
        /// </summary>
        internal static string ProxyConfigFile
        {
            [DebuggerStepThrough]
            get { return zProxyConfigFile; }
            set { zProxyConfigFile = value; }
        }
        internal static string ProxyRef
        {
            [DebuggerStepThrough]
            get { return zProxyRef; }
            set { zProxyRef = value; }
        }
        internal static string ProxyConfigString
        {
            [DebuggerStepThrough]
            get { return zProxyConfigString; }
            set { zProxyConfigString = value; }
        }

        /// <summary>
        /// No setter, so only code inside Config, in any of its partial parts, can change
        /// zProductId.
        /// </summary>
        internal static string ProductID
        {
            [DebuggerStepThrough]
            get { return zProductId; }
        }
        internal static string DefaultLogo
        {
            [DebuggerStepThrough]
            get { return zDefaultLogo; }
        }
        /// <summary>
        /// Plain stored strings, null until assigned.
        /// </summary>
        internal static string StartPage
        {
            [DebuggerStepThrough]
            get { return zStartPage; }
            [DebuggerStepThrough]
            set { zStartPage = value; }
        }
        internal static string EndPage
        {
            [DebuggerStepThrough]
            get { return zEndPage; }
            [DebuggerStepThrough]
            set { zEndPage = value; }
        }
        /// <summary>
        /// Derived on every read and never cached: checks the stored value with CryptoEngine and
        /// decrypts it, so each call repeats the crypto work and reflects the latest repository
        /// value.
        /// </summary>
        internal static string DomainControllerData
        {
            [DebuggerStepThrough]
            get
            {
                string domainControllerData = string.Empty;

                // When the check fails, the getter skips Decrypt and returns string.Empty, so
                // callers cannot tell invalid data from no data.
                if ( CryptoEngine.IsValid( DomainControllerDataRepository.Value(), false ) )
                {
                    // Reads the repository value a second time rather than reusing the one just
                    // checked, and Decrypt overwrites the empty default through its out parameter.
                    CryptoEngine.Decrypt( DomainControllerDataRepository.Value(), out domainControllerData );
                }

                return domainControllerData;
            }
        }

        /// <summary>
        /// Requested track and its argument string are stored separately; nothing here checks that
        /// they fit together.
        /// </summary>
        internal static CC.TrackIdX RequestedTrack
        {
            [DebuggerStepThrough]
            get { return zRequestedTrack; }
            set { zRequestedTrack = value; }
        }
        internal static string RequestedTrackArgs
        {
            [DebuggerStepThrough]
            get { return zRequestedTrackArgs; }
            set { zRequestedTrackArgs = value; }
        }
        /// <summary>
        /// Plain stored string, null until assigned.
        /// </summary>
        internal static string CallerProgram
        {
            [DebuggerStepThrough]
            get { return zCallerProgram; }
            set { zCallerProgram = value; }
        }
        /// <summary>
        /// Get-only over a static readonly field, so it keeps whatever value type initialization
        /// gave it.
        /// </summary>
        internal static string DalneNorInstallDir
        {
            [DebuggerStepThrough]
            get { return zDalneNorInstallDir; }
        }
    }
}
