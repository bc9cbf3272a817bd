/*
 * Opens FormAuditViewerWindow on the test thread and pumps its messages with Application.DoEvents
 * in loops that stop at a condition or a time limit on a Stopwatch. Private controls are read
 * through reflection. The first test checks that the grid binds to AuditDataTable and shows rows
 * flushed before it opened and from a worker thread; the second checks that saving a filter with
 * no row selected resumes a paused log.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using Xunit;

namespace TeltaNia.Tests.P009
{
    /// <summary>The audit viewer window, opened as the browser window's audit button opens it.</summary>
    [Collection("P009 configuration changes")]
    public class AuditViewerTests
    {
        static AuditViewerTests()
        {
            P009Environment.Prepare();
        }

        /// <summary>
        /// Unlike the helper in AuditSystemTests, this one does not move arrived entries, so rows
        /// reach the table only once the open viewer moves them, which is why the tests poll.
        /// </summary>
        private static void Log(string source, string text)
        {
            var cache = new AuditEntryCache();
            cache.LogAuditEntry(new DAuditEntry("Info", "-", source, "OnViewer", source, text));
            cache.Flush();
        }

        [Fact]
        public void ViewerShowsTheLoggedEntriesAndThoseFlushedOnOtherThreadsWhileLive()
        {
            AuditSystem.Start();
            string source = "P009Viewer" + Guid.NewGuid().ToString("N");
            Log(source, "shown in the viewer");

            using (var viewer = new FormAuditViewerWindow())
            {
                viewer.Show();
                var grid = (DataGridView)typeof(FormAuditViewerWindow).GetField("DataGridAuditLog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer);
                // Counts grid rows whose sixth cell holds this test's source.
                Func<int> shown = () => grid.Rows.Cast<DataGridViewRow>().Count(row => source.Equals(row.Cells[5].Value));
                var watch = Stopwatch.StartNew();
                // Waits up to 15 seconds for the grid to bind and the first entry to appear.
                while ((grid.DataSource != AuditSystem.AuditDataTable || shown() == 0) && watch.ElapsedMilliseconds < 15000)
                {
                    Application.DoEvents();
                }
                Assert.Same(AuditSystem.AuditDataTable, grid.DataSource);
                Assert.Equal(1, shown());

                // live, as the Resume button leaves it, while the browser handlers flush on their threads
                AuditSystem.Resume(false);
                // 2000 entries flushed off the UI thread; together with the first entry, 2001 are
                // expected.
                Task flushes = Task.Run(() => { for (int i = 0; i < 2000; i++) Log(source, "entry " + i); });
                // The stopwatch is not restarted, so the 30-second limit counts from when the
                // viewer opened.
                while ((!flushes.IsCompleted || shown() < 2001) && watch.ElapsedMilliseconds < 30000)
                {
                    Application.DoEvents();
                }
                // Wait rethrows any exception from the worker thread.
                flushes.Wait();
                Assert.False(viewer.IsDisposed);
                Assert.Equal(2001, shown());
                viewer.Close();
            }
            AuditSystem.Resume(true);
        }

        /// <summary>Saving a filter while no row is selected (as when a filter hid every row) lets the paused log run on again.</summary>
        [Fact]
        public void SavingAFilterWithNoRowSelectedResumesTheLog()
        {
            AuditSystem.Start();
            using (var viewer = new FormAuditViewerWindow())
            {
                viewer.Show();
                Func<string, Control> control = name => (Control)typeof(FormAuditViewerWindow).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer);
                var grid = (DataGridView)control("DataGridAuditLog");
                var watch = Stopwatch.StartNew();
                while (grid.DataSource != AuditSystem.AuditDataTable && watch.ElapsedMilliseconds < 15000)
                {
                    Application.DoEvents();
                }
                // Leaves no row selected, as when a filter hides every row.
                grid.ClearSelection();
                ((Button)control("PanelToolBarFilterLevelsButton")).PerformClick();
                Assert.True(Config.LogToAuditSystemPaused);
                ((Button)control("PanelFilteringSaveButton")).PerformClick();

                Assert.False(Config.LogToAuditSystemPaused);
                viewer.Close();
            }
            AuditSystem.Resume(true);
        }
    }
}
