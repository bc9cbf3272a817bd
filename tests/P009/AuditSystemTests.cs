/*
 * Entries go through an AuditEntryCache, are flushed and moved into AuditSystem's static tables,
 * and the tests then check the rows, the combined viewer filter, the options the level filter
 * starts from, and pausing. All of this state is static and shared, so each test tags its entries
 * with a source made unique by a GUID and counts only rows with that source. The instance
 * constructor resets the filters before each test, and any test that changes filters or options
 * puts them back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using Xunit;

namespace TeltaNia.Tests.P009
{
    /// <summary>Audit entries as the browser handlers log them, landing in the audit system's tables.</summary>
    [Collection("P009 configuration changes")]
    public class AuditSystemTests
    {
        /// <summary>
        /// Runs once per class, before the first test.
        /// </summary>
        static AuditSystemTests()
        {
            P009Environment.Prepare();
        }

        /// <summary>
        /// xUnit makes a new instance for each test, so this reset runs before every test.
        /// </summary>
        public AuditSystemTests()
        {
            // as the viewer's Start button leaves it, whatever tests before left
            AuditSystem.Start();
            AuditSystem.AuditDataFilterLevelsActive = AuditSystem.AuditDataFilterStatusesActive = AuditSystem.AuditDataFilterSourcesActive = null;
            AuditSystem.AuditDataFilterSubSourcesActive = AuditSystem.AuditDataFilterProxyModulesActive = AuditSystem.AuditDataFilterTextActive = null;
            // With this on, a value first seen while a filter is active joins that filter; the
            // second half of the first test depends on it.
            AuditSystem.AuditDataFilterLevelsAddNewAsActive = true;
        }

        private static DataRow[] RowsOf(DataTable table, string source)
        {
            // The source is placed inside quotes in a DataTable filter expression; the GUID "N"
            // sources used here hold only letters and digits.
            return table.Select("[Source] = '" + source + "'");
        }

        private static void Log(string source, params string[] levels)
        {
            var cache = new AuditEntryCache();
            foreach (string level in levels)
            {
                // The asserts below show the level comes first, then Source, SubSource "OnTest",
                // the text and the details.
                cache.LogAuditEntry(new DAuditEntry(level, "-", source, "OnTest", source, "text " + level, "details"));
            }
            cache.Flush();
            // Without this move the flushed entries would not be in AuditDataTable yet, and the
            // asserts that follow read it at once.
            AuditSystem.MoveArrivedEntries(); // as the viewer's timer does
        }

        [Fact]
        public void FlushedEntriesLandInTheAuditTableAndTheViewerFilterSelectsThem()
        {
            string source = "P009Source" + Guid.NewGuid().ToString("N");
            Log(source, "Debug", "Warn");

            DataRow[] rows = RowsOf(AuditSystem.AuditDataTable, source);
            Assert.Equal(2, rows.Length);
            Assert.Equal("OnTest", rows[0]["SubSource"]);
            // The rows come back in the order they were logged (Debug, then Warn), and
            // TextComplete joins the text and the details with a blank line.
            Assert.Equal("text Warn\n\ndetails", rows[1]["TextComplete"]);
            // Sub-source filter keys join the source and the sub-source with a semicolon.
            Assert.True(AuditSystem.AuditDataFilterSubSources.ContainsKey(source + ";OnTest"));

            try
            {
                AuditSystem.AuditDataFilterSourcesActive = "[Source] = '" + source + "'";
                AuditSystem.AuditDataFilterLevelsActive = "[Level] = 'Warn'";
                AuditSystem.BuildAndApplyCombinedFilterString();
                // The source filter and the level filter combine, so only the Warn row of this
                // source stays visible.
                Assert.Equal("text Warn", AuditSystem.AuditDataTable.DefaultView.Cast<DataRowView>().Single()["Text"]);

                // a level first seen while a level filter is active joins it (new values are added as selected)
                Log(source, "Level" + Guid.NewGuid().ToString("N"));
                Assert.True(AuditSystem.AuditDataFilterNeedsRebuild);
                AuditSystem.BuildAndApplyCombinedFilterString();
                // The view shows 2 rows, Warn and the new level; Debug stays out.
                Assert.Equal(2, AuditSystem.AuditDataTable.DefaultView.Count);
            }
            finally
            {
                AuditSystem.AuditDataFilterSourcesActive = null;
                AuditSystem.AuditDataFilterLevelsActive = null;
                // Rebuilds with no active filters so later tests see the whole table.
                AuditSystem.BuildAndApplyCombinedFilterString();
            }
        }

        [Fact]
        public void TheLevelFilterStartsFromTheOptionsConfigFills()
        {
            string source = "P009Options" + Guid.NewGuid().ToString("N");
            Dictionary<string, string> shipped = Config.WindowsClientConfigOptions;
            // A copy with three options replaced; the shipped dictionary is kept so it can be
            // restored.
            Config.WindowsClientConfigOptions = new Dictionary<string, string>(shipped)
            {
                ["BrowserWindow-LogToAuditSystem-DefaultEnabledLevels"] = "Warn",
                ["BrowserWindow-LogToAuditSystem-DefaultDisabledLevels"] = "Info",
                ["BrowserWindow-LogToAuditSystem-AddNewAsActiveLevels"] = "False",
            };
            try
            {
                // the audit system sets itself up again, as on its first use
                typeof(AuditSystem).TypeInitializer.Invoke(null, null);
                Log(source, "Warn", "Info", "Level" + Guid.NewGuid().ToString("N"));
                AuditSystem.BuildAndApplyCombinedFilterString();
                // Info is disabled, and the new level is not added because AddNewAsActiveLevels is
                // False, so only Warn passes.
                Assert.Equal(new[] { "Warn" }, AuditSystem.AuditDataTable.DefaultView.Cast<DataRowView>().Where(row => source.Equals(row["Source"])).Select(row => row["Level"]));
            }
            finally
            {
                Config.WindowsClientConfigOptions = shipped;
                // Runs the initializer again with the shipped options so later tests start from
                // them.
                typeof(AuditSystem).TypeInitializer.Invoke(null, null);
            }
        }

        [Fact]
        public void EntriesWhilePausedWaitAndAProgramResumeLeavesAUserPauseInPlace()
        {
            string source = "P009Pause" + Guid.NewGuid().ToString("N");
            AuditSystem.Pause(false);
            try
            {
                Log(source, "Info");
                // While paused, entries wait in AuditDataTablePause instead of AuditDataTable.
                Assert.Empty(RowsOf(AuditSystem.AuditDataTable, source));
                Assert.Single(RowsOf(AuditSystem.AuditDataTablePause, source));

                AuditSystem.Resume(true);
                // Resume(true) leaves the pause set by Pause(false) in place.
                Assert.True(Config.LogToAuditSystemPaused);
            }
            finally
            {
                // Resume(false) lifts the pause, and the waiting row moves into AuditDataTable, as
                // the asserts after the block check.
                AuditSystem.Resume(false);
            }
            Assert.False(Config.LogToAuditSystemPaused);
            Assert.Single(RowsOf(AuditSystem.AuditDataTable, source));
            Assert.Empty(RowsOf(AuditSystem.AuditDataTablePause, source));
        }
    }
}
