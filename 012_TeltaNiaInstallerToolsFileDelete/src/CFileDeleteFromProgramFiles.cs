/*
 * Command-line tool that removes the file or directory named by the first argument and sets the
 * process exit code to 0 on success or -1 otherwise. Main reads the positional arguments and
 * passes them to Delete. Delete stores the log folder in the WorkingDirectory field, then hands
 * off to DeleteDirectory or DeleteFile. Both helpers climb the same ladder: a normal delete, then
 * optionally a timestamped rename followed by a delete scheduled for the next reboot, then
 * optionally a reboot-time delete of the original path. Each step is reported through
 * WriteToLogFile, which appends to a text file in WorkingDirectory.
 */
#region   UsingStatements
using System;
using System.IO;
using System.Threading;
using System.Security;
using System.Diagnostics;


#endregion

namespace TeltaNia.InstallerTools.FileDeleteFromProgramFiles
{
    public class CFileDeleteFromProgramFiles
    {
        /// <summary>
        /// Our main function which delete a File (or a directory) using a normal Delete operation.
        /// If all fails, we use the API function MoveFileEx as a last resort.
        /// </summary>
        private static void Main(string[] _args)
        {
            // Stays -1 unless Delete reports success, so a missing argument, a missing path or a
            // failed delete all end with -1.
            int iErrorCode = -1;
            CFileDeleteFromProgramFiles iFileDeleteFromProgramFiles = new CFileDeleteFromProgramFiles();
            // Both flags default to off, so with only a path argument the tool tries a normal
            // delete and nothing else.
            bool bAllowDeleteUsingDelayedMethod = false;
            bool bRenameBeforeDeleteUsingDelayedMethod = false;
            // The literal holds two backslashes, so the default log path becomes
            // C:\\PelsaTia-DeleteLog.txt.
            string sWorkingDirectory = "C:\\\\";

            // Arguments are positional: index 1 turns on scheduling at reboot and index 2 turns on
            // the rename step. Each is on only when its text is "true" in any letter case; any
            // other value, such as "yes", leaves it off.
            if (_args != null && _args.Length >= 2 && _args[1].ToLower().Equals("true"))
            {
                bAllowDeleteUsingDelayedMethod = true;
            }

            if (_args != null && _args.Length >= 3 && _args[2].ToLower().Equals("true"))
            {
                bRenameBeforeDeleteUsingDelayedMethod = true;
            }

            // Index 3 names the log folder and is taken only when it is an existing directory;
            // otherwise the default above stays.
            if (_args != null && _args.Length >= 4)
            {
                if (!String.IsNullOrEmpty(_args[3]) && (Directory.Exists(_args[3])))
                {
                    sWorkingDirectory = _args[3];
                    // WriteToLogFile joins this folder and the log file name by plain
                    // concatenation, so a trailing backslash is added; for example D:\Logs becomes
                    // D:\Logs\.
                    if (!sWorkingDirectory.EndsWith("\\"))
                    {
                        sWorkingDirectory += "\\";
                    }
                }
            }

            // Short-circuit evaluation means Delete runs only when a path argument exists; with no
            // arguments nothing is logged and the exit code stays -1.
            if ((_args != null && _args.Length >= 1) && (iFileDeleteFromProgramFiles.Delete(_args[0], bAllowDeleteUsingDelayedMethod, bRenameBeforeDeleteUsingDelayedMethod, sWorkingDirectory)))
            {
                iErrorCode = 0;
            }
            Environment.ExitCode = iErrorCode;
        }

        /// <summary>
        /// Delete the file
        /// </summary>
        /// <param name="_sFileName"> File to Delete</param>
        private bool Delete(string _sFileName, bool _bAllowDeleteUsingDelayedMethod, bool _bRenameBeforeDeleteUsingDelayedMethod, string _sWorkingDirectory)
        {
            try
            {
                // Set before anything is logged so that every log line from the helpers below goes
                // to the chosen folder.
                WorkingDirectory = _sWorkingDirectory;
                string fileName = _sFileName;
                // Only an existing directory takes the directory route. Anything else goes to
                // DeleteFile, including a path that does not exist at all; DeleteFile then logs
                // that it does not exist and returns false.
                if (Directory.Exists(fileName))
                {
                    return DeleteDirectory(fileName, _bAllowDeleteUsingDelayedMethod, _bRenameBeforeDeleteUsingDelayedMethod);
                }

                return DeleteFile(fileName, _bAllowDeleteUsingDelayedMethod, _bRenameBeforeDeleteUsingDelayedMethod);
            }
            catch (Exception Exp)
            {
                WriteToLogFile("Failed to delete " + _sFileName + ". The error was" + Exp.Message);
            }
            return false;
        }

