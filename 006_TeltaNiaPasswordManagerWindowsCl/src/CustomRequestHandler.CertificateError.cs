/*
 * Handles CEF's report of an invalid SSL certificate on a browser request and decides what to do
 * from configuration options: defer to the base handler, continue the request with allow or deny
 * through the callback, cancel it through the callback, or return false so CEF cancels it at once.
 * The error code, URL, certificate status and certificate fields are gathered into
 * parameterLogger, rendered to strings in outputLogger, and sent to the verbose log and to an
 * audit cache depending on logging flags. Configured delays and test exceptions are injected at
 * entrance, during execution and at exit. The finally block closes the run with an Exit audit
 * entry and a flush of the audit cache.
 */
using CefSharp;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using TeltaNia.Common.Logging;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    internal partial class CustomRequestHandler : CefSharp.Handler.RequestHandler
    {
        #region Overrides of RequestHandler

        /// <summary>
        /// Returns false to have CEF cancel the request immediately, or true after the callback has
        /// been used to continue or cancel it. Which of these happens depends only on configuration
        /// options, never on the certificate itself. Any exception inside the main try also ends in
        /// false.
        /// </summary>
        protected override bool OnCertificateError(IWebBrowser chromiumWebBrowser, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback)
        {
            // The tracer is disposed when the method leaves, after the finally block has run, so
            // it spans the whole call including the exit hooks.
            using (Tracer.GetTracer(Logger))
            {
                // Keyed by parameter name, each value holds a label (null for the two browser
                // objects), the declared type and the value to render. It stays empty unless
                // detail logging or audit logging is active.
                var parameterLogger = new Dictionary<string, Tuple<string, Type, object>>();
                // Receives one rendered string per parameterLogger entry. Every later log and
                // audit entry joins these strings with blank lines, so they travel with each
                // message written during this call.
                var outputLogger = new List<string>();

                // A fresh cache is created per call and only when both audit flags are true. Every
                // later audit write checks it for null, so with audit logging off no audit entries
                // are produced at all.
                AuditEntryCache auditEntryCache = null;
                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache == null)
                {
                    auditEntryCache = new AuditEntryCache();

                    // Flow entry that pairs with the Exit entry written in the finally block.
                    auditEntryCache.LogAuditEntry(new DAuditEntry(
                        level: "Flow",
                        status: "-",
                        originType: HandlerName,
                        methodName: "OnCertificateError",
                        type: HandlerName,
                        text: "Entrance"
                    ));

                    // Static descriptive text about the handler, logged once per call as an
                    // Insight entry; nothing in it depends on the arguments.
                    auditEntryCache.LogAuditEntry(new DAuditEntry(
                        level: "Insight",
                        status: "-",
                        originType: HandlerName,
                        methodName: "OnCertificateError",
                        type: HandlerName,
                        text: string.Format(
                                                "Code Insight\n\n" +
                                                "Method Name:\n{0}\n\n" +
                                                "Method Signature:\n{1}\n\n" +
                                                "Method Identifier:\n{2}\n\n" +
                                                "Method information:\n{3}\n\n{4}\n\n" +
                                                "Return Value:\n{5}",
                            new object[]
                            {
                                "OnCertificateError",
                                "bool OnCertificateError(IWebBrowser chromiumWebBrowser, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback)",
                                "BrowserWindow-CustomRequestHandler-OnCertificateError",
                                "Called to handle requests for URLs with an invalid SSL certificate.",
                                "Return true and call IRequestCallback.Continue either in this method or at a later time to continue or cancel the request. If CefSettings.IgnoreCertificateErrors is set all invalid certificates will be accepted without calling this method.",
                                "Return false to cancel the request immediately. Return true and use <see cref='IRequestCallback'/> to execute in an async fashion."
                            })
                    ));
                }

                // start configured delay
                HelperMethods.ConfiguredDelay("BrowserWindow-CustomRequestHandler-OnCertificateError", "SleepAtEntrance");
                // check if we should throw an exception (for test purposes)
                HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-OnCertificateError", "ThrowExceptionAtEntrance");

                // logging of breach, uncertain or allow/deny
                int certificateErrorPermissionStatus = 0;       // 0=nothing/default, 1=allow, 2=deny, 3=denied with uncertain actions, 4=denied with certain actions, 5=breached/allowed
                // The {0} placeholder is filled in the finally block with the outcome phrase, for
                // example "allowed." gives "Certificate Error allowed.".
                var certificateErrorPermissionLogMessage = "Certificate Error {0}.";

                // description for permission
                string certificateErrorPermissionDescriptionLogMessage = null;

                // return value
                bool returnValue = false;

                // The try starts only here, so anything thrown earlier, including the entrance
                // test exception, leaves the method without running this catch or the finally
                // block.
                try
                {
                    // check if we should throw an exception (for test purposes)
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-OnCertificateError", "ThrowExceptionInExecution");

                    // Parameters are collected when verbose logging is on together with
                    // DetailLogging, or whenever the audit cache exists. For example, with Verbose
                    // enabled but DetailLogging set to "False" and audit off, nothing is collected
                    // and outputLogger stays empty.
                    if (Logger.IsVerboseEnabled || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                    {
                        // The option value is compared to "True" ignoring case, so "true" or
                        // "TRUE" match but "1" or "yes" do not.
                        if ((Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                               || (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null))
                        {
                            // parameters
                            parameterLogger.Add("chromiumWebBrowser", new Tuple<string, Type, object>(null, typeof(IWebBrowser), chromiumWebBrowser));
                            // The certificate status is read from sslInfo here without a null
                            // check, so a null sslInfo throws at this point and ends in the outer
                            // catch, returning false.
                            parameterLogger.Add("browser", new Tuple<string, Type, object>(null, typeof(IBrowser), browser));
                            parameterLogger.Add("parameters", new Tuple<string, Type, object>("Parameters", typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>),
                                new Tuple<Dictionary<string, object>, Dictionary<string, object>>(
                                    new Dictionary<string, object>()
                                    {
                                        { "ErrorCode", errorCode.ToString() },
                                        { "RequestUrl", requestUrl },
                                        { "Certificate.Status", sslInfo.CertStatus.ToString() }
                                    }, new Dictionary<string, object>())));

                            // Each certificate field falls back to the literal "NULL" when sslInfo
                            // has no X509 certificate, so the entry is always present with nine
                            // keys. The public key gets its own extra null check.
                            parameterLogger.Add("certificateInfo", new Tuple<string, Type, object>("CertificateInfo", typeof(Tuple<Dictionary<string, object>, Dictionary<string, object>>),
                                new Tuple<Dictionary<string, object>, Dictionary<string, object>>(
                                    new Dictionary<string, object>()
                                    {
                                        { "Certificate.FriendlyName", sslInfo.X509Certificate != null ? sslInfo.X509Certificate.FriendlyName : "NULL" },
                                        { "Certificate.SerialNumber", sslInfo.X509Certificate != null ? sslInfo.X509Certificate.SerialNumber : "NULL" },
                                        { "Certificate.Thumbprint", sslInfo.X509Certificate != null ? sslInfo.X509Certificate.Thumbprint : "NULL" },
                                        { "Certificate.PublicKey", sslInfo.X509Certificate != null && sslInfo.X509Certificate.PublicKey != null ? sslInfo.X509Certificate.PublicKey.ToString() : "NULL" },
                                        { "Certificate.Issuer", sslInfo.X509Certificate != null ? sslInfo.X509Certificate.Issuer : "NULL" },
                                        { "Certificate.Subject", sslInfo.X509Certificate != null ? sslInfo.X509Certificate.Subject : "NULL" },
                                        { "Certificate.EffectiveDate", sslInfo.X509Certificate != null ? sslInfo.X509Certificate.GetEffectiveDateString() : "NULL" },
                                        { "Certificate.ExpirationDate", sslInfo.X509Certificate != null ? sslInfo.X509Certificate.GetExpirationDateString() : "NULL" },
                                        { "Certificate.Format", sslInfo.X509Certificate != null ? sslInfo.X509Certificate.GetFormat() : "NULL" }
                                    }, new Dictionary<string, object>())));
                        }
                    }

                    // log all parameters
                    try
                    {
                        // Any exception while rendering leaves the loop and is swallowed: strings
                        // already added stay in outputLogger and the remaining entries are
                        // dropped, but the certificate decision below still runs.
                        foreach (var tuple in parameterLogger.Keys)
                        {
                            if (parameterLogger[tuple] != null && parameterLogger[tuple].Item2 != null && parameterLogger[tuple].Item2 != null)
                            {
                                // Each entry is rendered with detailLoggingEnabled forced to true,
                                // because reaching here already means detail output was requested.
                                outputLogger.Add(HelperMethods.GenerateLogStringGeneric("BrowserWindow-CustomRequestHandler-OnCertificateError", parameterLogger[tuple], null, detailLoggingEnabled: true));
                            }
                        }
                    }
                    catch
                    {
                        // ignore
                    }
                    // The verbose log gets the parameter strings only when Verbose and
                    // DetailLogging are both on. Audit-only runs still record them below.
                    if (Logger.IsVerboseEnabled && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging") &&
                        Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var s in outputLogger)
                        {
                            Logger.Verbose(s);
                        }
                    }
                    // Each rendered parameter becomes its own Debug audit entry, in addition to
                    // being attached as message1 to the later entries.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        foreach (var s in outputLogger)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry(
                                level: "Debug",
                                status: "-",
                                originType: HandlerName,
                                methodName: "OnCertificateError",
                                type: HandlerName,
                                text: s
                            ));
                        }
                    }

                    // actual execution of method
                    returnValue = false;
                    // When UseDefaultImplementation is "True" (any case), all the ExecuteCallback
                    // options below are ignored and the decision is left to the base
                    // RequestHandler.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRequestHandler-OnCertificateError-UseDefaultImplementation") &&
                        Config.WindowsClientConfigOptions["BrowserWindow-CustomRequestHandler-OnCertificateError-UseDefaultImplementation"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Logged before the base call so the chosen path is recorded even if the
                        // base call fails.
                        var returnValueDebugDefault = "Configured to use default implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(returnValueDebugDefault); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry(
                                level: "Debug",
                                status: "-",
                                originType: HandlerName,
                                methodName: "OnCertificateError",
                                type: HandlerName,
                                text: returnValueDebugDefault,
                                message1: string.Join("\n\n", outputLogger)
                            ));
                        }

                        // An exception from the base handler is logged at Warn and turned into
                        // false, so the request is cancelled rather than the exception reaching
                        // the outer catch.
                        try
                        {
                            returnValue = base.OnCertificateError(chromiumWebBrowser, browser, errorCode, requestUrl, sslInfo, callback);
                        }
                        catch (Exception e)
                        {
                            var exceptionText = string.Format("An Exception ocurred while executing default implementation! Details: {0}", e);
                            if (Logger.IsWarnEnabled) { Logger.Warn(exceptionText); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry(
                                    level: "Warn",
                                    status: "-",
                                    originType: HandlerName,
                                    methodName: "OnCertificateError",
                                    type: HandlerName,
                                    text: exceptionText,
                                    message1: string.Join("\n\n", outputLogger)
                                ));
                            }
                            // Forcing false here makes CEF cancel the request immediately.
                            returnValue = false;
                        }

                        // Records the result of the default path, whether it came from the base
                        // call or from the exception fallback.
                        var returnValueDebugDefaultFinished = string.Format("Finished execution of default implementation. ReturnValue: {0}", returnValue);
                        if (Logger.IsDebugEnabled) { Logger.Debug(returnValueDebugDefaultFinished); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry(
                                level: "Debug",
                                status: "-",
                                originType: HandlerName,
                                methodName: "OnCertificateError",
                                type: HandlerName,
                                text: returnValueDebugDefaultFinished,
                                message1: string.Join("\n\n", outputLogger)
                            ));
                        }
                    }
                    else
                    {
                        // The custom path is taken whenever UseDefaultImplementation is missing,
                        // null or anything but "True".
                        var returnValueDebugCustom = "Configured to use custom implementation.";
                        if (Logger.IsDebugEnabled) { Logger.Debug(returnValueDebugCustom); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry(
                                level: "Debug",
                                status: "-",
                                originType: HandlerName,
                                methodName: "OnCertificateError",
                                type: HandlerName,
                                text: returnValueDebugCustom,
                                message1: string.Join("\n\n", outputLogger)
                            ));
                        }

                        // Exceptions from the callback calls below are caught here and turn the
                        // result into false, even though returnValue was already set to true
                        // before the call.
                        try
                        {
                            // false is the starting point; only the two callback branches below
                            // change it to true.
                            returnValue = false;

                            // actual execution
                            if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRequestHandler-OnCertificateError-ExecuteCallbackContinue") &&
                                Config.WindowsClientConfigOptions["BrowserWindow-CustomRequestHandler-OnCertificateError-ExecuteCallbackContinue"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            {
                                // Set before the callback runs. True tells CEF the callback has
                                // been or will be executed, so it must be paired with a Continue
                                // or Cancel call on every path inside this branch.
                                returnValue = true;
                                // Only a Response of "Allow" (any case) accepts the certificate. A
                                // missing, empty or different value such as "Deny" or "Yes" falls
                                // to the deny branch. For example, ExecuteCallbackContinue "true"
                                // with Response "allow" calls Continue(true); with no Response it
                                // calls Continue(false).
                                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRequestHandler-OnCertificateError-ExecuteCallbackContinue-Response") &&
                                    Config.WindowsClientConfigOptions["BrowserWindow-CustomRequestHandler-OnCertificateError-ExecuteCallbackContinue-Response"].Equals("Allow", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // These Verbose calls are not guarded by IsVerboseEnabled like
                                    // the other log calls; the logger decides whether they are
                                    // written.
                                    Logger.Verbose("Executing Callback.Continue(Allow) ...");
                                    callback.Continue(true);
                                    Logger.Verbose("Done");

                                    var returnValueInfoContinueAllow = "Called Callback.Continue(Allow) and now setting returnValue to 'true' to inform that we allowed the invalid certificate and that we handled the event.";
                                    if (Logger.IsInfoEnabled) { Logger.Info(returnValueInfoContinueAllow); }
                                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                    {
                                        auditEntryCache.LogAuditEntry(new DAuditEntry(
                                            level: "Info",
                                            status: "-",
                                            originType: HandlerName,
                                            methodName: "OnCertificateError",
                                            type: HandlerName,
                                            text: returnValueInfoContinueAllow,
                                            message1: string.Join("\n\n", outputLogger)
                                        ));
                                    }
                                }
                                else
                                {
                                    Logger.Verbose("Executing Callback.Continue(Deny) ...");
                                    // Continue(false) refuses the certificate through the callback
                                    // while still returning true, unlike the final else below,
                                    // which refuses it by returning false.
                                    callback.Continue(false);
                                    Logger.Verbose("Done");

                                    // Same Info and audit pattern as the allow branch, differing
                                    // only in the message text.
                                    var returnValueInfoContinueDeny = "Called Callback.Continue(Deny) and now setting returnValue to 'true' to inform that we denied the invalid certificate and that we handled the event.";
                                    if (Logger.IsInfoEnabled) { Logger.Info(returnValueInfoContinueDeny); }
                                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                    {
                                        auditEntryCache.LogAuditEntry(new DAuditEntry(
                                            level: "Info",
                                            status: "-",
                                            originType: HandlerName,
                                            methodName: "OnCertificateError",
                                            type: HandlerName,
                                            text: returnValueInfoContinueDeny,
                                            message1: string.Join("\n\n", outputLogger)
                                        ));
                                    }
                                }
                            }
                            else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRequestHandler-OnCertificateError-ExecuteCallbackCancel") &&
                                Config.WindowsClientConfigOptions["BrowserWindow-CustomRequestHandler-OnCertificateError-ExecuteCallbackCancel"].Equals("True", StringComparison.OrdinalIgnoreCase))
                            {
                                // ExecuteCallbackCancel is checked only when
                                // ExecuteCallbackContinue is not "True", so with both set to
                                // "True" the Continue branch wins and Cancel is never called.
                                returnValue = true;
                                Logger.Verbose("Executing Callback.Cancel() ...");
                                // Cancel through the callback plus a true return is the
                                // asynchronous way of rejecting the request, as opposed to
                                // returning false.
                                callback.Cancel();
                                Logger.Verbose("Done");

                                var returnValueInfoCancel = "Called Callback.Cancel() and now setting returnValue to 'true' to inform that we denied the invalid certificate and that we handled the event.";
                                if (Logger.IsInfoEnabled) { Logger.Info(returnValueInfoCancel); }
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                {
                                    auditEntryCache.LogAuditEntry(new DAuditEntry(
                                        level: "Info",
                                        status: "-",
                                        originType: HandlerName,
                                        methodName: "OnCertificateError",
                                        type: HandlerName,
                                        text: returnValueInfoCancel,
                                        message1: string.Join("\n\n", outputLogger)
                                    ));
                                }
                            }
                            else
                            {
                                // Reached when neither callback option is "True", including when
                                // none of the options exist, so unconfigured installs cancel the
                                // request immediately.
                                returnValue = false;

                                var returnValueInfoImmediateCancel = "Setting returnValue to 'false' to immediately cancel the request.";
                                if (Logger.IsInfoEnabled) { Logger.Info(returnValueInfoImmediateCancel); }
                                if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                                {
                                    auditEntryCache.LogAuditEntry(new DAuditEntry(
                                        level: "Info",
                                        status: "-",
                                        originType: HandlerName,
                                        methodName: "OnCertificateError",
                                        type: HandlerName,
                                        text: returnValueInfoImmediateCancel,
                                        message1: string.Join("\n\n", outputLogger)
                                    ));
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Same handling as the default path: Warn in the log and audit, then
                            // false so CEF cancels the request.
                            var exceptionText = string.Format("An Exception ocurred while executing custom implementation! Details: {0}", e);
                            if (Logger.IsWarnEnabled) { Logger.Warn(exceptionText); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry(
                                    level: "Warn",
                                    status: "-",
                                    originType: HandlerName,
                                    methodName: "OnCertificateError",
                                    type: HandlerName,
                                    text: exceptionText,
                                    message1: string.Join("\n\n", outputLogger)
                                ));
                            }
                            returnValue = false;
                        }

                        // Records the final result of the custom path after any fallback from the
                        // catch.
                        var returnValueDebugCustomFinished = string.Format("Finished execution of custom implementation. ReturnValue: {0}", returnValue);
                        if (Logger.IsDebugEnabled) { Logger.Debug(returnValueDebugCustomFinished); }
                        if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                        {
                            auditEntryCache.LogAuditEntry(new DAuditEntry(
                                level: "Debug",
                                status: "-",
                                originType: HandlerName,
                                methodName: "OnCertificateError",
                                type: HandlerName,
                                text: returnValueDebugCustomFinished,
                                message1: string.Join("\n\n", outputLogger)
                            ));
                        }
                    }
                    // finish up log
                    if (returnValue)
                    {
                        // Both branches log and return the same value; the true/false split
                        // changes nothing in the result.
                        if (Logger.IsDebugEnabled) { Logger.Debug("ReturnValue: " + returnValue); }
                        return returnValue;
                    }
                    if (Logger.IsDebugEnabled) { Logger.Debug("ReturnValue: " + returnValue); }
                    return returnValue;
                }
                catch (Exception e)
                {
                    // Reached by the ThrowExceptionInExecution test hook, by a null sslInfo while
                    // collecting parameters, and by any failure in logging outside the inner try
                    // blocks.
                    var exceptionText = "An Exception occurred! Details: " + e.ToString();
                    // The exception object goes to the logger separately, while the audit entry
                    // gets the full text built above.
                    if (Logger.IsWarnEnabled) { Logger.Warn("An Exception occurred!", e); }
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry(
                            level: "Warn",
                            status: "-",
                            originType: HandlerName,
                            methodName: "OnCertificateError",
                            type: HandlerName,
                            text: exceptionText,
                            message1: string.Join("\n\n", outputLogger)
                        ));
                    }
                    // Returning false here makes CEF cancel the request. The finally block still
                    // runs before the value reaches the caller.
                    return false;
                }
                finally
                {
                    // logging
                    if (certificateErrorPermissionStatus > 0)
                    {
                        // Starts empty, so the IsNullOrEmpty checks below skip it when nothing was
                        // rendered.
                        var outputData = "";
                        try
                        {
                            // Each entry is prefixed with a blank line, so entries "a" and "b"
                            // give "\n\na\n\nb", which can be appended directly after the message
                            // without another separator.
                            foreach (var s in outputLogger) { outputData = outputData + "\n\n" + s; }
                        }
                        catch { }

                        // permission/breach
                        if (certificateErrorPermissionStatus == 1)
                        {
                            // Builds the message from the template, then the description, then the
                            // parameter strings. For example, description "X" and outputData
                            // "\n\na" give "Certificate Error allowed.\n\nX\n\na".
                            var certificateErrorPermissionLog = string.Format(certificateErrorPermissionLogMessage, "allowed.");
                            if (!string.IsNullOrEmpty(certificateErrorPermissionDescriptionLogMessage)) { certificateErrorPermissionLog = certificateErrorPermissionLog + "\n\n" + certificateErrorPermissionDescriptionLogMessage; }
                            if (!string.IsNullOrEmpty(outputData)) { certificateErrorPermissionLog = certificateErrorPermissionLog + outputData; }
                            if (Logger.IsInfoEnabled) { Logger.Info(certificateErrorPermissionLog); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                // For permission entries the status carries the outcome,
                                // such as "Allow", instead of "-".
                                auditEntryCache.LogAuditEntry(new DAuditEntry(
                                    level: "Permission",
                                    status: "Allow",
                                    originType: HandlerName,
                                    methodName: "OnCertificateError",
                                    type: HandlerName,
                                    text: certificateErrorPermissionLog,
                                    message1: string.Join("\n\n", outputLogger)
                                ));
                            }
                        }
                        else if (certificateErrorPermissionStatus == 2)
                        {
                            // Same composition as the allowed case, with "denied." as the outcome
                            // phrase and "Deny" as the audit status.
                            var certificateErrorPermissionLog = string.Format(certificateErrorPermissionLogMessage, "denied.");
                            if (!string.IsNullOrEmpty(certificateErrorPermissionDescriptionLogMessage)) { certificateErrorPermissionLog = certificateErrorPermissionLog + "\n\n" + certificateErrorPermissionDescriptionLogMessage; }
                            if (!string.IsNullOrEmpty(outputData)) { certificateErrorPermissionLog = certificateErrorPermissionLog + outputData; }
                            if (Logger.IsInfoEnabled) { Logger.Info(certificateErrorPermissionLog); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry(
                                    level: "Permission",
                                    status: "Deny",
                                    originType: HandlerName,
                                    methodName: "OnCertificateError",
                                    type: HandlerName,
                                    text: certificateErrorPermissionLog,
                                    message1: string.Join("\n\n", outputLogger)
                                ));
                            }
                        }
                        else if (certificateErrorPermissionStatus == 3)
                        {
                            // This message takes no description, only the outcome phrase followed
                            // by the parameter strings.
                            var certificateErrorPermissionLog = string.Format(certificateErrorPermissionLogMessage, "denied, but experienced failure during execution of actions.") + outputData;
                            if (Logger.IsInfoEnabled) { Logger.Info(certificateErrorPermissionLog); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry(
                                    level: "Permission",
                                    status: "Uncertain",
                                    originType: HandlerName,
                                    methodName: "OnCertificateError",
                                    type: HandlerName,
                                    text: certificateErrorPermissionLog,
                                    message1: string.Join("\n\n", outputLogger)
                                ));
                            }
                        }
                        else if (certificateErrorPermissionStatus == 4)
                        {
                            var certificateErrorPermissionLog = string.Format(certificateErrorPermissionLogMessage, "denied, but experienced failure during execution of actions.") + outputData;
                            if (Logger.IsInfoEnabled) { Logger.Info(certificateErrorPermissionLog); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry(
                                    level: "Permission",
                                    status: "Uncertain",
                                    originType: HandlerName,
                                    methodName: "OnCertificateError",
                                    type: HandlerName,
                                    text: certificateErrorPermissionLog,
                                    message1: string.Join("\n\n", outputLogger)
                                ));
                            }
                        }
                        else if (certificateErrorPermissionStatus == 5)
                        {
                            // Logged at Info like the other outcomes; only the audit status
                            // "Breach" tells it apart in the audit system.
                            var certificateErrorPermissionLog = string.Format(certificateErrorPermissionLogMessage, "breached. The identified sitituation should have been avoided by other protective blockings. ") + outputData;
                            if (Logger.IsInfoEnabled) { Logger.Info(certificateErrorPermissionLog); }
                            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                            {
                                auditEntryCache.LogAuditEntry(new DAuditEntry(
                                    level: "Permission",
                                    status: "Breach",
                                    originType: HandlerName,
                                    methodName: "OnCertificateError",
                                    type: HandlerName,
                                    text: certificateErrorPermissionLog,
                                    message1: string.Join("\n\n", outputLogger)
                                ));
                            }
                        }
                    }


                    // Runs on every path out of the try, including the returns from the catch
                    // blocks, so each call that reached the try writes an Exit entry and flushes
                    // the cache.
                    if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && auditEntryCache != null)
                    {
                        auditEntryCache.LogAuditEntry(new DAuditEntry(
                            level: "Flow",
                            status: "-",
                            originType: HandlerName,
                            methodName: "OnCertificateError",
                            type: HandlerName,
                            text: "Exit"
                        ));
                        // The flush happens only here, after the Exit entry has been logged, so
                        // the cache is flushed on normal and failed runs alike.
                        auditEntryCache.Flush();
                    }

                    // check if we should throw an exception (for test purposes)
                    HelperMethods.ConfiguredThrowException("BrowserWindow-CustomRequestHandler-OnCertificateError", "ThrowExceptionAtExit");
                    // start configured delay
                    HelperMethods.ConfiguredDelay("BrowserWindow-CustomRequestHandler-OnCertificateError", "SleepAtExit");
                }
            }
        }
        #endregion
    }
}
