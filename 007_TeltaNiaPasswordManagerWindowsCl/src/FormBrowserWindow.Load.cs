/*
 * Handles the form's Load event by setting up the embedded Chromium browser. It initializes
 * Chromium through BrowserSettings, then creates a hidden ChromiumWebBrowser, adds it to the form
 * and subscribes to its key and loading events. Next it installs up to sixteen custom CefSharp
 * handlers, each switched off only by a config flag of "False", and wires six of this form's
 * methods into each one as callbacks. It then applies JavaScript binding settings from config,
 * registers a binding object that holds this form, shows the browser and, if configured, navigates
 * to an embedded start page. FormStatus goes from "Loading" to "Loaded" only when every step
 * succeeds; any exception is logged, marks the dialog result Abort and is rethrown.
 */
using System;
using System.Windows.Forms;

// Further Usings
using log4net;
using CefSharp;
using CefSharp.WinForms;

// Project Usings
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.BrowserCommon;
using TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserMain
{
    internal partial class FormBrowserWindow : Form
    {
        /// <summary>
        /// Runs once when the form loads. Every browser property, handler and event is set up here
        /// before any navigation is started, so the first page load already has the handlers and
        /// events attached. A failure at any step leaves FormStatus at "Loading".
        /// </summary>
        private void FormBrowserWindow_Load(object sender, EventArgs e)
        {
            // The tracer is disposed when the using block ends, on both the success and the
            // exception path; only the success path calls tracer.Success() before that happens.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // Stays "Loading" if anything below throws, because "Loaded" is only set as
                    // the last step of the try block.
                    FormStatus = "Loading";

                    // Called before the ChromiumWebBrowser is constructed, so Chromium setup comes
                    // ahead of any browser instance in this form.
                    BrowserSettings.InitializeChromium();

                    // Fetch ChromiumWebBrowser Object
                    WebBrowser = new global::CefSharp.WinForms.ChromiumWebBrowser();

                    // WebBrowser
                    WebBrowser.Name = "WebBrowser";
                    // The control stays hidden while handlers and binding settings are applied,
                    // and is made visible further down, just before the optional start page
                    // navigation.
                    WebBrowser.Visible = false;
                    // Anchoring to all four sides makes the control stretch with the form. Dock is
                    // set to None on the next line, so the anchors, not docking, decide how it
                    // follows later resizes.
                    WebBrowser.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right)));
                    // With no docking, the control's initial size and position come from the
                    // explicit Resize call below, not from the form's layout.
                    WebBrowser.Dock = System.Windows.Forms.DockStyle.None;
                    // This CefSharp option asks the browser to take activation, and with it focus,
                    // as soon as its underlying browser is created.
                    WebBrowser.ActivateBrowserOnCreation = true;
                    WebBrowser.TabIndex = 0;
                    // The control is created before it is added to the form's Controls collection
                    // on the next line.
                    WebBrowser.CreateControl();
                    // From here on the browser is a child of this form, so it is laid out, shown
                    // and disposed together with the form.
                    this.Controls.Add(WebBrowser);
                    // The form's own Resize handler is invoked directly, with null as the
                    // EventArgs. Any change to that handler must keep accepting a null argument,
                    // or loading fails here.
                    FormBrowserWindow_Resize(sender, null);

                    // Handle events posted by Chromium Browser
                    WebBrowser.KeyDown += WebBrowser_KeyDown;
                    // Key events are attached to the control itself. The optional keyboard handler
                    // installed below can also receive key input from Chromium.
                    WebBrowser.PreviewKeyDown += WebBrowser_PreviewKeyDown;
                    // LoadError and LoadingStateChanged are subscribed before the start page
                    // navigation at the end, so the first load is reported through these handlers
                    // as well.
                    WebBrowser.LoadError += new EventHandler<LoadErrorEventArgs>(WebBrowser_LoadError);
                    WebBrowser.LoadingStateChanged += new EventHandler<LoadingStateChangedEventArgs>(WebBrowser_LoadingStateChanged);
                    // Raised once the underlying Chromium browser has been created. That can
                    // happen after this method has already returned.
                    WebBrowser.IsBrowserInitializedChanged += WebBrowser_IsBrowserInitializedChanged;

                    // Browser Context Setup
                    if (!Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomAudioHandler-FeatureEnabled") ||
                        !Config.WindowsClientConfigOptions["BrowserWindow-CustomAudioHandler-FeatureEnabled"].Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        // The audio handler, like every handler below, is installed unless its
                        // flag is present, non-null and equals "False" in any case. A missing
                        // flag, "FALSE" and "false" give: installed, skipped, skipped. "No", "0"
                        // and "Off" still install it, because only the exact word False turns a
                        // feature off.
                        WebBrowser.AudioHandler = new CustomAudioHandler();
                        ((CustomAudioHandler)WebBrowser.AudioHandler).SetTitleTextCallback += SetTitleText;
                        ((CustomAudioHandler)WebBrowser.AudioHandler).SetStatusStripStatusTextCallback += SetStatusStripStatusText;
                        ((CustomAudioHandler)WebBrowser.AudioHandler).SetProgressBarCallback += SetProgressBar;
                        ((CustomAudioHandler)WebBrowser.AudioHandler).DisplayMessageBoxCallback += DisplayMessageBox;
                        ((CustomAudioHandler)WebBrowser.AudioHandler).CloseBrowserCallback += CloseBrowser;
                        ((CustomAudioHandler)WebBrowser.AudioHandler).LogToAuditSystemCallback += LogToAuditSystem;
                    }
                    // Same default-on rule as above. If the first check finds no usable value, the
                    // short-circuit OR installs the handler without ever reading the dictionary
                    // entry on the second line.
                    if (!Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomDialogHandler-FeatureEnabled") ||
                        !Config.WindowsClientConfigOptions["BrowserWindow-CustomDialogHandler-FeatureEnabled"].Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        // The handler property is typed as a CefSharp interface, so each line
                        // casts back to the concrete class to reach its callback events. That cast
                        // only works because the object was just created with that class.
                        WebBrowser.DialogHandler = new CustomDialogHandler();
                        ((CustomDialogHandler)WebBrowser.DialogHandler).SetTitleTextCallback += SetTitleText;
                        ((CustomDialogHandler)WebBrowser.DialogHandler).SetStatusStripStatusTextCallback += SetStatusStripStatusText;
                        ((CustomDialogHandler)WebBrowser.DialogHandler).SetProgressBarCallback += SetProgressBar;
                        ((CustomDialogHandler)WebBrowser.DialogHandler).DisplayMessageBoxCallback += DisplayMessageBox;
                        ((CustomDialogHandler)WebBrowser.DialogHandler).CloseBrowserCallback += CloseBrowser;
                        ((CustomDialogHandler)WebBrowser.DialogHandler).LogToAuditSystemCallback += LogToAuditSystem;
                    }
                    // A skipped handler means the property is never assigned here, so the
                    // control's own default for that property applies.
                    if (!Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomDisplayHandler-FeatureEnabled") ||
                        !Config.WindowsClientConfigOptions["BrowserWindow-CustomDisplayHandler-FeatureEnabled"].Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        WebBrowser.DisplayHandler = new CustomDisplayHandler();
                        ((CustomDisplayHandler)WebBrowser.DisplayHandler).SetTitleTextCallback += SetTitleText;
                        ((CustomDisplayHandler)WebBrowser.DisplayHandler).SetStatusStripStatusTextCallback += SetStatusStripStatusText;
                        ((CustomDisplayHandler)WebBrowser.DisplayHandler).SetProgressBarCallback += SetProgressBar;
                        ((CustomDisplayHandler)WebBrowser.DisplayHandler).DisplayMessageBoxCallback += DisplayMessageBox;
                        ((CustomDisplayHandler)WebBrowser.DisplayHandler).CloseBrowserCallback += CloseBrowser;
                        ((CustomDisplayHandler)WebBrowser.DisplayHandler).LogToAuditSystemCallback += LogToAuditSystem;
                    }
                    // The six callbacks attached to every handler are the same form methods: title
                    // text, status strip text, progress bar, message box, browser close and audit
                    // logging. Each handler thus reaches the UI only through these methods.
                    if (!Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomDownloadHandler-FeatureEnabled") ||
                        !Config.WindowsClientConfigOptions["BrowserWindow-CustomDownloadHandler-FeatureEnabled"].Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        WebBrowser.DownloadHandler = new CustomDownloadHandler();
                        ((CustomDownloadHandler)WebBrowser.DownloadHandler).SetTitleTextCallback += SetTitleText;
                        ((CustomDownloadHandler)WebBrowser.DownloadHandler).SetStatusStripStatusTextCallback += SetStatusStripStatusText;
                        ((CustomDownloadHandler)WebBrowser.DownloadHandler).SetProgressBarCallback += SetProgressBar;
                        ((CustomDownloadHandler)WebBrowser.DownloadHandler).DisplayMessageBoxCallback += DisplayMessageBox;
                        ((CustomDownloadHandler)WebBrowser.DownloadHandler).CloseBrowserCallback += CloseBrowser;
                        ((CustomDownloadHandler)WebBrowser.DownloadHandler).LogToAuditSystemCallback += LogToAuditSystem;
                    }
                    // Each block uses += on events of a freshly created object, so each callback
                    // is attached exactly once per handler instance on this load.
                    if (!Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomDragHandler-FeatureEnabled") ||
                        !Config.WindowsClientConfigOptions["BrowserWindow-CustomDragHandler-FeatureEnabled"].Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        WebBrowser.DragHandler = new CustomDragHandler();
                        ((CustomDragHandler)WebBrowser.DragHandler).SetTitleTextCallback += SetTitleText;
                        ((CustomDragHandler)WebBrowser.DragHandler).SetStatusStripStatusTextCallback += SetStatusStripStatusText;
                        ((CustomDragHandler)WebBrowser.DragHandler).SetProgressBarCallback += SetProgressBar;
                        ((CustomDragHandler)WebBrowser.DragHandler).DisplayMessageBoxCallback += DisplayMessageBox;
                        ((CustomDragHandler)WebBrowser.DragHandler).CloseBrowserCallback += CloseBrowser;
                        ((CustomDragHandler)WebBrowser.DragHandler).LogToAuditSystemCallback += LogToAuditSystem;
                    }
                    // The config key is built from the literal "BrowserWindow-Custom" plus the
                    // handler name plus "-FeatureEnabled". The blocks are otherwise identical.
                    if (!Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomFindHandler-FeatureEnabled") ||
                        !Config.WindowsClientConfigOptions["BrowserWindow-CustomFindHandler-FeatureEnabled"].Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        WebBrowser.FindHandler = new CustomFindHandler();
                        ((CustomFindHandler)WebBrowser.FindHandler).SetTitleTextCallback += SetTitleText;
                        ((CustomFindHandler)WebBrowser.FindHandler).SetStatusStripStatusTextCallback += SetStatusStripStatusText;
                        ((CustomFindHandler)WebBrowser.FindHandler).SetProgressBarCallback += SetProgressBar;
                        ((CustomFindHandler)WebBrowser.FindHandler).DisplayMessageBoxCallback += DisplayMessageBox;
                        ((CustomFindHandler)WebBrowser.FindHandler).CloseBrowserCallback += CloseBrowser;
                        ((CustomFindHandler)WebBrowser.FindHandler).LogToAuditSystemCallback += LogToAuditSystem;
                    }
                    // Same pattern for the focus handler. Setting the flag to False leaves focus
                    // behavior to whatever the control does without a custom handler.
                    if (!Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomFocusHandler-FeatureEnabled") ||
                        !Config.WindowsClientConfigOptions["BrowserWindow-CustomFocusHandler-FeatureEnabled"].Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        WebBrowser.FocusHandler = new CustomFocusHandler();
                        ((CustomFocusHandler)WebBrowser.FocusHandler).SetTitleTextCallback += SetTitleText;
                        ((CustomFocusHandler)WebBrowser.FocusHandler).SetStatusStripStatusTextCallback += SetStatusStripStatusText;
                        ((CustomFocusHandler)WebBrowser.FocusHandler).SetProgressBarCallback += SetProgressBar;
                        ((CustomFocusHandler)WebBrowser.FocusHandler).DisplayMessageBoxCallback += DisplayMessageBox;
                        ((CustomFocusHandler)WebBrowser.FocusHandler).CloseBrowserCallback += CloseBrowser;
                        ((CustomFocusHandler)WebBrowser.FocusHandler).LogToAuditSystemCallback += LogToAuditSystem;
                    }
                    // The frame handler is installed only when its flag is not "False". With the
                    // flag off, frame events get no custom handling from this form.
                    if (!Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomFrameHandler-FeatureEnabled") ||
                        !Config.WindowsClientConfigOptions["BrowserWindow-CustomFrameHandler-FeatureEnabled"].Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        WebBrowser.FrameHandler = new CustomFrameHandler();
                        ((CustomFrameHandler)WebBrowser.FrameHandler).SetTitleTextCallback += SetTitleText;
                        ((CustomFrameHandler)WebBrowser.FrameHandler).SetStatusStripStatusTextCallback += SetStatusStripStatusText;
                        ((CustomFrameHandler)WebBrowser.FrameHandler).SetProgressBarCallback += SetProgressBar;
                        ((CustomFrameHandler)WebBrowser.FrameHandler).DisplayMessageBoxCallback += DisplayMessageBox;
                        ((CustomFrameHandler)WebBrowser.FrameHandler).CloseBrowserCallback += CloseBrowser;
                        ((CustomFrameHandler)WebBrowser.FrameHandler).LogToAuditSystemCallback += LogToAuditSystem;
                    }
                    // The JavaScript dialog handler is controlled independently of the general
                    // dialog handler above. Each has its own flag, so either can be switched off
                    // alone.
                    if (!Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomJsDialogHandler-FeatureEnabled") ||
                        !Config.WindowsClientConfigOptions["BrowserWindow-CustomJsDialogHandler-FeatureEnabled"].Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        WebBrowser.JsDialogHandler = new CustomJsDialogHandler();
                        ((CustomJsDialogHandler)WebBrowser.JsDialogHandler).SetTitleTextCallback += SetTitleText;
                        ((CustomJsDialogHandler)WebBrowser.JsDialogHandler).SetStatusStripStatusTextCallback += SetStatusStripStatusText;
                        ((CustomJsDialogHandler)WebBrowser.JsDialogHandler).SetProgressBarCallback += SetProgressBar;
                        ((CustomJsDialogHandler)WebBrowser.JsDialogHandler).DisplayMessageBoxCallback += DisplayMessageBox;
                        ((CustomJsDialogHandler)WebBrowser.JsDialogHandler).CloseBrowserCallback += CloseBrowser;
                        ((CustomJsDialogHandler)WebBrowser.JsDialogHandler).LogToAuditSystemCallback += LogToAuditSystem;
                    }
                    // This keyboard handler coexists with the KeyDown and PreviewKeyDown
                    // subscriptions made earlier. Turning its flag off does not remove those event
                    // subscriptions.
                    if (!Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomKeyboardHandler-FeatureEnabled") ||
                        !Config.WindowsClientConfigOptions["BrowserWindow-CustomKeyboardHandler-FeatureEnabled"].Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        WebBrowser.KeyboardHandler = new CustomKeyboardHandler();
                        ((CustomKeyboardHandler)WebBrowser.KeyboardHandler).SetTitleTextCallback += SetTitleText;
                        ((CustomKeyboardHandler)WebBrowser.KeyboardHandler).SetStatusStripStatusTextCallback += SetStatusStripStatusText;
                        ((CustomKeyboardHandler)WebBrowser.KeyboardHandler).SetProgressBarCallback += SetProgressBar;
                        ((CustomKeyboardHandler)WebBrowser.KeyboardHandler).DisplayMessageBoxCallback += DisplayMessageBox;
                        ((CustomKeyboardHandler)WebBrowser.KeyboardHandler).CloseBrowserCallback += CloseBrowser;
                        ((CustomKeyboardHandler)WebBrowser.KeyboardHandler).LogToAuditSystemCallback += LogToAuditSystem;
                    }
                    // The life span handler receives the CloseBrowser callback like the others. No
                    // handler is needed for the form itself to be able to close.
                    if (!Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomLifeSpanHandler-FeatureEnabled") ||
                        !Config.WindowsClientConfigOptions["BrowserWindow-CustomLifeSpanHandler-FeatureEnabled"].Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        WebBrowser.LifeSpanHandler = new CustomLifeSpanHandler();
                        ((CustomLifeSpanHandler)WebBrowser.LifeSpanHandler).SetTitleTextCallback += SetTitleText;
                        ((CustomLifeSpanHandler)WebBrowser.LifeSpanHandler).SetStatusStripStatusTextCallback += SetStatusStripStatusText;
                        ((CustomLifeSpanHandler)WebBrowser.LifeSpanHandler).SetProgressBarCallback += SetProgressBar;
                        ((CustomLifeSpanHandler)WebBrowser.LifeSpanHandler).DisplayMessageBoxCallback += DisplayMessageBox;
                        ((CustomLifeSpanHandler)WebBrowser.LifeSpanHandler).CloseBrowserCallback += CloseBrowser;
                        ((CustomLifeSpanHandler)WebBrowser.LifeSpanHandler).LogToAuditSystemCallback += LogToAuditSystem;
                    }
                    // The load handler is separate from the LoadError and LoadingStateChanged
                    // events subscribed above. Those events stay attached even when this flag is
                    // "False".
                    if (!Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomLoadHandler-FeatureEnabled") ||
                        !Config.WindowsClientConfigOptions["BrowserWindow-CustomLoadHandler-FeatureEnabled"].Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        WebBrowser.LoadHandler = new CustomLoadHandler();
                        ((CustomLoadHandler)WebBrowser.LoadHandler).SetTitleTextCallback += SetTitleText;
                        ((CustomLoadHandler)WebBrowser.LoadHandler).SetStatusStripStatusTextCallback += SetStatusStripStatusText;
                        ((CustomLoadHandler)WebBrowser.LoadHandler).SetProgressBarCallback += SetProgressBar;
                        ((CustomLoadHandler)WebBrowser.LoadHandler).DisplayMessageBoxCallback += DisplayMessageBox;
                        ((CustomLoadHandler)WebBrowser.LoadHandler).CloseBrowserCallback += CloseBrowser;
                        ((CustomLoadHandler)WebBrowser.LoadHandler).LogToAuditSystemCallback += LogToAuditSystem;
                    }
                    // The config key says "CustomMenuHandler" while the class is
                    // CustomContextMenuHandler, so a search of the config for the class name will
                    // not find this flag.
                    if (!Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomMenuHandler-FeatureEnabled") ||
                        !Config.WindowsClientConfigOptions["BrowserWindow-CustomMenuHandler-FeatureEnabled"].Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        // Assigned to MenuHandler. The casts below must name
                        // CustomContextMenuHandler, not a class matching the key name.
                        WebBrowser.MenuHandler = new CustomContextMenuHandler();
                        ((CustomContextMenuHandler)WebBrowser.MenuHandler).SetTitleTextCallback += SetTitleText;
                        ((CustomContextMenuHandler)WebBrowser.MenuHandler).SetStatusStripStatusTextCallback += SetStatusStripStatusText;
                        ((CustomContextMenuHandler)WebBrowser.MenuHandler).SetProgressBarCallback += SetProgressBar;
                        ((CustomContextMenuHandler)WebBrowser.MenuHandler).DisplayMessageBoxCallback += DisplayMessageBox;
                        ((CustomContextMenuHandler)WebBrowser.MenuHandler).CloseBrowserCallback += CloseBrowser;
                        ((CustomContextMenuHandler)WebBrowser.MenuHandler).LogToAuditSystemCallback += LogToAuditSystem;
                    }
                    // The permission handler follows the same default-on rule. A missing key means
                    // the custom handler is active.
                    if (!Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomPermissionHandler-FeatureEnabled") ||
                        !Config.WindowsClientConfigOptions["BrowserWindow-CustomPermissionHandler-FeatureEnabled"].Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        WebBrowser.PermissionHandler = new CustomPermissionHandler();
                        ((CustomPermissionHandler)WebBrowser.PermissionHandler).SetTitleTextCallback += SetTitleText;
                        ((CustomPermissionHandler)WebBrowser.PermissionHandler).SetStatusStripStatusTextCallback += SetStatusStripStatusText;
                        ((CustomPermissionHandler)WebBrowser.PermissionHandler).SetProgressBarCallback += SetProgressBar;
                        ((CustomPermissionHandler)WebBrowser.PermissionHandler).DisplayMessageBoxCallback += DisplayMessageBox;
                        ((CustomPermissionHandler)WebBrowser.PermissionHandler).CloseBrowserCallback += CloseBrowser;
                        ((CustomPermissionHandler)WebBrowser.PermissionHandler).LogToAuditSystemCallback += LogToAuditSystem;
                    }
                    // The render process message handler is wired with the same six callbacks as
                    // every other handler.
                    if (!Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRenderProcessMessageHandler-FeatureEnabled") ||
                        !Config.WindowsClientConfigOptions["BrowserWindow-CustomRenderProcessMessageHandler-FeatureEnabled"].Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        WebBrowser.RenderProcessMessageHandler = new CustomRenderProcessMessageHandler();
                        ((CustomRenderProcessMessageHandler)WebBrowser.RenderProcessMessageHandler).SetTitleTextCallback += SetTitleText;
                        ((CustomRenderProcessMessageHandler)WebBrowser.RenderProcessMessageHandler).SetStatusStripStatusTextCallback += SetStatusStripStatusText;
                        ((CustomRenderProcessMessageHandler)WebBrowser.RenderProcessMessageHandler).SetProgressBarCallback += SetProgressBar;
                        ((CustomRenderProcessMessageHandler)WebBrowser.RenderProcessMessageHandler).DisplayMessageBoxCallback += DisplayMessageBox;
                        ((CustomRenderProcessMessageHandler)WebBrowser.RenderProcessMessageHandler).CloseBrowserCallback += CloseBrowser;
                        ((CustomRenderProcessMessageHandler)WebBrowser.RenderProcessMessageHandler).LogToAuditSystemCallback += LogToAuditSystem;
                    }
                    // The request handler and the resource request handler factory below are two
                    // distinct properties, each with its own flag. Disabling one leaves the other
                    // in place.
                    if (!Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomRequestHandler-FeatureEnabled") ||
                        !Config.WindowsClientConfigOptions["BrowserWindow-CustomRequestHandler-FeatureEnabled"].Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        WebBrowser.RequestHandler = new CustomRequestHandler();
                        ((CustomRequestHandler)WebBrowser.RequestHandler).SetTitleTextCallback += SetTitleText;
                        ((CustomRequestHandler)WebBrowser.RequestHandler).SetStatusStripStatusTextCallback += SetStatusStripStatusText;
                        ((CustomRequestHandler)WebBrowser.RequestHandler).SetProgressBarCallback += SetProgressBar;
                        ((CustomRequestHandler)WebBrowser.RequestHandler).DisplayMessageBoxCallback += DisplayMessageBox;
                        ((CustomRequestHandler)WebBrowser.RequestHandler).CloseBrowserCallback += CloseBrowser;
                        ((CustomRequestHandler)WebBrowser.RequestHandler).LogToAuditSystemCallback += LogToAuditSystem;
                    }
                    // The last of the sixteen flag-controlled assignments. Everything after this
                    // point does not depend on any handler flag.
                    if (!Config.ConfigOptionExistAndIsNotNull("BrowserWindow-CustomResourceRequestHandlerFactory-FeatureEnabled") ||
                        !Config.WindowsClientConfigOptions["BrowserWindow-CustomResourceRequestHandlerFactory-FeatureEnabled"].Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        // This object is a factory rather than a handler, yet it exposes the same
                        // six callback events and is wired the same way.
                        WebBrowser.ResourceRequestHandlerFactory = new CustomResourceRequestHandlerFactory();
                        ((CustomResourceRequestHandlerFactory)WebBrowser.ResourceRequestHandlerFactory).SetTitleTextCallback += SetTitleText;
                        ((CustomResourceRequestHandlerFactory)WebBrowser.ResourceRequestHandlerFactory).SetStatusStripStatusTextCallback += SetStatusStripStatusText;
                        ((CustomResourceRequestHandlerFactory)WebBrowser.ResourceRequestHandlerFactory).SetProgressBarCallback += SetProgressBar;
                        ((CustomResourceRequestHandlerFactory)WebBrowser.ResourceRequestHandlerFactory).DisplayMessageBoxCallback += DisplayMessageBox;
                        ((CustomResourceRequestHandlerFactory)WebBrowser.ResourceRequestHandlerFactory).CloseBrowserCallback += CloseBrowser;
                        ((CustomResourceRequestHandlerFactory)WebBrowser.ResourceRequestHandlerFactory).LogToAuditSystemCallback += LogToAuditSystem;
                    }

                    // Runs after all handlers are in place and before the JavaScript binding
                    // settings and the browser is made visible.
                    CustomizeDisplaySettings(true);
                    // CEF Custom Settings
                    if (Config.ConfigOptionExistAndIsValidType("BrowserWindow-CefSettings-JavascriptBindingApiEnabled",TypeCode.Boolean))
                    {
                        // Applied only when the value exists and passes the Boolean type check, so
                        // a missing or malformed value leaves the repository default untouched.
                        // Boolean.Parse accepts "true" or "TRUE" but throws on text such as "yes"
                        // or "1", so it depends on that check.
                        WebBrowser.JavascriptObjectRepository.Settings.JavascriptBindingApiEnabled = Boolean.Parse(Config.WindowsClientConfigOptions["BrowserWindow-CefSettings-JavascriptBindingApiEnabled"]);
                    }
                    // Requires a non-empty value. A key that is present but blank keeps the
                    // default global object name instead of setting an empty one.
                    if (Config.ConfigOptionExistAndIsNotNullOrEmpty("BrowserWindow-CefSettings-JavascriptBindingApiGlobalObjectName"))
                    {
                        WebBrowser.JavascriptObjectRepository.Settings.JavascriptBindingApiGlobalObjectName = Config.WindowsClientConfigOptions["BrowserWindow-CefSettings-JavascriptBindingApiGlobalObjectName"];
                    }
                    // Same guarded parse as above. The flag is read and applied only if it is a
                    // valid Boolean.
                    if (Config.ConfigOptionExistAndIsValidType("BrowserWindow-CefSettings-LegacyBindingEnabled", TypeCode.Boolean))
                    {
                        WebBrowser.JavascriptObjectRepository.Settings.LegacyBindingEnabled = Boolean.Parse(Config.WindowsClientConfigOptions["BrowserWindow-CefSettings-LegacyBindingEnabled"]);
                    }
                    // The last of the repository settings. All of them are set before the Register
                    // call below.
                    if (Config.ConfigOptionExistAndIsValidType("BrowserWindow-CefSettings-AlwaysInterceptAsynchronously", TypeCode.Boolean))
                    {
                        WebBrowser.JavascriptObjectRepository.Settings.AlwaysInterceptAsynchronously = Boolean.Parse(Config.WindowsClientConfigOptions["BrowserWindow-CefSettings-AlwaysInterceptAsynchronously"]);
                    }
                    // Registered after the repository settings above are applied. The bound object
                    // is given this form, so scripts can reach the form through it. The false
                    // argument registers it for synchronous binding, and null passes no binding
                    // options.
                    WebBrowser.JavascriptObjectRepository.Register("FormJSBindingObject", new JavaScriptBindingObject(this), false, null);

                    // Made visible only after every handler, event and binding setting has been
                    // applied.
                    this.WebBrowser.Visible = true;
                    // Unlike the handler flags, the start page is off by default. A missing key,
                    // "False" or "yes" gives no start page; only "True" in any case enables it.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartPage-Enabled") &&
                        Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Enabled"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Must run before the navigation call on the next lines, which loads the
                        // start page from embedded content.
                        PrepareStartPage();
                        bool handled;
                        // The embedded-content address names the config key that holds the start
                        // page HTML, and the second argument is the URL the page is presented
                        // under. The handled result is not used afterwards.
                        InitiateNavigation("EmbeddedContent://text/html;BrowserWindow-StartPage-Content-Html", "https://internal/StartPage", out handled);
                    }

                    // Update Display
                    FormStatus = "Loaded";
                    // Reached only when nothing above has thrown. It records success on the tracer
                    // before the using block disposes it.
                    tracer.Success();
                }
                catch (Exception ex)
                {
                    // The exception is logged here before anything else changes.
                    Logger.Error("An Exception occurred!", ex);
                    // Abort tells any caller waiting on this form's dialog result that loading
                    // failed. If the form was opened with ShowDialog, setting this also ends the
                    // dialog.
                    DialogResult = DialogResult.Abort;
                    // A bare throw rethrows the same exception with its original stack trace, so
                    // the caller still sees the load failure after the log entry and the Abort
                    // result.
                    throw;
                }
            }
        }
    }
}