        // Deletes a directory, or does a MoveFileEx if file is locked or in use by another executable
        private bool DeleteDirectory(string _sDirectoryName, bool _bAllowDeleteUsingDelayedMethod, bool _bRenameBeforeDeleteUsingDelayedMethod)
        {
            // Starts false and becomes true only when a step is confirmed; each later step runs
            // only while it is still false.
            bool bSuccess = false;
            try
            {
                string FileName = _sDirectoryName;
                WriteToLogFile("Directory Name : " + FileName);

                // A path that has vanished since Delete checked it is only logged, and the method
                // returns false.
                if (Directory.Exists(FileName) == true)
                {
                    WriteToLogFile("Directory '" + FileName + "' exists!");
                    try
                    {
                        WriteToLogFile("Trying to delete directory '" + FileName + "' using a normal delete operation...");
                        // The recursive flag removes the contents too. The step counts as done
                        // only when a fresh existence check shows the directory is gone.
                        Directory.Delete(FileName, true);
                        if (!Directory.Exists(FileName))
                        {
                            WriteToLogFile("Successfully deleted directory '" + FileName + "' using a normal delete operation...");
                            bSuccess = true;
                        }
                        else
                        {
                            WriteToLogFile("Failed to delete directory '" + FileName + "' using a normal delete operation...");
                        }
                    }
                    catch
                    {
                        // Any exception here is swallowed so the delayed steps below still get
                        // their turn.
                        WriteToLogFile("Failed to delete directory '" + FileName + "' using a normal delete operation...");
                    }

                    // The rename step needs both flags. It moves the directory aside under a new
                    // name, which frees the original path at once, then schedules the renamed
                    // directory for removal at reboot.
                    if (!bSuccess && _bAllowDeleteUsingDelayedMethod && _bRenameBeforeDeleteUsingDelayedMethod)
                    {
                        // The last three characters are taken as the extension and the character
                        // before them is dropped. For example, C:\App\Data.old becomes
                        // C:\App\Data.<timestamp>.old, where the timestamp is 14 digits of local
                        // time in yyyyMMddHHmmss form.
                        string sExtension = FileName.Substring(FileName.Length - 3);
                        string sNewFileName = FileName.Substring(0, FileName.Length - 4) + "."
                                               + DateTime.Now.ToString("yyyyMMddHHmmss") + "." + sExtension;

                        try
                        {
                            WriteToLogFile("Trying to move directory '" + FileName + "' to '" + sNewFileName + "'...");
                            Directory.Move(FileName, sNewFileName);
                            Thread.Sleep(1000); // Give it some time to breath
                            // The move counts only if the old path is gone and the new one exists.
                            // If not, nothing is logged, bSuccess stays false and the plain
                            // scheduling step below runs.
                            if ((!Directory.Exists(FileName)) && (Directory.Exists(sNewFileName)))
                            {
                                WriteToLogFile("Successfully moved directory '" + FileName + "' to '" + sNewFileName + "'.");

                                WriteToLogFile("Trying to schedule deletion of directory '" + sNewFileName + "' (MOVEFILE_DELAY_UNTIL_REBOOT)...");
                                // Cleanuper queues every file and subdirectory before the
                                // directory itself, because a directory can only be removed once
                                // it is empty.
                                var cleanuper = new Cleanuper();

                                // True only if every registration inside the renamed tree
                                // succeeded.
                                bSuccess = cleanuper.PendingDeleteDirectory(sNewFileName);
                                Thread.Sleep(1000); // Give it some time to breath
                                if (bSuccess == true)
                                {
                                    WriteToLogFile("Successfully scheduled deletion of directory " + sNewFileName);
                                    bSuccess = true;
                                }
                                else
                                {
                                    WriteToLogFile("Failed to schedule deletion of directory '" + sNewFileName + "'!");
                                    bSuccess = false;
                                }
                            }
                        }
                        catch (Exception Ex)
                        {
                            WriteToLogFile("An Exception occured when trying to delete the directory '" + FileName + "'!");
                            WriteToLogFile("Exception was: " + Ex.GetType() + "  Details:" + Ex.InnerException);
                        }
                    }

                    // Runs on the original path whenever nothing above succeeded, including when
                    // the rename step was skipped, threw, or could not confirm the move.
                    if (!bSuccess && _bAllowDeleteUsingDelayedMethod)
                    {
                        try
                        {
                            WriteToLogFile("Trying to schedule deletion of directory '" + FileName + "' (MOVEFILE_DELAY_UNTIL_REBOOT)...");
                            var cleanuper = new Cleanuper();

                            // If the directory cannot be listed, Cleanuper throws, and the catch
                            // below logs it while bSuccess stays false.
                            bSuccess = cleanuper.PendingDeleteDirectory(FileName);
                            Thread.Sleep(1000); // Give it some time to breath
                            if (bSuccess == true)
                            {
                                WriteToLogFile("Successfully scheduled deletion of directory " + FileName);
                                bSuccess = true;
                            }
                            else
                            {
                                WriteToLogFile("Failed to schedule deletion of directory '" + FileName + "'!");
                                bSuccess = false;
                            }
                        }
                        catch (Exception ex3)
                        {
                            WriteToLogFile("An Exception occured when trying to delete the directory '" + FileName + "'!");
                            WriteToLogFile("Exception was: " + ex3.GetType() + "  Details:" + ex3.InnerException);
                        }
                    }
                }
                else
                {
                    WriteToLogFile("The directory '" + FileName + "' does not exist!");
                }
            }
            catch (IOException Ex0)
            {
                // The three handlers write identical text, so the logged exception type is the
                // only way to tell which one ran. Details shows InnerException, which is blank
                // when there is none.
                WriteToLogFile("An Exception occured when trying to delete the directory '" + _sDirectoryName + "'!");
                WriteToLogFile("Exception was: " + Ex0.GetType() + "  Details:" + Ex0.InnerException);
            }
            catch (NotSupportedException Ex1)
            {
                WriteToLogFile("An Exception occured when trying to delete the directory '" + _sDirectoryName + "'!");
                WriteToLogFile("Exception was: " + Ex1.GetType() + "  Details:" + Ex1.InnerException);
            }
            catch (Exception Ex2)
            {
                WriteToLogFile("An Exception occured when trying to delete the directory '" + _sDirectoryName + "'!");
                WriteToLogFile("Exception was: " + Ex2.GetType() + "  Details:" + Ex2.InnerException);
            }
            return bSuccess;
        }

