/*
 * Checks that the shipped configuration and text library are read with the values the programs
 * use: options, including a default filled in for an absent option, a single service with one
 * loopback server, the browse restrictions, and texts with their fallbacks. One test rereads the
 * text library through its private method and checks that the texts and the TextLoaded flag
 * survive.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using Xunit;

namespace TeltaNia.Tests.P009
{
    /// <summary>The shipped configuration and text library, read as the programs read them.</summary>
    public class ConfigAndTextsTests
    {
        static ConfigAndTextsTests()
        {
            P009Environment.Prepare();
        }

        [Fact]
        public void ShippedConfigurationLoadsOptionsServicesAndBrowseRestrictions()
        {
            Assert.NotNull(Config.WindowsClientConfig);
            Assert.True(Config.FlowControl.HasFlag(FlowControls.ConfigurationLoaded));
            Assert.True(Config.FlowControl.HasFlag(FlowControls.WindowsClientConfig));
            Assert.Equal("True", Config.WindowsClientConfigOptions["BrowserWindow-LogToAuditSystem-Enabled"]);
            // a default filled in for an option the file leaves out
            Assert.Equal("1200", Config.WindowsClientConfigOptions["BrowserWindow-DisplayOptions-Window-SizingWidthMethodFixedValue"]);
            // Single() throws if there is more than one service or more than one server, so this
            // also checks that the file lists exactly one of each.
            DServer server = Config.WindowsClientConfig.Services.Single().Servers.Single();
            Assert.StartsWith("http://127.0.0.1:", server.Url);
            // Only the last restriction is checked: a deny entry with case-insensitive URL
            // matching.
            DBrowseRestriction last = Config.WindowsClientConfig.BrowseRestrictions.Last();
            Assert.Equal("deny", last.Type);
            Assert.True(last.RequestUrlMatchOptionIgnoreCase);
        }

        [Fact]
        public void TextLibraryGivesTheLibraryTextAndOtherwiseTheHardcodedOne()
        {
            // The second argument is the fallback, unused when the library has the key.
            Assert.Equal("Self-Service Password Reset", TextLibrary.GetText("LaunchWindow-Header", "x"));
            Assert.Equal("Closing the Self-Service Client." + Environment.NewLine, TextLibrary.GetText("SplashWindow-FinalizeSession-Detail"));
            // With no library entry the fallback is returned, its literal backslash-n turned into
            // Environment.NewLine.
            Assert.Equal("fallback" + Environment.NewLine + "text", TextLibrary.GetText("No-Such-Text", @"fallback\ntext"));
            Assert.True(Config.FlowControl.HasFlag(FlowControls.TextLoaded));
        }

        [Fact]
        public void ReadingTheTextLibraryAgainKeepsItsTexts()
        {
            // what the file watcher does when the library file changes
            typeof(TextLibrary).GetMethod("ReadTextLibrary", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { true });
            Assert.True(Config.FlowControl.HasFlag(FlowControls.TextLoaded));
            // A known text must still be found after the reread.
            Assert.Equal("1 week", TextLibrary.GetText("EnrollmentEnforcementClient-Window-PostponeOptionOneWeek"));
        }
    }
}
