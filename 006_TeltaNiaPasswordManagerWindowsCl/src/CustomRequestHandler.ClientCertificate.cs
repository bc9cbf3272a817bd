/*
 * Decides how the embedded Chromium browser answers a server's request for a client certificate,
 * with the behaviour chosen by configuration options. A per-call audit cache is created only when
 * audit logging is on. Configurable delay and throw hooks run at entrance and exit. The call's
 * parameters are turned into log strings, and then either the base handler's default logic or a
 * custom branch runs. The custom branch either selects no certificate and returns true, or returns
 * false. Any exception inside the main body yields false, and the finally block writes the exit
 * audit entry and flushes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using CefSharp;
using CefSharp.Handler;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using System.ComponentModel.Design;
using System.Runtime.Remoting.Messaging;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    internal partial class CustomRequestHandler : RequestHandler
    {
        /// <summary>
        /// Returns whether this handler answers the certificate request itself; every failure path
        /// inside the try returns false rather than throwing.
        /// </summary>
        protected override bool OnSelectClientCertificate(IWebBrowser chromiumWebBrowser, IBrowser browser,
            bool isProxy, string host, int port,
            X509Certificate2Collection certificates, ISelectClientCertificateCallback callback)
        {
            // The tracer is disposed when the method leaves, including returns and exceptions.
            using (Tracer.GetTracer(Logger))
            {
                /*Guards*/
                Dictionary<string, Tuple<string, Type, object>> guards = new Dictionary<string, Tuple<string, Type, object>>();
                // Holds the rendered parameter text; it stays empty when detail logging and audit
                // are both off, so later joins give an empty string.
                List<string> guardInfos = new List<string>();

                /* Initialize: AuditEntryCache */
                AuditEntryCache AuditEntryCache = null;
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache == null)
                {
                    // Every later audit write checks this instance for null, so with audit off all
                    // of them are skipped.
                    AuditEntryCache = new AuditEntryCache();
                    // The entrance entry is written before the entrance hooks, so a configured
                    // delay or exception still leaves a trace in the cache.
                    AuditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnSelectClientCertificate", HandlerName, "Entrance", null));
                    AuditEntryCache.LogAuditEntry(new DAuditEntry("Insight", "-", HandlerName, "OnSelectClientCertificate", HandlerName, "Code Insight\n\n" +
           "Method Name:" + "\n" + "OnSelectClientCertificate" + "\n\n" +
           "Method Signature:" + "\n" + "bool OnSelectClientCertificate(IWebBrowser chromiumWebBrowser, IBrowser browser, bool isProxy, string host, int port, X509Certificate2Collection certificates, ISelectClientCertificateCallback callback)" + "\n\n" +
           "Method Identifier:" + "\n" + "BrowserWindow-CustomRequestHandler-OnSelectClientCertificate" + "\n\n" +
           "Method information:" + "\n" + "Called when the browser needs user to select Client Certificate for authentication requests (eg. PKI authentication)." + "\n\n" +
           "-" + "\n\n" +
           "Return Value:" + "\n" + "Return true to continue the request and call ISelectClientCertificateCallback.Select() with the selected certificate for authentication. Return false to use the default behavior where the browser selects the first certificate from the list."
           , null));
                }
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomRequestHandler-OnSelectClientCertificate", "SleepAtEntrance");
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-OnSelectClientCertificate", "ThrowExceptionAtEntrance");
                try
                {

                    // An exception from this hook is caught by the outer catch and turns into a
                    // false return.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-OnSelectClientCertificate", "ThrowExceptionInExecution");
                    //Log Method-Parameters (I/O/IO)
                    if (Logger.IsVerboseEnabled
                        || Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                    {
                        // Parameters are collected only when the detail-logging option equals
                        // "True" in any letter case, or when audit is active.
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase)
                            || Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                        {
                            // Browser objects get a null label, unlike the parameter bundle below,
                            // which is labelled "Parameters".
                            guards.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            guards.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
                            // Scalar arguments are stored as strings, and the certificate list
                            // only by its count, e.g. three offered certificates give "3" and a
                            // null collection gives "NULL". The second dictionary is left empty.
                            guards.Add("parameters", new Tuple<string, Type, object>("Parameters", typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>),
                                new Tuple<Dictionary<string, object>, Dictionary<string, object>>(new Dictionary<string, object>()
                                {
                                    { "IsProxy", isProxy.ToString() },
                                    { "Host", host },
                                    { "Port", port.ToString() },
                                    { "Certificates", certificates == null ? "NULL" : certificates.Count.ToString()}
                                }, new Dictionary<string, object>())));
                        }
                    }

                    //- Prepare Data                                   
                    try
                    {
                        // Rendering failures are swallowed so logging can never stop certificate
                        // handling; strings rendered before a failure are kept.
                        foreach (string guardKey in guards.Keys)
                        {
                            // Only entries with a non-null tuple and a non-null type are rendered.
                            if (guards[guardKey] != null && guards[guardKey].Item2 != null && guards[guardKey].Item2 != null)
                            {
                                // The final argument true is passed for every entry.
                                guardInfos.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomRequestHandler-OnSelectClientCertificate", guards[guardKey], null, true));
                            }
                        }
                    }
                    catch (Exception e) { }
                    // Verbose output needs both the verbose level and the detail-logging option,
                    // while the audit branch below needs only audit to be active.
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (string guardInfo in guardInfos)
                        {
                            Logger.Verbose(guardInfo);
                        }
                    }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                    {
                        foreach (string guardInfo in guardInfos)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnSelectClientCertificate", HandlerName, guardInfo, null));
                        }
                    }
                    //- Check Execution Path (controls + escape)
                    //   - default implementation
                    bool returnValue = false;

                    // The value is compared case-insensitively, so "true" selects the base
                    // handler; a missing option or any other value selects the custom branch.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRequestHandler-OnSelectClientCertificate-UseDefaultImplementation") && Config.WindowsClientConfigOptions["BrowserWindow-CustomRequestHandler-OnSelectClientCertificate-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        //     - Use default implementation (with state management)
                        string configInfo = "Configured to use default implementation.";
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(configInfo);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                        {
                            // Each audit entry carries the joined parameter strings as its detail,
                            // separated by blank lines.
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnSelectClientCertificate", HandlerName, configInfo, string.Join("\n\n", guardInfos.ToArray())));
                        }
                        string returnValueInfo;
                        try
                        {
                            // Delegates to the inherited handler, passing every argument through
                            // unchanged.
                            returnValue = base.OnSelectClientCertificate(chromiumWebBrowser, browser, isProxy, host, port, certificates, callback);
                        }
                        catch (Exception e)
                        {
                            returnValueInfo = string.Format("An Exception ocurred while executing default implementation!", e);
                            if (Logger.IsWarnEnabled) { Logger.Warn(returnValueInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                            {
                                AuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnSelectClientCertificate", HandlerName, returnValueInfo, string.Join("\n\n", guardInfos.ToArray())));
                            }
                            // A failing base call is treated like declining to handle the request.
                            returnValue = false;
                        }

                        // Runs after both success and failure, so the logged value reflects any
                        // reset to false.
                        returnValueInfo = string.Format("Finished execution of default implementation. ReturnValue: {0}", returnValue);
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug(returnValueInfo);
                        }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                        {
                            AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnSelectClientCertificate", HandlerName, returnValueInfo, string.Join("\n\n", guardInfos.ToArray())));
                        }

                    }

                    else
                    {
                        //- Execute Service
                        //   - custom implementation
                        // - Return Data
                        string configInfo = "Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(configInfo); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null) { AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnSelectClientCertificate", HandlerName, configInfo, string.Join("\n\n", guardInfos.ToArray()))); }

                        string returnValueInfo;
                        try
                        {
                            //Execute custom implementation
                            returnValue = false;


                            // Same case-insensitive "True" check; without this option the custom
                            // branch declines and returns false.
                            if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRequestHandler-OnSelectClientCertificate-ExecuteCallbackSelect") && Config.WindowsClientConfigOptions["BrowserWindow-CustomRequestHandler-OnSelectClientCertificate-ExecuteCallbackSelect"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            {
                                // Set before the callback call; if Select throws, the catch below
                                // resets it to false.
                                returnValue = true;

                                //   - custom implementation Aktion 1
                                Logger.Verbose("Executing Callback.Select(null) ...");
                                // Answers the request with no certificate before returning true;
                                // returning true tells the browser this handler has used the
                                // callback.
                                callback.Select(null);
                                Logger.Verbose("Done");

                                returnValueInfo = "Called Callback.Select(null) and now setting returnValue to 'true' to inform that we selected certificate and that we handled the event.";
                                if (Logger.IsInfoEnabled) { Logger.Info(returnValueInfo); }
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null) { AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnSelectClientCertificate", HandlerName, returnValueInfo, string.Join("\n\n", guardInfos.ToArray()))); }
                            }
                            else
                            {

                                // Leaves the callback untouched, so the browser applies its own
                                // choice.
                                returnValue = false;
                                returnValueInfo = "Setting returnValue to 'false' to allow detault handling (first certificate)";
                                if (Logger.IsInfoEnabled) { Logger.Info(returnValueInfo); }
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null) { AuditEntryCache.LogAuditEntry(new DAuditEntry("Info", "-", HandlerName, "OnSelectClientCertificate", HandlerName, returnValueInfo, string.Join("\n\n", guardInfos.ToArray()))); }
                            }

                        }
                        catch (Exception e)
                        {
                            returnValueInfo = string.Format("An Exception ocurred while executing custom implementation!", e);
                            if (Logger.IsWarnEnabled) { Logger.Warn(returnValueInfo); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null) { AuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnSelectClientCertificate", HandlerName, returnValueInfo, string.Join("\n\n", guardInfos.ToArray()))); }
                            // Any exception in the custom branch, including from Select, ends in
                            // false.
                            returnValue = false;
                        }
                        returnValueInfo = string.Format("Finished execution of custom implementation. ReturnValue: {0}", returnValue);
                        if (Logger.IsDebugEnabled) { Logger.Debug(returnValueInfo); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null) { AuditEntryCache.LogAuditEntry(new DAuditEntry("Debug", "-", HandlerName, "OnSelectClientCertificate", HandlerName, returnValueInfo, string.Join("\n\n", guardInfos.ToArray()))); }
                    }
                    // Return
                    if (returnValue)
                    {
                        if (Logger.IsDebugEnabled) { Logger.Debug("ReturnValue: " + returnValue); }
                        // Both branches log and return the same value; the split has no effect on
                        // the result.
                        return returnValue;
                    }
                    else
                    {
                        if (Logger.IsDebugEnabled) { Logger.Debug("ReturnValue: " + returnValue); }
                        return returnValue;
                    }
                }
                catch (Exception e)
                {
                    // Reached by exceptions from the execution hook, parameter collection or any
                    // logging outside the inner catches.
                    string infoText = "An Exception occurred! Details: " + e.ToString();
                    if (Logger.IsWarnEnabled) { Logger.Warn("An Exception occurred!", e); }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                    {
                        AuditEntryCache.LogAuditEntry(new DAuditEntry("Warn", "-", HandlerName, "OnSelectClientCertificate", HandlerName, infoText, string.Join("\n\n", guardInfos.ToArray())));
                    }
                    // False hands the decision back to the browser's default handling.
                    return false;
                }
                finally
                {
                    // Flush Audit
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
                    {
                        // Written before the flush so the exit marker is part of the flushed
                        // batch.
                        AuditEntryCache.LogAuditEntry(new DAuditEntry("Flow", "-", HandlerName, "OnSelectClientCertificate", HandlerName, "Exit", null));
                        // Flushing happens once per call, after all entries of this call are
                        // cached.
                        AuditEntryCache.Flush();
                    }
                    // Runs after the return value is fixed; an exception here replaces the pending
                    // return and propagates to the browser.
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-OnSelectClientCertificate", "ThrowExceptionAtExit");
                    // A configured exit delay holds back the answer to the browser for its
                    // duration.
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomRequestHandler-OnSelectClientCertificate", "SleepAtExit");
                }
            }
        }
    }
}