        // Deletes a file, or does a MoveFileEx if file is locked or in use by another executable
        private bool DeleteFile(string _sFileName, bool _bAllowDeleteUsingDelayedMethod, bool _bRenameBeforeDeleteUsingDelayedMethod)
        {
            bool bSuccess = false;
            try
            {
                string FileName = _sFileName;
                WriteToLogFile("File Name : " + FileName);

                if (File.Exists(FileName) == true)
                {
                    WriteToLogFile("File '" + FileName + "' exists!");
                    try
                    {
                        WriteToLogFile("Trying to delete file '" + FileName + "' using a normal delete operation...");
                        // File.Delete does not throw for a file that is already gone, so the
                        // existence check after it is what decides success.
                        File.Delete(FileName);
                        if (!File.Exists(FileName))
                        {
                            WriteToLogFile("Successfully deleted file '" + FileName + "' using a normal delete operation...");
                            bSuccess = true;
                        }
                        else
                        {
                            WriteToLogFile("Failed to delete file '" + FileName + "' using a normal delete operation...");
                        }
                    }
                    catch
                    {
                        WriteToLogFile("Failed to delete file '" + FileName + "' using a normal delete operation...");
                    }

                    if (!bSuccess && _bAllowDeleteUsingDelayedMethod && _bRenameBeforeDeleteUsingDelayedMethod)
                    {
                        // Same naming as for directories: C:\App\tool.exe becomes
                        // C:\App\tool.<timestamp>.exe.
                        string sExtension = FileName.Substring(FileName.Length - 3);
                        string sNewFileName = FileName.Substring(0, FileName.Length - 4) + "."
                                               + DateTime.Now.ToString("yyyyMMddHHmmss") + "." + sExtension;

                        try
                        {
                            WriteToLogFile("Trying to move file '" + FileName + "' to '" + sNewFileName + "'...");
                            // File.Move throws if the target name exists; any exception here lands
                            // in the catch below and leaves bSuccess false.
                            File.Move(FileName, sNewFileName);
                            Thread.Sleep(1000); // Give it some time to breath
                            if ((!File.Exists(FileName)) && (File.Exists(sNewFileName)))
                            {
                                WriteToLogFile("Successfully moved file '" + FileName + "' to '" + sNewFileName + "'.");

                                WriteToLogFile("Trying to schedule deletion of file '" + sNewFileName + "' (MOVEFILE_DELAY_UNTIL_REBOOT)...");
                                // A null new name together with MOVEFILE_DELAY_UNTIL_REBOOT asks
                                // Windows to delete the file at the next restart. The call only
                                // records the request, so the file stays in place until then.
                                bSuccess = NativeMethods.MoveFileEx(sNewFileName, null, MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT);
                                Thread.Sleep(1000); // Give it some time to breath
                                if (bSuccess == true)
                                {
                                    WriteToLogFile("Successfully scheduled deletion of file " + sNewFileName);
                                    bSuccess = true;
                                }
                                else
                                {
                                    WriteToLogFile("Failed to schedule deletion of file '" + sNewFileName + "'!");
                                    bSuccess = false;
                                }
                            }
                        }
                        catch (Exception Ex)
                        {
                            WriteToLogFile("An Exception occured when trying to delete the file '" + FileName + "'!");
                            WriteToLogFile("Exception was: " + Ex.GetType() + "  Details:" + Ex.InnerException);
                        }
                    }

                    // As with directories, this schedules the original path when no earlier step
                    // succeeded.
                    if (!bSuccess && _bAllowDeleteUsingDelayedMethod)
                    {
                        try
                        {
                            WriteToLogFile("Trying to schedule deletion of file '" + FileName + "' (MOVEFILE_DELAY_UNTIL_REBOOT)...");
                            // Unlike the directory case, one call is enough here, since there is
                            // no content to queue first.
                            bSuccess = NativeMethods.MoveFileEx(FileName, null, MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT);
                            Thread.Sleep(1000); // Give it some time to breath
                            if (bSuccess == true)
                            {
                                WriteToLogFile("Successfully scheduled deletion of file " + FileName);
                                bSuccess = true;
                            }
                            else
                            {
                                WriteToLogFile("Failed to schedule deletion of file '" + FileName + "'!");
                                bSuccess = false;
                            }
                        }
                        catch (Exception ex3)
                        {
                            WriteToLogFile("An Exception occured when trying to delete the file '" + FileName + "'!");
                            WriteToLogFile("Exception was: " + ex3.GetType() + "  Details:" + ex3.InnerException);
                        }
                    }
                }
                else
                {
                    WriteToLogFile("The file '" + FileName + "' does not exist!");
                }
            }
            catch (IOException Ex0)
            {
                WriteToLogFile("An Exception occured when trying to delete the file '" + _sFileName + "'!");
                WriteToLogFile("Exception was: " + Ex0.GetType() + "  Details:" + Ex0.InnerException);
            }
            catch (NotSupportedException Ex1)
            {
                WriteToLogFile("An Exception occured when trying to delete the file '" + _sFileName + "'!");
                WriteToLogFile("Exception was: " + Ex1.GetType() + "  Details:" + Ex1.InnerException);
            }
            catch (Exception Ex2)
            {
                WriteToLogFile("An Exception occured when trying to delete the file '" + _sFileName + "'!");
                WriteToLogFile("Exception was: " + Ex2.GetType() + "  Details:" + Ex2.InnerException);
            }
            return bSuccess;
        }

