using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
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

        [Fact]
        public void ViewerShowsTheLoggedEntries()
        {
            AuditSystem.Start();
            string source = "P009Viewer" + Guid.NewGuid().ToString("N");
            var cache = new AuditEntryCache();
            cache.LogAuditEntry(new DAuditEntry("Info", "-", source, "OnViewer", source, "shown in the viewer"));
            cache.Flush();

            using (var viewer = new FormAuditViewerWindow())
            {
                viewer.Show();
                var grid = (DataGridView)typeof(FormAuditViewerWindow).GetField("DataGridAuditLog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer);
                var watch = Stopwatch.StartNew();
                while ((grid.DataSource != AuditSystem.AuditDataTable || grid.Rows.Count == 0) && watch.ElapsedMilliseconds < 15000)
                {
                    Application.DoEvents();
                }
                Assert.Same(AuditSystem.AuditDataTable, grid.DataSource);
                Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), row => source.Equals(row.Cells[5].Value));
                if (Environment.GetEnvironmentVariable("P009_SCREENSHOT") is string file)
                {
                    Process.Start("import", "-window root " + file).WaitForExit();
                }
                viewer.Close();
            }
            AuditSystem.Resume(true);
        }
    }
}
