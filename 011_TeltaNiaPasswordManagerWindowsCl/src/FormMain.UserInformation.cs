/*
 * Queries the enrollment server for the logged-on user's enrollment status, and launches the
 * separate browser executable that enforces enrollment. FetchUserInformation builds a user
 * identification with domain details and lets server and proxy selection pick the endpoint, client
 * certificate and proxy. It encrypts the request with CryptoEngine, sends it through the
 * OpenService client, then decrypts and deserializes the reply. It always ends by storing a
 * non-null object in UserInformationFromServer, after applying a locally saved grace-period start
 * time that can turn a grace status into the strong window status. StartWindowsClient shares
 * FullscreenActive, CountEnforcementActions and TimerTraybarIcon with the rest of the form: it
 * stops the timer while the browser process runs, waits for that process to exit, then restarts
 * the timer at 1000 ms.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using TeltaNia.Common.Config;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.Crypto.Contract;
using TeltaNia.Crypto.CryptoInterface;
using TeltaNia.BRAVELIA.Data;
using TeltaNia.BRAVELIA.Data.OpenService;
using TeltaNia.PasswordManager.WindowsClient.Common.ServerSelection;
using CommonConfiguration = TeltaNia.PasswordManager.WindowsClient.Common.Configuration;

namespace TeltaNia.PasswordManager.WindowsClient.EnrollmentEnforcementClient
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// The steps run strictly in order: identification, server selection, URL, encryption,
        /// client certificate, proxy, timeout, call, decryption, then status normalization and
        /// grace-period handling. Every exception raised while building or sending the request is
        /// caught and logged inside this method. A failed request therefore still ends with a
        /// non-null object in UserInformationFromServer, built locally as ExpectedSystemError and
        /// NotEnrolled. The only output is that property; nothing is returned.
        /// </summary>
        private void FetchUserInformation()
        {
            // The outer tracer is marked successful only at the end of the try block, so any
            // exception caught below leaves it unmarked.
            using (var tracer = Tracer.GetTracer(Logger))
            {
                // Local variables
                TeltaNia.BRAVELIA.Data.OpenService.DUserInformation userInformationFromServer = null;

                // The local result is assigned only when a reply decrypts to valid XML and
                // deserializes. Every other outcome, including a caught exception, leaves it null,
                // and the fallback block after the catches then builds the error object.
                try
                {
                    Logger.Info("Requesting user information from the DalneNor Server...");

                    // The client is disposed when this using block ends, which is after the
                    // response has been decrypted and deserialized, so all request settings below
                    // apply to this one instance.
                    using (var openService = new Common.OpenService.OpenService())
                    {
                        // Create the User Identification structure
                        DUserIdentification myUserId = new DUserIdentification();
                        // The user name comes from GetLoggedOnUserName, while the organization and
                        // context IDs are sent as empty strings rather than null.
                        myUserId.UserID = GetLoggedOnUserName();
                        myUserId.OrganizationID = String.Empty;
                        myUserId.UserContextID = String.Empty;

                        // AdditionalData
                        XmlPropertyUtil myAdditionalDataXml = new XmlPropertyUtil("<Data />", false);

                        // - MicrosoftAD
                        if (CommonConfiguration.Config.ComputerIsInMicrosoftAdDomain)
                        {
                            // The AD block and the Azure AD block are independent checks. When
                            // both flags are true, the Azure AD block runs second, so its values
                            // for DomainType, ComputerName and UserPrincipalName are the ones set
                            // last. When neither flag is true, AdditionalData is just the empty
                            // Data element.
                            myAdditionalDataXml.Set("DomainType", "AD");
                            myAdditionalDataXml.Set("ComputerDomain", CommonConfiguration.Config.MicrosoftAdDomainInfo.ComputerDomainName);
                            myAdditionalDataXml.Set("ComputerNetbiosDomain", CommonConfiguration.Config.MicrosoftAdDomainInfo.ComputerDomainNetbiosName);
                            myAdditionalDataXml.Set("ComputerName", CommonConfiguration.Config.MicrosoftAdDomainInfo.ComputerName);
                            myAdditionalDataXml.Set("UserDnsDomain", CommonConfiguration.Config.MicrosoftAdDomainInfo.UserDomainName);
                            myAdditionalDataXml.Set("UserNetbiosDomain", CommonConfiguration.Config.MicrosoftAdDomainInfo.UserDomainNetbiosName);
                            myAdditionalDataXml.Set("UserPrincipalName", CommonConfiguration.Config.MicrosoftAdDomainInfo.UserPrincipalName);
                        }

                        // - MicrosoftAzureAD
                        if (CommonConfiguration.Config.ComputerIsInMicrosoftAzureAdDomain)
                        {
                            // The Azure AD block uses the key UserDomain, while the AD block uses
                            // UserDnsDomain and UserNetbiosDomain. The server therefore sees
                            // different keys depending on DomainType.
                            myAdditionalDataXml.Set("DomainType", "AzureAD");
                            myAdditionalDataXml.Set("TenantId", CommonConfiguration.Config.MicrosoftAzureAdDomainInfo.TenantId);
                            myAdditionalDataXml.Set("TenantDisplayName", CommonConfiguration.Config.MicrosoftAzureAdDomainInfo.TenantDisplayName);
                            myAdditionalDataXml.Set("ComputerName", CommonConfiguration.Config.MicrosoftAzureAdDomainInfo.DeviceDisplayName);
                            myAdditionalDataXml.Set("UserDomain", CommonConfiguration.Config.MicrosoftAzureAdDomainInfo.UserDomainName);
                            myAdditionalDataXml.Set("UserPrincipalName", CommonConfiguration.Config.MicrosoftAzureAdDomainInfo.UserPrincipalName);
                        }

                        // - Attach the additional data
                        myUserId.AdditionalData = myAdditionalDataXml.ToString();

                        // The identification is logged only at debug level, and only after
                        // AdditionalData has been attached, so the logged text matches what is
                        // serialized and encrypted below.
                        if (Logger.IsDebugEnabled)
                            Logger.Debug("Defined User Identification structure as: " + myUserId.ToString());


                        // The counter is raised before server selection and before the request, so
                        // it counts attempts, including ones that later fail or time out.
                        CountEnrollmentStatusChecks++;

                        var serverAndProxySelection = new ServerAndProxySelection();
                        // A failure in server and proxy selection is only logged. The request
                        // still goes ahead with whatever SelectedServer and serverAndProxySelection properties hold at
                        // that point.
                        try
                        {
                            // The execution ID is reused across calls when the config option holds
                            // a parseable GUID. Otherwise a new GUID is created and written back
                            // into WindowsClientConfigOptions, so the next call in this process
                            // finds and reuses it. Either way it is the 36-character hyphenated
                            // form in upper case.
                            string TargetExecutionId = null;
                            Guid savedExecutionId;
                            if (CommonConfiguration.Config.ConfigOptionExistAndIsNotNull("BrowserWindow-ExecutionId") && Guid.TryParse(CommonConfiguration.Config.WindowsClientConfigOptions["BrowserWindow-ExecutionId"], out savedExecutionId))
                            {
                                TargetExecutionId = savedExecutionId.ToString().ToUpper();
                            }
                            else
                            {
                                TargetExecutionId = Guid.NewGuid().ToString().ToUpper();
                                CommonConfiguration.Config.WindowsClientConfigOptions["BrowserWindow-ExecutionId"] = TargetExecutionId;
                            }

                            // Process takes the caller name, the execution ID and a null third
                            // argument. Its results are read afterwards through
                            // CommonConfiguration.Config.SelectedServer and the
                            // ClientCertificatePath, ClientCertificateData,
                            // ClientCertificatePassword and Proxy properties of this selection
                            // object.
                            serverAndProxySelection.Process("FetchUserInformation", TargetExecutionId, null);
                        }
                        catch (Exception exception)
                        {
                            Logger.Warn("An Exception occurred when calling the TargetAndProxySelection.Process() method!", exception);
                        }

                        // Set OpenService URL
                        openService.Url = CommonConfiguration.Config.SelectedServer.Url.Substring(0, CommonConfiguration.Config.SelectedServer.Url.LastIndexOf("/") + 1) + "OpenService.asmx";
                        // The URL set just above keeps SelectedServer.Url up to and including its
                        // last slash and appends OpenService.asmx. For example, a URL ending in
                        // /app/Login.asmx becomes one ending in /app/OpenService.asmx. If the URL
                        // has no slash, LastIndexOf gives -1, the substring length is 0, and the
                        // URL becomes just OpenService.asmx.
                        if (Logger.IsDebugEnabled)
                            Logger.Debug("Defined OpenServiceUrl as: " + openService.Url);


                        // Encrypt the serialized User Identification structure
                        var encrWebRequest = CryptoEngine.Encrypt(myUserId.Serialize(), default(Crypto.Contract.Constants.VersionCode));


                        // Do the webservice request
                        var operationStr = Operation.GetUserInformation.ToString();
                        // The response stays empty if the call below throws; the throw then skips
                        // all response handling.
                        string response = string.Empty;

                        // The inner tracer marks success only when the reply decrypts to valid
                        // XML. An empty, undecryptable or non-XML reply leaves it unmarked even
                        // though no exception is raised.
                        using (var t = Tracer.GetTracer(String.Format("Calling webservice Service({0},'***')", operationStr), Logger))
                        {
                            // Client certificate handling
                            X509Certificate2 myX509Certificate = null;
                            // The certificate source is chosen in priority order. A configured
                            // path wins only if the file exists. A missing file falls through to
                            // the inline ClientCertificateData branch. If neither is usable, no
                            // certificate is attached.
                            if (!String.IsNullOrEmpty(serverAndProxySelection.ClientCertificatePath) && File.Exists(serverAndProxySelection.ClientCertificatePath))
                            {
                                // Client certificate # using path
                                if (Logger.IsDebugEnabled)
                                {
                                    Logger.Debug("ClientCertificatePath is NOT NULL");
                                    Logger.Debug("ClientCertificatePath refers to a file that exists");
                                }

                                // The password has three modes. If CryptoEngine.IsValid accepts
                                // it, it is decrypted with the default engine. If it is non-empty
                                // but not accepted, it is decrypted by a configured custom crypto
                                // class. If it is empty, the certificate file is opened without a
                                // password.
                                if (!String.IsNullOrEmpty(serverAndProxySelection.ClientCertificatePassword) && CryptoEngine.IsValid(serverAndProxySelection.ClientCertificatePassword, false))
                                {
                                    // Using default encryption

                                    if (Logger.IsDebugEnabled)
                                    {
                                        Logger.Debug("ClientCertificatePassword is NOT NULL");
                                        Logger.Debug("ClientCertificatePassword is encrypted using default encryption");
                                    }

                                    string ClientCertificatePassword = "";
                                    // Decrypt delivers the plain password through the out
                                    // parameter. The local empty string is replaced by that value
                                    // before the certificate is opened.
                                    CryptoEngine.Decrypt(serverAndProxySelection.ClientCertificatePassword, out ClientCertificatePassword);
                                    // Opening a password-protected certificate file, typically
                                    // PKCS#12, needs the decrypted password here. A wrong password
                                    // makes the constructor throw, and that exception is not
                                    // caught until the outer catch of the method.
                                    myX509Certificate = new X509Certificate2(serverAndProxySelection.ClientCertificatePath, ClientCertificatePassword);
                                }
                                else if (!String.IsNullOrEmpty(serverAndProxySelection.ClientCertificatePassword))
                                {
                                    // Using custom encryption

                                    if (Logger.IsDebugEnabled)
                                    {
                                        Logger.Debug("ClientCertificatePassword is NOT NULL");
                                        Logger.Debug("ClientCertificatePassword is encrypted using custom encryption");
                                    }

                                    string ClientCertificatePassword = "";

                                    try
                                    {
                                        // Both CustomCryptoAssemblyName and CustomCryptoClassName
                                        // must be non-empty. If either is missing, nothing inside
                                        // this if runs and nothing is logged. The certificate then
                                        // stays null and the request is sent without one.
                                        ConfigString configString_CryptoAssembly = new ConfigString("CustomCryptoAssemblyName");
                                        ConfigString configString_CryptoClass = new ConfigString("CustomCryptoClassName");
                                        if (!String.IsNullOrEmpty(configString_CryptoAssembly.Value()) && !String.IsNullOrEmpty(configString_CryptoClass.Value()))
                                        {
                                            if (Logger.IsDebugEnabled)
                                            {
                                                Logger.Debug("CustomCryptoAssemblyName is configured");
                                                Logger.Debug("CustomCryptoClassName is configured");
                                            }

                                            // Load Custom Crypto DLL
                                            var myCustomCryptoAssembly = Assembly.LoadFrom(configString_CryptoAssembly.Value());
                                            // GetType is called with throwOnError and ignoreCase
                                            // both true. A class name that is not found raises
                                            // TypeLoadException, which the catch list below logs.
                                            // A match in a different letter case is accepted.
                                            if (myCustomCryptoAssembly.GetType(configString_CryptoClass.Value(), true, true) == null)
                                                throw new ApplicationException("Missing " + configString_CryptoClass.Value());
                                            if (Logger.IsDebugEnabled)
                                                Logger.Debug("Loading CustomCryptoClassName  '" + configString_CryptoClass.Value() + "' in CustomCryptoAssemblyName '" + configString_CryptoAssembly.Value() + "'...");
                                            // CreateInstance by name uses the public parameterless
                                            // constructor. It returns null when the name does not
                                            // match exactly, which leads to the 'wrong class type:
                                            // null' exception below.
                                            var myCustomCryptoClassType = myCustomCryptoAssembly.CreateInstance(configString_CryptoClass.Value());
                                            // The loaded object is used only if it implements
                                            // ICustomCrypto. Any other type raises an
                                            // ApplicationException naming the actual type, which
                                            // the general catch below logs.
                                            if (myCustomCryptoClassType is ICustomCrypto)
                                            {
                                                // Decrypt the certificate key
                                                var myCustomCryptoClass = (ICustomCrypto) myCustomCryptoClassType;
                                                Logger.Info("Successfully loaded Custom Crypto DLL.");
                                                // The custom class receives the same stored password
                                                // string that the default engine rejected, and must
                                                // return the plain password for opening the
                                                // certificate file.
                                                ClientCertificatePassword = myCustomCryptoClass.Decrypt(serverAndProxySelection.ClientCertificatePassword);
                                                myX509Certificate = new X509Certificate2(serverAndProxySelection.ClientCertificatePath, ClientCertificatePassword);
                                            }
                                            else
                                            {
                                                Logger.Warn("Failing loading of Custom Crypto DLL.");
                                                if (myCustomCryptoClassType != null)
                                                    throw new ApplicationException("wrong class type: " + myCustomCryptoClassType.GetType().ToString());
                                                throw new ApplicationException("wrong class type: null");
                                            }
                                        }
                                    }
                                    catch (FileNotFoundException fileNotFoundException)
                                    {
                                        // Each custom-crypto failure is logged as a warning and
                                        // swallowed. This covers an assembly file that is missing,
                                        // a constructor that throws, a type that is not found, and
                                        // a wrong type. The certificate then stays null, so the
                                        // request continues with the client-certificate list
                                        // cleared instead of failing.
                                        Logger.Warn("An exception (FileNotFoundException) was caught while creating the CustomCrypto instance!", fileNotFoundException);
                                    }
                                    catch (ArgumentNullException argumentNullException)
                                    {
                                        Logger.Warn("An exception (ArgumentNullException) was caught while creating the CustomCrypto instance!", argumentNullException);
                                    }
                                    catch (TargetInvocationException targetInvocationException)
                                    {
                                        Logger.Warn("An exception (TargetInvocationException) was caught while creating the CustomCrypto instance!",
                                            targetInvocationException);
                                    }
                                    catch (TypeLoadException typeLoadException)
                                    {
                                        Logger.Warn("An exception (TypeLoadException) was caught while creating the CustomCrypto instance!", typeLoadException);
                                    }
                                    catch (Exception exception)
                                    {
                                        Logger.Warn("An exception (Exception) was caught while creating the CustomCrypto instance!", exception);
                                    }
                                }
                                else
                                {
                                    // No decryption necessary
                                    myX509Certificate = new X509Certificate2(serverAndProxySelection.ClientCertificatePath);
                                }
                            }
                            else if (!String.IsNullOrEmpty(serverAndProxySelection.ClientCertificateData))
                            {
                                // Client certificate # using content only
                                byte[] ClientCertificateByteArray = Encoding.UTF8.GetBytes(serverAndProxySelection.ClientCertificateData);
                                // The inline branch mirrors the path branch, with the same three
                                // password modes. It builds the certificate from the UTF-8 bytes
                                // of ClientCertificateData instead of from a file.
                                if (!String.IsNullOrEmpty(serverAndProxySelection.ClientCertificatePassword) && CryptoEngine.IsValid(serverAndProxySelection.ClientCertificatePassword, false))
                                {
                                    // Using default encryption
                                    string ClientCertificatePassword = "";
                                    CryptoEngine.Decrypt(serverAndProxySelection.ClientCertificatePassword, out ClientCertificatePassword);
                                    // A wrong or undecryptable password makes the byte-array
                                    // constructor throw. That exception reaches the outer catch of
                                    // the method, so the whole request is abandoned.
                                    myX509Certificate = new X509Certificate2(ClientCertificateByteArray, ClientCertificatePassword);
                                }
                                else if (!String.IsNullOrEmpty(serverAndProxySelection.ClientCertificatePassword))
                                {
                                    // Using custom encryption
                                    string ClientCertificatePassword = "";

                                    try
                                    {
                                        ConfigString configString_CryptoAssembly = new ConfigString("CustomCryptoAssemblyName");
                                        ConfigString configString_CryptoClass = new ConfigString("CustomCryptoClassName");
                                        // This custom-crypto block behaves like the one in the
                                        // path branch, with the same config keys and the same
                                        // checks, but writes no debug messages.
                                        if (!String.IsNullOrEmpty(configString_CryptoAssembly.Value()) && !String.IsNullOrEmpty(configString_CryptoClass.Value()))
                                        {
                                            // Load Custom Crypto DLL
                                            var myCustomCryptoAssembly = Assembly.LoadFrom(configString_CryptoAssembly.Value());
                                            if (myCustomCryptoAssembly.GetType(configString_CryptoClass.Value(), true, true) == null)
                                                throw new ApplicationException("Missing " + configString_CryptoClass.Value());

                                            var myCustomCryptoClassType = myCustomCryptoAssembly.CreateInstance(configString_CryptoClass.Value());
                                            if (myCustomCryptoClassType is ICustomCrypto)
                                            {
                                                // Decrypt the certificate key
                                                var myCustomCryptoClass = (ICustomCrypto) myCustomCryptoClassType;
                                                Logger.Info("Successfully loaded CustomCrypto DLL.");
                                                ClientCertificatePassword = myCustomCryptoClass.Decrypt(serverAndProxySelection.ClientCertificatePassword);
                                                myX509Certificate = new X509Certificate2(ClientCertificateByteArray, ClientCertificatePassword);
                                            }
                                            else
                                            {
                                                if (myCustomCryptoClassType != null)
                                                    throw new ApplicationException("wrong class type: " + myCustomCryptoClassType.GetType().ToString());
                                                throw new ApplicationException("wrong class type: null");
                                            }
                                        }
                                    }
                                    catch (FileNotFoundException fileNotFoundException)
                                    {
                                        // As in the path branch, a custom-crypto failure here is
                                        // only logged. The certificate stays null and the request
                                        // goes out without a client certificate.
                                        Logger.Warn("An exception (FileNotFoundException) was caught while creating the CustomCrypto instance!", fileNotFoundException);
                                    }
                                    catch (ArgumentNullException argumentNullException)
                                    {
                                        Logger.Warn("An exception (ArgumentNullException) was caught while creating the CustomCrypto instance!", argumentNullException);
                                    }
                                    catch (TargetInvocationException targetInvocationException)
                                    {
                                        Logger.Warn("An exception (TargetInvocationException) was caught while creating the CustomCrypto instance!",
                                            targetInvocationException);
                                    }
                                    catch (TypeLoadException typeLoadException)
                                    {
                                        Logger.Warn("An exception (TypeLoadException) was caught while creating the CustomCrypto instance!", typeLoadException);
                                    }
                                    catch (Exception exception)
                                    {
                                        Logger.Warn("An exception (Exception) was caught while creating the CustomCrypto instance!", exception);
                                    }
                                }
                                else
                                {
                                    // No decryption necessary
                                    myX509Certificate = new X509Certificate2(ClientCertificateByteArray);
                                }
                            }

                            // Whichever branch produced a certificate, it is attached here, so the
                            // TLS handshake with the server can present it.
                            if (myX509Certificate != null)
                            {
                                // Client certificate   -
                                if (Logger.IsDebugEnabled)
                                    Logger.Debug("Adding a Client Certificate to the request object.");
                                // The certificate is added to the client of this request only. The
                                // store import below is a separate, optional step.
                                openService.ClientCertificates.Add(myX509Certificate);

                                // Should the certificate be imported into the Windows Certificate Store to make authentications easier for our host platform
                                if ((new ConfigBoolean("UserEnrollmentEnforcementImportCertificate", true)).Value())
                                {
                                    // Open the Windows Certificate Store
                                    var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                                    // The current user's personal store is opened read-write so
                                    // the certificate can be added. The import is on by default,
                                    // because UserEnrollmentEnforcementImportCertificate defaults
                                    // to true.
                                    store.Open(OpenFlags.ReadWrite);

                                    // Debug
                                    if (Logger.IsVerboseEnabled)
                                    {
                                        // At verbose level, every certificate already in the store
                                        // is logged before the import check.
                                        var certificate2Enumerator = store.Certificates.GetEnumerator();
                                        while (certificate2Enumerator.MoveNext())
                                        {
                                            X509Certificate2 myCertificate = certificate2Enumerator.Current;
                                            Logger.Verbose("Found Certificate " + myCertificate.ToString());
                                        }
                                    }

                                    // Check if the certificate is already present in the Windows Certificate Store
                                    if (!store.Certificates.Contains(myX509Certificate))
                                    {
                                        // Not found so import it
                                        store.Add(myX509Certificate);
                                    }

                                    // Close the Windows Certificate Store
                                    store.Close();
                                }
                            }
                            else
                            {
                                // Client certificate   -
                                if (Logger.IsDebugEnabled)
                                    Logger.Debug("Clearing Client Certificate list on the request object.");
                                // With no certificate, the list on the new client is cleared
                                // explicitly, so the request goes out without any client
                                // certificate.
                                openService.ClientCertificates.Clear();
                            }


                            // Proxy
                            if (!String.IsNullOrEmpty(serverAndProxySelection.Proxy))
                            {
                                // Proxy   -
                                if (Logger.IsDebugEnabled)
                                    Logger.Debug("Proxy: " + serverAndProxySelection.Proxy);
                                // WebProxy is built with bypassOnLocal set to true, so local
                                // addresses skip the proxy. When Proxy is empty, this block is
                                // skipped and the client keeps its default proxy settings.
                                var proxyObject = new WebProxy(serverAndProxySelection.Proxy, true);
                                // DefaultWebProxy and Expect100Continue are process-wide settings.
                                // They stay in effect for other web requests after this method
                                // returns, while openService.Proxy applies only to this client.
                                WebRequest.DefaultWebProxy = proxyObject;
                                ServicePointManager.Expect100Continue = false;
                                openService.Proxy = proxyObject;
                            }

                            // The timeout is looked up per operation, with a global fallback. The
                            // key ServerRequestTimeoutGetUserInformation wins. If it is absent,
                            // ServerRequestTimeout is used. If that is absent too, the value is 30
                            // * 1000 = 30000 ms.
                            ConfigInteger _ServerRequestTimeoutDefault = new ConfigInteger("ServerRequestTimeout", 30 * 1000);
                            ConfigInteger _ServerRequestTimeout = new ConfigInteger("ServerRequestTimeout" + operationStr,
                                _ServerRequestTimeoutDefault.Value());
                            openService.Timeout = _ServerRequestTimeout.Value();
                            // Only a TimeoutException aborts the pending call before being
                            // rethrown to the TimeoutException catch at the end of the method. Any
                            // other exception from the call passes straight to the general catch.
                            try
                            {
                                Logger.Info("Executing the request to the DalneNor Server...");
                                response = openService.Service(operationStr, encrWebRequest);
                                Logger.Info("Request completed");
                            }
                            catch (TimeoutException)
                            {
                                openService.Abort();
                                throw;
                            }


                            // A reply is processed only if it is non-empty and
                            // CryptoEngine.IsValid accepts it. Otherwise it is logged as an error
                            // and the result stays null.
                            if (!String.IsNullOrEmpty(response) && CryptoEngine.IsValid(response, false))
                            {
                                // Seems to be valid Base64
                                if (Logger.IsDebugEnabled)
                                    Logger.Debug("The request seemed to return valid data.");

                                string decryptedResponse;
                                // The decrypted text is returned through the out parameter and is
                                // then checked as XML before any deserialization is attempted.
                                CryptoEngine.Decrypt(response, out decryptedResponse);

                                // A reply that decrypts but is not valid XML is logged with the
                                // raw response, and the result stays null.
                                if (XMLUtil.IsValidXml(decryptedResponse))
                                {
                                    // Seems to be valid XML
                                    if (Logger.IsDebugEnabled)
                                    {
                                        Logger.Debug("The returned data could be decrypted and seems to be valid XML.");
                                        Logger.Debug("Will now try to deserialize the returned XML...");
                                    }

                                    // Deserialize the response
                                    userInformationFromServer = DUserInformation.DeSerialize(decryptedResponse);
                                    if (Logger.IsDebugEnabled)
                                        Logger.Debug("UserInformation #1: ", userInformationFromServer.ToString());

                                    // A server-reported system error is kept as an error whatever
                                    // the enrollment status is, so the grace-period block below and
                                    // the clearing of the saved timestamp both skip it.
                                    if (userInformationFromServer.OperationStatus.Equals(OperationStatus.UnexpectedSystemError) || userInformationFromServer.OperationStatus.Equals(OperationStatus.ExpectedSystemError))
                                    {
                                        // Both branches store ExpectedSystemError. A reply with
                                        // UnexpectedSystemError therefore ends up as
                                        // ExpectedSystemError whatever its enrollment status, and
                                        // a reply with ExpectedSystemError keeps it.
                                        if (userInformationFromServer.UserEnrollmentStatus == UserEnrollmentStatus.NotEnrolled)
                                        {
                                            userInformationFromServer.OperationStatus = OperationStatus.ExpectedSystemError;
                                        }
                                        else
                                        {
                                            userInformationFromServer.OperationStatus = OperationStatus.ExpectedSystemError;
                                        }
                                    }

                                    // Successful handling
                                    t.Success();
                                }
                                else
                                {
                                    // The raw encrypted response is written to the error log so
                                    // the failing reply can be inspected.
                                    Logger.Error("The returned data could not be decrypted OR seems not to be valid XML.");
                                    Logger.Error("ServerResponse: " + response);
                                }
                            }
                            else
                            {
                                // This branch covers both an empty response and one that
                                // CryptoEngine.IsValid rejects. Only the non-null case is logged.
                                Logger.Error("The request returned no OR invalid formatted data!");
                                if (response != null)
                                    Logger.Error("ServerResponse: " + response);
                            }

                        }
                    }
                    // Reaching this line means no exception escaped. It does not mean a usable
                    // reply arrived, because an invalid reply is only logged.
                    tracer.Success();
                }
                catch (TimeoutException e)
                {
                    // A timeout rethrown after the abort ends here and is only logged. The result
                    // stays null and the fallback below applies.
                    Logger.Error("A TimeoutException occurred in method 'FetchUserInformation()'!", e);
                }
                catch (Exception e)
                {
                    // Any other failure ends here, including bad certificate passwords, URL
                    // construction and deserialization errors, and exceptions from the service
                    // call.
                    Logger.Error("An Exception occurred in method 'FetchUserInformation()'!", e);
                }


                // The fallback keeps the rest of the method and its callers working with a
                // non-null object. Because its status is ExpectedSystemError, it skips the
                // grace-period logic and leaves any saved grace-period start time untouched.
                if (userInformationFromServer == null)
                {
                    // No server available ... and perhaps not VPN connected, which defer our decision as the Tray Icon will be updated regularly
                    Logger.Error("One or more errors occurred while trying to get updated user information so no productive UserInformation object was defined from this request!");
                    if (Logger.IsDebugEnabled)
                        Logger.Debug("-> Constructing a fake object to ensure that our 'engine' will stay running");
                    // The fallback reports NotEnrolled with enforcement method None.
                    userInformationFromServer = new DUserInformation();
                    userInformationFromServer.OperationStatus = OperationStatus.ExpectedSystemError;
                    userInformationFromServer.OperationStatusDetail = "NoDetails";
                    userInformationFromServer.UserEnrollmentStatus = UserEnrollmentStatus.NotEnrolled;
                    userInformationFromServer.UserEnrollmentEnforcementMethod = "None";
                }


                // An empty or null detail is normalized to NoDetails, so server replies and the
                // fallback object carry the same placeholder text.
                if (String.IsNullOrEmpty(userInformationFromServer.OperationStatusDetail))
                    userInformationFromServer.OperationStatusDetail = "NoDetails";
                // The status time is stamped in UTC on every call, server reply or fallback, at
                // the moment processing finishes.
                userInformationFromServer.OperationStatusTime = DateTime.UtcNow;

                // If the user enrollment status defines a grace period it should be handled
                var gracePeriodHandled = false;
                // Grace handling applies only to a successful reply. For any other successful
                // reply, including a grace status with a period of 0 or less, gracePeriodHandled
                // stays false, and the saved start time is reset to DateTime.MinValue after this
                // block. Error results leave the saved time as it is.
                if (userInformationFromServer.OperationStatus.Equals(OperationStatus.Success))
                {
                    // The Windows grace status and the web service grace status are both handled
                    // here, and both become AwaitingEnrollmentViaWindowsStrong while the period
                    // lasts.
                    if (userInformationFromServer.UserEnrollmentStatus.Equals(UserEnrollmentStatus.AwaitingEnrollmentViaWindowsGrace)
                        || userInformationFromServer.UserEnrollmentStatus.Equals(
                            UserEnrollmentStatus.AwaitingEnrollmentViaWebServiceGrace))
                    {
                        // The period is in days. A value of 0 or less disables grace handling, so
                        // the server status passes through unchanged and the saved start time is
                        // cleared.
                        if (userInformationFromServer.UserEnrollmentEnforcementGracePeriod > 0)
                        {
                            gracePeriodHandled = true;
                            Logger.Info(string.Format("Received User Enrollment Status '{0}' with a Grace Period of '{1}' (days).",
                                userInformationFromServer.UserEnrollmentStatus, userInformationFromServer.UserEnrollmentEnforcementGracePeriod));

                            // Check if an old time is saved in consideration
                            var sInTime = GetSavedGracePeriodStartTime();
                            // DateTime.MinValue from GetSavedGracePeriodStartTime means no start
                            // time is saved. Only then is the current UTC time saved, so the
                            // period is counted from the first successful grace reply on this
                            // computer.
                            if (sInTime.Equals(DateTime.MinValue))
                            {
                                Logger.Info("This is the first time this User Enrollment Status is received for this user on this computer so the timestamp will be saved.");

                                // The DateTime is the minimum date and should therefor used when first saving the time
                                sInTime = DateTime.UtcNow;
                                // The time is saved before the comparison below, so on the first
                                // reply the user is always inside a positive grace period.
                                SaveGracePeriodStartTime(sInTime);
                            }
                            else
                            {
                                Logger.Info("This is not the first time this User Enrollment Status is received for this user on this computer. The first time was: " +
                                    sInTime.ToString("yyyy/MM/dd HH:mm:ss 'UTC'"));
                            }

                            // The grace period runs while the start time plus the period is later
                            // than now. For example, with start time S and a period of 7 days, at
                            // S + 3 days the end S + 7 days is still ahead, so the status is
                            // changed. At S + 8 days it is not, and the server status is kept.
                            if (sInTime.AddDays(userInformationFromServer.UserEnrollmentEnforcementGracePeriod).CompareTo(DateTime.UtcNow) > 0)
                            {
                                // Defined Grace Period verified as true so override the UserEnrollmentStatus to 'AwaitingEnrollmentViaWindowsStrong'
                                Logger.Info(string.Format("The user is in her/his 'Grace Period' so the User Enrollment Status will be downgraded to '{0}'.",
                                    UserEnrollmentStatus.AwaitingEnrollmentViaWindowsStrong));

                                // Show the converted timespan as Days, Hours, Minutes
                                var tsGracePeriod =
                                    new TimeSpan(
                                        sInTime.AddDays(userInformationFromServer.UserEnrollmentEnforcementGracePeriod).Ticks -
                                        DateTime.UtcNow.Ticks);
                                // The remaining time is split for logging. With 2.5 days left,
                                // (int)TotalDays gives 2, Hours gives 12 and Minutes gives 0. The
                                // cast truncates the days, and the minutes drop any seconds.
                                Logger.Info(
                                    string.Format("Remaining time in the grace period: {0} days, {1} hours, {2} minutes", (int) tsGracePeriod.TotalDays,
                                        tsGracePeriod.Hours, tsGracePeriod.Minutes));

                                // Convert the (server delivered) UserEnrollmentStatus so that it is enforced
                                userInformationFromServer.UserEnrollmentStatus = UserEnrollmentStatus.AwaitingEnrollmentViaWindowsStrong;
                                // The enforcement method is overwritten together with the status,
                                // so the rest of the client treats the user as subject to the
                                // strong window enforcement.
                                userInformationFromServer.UserEnrollmentEnforcementMethod = "Window";
                            }
                            else
                            {
                                // Out of the grace period so keep the UserEnrollmentStatus as 'AwaitingEnrollmentViaWindowsGrace'
                                Logger.Info(string.Format("The user is out of her/his 'Grace Period' so the User Enrollment Status will be kept as '{0}'.",
                                    UserEnrollmentStatus.AwaitingEnrollmentViaWindowsGrace));
                            }
                        }
                    }
                }

                // Evaluate if a saved Grace Period related information is found and it should then be removed
                if (!gracePeriodHandled && userInformationFromServer.OperationStatus.Equals(OperationStatus.Success))
                    SaveGracePeriodStartTime(DateTime.MinValue); // Refresh the saved timestamp (equals removal)


                // Override the current UserInformationFromServer object
                UserInformationFromServer = userInformationFromServer;
            }
        }


        /// <summary>
        /// The method launches the browser executable and blocks the calling thread until that
        /// process exits. Two guards come first: FullscreenActive prevents overlapping launches,
        /// and CountEnforcementActions caps the launches per session. Every exception is caught and
        /// logged, so the caller continues in all cases.
        /// </summary>
        private void StartWindowsClient(string sCaller, ProcessWindowStyle eWndowStyle)
        {
            using (var tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // The form is hidden before the guards are checked, so it is hidden even when
                    // the launch is skipped.
                    Visible = false;

                    // FullscreenActive is set just before launching and cleared after the browser
                    // process exits, so a second call during that time only logs a warning.
                    if (!FullscreenActive)
                    {
                        if (Logger.IsDebugEnabled)
                            Logger.Debug("No other 'FullScreen' action is running.");

                        // The limit comes from UserEnrollmentEnforcementMaximumActions and
                        // defaults to 25. With the default, calls 1 to 25 launch the browser and
                        // the 26th and later are skipped.
                        var configDefaultNumberOfEnforcementActionsForEachEngineSession = new ConfigInteger("UserEnrollmentEnforcementMaximumActions", 25);
                        if (CountEnforcementActions < configDefaultNumberOfEnforcementActionsForEachEngineSession.Value())
                        {
                            if (Logger.IsDebugEnabled)
                            {
                                Logger.Debug("Current number of 'FullScreen' actions initiated in this session is:" + CountEnforcementActions);
                                Logger.Debug("Maximum number of 'FullScreen' actions initiated in this session is:" +
                                             configDefaultNumberOfEnforcementActionsForEachEngineSession);
                            }

                            // The counter is raised before the executable is located, so an
                            // attempt that finds no executable or fails to start still uses up one
                            // of the allowed actions.
                            CountEnforcementActions++;

                            FullscreenActive = true;
                            // The tray timer is stopped so it does not fire while the browser
                            // window is open. It is restarted after the wait below.
                            TimerTraybarIcon.Stop();

                            var processStartInfo = new ProcessStartInfo();
                            if (Logger.IsDebugEnabled)
                                Logger.Debug("Identifying WorkingDirectory and BrowserMain to use...");

                            var executableFileName = "TeltaNia.PasswordManager.WindowsClient.BrowserMain.exe";

                            // InstallLocation is read from the machine configuration with an empty
                            // default. When it is empty, Path.Combine returns just the fixed
                            // subfolder, which then resolves relative to the current directory.
                            var installationDirectory = Path.Combine(new ConfigString("InstallLocation", "", ConfigBase.ConfigSource.Machine).Value(), "TeltaNia\\PMWindowsClient");
                            var installationDirectoryFullPath = Path.Combine(installationDirectory, executableFileName);

                            // The installation directory is tried first, then the current
                            // directory. If the executable is in neither, FileName stays empty and
                            // no process is started.
                            if (File.Exists(installationDirectoryFullPath))
                            {
                                var directorySelected = installationDirectory;
                                if (Logger.IsDebugEnabled)
                                    Logger.Debug("Identified WorkingDirectory: '" + directorySelected + "'");
                                processStartInfo.WorkingDirectory = directorySelected;

                                var fileSelected = Path.Combine(directorySelected, executableFileName);
                                if (Logger.IsDebugEnabled)
                                    Logger.Debug("Identified BrowserMain: '" + fileSelected + "'");
                                processStartInfo.FileName = fileSelected;
                            }
                            else if (File.Exists(Path.Combine(Environment.CurrentDirectory, executableFileName)))
                            {
                                var directorySelected = Environment.CurrentDirectory;
                                if (Logger.IsDebugEnabled)
                                    Logger.Debug("Identified WorkingDirectory: '" + directorySelected + "'");
                                processStartInfo.WorkingDirectory = directorySelected;

                                var fileSelected = Path.Combine(directorySelected, executableFileName);
                                if (Logger.IsDebugEnabled)
                                    Logger.Debug("Identified BrowserMain: '" + fileSelected + "'");
                                processStartInfo.FileName = fileSelected;
                            }

                            // When no executable was found, the launch is skipped.
                            // FullscreenActive is still cleared and the timer is still restarted
                            // below.
                            if (!String.IsNullOrEmpty(processStartInfo.FileName) && File.Exists(processStartInfo.FileName))
                            {
                                // Check for the existence of a configuration option for this tool
                                if (CommonConfiguration.Config.ConfigOptionExist("EnrollmentEnforcementClient-UrlModificationVariant"))
                                {
                                    // There is a configuration option which defines which variant of the Browser Window the current EnrollmentEnforcementClient instance will open because of this deliberate action
                                    processStartInfo.Arguments = "EnforcementClient " +
                                                                 CommonConfiguration.Config.WindowsClientConfigOptions[
                                                                     "EnrollmentEnforcementClient-UrlModificationVariant"];
                                }
                                else
                                {
                                    // The default Browser Window is then opened (without any issues)
                                    processStartInfo.Arguments = "EnforcementClient ";
                                }

                                // Additional options defined
                                processStartInfo.CreateNoWindow = false;
                                // The window style is always Maximized, and ErrorDialog is false,
                                // so a failed start surfaces only as the exception caught below.
                                processStartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                                processStartInfo.ErrorDialog = false;

                                try
                                {
                                    if (Logger.IsDebugEnabled)
                                        Logger.Debug("Launching BrowserMain in a new process...");

                                    // WaitForExit blocks until the browser process ends. The timer
                                    // and guard reset below happen only after the user closes that
                                    // window.
                                    BrowserWindowProcess = Process.Start(processStartInfo);
                                    BrowserWindowProcess.WaitForExit();

                                    if (Logger.IsDebugEnabled)
                                        Logger.Debug("Done");
                                }
                                catch (Exception exception)
                                {
                                    // A start or wait failure is logged as a warning and does not
                                    // skip the reset steps that follow.
                                    Logger.Warn("An Exception occurred when trying to start the BrowserMain in a new process!", exception);
                                }
                            }

                            // The guard is cleared before the timer restarts, so a timer-triggered
                            // call can launch again.
                            FullscreenActive = false;
                            Logger.Info("Setting TimerTraybarIcon to 1000 ms. (Reason: Forcing a server request)");
                            // The 1000 ms interval makes the tray timer fire again one second
                            // after the browser closes.
                            TimerTraybarIcon.Interval = 1000;
                            TimerTraybarIcon.Start();
                        }
                        else
                        {
                            if (Logger.IsDebugEnabled)
                            {
                                Logger.Debug("Current number of 'FullScreen' actions initiated in this session is:" + CountEnforcementActions);
                                Logger.Debug("Maximum number of 'FullScreen' actions initiated in this session is:" +
                                             configDefaultNumberOfEnforcementActionsForEachEngineSession);
                            }
                            // When the limit is reached, only warnings are written. The timer is
                            // not stopped or changed on this path.
                            Logger.Warn("The configured maximum number of 'FullScreen' actions initiated in this session has been reached!");
                            Logger.Warn("-> Skipping this action.");
                        }
                    }
                    else
                    {
                        // This path logs and returns without changing the timer or the counters.
                        Logger.Warn("Another 'FullScreen' action is already running!");
                        Logger.Warn("-> Skipping this action.");
                    }
                    // The tracer is marked successful on every path that raises no exception,
                    // including the skipped ones.
                    tracer.Success();
                }
                catch (Exception exception)
                {
                    // Exceptions are logged and swallowed. If one occurs after FullscreenActive
                    // was set, nothing here clears it.
                    Logger.Error("An Exception occurred in method 'StartWindowsClient()'!", exception);
                    Logger.Error("-> Continue");
                }
            }
        }
    }
}
