using System;
using System.Collections.Generic;
using System.Data;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;

namespace TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem
{
    /// <summary>
    /// The client's audit log. Entries, flushed by an AuditEntryCache on the browser handlers'
    /// threads, wait in AuditDataTablePause and reach AuditDataTable (the viewer's grid) only on
    /// the viewer's UI thread: on its timer's tick unless paused, on Resume and on Stop.
    /// AuditDataTableDumm is the empty table the viewer shows while it opens. The filter
    /// dictionaries hold every level, status, source, "source;sub source" and proxy module seen,
    /// with the viewer's choice; their ...Active strings are DataView row filter terms, combined
    /// by BuildAndApplyCombinedFilterString.
    /// </summary>
    internal static class AuditSystem
    {
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(AuditSystem));
        private static readonly object Sync = new object();
        private const string OwnName = "AuditSystem";

        private static long zLastId;
        private static long zGroup = 1;

        internal static readonly DataTable AuditDataTable = CreateTable("AuditDataTable");
        internal static readonly DataTable AuditDataTablePause = CreateTable("AuditDataTablePause");
        internal static readonly DataTable AuditDataTableDumm = CreateTable("AuditDataTableDumm");

        internal static DateTime AuditSystemActivityTime = DateTime.MinValue;

        internal static readonly Dictionary<string, bool> AuditDataFilterLevels = new Dictionary<string, bool>();
        internal static readonly Dictionary<string, bool> AuditDataFilterStatuses = new Dictionary<string, bool>();
        internal static readonly Dictionary<string, bool> AuditDataFilterSources = new Dictionary<string, bool>();
        internal static readonly Dictionary<string, bool> AuditDataFilterSubSources = new Dictionary<string, bool>();
        internal static readonly Dictionary<string, bool> AuditDataFilterProxyModules = new Dictionary<string, bool>();

        internal static string AuditDataFilterLevelsActive;
        internal static string AuditDataFilterStatusesActive;
        internal static string AuditDataFilterSourcesActive;
        internal static string AuditDataFilterSubSourcesActive;
        internal static string AuditDataFilterProxyModulesActive;
        internal static string AuditDataFilterTextActive;

        internal static bool AuditDataFilterLevelsAddNewAsActive = true;
        internal static bool AuditDataFilterStatusesAddNewAsActive = true;
        internal static bool AuditDataFilterSourcesAddNewAsActive = true;
        internal static bool AuditDataFilterSubSourcesAddNewAsActive = true;
        internal static bool AuditDataFilterProxyModulesAddNewAsActive = true;

        /// <summary>
        /// Set when a value first seen joins an active filter; the viewer's timer then rebuilds.
        /// </summary>
        internal static bool AuditDataFilterNeedsRebuild;

