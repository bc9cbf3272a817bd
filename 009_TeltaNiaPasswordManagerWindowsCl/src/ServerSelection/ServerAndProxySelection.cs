/*
 * Chooses the service and server the client will talk to by testing the configured candidates over
 * the network, and can rewrite the Windows Internet Settings proxy values while doing so. Process
 * walks the valid network adapters, and for each one walks Config.WindowsClientConfig.Services in
 * order. A service's enabled conditions (Ping or WebProbe) must all pass before its servers are
 * probed, and the first server that answers stops every loop and is stored in
 * Config.SelectedService and Config.SelectedServer. Probe performs each HTTP test: it may append
 * an encrypted session-info package to the URL, applies proxy settings either through the registry
 * or on the request, attaches a client certificate, and counts only an HTTP 200 reply as success.
 * Progress goes out through SetProgressTextCallback, and the steps are appended to ProcessTrace,
 * which Process creates at its start and which the trace helpers need before they can be called.
 */
namespace TeltaNia.PasswordManager.WindowsClient.Common.ServerSelection
{
    using System;
    using System.Text;
    using System.Diagnostics;
    using System.Globalization;
    using System.Net;
    using System.IO;
    using System.Net.Security;
    using System.Reflection;

    using System.Threading;
    using System.Xml;
    using System.Security.Cryptography.X509Certificates;

    using Microsoft.Win32;

    using TeltaNia.Common;
    using TeltaNia.Common.Config;
    using TeltaNia.Common.Logging;
    using TeltaNia.Common.Util;
    
    using TeltaNia.Crypto.Contract.Constants;
    using TeltaNia.Crypto.Contract.Interface;
    using TeltaNia.Crypto.Application.Service;
    using TeltaNia.Crypto.CryptoInterface;
    
    using TeltaNia.PasswordManager.WindowsClient.Common;
    using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
    using TeltaNia.PasswordManager.WindowsClient.Common.Extensions;
    
    using TeltaNia.BRAVELIA.Data.PMWebService;
	

    /// <summary>
    /// A class to represent the Server and Proxy selection 
    /// </summary>
    public sealed class ServerAndProxySelection
    {
        /// <summary>
        /// Shared by every instance; Process and Probe open Tracer scopes against it, and both
        /// ProcessTraceAdd overloads mirror their trace lines to it at Debug level.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(ServerAndProxySelection));

        /// <summary>
        /// Created once, when the type is first used, and shared by all instances. Probe uses it to
        /// encrypt the session-info package and to recognise and decrypt client-certificate
        /// passwords stored in its default format. If creating it throws, the first use of the
        /// class fails with a type-initialization error.
        /// </summary>
        private static ICryptoEngine CryptoEngine = CryptoService.GetInstance(VersionCode.Default).GetCryptoEngine(VersionCode.Default);

        #region Registry-related Constants

        /// <summary>
        /// Opened relative to the current user hive first and the local machine hive second. In the
        /// InRegistryInternetSettings proxy mode, Probe writes AutoConfigURL, ProxyEnable and
        /// ProxyServer here and removes ProxyOverride.
        /// </summary>
        private const string RegKeyInternetSettingsID = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings";
        /// <summary>
        /// Holds the binary DefaultConnectionSettings value. Probe parses it through
        /// ConnectionSettingsAdapter, edits it and writes it back, so the binary flags agree with
        /// the string values under the parent key.
        /// </summary>
        private const string RegKeyConnectionsID = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\Connections";

        #endregion


        /// <summary>
        /// Start of the current timing section. Process resets it for each network adapter, and
        /// TrackTime reports the time elapsed since it and then restarts it.
        /// </summary>
        private DateTime _start;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FPAdapter _zFpAdapter;