        /// <summary>
        /// Opens the log, appends one line and closes it again for every message, so no handle is
        /// held between steps and each line is on disk once the call returns.
        /// </summary>
        private void WriteToLogFile(String _sMsg)
        {
            // Define file
            String sLogFile = WorkingDirectory + "PelsaTia-DeleteLog.txt";

            try
            {
                // FileMode.Append creates the file when it is missing. FileShare.Write lets
                // another writer open the same log at the same time.
                using (FileStream LogFileStream = new FileStream(sLogFile, FileMode.Append, FileAccess.Write, FileShare.Write))
                {
                    using (StreamWriter Sw = new StreamWriter(LogFileStream))
                    {
                        string sProcessId = Process.GetCurrentProcess().Id.ToString();
                        // Each line is prefixed with the local time and this process's id, as in
                        // "<time> :: [1234]  message".
                        _sMsg = DateTime.Now.ToString() + " :: [" + sProcessId + "]  " + _sMsg;
                        Sw.WriteLine(_sMsg);
                        Sw.Flush();
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging failures go only to the console and never throw, so an unusable log
                // folder cannot stop a delete.
                Console.WriteLine("Failed to write to log file '" + sLogFile + "'! The error was" + ex.Message);
            }
        }

        /// <summary>
        /// Default used until Delete overwrites it; it matches Main's default.
        /// </summary>
        private string WorkingDirectory = "C:\\\\";
    }
}
