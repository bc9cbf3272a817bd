/*
 * Handles the audit viewer's filtering panel and toolbar buttons. Select-all and select-none
 * toggle the checkboxes in the content panel according to the current PanelFilteringSubject. Save
 * copies the checkbox states into the matching AuditSystem filter dictionary and rebuilds that
 * subject's OR-joined filter expression (or null). It then calls
 * AuditSystem.BuildAndApplyCombinedFilterString and Resume(true), and reselects the previously
 * selected row or the nearest one. Cancel only resumes, and both Save and Cancel close the panel.
 * The toolbar handlers create a mark, clear the log after a confirmation when auditing is active,
 * and search the grid's ninth column.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using TeltaNia.PasswordManager.WindowsClient.Common.WinFormControls;
using System.Data;
using log4net;

namespace TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem
{
    public partial class FormAuditViewerWindow : Form
    {
        #region Logging

        // The logger is declared in FormAuditViewerWindow.Logger.cs.

        #endregion Logging

        #region Fitering

        private void PanelFilteringSelectAllButton_Click(object sender, EventArgs e)
        {
            // The tracer wraps the handler and is marked successful only when the body finishes.
            // Any exception is logged instead of reaching the UI thread.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // The flag stays true unless the option exists and equals "False" in any
                    // letter case. Any other value, or a missing option, keeps the AuditSystem
                    // checkbox pinned on.
                    bool bAlwaysAddAuditSystemEvents = true;
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-LogToAuditSystem-AlwaysDisplayAuditSystemEvents")
                        && Config.WindowsClientConfigOptions["BrowserWindow-LogToAuditSystem-AlwaysDisplayAuditSystemEvents"].Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        bAlwaysAddAuditSystemEvents = false;
                    }

                    // Each branch handles one subject. A subject with no branch here, such as
                    // "Levels", leaves the checkboxes as they are.
                    if (PanelFilteringSubject.Equals("Statuses"))
                    {
                        foreach (Control control in PanelFilteringContentPanel.Controls)
                        {
                            // The exact runtime type is compared, so a control of any other
                            // CheckBox-derived type is not touched.
                            if (control.GetType().Equals(typeof(CheckBox))
                                || control.GetType().Equals(typeof(ReadOnlyCheckBox)))
                            {
                                ((CheckBox)control).Checked = true;
                            }
                        }
                    }
                    else if (PanelFilteringSubject.Equals("Sources"))
                    {
                        // The flag is not consulted for Sources, so every checkbox, including
                        // AuditSystem, is simply checked.
                        foreach (Control control in PanelFilteringContentPanel.Controls)
                        {
                            if (control.GetType().Equals(typeof(CheckBox))
                                || control.GetType().Equals(typeof(ReadOnlyCheckBox)))
                            {
                                ((CheckBox)control).Checked = true;
                            }
                        }
                    }
                    else if (PanelFilteringSubject.Equals("SubSources"))
                    {
                        // For SubSources the panel holds parent and child checkboxes. Parent
                        // checkboxes are never changed here, and only children whose parent is
                        // checked get checked.
                        foreach (Control control in PanelFilteringContentPanel.Controls)
                        {
                            if (control.GetType().Equals(typeof(CheckBox))
                                || control.GetType().Equals(typeof(ReadOnlyCheckBox)))
                            {
                                // When the flag is on, the AuditSystem checkbox is always checked,
                                // whatever its tag says.
                                if (bAlwaysAddAuditSystemEvents && ((CheckBox)control).Text.Equals("AuditSystem"))
                                {
                                    ((CheckBox)control).Checked = true;
                                }
                                else
                                {
                                    // A child's tag has the form "Child;<parent text>". Tags
                                    // without that prefix, such as parent tags, fall through and
                                    // are left unchanged.
                                    string sCtrlTag = ((CheckBox)control).Tag.ToString();
                                    if (!string.IsNullOrEmpty(sCtrlTag) && sCtrlTag.StartsWith("Child;"))
                                    {
                                        // "Child;" is six characters long, so a tag of
                                        // "Child;Browser" gives the parent name "Browser".
                                        string sParentName = sCtrlTag.Substring(6);
                                        bool bParentChecked = false;
                                        // This is a full inner scan of the panel for each child,
                                        // matching a checkbox whose tag starts with "Parent" and
                                        // whose text equals the parent name.
                                        foreach (Control controlx in PanelFilteringContentPanel.Controls)
                                        {
                                            // Only the parent checkbox of this name sets
                                            // bParentChecked.
                                            if ((controlx.GetType().Equals(typeof(CheckBox))
                                                || controlx.GetType().Equals(typeof(ReadOnlyCheckBox)))
                                                      && controlx.Tag.ToString().StartsWith("Parent")
                                                      && controlx.Text.Equals(sParentName))
                                            {
                                                // If several parents match, the last one scanned
                                                // decides.
                                                bParentChecked = ((CheckBox)controlx).Checked;
                                            }
                                        }
                                        // Children of an unchecked parent keep their current
                                        // state, so select-all never enables a sub-source whose
                                        // source is off.
                                        if (bParentChecked)
                                        {
                                            ((CheckBox)control).Checked = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (PanelFilteringSubject.Equals("ProxyModules"))
                    {
                        // ProxyModules checkboxes are all checked with no exceptions.
                        foreach (Control control in PanelFilteringContentPanel.Controls)
                        {
                            if (control.GetType().Equals(typeof(CheckBox))
                                || control.GetType().Equals(typeof(ReadOnlyCheckBox)))
                            {
                                ((CheckBox)control).Checked = true;
                            }
                        }
                    }

                    // Success is only reported when no exception occurred while setting the
                    // checkboxes.
                    tracer.Success();
                }
                catch (Exception ex)
                {
                    // The checkbox changes made before the failure stay in place. Nothing is
                    // written to the AuditSystem until Save is pressed.
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }

        /// <summary>
        /// Mirrors the select-all handler, but clears checkboxes. As there, only the panel controls
        /// change, and the filter itself is applied only by Save.
        /// </summary>
        private void PanelFilteringSelectNoneButton_Click(object sender, EventArgs e)
        {
            // The tracer is marked successful only when every checkbox has been cleared without an
            // exception.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // The same rule as in select-all: only an explicit "False" option stops the
                    // AuditSystem entry from being kept on.
                    bool bAlwaysAddAuditSystemEvents = true;
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-LogToAuditSystem-AlwaysDisplayAuditSystemEvents")
                        && Config.WindowsClientConfigOptions["BrowserWindow-LogToAuditSystem-AlwaysDisplayAuditSystemEvents"].Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        bAlwaysAddAuditSystemEvents = false;
                    }

                    // For Statuses every checkbox is cleared with no exceptions.
                    if (PanelFilteringSubject.Equals("Statuses"))
                    {
                        // Statuses carry no AuditSystem exception, so every matching checkbox is
                        // unchecked.
                        foreach (Control control in PanelFilteringContentPanel.Controls)
                        {
                            if (control.GetType().Equals(typeof(CheckBox))
                                || control.GetType().Equals(typeof(ReadOnlyCheckBox)))
                            {
                                ((CheckBox)control).Checked = false;
                            }
                        }
                    }
                    else if (PanelFilteringSubject.Equals("Sources"))
                    {
                        // Unlike select-all, Sources here honours the flag, so "select none" can
                        // still leave AuditSystem checked.
                        foreach (Control control in PanelFilteringContentPanel.Controls)
                        {
                            if (control.GetType().Equals(typeof(CheckBox))
                                || control.GetType().Equals(typeof(ReadOnlyCheckBox)))
                            {
                                // When the flag is on, AuditSystem is set checked rather than
                                // cleared. Every other source is unchecked.
                                if (bAlwaysAddAuditSystemEvents && ((CheckBox)control).Text.Equals("AuditSystem"))
                                {
                                    ((CheckBox)control).Checked = true;
                                }
                                else
                                {
                                    ((CheckBox)control).Checked = false;
                                }
                            }
                        }
                    }
                    else if (PanelFilteringSubject.Equals("SubSources"))
                    {
                        // Only children of a checked parent are cleared. Parents and children of
                        // unchecked parents keep their state.
                        foreach (Control control in PanelFilteringContentPanel.Controls)
                        {
                            // Only controls whose exact type is CheckBox or ReadOnlyCheckBox take
                            // part.
                            if (control.GetType().Equals(typeof(CheckBox))
                                || control.GetType().Equals(typeof(ReadOnlyCheckBox)))
                            {
                                // When the flag is on, the AuditSystem checkbox stays checked here
                                // too.
                                if (bAlwaysAddAuditSystemEvents && ((CheckBox)control).Text.Equals("AuditSystem"))
                                {
                                    ((CheckBox)control).Checked = true;
                                }
                                else
                                {
                                    // The tag must start with "Child;" for the checkbox to be
                                    // treated as a sub-source.
                                    string sCtrlTag = ((CheckBox)control).Tag.ToString();
                                    if (!string.IsNullOrEmpty(sCtrlTag) && sCtrlTag.StartsWith("Child;"))
                                    {
                                        // As in select-all, the text after "Child;" names the
                                        // parent checkbox.
                                        string sParentName = sCtrlTag.Substring(6);
                                        bool bParentChecked = false;
                                        // The scan finds the parent by its "Parent" tag prefix and
                                        // its text. If several match, the last one sets the flag.
                                        foreach (Control controlx in PanelFilteringContentPanel.Controls)
                                        {
                                            // The parent must be a CheckBox or ReadOnlyCheckBox
                                            // whose tag starts with "Parent" and whose text equals
                                            // the parent name.
                                            if ((controlx.GetType().Equals(typeof(CheckBox))
                                                || controlx.GetType().Equals(typeof(ReadOnlyCheckBox)))
                                                      && controlx.Tag.ToString().StartsWith("Parent")
                                                      && controlx.Text.Equals(sParentName))
                                            {
                                                // The matched parent's current state decides whether
                                                // this child is cleared.
                                                bParentChecked = ((CheckBox)controlx).Checked;
                                            }
                                        }
                                        // Only when the parent is checked is the child unchecked.
                                        // A child under an unchecked parent is left as it is.
                                        if (bParentChecked)
                                        {
                                            ((CheckBox)control).Checked = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (PanelFilteringSubject.Equals("ProxyModules"))
                    {
                        // For ProxyModules every checkbox is cleared with no exceptions.
                        foreach (Control control in PanelFilteringContentPanel.Controls)
                        {
                            if (control.GetType().Equals(typeof(CheckBox))
                                || control.GetType().Equals(typeof(ReadOnlyCheckBox)))
                            {
                                ((CheckBox)control).Checked = false;
                            }
                        }
                    }

                    // Success is only reported when the branch finishes without an exception.
                    tracer.Success();
                }
                catch (Exception ex)
                {
                    // Checkboxes already changed stay changed. The filter in the AuditSystem is
                    // untouched until Save.
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }

        /// <summary>
        /// Saves the panel's selection for the current subject and reapplies the combined filter.
        /// It then restores the grid selection by row identifier, because refiltering rebuilds the
        /// rows.
        /// </summary>
        private void PanelFilteringSaveButton_Click(object sender, EventArgs e)
        {
            // The finally block below closes the panel whether or not the save worked.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // The panel is disabled first, and DoEvents lets that repaint before the
                    // filtering work blocks the UI thread.
                    PanelFiltering.Enabled = false;
                    PanelFiltering.TabStop = false;
                    Application.DoEvents();

                    // The selection is read before filtering; with no selected row the identifier
                    // stays null and the nearest row is chosen below. Leading zeros are trimmed so
                    // a padded identifier such as "000120" compares as "120" once the grid has
                    // been rebuilt.
                    string sSelectedRowIdentifier = DataGridAuditLog.SelectedRows.Count > 0 ? DataGridAuditLog.SelectedRows[0].Cells[0].Value.ToString().TrimStart('0') : null;
                    // This value is read from the third cell but is not used further in this
                    // handler.
                    string sSelectedRowEntry = DataGridAuditLog.SelectedRows.Count > 0 ? DataGridAuditLog.SelectedRows[0].Cells[2].Value.ToString() : null;

                    // The same AlwaysDisplayAuditSystemEvents rule as in the select buttons. It
                    // only affects the Sources branch below.
                    bool bAlwaysAddAuditSystemEvents = true;
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-LogToAuditSystem-AlwaysDisplayAuditSystemEvents")
                        && Config.WindowsClientConfigOptions["BrowserWindow-LogToAuditSystem-AlwaysDisplayAuditSystemEvents"].Equals("False", StringComparison.OrdinalIgnoreCase))
                    {
                        bAlwaysAddAuditSystemEvents = false;
                    }

                    // Each branch follows one pattern. It writes checkbox states into the
                    // subject's dictionary, builds "[Column] = 'key'" terms joined with " OR ",
                    // stores the result in the matching Active property, and stores the "add new
                    // as selected" checkbox.
                    if (PanelFilteringSubject.Equals("Levels"))
                    {
                        // This records whether at least one checkbox in the panel is ticked. With
                        // none ticked, the Active value becomes null rather than an empty
                        // expression.
                        bool bAnyOneChecked = false;
                        foreach (Control control in PanelFilteringContentPanel.Controls)
                        {
                            if (control.GetType().Equals(typeof(CheckBox))
                                || control.GetType().Equals(typeof(ReadOnlyCheckBox)))
                            {
                                // Only checkboxes whose text is already a dictionary key are
                                // stored. Unknown texts are counted for bAnyOneChecked but
                                // otherwise ignored.
                                if (((CheckBox)control).Checked)
                                { bAnyOneChecked = true; }
                                if (AuditSystem.AuditDataFilterLevels.ContainsKey(((CheckBox)control).Text))
                                {
                                    // The stored state is the checkbox's exact Checked value for
                                    // that level.
                                    AuditSystem.AuditDataFilterLevels[((CheckBox)control).Text] = ((CheckBox)control).Checked;
                                }
                            }
                        }
                        // With nothing ticked, no expression is built for this subject.
                        if (!bAnyOneChecked)
                        {
                            // null marks the absence of an expression rather than an empty string.
                            AuditSystem.AuditDataFilterLevelsActive = null;
                        }
                        else
                        {
                            // The expression is built from the whole dictionary, not just the
                            // visible checkboxes. A true entry with no checkbox in the panel is
                            // still included.
                            string sFilterString = "";
                            foreach (KeyValuePair<string, bool> kvFilterElement in AuditSystem.AuditDataFilterLevels)
                            {
                                // Only entries set to true contribute a term.
                                if (kvFilterElement.Value)
                                {
                                    if (string.IsNullOrEmpty(sFilterString))
                                    {
                                        // The first term has no leading OR. For example, levels
                                        // "Error" and "Warn" set to true give "[Level] = 'Error'
                                        // OR [Level] = 'Warn'".
                                        sFilterString = string.Format("[{0}] = '{1}'", "Level", kvFilterElement.Key);
                                    }
                                    else
                                    {
                                        // Each later term is appended with a leading " OR ", in
                                        // dictionary enumeration order.
                                        sFilterString = sFilterString + string.Format(" OR [{0}] = '{1}'", "Level", kvFilterElement.Key);
                                    }
                                }
                            }
                            // This covers checkboxes that were ticked but whose texts matched no
                            // dictionary key, leaving the expression empty.
                            if (string.IsNullOrEmpty(sFilterString))
                            {
                                AuditSystem.AuditDataFilterLevelsActive = null;
                            }
                            else
                            {
                                // The finished OR expression becomes this subject's part of the
                                // combined filter.
                                AuditSystem.AuditDataFilterLevelsActive = sFilterString;
                            }
                        }
                        // This option is stored whether or not an expression was built.
                        AuditSystem.AuditDataFilterLevelsAddNewAsActive = PanelFilteringAddNewAsSelectedCheckBox.Checked;
                    }

                    else if (PanelFilteringSubject.Equals("Statuses"))
                    {
                        // Statuses follow the Levels pattern with the column name "Status".
                        bool bAnyOneChecked = false;
                        foreach (Control control in PanelFilteringContentPanel.Controls)
                        {
                            if (control.GetType().Equals(typeof(CheckBox))
                                || control.GetType().Equals(typeof(ReadOnlyCheckBox)))
                            {
                                // Ticking any checkbox, even one unknown to the dictionary, allows
                                // an expression to be built.
                                if (((CheckBox)control).Checked)
                                { bAnyOneChecked = true; }
                                // Only texts already present in AuditDataFilterStatuses are
                                // updated.
                                if (AuditSystem.AuditDataFilterStatuses.ContainsKey(((CheckBox)control).Text))
                                {
                                    // The stored state is the checkbox's exact Checked value for
                                    // that status.
                                    AuditSystem.AuditDataFilterStatuses[((CheckBox)control).Text] = ((CheckBox)control).Checked;
                                }
                            }
                        }
                        // With nothing ticked the status expression becomes null.
                        if (!bAnyOneChecked)
                        {
                            // null marks the absence of a status expression.
                            AuditSystem.AuditDataFilterStatusesActive = null;
                        }
                        else
                        {
                            // Terms come from every true entry in the dictionary, in its
                            // enumeration order.
                            string sFilterString = "";
                            foreach (KeyValuePair<string, bool> kvFilterElement in AuditSystem.AuditDataFilterStatuses)
                            {
                                // Only statuses set to true contribute a term.
                                if (kvFilterElement.Value)
                                {
                                    if (string.IsNullOrEmpty(sFilterString))
                                    {
                                        // For example, one true status "Failed" gives "[Status] =
                                        // 'Failed'".
                                        sFilterString = string.Format("[{0}] = '{1}'", "Status", kvFilterElement.Key);
                                    }
                                    else
                                    {
                                        // Further statuses are appended with " OR ".
                                        sFilterString = sFilterString + string.Format(" OR [{0}] = '{1}'", "Status", kvFilterElement.Key);
                                    }
                                }
                            }
                            // Guards against ticked checkboxes that matched no dictionary key.
                            if (string.IsNullOrEmpty(sFilterString))
                            {
                                AuditSystem.AuditDataFilterStatusesActive = null;
                            }
                            else
                            {
                                // The finished OR expression becomes the status part of the
                                // combined filter.
                                AuditSystem.AuditDataFilterStatusesActive = sFilterString;
                            }
                        }
                        // This option is saved whether or not a status expression was built.
                        AuditSystem.AuditDataFilterStatusesAddNewAsActive = PanelFilteringAddNewAsSelectedCheckBox.Checked;
                    }

                    else if (PanelFilteringSubject.Equals("Sources"))
                    {
                        // Sources follow the same pattern with the column "Source". The
                        // AuditSystem checkbox can still count as ticked.
                        bool bAnyOneChecked = false;
                        foreach (Control control in PanelFilteringContentPanel.Controls)
                        {
                            if (control.GetType().Equals(typeof(CheckBox))
                                || control.GetType().Equals(typeof(ReadOnlyCheckBox)))
                            {
                                // With the flag on, the AuditSystem checkbox counts as ticked even
                                // when it is unchecked. So bAnyOneChecked can be true while the
                                // dictionary stores false for it.
                                if (bAlwaysAddAuditSystemEvents && ((CheckBox)control).Text.Equals("AuditSystem"))
                                {
                                    bAnyOneChecked = true;
                                }
                                else if (((CheckBox)control).Checked)
                                { bAnyOneChecked = true; }
                                // The dictionary always receives the real Checked value, not the
                                // forced one. The resulting expression can then be empty and fall
                                // to the null check below.
                                if (AuditSystem.AuditDataFilterSources.ContainsKey(((CheckBox)control).Text))
                                {
                                    // The stored state is the checkbox's exact Checked value for
                                    // that source.
                                    AuditSystem.AuditDataFilterSources[((CheckBox)control).Text] = ((CheckBox)control).Checked;
                                }
                            }
                        }
                        // With nothing counted as ticked, the source expression becomes null.
                        if (!bAnyOneChecked)
                        {
                            // null marks the absence of a source expression.
                            AuditSystem.AuditDataFilterSourcesActive = null;
                        }
                        else
                        {
                            // This dictionary also drives the SubSources branch, so the sources
                            // stored here decide which sub-sources can ever appear in a filter.
                            string sFilterString = "";
                            foreach (KeyValuePair<string, bool> kvFilterElement in AuditSystem.AuditDataFilterSources)
                            {
                                // Only sources set to true contribute a term.
                                if (kvFilterElement.Value)
                                {
                                    if (string.IsNullOrEmpty(sFilterString))
                                    {
                                        // For example, "Browser" and "AuditSystem" set to true
                                        // give "[Source] = 'Browser' OR [Source] = 'AuditSystem'".
                                        sFilterString = string.Format("[{0}] = '{1}'", "Source", kvFilterElement.Key);
                                    }
                                    else
                                    {
                                        // Further sources are appended with " OR ".
                                        sFilterString = sFilterString + string.Format(" OR [{0}] = '{1}'", "Source", kvFilterElement.Key);
                                    }
                                }
                            }
                            // Reached when only a forced AuditSystem counted as ticked and no
                            // entry was true.
                            if (string.IsNullOrEmpty(sFilterString))
                            {
                                AuditSystem.AuditDataFilterSourcesActive = null;
                            }
                            else
                            {
                                // The finished OR expression becomes the source part of the
                                // combined filter.
                                AuditSystem.AuditDataFilterSourcesActive = sFilterString;
                            }
                        }
                        // This option is saved whether or not a source expression was built.
                        AuditSystem.AuditDataFilterSourcesAddNewAsActive = PanelFilteringAddNewAsSelectedCheckBox.Checked;
                    }

                    else if (PanelFilteringSubject.Equals("SubSources"))
                    {
                        // Only child checkboxes count here. Parent checkboxes are display headers,
                        // and their state is read from the Sources dictionary instead.
                        bool bAnyOneChecked = false;
                        foreach (Control control in PanelFilteringContentPanel.Controls)
                        {
                            if (control.GetType().Equals(typeof(CheckBox))
                                || control.GetType().Equals(typeof(ReadOnlyCheckBox)))
                            {
                                // The tag must begin with "Child;" for the checkbox to be a
                                // sub-source.
                                string sCtrlTag = ((CheckBox)control).Tag.ToString();
                                // Only child checkboxes are examined. Parent checkboxes add
                                // nothing to bAnyOneChecked or to the dictionary.
                                if (!string.IsNullOrEmpty(sCtrlTag) && sCtrlTag.StartsWith("Child;"))
                                {
                                    // A ticked child lets an expression be built.
                                    if (((CheckBox)control).Checked)
                                    { bAnyOneChecked = true; }
                                    // Sub-source keys combine parent and child as
                                    // "<parent>;<child>". For tag "Child;Browser" and text "Login"
                                    // the key is "Browser;Login".
                                    string sFilterKey = sCtrlTag.Substring(6) + ";" + ((CheckBox)control).Text;
                                    if (AuditSystem.AuditDataFilterSubSources.ContainsKey(sFilterKey))
                                    {
                                        // Only keys already present are updated.
                                        AuditSystem.AuditDataFilterSubSources[sFilterKey] = ((CheckBox)control).Checked;
                                    }
                                }
                            }
                        }
                        // With no child ticked, the sub-source expression becomes null.
                        if (!bAnyOneChecked)
                        {
                            // null marks the absence of a sub-source expression.
                            AuditSystem.AuditDataFilterSubSourcesActive = null;
                        }
                        else
                        {
                            // The outer loop runs over sources enabled in AuditDataFilterSources,
                            // so a checked sub-source whose source is disabled adds no term.
                            string sFilterString = "";
                            foreach (KeyValuePair<string, bool> kvFilterElementParent in AuditSystem.AuditDataFilterSources)
                            {
                                // Only sources set to true are expanded into their sub-sources.
                                if (kvFilterElementParent.Value)
                                {
                                    // This scans every sub-source for each enabled source, keeping
                                    // the ones whose prefix matches it.
                                    foreach (KeyValuePair<string, bool> kvFilterElementChild in AuditSystem.AuditDataFilterSubSources)
                                    {
                                        // Keys without ";" cannot be split into parent and child
                                        // and are skipped.
                                        if (kvFilterElementChild.Value && kvFilterElementChild.Key.Contains(";"))
                                        {
                                            // The split is at the first ";". "Browser;Login" gives
                                            // parent "Browser" and child "Login", and a child text
                                            // containing ";" stays whole.
                                            string sFilterKeyParent = kvFilterElementChild.Key.Substring(0, kvFilterElementChild.Key.IndexOf(';'));
                                            string sFilterKeyChild = kvFilterElementChild.Key.Substring(kvFilterElementChild.Key.IndexOf(';') + 1);
                                            // Only the child part goes into the expression, for
                                            // example "[SubSource] = 'Login'". The parent
                                            // restricts which entries qualify but is not itself
                                            // written.
                                            if (sFilterKeyParent.Equals(kvFilterElementParent.Key))
                                            {
                                                if (string.IsNullOrEmpty(sFilterString))
                                                {
                                                    // The first matching sub-source gives the opening
                                                    // term with no leading OR.
                                                    sFilterString = string.Format("[{0}] = '{1}'", "SubSource", sFilterKeyChild);
                                                }
                                                else
                                                {
                                                    // Further sub-sources are appended with " OR ",
                                                    // grouped by source order.
                                                    sFilterString = sFilterString + string.Format(" OR [{0}] = '{1}'", "SubSource", sFilterKeyChild);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Empty when every ticked child belongs to a disabled source.
                            if (string.IsNullOrEmpty(sFilterString))
                            {
                                AuditSystem.AuditDataFilterSubSourcesActive = null;
                            }
                            else
                            {
                                // The finished OR expression becomes the sub-source part of the
                                // combined filter.
                                AuditSystem.AuditDataFilterSubSourcesActive = sFilterString;
                            }
                        }
                        // This option is saved whether or not a sub-source expression was built.
                        AuditSystem.AuditDataFilterSubSourcesAddNewAsActive = PanelFilteringAddNewAsSelectedCheckBox.Checked;
                    }

                    else if (PanelFilteringSubject.Equals("ProxyModules"))
                    {
                        // ProxyModules follow the plain pattern with the column "ProxyModule".
                        bool bAnyOneChecked = false;
                        foreach (Control control in PanelFilteringContentPanel.Controls)
                        {
                            if (control.GetType().Equals(typeof(CheckBox))
                                || control.GetType().Equals(typeof(ReadOnlyCheckBox)))
                            {
                                // A ticked checkbox allows an expression to be built.
                                if (((CheckBox)control).Checked)
                                { bAnyOneChecked = true; }
                                // Only texts already present in AuditDataFilterProxyModules are
                                // updated.
                                if (AuditSystem.AuditDataFilterProxyModules.ContainsKey(((CheckBox)control).Text))
                                {
                                    // The stored state is the checkbox's exact Checked value for
                                    // that module.
                                    AuditSystem.AuditDataFilterProxyModules[((CheckBox)control).Text] = ((CheckBox)control).Checked;
                                }
                            }
                        }
                        // With nothing ticked the proxy module expression becomes null.
                        if (!bAnyOneChecked)
                        {
                            // null marks the absence of a proxy module expression.
                            AuditSystem.AuditDataFilterProxyModulesActive = null;
                        }
                        else
                        {
                            // Terms come from every true entry in the dictionary, in its
                            // enumeration order.
                            string sFilterString = "";
                            foreach (KeyValuePair<string, bool> kvFilterElement in AuditSystem.AuditDataFilterProxyModules)
                            {
                                // Only modules set to true contribute a term.
                                if (kvFilterElement.Value)
                                {
                                    if (string.IsNullOrEmpty(sFilterString))
                                    {
                                        // For example, one true module "Http" gives "[ProxyModule]
                                        // = 'Http'".
                                        sFilterString = string.Format("[{0}] = '{1}'", "ProxyModule", kvFilterElement.Key);
                                    }
                                    else
                                    {
                                        // Further modules are appended with " OR ".
                                        sFilterString = sFilterString + string.Format(" OR [{0}] = '{1}'", "ProxyModule", kvFilterElement.Key);
                                    }
                                }
                            }
                            // Guards against ticked checkboxes that matched no dictionary key.
                            if (string.IsNullOrEmpty(sFilterString))
                            {
                                AuditSystem.AuditDataFilterProxyModulesActive = null;
                            }
                            else
                            {
                                // The finished OR expression becomes the proxy module part of the
                                // combined filter.
                                AuditSystem.AuditDataFilterProxyModulesActive = sFilterString;
                            }
                        }
                        // This option is saved whether or not a proxy module expression was built.
                        AuditSystem.AuditDataFilterProxyModulesAddNewAsActive = PanelFilteringAddNewAsSelectedCheckBox.Checked;
                    }

                    // The combined filter is built from all subjects' Active values, not only the
                    // subject edited here. It must run after the branch above has updated its
                    // value.
                    AuditSystem.BuildAndApplyCombinedFilterString();

                    // Resume runs after the new filter is applied, so the grid rows read below
                    // reflect the filtered data.
                    AuditSystem.Resume(true);

                    // The first attempt looks for the same row by trimmed identifier. A null
                    // identifier never equals a string, so this yields nothing when no row was
                    // selected.
                    var query = DataGridAuditLog.Rows.Cast<DataGridViewRow>().Where(x => x.Cells[0].Value.ToString().TrimStart('0').Equals(sSelectedRowIdentifier));
                    // The row to reselect starts unset and is filled by the first attempt that
                    // finds one.
                    DataGridViewRow dataGridViewRow = null;
                    // With an exact match, the first matching row is taken.
                    if (query != null && query.Any() && query.Count() > 0)
                    {
                        // The first row with the same trimmed identifier becomes the row to
                        // select.
                        dataGridViewRow = query.First();
                    }
                    if (dataGridViewRow == null)
                    {
                        // Failing an exact match, the nearest earlier row is taken: the last of
                        // those whose trimmed identifier compares less than or equal as a string.
                        // Ordering uses the raw cell value.
                        query = DataGridAuditLog.Rows.Cast<DataGridViewRow>().Where(x => x.Cells[0].Value.ToString().TrimStart('0').CompareTo(sSelectedRowIdentifier) <= 0).OrderBy(x => x.Cells[0].Value);
                        // Only when some earlier row exists is the last one taken.
                        if (query != null && query.Any() && query.Count() > 0)
                        {
                            // The last of the earlier rows, by raw cell value, is the nearest
                            // preceding one.
                            dataGridViewRow = query.Last();
                        }
                    }
                    // Reached when no earlier row exists, or when the identifier was null.
                    if (dataGridViewRow == null)
                    {
                        // The first later row is the fallback. With a null identifier every string
                        // compares greater, so this selects the first row in cell-value order.
                        query = DataGridAuditLog.Rows.Cast<DataGridViewRow>().Where(x => x.Cells[0].Value.ToString().TrimStart('0').CompareTo(sSelectedRowIdentifier) > 0).OrderBy(x => x.Cells[0].Value);
                        // Only when some later row exists is the first one taken.
                        if (query != null && query.Any() && query.Count() > 0)
                        {
                            // The first of the later rows, by raw cell value, is the nearest
                            // following one.
                            dataGridViewRow = query.First();
                        }
                    }
                    // When the filtered grid has no rows, nothing is selected.
                    if (dataGridViewRow != null)
                    {
                        // The chosen row is marked as selected.
                        dataGridViewRow.Selected = true;
                        // Setting CurrentCell to the selected row's first cell moves the grid's
                        // current position there and scrolls it into view.
                        DataGridAuditLog.CurrentCell = DataGridAuditLog.Rows[DataGridAuditLog.SelectedRows[0].Index].Cells[0];
                    }
                    // The grid is redrawn so the new selection and current cell show.
                    DataGridAuditLog.Refresh();

                    // Success is only reported when the filter and reselection finish without an
                    // exception.
                    tracer.Success();
                }
                catch (Exception ex)
                {
                    // Filter values already stored before the failure remain in the AuditSystem.
                    Logger.Error("An Exception occurred!", ex);
                }
                finally
                {
                    // Whether saving worked or failed, the toolbar and grid are re-enabled and the
                    // panel is hidden.
                    PanelToolBar.Enabled = true;
                    // The grid is re-enabled whether or not the save succeeded.
                    DataGridAuditLog.Enabled = true;
                    // Hiding the panel returns the user to the grid in every case.
                    PanelFiltering.Visible = false;
                    // DoEvents lets the hidden panel and re-enabled controls repaint at once.
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Closes the panel without saving. Checkbox changes made in the panel are not written to
        /// the AuditSystem dictionaries.
        /// </summary>
        private void PanelFilteringCancelButton_Click(object sender, EventArgs e)
        {
            // The tracer is marked successful only when Resume completes.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // The panel is disabled first, and DoEvents lets that repaint before Resume
                    // runs.
                    PanelFiltering.Enabled = false;
                    PanelFiltering.TabStop = false;
                    Application.DoEvents();

                    // Resume is called just as after a save, but the filter values are unchanged.
                    AuditSystem.Resume(true);

                    // Success is only reported when Resume completes without an exception.
                    tracer.Success();
                }
                catch (Exception ex)
                {
                    // The finally block still closes the panel after a failure.
                    Logger.Error("An Exception occurred!", ex);
                }
                finally
                {
                    // The same cleanup as Save: the toolbar and grid are re-enabled and the panel
                    // is hidden.
                    PanelToolBar.Enabled = true;
                    // The grid is re-enabled even if Resume failed.
                    DataGridAuditLog.Enabled = true;
                    // Hiding the panel returns the user to the grid in every case.
                    PanelFiltering.Visible = false;
                    // DoEvents lets the hidden panel and re-enabled controls repaint at once.
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Keeps the panel inset inside the form's client area whenever it is resized.
        /// </summary>
        private void PanelFiltering_Resize(object sender, EventArgs e)
        {
            // A failure here is only logged as a warning.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // Layout of the content panel's children is held until the new bounds are set,
                    // so they are laid out once.
                    PanelFilteringContentPanel.SuspendLayout();

                    // The panel is placed 40 pixels from the left edge.
                    PanelFiltering.Left = 40;
                    // The panel is placed 20 pixels from the top edge.
                    PanelFiltering.Top = 20;
                    // The margins are 40 on each side and 20 top and bottom. A 1000 by 700 client
                    // area gives a 920 by 660 panel at (40, 20).
                    PanelFiltering.Width = ClientSize.Width - 80;
                    // Height leaves 20 pixels above and below the panel.
                    PanelFiltering.Height = ClientSize.Height - 40;

                    // Resuming layout performs the held layout of the content panel's children at
                    // the new size.
                    PanelFilteringContentPanel.ResumeLayout();

                    // Success is only reported when the panel has been placed without an
                    // exception.
                    tracer.Success();
                }
                catch (Exception ex)
                {
                    // A failure while placing the panel is logged as a warning, not an error.
                    Logger.Warn("An Exception occurred!", ex);
                }
                finally
                {
                    // The panel is re-enabled after every resize, even one that threw, so a resize
                    // also undoes the disabling done by Save and Cancel.
                    PanelFiltering.Enabled = true;
                }
            }
        }

        #endregion Fitering

        /// <summary>
        /// Adds a mark through the AuditSystem and then refreshes the status controls and grid.
        /// </summary>
        private void PanelToolBarCreateMarkButton_Click(object sender, EventArgs e)
        {
            // The tracer is marked successful only when the mark is created and the controls are
            // updated.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // The whole form is disabled while the mark is created, and DoEvents shows
                    // that state first.
                    Enabled = false;
                    Application.DoEvents();

                    // The AuditSystem adds the mark.
                    AuditSystem.CreateMark();

                    // Status controls are refreshed after the mark is created, so any counts they
                    // show include it.
                    UpdateStatusControls();
                    // The grid is redrawn to show the new mark.
                    DataGridAuditLog.Refresh();

                    // Success is only reported when the mark and refresh finish without an
                    // exception.
                    tracer.Success();
                }
                catch (Exception ex)
                {
                    // A failed mark is logged and the form is still re-enabled below.
                    Logger.Error("An Exception occurred!", ex);
                }
                finally
                {
                    // The form is re-enabled even if CreateMark throws.
                    Enabled = true;
                }
            }
        }

        /// <summary>
        /// Clears the audit data. A confirmation is asked for only while logging to the audit
        /// system is activated.
        /// </summary>
        private void PanelToolBarClearDataButton_Click(object sender, EventArgs e)
        {
            // The tracer is marked successful even when the user cancels the confirmation.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // The whole form is disabled while clearing, and DoEvents shows that state
                    // first.
                    Enabled = false;
                    Application.DoEvents();

                    // When logging is off, the data is cleared without a prompt. When it is on,
                    // only OK proceeds, and Cancel leaves everything as it was.
                    if (!Config.LogToAuditSystemActivated ||
                        (Config.LogToAuditSystemActivated && MessageBox.Show("The audit system is active.\n\nPlease confirm to proceed...", "Confirmation Prompt", MessageBoxButtons.OKCancel) == DialogResult.OK))
                    {
                        // Grid layout is suspended while the data is reset and resumed with a
                        // forced layout afterwards.
                        DataGridAuditLog.SuspendLayout();

                        // The grid is switched to virtual mode only for the duration of the Reset
                        // call.
                        DataGridAuditLog.VirtualMode = true;

                        // The AuditSystem resets its data with the argument false.
                        AuditSystem.Reset(false);

                        // Virtual mode is switched back off once Reset returns.
                        DataGridAuditLog.VirtualMode = false;
                        // Layout is resumed with a forced layout so the grid is laid out once for
                        // the reset data.
                        DataGridAuditLog.ResumeLayout(true);

                        // Status controls are refreshed after the reset, so any counts they show
                        // match the cleared data.
                        UpdateStatusControls();
                        // The grid is redrawn to show the cleared data.
                        DataGridAuditLog.Refresh();

                    }


                    // Success is reported whether the data was cleared or the prompt was
                    // cancelled.
                    tracer.Success();
                }
                catch (Exception ex)
                {
                    // After a failure the grid may stay in virtual mode with layout suspended,
                    // since those steps are not in the finally block.
                    Logger.Error("An Exception occurred!", ex);
                }
                finally
                {
                    // The form is re-enabled in every case.
                    Enabled = true;
                }
            }
        }

        /// <summary>
        /// Pressing Enter in the search box runs the same search as the button.
        /// </summary>
        private void PanelToolBarSearchTextInput_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character code 13 is the carriage return sent by the Enter key.
            if (e.KeyChar == 13)
            {
                // PerformClick raises the button's Click event, so the search handler below runs.
                PanelToolBarSearchTextButton.PerformClick();
            }
        }

        /// <summary>
        /// Finds the first row whose ninth column contains the search text, or clears the selection
        /// when the box is empty.
        /// </summary>
        private void PanelToolBarSearchTextButton_Click(object sender, EventArgs e)
        {
            // The tracer is marked successful only when the search and selection finish.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    // Only the toolbar is disabled during the search. DoEvents shows that state
                    // first.
                    PanelToolBar.Enabled = false;
                    Application.DoEvents();

                    // An empty search box clears the selection instead of searching.
                    if (!string.IsNullOrEmpty(PanelToolBarSearchTextInput.Text))
                    {
                        // The text is matched anywhere in cell 8, ignoring case with
                        // invariant-culture rules. Searching "LOGIN" matches "user login ok".
                        var query = DataGridAuditLog.Rows.Cast<DataGridViewRow>().Where(x => x.Cells[8].Value.ToString().IndexOf(PanelToolBarSearchTextInput.Text, StringComparison.InvariantCultureIgnoreCase) >= 0);
                        // With no matching row the selection is left as it was.
                        if (query != null && query.Any())
                        {
                            // Only the first matching row is taken, so repeating the same search
                            // lands on the same row.
                            DataGridViewRow dataGridViewRow = query.First();
                            // The first matching row is selected when one exists.
                            if (dataGridViewRow != null)
                            {
                                // The matching row is marked as selected.
                                dataGridViewRow.Selected = true;
                                // Setting CurrentCell to the row's first cell brings the matching
                                // row into view.
                                DataGridAuditLog.CurrentCell = DataGridAuditLog.Rows[DataGridAuditLog.SelectedRows[0].Index].Cells[0];
                            }
                        }
                    }
                    else
                    {
                        // An empty search box removes any selection from the grid.
                        DataGridAuditLog.ClearSelection();
                    }
                    // The grid is redrawn to show the new selection or the cleared one.
                    DataGridAuditLog.Refresh();

                    // Success is only reported when the search and selection finish without an
                    // exception.
                    tracer.Success();
                }
                catch (Exception ex)
                {
                    // A failed search is logged and the toolbar is still re-enabled below.
                    Logger.Error("An Exception occurred!", ex);
                }
                finally
                {
                    // The toolbar is re-enabled whether or not the search succeeded.
                    PanelToolBar.Enabled = true;
                    // DoEvents lets the re-enabled toolbar repaint at once.
                    Application.DoEvents();
                }
            }
        }
    }
}