        /// <summary>
        /// Wraps the network interface that Process is currently examining. It is replaced at the
        /// top of each adapter iteration, so after Process returns it holds the last adapter that
        /// was examined.
        /// </summary>
        private FPAdapter FPAdapter
        {
            [DebuggerStepThrough]
            get
            {
                return _zFpAdapter;
            }
            [DebuggerStepThrough]
            set
            {
                _zFpAdapter = value;            
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _zProxy;

        /// <summary>
        /// Gets or sets the proxy.
        /// </summary>
        /// <value>The proxy.</value>
        public string Proxy
        {
            [DebuggerStepThrough]
            get
            {
                return _zProxy;
            }
            [DebuggerStepThrough]
            private set
            {
                _zProxy = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _zPacUrl;

        /// <summary>
        /// Like Proxy and the three client-certificate properties, this can be read by any caller
        /// but assigned only from inside this class. Probe takes its proxy and certificate settings
        /// from its parameters, not from these properties.
        /// </summary>
        public string PacUrl
        {
            [DebuggerStepThrough]
            get
            {
                return _zPacUrl;
            }
            [DebuggerStepThrough]
            private set
            {
                _zPacUrl = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _zClientCertificatePath;

        public string ClientCertificatePath
        {
            [DebuggerStepThrough]
            get
            {
                return _zClientCertificatePath;
            }
            [DebuggerStepThrough]
            private set
            {
                _zClientCertificatePath = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _zClientCertificateData;

        public string ClientCertificateData
        {
            [DebuggerStepThrough]
            get
            {
                return _zClientCertificateData;
            }
            [DebuggerStepThrough]
            private set
            {
                _zClientCertificateData = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _zClientCertificatePassword;

        public string ClientCertificatePassword
        {
            [DebuggerStepThrough]
            get
            {
                return _zClientCertificatePassword;
            }
            [DebuggerStepThrough]
            private set
            {
                _zClientCertificatePassword = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ToStringUtil _zProcessTrace;
        /// <summary>
        /// Trace of the most recent Process run. Process replaces it with a fresh ToStringUtil at
        /// its start, so the text of earlier runs is discarded. Both ProcessTraceAdd overloads
        /// append to the backing field directly.
        /// </summary>
        public ToStringUtil ProcessTrace
        {
            [DebuggerStepThrough]
            get
            {
                return _zProcessTrace;
            }
            [DebuggerStepThrough]
            private set
            {
                _zProcessTrace = value;
            }
        }        

        /// <summary>
        /// Event raised to report progress text
        /// </summary>
        public event EventHandler<object> SetProgressTextCallback;


        /// <summary>
        /// Constructor
        /// </summary>
        public ServerAndProxySelection()
        {
            // Event-log setup is attempted on every construction and its boolean result is not
            // checked, so an instance is created even when the source cannot be registered or
            // opened.
            CreateEventLogInstance();
        }

        /// <summary>
        /// Static, so it is shared by every instance. It stays null while setup has never
        /// succeeded, and it is reset to null after a failed attempt so that the next constructor
        /// tries again.
        /// </summary>
        private static EventLog pEventLog = null;


        /// <summary>
        /// Used for event logging
        /// </summary>
        private static bool CreateEventLogInstance()
        {
            // EventLog.SourceExists and CreateEventSource can throw when the process lacks the
            // rights to search or register event sources. The catch turns any such failure into a
            // false result instead of failing the constructor.
            try
            {
                //Use "Password Manager Windows Client" as a source, rather than the process
                if (!EventLog.SourceExists("Password Manager Windows Client"))
                {
                    // The source is registered against the Application log only when it does not
                    // exist yet. Only in that case is an announcement entry written through the
                    // newly created EventLog.
                    EventLog.CreateEventSource("Password Manager Windows Client", "Application");
                    pEventLog = new EventLog();
                    pEventLog.Source = "Password Manager Windows Client";
                    pEventLog.Log = "Application";
                    pEventLog.WriteEntry("EventLog Source 'Password Manager Windows Client' created.", EventLogEntryType.Information);
                }

                // Create an instance of EventLog if it does not exist
                if (pEventLog == null)
                {
                    // Reached when the source already existed. An instance left by an earlier
                    // construction is reused; otherwise a new one is bound to the same source and
                    // log.
                    pEventLog = new EventLog();
                    pEventLog.Source = "Password Manager Windows Client";
                    pEventLog.Log = "Application";
                }

                return true;
            }
            catch
            {
                pEventLog = null; //To ensure that we try to recreate the object if an error occurred
                return false;
            }
        }


        /// <summary>
        /// Sets the progress text callback
        /// </summary>
        /// <param name="text"></param>
        private void SetProgressText(string text = null)
        {
            if (SetProgressTextCallback != null)
            {
                object[] args = { text };
                // Subscribers receive a one-element object array rather than the string itself, so
                // SetProgressText("Checking...") delivers args[0] == "Checking...". With no
                // subscribers, nothing is raised.
                SetProgressTextCallback(this, args);
            }
        }


        /// <summary>
        /// Responsible for selecting service and server, and configuring the system for proxy connection if required
        /// </summary>
        /// <param name="_executionMode">The execution mode</param>
        /// <param name="_executionId">The execution id</param>
        /// <param name="_preselectedServerUrl">The pre selected server URL</param>
        public bool Process(string _executionMode, string _executionId, string _preselectedServerUrl)
        {
            // The return value is the condition result of the last service examined, not a report
            // that a server was chosen. If the only service passes its conditions but none of its
            // servers replies, Process returns true while Config.SelectedServer is not assigned by
            // this run. The chosen pair is read from Config.SelectedService and
            // Config.SelectedServer.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                // Flag set following successful data retrieval (but on unsuccessful validation)
                bool gotValidConfiguration = false;

                // Flag set if an exception occurs.
                bool exceptionOccurred = true;

                // Flags to set when known thread termination exception received
                bool receivedThreadAbortException = false;
                bool receivedThreadInterruptedException = false;

                try
                {
                    // A new trace is started for every run, so afterwards ProcessTrace describes
                    // only this run. ProcessTraceAdd relies on this object existing.
                    ProcessTrace = new ToStringUtil("## Server and Proxy validation");
                    ProcessTrace.Add("**");
                    ProcessTrace.UseNewline = true; //true: append \r\n to the string corresponding to object in Process* call

                    //Loop the networkadapters
                    foreach (System.Net.NetworkInformation.NetworkInterface networkInterface in NetworkAdapterUtil.GetValidNetworkInteraces())
                    {
                        //Escape loop if asked to terminate
                        if (receivedThreadAbortException || receivedThreadInterruptedException)
                        {
                            break;
                        }

                        //Track the time for WebAttempt against the service
                        _start = DateTime.UtcNow;

                        //Adapter information
                        this.FPAdapter = new FPAdapter(networkInterface);

                        // The adapter's own text opens this adapter's section in the trace, so the
                        // probe results written below can be read against the interface they were
                        // made through.
                        ProcessTraceAdd(this.FPAdapter.ToString());
                        // DnsSuffix is read through a null-conditional, so an adapter without a
                        // DNS suffix logs an empty value instead of throwing.
                        Logger.Verbose($"Network Adapter Details: [Id: {this.FPAdapter.BaseAdapter.Id}], [Name: {this.FPAdapter.BaseAdapter.Name}], [Description: {this.FPAdapter.BaseAdapter.Description}], [NetworkInterfaceType: {this.FPAdapter.BaseAdapter.NetworkInterfaceType}], [OperationalStatus: {this.FPAdapter.BaseAdapter.OperationalStatus}], [Speed: {this.FPAdapter.BaseAdapter.Speed}], [IpAddressList.Count: {this.FPAdapter.IpAddressList.Count}], [IpAddressList: {this.FPAdapter.IpAddressList.ToString()}], [DnsSuffix: {this.FPAdapter.DnsSuffix?.DnsSafeHost}], [DnsServers: {this.FPAdapter.DnsServerList.ToString()}], [DhcpServers: {this.FPAdapter.DhcpServerList.ToString()}], [DefaultGateway: {this.FPAdapter.DefaultGatewayList.ToString()}]");

                        //First lookup services
                        int serviceOrder = 0;
                        Logger.VerboseFormat("Looping configured services...");
                        // Services are tried in configuration order, and the first one that yields
                        // a replying server wins because a success breaks out of this loop.
                        // serviceOrder is one-based and is used only in log messages.
                        foreach (TeltaNia.PasswordManager.WindowsClient.Common.Configuration.DService dService in Config.WindowsClientConfig.Services)
                        {
                            serviceOrder++;
                            Logger.VerboseFormat("Identified Service #{0}, having {1} servers.", serviceOrder, dService.Servers.Count);

                            dService.Enabled = true;

                            //Test for StatusCode = .Enabled
                            if (dService.Enabled == true)
                            {
                                Logger.VerboseFormat("Service #{0} is enabled and will now be further examined.", serviceOrder);

                                // Starts optimistic for each service: a service whose conditions
                                // are all disabled keeps this true and moves on to its servers.
                                gotValidConfiguration = true;

                                //Save "successful" condition probe for validation by server check
                                string targetUriWorked = string.Empty;

                                // A service needs at least one server to be examined further. With
                                // none, the log below is written and the next service is tried.
                                if (dService.Servers != null && dService.Servers.Count > 0)
                                {
                                    //Test for StatusCode = .Enabled
                                    if (dService.Conditions != null && dService.Conditions.Count > 0)
                                    {
                                        // Every enabled condition has to pass, in list order,
                                        // before any server of this service is probed.
                                        Logger.VerboseFormat("Service #{0} has conditions registered to it and these will now be examined.", serviceOrder);

                                        //probe sequence counter
                                        int conditionOrder = 0;
                                        foreach (TeltaNia.PasswordManager.WindowsClient.Common.Configuration.DCondition dCondition in dService.Conditions)
                                        {                                        
                                            // conditionOrder is one-based and appears only in log
                                            // text. In the test below, a null or empty Status
                                            // counts as Enabled. Any other value, such as
                                            // Disabled, skips the condition and leaves the
                                            // service's result as the previous condition left it.
                                            conditionOrder++;

                                            //Test for StatusCode = .Enabled
                                            if (string.IsNullOrEmpty(dCondition.Status) || dCondition.Status.Equals("Enabled", StringComparison.InvariantCultureIgnoreCase))
                                            {
                                                // Each enabled condition starts as failed and must
                                                // prove itself, so a condition whose Type is neither
                                                // Ping nor WebProbe stays failed and ends the
                                                // service's evaluation. Type is compared
                                                // case-insensitively. A null Type throws here,
                                                // outside the inner try, which sends the exception
                                                // to Process's general handler.
                                                gotValidConfiguration = false;
                                                Logger.VerboseFormat("Service #{0}, Service Condition #{1} is enabled and will now be further examined.", serviceOrder, conditionOrder);

                                                //Ping probe
                                                if (dCondition.Type.Equals("Ping", StringComparison.InvariantCultureIgnoreCase))
                                                {
                                                    try
                                                    {
                                                        // The Ping target is logged as NULL when it is
                                                        // missing. A missing Host is not pinged at all and
                                                        // leaves the condition failed.
                                                        Logger.VerboseFormat("Service #{0}, Service Condition #{1} is of type 'Ping' and the target is '{2}'.", serviceOrder, conditionOrder, dCondition.Host ?? "NULL");

                                                        // Any exception from NetworkPing is swallowed by the
                                                        // empty handler below, which also leaves the
                                                        // condition failed.
                                                        if (!string.IsNullOrEmpty(dCondition.Host) && new NetworkPing().Ping(dCondition.Host))
                                                        {
                                                            gotValidConfiguration = true;
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                }
                                                else if (dCondition.Type.Equals("WebProbe", StringComparison.InvariantCultureIgnoreCase))
                                                {
                                                    try
                                                    {
                                                        // WebProbe conditions probe Url using the
                                                        // condition's own proxy and certificate settings.
                                                        // Exceptions are caught below and reported in the
                                                        // trace as no reply.
                                                        Logger.Verbose($"Service #{serviceOrder}, Service Condition #{conditionOrder} is of type 'WebProbe' and the target is '{dCondition.Url ?? "NULL"}'.");

                                                        if (!string.IsNullOrEmpty(dCondition.Url) && (dCondition.Url.StartsWith("http://") || dCondition.Url.StartsWith("https://")))
                                                        {
                                                            //apply limitation [5000,60000]
                                                            if (dCondition.Timeout < 5000)
                                                            {
                                                                // Timeouts are clamped to 5000..60000 ms and written
                                                                // back into the configuration object, so later runs
                                                                // see the clamped value: 0 becomes 5000, 120000
                                                                // becomes 60000, and 30000 is kept. Because the
                                                                // result is always at least 5000, Probe's seconds
                                                                // rule for values under 100 never applies on this
                                                                // path.
                                                                dCondition.Timeout = 5000;
                                                            }
                                                            else if (dCondition.Timeout > 60000)
                                                            {
                                                                dCondition.Timeout = 60000;
                                                            }

                                                            // Arguments 14 to 16 identify the machine. On a
                                                            // domain-joined computer they are the computer name,
                                                            // DNS domain name and NetBIOS domain name from
                                                            // Config.MicrosoftAdDomainInfo. Otherwise they are
                                                            // the device display name and, for both domain
                                                            // arguments, the user domain name from
                                                            // Config.MicrosoftAzureAdDomainInfo. A missing info
                                                            // object passes null. Probe uses these values only
                                                            // in the session-info package.
                                                            if (Probe(dCondition.Url, dCondition.Timeout, //1,2,3
                                                                dCondition.Proxy, dCondition.ProxyByPassOnLocal, dCondition.ProxyByPassList, dCondition.ProxyCredentialDomain, dCondition.ProxyCredentialUsername, dCondition.ProxyCredentialPassword, dCondition.ProxyPacFile, //4,5,6,7,8,9,10
                                                                dCondition.ClientCertificatePath, dCondition.ClientCertificateData, dCondition.ClientCertificatePassword, //11,12,13
                                                                
                                                                Config.ComputerIsInMicrosoftAdDomain ? Config.MicrosoftAdDomainInfo?.ComputerName : Config.MicrosoftAzureAdDomainInfo?.DeviceDisplayName,
                                                                Config.ComputerIsInMicrosoftAdDomain ? Config.MicrosoftAdDomainInfo?.ComputerDomainName : Config.MicrosoftAzureAdDomainInfo?.UserDomainName,
                                                                Config.ComputerIsInMicrosoftAdDomain ? Config.MicrosoftAdDomainInfo?.ComputerDomainNetbiosName : Config.MicrosoftAzureAdDomainInfo?.UserDomainName,
                                                                //14,15,16

                                                                _executionMode, _executionId)) //17,18
                                                            {
                                                                gotValidConfiguration = true;
                                                                // Remembered so that servers under the same path
                                                                // need not be probed again. When several WebProbe
                                                                // conditions succeed, the last one is kept.
                                                                targetUriWorked = dCondition.Url;

                                                                // The two-argument ProcessTraceAdd drops the line
                                                                // when the message fails StringUtil.IsValid, so this
                                                                // entry appears only for a usable URL.
                                                                ProcessTraceAdd($"+WebProbe reply", $"{dCondition.Url}");
                                                            }
                                                            else
                                                            {
                                                                ProcessTraceAdd($"-WebProbe no reply", $"{dCondition.Url}");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            ProcessTraceAdd("-WebProbe invalid/blank entry");
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        // Probe turns most failures into a false result
                                                        // itself, so this handler mainly sees what Probe
                                                        // rethrows, such as a ThreadInterruptedException.
                                                        // The condition stays failed.
                                                        ProcessTraceAdd($"-WebProbe no reply", $"{dCondition.Url}");
                                                    }
                                                }

                                                //escape loop at first sign of failure                                        
                                                if (gotValidConfiguration != true)
                                                {
                                                    // The first failing enabled condition ends the list.
                                                    // With conditions Ping passing, WebProbe failing and
                                                    // Ping again, the third is never evaluated and the
                                                    // service is skipped.
                                                    Logger.VerboseFormat("Service #{0}, Service Condition #{1} failed", serviceOrder, conditionOrder);
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                Logger.VerboseFormat("Service #{0}, Service Condition #{1} is disabled and will not be further examined.", serviceOrder, conditionOrder);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Logger.VerboseFormat("Service #{0} does not have conditions registered to it and will accepted without further checking.", serviceOrder);
                                        // A service without conditions goes straight to its
                                        // servers.
                                        gotValidConfiguration = true; //Missing conditions are ok
                                    }

                                    // Reached only when every enabled condition passed, or when
                                    // there were none.
                                    if (gotValidConfiguration == true)
                                    {
                                        //2nd lookup servers (if service is valid)
                                        int serverOrder = 0;
                                        // serverReplying is set by whichever branch below confirms
                                        // a server. serverSuccess carries that outcome past the
                                        // server loop so that the service loop can stop too.
                                        bool serverReplying = false;
                                        bool serverSuccess = false;
                                        foreach (TeltaNia.PasswordManager.WindowsClient.Common.Configuration.DServer dServer in dService.Servers)
                                        {
                                            serverOrder++;

                                            dServer.Enabled = true;

                                            //Test for StatusCode = .Enabled
                                            if (dServer.Enabled == true)
                                            {
                                                Logger.Verbose($"Service #{serviceOrder}, Server #{serverOrder} is enabled and will now be further examined.");

                                                try
                                                {
                                                    if (!string.IsNullOrEmpty(dServer.Url) && (dServer.Url.StartsWith("http://") || dServer.Url.StartsWith("https://")))
                                                    {
                                                        //No need to repeat Probe if the Service conditions included the Server URL (already proven to work)
                                                        if (!string.IsNullOrEmpty(targetUriWorked) &&
                                                            ((dServer.Url.StartsWith(targetUriWorked, StringComparison.InvariantCultureIgnoreCase)) || (dServer.Url.Substring(0, dServer.Url.LastIndexOf("/")).StartsWith(targetUriWorked.Substring(0, targetUriWorked.LastIndexOf("/")), StringComparison.InvariantCultureIgnoreCase))))
                                                        {
                                                            // A server counts as already tested when a WebProbe
                                                            // condition succeeded and either the server URL
                                                            // starts with that probe URL, or the two URLs cut
                                                            // before their last slash share a prefix. For
                                                            // example, a probe ending in /app/check and a server
                                                            // ending in /app/service both reduce to the same
                                                            // .../app text. Ping conditions never set
                                                            // targetUriWorked, so their servers are always
                                                            // probed.
                                                            Logger.VerboseFormat("Service #{0}, Server #{1} with url '{2}' is already tested by service condition probe '{3}'.", serviceOrder, serverOrder, dServer.Url, targetUriWorked);
                                                            serverReplying = true;

                                                            ProcessTraceAdd($"+ServerProbe already performed", $"{dServer.Url}");
                                                        }
                                                        else
                                                        {
                                                            Logger.VerboseFormat("Service #{0}, Server #{1} will now be tested using url '{2}'.", serviceOrder, serverOrder, dServer.Url);

                                                            //apply limitation [5000,60000]
                                                            if (dServer.Timeout < 5000)
                                                            {
                                                                // Same 5000..60000 ms clamp as for conditions, also
                                                                // written back into the server's configuration
                                                                // object.
                                                                dServer.Timeout = 5000;
                                                            }
                                                            else if (dServer.Timeout > 60000)
                                                            {
                                                                dServer.Timeout = 60000;
                                                            }

                                                            // Same argument layout as the condition probe, but
                                                            // with the server's own proxy and client-certificate
                                                            // settings.
                                                            if (Probe(dServer.Url, dServer.Timeout, //1,2,3
                                                                dServer.Proxy, dServer.ProxyByPassOnLocal, dServer.ProxyByPassList, dServer.ProxyCredentialDomain, dServer.ProxyCredentialUsername, dServer.ProxyCredentialPassword, dServer.ProxyPacFile, //4,5,6,7,8,9,10
                                                                dServer.ClientCertificatePath, dServer.ClientCertificateData, dServer.ClientCertificatePassword, //11,12,13

                                                                Config.ComputerIsInMicrosoftAdDomain ? Config.MicrosoftAdDomainInfo?.ComputerName : Config.MicrosoftAzureAdDomainInfo?.DeviceDisplayName,
                                                                Config.ComputerIsInMicrosoftAdDomain ? Config.MicrosoftAdDomainInfo?.ComputerDomainName : Config.MicrosoftAzureAdDomainInfo?.UserDomainName,
                                                                Config.ComputerIsInMicrosoftAdDomain ? Config.MicrosoftAdDomainInfo?.ComputerDomainNetbiosName : Config.MicrosoftAzureAdDomainInfo?.UserDomainName,
                                                                //14,15,16

                                                                _executionMode, _executionId)) //17,18
                                                            {
                                                                serverReplying = true;

                                                                ProcessTraceAdd($"+ServerProbe reply", $"{dServer.Url}");
                                                            }
                                                            else
                                                            {
                                                                ProcessTraceAdd($"-ServerProbe no reply", $"{dServer.Url}");
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ProcessTraceAdd("-ServerProbe invalid/blank entry");
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    // A failure while testing one server only marks that
                                                    // server as not replying; the loop goes on to the
                                                    // next server.
                                                    ProcessTraceAdd($"-ServerProbe no reply", $"{dServer.Url}");
                                                }

                                                //escape loop at first sign of success
                                                if (serverReplying == true)
                                                {
                                                    // The first replying server in list order is
                                                    // selected, together with its service. These Config
                                                    // properties are also what ends the adapter loop
                                                    // below.
                                                    serverSuccess = true;

                                                    Config.SelectedService = dService;
                                                    Config.SelectedServer = dServer;
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                Logger.VerboseFormat("Service #{0}, Server {1} is disabled and will not be further examined.", serviceOrder, serverOrder);
                                            }
                                        }
                                        if (serverSuccess)
                                        {
                                            Logger.VerboseFormat("A Server for Service #{0} was identified and was found valid for servicing this session.", serviceOrder);
                                            // Leaves the service loop. gotValidConfiguration is
                                            // still true here, so Process returns true when a
                                            // selection is made.
                                            break;
                                        }
                                        else
                                        {
                                            // The next service is tried. gotValidConfiguration
                                            // keeps this service's condition result until another
                                            // service changes it.
                                            Logger.VerboseFormat("Servers for Service #{0} could not be identified.", serviceOrder);
                                        }
                                    }
                                    else
                                    {
                                        // gotValidConfiguration is false here. A later service
                                        // resets it to true before evaluating its own conditions.
                                        Logger.VerboseFormat("Service Conditions for Service {0} could not be passed. -> Service {0} will be skipped!", serviceOrder);
                                    }
                                }
                                else
                                {
                                    Logger.VerboseFormat("Service #{0} does not have servers registered to it and will not be further examined.", serviceOrder);
                                }
                            }
                            else
                            {
                                Logger.VerboseFormat("Service #{0} is disabled and will not be further examined. -> Service {0} will be skipped!", serviceOrder);
                            }
                        }

                        //Escape NICIterator loop only if Service and Server was found (and has been assigned)
                        if (Config.SelectedService != null && Config.SelectedServer != null)
                        {
                            // A selection ends the scan of adapters. Otherwise the whole service
                            // list is evaluated again, with the same probes, for the next adapter.
                            break;
                        }
                    }

                    // Reached whenever the loops finish, including when no adapter, service or
                    // server produced a selection. Only on this path does the finally block log a
                    // normal exit.
                    exceptionOccurred = false;

                    tracer.Success();
                }
                catch (ThreadAbortException threadAbortEx)
                {
                    Logger.VerboseFormat("#70 [Exception.Message: {0}", threadAbortEx.Message);
                    Logger.InfoFormat("Aborted: {0}", Thread.CurrentThread.Name);

                    // The abort is recorded and the tracer is marked successful so that it is not
                    // reported as a failure. The finally block still logs an abnormal exit.
                    receivedThreadAbortException = true;
                    exceptionOccurred = true;

                    tracer.Success();
                }
                catch (ThreadInterruptedException threadInterruptedEx)
                {
                    Logger.VerboseFormat("#70 [Exception.Message: {0}", threadInterruptedEx.Message);
                    Logger.InfoFormat("Aborted: {0}", Thread.CurrentThread.Name);

                    // An interrupt ends the run early. Process then returns gotValidConfiguration
                    // as it stood when the interrupt arrived, and Config keeps any selection made
                    // before it.
                    receivedThreadInterruptedException = true;
                    exceptionOccurred = true;

                    tracer.Success();
                }
                catch (Exception ex)
                {
                    // Any other exception is logged and rethrown after the finally block logs the
                    // abnormal exit. tracer.Success is not called on this path.
                    Logger.VerboseFormat("#80 [Exception.Message: {0}", ex.Message);

                    // Re-throw the error to inform the upper layer of an exception occurrence
                    throw;
                }
                finally
                {
                    Logger.VerboseFormat("#90");

                    if (exceptionOccurred)
                    {
                        Logger.Warn("Abnormal exit from Server and Proxy Selection");
                    }
                    else
                    {
                        Logger.Debug("Normal exit from Server and Proxy Selection");
                    }
                }

                // Adapters come from NetworkAdapterUtil.GetValidNetworkInteraces. With no adapters
                // or no services, the loops do nothing and false is returned.
                return gotValidConfiguration;
            }
        }


        /// <summary>
        /// Write the message with prefix and raising the message change event
        /// </summary>
        /// <param name="message"></param>
        private void ProcessTraceAdd(object message)
        {
            // Any object is turned into text by string concatenation, so null becomes just the
            // prefix. This overload writes into the trace that Process created; before any Process
            // run the backing field is still null and the call throws NullReferenceException.
            string messageString = "## " + message;
            _zProcessTrace.Add(messageString);

            //To display LogFile
            Logger.Debug(messageString);
        }


        /// <summary>
        /// Write the label/message with prefix and raising the message change event
        /// </summary>
        /// <param name="label"></param>
        /// <param name="message"></param>
        private void ProcessTraceAdd(string label, string message)
        {
            // Unlike the single-argument overload, this one writes nothing, not even the label,
            // when the message fails StringUtil.IsValid. Label and message go to the trace as two
            // arguments and to the log joined by a colon.
            if (StringUtil.IsValid(message))
            {
                _zProcessTrace.Add("## " + label, message);

                string messageString = "## " + label + ": " + message;                
                Logger.Debug(messageString);
            }
        }
    

        private void TrackTime(string sectionFinished)
        {
            // Measures from _start. For example, if _start was set when an adapter began and 1.5
            // seconds have passed, the trace gets '<section>, processing time' with
            // 00:00:01.5000000. Restarting the clock afterwards makes consecutive calls measure
            // consecutive sections.
            TimeSpan duration = DateTime.UtcNow.Subtract(_start);

            ProcessTraceAdd(sectionFinished + ", processing time", duration.ToString());

            _start = DateTime.UtcNow;
        }


        public string GetAttributeValue(XmlNode node, ConfigurationKeywords attributeName, bool isMandatory)
        {
            // Returns the attribute text or null. Each attribute name is the enum value's name in
            // lowercase, so a value named ServerUrl is looked up as serverurl, and the XML
            // attributes must be written in lowercase to match. Problems are reported to the
            // trace, which requires a Process run to have created it.
            if (node == null && string.IsNullOrEmpty(attributeName.ToString()))
            {
                ProcessTraceAdd($"Error, Node and AttributeName is invalid");
                return null;
            }
            else if (node == null)
            {
                ProcessTraceAdd($"Error Node is null, AttributeName{attributeName.ToString()}");
                return null;
            }
            else if (string.IsNullOrEmpty(attributeName.ToString()))
            {
                ProcessTraceAdd($"Error, AttributeName is invalid, Node", $"{node.OuterXml}");
                return null;
            }
            else if (node.Attributes == null || node.Attributes[attributeName.ToString().ToLower()] == null)
            {
                // A missing optional attribute returns null silently. Only a missing mandatory
                // attribute leaves an error line, with the node's XML, in the trace.
                if (isMandatory)
                {
                    ProcessTraceAdd($"Error, Attribute not in node", $"{node.OuterXml}, {attributeName.ToString()}");
                }
                return null;
            }

            return node.Attributes[attributeName.ToString().ToLower()].Value;
        }


        private FPIPAddress ParseIpAddress(string ipString)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                FPIPAddress ipAddress;

                // On a failed parse the error is traced, and the out value left by TryParse is
                // returned anyway, so callers get no separate failure signal.
                if (!FPIPAddress.TryParse(ipString, out ipAddress))
                {
                    ProcessTraceAdd($"Error, Unable to parse IP string", $"{ipString}");
                }

                tracer.Success();
                return ipAddress;
            }
        }


        private bool Probe(string requestUri, int timeout, string proxyUrl, bool proxyBypassOnLocal, string proxyBypassList, string proxyCredentialDomain, string proxyCredentialUsername, string proxyCredentialPassword, string proxyPacFile, string clientCertificatePath,
            string clientCertificateData, string clientCertificatePassword, string computerName, string computerDomain, string computerNetbiosDomain, string executionMode, string executionId)
        {
            // Returns true only when the server answers with HTTP 200 OK. Redirects are not
            // followed, so a 302 counts as a failure. Thread aborts and interrupts are rethrown
            // after a progress message; every other failure is written to the trace and turned
            // into a false result.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                // Variable to store whether an attempt to communicate with any 
                // server works
                bool attemptSucceeds = false;

                // Variable to store the start of a server contact attempt to 
                // calculate the time required.
                DateTime probeStartTime = DateTime.UtcNow;

                HttpWebRequest request = null;
                HttpWebResponse response = null;
                StringBuilder sb = new StringBuilder();
                int hostStart = requestUri.IndexOf("://") + 3;
                int hostEnd = requestUri.IndexOf('/', hostStart);
                string dService = hostEnd < 0 ? requestUri.Substring(hostStart) : requestUri.Substring(hostStart, hostEnd - hostStart);

                // The session-info package is added only when its option exists and equals True in
                // any letter case; any other value sends the request without it.
                try
                {
                    //Add the session info package to the request if configured
                    if((Config.ConfigOptionExistAndIsNotNull("SplashWindow-ServiceAndServerSelection-AddSessionInfoPackageToRequest")) && 
                        (Config.WindowsClientConfigOptions["SplashWindow-ServiceAndServerSelection-AddSessionInfoPackageToRequest"].Equals("True", StringComparison.OrdinalIgnoreCase)))
                    {
                        //Track time
                        DateTime now = DateTime.UtcNow;

                        // The GUID, host name and both domain values come from the caller. The
                        // NetBIOS domain fills both Domain and DomainType, and the DNS domain
                        // fills the fully qualified name.
                        DWindowsClientSessionInfo_Up sessionInfo = new DWindowsClientSessionInfo_Up();
                        sessionInfo.WCSessionInfoGUID = executionId;
                        sessionInfo.WCSessionInfoTimestamp = now;
                        sessionInfo.WCSessionInfoHostname = computerName;
                        sessionInfo.WCSessionInfoDomain = computerNetbiosDomain;
                        sessionInfo.WCSessionInfoFullyQualifiedDomainName = computerDomain;
                        sessionInfo.WCSessionInfoDomainType = computerNetbiosDomain;
                        sessionInfo.WCSessionInfoType = (ClientType.WindowsClient).ToString();

                        // InstalledUICulture is the language of the installed operating system,
                        // not the user's current UI language, so the package reports the system's
                        // two-letter code even for a user who changed the display language.
                        CultureInfo dotNetCultureInfo = CultureInfo.InstalledUICulture; //TwoLetterISOLanguageName - Gets the two-letter code for a language from ISO 639-1.
                        sessionInfo.WCSessionInfoLanguage = dotNetCultureInfo.TwoLetterISOLanguageName;
                        sessionInfo.WCSessionInfoTimeZoneName = TimeZone.CurrentTimeZone.StandardName;
                        // Current offset from UTC in minutes, as text, including any
                        // daylight-saving shift at this moment. For example, it gives 60 for one
                        // hour ahead and 330 for five and a half hours ahead.
                        sessionInfo.WCSessionInfoTimeZone = TimeZone.CurrentTimeZone.GetUtcOffset(now).TotalMinutes.ToString();
                        // The IP address and the geolocation are added only when their own options
                        // are also set to True.
                        if (Config.ConfigOptionExistAndIsNotNull("SplashWindow-ServiceAndServerSelection-IncludeIPAddressInSessionInfoPackage") && Config.WindowsClientConfigOptions["SplashWindow-ServiceAndServerSelection-IncludeIPAddressInSessionInfoPackage"].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            sessionInfo.WCSessionInfoIPAddress = WindowsClientHelper.GetLocalIPAddress();
                        }
                        if ((Config.ConfigOptionExistAndIsNotNull("SplashWindow-ServiceAndServerSelection-IncludeGeolocationInSessionInfoPackage")) &&
                            (Config.WindowsClientConfigOptions["SplashWindow-ServiceAndServerSelection-IncludeGeolocationInSessionInfoPackage"].Equals("True", StringComparison.OrdinalIgnoreCase)))
                        {
                            sessionInfo.WCSessionInfoGeoLocation = WindowsClientHelper.GetGeoLocation();
                        }

                        // The package is serialized, encrypted with the default crypto version and
                        // Base64-encoded. The same text is stored under
                        // BrowserWindow-WindowsClientSessionInfo so later steps can reuse it, and
                        // it is also written to the debug log.
                        string serializedStringSessionInfo = Base64.EncodeBase64(CryptoEngine.Encrypt(sessionInfo.Serialize(), VersionCode.Default));
                        Config.WindowsClientConfigOptions["BrowserWindow-WindowsClientSessionInfo"] = serializedStringSessionInfo;
                        Logger.Debug(serializedStringSessionInfo);

                        // Appended as the wSInf query parameter: with & when the URL already has a
                        // query, and with ? otherwise. requestUri now includes the package, so the
                        // trace lines below show the extended URL.
                        if (requestUri.IndexOf("?") != -1)
                        {
                            requestUri = requestUri + "&wSInf=" + serializedStringSessionInfo;
                        }
                        else
                        {
                            requestUri = requestUri + "?wSInf=" + serializedStringSessionInfo;
                        }
                    }
                    #region Initialize Request and Response object

                    // Create a webrequest object to probe the server
                    request = (HttpWebRequest)WebRequest.Create(requestUri);

                    //Raise event
                    SetProgressText(string.Format(TextLibrary.GetText("SplashWindow-InitializeSession-ProgressText-CheckConnectionToServer", "Checking connection to server {0}..."), dService));

                    #endregion Initialize Request and Response object


                    #region Initialize Request settings for Proxy


                    // Test for SplashWindow execution mode and for configuration
                    if (executionMode.Equals("SplashWindow") && Config.ConfigOptionExistAndIsNotNull("SplashWindow-ServiceAndServerSelection-ProxySettingsMethod") && Config.WindowsClientConfigOptions["SplashWindow-ServiceAndServerSelection-ProxySettingsMethod"].Equals("InRegistryInternetSettings", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // registry variant - trying to operate on IE settings
                        try
                        {
                            // Both keys are opened writable, trying the current user hive first
                            // and the local machine hive only when the user key is missing. A hive
                            // the process may not write makes OpenSubKey throw, and the handler
                            // below records that in the trace. A key missing from both hives
                            // leaves null, and the matching writes are skipped.
                            RegistryKey keyIeProxySettings = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegKeyInternetSettingsID, true) ?? Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegKeyInternetSettingsID, true);
                            RegistryKey keyIeConnectionSetttings = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegKeyConnectionsID, true) ?? Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegKeyConnectionsID, true);

                            // conn mirrors the binary connection record. Each change below is made
                            // to both the string values and this record, and the record is written
                            // back only at the end.
                            ConnectionSettingsAdapter conn = null;
                            if (keyIeConnectionSetttings != null)
                            {
                                conn = new ConnectionSettingsAdapter((byte[])keyIeConnectionSetttings.GetValue("DefaultConnectionSettings"));
                            }

                            // Set PAC script
                            if ( StringUtil.IsValid(proxyPacFile) )
                            {
                                // Log and output message
                                if (sb.Length > 0)
                                {
                                    sb.Append(", ");
                                }
                                // sb collects descriptions of the proxy settings applied, for the
                                // trace line written after the probe.
                                sb.Append("Proxy Pac script: " + proxyPacFile);

                                // Key store
                                if (keyIeProxySettings != null) 
                                {
                                    // The PAC address goes into AutoConfigURL and also into the
                                    // binary record, with its use flag set. With no PAC file both
                                    // are cleared, and DeleteValue is told not to throw when the
                                    // value is absent.
                                    keyIeProxySettings.SetValue("AutoConfigURL", proxyPacFile, RegistryValueKind.String);
                                }

                                // Flag store
                                if (conn != null)
                                {
                                    conn.AutoConfigAddress = proxyPacFile;
                                    conn.AutoConfigUseScript = true; 
                                }
                            }
                            // Unset PAC script
                            else
                            {
                                // Key store
                                if (keyIeProxySettings != null)
                                {
                                    keyIeProxySettings.DeleteValue("AutoConfigURL", false);
                                }

                                // Flag store
                                if (conn != null)
                                {
                                    conn.AutoConfigUseScript = false; 
                                }
                            }

                            // Set proxy                             
                            if ( StringUtil.IsValid(proxyUrl) )
                            {
                                // Log and output message
                                if (sb.Length > 0)
                                {
                                    sb.Append(", ");
                                }
                                sb.Append("Explicit proxy: " + proxyUrl);

                                // Key store
                                if (keyIeProxySettings != null)
                                {
                                    // ProxyEnable is a DWORD flag, set to 1 here. ProxyServer
                                    // holds the proxy text exactly as configured.
                                    keyIeProxySettings.SetValue("ProxyEnable", 1, RegistryValueKind.DWord);
                                    keyIeProxySettings.SetValue("ProxyServer", proxyUrl, RegistryValueKind.String);
                                }

                                // Flag store
                                if (conn != null)
                                {
                                    conn.ProxyServerUse = true;
                                    conn.ProxyServerAddress = proxyUrl; 
                                }
                            }
                            // Unset proxy                             
                            else
                            {
                                // Key store
                                if (keyIeProxySettings != null)
                                {
                                    // Only the flag is cleared. Any earlier ProxyServer text stays
                                    // in place but is no longer enabled.
                                    keyIeProxySettings.SetValue("ProxyEnable", 0, RegistryValueKind.DWord);
                                }

                                // Flag store
                                if (conn != null)
                                {
                                    conn.ProxyServerUse = false; 
                                }
                            }


                            // Set proxy bypass on local
                            // Key store
                            if (keyIeProxySettings != null)
                            {
                                // This mode always clears the local bypass and the exception list
                                // in both stores. The proxyBypassOnLocal and proxyBypassList
                                // parameters, like the proxy credentials, take effect only in the
                                // OnRequestObject mode.
                                keyIeProxySettings.DeleteValue("ProxyOverride", false);
                            }

                            // Flag store
                            if (conn != null)
                            {
                                conn.ProxyServerBypassLocal = false; 
                            }

                            // Set proxy bypass list
                            // Flag store
                            if (conn != null)
                            {
                                conn.Exceptions = string.Empty; 
                            }

                            // Flag store commit to registry
                            if (conn != null)
                            {
                                // GetRawData turns the edited record back into bytes. conn is
                                // non-null only when the connections key was opened, so
                                // keyIeConnectionSetttings is usable here.
                                byte[] connBytes = conn.GetRawData();

                                //Set the registrykey
                                keyIeConnectionSetttings.SetValue("DefaultConnectionSettings", connBytes, RegistryValueKind.Binary);
                                keyIeConnectionSetttings.Close();
                            }

                            //Flush and close
                            if (keyIeProxySettings != null) keyIeProxySettings.Close();
                        }
                        catch (ThreadAbortException threadAbortEx)
                        {
                            // Aborts and interrupts are passed on to the caller. Any other failure
                            // leaves a trace line, keeps the registry changes already written, and
                            // lets the probe continue.
                            Logger.InfoFormat("Aborted: {0}", Thread.CurrentThread.Name);
                            throw;
                        }
                        catch (ThreadInterruptedException threadInterruptedEx)
                        {
                            Logger.InfoFormat("Aborted: {0}", Thread.CurrentThread.Name);
                            throw;
                        }
                        catch (Exception ex)
                        {
                            ProcessTraceAdd("Possible missing registrykey! Exception while accessing IE settings:" + ex);
                        }
                    }
                    else if (executionMode.Equals("SplashWindow") && Config.ConfigOptionExistAndIsNotNull("SplashWindow-ServiceAndServerSelection-ProxySettingsMethod") && Config.WindowsClientConfigOptions["SplashWindow-ServiceAndServerSelection-ProxySettingsMethod"].Equals("OnRequestObject", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Non-registry, on-request variant
                        try
                        {
                            //Evaluation and use of PAC file takes precedence over explicit proxy definition
                            if (!string.IsNullOrEmpty(proxyPacFile))
                            {
                                //own class, derived from WebProxy, but using Pac functionality
                                WebProxyByPacScript proxyPac = new WebProxyByPacScript(proxyPacFile);
                                // The PAC-based proxy decides per request. When a PAC file is set,
                                // the explicit proxy and its credentials are ignored.
                                request.Proxy = proxyPac;
                            }
                            else if (!string.IsNullOrEmpty(proxyUrl)) //NULL indicates explicit proxy not configured
                            {
                                // Domain, user name and password together give a domain
                                // credential. A domain and user name without a password give a
                                // credential built from user name and password only. A user name
                                // without a domain gives none; for example, user svc with an empty
                                // domain sends no credentials.
                                NetworkCredential proxyCredential = null;
                                if (!string.IsNullOrEmpty(proxyCredentialDomain) && !string.IsNullOrEmpty(proxyCredentialUsername) && !string.IsNullOrEmpty(proxyCredentialPassword))
                                {
                                    proxyCredential = new NetworkCredential(proxyCredentialUsername, proxyCredentialPassword, proxyCredentialDomain);
                                }
                                else if (!string.IsNullOrEmpty(proxyCredentialDomain) && !string.IsNullOrEmpty(proxyCredentialUsername))
                                {
                                    proxyCredential = new NetworkCredential(proxyCredentialUsername, proxyCredentialPassword);
                                }

                                // The bypass list is split on commas, so a,b becomes two entries.
                                // The credential reaches the proxy only through this first
                                // constructor, which is used when a bypass list is also
                                // configured.
                                if (!string.IsNullOrEmpty(proxyBypassList) && proxyCredential != null)
                                {
                                    request.Proxy = new WebProxy(new Uri(proxyUrl), proxyBypassOnLocal, proxyBypassList.Split(','), proxyCredential);
                                }
                                else if (!string.IsNullOrEmpty(proxyBypassList))
                                {
                                    request.Proxy = new WebProxy(new Uri(proxyUrl), proxyBypassOnLocal, proxyBypassList.Split(','));
                                }
                                else if (string.IsNullOrEmpty(proxyBypassList))
                                {
                                    request.Proxy = new WebProxy(new Uri(proxyUrl), proxyBypassOnLocal);
                                }
                            }
                            else
                            {
                                // With neither a PAC file nor a proxy set, the request is given no
                                // proxy at all and connects directly instead of through the system
                                // default.
                                request.Proxy = null;
                            }
                        }
                        catch (ThreadAbortException threadAbortEx)
                        {
                            // Aborts and interrupts are rethrown. Any other failure in this block,
                            // such as a proxy URL that cannot be parsed as a Uri, is ignored by
                            // the empty handler below, and the request keeps the proxy it was
                            // created with.
                            Logger.InfoFormat("Aborted: {0}", Thread.CurrentThread.Name);
                            throw;
                        }
                        catch (ThreadInterruptedException threadInterruptedEx)
                        {
                            Logger.InfoFormat("Aborted: {0}", Thread.CurrentThread.Name);
                            throw;
                        }
                        catch (Exception ex)
                        {
                        }
                    }

                    // Process for configuration <=> using Client Certificate
                    if (sb.Length > 0)
                    {
                        // The separator makes the trace lines read 'Url: ..., Explicit proxy: ...,
                        // Timeout: ...'; with nothing collected they read 'Url: ..., Timeout:
                        // ...'. Outside SplashWindow mode, or with another ProxySettingsMethod,
                        // neither block above runs and the request keeps its default proxy.
                        sb.Append(", ");
                    }

                    if (timeout < 100) //Seconds
                    {
                        // Values under 100 are taken as seconds: 30 becomes 30000 ms, while 5000
                        // is used as 5000 ms. The cancellation wrapper below receives the
                        // untransformed value.
                        request.Timeout = timeout * 1000;
                    }
                    else //Milliseconds
                    {
                        request.Timeout = timeout;
                    }

                    // Load the client certificate
                    X509Certificate2 clientCertificate = null;

                    // Process filebased client cert
                    if (!string.IsNullOrEmpty(clientCertificatePath) && File.Exists(clientCertificatePath))
                    {
                        // A certificate file that exists takes precedence over inline certificate
                        // data; a path to a missing file falls through to the data branch. A
                        // password that CryptoEngine recognises as its own encrypted format is
                        // decrypted with it. Any other non-empty password goes to the configured
                        // custom crypto class, and an empty one means the certificate is loaded
                        // without a password.
                        Logger.Debug("ClientCertificatePath is NOT NULL");
                        Logger.Debug("ClientCertificatePath refers to a file that exists");
                        // Process crypto-embedded password
                        if (!string.IsNullOrEmpty(clientCertificatePassword) && CryptoEngine.IsValid(clientCertificatePassword, false))
                        {
                            Logger.Debug("ClientCertificatePassword is NOT NULL");
                            Logger.Debug("ClientCertificatePassword is encrypted using default encryption");

                            string password = "";
                            CryptoEngine.Decrypt(clientCertificatePassword, out password);
                            clientCertificate = new X509Certificate2(clientCertificatePath, password);
                        }
                        // Process custom-embedded password
                        else if (!string.IsNullOrEmpty(clientCertificatePassword))
                        {
                            Logger.Debug("ClientCertificatePassword is NOT NULL");
                            Logger.Debug("ClientCertificatePassword is encrypted using custom encryption");

                            string password = "";

                            try
                            {
                                ConfigString customCryptoAssemblyName = new ConfigString("CustomCryptoAssemblyName", "");
                                ConfigString customCryptoClassName = new ConfigString("CustomCryptoClassName", "");

                                // Both CustomCryptoAssemblyName and CustomCryptoClassName must be
                                // configured. If either is empty, no certificate is loaded and the
                                // request goes out without one.
                                if (!string.IsNullOrEmpty(customCryptoAssemblyName.Value()) && !string.IsNullOrEmpty(customCryptoClassName.Value()))
                                {
                                    Logger.Debug("CustomCryptoAssemblyName is configured");
                                    Logger.Debug("CustomCryptoClassName is configured");

                                    // LoadFrom loads the assembly from the configured path.
                                    // GetType is called with throwOnError and ignoreCase, so an
                                    // unknown class name raises TypeLoadException, which the
                                    // handlers below log.
                                    Assembly customCryptoAssembly = Assembly.LoadFrom(customCryptoAssemblyName.Value());

                                    if (customCryptoAssembly.GetType(customCryptoClassName.Value(), true, true) == null)
                                    {
                                        throw new ApplicationException("Missing " + customCryptoClassName.Value());
                                    }

                                    Logger.Debug("Loading CustomCryptoClassName  '" + customCryptoClassName.Value() + "' in CustomCryptoAssemblyName '" + customCryptoAssemblyName.Value() + "'...");

                                    Object customCrypto = customCryptoAssembly.CreateInstance(customCryptoClassName.Value());

                                    // The instance must implement ICustomCrypto, whose Decrypt
                                    // turns the stored password into the one the certificate
                                    // needs. A different type, or a null instance, raises
                                    // ApplicationException.
                                    if (customCrypto is ICustomCrypto)
                                    {
                                        ICustomCrypto actualCustomCrypto = (ICustomCrypto)customCrypto;
                                        Logger.Info("Successfully loaded Custom Crypto DLL.");
                                        password = actualCustomCrypto.Decrypt(clientCertificatePassword);
                                        clientCertificate = new X509Certificate2(clientCertificatePath, password);
                                    }
                                    else
                                    {
                                        Logger.Warn("Failing loading of Custom Crypto DLL.");
                                        if (customCrypto != null)
                                        {
                                            throw new ApplicationException("wrong class type: " + customCrypto.GetType().ToString());
                                        }
                                        throw new ApplicationException("wrong class type: null");
                                    }
                                }
                            }
                            catch (System.IO.FileNotFoundException ex)
                            {
                                // Every failure here, including a wrong password rejected by the
                                // X509Certificate2 constructor, is only logged as a warning.
                                // clientCertificate stays null, and the probe continues without a
                                // certificate.
                                Logger.Warn("An Exception (FileNotFoundException) was caught while creating the CustomCrypto instance!", ex);
                            }
                            catch (ArgumentNullException ex)
                            {
                                Logger.Warn("An Exception (ArgumentNullException) was caught while creating the CustomCrypto instance!", ex);
                            }
                            catch (TargetInvocationException ex)
                            {
                                Logger.Warn("An Exception (TargetInvocationException) was caught while creating the CustomCrypto instance!", ex);
                            }
                            catch (TypeLoadException ex)
                            {
                                Logger.Warn("An Exception (TypeLoadException) was caught while creating the CustomCrypto instance!", ex);
                            }
                            catch (System.Exception ex)
                            {
                                Logger.Warn("An Exception (Exception) was caught while creating the CustomCrypto instance!", ex);
                            }
                        }
                        // Process non-embedded password
                        else
                        {
                            // With an empty password, the file is loaded without one.
                            clientCertificate = new X509Certificate2(clientCertificatePath);
                        }
                    }
                    // Process certificate data (string of base64 encoded certificate as per pfx/pkcs12 certificate file)
                    else if (!string.IsNullOrEmpty(clientCertificateData))
                    {
                        // The UTF-8 bytes of the text are passed to X509Certificate2 without a
                        // Base64 decode here, so interpreting the text is left to that
                        // constructor.
                        byte[] bin = Encoding.UTF8.GetBytes(clientCertificateData);

                        // Process crypto-embedded password
                        if (!string.IsNullOrEmpty(clientCertificatePassword) && CryptoEngine.IsValid(clientCertificatePassword, false))
                        {
                            // Same password rules as in the file branch, applied to the in-memory
                            // bytes.
                            string password = "";
                            CryptoEngine.Decrypt(clientCertificatePassword, out password);
                            clientCertificate = new X509Certificate2(bin, password);
                        }
                        // Process custom-embedded password
                        else if (!string.IsNullOrEmpty(clientCertificatePassword))
                        {
                            string password = "";

                            try
                            {
                                ConfigString customCryptoAssemblyName = new ConfigString("CustomCryptoAssemblyName", "");
                                ConfigString customCryptoClassName = new ConfigString("CustomCryptoClassName", "");

                                // The custom crypto class is loaded and checked exactly as in the
                                // file branch. Failures are again only logged and leave the
                                // request without a certificate.
                                if (!string.IsNullOrEmpty(customCryptoAssemblyName.Value()) && !string.IsNullOrEmpty(customCryptoClassName.Value()))
                                {
                                    Assembly customCryptoAssembly = Assembly.LoadFrom(customCryptoAssemblyName.Value());

                                    if (customCryptoAssembly.GetType(customCryptoClassName.Value(), true, true) == null)
                                    {
                                        throw new ApplicationException("Missing " + customCryptoClassName.Value());
                                    }

                                    Object customCrypto = customCryptoAssembly.CreateInstance(customCryptoClassName.Value());

                                    if (customCrypto is ICustomCrypto)
                                    {
                                        ICustomCrypto actualCustomCrypto = (ICustomCrypto)customCrypto;
                                        Logger.Info("Successfully loaded CustomCrypto DLL.");
                                        password = actualCustomCrypto.Decrypt(clientCertificatePassword);
                                        clientCertificate = new X509Certificate2(bin, password);
                                    }
                                    else
                                    {
                                        if (customCrypto != null)
                                        {
                                            throw new ApplicationException("wrong class type: " + customCrypto.GetType().ToString());
                                        }
                                        throw new ApplicationException("wrong class type: null");
                                    }

                                }
                            }
                            catch (FileNotFoundException ex)
                            {
                                Logger.Warn("An Exception (FileNotFoundException) was caught while creating the CustomCrypto instance!", ex);
                            }
                            catch (ArgumentNullException ex)
                            {
                                Logger.Warn("An Exception (ArgumentNullException) was caught while creating the CustomCrypto instance!", ex);
                            }
                            catch (TargetInvocationException ex)
                            {
                                Logger.Warn("An Exception (TargetInvocationException) was caught while creating the CustomCrypto instance!", ex);
                            }
                            catch (TypeLoadException ex)
                            {
                                Logger.Warn("An Exception (TypeLoadException) was caught while creating the CustomCrypto instance!", ex);
                            }
                            catch (Exception ex)
                            {
                                Logger.Warn("An Exception (Exception) was caught while creating the CustomCrypto instance!", ex);
                            }
                        }
                        // Process non-embedded password
                        else
                        {
                            // With no password, the bytes are loaded directly.
                            clientCertificate = new X509Certificate2(bin);
                        }
                    }

                    // Ready for request
                    if (clientCertificate != null)
                    {
                        // The certificate is added to the request's client certificates, so it is
                        // available to the server for this request.
                        Logger.Debug("Adding a Client Certificate to the request object.");

                        // Set client cert in request object
                        request.ClientCertificates.Add(clientCertificate);

                        // Test for custom import of certificate into OS certificate store
                        ConfigBoolean configCustomCertificateImport = new ConfigBoolean("WindowsClientImportCertificate", true, ConfigBase.ConfigSource.BothNonCriticalAndCritical);
                        // WindowsClientImportCertificate defaults to true, so unless it is
                        // configured false, the certificate is also placed in the current user's
                        // personal store.
                        bool configCustomCertificateImportResult = configCustomCertificateImport.Value();
                        if (configCustomCertificateImportResult.Equals(true))
                        {                    
                            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                            store.Open(OpenFlags.ReadWrite);

                            // Existing certificates are enumerated only for the verbose log.
                            X509Certificate2Enumerator enumerator = store.Certificates.GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                X509Certificate2 tempcert = enumerator.Current;
                                Logger.Verbose("Found Certificate " + tempcert.ToString());
                            }

                            //adds a certificate only if it's not already in the store
                            if (!store.Certificates.Contains(clientCertificate))
                            {
                                // Contains uses certificate equality (issuer and serial number),
                                // so the same certificate loaded again on a later probe is not
                                // added twice.
                                store.Add(clientCertificate);
                            }

                            store.Close();
                        }
                    }
                    else
                    {
                        // A new certificate collection has to be created
                        Logger.Debug("Clearing Client Certificate list on the request object.");

                        // Reset certificates in request object
                        request.ClientCertificates = new X509Certificate2Collection();
                    }

                    // Set headers
                    Logger.Verbose("Adding 'PMWebProbe' Header to request object.");
                    // Every probe carries a PMWebProbe header with the value TRUE.
                    request.Headers.Add("PMWebProbe", "TRUE");

                    // Redirects are returned instead of followed, so a server that answers 302
                    // fails the 200-only test below rather than being judged by the redirect
                    // target.
                    request.AllowAutoRedirect = false;

                    #endregion Initialize Request settings for Proxy


                    // Restarted here so that the duration in the trace covers only the network
                    // exchange, not the proxy or certificate preparation.
                    probeStartTime = DateTime.UtcNow;
                    
                    //Start cancellation task
                    var tokenSource = new CancellationTokenSource();

                    try
                    {
                        //Generate request
                        Logger.Debug($"Executing WebProbe targeting '{request.RequestUri.AbsoluteUri}'...");
                        // GetResponseAsync is wrapped by WithCancellation with the token,
                        // request.Abort and the raw timeout, and .Result blocks this thread.
                        // Failures therefore arrive wrapped in an AggregateException, including
                        // HTTP error statuses that HttpWebRequest reports as WebException.
                        response = (System.Net.HttpWebResponse)request.GetResponseAsync().WithCancellation(tokenSource.Token, request.Abort, timeout, true).Result; //conveys an InnerException
                        Logger.Debug($"Returned from executing WebProbe targeting '{request.RequestUri.AbsoluteUri}'. Details: [Response: {response.ToString()}]");
                    }
                    catch (ThreadAbortException threadAbortEx)
                    {
                        //Cancel request
                        tokenSource.Cancel(true);
                    }
                    catch (Exception ex)
                    {
                        // Inner messages Timeout and Cancellation are mapped to a WebException and
                        // an OperationCanceledException. The WebException lands in this method's
                        // WebException handler, so a timeout is traced with status UnknownError. A
                        // cancellation, and any other exception such as a 404 wrapped in
                        // AggregateException, reaches the general handler and gives false.
                        Logger.Warn($"An Exception occurred!", ex);

                        //Examine inner exceptions
                        if (ex.GetType().Equals(typeof(AggregateException)) && (ex.InnerException != null) && ex.InnerException.Message.Equals("Timeout"))
                        {
                            throw new WebException($"Timeout occurred for probing of {dService}");
                        }
                        else if (ex.GetType().Equals(typeof(AggregateException)) && (ex.InnerException != null) && ex.InnerException.Message.Equals("Cancellation"))
                        {
                            throw new OperationCanceledException($"Cancellation received for probing of {dService}");
                        }
                        else if (ex.GetType().Equals(typeof(ThreadAbortException)) && (ex.InnerException != null) && ex.InnerException.Message.Equals("Cancellation"))
                        {
                            throw new OperationCanceledException($"Cancellation received for probing of {dService}");
                        }
                        else
                        {
                            ex.GetType();
                            string exceptionName = ex.GetType().Name;
                            // Exceptions that match none of the mappings above are rethrown
                            // unchanged.
                            throw;
                        }
                    }

                    // Only status 200 counts as success. A 204, or a 301 redirect, is traced with
                    // the server's status description and reported as a failed connection.
                    TimeSpan probeDuration = DateTime.UtcNow.Subtract(probeStartTime);
                    if ((HttpStatusCode.OK == response.StatusCode))
                    {
                        ProcessTraceAdd($"+URL Success, Url: {requestUri.ToString()}, {sb.ToString()}Timeout: {request.Timeout.ToString()}, duration: {probeDuration.ToString()}");
                        attemptSucceeds = true;

                        //Raise event
                        SetProgressText(string.Format(TextLibrary.GetText("SplashWindow-InitializeSession-ProgressText-CheckConnectionToServerSucceeded", "Successfully connected to server {0}"), dService));
                    }
                    else
                    {
                        ProcessTraceAdd($"-URL {response.StatusDescription}, Url: {requestUri.ToString()}, {sb.ToString()}Timeout: {request.Timeout.ToString()}, duration: {probeDuration.ToString()}");

                        //Raise event
                        SetProgressText(string.Format(TextLibrary.GetText("SplashWindow-InitializeSession-ProgressText-CheckConnectionToServerFailed", "Failed to connect to server {0}"), dService));
                    }

                    tracer.Success();
                }
                catch (ThreadAbortException threadAbortEx)
                {
                    Logger.InfoFormat("Aborted: {0}", Thread.CurrentThread.Name);
                    // The cancelling text is shown before the abort is passed on to Process; an
                    // interrupt is likewise rethrown after a failure message.
                    SetProgressText(string.Format(TextLibrary.GetText("SplashWindow-InitializeSession-ProgressText-CheckConnectionToServerCancelling", "Cancelling..."), dService));

                    tracer.Success();
                    throw;
                }
                catch (ThreadInterruptedException threadInterruptedEx)
                {
                    Logger.InfoFormat("Aborted: {0}", Thread.CurrentThread.Name);
                    SetProgressText(string.Format(TextLibrary.GetText("SplashWindow-InitializeSession-ProgressText-CheckConnectionToServerFailed", "Failed to connect to server {0}"), dService));

                    tracer.Success();
                    throw;
                }
                catch (NotSupportedException notsupportedEx)
                {
                    // Raised, for example, by WebRequest.Create when the URL scheme has no
                    // registered handler. It is traced in full and reported as a failed
                    // connection.
                    ProcessTraceAdd(notsupportedEx.ToString());
                    SetProgressText(string.Format(TextLibrary.GetText("SplashWindow-InitializeSession-ProgressText-CheckConnectionToServerFailed", "Failed to connect to server {0}"), dService));

                    tracer.Success();
                    return attemptSucceeds;
                }
                catch (WebException webEx)
                {
                    // Measured from probeStartTime. If the failure came before the network call,
                    // this still holds the time the method started.
                    TimeSpan probeDuration = DateTime.UtcNow.Subtract(probeStartTime);

                    if (request != null)
                    {
                        // request is null when the failure came from WebRequest.Create; in that
                        // case only the progress text is raised.
                        ProcessTraceAdd($"-URL {webEx.Status.ToString()}, Url: {requestUri.ToString()}, {sb.ToString()}Timeout: {request.Timeout.ToString()}, duration: {probeDuration.ToString()}");
                    }

                    SetProgressText(string.Format(TextLibrary.GetText("SplashWindow-InitializeSession-ProgressText-CheckConnectionToServerFailed", "Failed to connect to server {0}"), dService));

                    tracer.Success();
                    return attemptSucceeds;
                }
                catch (InvalidOperationException invalidOpEx)
                {
                    // Traced with the full exception text and reported as a failed connection.
                    ProcessTraceAdd(invalidOpEx.ToString());
                    SetProgressText(string.Format(TextLibrary.GetText("SplashWindow-InitializeSession-ProgressText-CheckConnectionToServerFailed", "Failed to connect to server {0}"), dService));

                    tracer.Success();
                    return attemptSucceeds;
                }
                catch (Exception ex)
                {
                    // Catches everything else, including OperationCanceledException and
                    // AggregateException from the request. Unlike the other handlers, it does not
                    // call tracer.Success.
                    ProcessTraceAdd(ex.ToString());
                    SetProgressText(string.Format(TextLibrary.GetText("SplashWindow-InitializeSession-ProgressText-CheckConnectionToServerFailed", "Failed to connect to server {0}"), dService));

                    return attemptSucceeds;
                }
                finally
                {
                    if (response != null)
                    {
                        // The response is closed on every path, which releases its connection. It
                        // stays null when the request failed.
                        response.Close();
                    }
                }

                // Reached after a completed exchange; true only for a 200 response.
                return attemptSucceeds;
            }
        }
    }
}
