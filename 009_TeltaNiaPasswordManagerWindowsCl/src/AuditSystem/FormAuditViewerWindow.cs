/*
 * Builds the audit log viewer window, sizes it from the client configuration, and prepares it for
 * use. The constructor first creates the designer controls, then sets width and height separately.
 * Each dimension's method option picks one of four cases: None, Dynamic (a percentage of the
 * screen), Fixed (a pixel value plus a minimum), or any other value, which is treated as a
 * percentage clamped between a minimum and a maximum. If audit logging is both enabled and
 * activated, it then pauses the audit system, disables the toolbar and grid, and attaches the
 * grid's mouse wheel handler. Any exception during these steps is logged and swallowed, so the
 * form is still created, possibly only partly configured.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Windows.Forms;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;

namespace TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;

public partial class FormAuditViewerWindow
    : Form
{
    /// <summary>
    /// Starts as None and is internal, so other code in the assembly can read or set the reason the
    /// window closed.
    /// </summary>
    internal CloseReason FormCloseReason = CloseReason.None;

    /// <summary>
    /// The control fields below are not assigned in this constructor; they are read only after
    /// InitializeComponent runs, so that call has to stay first.
    /// </summary>
    private IContainer components;
    private ToolStripStatusLabel StatusStripStatusText;
    private ToolStripProgressBar StatusStripProgressBar;
    private Button ButtonClose;
    private Panel PanelToolBar;
    private Panel PanelContent;
    private DataGridView DataGridAuditLog;
    private Button PanelToolBarFilterSourcesButton;
    private Panel PanelFiltering;
    private Button PanelFilteringCancelButton;
    private Button PanelFilteringSaveButton;
    private Panel PanelFilteringContentPanel;
    private Label PanelFilteringInformationLabel;
    private Label PanelFilteringHeaderLabel;
    private Button PanelFilteringSelectNoneButton;
    private Button PanelFilteringSelectAllButton;
    private Label PanelToolBarFilterHeadingLabel;
    private Button PanelToolBarFilterSubSourcesButton;
    private Button PanelToolBarFilterLevelsButton;
    private Button PanelToolBarFilterTextButton;
    private TextBox PanelToolBarFilterTextInput;
    private Label PanelToolBarStatusValueLabel;
    private Label PanelToolBarStatusHeadingLabel;
    private Button PanelToolBarStatusStartStopButton;
    private Button PanelToolBarStatusPauseResumeButton;
    private Panel PanelDetails;
    private Button PanelDetailsViewNextButton;
    private Button PanelDetailsViewPreviousButton;
    private Panel PanelDetailsContentPanel;
    private Label PanelDetailsInformationLabel;
    private Label PanelDetailsHeaderLabel;
    private Button PanelDetailsCloseButton;
    private Label PanelDetailsContentPanelTextHeadingLabel;
    private Label PanelDetailsContentPanelSubSourceHeadingLabel;
    private Label PanelDetailsContentPanelSourceHeadingLabel;
    private Label PanelDetailsContentPanelTimeHeadingLabel;
    private Label PanelDetailsContentPanelLevelHeadingLabel;
    private Label PanelDetailsContentPanelIdHeadingLabel;
    private Label PanelToolBarFilteredCountValueLabel;
    private Label PanelToolBarFilteredCountHeadingLabel;
    private Label PanelToolBarTotalCountValueLabel;
    private Label PanelToolBarTotalCountHeadingLabel;
    private Button PanelToolBarResetButton;
    private Button PanelToolBarCreateMarkButton;
    private Button PanelToolBarSearchTextButton;
    private TextBox PanelToolBarSearchTextInput;
    private Label PanelToolBarSearchHeadingLabel;
    private Button PanelToolBarSearchNextButton;
    private Button PanelToolBarSearchPreviousButton;
    private Label PanelDetailsContentPanelGroupHeadingLabel;
    private Label PanelDetailsContentPanelProxyModuleHeadingLabel;
    private Button PanelToolBarFilterProxyModuleButton;
    private TextBox PanelDetailsContentPanelTextValueLabel;
    private TextBox PanelDetailsContentPanelIdValueLabel;
    private TextBox PanelDetailsContentPanelProxyModuleValueLabel;
    private TextBox PanelDetailsContentPanelSubSourceValueLabel;
    private TextBox PanelDetailsContentPanelSourceValueLabel;
    private TextBox PanelDetailsContentPanelLevelValueLabel;
    private TextBox PanelDetailsContentPanelStatusValueLabel;
    private TextBox PanelDetailsContentPanelTimeValueLabel;
    private TextBox PanelDetailsContentPanelGroupValueLabel;
    private CheckBox PanelFilteringAddNewAsSelectedCheckBox;
    private Button PanelToolBarFilterStatusesButton;
    private Label PanelDetailsContentPanelStatusHeadingLabel;
    /// <summary>
    /// Column fields of the audit grid, one per displayed entry attribute.
    /// </summary>
    private DataGridViewTextBoxColumn ColumnId;
    private DataGridViewTextBoxColumn ColumnGroup;
    private DataGridViewTextBoxColumn ColumnTime;
    private DataGridViewTextBoxColumn ColumnLevel;
    private DataGridViewTextBoxColumn ColumnStatus;
    private DataGridViewTextBoxColumn ColumnSource;
    private DataGridViewTextBoxColumn ColumnSubSource;
    private DataGridViewTextBoxColumn ColumnProxyModule;
    private DataGridViewTextBoxColumn ColumnText;
    private DataGridViewTextBoxColumn ColumnTextComplete;

    /// <summary>
    /// Starts as an empty string rather than null.
    /// </summary>
    private string PanelFilteringSubject = "";

    /// <summary>
    /// Created with the form; a new Windows Forms timer stays disabled until it is enabled.
    /// </summary>
    private Timer TimerUpdateGridAndCounterValues = new();

    public FormAuditViewerWindow()
    {
        // The tracer scope is disposed when the constructor returns; Success is reached only at
        // the end of the try block, so a failed setup ends the scope without it.
        using var _ = Tracer.GetTracer(Logger);
        try
        {
            // Must run before everything else, because the sizing and enabling steps below touch
            // the controls it creates.
            InitializeComponent();

            // If this assertion throws, the catch below logs it and all remaining setup is
            // skipped: sizing, pausing and the mouse wheel hook.
            DalneNorAssertException.Assert(Config.WindowsClientConfig != null,
                "Windows Client configuration is not available!");

            // A width method of None, compared case-insensitively, keeps the designer's width and
            // minimum size unchanged.
            if (!Config.WindowsClientConfigOptions[
                    "BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethod"].Equals(
                    "None", StringComparison.InvariantCultureIgnoreCase))
            {
                if (Config.WindowsClientConfigOptions[
                        "BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethod"].Equals(
                        "Dynamic", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Dynamic width is a percentage of the full screen bounds, not the working
                    // area, using integer division: 60 on a 1920-pixel screen gives 1920 * 60 /
                    // 100 = 1152.
                    var dynamicWidthValue = int.Parse(Config.WindowsClientConfigOptions[
                        "BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethodDynamicValue"]);
                    // Picks the screen that holds the form's current bounds, since the form has
                    // not been shown yet.
                    var workingArea = Screen.FromControl(this).Bounds;
                    Width = workingArea.Width * dynamicWidthValue / 100;
                }
                else if (Config.WindowsClientConfigOptions[
                             "BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethod"].Equals(
                             "Fixed", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Width is set before MinimumSize; Windows Forms enlarges a form whose size is
                    // below a new minimum, so a fixed value of 800 with a minimum of 1000 ends up
                    // 1000 wide.
                    Width = int.Parse(Config.WindowsClientConfigOptions[
                        "BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethodFixedValue"]);
                    var minimumWidthValue = int.Parse(Config.WindowsClientConfigOptions[
                        "BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethodFixedMinimumValue"]);
                    MinimumSize = new Size(minimumWidthValue, MinimumSize.Height);
                }
                else
                {
                    // Any method other than None, Dynamic or Fixed lands here. The percentage
                    // result is clamped: 50 on a 1920-pixel screen gives 960, which a minimum of
                    // 1024 raises to 1024.
                    var dynamicWidthValue = int.Parse(Config.WindowsClientConfigOptions[
                        "BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethodCombinedValue"]);
                    var minimumWidthValue = int.Parse(Config.WindowsClientConfigOptions[
                        "BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethodCombinedMinimumValue"]);
                    var maximumWidthValue = int.Parse(Config.WindowsClientConfigOptions[
                        "BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethodCombinedMaximumValue"]);
                    var workingArea = Screen.FromControl(this).Bounds;
                    var windowWidth = workingArea.Width * dynamicWidthValue / 100;
                    // The minimum is checked first, so only a value above it can be lowered to the
                    // maximum.
                    if (windowWidth < minimumWidthValue)
                    {
                        windowWidth = minimumWidthValue;
                    }
                    else if (windowWidth > maximumWidthValue)
                    {
                        windowWidth = maximumWidthValue;
                    }

                    Width = windowWidth;
                    // Keeps the user from shrinking the window below the same minimum used for
                    // clamping.
                    MinimumSize = new Size(minimumWidthValue, MinimumSize.Height);
                }
            }

            // Height follows the same four cases as width, using its own set of options.
            if (!Config.WindowsClientConfigOptions[
                    "BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethod"].Equals(
                    "None", StringComparison.InvariantCultureIgnoreCase))
            {
                if (Config.WindowsClientConfigOptions[
                        "BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethod"].Equals(
                        "Dynamic", StringComparison.InvariantCultureIgnoreCase))
                {
                    var dynamicHeightValue = int.Parse(Config.WindowsClientConfigOptions[
                        "BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethodDynamicValue"]);
                    var workingArea = Screen.FromControl(this).Bounds;
                    // Same integer percentage as for width: 50 on a 1080-pixel screen gives 540.
                    Height = workingArea.Height * dynamicHeightValue / 100;
                }
                else if (Config.WindowsClientConfigOptions[
                             "BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethod"].Equals(
                             "Fixed", StringComparison.InvariantCultureIgnoreCase))
                {
                    var workingArea = Screen.FromControl(this).Bounds;
                    Height = int.Parse(Config.WindowsClientConfigOptions[
                        "BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethodFixedValue"]);
                    // Despite its name, this value is applied as the minimum height.
                    var minimumWidthValue = int.Parse(Config.WindowsClientConfigOptions[
                        "BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethodFixedMinimumValue"]);
                    MinimumSize = new Size(MinimumSize.Width, minimumWidthValue);
                }
                else
                {
                    var dynamicHeightValue = int.Parse(Config.WindowsClientConfigOptions[
                        "BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethodCombinedValue"]);
                    var minimumHeightValue = int.Parse(Config.WindowsClientConfigOptions[
                        "BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethodCombinedMinimumValue"]);
                    var maximumHeightValue = int.Parse(Config.WindowsClientConfigOptions[
                        "BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethodCombinedMaximumValue"]);
                    var workingArea = Screen.FromControl(this).Bounds;
                    var windowHeight = workingArea.Height * dynamicHeightValue / 100;
                    if (windowHeight < minimumHeightValue)
                    {
                        windowHeight = minimumHeightValue;
                    }
                    else if (windowHeight > maximumHeightValue)
                    {
                        windowHeight = maximumHeightValue;
                    }

                    // The minimum is set before the height here; the clamped height already meets
                    // it unless the configured maximum lies below the minimum.
                    MinimumSize = new Size(MinimumSize.Width, minimumHeightValue);
                    Height = windowHeight;
                }
            }

            // Both flags must be true; if either is false, the toolbar and grid stay enabled as
            // the designer left them.
            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated)
            {
                // Calls Pause with true, then lets pending window messages run so the change can
                // take effect before the controls are disabled.
                AuditSystem.Pause(true);
                Application.DoEvents();

                // Disabled controls ignore user input, so the toolbar and grid cannot be used
                // while the audit system is paused.
                PanelToolBar.Enabled = false;
                DataGridAuditLog.Enabled = false;

                Application.DoEvents();
            }

            // Attached only when construction gets this far; an earlier exception leaves the grid
            // without this wheel handler.
            DataGridAuditLog.MouseWheel += DataGridAuditLog_MouseWheel;

            // Marks the trace as successful, which happens only when every setup step completed.
            _.Success();
        }
        catch (Exception e)
        {
            // Errors such as int.Parse rejecting a non-numeric size option are logged rather than
            // rethrown, so callers receive a form whose size or enabled state may not reflect the
            // configuration.
            Logger.Error("An Exception occurred!", e);
        }
    }
}
