/*
 * Deletes a file or directory named relative to the Windows System32 folder, falling back to
 * queuing the deletion for the next restart when a normal delete fails. Main reads the
 * command-line switches and passes them to Delete, which builds the full path and hands it to
 * DeleteDirectory or DeleteFile. Each of those first tries an immediate delete, then may rename
 * the item to a time-stamped name and queue that name with MoveFileEx, and may also queue the
 * original path in place. Every step is logged by WriteToLogFile into a folder that Delete stores
 * in the shared WorkingDirectory field before it logs anything.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;

namespace TeltaNia.InstallerTools.FileDeleteFromSystem32
{
    public class CFileDeleteFromSystem32
    {
        /// <summary>
        /// Main routine.
        /// </summary>
        /// <param name="_args">Arguments passed to this utility.</param>
        static void Main(string[] _args)
        {
            // The exit code stays -1 when no file argument is given or Delete reports failure, and
            // becomes 0 only on success.
            int iExitCode = -1;

            CFileDeleteFromSystem32 oDel = new CFileDeleteFromSystem32();

            // Both fallbacks start enabled; only the exact word false, in any letter case, as the
            // second or third argument turns one off, and any other text leaves it on.
            bool bAllowDeleteUsingDelayedMethod = true;
            bool bRenameBeforeDeleteUsingDelayedMethod = true;
            // Log folder used unless a fourth argument names an existing directory; the verbatim
            // literal keeps both backslashes.
            string sWorkingDirectory = @"C:\\";

            if ((_args != null) && (_args.Length >= 2) && (_args[1].ToLower().Equals("false")))
            {
                bAllowDeleteUsingDelayedMethod = false;
            }

            if ((_args != null) && (_args.Length >= 3) && (_args[2].ToLower().Equals("false")))
            {
                bRenameBeforeDeleteUsingDelayedMethod = false;
            }

            if ((_args != null) && (_args.Length >= 4) && !string.IsNullOrEmpty(_args[3]) && Directory.Exists(_args[3]))
            {
                sWorkingDirectory = _args[3];

                // A trailing backslash is added because WriteToLogFile appends the log file name
                // directly to this path, so "D:\Logs" becomes "D:\Logs\".
                if (!sWorkingDirectory.EndsWith("\\"))
                {
                    sWorkingDirectory = sWorkingDirectory + "\\";
                }
            }

            // The first argument is a name relative to System32, such as "foo.dll" or
            // "Sub\bar.dll"; without it Delete is never called and the exit code stays -1.
            if ((_args != null) && (_args.Length >= 1) && (oDel.Delete(_args[0], bAllowDeleteUsingDelayedMethod, bRenameBeforeDeleteUsingDelayedMethod, sWorkingDirectory)))
            {
                iExitCode = 0;
            }

            System.Environment.ExitCode = iExitCode;
        }

        #region #### P/INVOKE signature ####

        /// <summary>
        /// Values match the Win32 MOVEFILE_* constants and can be combined as flags, though only
        /// MOVEFILE_DELAY_UNTIL_REBOOT is passed anywhere here.
        /// </summary>
        [Flags]
        enum MoveFileFlags
        {
            MOVEFILE_REPLACE_EXISTING = 1,
            MOVEFILE_COPY_ALLOWED = 2,
            MOVEFILE_DELAY_UNTIL_REBOOT = 4,
            MOVEFILE_WRITE_THROUGH = 8,
            MOVEFILE_CREATE_HARDLINK = 16,
            MOVEFILE_FAIL_IF_NOT_TRACKABLE = 32
        }

        /// <summary>
        /// SetLastError keeps the Win32 error code available to Marshal.GetLastWin32Error, and
        /// CharSet.Unicode binds to the wide-character MoveFileExW. With a null new name and
        /// MOVEFILE_DELAY_UNTIL_REBOOT, the call records the path for deletion at the next restart
        /// rather than deleting it now, and returns false if it cannot be recorded.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool MoveFileEx(string lpExistingFileName, string lpNewFileName, MoveFileFlags dwFlags);

        #endregion

        /// <summary>
        /// Folder that receives the log; it must end with a backslash because the log file name is
        /// appended to it without a separator.
        /// </summary>
        string WorkingDirectory = @"C:\\";

        /// <summary>
        /// Stores the working directory first so that every later log line, including the
        /// target-directory line, goes to the chosen folder. Returns the result of whichever delete
        /// routine handles the path, or false if an exception escapes.
        /// </summary>
        private bool Delete(string _sFileName, bool _bAllowDeleteUsingDelayedMethod, bool _bRenameBeforeDeleteUsingDelayedMethod, string _sWorkingDirectory)
        {
            try
            {
                this.WorkingDirectory = _sWorkingDirectory;

                // If SystemRoot is unset, the null concatenates as an empty string, giving a path
                // such as "\System32\foo.dll".
                string sWindowsDir = Environment.GetEnvironmentVariable("SystemRoot");
                WriteToLogFile("Target dir " + sWindowsDir);

                string sFullFilePath = sWindowsDir + "\\System32\\" + _sFileName; // target directory\file

                // The directory test comes first; a path that is neither a directory nor a file
                // falls through to DeleteFile, which logs that it does not exist and returns
                // false.
                if (System.IO.Directory.Exists(sFullFilePath))
                {
                    return DeleteDirectory(sFullFilePath, _bAllowDeleteUsingDelayedMethod, _bRenameBeforeDeleteUsingDelayedMethod);
                }

                return DeleteFile(sFullFilePath, _bAllowDeleteUsingDelayedMethod, _bRenameBeforeDeleteUsingDelayedMethod);
            }
            catch (Exception e)
            {
                WriteToLogFile("Failed to delete " + _sFileName + ". The error was" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns true only when the directory is gone after a normal delete or when its deletion
        /// was successfully queued for restart.
        /// </summary>
        private bool DeleteDirectory(string _sDirectoryName, bool _bAllowDeleteUsingDelayedMethod, bool _bRenameBeforeDeleteUsingDelayedMethod)
        {
            bool bRVal = false;

            try
            {
                string sFullDirectoryPath = _sDirectoryName;
                WriteToLogFile("Directory Name : " + sFullDirectoryPath);

                if (System.IO.Directory.Exists(sFullDirectoryPath))
                {
                    WriteToLogFile("Directory '" + sFullDirectoryPath + "' exists!");

                    try
                    {
                        WriteToLogFile("Trying to delete directory '" + sFullDirectoryPath + "' using a normal delete operation...");
                        // The recursive flag removes all files and subfolders; any failure throws
                        // and is caught just below, leaving bRVal false.
                        System.IO.Directory.Delete(sFullDirectoryPath, true);

                        // The delete is checked again by existence, so true is set only when the
                        // path is really gone.
                        if (!System.IO.Directory.Exists(sFullDirectoryPath))
                        {
                            WriteToLogFile("Successfully deleted directory '" + sFullDirectoryPath + "' using a normal delete operation...");
                            bRVal = true;
                        }
                        else
                        {
                            WriteToLogFile("Failed to delete directory '" + sFullDirectoryPath + "' using a normal delete operation...");
                        }
                    }
                    catch
                    {
                        WriteToLogFile("Failed to delete directory '" + sFullDirectoryPath + "' using a normal delete operation...");
                    }

                    // The rename fallback needs both switches. It frees the original path at once
                    // and queues the renamed copy for deletion at restart.
                    if ((!bRVal) && _bAllowDeleteUsingDelayedMethod && _bRenameBeforeDeleteUsingDelayedMethod)
                    {
                        // The last three characters are treated as an extension and the last four
                        // cut off. For "...\System32\MyTools" this gives
                        // "...\System32\MyT.<14-digit timestamp>.ols"; for "...\System32\foo.dll"
                        // it gives "foo.<timestamp>.dll".
                        string sDirectoryStamp = sFullDirectoryPath.Substring((sFullDirectoryPath.Length - 3));
                        string sTempFileName = sFullDirectoryPath.Substring(0, (sFullDirectoryPath.Length - 4)) + "." + System.DateTime.Now.ToString("yyyyMMddHHmmss") + "." + sDirectoryStamp;

                        try
                        {
                            WriteToLogFile("Trying to move directory '" + sFullDirectoryPath + "' to '" + sTempFileName + "'...");

                            // Directory.Move throws if the target name already exists or the
                            // source is in use; the catch below logs it and the in-place fallback
                            // may still run.
                            System.IO.Directory.Move(sFullDirectoryPath, sTempFileName); // Rename directory
                            Thread.Sleep(1000);

                            if ((!System.IO.Directory.Exists(sFullDirectoryPath)) &&
                                (System.IO.Directory.Exists(sTempFileName)))
                            {
                                WriteToLogFile("Successfully moved directory '" + sFullDirectoryPath + "' to '" + sTempFileName + "'.");

                                WriteToLogFile("Trying to schedule deletion of directory '" + sTempFileName + "' (MOVEFILE_DELAY_UNTIL_REBOOT)...");
                                // The && short-circuits, so the renamed directory itself is queued
                                // only after all its contents were queued successfully, because
                                // Windows removes only empty directories at restart.
                                bRVal = ScheduleDirectoryContentsDeletion(sTempFileName) && MoveFileEx(sTempFileName, null, MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT);
                                Thread.Sleep(1000);

                                if (bRVal)
                                {
                                    WriteToLogFile("Successfully scheduled deletion of directory " + sTempFileName);
                                    bRVal = true;
                                }
                                else
                                {
                                    WriteToLogFile("Failed to schedule deletion of directory '" + sTempFileName + "'!");
                                    bRVal = false;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            WriteToLogFile("An Exception occured when trying to delete the directory '" + sFullDirectoryPath + "'!");
                            WriteToLogFile("Exception was: " + e.GetType()?.ToString() + "  Details:" + e.InnerException?.ToString());
                        }

                    }

                    // This in-place fallback runs whenever deletion is still pending and delayed
                    // deletion is allowed, whether or not renaming was enabled or attempted. After
                    // a successful rename the original path no longer exists, so enumerating it
                    // throws and the exception is logged.
                    if ((!bRVal) && _bAllowDeleteUsingDelayedMethod)
                    {
                        try
                        {
                            WriteToLogFile("Trying to schedule deletion of directory '" + sFullDirectoryPath + "' (MOVEFILE_DELAY_UNTIL_REBOOT)...");
                            // Queues the contents first and then the directory itself, under its
                            // original name.
                            bRVal = ScheduleDirectoryContentsDeletion(sFullDirectoryPath) && MoveFileEx(sFullDirectoryPath, null, MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT);
                            Thread.Sleep(1000);

                            if (bRVal)
                            {
                                WriteToLogFile("Successfully scheduled deletion of directory " + sFullDirectoryPath);
                                bRVal = true;
                            }
                            else
                            {
                                WriteToLogFile("Failed to schedule deletion of directory '" + sFullDirectoryPath + "'!");
                                bRVal = false;
                            }
                        }
                        catch (Exception e)
                        {
                            WriteToLogFile("An Exception occured when trying to delete the directory '" + sFullDirectoryPath + "'!");
                            WriteToLogFile("Exception was: " + e.GetType()?.ToString() + "  Details:" + e.InnerException?.ToString());
                        }
                    }
                }
                else
                {
                    WriteToLogFile("The directory '" + sFullDirectoryPath + "' does not exist!");
                }
            }
            catch (IOException ioe)
            {
                WriteToLogFile("An Exception occured when trying to delete the directory '" + _sDirectoryName + "'!");
                WriteToLogFile("Exception was: " + ioe.GetType()?.ToString() + "  Details:" + ioe.InnerException?.ToString());
            }
            catch (NotSupportedException nse)
            {
                WriteToLogFile("An Exception occured when trying to delete the directory '" + _sDirectoryName + "'!");
                WriteToLogFile("Exception was: " + nse.GetType()?.ToString() + "  Details:" + nse.InnerException?.ToString());
            }
            catch (Exception e)
            {
                WriteToLogFile("An Exception occured when trying to delete the directory '" + _sDirectoryName + "'!");
                WriteToLogFile("Exception was: " + e.GetType()?.ToString() + "  Details:" + e.InnerException?.ToString());
            }

            return bRVal;
        }

        /// <summary>
        /// Queues every file and subfolder below the directory for deletion at reboot, deepest
        /// first, since Windows removes only empty directories. Links are queued, not followed.
        /// </summary>
        private bool ScheduleDirectoryContentsDeletion(string _sDirectory)
        {
            bool bOk = true;
            foreach (string sFile in System.IO.Directory.GetFiles(_sDirectory))
            {
                // The call is placed before "&& bOk", so it still runs after an earlier failure;
                // every entry is attempted and the result is false if any single one failed.
                bOk = MoveFileEx(sFile, null, MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT) && bOk;
            }
            foreach (string sSubDir in System.IO.Directory.GetDirectories(_sDirectory))
            {
                // A reparse point is not entered, so a linked folder's target contents are never
                // queued; only the link entry itself is queued below.
                if ((System.IO.File.GetAttributes(sSubDir) & FileAttributes.ReparsePoint) == 0)
                {
                    bOk = ScheduleDirectoryContentsDeletion(sSubDir) && bOk;
                }
                bOk = MoveFileEx(sSubDir, null, MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT) && bOk;
            }
            return bOk;
        }

        /// <summary>
        /// Follows the same stages as DeleteDirectory, but a file needs a single MoveFileEx call
        /// and no content scan.
        /// </summary>
        private bool DeleteFile(string _sFileName, bool _bAllowDeleteUsingDelayedMethod, bool _bRenameBeforeDeleteUsingDelayedMethod)
        {
            bool bRVal = false;

            try
            {
                string sFullFilePath = _sFileName;
                WriteToLogFile("File Name : " + sFullFilePath);

                if (System.IO.File.Exists(sFullFilePath))
                {
                    WriteToLogFile("File '" + sFullFilePath + "' exists!");

                    try
                    {
                        WriteToLogFile("Trying to delete file '" + sFullFilePath + "' using a normal delete operation...");
                        // File.Delete does not throw for a file that is already missing, so
                        // success is confirmed by the existence check that follows.
                        System.IO.File.Delete(sFullFilePath);

                        if (!System.IO.File.Exists(sFullFilePath))
                        {
                            WriteToLogFile("Successfully deleted file '" + sFullFilePath + "' using a normal delete operation...");
                            bRVal = true;
                        }
                        else
                        {
                            WriteToLogFile("Failed to delete file '" + sFullFilePath + "' using a normal delete operation...");
                        }
                    }
                    catch
                    {
                        WriteToLogFile("Failed to delete file '" + sFullFilePath + "' using a normal delete operation...");
                    }

                    if ((!bRVal) && _bAllowDeleteUsingDelayedMethod && _bRenameBeforeDeleteUsingDelayedMethod)
                    {
                        // Same naming rule as for directories: "...\System32\foo.dll" becomes
                        // "...\System32\foo.<yyyyMMddHHmmss>.dll", which keeps the renamed file
                        // beside the original with its extension.
                        string sFileStamp = sFullFilePath.Substring((sFullFilePath.Length - 3));
                        string sTempFileName = sFullFilePath.Substring(0, (sFullFilePath.Length - 4)) + "." + System.DateTime.Now.ToString("yyyyMMddHHmmss") + "." + sFileStamp;

                        try
                        {
                            WriteToLogFile("Trying to move file '" + sFullFilePath + "' to '" + sTempFileName + "'...");

                            // File.Move throws if the time-stamped name already exists; the catch
                            // logs it and bRVal stays false.
                            System.IO.File.Move(sFullFilePath, sTempFileName); // Rename file
                            Thread.Sleep(1000);

                            if ((!System.IO.File.Exists(sFullFilePath)) &&
                                (System.IO.File.Exists(sTempFileName)))
                            {
                                WriteToLogFile("Successfully moved file '" + sFullFilePath + "' to '" + sTempFileName + "'.");

                                WriteToLogFile("Trying to schedule deletion of file '" + sTempFileName + "' (MOVEFILE_DELAY_UNTIL_REBOOT)...");
                                // Only the renamed path is queued, so the original name is free at
                                // once while the renamed file is removed at restart.
                                bRVal = MoveFileEx(sTempFileName, null, MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT);
                                Thread.Sleep(1000);

                                if (bRVal)
                                {
                                    WriteToLogFile("Successfully scheduled deletion of file " + sTempFileName);
                                    bRVal = true;
                                }
                                else
                                {
                                    WriteToLogFile("Failed to schedule deletion of file '" + sTempFileName + "'!");
                                    bRVal = false;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            WriteToLogFile("An Exception occured when trying to delete the file '" + sFullFilePath + "'!");
                            WriteToLogFile("Exception was: " + e.GetType()?.ToString() + "  Details:" + e.InnerException?.ToString());
                        }
                    }

                    // Unlike DeleteDirectory, the in-place fallback runs only when renaming is
                    // turned off, so with renaming on, a failed rename or a failed queue ends with
                    // false.
                    if ((!bRVal && _bAllowDeleteUsingDelayedMethod) && !_bRenameBeforeDeleteUsingDelayedMethod)
                    {
                        try
                        {
                            WriteToLogFile("Trying to schedule deletion of file '" + sFullFilePath + "' (MOVEFILE_DELAY_UNTIL_REBOOT)...");
                            // Queues the file under its original name; it stays in place until the
                            // restart removes it.
                            bRVal = MoveFileEx(sFullFilePath, null, MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT);
                            Thread.Sleep(1000);

                            if (bRVal)
                            {
                                WriteToLogFile("Successfully scheduled deletion of file " + sFullFilePath);
                                bRVal = true;
                            }
                            else
                            {
                                WriteToLogFile("Failed to schedule deletion of file '" + sFullFilePath + "'!");
                                bRVal = false;
                            }
                        }
                        catch (Exception e)
                        {
                            WriteToLogFile("An Exception occured when trying to delete the file '" + sFullFilePath + "'!");
                            WriteToLogFile("Exception was: " + e.GetType()?.ToString() + "  Details:" + e.InnerException?.ToString());
                        }
                    }
                }
                else
                {
                    WriteToLogFile("The file '" + sFullFilePath + "' does not exist!");
                }
            }
            catch (IOException ioe)
            {
                WriteToLogFile("An Exception occured when trying to delete the file '" + _sFileName + "'!");
                WriteToLogFile("Exception was: " + ioe.GetType()?.ToString() + "  Details:" + ioe.InnerException?.ToString());
            }
            catch (NotSupportedException nse)
            {
                WriteToLogFile("An Exception occured when trying to delete the file '" + _sFileName + "'!");
                WriteToLogFile("Exception was: " + nse.GetType()?.ToString() + "  Details:" + nse.InnerException?.ToString());
            }
            catch (Exception e)
            {
                WriteToLogFile("An Exception occured when trying to delete the file '" + _sFileName + "'!");
                WriteToLogFile("Exception was: " + e.GetType()?.ToString() + "  Details:" + e.InnerException?.ToString());
            }

            return bRVal;
        }

        /// <summary>
        /// Opens, appends to and closes the log for each message, so nothing stays open between
        /// calls and lines already written remain if the process ends early.
        /// </summary>
        private void WriteToLogFile(string _sMsg)
        {
            // WorkingDirectory must end with a backslash here; Main and Delete ensure that for the
            // paths they set.
            string sTempLogFileName = WorkingDirectory + "DalneNorPM-DeleteLog.txt";
            try
            {
                // FileShare.Write lets other writers, such as a second run of this tool, append to
                // the same log while this stream is open.
                using (FileStream objFS = new FileStream(sTempLogFileName, FileMode.Append, FileAccess.Write, FileShare.Write))
                {
                    using (StreamWriter objSW = new StreamWriter(objFS))
                    {
                        string sProcessID = Process.GetCurrentProcess().Id.ToString();

                        // Each line is prefixed with the local time and the process id, so lines
                        // from parallel runs can be told apart.
                        _sMsg = DateTime.Now.ToString() + " :: [" + sProcessID + "]  " + _sMsg;

                        objSW.WriteLine(_sMsg);
                        objSW.Flush();
                    }
                }

            }
            catch (Exception e)
            {
                // Logging failures are only echoed to the console and never thrown, so a missing
                // or read-only log folder does not stop the deletion.
                Console.WriteLine("Failed to write to log file '" + sTempLogFileName + "'! The error was" + e.Message);
            }

        }
    }
}
