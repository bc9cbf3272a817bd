using System.Data;
using System.Linq;
using TeltaNia.PasswordManager.WindowsClient.BrowserRenderer;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using Xunit;

namespace TeltaNia.Tests.P008
{
    [Collection("P007")]
    public class BrowserRendererTests
    {
        /// <summary>
        /// The render subprocess passes its config check, hands the project's render process handler
        /// to the subprocess host and logs its entrance and exit to the audit trail under its own
        /// module name.
        /// </summary>
        [Fact]
        public void Renderer_RunsTheSubprocessHost_AndAuditsEntranceAndExit()
        {
            Config.LogToAuditSystemEnabled = true;
            Config.LogToAuditSystemActivated = true;

            Assert.Equal(0, Program.Main(new[] { "--type=renderer" }));
            AuditSystem.MoveArrivedEntries(); // as the audit viewer's tick does

            var texts = AuditSystem.AuditDataTable.Rows.Cast<DataRow>()
                .Where(r => "BrowserRenderer".Equals(r["Source"]))
                .Select(r => (string)r["Text"]).ToList();
            Assert.Contains("Entrance", texts);
            Assert.Contains("Exit", texts);
        }
    }
}
