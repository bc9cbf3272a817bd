/*
 * Runs each installer tool as a separate executable through ToolRunner and checks its exit code,
 * its output, or the files and registry it leaves behind. Every test works in its own folder from
 * ToolRunner.NewTempFolder. Tools that touch System32 or the registry are pointed at that folder
 * through the environment passed to Run: SystemRoot for System32, and HOME plus MONO_REGISTRY_PATH
 * for the registry. Run takes the executable, an environment dictionary or null, standard input or
 * null, and then the tool's own arguments.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace TeltaNia.Tests.InstallerTools
{
    public class InstallerToolsTests
    {
        [Fact]
        public void FileDeleteFromProgramFiles_DeletesAFileAndAFolderWithContent_AndNeedsAnArgument()
        {
            string temp = ToolRunner.NewTempFolder();
            string file = Path.Combine(temp, "a.txt");
            File.WriteAllText(file, "x");
            string folder = Path.Combine(temp, "folder");
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "sub", "b.txt"), "y");
            const string exe = "TeltaNia.InstallerTools.FileDeleteFromProgramFiles.exe";

            // After the path, the tool gets two "false" arguments and the temp folder. The same
            // arguments in the next call remove a folder that still holds a subfolder and a file.
            Assert.Equal(0, ToolRunner.Run(exe, null, null, file, "false", "false", temp).ExitCode);
            Assert.Equal(0, ToolRunner.Run(exe, null, null, folder, "false", "false", temp).ExitCode);
            Assert.False(File.Exists(file));
            Assert.False(Directory.Exists(folder));
            // With no arguments at all, the tool exits with 255 instead of 0.
            Assert.Equal(255, ToolRunner.Run(exe, null, null).ExitCode);
        }

        [Fact]
        public void FileCopyToSystem32_CopiesAndRenamesAnExistingTarget()
        {
            string temp = ToolRunner.NewTempFolder();
            string system32 = Path.Combine(temp, "System32");
            Directory.CreateDirectory(system32);
            File.WriteAllText(Path.Combine(system32, "target.dll"), "old");
            string source = Path.Combine(temp, "source.dll");
            File.WriteAllText(source, "new");

            // SystemRoot points at the temp folder, so the tool's System32 is temp\System32, where
            // target.dll already holds "old".
            var result = ToolRunner.Run("TeltaNia.InstallerTools.FileCopyToSystem32.exe",
                new Dictionary<string, string> { ["SystemRoot"] = temp }, null, source, "target.dll", temp);

            Assert.Equal(0, result.ExitCode);
            Assert.Equal("new", File.ReadAllText(Path.Combine(system32, "target.dll")));
            // The replaced target is kept beside the new one, under a name that matches
            // target.dll.*.dll. Single also asserts that there is exactly one such copy.
            string renamed = Directory.GetFiles(system32, "target.dll.*.dll").Single();
            Assert.Equal("old", File.ReadAllText(renamed));
        }

        [Fact]
        public void FileDeleteFromSystem32_DeletesAFileAndAFolder()
        {
            string temp = ToolRunner.NewTempFolder();
            string system32 = Path.Combine(temp, "System32");
            Directory.CreateDirectory(Path.Combine(system32, "folder"));
            File.WriteAllText(Path.Combine(system32, "folder", "c.txt"), "z");
            File.WriteAllText(Path.Combine(system32, "d.dll"), "z");
            var environment = new Dictionary<string, string> { ["SystemRoot"] = temp };
            const string exe = "TeltaNia.InstallerTools.FileDeleteFromSystem32.exe";

            // Names are given relative to System32 under SystemRoot. "folder" still holds c.txt
            // when it is deleted.
            Assert.Equal(0, ToolRunner.Run(exe, environment, null, "d.dll", "false", "false", temp).ExitCode);
            Assert.Equal(0, ToolRunner.Run(exe, environment, null, "folder", "false", "false", temp).ExitCode);
            Assert.False(File.Exists(Path.Combine(system32, "d.dll")));
            Assert.False(Directory.Exists(Path.Combine(system32, "folder")));
        }

        [Fact]
        public void RegistryTool_RunsEveryCommandOnTheUserRegistry_KeepingValuesThatHoldEquals()
        {
            string temp = ToolRunner.NewTempFolder();
            // The registry lives in files under the temp folder, so this test never touches a
            // shared registry. The local Run captures this dictionary and returns the tool's
            // trimmed output.
            var environment = new Dictionary<string, string> { ["HOME"] = temp, ["MONO_REGISTRY_PATH"] = Path.Combine(temp, "registry") };
            string Run(string input, params string[] args) => ToolRunner.Run("TeltaNia.InstallerTools.RegistryTool.exe", environment, input, args).Output.Trim();
            const string parent = @"HKEY_CURRENT_USER\Software";
            const string key = parent + @"\TeltaNiaTest";

            // The parent key is created before the test key, in that order.
            Run(null, "CreateKey", "keyname=" + parent);
            Run(null, "CreateKey", "keyname=" + key);
            // The argument "value=Server=x;Db=y" is split at its first equals sign only, so the
            // stored value keeps "Server=x;Db=y" whole, as the next assertion checks.
            Run(null, "CreateValue", "keyname=" + key, "valuename=Connection", "value=Server=x;Db=y");
            Assert.Equal("Server=x;Db=y", Run(null, "GetValue", "keyname=" + key, "valuename=Connection"));
            Run(null, "CreateValue", "keyname=" + key, "valuename=Folder", "valuetype=REG_SZ", @"value=C:\values\a");
            Assert.Equal(@"C:\values\a", Run(null, "GetValue", "keyname=" + key, "valuename=Folder"));
            // After this change and the rename below, the value is read under its new name and
            // holds "Server=z", so the rename carries the data along with it.
            Run(null, "ModifyValue", "keyname=" + key, "valuename=Connection", "value=Server=z");
            Run(null, "ModifyValueName", "keyname=" + key, "valuename=Connection", "newvaluename=Renamed");
            Assert.Equal("Server=z", Run(null, "GetValue", "keyname=" + key, "valuename=Renamed"));
            Run(null, "DeleteValue", "keyname=" + key, "valuename=Renamed");
            // A value that no longer exists gives empty output, not an error message.
            Assert.Equal("", Run(null, "GetValue", "keyname=" + key, "valuename=Renamed"));
            // newkeyname is a bare name: the key moves to Software\TeltaNiaMoved under the same
            // parent, and its Folder value goes with it.
            Run(null, "ModifyKey", "keyname=" + key, "newkeyname=TeltaNiaMoved");
            Assert.Equal(@"C:\values\a", Run(null, "GetValue", "keyname=" + parent + @"\TeltaNiaMoved", "valuename=Folder"));
            // DeleteKey is the only command given standard input, "y" and a newline. Afterwards,
            // reading from the moved key gives empty output.
            Run("y\n", "DeleteKey", "keyname=" + parent + @"\TeltaNiaMoved");
            Assert.Equal("", Run(null, "GetValue", "keyname=" + parent + @"\TeltaNiaMoved", "valuename=Folder"));
        }

        [Fact]
        public void RegistryTool_RenamingAKeyOrAValue_KeepsAnExpandableValueUnexpanded()
        {
            string temp = ToolRunner.NewTempFolder();
            // TELTANIA_FOLDER is part of the tool's environment. The local Run closes over this
            // dictionary, so changing an entry affects later runs.
            var environment = new Dictionary<string, string> { ["HOME"] = temp, ["MONO_REGISTRY_PATH"] = Path.Combine(temp, "registry"), ["TELTANIA_FOLDER"] = "before" };
            string Run(params string[] args) => ToolRunner.Run("TeltaNia.InstallerTools.RegistryTool.exe", environment, null, args).Output.Trim();
            const string parent = @"HKEY_CURRENT_USER\Software";
            const string key = parent + @"\TeltaNiaTest";

            Run("CreateKey", "keyname=" + parent);
            Run("CreateKey", "keyname=" + key);
            // The value is stored as REG_EXPAND_SZ holding the %TELTANIA_FOLDER% reference itself.
            Run("CreateValue", "keyname=" + key, "valuename=Folder", "valuetype=REG_EXPAND_SZ", @"value=%TELTANIA_FOLDER%\a");
            Run("ModifyValueName", "keyname=" + key, "valuename=Folder", "newvaluename=Renamed");
            Run("ModifyKey", "keyname=" + key, "newkeyname=TeltaNiaMoved");
            // This is changed only after both renames. If either rename had expanded and rewritten
            // the value, GetValue would still show before\a.
            environment["TELTANIA_FOLDER"] = "after";

            // The reference is expanded when the moved, renamed value is read, using the
            // environment of that run.
            Assert.Equal(@"after\a", Run("GetValue", "keyname=" + parent + @"\TeltaNiaMoved", "valuename=Renamed"));
        }

        [Fact]
        public void FileCopyToSystem32AndTextFileModifier_ReportAFailureByTheirExitCode()
        {
            string temp = ToolRunner.NewTempFolder();
            string notAFolder = Path.Combine(temp, "windows");
            // A file named windows serves as SystemRoot, so no System32 folder can exist below it
            // and the copy cannot succeed.
            File.WriteAllText(notAFolder, "");
            string source = Path.Combine(temp, "source.dll");
            File.WriteAllText(source, "new");

            // FileCopyToSystem32 reports this failure with exit code 255.
            Assert.Equal(255, ToolRunner.Run("TeltaNia.InstallerTools.FileCopyToSystem32.exe",
                new Dictionary<string, string> { ["SystemRoot"] = notAFolder }, null, source, "target.dll", temp).ExitCode);
            // TextFileModifier reports a missing input file with exit code 1.
            Assert.Equal(1, ToolRunner.Run("TeltaNia.InstallerTools.TextFileModifier.exe", null, null, "ReplaceStringsInFile", Path.Combine(temp, "missing.txt"), "old", "new").ExitCode);
        }

        [Fact]
        public void TextFileModifier_ReplacesAndRemovesIgnoringCase_AndRefusesWrongUsage()
        {
            string file = Path.Combine(ToolRunner.NewTempFolder(), "config.txt");
            File.WriteAllText(file, "server=OLD; backup=old; keep");
            const string exe = "TeltaNia.InstallerTools.TextFileModifier.exe";

            // Matching ignores case, so both "OLD" and "old" become "new".
            Assert.Equal(0, ToolRunner.Run(exe, null, null, "ReplaceStringsInFile", file, "old", "new").ExitCode);
            Assert.Equal("server=new; backup=new; keep", File.ReadAllText(file));
            // RemoveStringsInFile takes one string and deletes each occurrence, here leaving
            // "server=new; backup=new".
            Assert.Equal(0, ToolRunner.Run(exe, null, null, "RemoveStringsInFile", file, "; keep").ExitCode);
            Assert.Equal("server=new; backup=new", File.ReadAllText(file));
            // A replace without its two strings is wrong usage and exits with 2.
            Assert.Equal(2, ToolRunner.Run(exe, null, null, "ReplaceStringsInFile", file).ExitCode);
        }

        [Theory]
        [InlineData(1252)] // a legacy code page, without byte order mark
        [InlineData(1200)] // UTF-16, with byte order mark
        [InlineData(65001)] // UTF-8, with byte order mark
        public void TextFileModifier_KeepsTheFilesEncoding(int codePage)
        {
            // Each case writes the file in one encoding and expects the tool to write it back in
            // the same one.
            Encoding encoding = Encoding.GetEncoding(codePage);
            string file = Path.Combine(ToolRunner.NewTempFolder(), "config.txt");
            // File.WriteAllText writes the encoding's byte order mark, if it has one. The ü is
            // encoded differently in each case, so a change of encoding shows up in the bytes.
            File.WriteAllText(file, "name=Müller; server=old", encoding);

            Assert.Equal(0, ToolRunner.Run("TeltaNia.InstallerTools.TextFileModifier.exe", null, null, "ReplaceStringsInFile", file, "old", "new").ExitCode);
            // The expected bytes are the preamble (empty for code page 1252) followed by the
            // edited text in the same encoding. A rewrite in another encoding, or without the
            // mark, would not match.
            Assert.Equal(encoding.GetPreamble().Concat(encoding.GetBytes("name=Müller; server=new")), File.ReadAllBytes(file));
        }
    }
}
