/*
 * Packages the context of one CefSharp browser callback into an engine instance. The context
 * covers the calling handler and method names, an identifier, the phase, the scope, an audit entry
 * cache and any browser, frame, request, response, property or header objects that were passed.
 * The constructor copies these into private fields inside a tracing scope. Failures during
 * construction are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using CefSharp;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using log4net;
using System.Windows.Forms;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.BrowseRestriction
{
    internal partial class BrowseRestrictionEngine
    {
        private HelperMethods HelperMethods = new HelperMethods();
        /// <summary>
        /// Set from a ref parameter, but read only once, so this field does not follow a later
        /// reassignment of the caller's variable.
        /// </summary>
        AuditEntryCache AuditEntryCache;
        private string CallingHandlerName;
        private string CallingMethodName;
        private string CallingMethodIdentifier;
        private string Phase;
        private string Scope;
        private IWebBrowser ChromiumWebBrowser;
        private IBrowser Browser;
        private IFrame SourceFrame;
        private IFrame TargetFrame;
        private IRequest Request;
        private IResponse Response;
        /// <summary>
        /// Properties and Headers stay null when the caller omits them; they are never replaced
        /// with empty dictionaries.
        /// </summary>
        private Dictionary<string, object> Properties;
        private Dictionary<string, object> Headers;
        internal string DetailLoggingText;

        #region Constructors

        internal BrowseRestrictionEngine(
                    string handlerName,
                    string methodName,
                    string methodIdentifier,
                    string phase,
                    string scope,
                    ref AuditEntryCache auditEntryCache,
                    IWebBrowser chromiumWebBrowser = null,
                    IBrowser browser = null,
                    IFrame sourceFrame = null,
                    IFrame targetFrame = null,
                    IRequest request = null,
                    IResponse response = null,
                    Dictionary<string, object> properties = null,
                    Dictionary<string, object> headers = null)
        {
            // The tracer wraps the whole constructor, and tracer.Success is reached only when
            // every assignment finishes without throwing.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    this.CallingHandlerName = handlerName;
                    this.CallingMethodName = methodName;
                    this.CallingMethodIdentifier = methodIdentifier;
                    this.Phase = phase;
                    // When no phase argument is given, the stored phase depends on whether a
                    // response is passed: "Response" when one is given, otherwise "Request".
                    this.Phase = phase ?? (response != null ? "Response" : "Request");
                    this.Scope = scope;
                    AuditEntryCache = auditEntryCache;

                    // Each optional CefSharp object is stored only when supplied. An omitted one
                    // leaves its field null, so later code must handle a missing browser, frame,
                    // request or response.
                    if (chromiumWebBrowser != null)
                    {
                        this.ChromiumWebBrowser = chromiumWebBrowser;
                    }
                    if (browser != null)
                    {
                        this.Browser = browser;
                    }
                    if (sourceFrame != null)
                    {
                        this.SourceFrame = sourceFrame;
                    }
                    if (targetFrame != null)
                    {
                        this.TargetFrame = targetFrame;
                    }
                    if (request != null)
                    {
                        this.Request = request;
                    }
                    if (response != null)
                    {
                        this.Response = response;
                    }
                    if (properties != null)
                    {
                        this.Properties = properties;
                    }
                    if (headers != null)
                    {
                        this.Headers = headers;
                    }
                    tracer.Success();
                }
                catch (Exception ex)
                {
                    // The exception is swallowed, so construction never fails. Fields assigned
                    // before the fault keep their values, and the rest stay at their defaults.
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }

        #endregion Constructors
    }
}
