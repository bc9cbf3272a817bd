/*
 * Runs the audit viewer window's lifecycle events and its toolbar. The toolbar starts, stops,
 * pauses and resumes the audit system, applies a free-text filter, and opens one shared filtering
 * overlay for levels, statuses, sources, sub sources or proxy modules. All filter handlers share
 * PanelFiltering, its content panel and PanelFilteringSubject. The first opening pauses the audit
 * system, locks the toolbar and grid, and records the subject. A later call while the overlay is
 * visible, as the Resize handler makes, reads the on-screen ticks and rebuilds the checkboxes at
 * the new size without losing them. Each traced handler logs its exceptions, and only the Shown
 * handler rethrows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using TeltaNia.PasswordManager.WindowsClient.Common.WinFormControls;
namespace TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem
{
    public partial class FormAuditViewerWindow : Form
    {
        #region class data
        #region logging

        #endregion
        #endregion

        #region window management details
        /// <summary>
        /// Applies the topmost setting once the window is first shown, then forces a repaint so the
        /// window is drawn before the handler returns.
        /// </summary>
        private void FormAuditViewerWindow_Shown(object sender, EventArgs e)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // The comparison ignores case, so "true" or "TRUE" also pins the window on
                    // top, and any other value leaves it as a normal window.
                    if (Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-DisplayTopMost"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        this.TopMost = true;
                    }
                    else
                    {
                        this.TopMost = false;
                    }
                    // Update paints the regions already invalidated, and DoEvents then drains
                    // pending messages, so the window appears fully drawn at once.
                    Update();
                    Application.DoEvents();
                    tracer.Success();
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                    // The exception is passed on to the caller after it is logged, unlike the
                    // other handlers here, which only log it.
                    throw;
                }
            }
        }
        /// <summary>
        /// Rebuilds whichever overlay is open so it fits the new client size. Re-running a filter
        /// click handler while the overlay is visible takes that handler's rebuild branch, so the
        /// ticks on screen are kept.
        /// </summary>
        private void FormAuditViewerWindow_Resize(object sender, EventArgs e)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // A child control reports Visible only when its parents are visible too, so
                    // this test also means PanelFiltering itself is showing and the handlers will
                    // not pause again.
                    if (PanelFilteringContentPanel.Visible)
                    {
                        // The subject string is the one the filter handlers stored on first
                        // opening. A subject that matches none of these branches leaves the
                        // overlay unchanged.
                        if (PanelFilteringSubject.Equals("Levels"))
                        {
                            PanelToolBarFilterLevelsButton_Click(sender, e);
                        }
                        else if (PanelFilteringSubject.Equals("Statuses"))
                        {
                            PanelToolBarFilterStatusesButton_Click(sender, e);
                        }
                        else if (PanelFilteringSubject.Equals("Sources"))
                        {
                            PanelToolBarFilterSourcesButton_Click(sender, e);
                        }
                        else if (PanelFilteringSubject.Equals("SubSources"))
                        {
                            PanelToolBarFilterSubSourcesButton_Click(sender, e);
                        }
                        else if (PanelFilteringSubject.Equals("ProxyModules"))
                        {
                            PanelToolBarFilterProxyModulesButton_Click(sender, e);
                        }
                    }
                    else if (PanelDetails.Visible)
                    {
                        // With no filter overlay open but the details panel showing, the resize is
                        // forwarded to the details panel's own handler.
                        PanelDetails_Resize(sender, e);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }
        /// <summary>
        /// Records only a successful trace, so closing is never cancelled and nothing is released
        /// here.
        /// </summary>
        private void FormAuditViewerWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    tracer.Success();
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }
        private void ButtonClose_Click(object sender, EventArgs e)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // Close raises FormClosing, which runs the handler above before the window
                    // goes away.
                    this.Close();
                    tracer.Success();
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }
        #endregion

        #region toolbar event handlers
        /// <summary>
        /// Toggles audit logging based on the current Config.LogToAuditSystemActivated flag, then
        /// re-applies the filters and refreshes the status controls and grid to match the new
        /// state.
        /// </summary>
        private void PanelToolBarStatusStartStopButton_Click(object sender, EventArgs e)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // The toolbar is disabled for the whole operation, and DoEvents lets the
                    // disabled state paint, so a second click cannot start an overlapping toggle.
                    PanelToolBar.Enabled = false;
                    Application.DoEvents();
                    if (Config.LogToAuditSystemActivated)
                    {
                        WindowsClient.Common.AuditSystem.AuditSystem.Stop();
                    }
                    else
                    {
                        WindowsClient.Common.AuditSystem.AuditSystem.Start();
                    }
                    // The combined filter is rebuilt after the toggle so the grid's filtering
                    // matches whichever state the audit system is now in.
                    WindowsClient.Common.AuditSystem.AuditSystem.BuildAndApplyCombinedFilterString();
                    UpdateStatusControls();
                    DataGridAuditLog.Refresh();
                    tracer.Success();
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
                finally
                {
                    // Runs even after a failure, so the toolbar never stays locked after an error.
                    PanelToolBar.Enabled = true;
                    Application.DoEvents();
                }
            }
        }
        /// <summary>
        /// Pauses active logging or resumes paused logging and swaps the button caption to the
        /// opposite action. When logging is not active, neither branch runs and only the status
        /// controls and grid are refreshed.
        /// </summary>
        private void PanelToolBarStatusPauseResumeButton_Click(object sender, EventArgs e)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // The whole form is disabled, not just the toolbar, and the finally block
                    // always re-enables it.
                    this.Enabled = false;
                    if (Config.LogToAuditSystemActivated && !Config.LogToAuditSystemPaused)
                    {
                        WindowsClient.Common.AuditSystem.AuditSystem.Pause(false);
                        PanelToolBarStatusPauseResumeButton.Text = "Resume";
                    }
                    else if (Config.LogToAuditSystemActivated && Config.LogToAuditSystemPaused)
                    {
                        // Layout is suspended and the grid switched to virtual mode only while
                        // Resume runs. ResumeLayout(true) then performs a single layout pass once
                        // the grid is back in normal mode.
                        DataGridAuditLog.SuspendLayout();
                        DataGridAuditLog.VirtualMode = true;
                        WindowsClient.Common.AuditSystem.AuditSystem.Resume(false);
                        DataGridAuditLog.VirtualMode = false;
                        DataGridAuditLog.ResumeLayout(true);
                        PanelToolBarStatusPauseResumeButton.Text = "Pause";
                    }
                    UpdateStatusControls();
                    DataGridAuditLog.Refresh();
                    tracer.Success();
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
                finally
                {
                    this.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Shows or rebuilds the overlay for level filtering. Statuses and proxy modules use the
        /// same steps, and sources and sub sources vary them.
        /// </summary>
        private void PanelToolBarFilterLevelsButton_Click(object sender, EventArgs e)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // Holds the ticks currently on screen, keyed by checkbox text. It stays empty
                    // on first opening, so the rebuild below falls back to the stored filter
                    // values.
                    Dictionary<String, Boolean> itemsDictionary = new Dictionary<String, Boolean>();
                    // The first opening pauses the audit system and disables the toolbar and grid.
                    // Neither is re-enabled in this handler, so they stay locked while the overlay
                    // is up.
                    if (!PanelFiltering.Visible)
                    {
                        WindowsClient.Common.AuditSystem.AuditSystem.Pause(true);

                        PanelToolBar.Enabled = false;
                        DataGridAuditLog.Enabled = false;

                        Application.DoEvents();

                        PanelFilteringSubject = "Levels";
                        PanelFilteringHeaderLabel.Text = "Level Filtering";
                        PanelFilteringInformationLabel.Text = "This allows you to filter the audit notifications on levels currently present in the view.";
                        // Shows the stored choice for whether newly seen levels are added already
                        // selected.
                        PanelFilteringAddNewAsSelectedCheckBox.Checked = WindowsClient.Common.AuditSystem.AuditSystem.AuditDataFilterLevelsAddNewAsActive;

                    }
                    else
                    {
                        // The overlay is already open, as on resize, so the current ticks are
                        // captured before the controls are cleared. The exact type test picks up
                        // plain and read-only checkboxes only, and a repeated text keeps the last
                        // box's state.
                        foreach (Control control in PanelFilteringContentPanel.Controls)
                        {
                            if (((control.GetType().Equals(typeof(CheckBox)))) || (control.GetType().Equals(typeof(ReadOnlyCheckBox))))
                            {
                                if (itemsDictionary.ContainsKey(((CheckBox)control).Text))
                                {
                                    itemsDictionary[((CheckBox)control).Text] = ((CheckBox)control).Checked;
                                } else
                                {
                                    itemsDictionary.Add(((CheckBox)control).Text, ((CheckBox)control).Checked);
                                }
                            }
                        }
                    }

                    // Insets the overlay 40 pixels from each side and 20 from top and bottom. For
                    // example, a 1000 by 700 client area gives a 920 by 660 panel at (40, 20).
                    PanelFiltering.Left = 40;
                    PanelFiltering.Top = 20;
                    PanelFiltering.Width = this.ClientSize.Width - 80;
                    PanelFiltering.Height = this.ClientSize.Height - 40;

                    // Layout is suspended while every control is removed and re-added, so the
                    // panel lays out once at ResumeLayout.
                    PanelFilteringContentPanel.SuspendLayout();

                    PanelFilteringContentPanel.Controls.Clear();
                    Int32 counter = 0;
                    // Levels are listed in the dictionary's own enumeration order, not sorted as
                    // the sources are.
                    foreach (KeyValuePair<String, Boolean> pair in WindowsClient.Common.AuditSystem.AuditSystem.AuditDataFilterLevels)
                    {
                        CheckBox control = new CheckBox();
                        // An on-screen tick wins over the stored value, so edits not yet applied
                        // survive a rebuild.
                        if (itemsDictionary.ContainsKey(pair.Key))
                        {
                            control.Checked = itemsDictionary[pair.Key];
                        }
                        else
                        {
                            control.Checked = pair.Value;
                        }
                        control.Text = pair.Key;
                        // Places boxes in up to three columns of 20 rows, 25 pixels apart, at x
                        // 10, 210 and 410. For example, counter 27 lands in the second column at
                        // top 10 + 7 * 25 = 185. From the 61st item on, no branch matches and the
                        // box keeps the location a new CheckBox starts with.
                        if (counter < 20)
                        {
                            control.Left = 10;
                            control.Top = 10 + (counter * 25);
                            control.AutoSize = true;
                        }
                        else if (counter < 40)
                        {
                            control.Left = 210;
                            control.Top = 10 + ((counter - 20) * 25);
                            control.AutoSize = true;
                        }
                        else if (counter < 60)
                        {
                            control.Left = 410;
                            control.Top = 10 + ((counter - 40) * 25);
                            control.AutoSize = true;
                        }
                        PanelFilteringContentPanel.Controls.Add(control);
                        counter++;
                    }

                    PanelFilteringContentPanel.ResumeLayout();

                    // The overlay is made visible and enabled and raised above the grid, whether
                    // this was a first opening or a rebuild.
                    PanelFiltering.Visible = true;
                    PanelFiltering.Enabled = true;
                    PanelFiltering.BringToFront();

                    tracer.Success();
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }
        /// <summary>
        /// Same steps as the level handler, using the status filter collection and the subject
        /// "Statuses".
        /// </summary>
        private void PanelToolBarFilterStatusesButton_Click(object sender, EventArgs e)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    Dictionary<String, Boolean> itemsDictionary = new Dictionary<String, Boolean>();
                    if (!PanelFiltering.Visible)
                    {
                        WindowsClient.Common.AuditSystem.AuditSystem.Pause(true);

                        PanelToolBar.Enabled = false;
                        DataGridAuditLog.Enabled = false;

                        Application.DoEvents();

                        PanelFilteringSubject = "Statuses";
                        PanelFilteringHeaderLabel.Text = "Status Filtering";
                        PanelFilteringInformationLabel.Text = "This allows you to filter the audit notifications on statuses currently present in the view.";
                        PanelFilteringAddNewAsSelectedCheckBox.Checked = WindowsClient.Common.AuditSystem.AuditSystem.AuditDataFilterStatusesAddNewAsActive;
                    }
                    else
                    {
                        foreach (Control control in PanelFilteringContentPanel.Controls)
                        {
                            if (((control.GetType().Equals(typeof(CheckBox)))) || (control.GetType().Equals(typeof(ReadOnlyCheckBox))))
                            {
                                if (itemsDictionary.ContainsKey(((CheckBox)control).Text))
                                {
                                    itemsDictionary[((CheckBox)control).Text] = ((CheckBox)control).Checked;
                                }
                                else
                                {
                                    itemsDictionary.Add(((CheckBox)control).Text, ((CheckBox)control).Checked);
                                }
                            }
                        }
                    }

                    PanelFiltering.Left = 40;
                    PanelFiltering.Top = 20;
                    PanelFiltering.Width = this.ClientSize.Width - 80;
                    PanelFiltering.Height = this.ClientSize.Height - 40;

                    PanelFilteringContentPanel.SuspendLayout();

                    PanelFilteringContentPanel.Controls.Clear();
                    Int32 counter = 0;
                    foreach (KeyValuePair<String, Boolean> pair in WindowsClient.Common.AuditSystem.AuditSystem.AuditDataFilterStatuses)
                    {
                        CheckBox control = new CheckBox();
                        if (itemsDictionary.ContainsKey(pair.Key))
                        {
                            control.Checked = itemsDictionary[pair.Key];
                        }
                        else
                        {
                            control.Checked = pair.Value;
                        }
                        control.Text = pair.Key;
                        if (counter < 20)
                        {
                            control.Left = 10;
                            control.Top = 10 + (counter * 25);
                            control.AutoSize = true;
                        }
                        else if (counter < 40)
                        {
                            control.Left = 210;
                            control.Top = 10 + ((counter - 20) * 25);
                            control.AutoSize = true;
                        }
                        else if (counter < 60)
                        {
                            control.Left = 410;
                            control.Top = 10 + ((counter - 40) * 25);
                            control.AutoSize = true;
                        }
                        PanelFilteringContentPanel.Controls.Add(control);
                        counter++;
                    }

                    PanelFilteringContentPanel.ResumeLayout();

                    PanelFiltering.Visible = true;
                    PanelFiltering.Enabled = true;
                    PanelFiltering.BringToFront();

                    tracer.Success();
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }
        /// <summary>
        /// Same flow as the level handler, with three differences: it uses read-only capable
        /// checkboxes, sorts sources by key, and can lock the "AuditSystem" source on.
        /// </summary>
        private void PanelToolBarFilterSourcesButton_Click(object sender, EventArgs e)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    Dictionary<String, Boolean> itemsDictionary = new Dictionary<String, Boolean>();
                    if (!PanelFiltering.Visible)
                    {
                        WindowsClient.Common.AuditSystem.AuditSystem.Pause(true);

                        PanelToolBar.Enabled = false;
                        DataGridAuditLog.Enabled = false;

                        Application.DoEvents();

                        PanelFilteringSubject = "Sources";
                        PanelFilteringHeaderLabel.Text = "Source Filtering";
                        PanelFilteringInformationLabel.Text = "This allows you to filter the audit notifications on sources currently present in the view.";
                        PanelFilteringAddNewAsSelectedCheckBox.Checked = WindowsClient.Common.AuditSystem.AuditSystem.AuditDataFilterSourcesAddNewAsActive;
                    }
                    else
                    {
                        foreach (Control control in PanelFilteringContentPanel.Controls)
                        {
                            if (((control.GetType().Equals(typeof(CheckBox)))) || (control.GetType().Equals(typeof(ReadOnlyCheckBox))))
                            {
                                if (itemsDictionary.ContainsKey(((CheckBox)control).Text))
                                {
                                    itemsDictionary[((CheckBox)control).Text] = ((CheckBox)control).Checked;
                                }
                                else
                                {
                                    itemsDictionary.Add(((CheckBox)control).Text, ((CheckBox)control).Checked);
                                }
                            }
                        }
                    }

                    PanelFiltering.Left = 40;
                    PanelFiltering.Top = 20;
                    PanelFiltering.Width = this.ClientSize.Width - 80;
                    PanelFiltering.Height = this.ClientSize.Height - 40;

                    PanelFilteringContentPanel.SuspendLayout();

                    PanelFilteringContentPanel.Controls.Clear();

                    // determine if to lock the "AuditSystem" value on the source filters ...
                    Boolean isSourceAuditSystemPermanent = true;
                    // The lock stays on unless the option exists, is not null, and equals "False"
                    // in any letter case. A missing option therefore keeps "AuditSystem" locked.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-LogToAuditSystem-AlwaysDisplayAuditSystemEvents") && Config.WindowsClientConfigOptions["BrowserWindow-LogToAuditSystem-AlwaysDisplayAuditSystemEvents"].Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        isSourceAuditSystemPermanent = false;
                    }

                    Int32 counter = 0;
                    // Sorting by key lists the sources alphabetically down the columns.
                    foreach (KeyValuePair<String, Boolean> pair in from x in WindowsClient.Common.AuditSystem.AuditSystem.AuditDataFilterSources orderby x.Key select x)
                    {
                        ReadOnlyCheckBox control = new ReadOnlyCheckBox();

                        control.Text = pair.Key;

                        // determine if the "AuditSystem" source filter is to be locked on ...
                        if (isSourceAuditSystemPermanent && control.Text.Equals("AuditSystem"))
                        {
                            // A locked "AuditSystem" entry is forced on and made read-only,
                            // overriding both the on-screen tick and the stored value.
                            control.Checked = true;
                            control.ReadOnly = true;
                        }
                        else if (itemsDictionary.ContainsKey(pair.Key))
                        {
                            control.Checked = itemsDictionary[pair.Key];
                        }
                        else
                        {
                            control.Checked = pair.Value;
                        }

                        if (counter < 20)
                        {
                            control.Left = 10;
                            control.Top = 10 + (counter * 25);
                            control.AutoSize = true;
                        }
                        else if (counter < 40)
                        {
                            control.Left = 210;
                            control.Top = 10 + ((counter - 20) * 25);
                            control.AutoSize = true;
                        }
                        else if (counter < 60)
                        {
                            control.Left = 410;
                            control.Top = 10 + ((counter - 40) * 25);
                            control.AutoSize = true;
                        }
                        PanelFilteringContentPanel.Controls.Add(control);
                        counter++;
                    }

                    PanelFilteringContentPanel.ResumeLayout();

                    PanelFiltering.Visible = true;
                    PanelFiltering.Enabled = true;
                    PanelFiltering.BringToFront();

                    tracer.Success();
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }
        /// <summary>
        /// Builds a grouped view of sub sources. Each source shows as a read-only parent line with
        /// its sub sources indented beneath it, packed into columns of 350 pixels whose count and
        /// height come from the content panel's size.
        /// </summary>
        private void PanelToolBarFilterSubSourcesButton_Click(object sender, EventArgs e)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // determine if to lock the "AuditSystem" value on the sub source hierarchy filters ...
                    Boolean isSourceAuditSystemPermanent = true;
                    // Same lock rule as for sources. It is evaluated before the branches because
                    // it is needed both for parent lines and for child lines.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-LogToAuditSystem-AlwaysDisplayAuditSystemEvents") && Config.WindowsClientConfigOptions["BrowserWindow-LogToAuditSystem-AlwaysDisplayAuditSystemEvents"].Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        isSourceAuditSystemPermanent = false;
                    }

                    Dictionary<String, Boolean> itemsDictionary = new Dictionary<String, Boolean>();
                    if (!PanelFiltering.Visible)
                    {
                        WindowsClient.Common.AuditSystem.AuditSystem.Pause(true);

                        PanelToolBar.Enabled = false;
                        DataGridAuditLog.Enabled = false;

                        Application.DoEvents();

                        PanelFilteringSubject = "SubSources";
                        PanelFilteringHeaderLabel.Text = "Sub Source Filtering";
                        PanelFilteringInformationLabel.Text = "This allows you to filter the audit notifications on sub sources currently present in the view.";
                        PanelFilteringAddNewAsSelectedCheckBox.Checked = WindowsClient.Common.AuditSystem.AuditSystem.AuditDataFilterSubSourcesAddNewAsActive;
                    }
                    else
                    {
                        // Only child lines, tagged "Child;<source>", are captured. The key is
                        // rebuilt as source + ";" + text to match the sub-source keys, so Tag
                        // "Child;Vault" with text "Sync" gives "Vault;Sync". Parent lines are
                        // skipped because their state comes from the source filter.
                        foreach (Control control in PanelFilteringContentPanel.Controls)
                        {
                            if (((control.GetType().Equals(typeof(CheckBox)))) || (control.GetType().Equals(typeof(ReadOnlyCheckBox))))
                            {
                                if (((CheckBox)control).Tag.ToString().StartsWith("Child;"))
                                {
                                    String subSourceKey = ((CheckBox)control).Tag.ToString().Split(new[] { ';' })[1] + ";" + ((CheckBox)control).Text;
                                    if (itemsDictionary.ContainsKey(subSourceKey))
                                    {
                                        itemsDictionary[subSourceKey] = ((CheckBox)control).Checked;
                                    }
                                    else
                                    {
                                        itemsDictionary.Add(subSourceKey, ((CheckBox)control).Checked);
                                    }
                                }
                            }
                        }
                    }

                    PanelFiltering.Left = 40;
                    PanelFiltering.Top = 20;
                    PanelFiltering.Width = this.ClientSize.Width - 80;
                    PanelFiltering.Height = this.ClientSize.Height - 40;

                    PanelFilteringContentPanel.SuspendLayout();

                    PanelFilteringContentPanel.Controls.Clear();

                    // Counts the rows and extra columns that fit, using integer division. A
                    // content panel of 1090 by 540 gives (540 - 40) / 25 = 20 rows and (1090 - 40)
                    // / 350 = 3, so columns 0 through 3 are filled.
                    Int32 visibleHeight = (this.PanelFilteringContentPanel.ClientSize.Height - 40) / 25;
                    Int32 counter = 0;

                    Int32 visibleWidth = (this.PanelFilteringContentPanel.ClientSize.Width - 40) / 350;
                    Int32 column = 0;

                    // Sources are taken alphabetically. Once the column index passes visibleWidth,
                    // the remaining sources are not shown at all.
                    foreach (KeyValuePair<String, Boolean> parentKVP in from x in WindowsClient.Common.AuditSystem.AuditSystem.AuditDataFilterSources orderby x.Key select x)
                    {
                        if (column <= visibleWidth)
                        {
                            // Counts this source's sub sources, meaning the keys whose part before
                            // the first ';' equals the source key. Keys without a ';' are ignored
                            // here and below.
                            Int32 children = 0;
                            foreach (KeyValuePair<String, Boolean> pair in WindowsClient.Common.AuditSystem.AuditSystem.AuditDataFilterSubSources)
                            {
                                if (pair.Key.Contains(";"))
                                {
                                    String subSource = pair.Key.Substring(0, pair.Key.IndexOf(';'));
                                    String subSourceItem = pair.Key.Substring(pair.Key.IndexOf(';') + 1);
                                    if (subSource.Equals(parentKVP.Key))
                                    {
                                        children += 1;
                                    }
                                }
                            }

                            // A group shorter than a column that would overflow the current one
                            // starts a fresh column, as long as this is not the last column. For
                            // example, with 20 rows, counter 15 and 7 children, 22 > 20 moves to
                            // the next column at row 0. Taller groups start in place and wrap
                            // midway at the check below.
                            if (children < visibleHeight)
                            {
                                if ((column < visibleWidth) && (counter + children > visibleHeight))
                                {
                                    counter = 0;
                                    column += 1;
                                }
                            }

                            ReadOnlyCheckBox control = new ReadOnlyCheckBox();

                            // The parent line mirrors the source filter and cannot be edited here.
                            // When the source is filtered out, its line and all its children are
                            // disabled, so sub sources can be changed only for active sources.
                            control.Checked = parentKVP.Value;
                            control.Enabled = parentKVP.Value;
                            control.ReadOnly = true;

                            control.Text = parentKVP.Key;
                            // Each column is 350 pixels wide. Parents sit 10 pixels in and
                            // children 30 pixels in, which shows the hierarchy.
                            control.Left = (column * 350) + 10;
                            control.Top = 10 + (counter * 25);
                            control.AutoSize = true;
                            // The tag marks the line as parent or child and carries the source
                            // key, which the rebuild branch above reads back.
                            control.Tag = "Parent;" + parentKVP.Key;

                            // determine if the "AuditSystem" parent filter is to be locked on ...
                            if (isSourceAuditSystemPermanent && control.Text.Equals("AuditSystem"))
                            {
                                // A locked "AuditSystem" parent is shown ticked even when the
                                // source filter has it off.
                                control.Checked = true;
                            }

                            PanelFilteringContentPanel.Controls.Add(control);
                            // Sorting by the full key orders each source's children by their item
                            // name, since they all share the same source prefix.
                            foreach (KeyValuePair<String, Boolean> pair in from x in WindowsClient.Common.AuditSystem.AuditSystem.AuditDataFilterSubSources orderby x.Key select x)
                            {
                                if (pair.Key.Contains(";"))
                                {
                                    String subSource = pair.Key.Substring(0, pair.Key.IndexOf(';'));
                                    String subSourceItem = pair.Key.Substring(pair.Key.IndexOf(';') + 1);
                                    if (subSource.Equals(parentKVP.Key))
                                    {
                                        // The counter is advanced before each child is placed, so
                                        // the first child sits on the row just below its parent.
                                        counter += 1;
                                        control = new ReadOnlyCheckBox();

                                        // As in the other handlers, an on-screen tick is kept in
                                        // preference to the stored value.
                                        if (itemsDictionary.ContainsKey(pair.Key))
                                        {
                                            control.Checked = itemsDictionary[pair.Key];
                                        }
                                        else
                                        {
                                            control.Checked = pair.Value;
                                        }

                                        control.Enabled = parentKVP.Value;

                                        control.Text = subSourceItem;
                                        control.Left = (column * 350) + 30;
                                        control.Top = 10 + (counter * 25);
                                        control.AutoSize = true;
                                        control.Tag = "Child;" + parentKVP.Key;

                                        // determine if the "AuditSystem" sub source filter is to be locked on ...
                                        if (isSourceAuditSystemPermanent && control.Text.Equals("AuditSystem"))
                                        {
                                            // The lock matches the item name, so a sub source
                                            // called "AuditSystem" under any source is forced on
                                            // and read-only.
                                            control.Checked = true;
                                            control.ReadOnly = true;
                                        }

                                        PanelFilteringContentPanel.Controls.Add(control);
                                    }
                                }
                                // This check runs after every sub-source entry, not only matching
                                // ones. When the rows are used up, placement restarts at the top
                                // of the next column and the next child lands on row 1. The column
                                // can then exceed visibleWidth, which stops the outer loop from
                                // placing further sources.
                                if (counter >= visibleHeight)
                                {
                                    counter = 0;
                                    column += 1;
                                }
                            }
                            // Together with the next line, this moves past the last child and
                            // leaves one blank row before the next group. A parent on row 0 with
                            // children on rows 1 to 3 puts the next parent on row 5.
                            counter += 1; // adding space for sub sources per source hive
                            counter += 1; // adding space for sub sources per source hive
                        }
                    }

                    PanelFilteringContentPanel.ResumeLayout();

                    PanelFiltering.Visible = true;
                    PanelFiltering.Enabled = true;
                    PanelFiltering.BringToFront();

                    tracer.Success();
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
                finally
                {
                    // Unlike the other filter handlers, this one re-enables the grid every time it
                    // exits, including on first opening, while the toolbar stays disabled.
                    DataGridAuditLog.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Same steps as the level handler, using the proxy module filter collection and the
        /// subject "ProxyModules".
        /// </summary>
        private void PanelToolBarFilterProxyModulesButton_Click(object sender, EventArgs e)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    Dictionary<String, Boolean> itemsDictionary = new Dictionary<String, Boolean>();
                    if (!PanelFiltering.Visible)
                    {
                        WindowsClient.Common.AuditSystem.AuditSystem.Pause(true);

                        PanelToolBar.Enabled = false;
                        DataGridAuditLog.Enabled = false;

                        Application.DoEvents();

                        PanelFilteringSubject = "ProxyModules";
                        PanelFilteringHeaderLabel.Text = "Proxy Module Filtering";
                        PanelFilteringInformationLabel.Text = "This allows you to filter the audit notifications on proxy modules currently present in the view.";
                        PanelFilteringAddNewAsSelectedCheckBox.Checked = WindowsClient.Common.AuditSystem.AuditSystem.AuditDataFilterProxyModulesAddNewAsActive;
                    }
                    else
                    {
                        foreach (Control control in PanelFilteringContentPanel.Controls)
                        {
                            if (((control.GetType().Equals(typeof(CheckBox)))) || (control.GetType().Equals(typeof(ReadOnlyCheckBox))))
                            {
                                if (itemsDictionary.ContainsKey(((CheckBox)control).Text))
                                {
                                    itemsDictionary[((CheckBox)control).Text] = ((CheckBox)control).Checked;
                                }
                                else
                                {
                                    itemsDictionary.Add(((CheckBox)control).Text, ((CheckBox)control).Checked);
                                }
                            }
                        }
                    }

                    PanelFiltering.Left = 40;
                    PanelFiltering.Top = 20;
                    PanelFiltering.Width = this.ClientSize.Width - 80;
                    PanelFiltering.Height = this.ClientSize.Height - 40;

                    PanelFilteringContentPanel.SuspendLayout();

                    PanelFilteringContentPanel.Controls.Clear();
                    Int32 counter = 0;
                    foreach (KeyValuePair<String, Boolean> pair in WindowsClient.Common.AuditSystem.AuditSystem.AuditDataFilterProxyModules)
                    {
                        CheckBox control = new CheckBox();
                        if (itemsDictionary.ContainsKey(pair.Key))
                        {
                            control.Checked = itemsDictionary[pair.Key];
                        }
                        else
                        {
                            control.Checked = pair.Value;
                        }
                        control.Text = pair.Key;
                        if (counter < 20)
                        {
                            control.Left = 10;
                            control.Top = 10 + (counter * 25);
                            control.AutoSize = true;
                        }
                        else if (counter < 40)
                        {
                            control.Left = 210;
                            control.Top = 10 + ((counter - 20) * 25);
                            control.AutoSize = true;
                        }
                        else if (counter < 60)
                        {
                            control.Left = 410;
                            control.Top = 10 + ((counter - 40) * 25);
                            control.AutoSize = true;
                        }
                        PanelFilteringContentPanel.Controls.Add(control);
                        counter++;
                    }

                    PanelFilteringContentPanel.ResumeLayout();

                    PanelFiltering.Visible = true;
                    PanelFiltering.Enabled = true;
                    PanelFiltering.BringToFront();

                    tracer.Success();
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }
        private void PanelToolBarFilterTextInput_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is a carriage return, so pressing Enter in the text box triggers the
            // same path as clicking the filter button.
            if (e.KeyChar == 13)
            {
                PanelToolBarFilterTextButton.PerformClick();
            }
        }
        /// <summary>
        /// Turns the text box into a LIKE clause on the TextComplete column, or clears the text
        /// filter when the box is blank, then re-applies the combined filter to the grid.
        /// </summary>
        private void PanelToolBarFilterTextButton_Click(object sender, EventArgs e)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    PanelToolBar.Enabled = false;
                    Application.DoEvents();

                    // Whitespace-only input counts as empty and removes the text filter. Non-blank
                    // input is used untrimmed, so leading and trailing spaces take part in the
                    // match.
                    if (String.IsNullOrEmpty(PanelToolBarFilterTextInput.Text.Trim()))
                    {
                        WindowsClient.Common.AuditSystem.AuditSystem.AuditDataFilterTextActive = null;
                    }
                    else
                    {
                        // The value is wrapped in % wildcards so it matches anywhere in the text.
                        // For example, "50% off" becomes [TextComplete] LIKE '%50[%] off%'.
                        WindowsClient.Common.AuditSystem.AuditSystem.AuditDataFilterTextActive = String.Format("[{0}] LIKE '%{1}%'", "TextComplete", EscapeLikeValue(PanelToolBarFilterTextInput.Text));
                    }

                    // The text clause only takes effect once it is merged with the other active
                    // filters here and the grid is refreshed.
                    WindowsClient.Common.AuditSystem.AuditSystem.BuildAndApplyCombinedFilterString();
                    DataGridAuditLog.Refresh();

                    tracer.Success();
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
                finally
                {
                    // Always re-enables the toolbar, even after an error, because it was locked at
                    // the start of this handler.
                    PanelToolBar.Enabled = true;
                    Application.DoEvents();
                }
            }
        }
        /// <summary>
        /// Makes user text literal inside a quoted LIKE pattern. Brackets and the * and % wildcards
        /// are wrapped in brackets, and single quotes are doubled so they cannot close the quoted
        /// string. For example, it's [x]* becomes it''s [[]x[]][*].
        /// </summary>
        private static String EscapeLikeValue(String value)
        {
            StringBuilder builder = new StringBuilder(value.Length);
            foreach (Char character in value)
            {
                if (character == '[' || character == ']' || character == '*' || character == '%')
                {
                    builder.Append('[').Append(character).Append(']');
                }
                else if (character == '\'')
                {
                    builder.Append("''");
                }
                else
                {
                    builder.Append(character);
                }
            }
            return builder.ToString();
        }
        #endregion
    }
}
