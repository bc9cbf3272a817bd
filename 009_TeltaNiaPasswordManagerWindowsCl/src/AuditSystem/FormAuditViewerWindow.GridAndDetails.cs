/*
 * Drives the audit log viewer's grid and its details overlay. Toolbar search buttons move the grid
 * selection to the nearest row above or below whose cell 8 contains the search text. A
 * double-click on a row pauses the audit system, disables the toolbar and grid, and fills a
 * details panel from that row's cells; the panel's previous and next buttons step the selection
 * one row and refill it, and its close button resumes the audit system and hands control back to
 * the grid. A timer handler, run on the UI thread, moves arrived entries into the bound table,
 * rebuilds the filter when flagged and refreshes the counters and the vertical scrollbar. Row
 * colours come from the status and source cells during painting.
 */
namespace TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using TeltaNia.Common.Logging;

    public partial class FormAuditViewerWindow: Form
    {
        /// <summary>
        /// Moves the selection to the closest row above the current one whose cell 8 contains the
        /// search text, case-insensitively. Example: with row 5 selected and matches at rows 2, 7
        /// and 9, row 2 is chosen, because only rows with a lower index are kept and the last of
        /// them is taken.
        /// </summary>
        private void PanelToolBarSearchPreviousButton_Click(object sender, EventArgs e)
        {
            using (var performance = TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                try
                {
                    // The toolbar is disabled while the search runs so a second click cannot start
                    // another search; DoEvents lets the disabled state paint before the scan.
                    PanelToolBar.Enabled = false;
                    Application.DoEvents();

                    var searchText = PanelToolBarSearchTextInput.Text;
                    if (!string.IsNullOrEmpty(searchText))
                    {
                        // The search starts from 0 unless a selected row with index 1 or more
                        // exists; with row 0 or nothing selected, no row has a lower index and
                        // nothing changes.
                        var currentRowIndex = 0;
                        if (DataGridAuditLog.SelectedRows != null && DataGridAuditLog.SelectedRows.Count > 0 && DataGridAuditLog.SelectedRows[0].Index - 1 >= 0 && DataGridAuditLog.SelectedRows[0].Index < DataGridAuditLog.RowCount)
                        {
                            currentRowIndex = DataGridAuditLog.SelectedRows[0].Index;
                        }

                        // The filter reads the text box again rather than searchText and converts
                        // each row's cell 8 value to a string for the match.
                        var rows = DataGridAuditLog.Rows.Cast<DataGridViewRow>().Where(x => x.Cells[8].Value.ToString().IndexOf(PanelToolBarSearchTextInput.Text, StringComparison.InvariantCultureIgnoreCase) >= 0 && x.Index < currentRowIndex);
                        if (rows != null && rows.Any())
                        {
                            // Last() gives the match with the highest index below the start row,
                            // which is the nearest one above it.
                            var selectedRow = rows.Last();
                            if (selectedRow != null)
                            {
                                selectedRow.Selected = true;
                                // Scrolls so the newly selected row becomes the first visible row
                                // of the grid.
                                DataGridAuditLog.FirstDisplayedScrollingRowIndex = DataGridAuditLog.SelectedRows[0].Index;
                            }
                        }
                    }
                    else
                    {
                        // An empty search box clears any selection instead of searching.
                        DataGridAuditLog.ClearSelection();
                    }

                    DataGridAuditLog.Refresh();

                    performance.Success();
                }
                catch (Exception exception)
                {
                    Logger.Error("An Exception occurred!", exception);
                }
                finally
                {
                    // Runs even after a logged exception, so the toolbar is never left disabled by
                    // a failed search.
                    PanelToolBar.Enabled = true;
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Mirror of the previous-search handler: keeps matching rows with a higher index than the
        /// start row and takes the first. Example: with row 5 selected and matches at rows 2, 7 and
        /// 9, row 7 is chosen.
        /// </summary>
        private void PanelToolBarSearchNextButton_Click(object sender, EventArgs e)
        {
            using (var performance = TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                try
                {
                    PanelToolBar.Enabled = false;
                    Application.DoEvents();

                    var searchText = PanelToolBarSearchTextInput.Text;
                    if (!string.IsNullOrEmpty(searchText))
                    {
                        var currentRowIndex = 0;
                        // As in the previous search, the start index stays 0 unless the selected
                        // row's index is at least 1.
                        if (DataGridAuditLog.SelectedRows != null && DataGridAuditLog.SelectedRows.Count > 0 && DataGridAuditLog.SelectedRows[0].Index - 1 >= 0 && DataGridAuditLog.SelectedRows[0].Index < DataGridAuditLog.RowCount)
                        {
                            currentRowIndex = DataGridAuditLog.SelectedRows[0].Index;
                        }

                        var rows = DataGridAuditLog.Rows.Cast<DataGridViewRow>().Where(x => x.Cells[8].Value.ToString().IndexOf(PanelToolBarSearchTextInput.Text, StringComparison.InvariantCultureIgnoreCase) >= 0 && x.Index > currentRowIndex);
                        if (rows != null && rows.Any())
                        {
                            // First() gives the match with the lowest index above the start row,
                            // which is the nearest one below it.
                            var selectedRow = rows.First();
                            if (selectedRow != null)
                            {
                                selectedRow.Selected = true;
                                DataGridAuditLog.FirstDisplayedScrollingRowIndex = DataGridAuditLog.SelectedRows[0].Index;
                            }
                        }
                    }
                    else
                    {
                        DataGridAuditLog.ClearSelection();
                    }

                    DataGridAuditLog.Refresh();

                    performance.Success();
                }
                catch (Exception exception)
                {
                    Logger.Error("An Exception occurred!", exception);
                }
                finally
                {
                    PanelToolBar.Enabled = true;
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Closes the details overlay opened by a double-click, undoing what that handler did: the
        /// audit system is resumed, and the toolbar and grid are enabled again.
        /// </summary>
        private void PanelDetailsCloseButton_Click(object sender, EventArgs e)
        {
            using (var performance = TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                try
                {
                    PanelDetails.Enabled = false;
                    PanelDetails.TabStop = false;

                    // Pairs with the Pause(true) call in the double-click handler.
                    AuditSystem.Resume(true);

                    performance.Success();
                }
                catch (Exception exception)
                {
                    Logger.Warn("An Exception occurred!", exception);
                }
                finally
                {
                    // These steps sit in finally so the grid and toolbar come back and the panel
                    // hides even when Resume throws; that failure is only logged as a warning.
                    PanelToolBar.Enabled = true;
                    DataGridAuditLog.Enabled = true;
                    PanelDetails.Visible = false;
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Shows the row after the selected one in the details panel. The panel is disabled during
        /// the step so repeated clicks are not handled mid-update.
        /// </summary>
        private void PanelDetailsViewNextButton_Click(object sender, EventArgs e)
        {
            using (var performance = TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                try
                {
                    PanelDetails.Enabled = false;

                    var method = "RequestNextIdFromRows";
                    if (method.Equals("RequestNextIdFromRows"))
                    {
                        try
                        {
                            // Acts only when a row is selected and another row follows it; on the
                            // last row the click does nothing, and any exception in this block is
                            // swallowed.
                            if (DataGridAuditLog.SelectedRows != null && DataGridAuditLog.SelectedRows.Count > 0 && DataGridAuditLog.SelectedRows[0].Index >= 0 && DataGridAuditLog.SelectedRows[0].Index + 1 < DataGridAuditLog.RowCount)
                            {
                                var selInd = DataGridAuditLog.SelectedRows[0].Index;
                                var selRow = DataGridAuditLog.Rows[selInd];
                                var nextRow = DataGridAuditLog.Rows[++selInd];
                                // The details are refilled before selecting the row, and the new
                                // selection becomes the start point of the next click. Example:
                                // with row 3 selected, row 4 is shown and selected.
                                UpdateAuditEntryDetailsControls(nextRow);
                                nextRow.Selected = true;
                            }
                        }
                        catch
                        {
                        }
                    }
                    else if (method.Equals("RequestNextIdInLoop"))
                    {
                        var sCurrentId = PanelDetailsContentPanelIdValueLabel.Text;
                        DataGridViewRow gridViewRow = null;
                        var ret = false;
                        var iNextId = 0;
                        if (!string.IsNullOrEmpty(sCurrentId) && TeltaNia.Common.Util.StringUtil.ContainsOnlyNumbers(sCurrentId) && (ret = int.TryParse(sCurrentId, out iNextId)))
                        {
                            for (var i = 1; i <= 1000; i++)
                            {
                                var sNextId = (iNextId + i).ToString("D08");

                                try
                                {
                                    gridViewRow = DataGridAuditLog.Rows.OfType<DataGridViewRow>().Where(x => x.Cells[0].Value.ToString().Equals(sNextId)).ToArray()[0];
                                    if (gridViewRow != null && gridViewRow.Cells.Count == 9)
                                    {
                                        UpdateAuditEntryDetailsControls(gridViewRow);
                                        gridViewRow.Selected = true;
                                        break;
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }

                    performance.Success();
                }
                catch (Exception exception)
                {
                    Logger.Warn("An Exception occurred!", exception);
                }
                finally
                {
                    PanelDetails.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Shows the row before the selected one in the details panel, the counterpart of the
        /// next-row handler.
        /// </summary>
        private void PanelDetailsViewPreviousButton_Click(object sender, EventArgs e)
        {
            using (var performance = TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                try
                {
                    PanelDetails.Enabled = false;

                    var method = "RequestNextIdFromRows";
                    if (method.Equals("RequestNextIdFromRows"))
                    {
                        try
                        {
                            // Requires the selected row's index to be at least 1, so on row 0 the
                            // click does nothing; otherwise, for example, row 3 selected shows and
                            // selects row 2.
                            if (DataGridAuditLog.SelectedRows != null && DataGridAuditLog.SelectedRows.Count > 0 && DataGridAuditLog.SelectedRows[0].Index - 1 >= 0 && DataGridAuditLog.SelectedRows[0].Index < DataGridAuditLog.RowCount)
                            {
                                var selInd = DataGridAuditLog.SelectedRows[0].Index;
                                var selRow = DataGridAuditLog.Rows[selInd];
                                var nextRow = DataGridAuditLog.Rows[--selInd];
                                UpdateAuditEntryDetailsControls(nextRow);
                                nextRow.Selected = true;
                            }
                        }
                        catch
                        {
                        }
                    }
                    else if (method.Equals("RequestNextIdInLoop"))
                    {
                        var sCurrentId = PanelDetailsContentPanelIdValueLabel.Text;
                        DataGridViewRow gridViewRow = null;
                        var ret = false;
                        var iNextId = 0;
                        if (!string.IsNullOrEmpty(sCurrentId) && TeltaNia.Common.Util.StringUtil.ContainsOnlyNumbers(sCurrentId) && (ret = int.TryParse(sCurrentId, out iNextId)))
                        {
                            for (var i = 1; i <= 1000; i++)
                            {
                                if (iNextId - 1 >= 0)
                                {
                                    var sNextId = (iNextId - i).ToString("D08");

                                    try
                                    {
                                        gridViewRow = DataGridAuditLog.Rows.OfType<DataGridViewRow>().Where(x => x.Cells[0].Value.ToString().Equals(sNextId)).ToArray()[0];
                                        if (gridViewRow != null && gridViewRow.Cells.Count == 9)
                                        {
                                            UpdateAuditEntryDetailsControls(gridViewRow);
                                            gridViewRow.Selected = true;
                                            break;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }

                    performance.Success();
                }
                catch (Exception exception)
                {
                    Logger.Warn("An Exception occurred!", exception);
                }
                finally
                {
                    PanelDetails.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Keeps the details overlay sized to the form and stretches its value labels to the
        /// content panel. Uses the same numbers as the double-click handler, so a resized form
        /// matches a freshly opened panel.
        /// </summary>
        private void PanelDetails_Resize(object sender, EventArgs e)
        {
            using (var performance = TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                try
                {
                    PanelDetailsContentPanel.SuspendLayout();
                    PanelDetails.Left = 40;
                    PanelDetails.Top = 20;
                    // The panel keeps a 40 pixel margin left and right and 20 top and bottom.
                    // Example: a client area of 1000 by 700 gives a panel of 920 by 660 at (40,
                    // 20).
                    PanelDetails.Width = ClientSize.Width - 80;
                    PanelDetails.Height = ClientSize.Height - 40;
                    // Each value label runs from its own left edge to 30 pixels short of the
                    // content panel's right edge; the group and text labels also fill the height
                    // to 30 pixels above the bottom.
                    PanelDetailsContentPanelIdValueLabel.Width = PanelDetailsContentPanel.ClientSize.Width - PanelDetailsContentPanelIdValueLabel.Left - 30;
                    PanelDetailsContentPanelGroupValueLabel.Width = PanelDetailsContentPanel.ClientSize.Width - PanelDetailsContentPanelGroupValueLabel.Left - 30;
                    PanelDetailsContentPanelGroupValueLabel.Height = PanelDetailsContentPanel.ClientSize.Height - PanelDetailsContentPanelGroupValueLabel.Top - 30;
                    PanelDetailsContentPanelTimeValueLabel.Width = PanelDetailsContentPanel.ClientSize.Width - PanelDetailsContentPanelTimeValueLabel.Left - 30;
                    PanelDetailsContentPanelLevelValueLabel.Width = PanelDetailsContentPanel.ClientSize.Width - PanelDetailsContentPanelLevelValueLabel.Left - 30;
                    PanelDetailsContentPanelStatusValueLabel.Width = PanelDetailsContentPanel.ClientSize.Width - PanelDetailsContentPanelStatusValueLabel.Left - 30;
                    PanelDetailsContentPanelSourceValueLabel.Width = PanelDetailsContentPanel.ClientSize.Width - PanelDetailsContentPanelSourceValueLabel.Left - 30;
                    PanelDetailsContentPanelSubSourceValueLabel.Width = PanelDetailsContentPanel.ClientSize.Width - PanelDetailsContentPanelSubSourceValueLabel.Left - 30;
                    PanelDetailsContentPanelProxyModuleValueLabel.Width = PanelDetailsContentPanel.ClientSize.Width - PanelDetailsContentPanelProxyModuleValueLabel.Left - 30;
                    PanelDetailsContentPanelTextValueLabel.Width = PanelDetailsContentPanel.ClientSize.Width - PanelDetailsContentPanelTextValueLabel.Left - 30;
                    PanelDetailsContentPanelTextValueLabel.Height = PanelDetailsContentPanel.ClientSize.Height - PanelDetailsContentPanelTextValueLabel.Top - 30;
                    PanelDetailsContentPanel.ResumeLayout();
                    performance.Success();
                }
                catch (Exception exception)
                {
                    Logger.Warn("An Exception occurred!", exception);
                }
                finally
                {
                    // The details panel is enabled in finally, so it ends enabled whether or not
                    // the layout succeeded.
                    PanelDetails.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Colours each row before it is painted. The status in cell 4 is tested first and the
        /// source in cell 5 only when no status matched, so a Deny row whose source is AuditSystem
        /// is painted as Deny.
        /// </summary>
        private void DataGridAuditLog_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {

            if (DataGridAuditLog.Rows[e.RowIndex].Cells[4].Value.ToString().Equals("Allow"))
            {
                // Allow sets only the background, so the row keeps whatever text colour it already
                // had.
                DataGridAuditLog.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.MediumSpringGreen;
            }

            else if (DataGridAuditLog.Rows[e.RowIndex].Cells[4].Value.ToString().Equals("Deny"))
            {
                DataGridAuditLog.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.OrangeRed;
                DataGridAuditLog.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.White;
            }

            else if (DataGridAuditLog.Rows[e.RowIndex].Cells[4].Value.ToString().Equals("Uncertain"))
            {
                DataGridAuditLog.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.Orange;
                DataGridAuditLog.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.Black;
            }

            else if (DataGridAuditLog.Rows[e.RowIndex].Cells[4].Value.ToString().Equals("Breach"))
            {
                DataGridAuditLog.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.Black;
                DataGridAuditLog.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.White;
            }

            else if (DataGridAuditLog.Rows[e.RowIndex].Cells[5].Value.ToString().Equals("AuditSystem"))
            {
                // Rows matching none of the tests get no style change here and keep their current
                // colours.
                DataGridAuditLog.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.SlateGray;
                DataGridAuditLog.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.White;
            }
        }

        /// <summary>
        /// Shows a message box only for data errors that carry an exception and happen while
        /// committing a value; other error contexts are left alone.
        /// </summary>
        private void DataGridAuditLog_DataError_OBSELETE(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.Exception != null && e.Context == DataGridViewDataErrorContexts.Commit)
            {
                var errMessage = "DataGridAuditLog_DataError";
                MessageBox.Show(errMessage);
            }
        }

        /// <summary>
        /// Turns off wheel scrolling when the configuration option exists, is not null and equals
        /// "True"; when the option is missing, wheel scrolling works as usual.
        /// </summary>
        private void DataGridAuditLog_MouseWheel(object sender, EventArgs e)
        {
            // The cast relies on the wheel event arguments being HandledMouseEventArgs; setting
            // Handled stops the grid from scrolling for that wheel event.
            if (TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.ConfigOptionExistAndIsNotNull("BrowserWindowAuditViewer-DisplayOptions-DataGridView-DisableMouseWheelEvent") && TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-DataGridView-DisableMouseWheelEvent"].Equals("True"))
            {
                ((HandledMouseEventArgs)e).Handled = true;
            }
        }

        /// <summary>
        /// Handles only constraint violations: the row and the cell are marked with error text and
        /// the exception is not rethrown. Any other data error keeps the grid's default handling.
        /// </summary>
        private void DataGridAuditLog_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.Exception is ConstraintException)
            {
                var view = (DataGridView)sender;
                view.Rows[e.RowIndex].ErrorText = "[Exception]";
                view.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = "[Exception]";
                // Without this the grid would raise the constraint exception after the handler
                // returns.
                e.ThrowException = false;
            }
        }

        /// <summary>
        /// Opens the details overlay for the double-clicked row. The audit system is paused and the
        /// toolbar and grid are disabled until the close button reverses both.
        /// </summary>
        private void DataGridAuditLog_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            using (var performance = TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                try
                {
                    var row = new Dictionary<string, bool>();
                    // A row index below 0 is the column header row, which has no entry to show.
                    if (e.RowIndex < 0)
                    {
                        return;
                    }

                    // Paused before the panel opens; the close handler's Resume(true) is its
                    // counterpart.
                    AuditSystem.Pause(true);

                    // Disabling the toolbar and grid leaves the details panel as the only part of
                    // the form that takes input.
                    PanelToolBar.Enabled = false;
                    DataGridAuditLog.Enabled = false;
                    Application.DoEvents();

                    PanelDetails.SuspendLayout();
                    PanelDetails.Left = 40;
                    PanelDetails.Top = 20;
                    // Same geometry as the resize handler: 40 pixels of margin left and right and
                    // 20 top and bottom.
                    PanelDetails.Width = ClientSize.Width - 80;
                    PanelDetails.Height = ClientSize.Height - 40;
                    PanelDetails.ResumeLayout();

                    PanelDetailsContentPanel.SuspendLayout();
                    PanelDetailsContentPanelIdValueLabel.Width = PanelDetailsContentPanel.ClientSize.Width - PanelDetailsContentPanelIdValueLabel.Left - 30;
                    // Borders are removed so the value labels read as plain text inside the panel.
                    PanelDetailsContentPanelIdValueLabel.BorderStyle = BorderStyle.None;
                    PanelDetailsContentPanelGroupValueLabel.Width = PanelDetailsContentPanel.ClientSize.Width - PanelDetailsContentPanelGroupValueLabel.Left - 30;
                    PanelDetailsContentPanelGroupValueLabel.Height = PanelDetailsContentPanel.ClientSize.Height - PanelDetailsContentPanelGroupValueLabel.Top - 30;
                    PanelDetailsContentPanelGroupValueLabel.BorderStyle = BorderStyle.None;
                    PanelDetailsContentPanelTimeValueLabel.Width = PanelDetailsContentPanel.ClientSize.Width - PanelDetailsContentPanelTimeValueLabel.Left - 30;
                    PanelDetailsContentPanelTimeValueLabel.BorderStyle = BorderStyle.None;
                    PanelDetailsContentPanelLevelValueLabel.Width = PanelDetailsContentPanel.ClientSize.Width - PanelDetailsContentPanelLevelValueLabel.Left - 30;
                    PanelDetailsContentPanelLevelValueLabel.BorderStyle = BorderStyle.None;
                    PanelDetailsContentPanelStatusValueLabel.Width = PanelDetailsContentPanel.ClientSize.Width - PanelDetailsContentPanelStatusValueLabel.Left - 30;
                    PanelDetailsContentPanelStatusValueLabel.BorderStyle = BorderStyle.None;
                    PanelDetailsContentPanelSourceValueLabel.Width = PanelDetailsContentPanel.ClientSize.Width - PanelDetailsContentPanelSourceValueLabel.Left - 30;
                    PanelDetailsContentPanelSourceValueLabel.BorderStyle = BorderStyle.None;
                    PanelDetailsContentPanelSubSourceValueLabel.Width = PanelDetailsContentPanel.ClientSize.Width - PanelDetailsContentPanelSubSourceValueLabel.Left - 30;
                    PanelDetailsContentPanelSubSourceValueLabel.BorderStyle = BorderStyle.None;
                    PanelDetailsContentPanelProxyModuleValueLabel.Width = PanelDetailsContentPanel.ClientSize.Width - PanelDetailsContentPanelProxyModuleValueLabel.Left - 30;
                    PanelDetailsContentPanelProxyModuleValueLabel.BorderStyle = BorderStyle.None;
                    PanelDetailsContentPanelTextValueLabel.Width = PanelDetailsContentPanel.ClientSize.Width - PanelDetailsContentPanelTextValueLabel.Left - 30;
                    PanelDetailsContentPanelTextValueLabel.Height = PanelDetailsContentPanel.ClientSize.Height - PanelDetailsContentPanelTextValueLabel.Top - 30;
                    PanelDetailsContentPanelTextValueLabel.BorderStyle = BorderStyle.None;

                    var selectedRow = DataGridAuditLog.Rows[e.RowIndex];
                    // The details are filled only for a row with exactly 10 cells, since
                    // UpdateAuditEntryDetailsControls reads cells 0 through 9.
                    if (selectedRow != null && selectedRow.Cells.Count == 10)
                    {
                        UpdateAuditEntryDetailsControls(selectedRow);
                    }

                    PanelDetailsContentPanel.ResumeLayout();

                    // Shown, enabled, raised above the grid and focused so keyboard input goes to
                    // the panel instead of the disabled grid.
                    PanelDetails.Visible = true;
                    PanelDetails.Enabled = true;
                    PanelDetails.BringToFront();
                    PanelDetails.TabStop = true;
                    PanelDetails.Focus();

                    performance.Success();
                }
                catch (Exception exception)
                {
                    Logger.Warn("An Exception occurred!", exception);
                }
            }
        }

        // MAIN
        #region Private

        private void UpdateGridAndCounterValues()
        {
            // Refreshes the total and filtered counters and the grid's vertical scrollbar. Every
            // exception, including one from the scrollbar lookup, is ignored.
            try
            {
                // Called from other threads, so it re-invokes itself on the UI thread and returns;
                // the second call then finds InvokeRequired false and does the work.
                if (InvokeRequired)
                {
                    Invoke((MethodInvoker)(() => { UpdateGridAndCounterValues(); }));
                    return;
                }

                // update total entry count
                PanelToolBarTotalCountValueLabel.Text = (AuditSystem.AuditDataTable.Rows.Count + AuditSystem.AuditDataTablePause.Rows.Count).ToString("N0");

                // The old text is kept to see whether the filtered count changed. Counts use the
                // N0 format, so under a culture with comma grouping 12345 is shown as "12,345".
                var oldFilteretdCountText = PanelToolBarFilteredCountValueLabel.Text;
                PanelToolBarFilteredCountValueLabel.Text = DataGridAuditLog.Rows.Count.ToString("N0");

                // update DataGridAuditLog control ONLY, when filtered count changes
                if (!oldFilteretdCountText.Equals(PanelToolBarFilteredCountValueLabel.Text))
                {
                    DataGridAuditLog.Refresh();
                }

                // First() throws when the grid holds no VScrollBar; the method's catch ignores
                // that, so the scrollbar step is skipped.
                var dataGridScrollbar = DataGridAuditLog.Controls.OfType<VScrollBar>().First();
                if (dataGridScrollbar != null)
                {
                    if (!dataGridScrollbar.Visible)
                    {
                        // Shows the scrollbar once the rows fill the visible height. Example: a
                        // client height of 400 and a row height of 22 give 400 / 22 = 18 in
                        // integer division, so the bar appears at 18 rows.
                        if (DataGridAuditLog.Rows.Count >= (DataGridAuditLog.ClientSize.Height / DataGridAuditLog.RowTemplate.Height))
                        {
                            dataGridScrollbar.Visible = true;
                            dataGridScrollbar.Enabled = DataGridAuditLog.Enabled;
                            dataGridScrollbar.PerformLayout();
                            Application.DoEvents();
                            // The form's Enabled is switched off and back on after the bar is
                            // shown, so the form ends enabled.
                            Enabled = false;
                            Enabled = true;
                        }
                    }
                    else
                    {
                        dataGridScrollbar.PerformLayout();
                    }
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Sets a button's Enabled state from any thread by re-invoking itself on the UI thread;
        /// any exception is ignored.
        /// </summary>
        private void SetButtonStatus(Button button, bool enabled)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke((MethodInvoker)(() => { SetButtonStatus(button, enabled); }));
                    return;
                }
                button.Enabled = enabled;
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Sets the status label and buttons from two configuration flags: activated and not paused
        /// gives Started, activated and paused gives Paused, and anything else gives Stopped.
        /// </summary>
        private void UpdateStatusControls()
        {
            using (var performance = TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                try
                {
                    // In the started state the pause button offers Pause; in the paused state it
                    // offers Resume, and both states offer Stop.
                    if (TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.LogToAuditSystemActivated && !TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.LogToAuditSystemPaused)
                    {
                        PanelToolBarStatusValueLabel.Text = "Started";
                        PanelToolBarStatusValueLabel.ForeColor = Color.ForestGreen;
                        PanelToolBarStatusStartStopButton.Text = "Stop";
                        PanelToolBarStatusPauseResumeButton.Text = "Pause";
                        PanelToolBarStatusPauseResumeButton.Enabled = true;
                        PanelToolBarStatusPauseResumeButton.Visible = true;
                        PanelToolBarCreateMarkButton.Enabled = true;
                    }

                    else if (TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.LogToAuditSystemActivated && TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.LogToAuditSystemPaused)
                    {
                        PanelToolBarStatusValueLabel.Text = "Paused";
                        PanelToolBarStatusValueLabel.ForeColor = Color.Orange;
                        PanelToolBarStatusStartStopButton.Text = "Stop";
                        PanelToolBarStatusPauseResumeButton.Text = "Resume";
                        PanelToolBarStatusPauseResumeButton.Enabled = true;
                        PanelToolBarStatusPauseResumeButton.Visible = true;
                        PanelToolBarCreateMarkButton.Enabled = true;
                    }

                    else
                    {
                        // When stopped, the pause button is hidden and disabled and the start/stop
                        // button offers Start.
                        PanelToolBarStatusValueLabel.Text = "Stopped";
                        PanelToolBarStatusValueLabel.ForeColor = Color.Red;
                        PanelToolBarStatusStartStopButton.Text = "Start";
                        PanelToolBarStatusPauseResumeButton.Text = "Pause";
                        PanelToolBarStatusPauseResumeButton.Enabled = false;
                        PanelToolBarStatusPauseResumeButton.Visible = false;
                    }

                    // Runs after whichever branch was taken, so the mark button ends enabled in
                    // all three states, including Stopped.
                    PanelToolBarCreateMarkButton.Enabled = true;

                    performance.Success();
                }
                catch (Exception exception)
                {
                    Logger.Error("An Exception occurred!", exception);
                }
            }
        }

        /// <summary>
        /// Copies one grid row into the detail labels: cells 0 to 7 map one to one onto the id,
        /// group, time, level, status, source, sub-source and proxy module labels, cell 8 is
        /// skipped, and cell 9 supplies the text. A row with fewer than 10 cells, or a null cell
        /// value, ends in the logged exception.
        /// </summary>
        private void UpdateAuditEntryDetailsControls(DataGridViewRow oDataGridViewRow)
        {
            using (var performance = TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                try
                {
                    PanelDetailsContentPanelIdValueLabel.Text = oDataGridViewRow.Cells[0].Value.ToString();
                    PanelDetailsContentPanelGroupValueLabel.Text = oDataGridViewRow.Cells[1].Value.ToString();
                    PanelDetailsContentPanelTimeValueLabel.Text = oDataGridViewRow.Cells[2].Value.ToString();
                    PanelDetailsContentPanelLevelValueLabel.Text = oDataGridViewRow.Cells[3].Value.ToString();
                    PanelDetailsContentPanelStatusValueLabel.Text = oDataGridViewRow.Cells[4].Value.ToString();
                    PanelDetailsContentPanelSourceValueLabel.Text = oDataGridViewRow.Cells[5].Value.ToString();
                    PanelDetailsContentPanelSubSourceValueLabel.Text = oDataGridViewRow.Cells[6].Value.ToString();
                    PanelDetailsContentPanelProxyModuleValueLabel.Text = oDataGridViewRow.Cells[7].Value.ToString();
                    var text = oDataGridViewRow.Cells[9].Value.ToString();
                    // Line feeds become the platform line break so the multi-line label shows the
                    // entry's lines.
                    text = text.Replace("\n", Environment.NewLine);
                    // Entries starting with "Option " or "BrowseRestriction ", or containing one
                    // of the listed "Option ...: [" markers, get their bracketed parts split onto
                    // separate lines.
                    if (text.ToString().StartsWith("Option ") || text.ToString().StartsWith("BrowseRestriction ") || text.ToString().Contains("Option ChromiumWebBrowser: [") || text.ToString().Contains("Option Browser: [") || text.ToString().Contains("Option Frame: [") || text.ToString().Contains("Option NewFrame: [") || text.ToString().Contains("Option OldFrame: [") || text.ToString().Contains("Option RequestInfo: [") || text.ToString().Contains("Option Request: [") || text.ToString().Contains("Option Response: ["))
                    {
                        // Example: "Option Request: [a], [b]" first becomes "Option Request:"
                        // followed by the lines "    [a]," and "    [b]", and the next replacement
                        // removes the comma after "[a]". Braces preceded by a space also start a
                        // new line.
                        text = text.Replace(" [", Environment.NewLine + "    [");
                        text = text.Replace("],", "]");
                        text = text.Replace(" {", Environment.NewLine + "{");
                        PanelDetailsContentPanelTextValueLabel.Text = text;
                    }
                    else if (oDataGridViewRow.Cells[3].Value.ToString().Equals("Insight"))
                    {
                        // Insight entries and all other entries are shown with only the line feed
                        // change applied.
                        PanelDetailsContentPanelTextValueLabel.Text = text;
                    }
                    else
                    {
                        PanelDetailsContentPanelTextValueLabel.Text = text.ToString();
                    }

                    performance.Success();
                }
                catch (Exception exception)
                {
                    Logger.Error("An Exception occurred!", exception);
                }

            }
        }

        /// <summary>
        /// Timer handler that keeps the grid current: it rebinds the grid when needed, moves
        /// arrived entries into the bound table, reapplies the filter when flagged and then
        /// refreshes counters and scrollbar.
        /// </summary>
        private void TimerUpdateGridAndCounterValuesEventProcessor(object sender, EventArgs eventArgs)
        {
            using (var performance = TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                try
                {
                    // Timer ticks may arrive off the UI thread, so the handler re-invokes itself
                    // there before touching controls or the bound table.
                    if (InvokeRequired)
                    {
                        Invoke((MethodInvoker)(() => { TimerUpdateGridAndCounterValuesEventProcessor(sender, eventArgs); }));
                        return;
                    }

                    // Runs only while logging is enabled, activated and paused by code and the
                    // grid is still bound to AuditDataTableDumm. After the rebind below the grid
                    // is no longer bound to that table, so this block does not run again until
                    // something binds it back.
                    if (TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.LogToAuditSystemEnabled && TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.LogToAuditSystemActivated && TeltaNia.PasswordManager.WindowsClient.Common.Configuration.Config.LogToAuditSystemPausedByCode && DataGridAuditLog.DataSource == AuditSystem.AuditDataTableDumm)
                    {
                        DataGridAuditLog.DataSource = AuditSystem.AuditDataTable;
                        // The Resume followed straight away by Pause leaves the audit system
                        // paused, as it was before the rebind.
                        AuditSystem.Resume(true);
                        AuditSystem.Pause(true);
                        UpdateStatusControls();

                        // The toolbar and grid are enabled again once the grid shows the real
                        // table.
                        PanelToolBar.Enabled = true;
                        DataGridAuditLog.Enabled = true;
                        Application.DoEvents();
                    }

                    // Entries flushed on the browser handlers' threads reach the bound table here.
                    AuditSystem.MoveArrivedEntries();

                    // The combined filter is rebuilt only when the audit system flags it, not on
                    // every tick.
                    if (AuditSystem.AuditDataFilterNeedsRebuild)
                    {
                        AuditSystem.BuildAndApplyCombinedFilterString();
                    }

                    // Runs after entries were moved and the filter applied, so the counters
                    // reflect this tick's data.
                    UpdateGridAndCounterValues();

                    Application.DoEvents();
                }
                catch (Exception exception)
                {
                    Logger.Error("An Exception occurred!", exception);
                }
            }
        }

        /// <summary>
        /// Scrollbars are reset to both directions after every completed data binding, including
        /// each rebind by the timer.
        /// </summary>
        private void DataGridAuditLog_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            DataGridAuditLog.ScrollBars = ScrollBars.Both;
        }

        private void DataGridAuditLog_ControlAdded(object sender, ControlEventArgs e)
        {
        }

        private void DataGridAuditLog_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
        }

        /// <summary>
        /// Relayout after rows are added lets the grid recompute its scrollbars for the new row
        /// count.
        /// </summary>
        private void DataGridAuditLog_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            DataGridAuditLog.PerformLayout();
        }
        #endregion
    }
}