        static AuditSystem()
        {
            // The filters start from the entries the config lists; values first seen join them as it says.
            AuditDataFilterLevelsActive = ReadDefaultFilter(AuditDataFilterLevels, "Level", "Levels");
            AuditDataFilterStatusesActive = ReadDefaultFilter(AuditDataFilterStatuses, "Status", "Statuses");
            AuditDataFilterSourcesActive = ReadDefaultFilter(AuditDataFilterSources, "Source", "Sources");
            AuditDataFilterLevelsAddNewAsActive = ReadAddNewAsActive("Levels");
            AuditDataFilterSourcesAddNewAsActive = ReadAddNewAsActive("Sources");
            AuditDataFilterSubSourcesAddNewAsActive = ReadAddNewAsActive("SubSources");
            AuditDataFilterProxyModulesAddNewAsActive = ReadAddNewAsActive("ProxyModules");
            BuildAndApplyCombinedFilterString();
            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemAutoStart)
            {
                Start();
            }
        }

        /// <summary>
        /// Enters the config's default enabled and disabled values of a filter (lists separated by
        /// ";") and gives its term as the viewer's Save builds it, the enabled values joined with
        /// OR after "1 = 0", which stands for none, so values first seen can still join.
        /// </summary>
        private static string ReadDefaultFilter(Dictionary<string, bool> filter, string column, string subject)
        {
            foreach (bool enabled in new[] { true, false })
            {
                string option = "BrowserWindow-LogToAuditSystem-Default" + (enabled ? "Enabled" : "Disabled") + subject;
                if (!Config.ConfigOptionExistAndIsNotNull(option)) continue;
                foreach (string key in Config.WindowsClientConfigOptions[option].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    filter[key] = enabled;
                }
            }
            if (filter.Count == 0) return null;
            string active = "1 = 0";
            foreach (KeyValuePair<string, bool> entry in filter)
            {
                if (entry.Value) active += string.Format(" OR [{0}] = '{1}'", column, entry.Key);
            }
            return active;
        }

        private static bool ReadAddNewAsActive(string subject)
        {
            string option = "BrowserWindow-LogToAuditSystem-AddNewAsActive" + subject;
            return !Config.ConfigOptionExistAndIsNotNull(option) || Config.WindowsClientConfigOptions[option].Equals("True", StringComparison.OrdinalIgnoreCase);
        }

        private static DataTable CreateTable(string name)
        {
            DataTable table = new DataTable(name);
            foreach (string column in new[] { "Id", "Group", "Time", "Level", "Status", "Source", "SubSource", "ProxyModule", "Text", "TextComplete" })
            {
                table.Columns.Add(column, typeof(string));
            }
            return table;
        }

        internal static void Start()
        {
            lock (Sync)
            {
                Config.LogToAuditSystemActivated = true;
                Config.LogToAuditSystemPaused = false;
                Config.LogToAuditSystemPausedByCode = false;
                LogOwnEntry("Started");
            }
        }

        internal static void Stop()
        {
            lock (Sync)
            {
                LogOwnEntry("Stopped");
                MovePausedEntries();
                Config.LogToAuditSystemActivated = false;
                Config.LogToAuditSystemPaused = false;
                Config.LogToAuditSystemPausedByCode = false;
            }
        }

        /// <summary>
        /// Entries arriving while paused are kept aside. A pause made by the user (byCode false)
        /// is not turned into one made by the program.
        /// </summary>
        internal static void Pause(bool byCode)
        {
            lock (Sync)
            {
                if (!Config.LogToAuditSystemActivated || Config.LogToAuditSystemPaused) return;
                Config.LogToAuditSystemPaused = true;
                Config.LogToAuditSystemPausedByCode = byCode;
            }
        }

        /// <summary>
        /// Ends a pause and moves the entries kept aside into the audit table. The program's own
        /// resume (byCode true) leaves a pause made by the user in place.
        /// </summary>
        internal static void Resume(bool byCode)
        {
            lock (Sync)
            {
                if (!Config.LogToAuditSystemPaused) return;
                if (byCode && !Config.LogToAuditSystemPausedByCode) return;
                MovePausedEntries();
                Config.LogToAuditSystemPaused = false;
                Config.LogToAuditSystemPausedByCode = false;
            }
        }

        /// <summary>
        /// Starts a new group: entries after the mark carry the next group id.
        /// </summary>
        internal static void CreateMark()
        {
            lock (Sync)
            {
                zGroup++;
                LogOwnEntry("Mark");
            }
        }

        /// <summary>
        /// Clears the entries; with resetFilters the values seen and the filters go too.
        /// </summary>
        internal static void Reset(bool resetFilters)
        {
            lock (Sync)
            {
                AuditDataTable.Rows.Clear();
                AuditDataTablePause.Rows.Clear();
                if (resetFilters)
                {
                    foreach (Dictionary<string, bool> filter in new[] { AuditDataFilterLevels, AuditDataFilterStatuses, AuditDataFilterSources, AuditDataFilterSubSources, AuditDataFilterProxyModules })
                    {
                        filter.Clear();
                    }
                    AuditDataFilterLevelsActive = AuditDataFilterStatusesActive = AuditDataFilterSourcesActive = null;
                    AuditDataFilterSubSourcesActive = AuditDataFilterProxyModulesActive = AuditDataFilterTextActive = null;
                    BuildAndApplyCombinedFilterString();
                }
            }
        }

        /// <summary>
        /// Joins the active filter terms with AND and applies them to the audit table's view.
        /// </summary>
        internal static void BuildAndApplyCombinedFilterString()
        {
            lock (Sync)
            {
                List<string> terms = new List<string>();
                foreach (string term in new[] { AuditDataFilterLevelsActive, AuditDataFilterStatusesActive, AuditDataFilterSourcesActive, AuditDataFilterSubSourcesActive, AuditDataFilterProxyModulesActive, AuditDataFilterTextActive })
                {
                    if (!string.IsNullOrEmpty(term)) terms.Add("(" + term + ")");
                }
                string filter = string.Join(" AND ", terms);
                try
                {
                    AuditDataTable.DefaultView.RowFilter = filter;
                    AuditDataTablePause.DefaultView.RowFilter = filter;
                }
                catch (Exception ex)
                {
                    Logger.Warn("The audit filter '" + filter + "' could not be applied!", ex);
                }
                AuditDataFilterNeedsRebuild = false;
            }
        }

        /// <summary>
        /// Takes the entries of a flushed cache while the system is activated, on the flushing
        /// thread: they wait aside until the viewer's UI thread moves them in.
        /// </summary>
        internal static void Add(IEnumerable<DAuditEntry> auditEntries)
        {
            lock (Sync)
            {
                if (!Config.LogToAuditSystemActivated) return;
                foreach (DAuditEntry auditEntry in auditEntries)
                {
                    AddRow(AuditDataTablePause, auditEntry);
                }
                AuditSystemActivityTime = DateTime.UtcNow;
            }
        }

        private static void LogOwnEntry(string text)
        {
            AddRow(AuditDataTablePause, new DAuditEntry(DAuditTypes.Info.ToString(), "-", OwnName, OwnName, OwnName, text));
            AuditSystemActivityTime = DateTime.UtcNow;
        }

        private static void AddRow(DataTable target, DAuditEntry auditEntry)
        {
            string source = auditEntry.Source ?? "";
            Note(AuditDataFilterLevels, auditEntry.Level ?? "", "Level", ref AuditDataFilterLevelsActive, AuditDataFilterLevelsAddNewAsActive);
            Note(AuditDataFilterStatuses, auditEntry.Status ?? "", "Status", ref AuditDataFilterStatusesActive, AuditDataFilterStatusesAddNewAsActive);
            Note(AuditDataFilterSources, source, "Source", ref AuditDataFilterSourcesActive, AuditDataFilterSourcesAddNewAsActive);
            Note(AuditDataFilterSubSources, source + ";" + (auditEntry.SubSource ?? ""), "SubSource", ref AuditDataFilterSubSourcesActive, AuditDataFilterSubSourcesAddNewAsActive);
            Note(AuditDataFilterProxyModules, auditEntry.ProxyModule ?? "", "ProxyModule", ref AuditDataFilterProxyModulesActive, AuditDataFilterProxyModulesAddNewAsActive);

            target.Rows.Add(
                (++zLastId).ToString("D8"),
                zGroup.ToString("D8"),
                auditEntry.Time.ToString("HH:mm:ss.fff"),
                auditEntry.Level,
                auditEntry.Status,
                auditEntry.Source,
                auditEntry.SubSource,
                auditEntry.ProxyModule,
                auditEntry.Text,
                auditEntry.TextComplete);
        }

        /// <summary>
        /// Records a value first seen. Under an active filter it joins the filter when new values
        /// are to be added as selected (sub sources match on the part after "source;").
        /// </summary>
        private static void Note(Dictionary<string, bool> filter, string key, string column, ref string active, bool addNewAsActive)
        {
            if (filter.ContainsKey(key)) return;
            filter.Add(key, addNewAsActive);
            if (addNewAsActive && !string.IsNullOrEmpty(active))
            {
                string value = column == "SubSource" ? key.Substring(key.IndexOf(';') + 1) : key;
                active = active + string.Format(" OR [{0}] = '{1}'", column, value);
                AuditDataFilterNeedsRebuild = true;
            }
        }

        /// <summary>
        /// Moves the entries waiting aside into the audit table unless paused; the viewer's timer
        /// calls it on the UI thread, the only one the grid's table may change on.
        /// </summary>
        internal static void MoveArrivedEntries()
        {
            lock (Sync)
            {
                if (!Config.LogToAuditSystemPaused) MovePausedEntries();
            }
        }

        private static void MovePausedEntries()
        {
            foreach (DataRow row in AuditDataTablePause.Rows)
            {
                AuditDataTable.Rows.Add(row.ItemArray);
            }
            AuditDataTablePause.Rows.Clear();
        }
    }
}
