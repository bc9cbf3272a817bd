using System;
using System.Collections.Generic;
using System.Data;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;

namespace TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem
{
    /// <summary>
    /// The client's audit log. Entries flushed by an AuditEntryCache land in AuditDataTable (the
    /// viewer's grid), or in AuditDataTablePause while the system is paused, and move over on
    /// Resume. AuditDataTableDumm is the empty table the viewer shows while it opens. The filter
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
            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemAutoStart)
            {
                Start();
            }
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
        /// Takes the entries of a flushed cache while the system is activated.
        /// </summary>
        internal static void Add(IEnumerable<DAuditEntry> auditEntries)
        {
            lock (Sync)
            {
                if (!Config.LogToAuditSystemActivated) return;
                DataTable target = Config.LogToAuditSystemPaused ? AuditDataTablePause : AuditDataTable;
                foreach (DAuditEntry auditEntry in auditEntries)
                {
                    AddRow(target, auditEntry);
                }
                AuditSystemActivityTime = DateTime.UtcNow;
            }
        }

        private static void LogOwnEntry(string text)
        {
            DataTable target = Config.LogToAuditSystemPaused ? AuditDataTablePause : AuditDataTable;
            AddRow(target, new DAuditEntry(DAuditTypes.Info.ToString(), "-", OwnName, OwnName, OwnName, text));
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
