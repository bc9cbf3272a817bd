using System;
using System.IO;

namespace TeltaNia.InstallerTools.FileCopyToSystem32
{
    public class CFileCopyToSystem32
    {
        /// <summary>
        /// Copyfile replaces this value before any logging happens.
        /// </summary>
        private string WorkingDirectory = "C:\\\\";
        
        private static void Main(string[] _args)
        {
            try
            {
                // Stays -1 unless Copyfile returns exactly 1, including when fewer than two
                // arguments are given.
                int iReturn    = -1; // -1 = general failure
                string sTargetPath = @"C:\\"; // working folder for the log file, if it is provided but does not exist we default back to "C:\\"

                CFileCopyToSystem32 oCopyTool = new CFileCopyToSystem32();

                // check for the working directory parameter, which must always be the 3rd parameter.
                if (_args != null && _args.Length >= 3)
                {
                    // check the target directory provided, we use this for the log file
                    if (!string.IsNullOrEmpty(_args[2]))
                    {
                        // A folder that does not exist is ignored, and the log stays in the
                        // default folder.
                        if (Directory.Exists(_args[2]))
                        {
                            sTargetPath = _args[2];
                            // check if it ends in "\\"
                            if (sTargetPath.EndsWith("\\") == false) sTargetPath += @"\";
                        }
                    }
                    
                }

                // we must have at least 2 parameters to continue
                if (_args != null && _args.Length >= 2)
                {
                    // copy the file and return the status code
                    if (oCopyTool.Copyfile(_args[0], _args[1], sTargetPath) == 1)
                    {
                        iReturn = 0;//general success
                    }
                    
                }

                // tell Windows the outcome.
                System.Environment.ExitCode = iReturn;

            }
            catch (Exception e)
            {
                Console.WriteLine("An Exception occured in program PMCopyToSystem32! Details: " + e.Message);
                System.Environment.ExitCode = -1; // -1 = general failure
            }
        }

        public int Copyfile(string _sSourceFile, string _sDestinationFileName, string _sWorkingDirectory)
        {
            // This must be set before the first log write, because WriteToLogFile builds its path
            // from this field. The log name is appended directly, so the value needs a trailing
            // backslash.
            WorkingDirectory = _sWorkingDirectory;

            string sSourceFile, sDestinationFile, sDestinationPath;

            int iProcessID = System.Diagnostics.Process.GetCurrentProcess().Id;
            string sProcessID = iProcessID.ToString();

            WriteToLogFile("Destination file name "+ _sDestinationFileName);

            // generate value for windir
            string windir = System.Environment.GetEnvironmentVariable("SystemRoot");
            WriteToLogFile("WINDIR: " + windir);

            // define the source file
            sSourceFile = _sSourceFile;

            WriteToLogFile("Source File: " + sSourceFile);

            // set the destination path to the system32 folder
            sDestinationPath = windir + @"\System32";

            WriteToLogFile("Target Path: " + sDestinationPath);

            // define the path and file name to which the source file will be copied.

            sDestinationFile = Path.Combine(sDestinationPath, _sDestinationFileName);
         
            WriteToLogFile("Target File: " + sDestinationFile);

            // ensure the destination folder exists, we are asserting system32 should be there..but hey
            if (!Directory.Exists(sDestinationPath))
            {
                // This does nothing when the folder already exists.
                Directory.CreateDirectory(sDestinationPath);
            }

            try
            {
                WriteToLogFile("Checking if a file named as the destination file already exist...");

                // check if a file named as the destination file already exist, if yes we rename that file to avoid confuions.
                if (File.Exists(sDestinationFile))
                {
                    WriteToLogFile("A file named as the destination file already exist!");

                    // get the file extension
                    string sFile_OldExtension = sDestinationFile.Substring(sDestinationFile.Length - 3);

                    // define name for the exsiting file
                    string sExisting_renamed = sDestinationFile + "." + DateTime.Now.ToString("yyyyMMddHHmm") + "." + sFile_OldExtension;

                    WriteToLogFile("Moving the existing file to '" + sExisting_renamed + "'...");

                    try
                    {
                        // A failed move is only logged and not rethrown, so the copy below still
                        // runs and overwrites the existing file.
                        File.Move(sDestinationFile, sExisting_renamed);

                        WriteToLogFile("Successfully moved the existing file to '" + sExisting_renamed + "'...");
                    }
                    catch (Exception e)
                    {
                        WriteToLogFile("An Exception occured when trying to move the existing file to '" + sExisting_renamed   + "'!");
                        WriteToLogFile("Exception was: " + e.GetType().ToString() + "  Details:" + e.InnerException);
                    }


                }
                else
                {
                    WriteToLogFile("A file named as the destination file doesn't exist.");
                }

                WriteToLogFile("Copying file '" + _sSourceFile + "' to '" + sDestinationFile + "'...");

                // copy the file
                File.Copy(_sSourceFile, sDestinationFile, true);

                WriteToLogFile("Copy operation succeeded.");

                // The process ID variable is reused as the status: 1 means copied, -1 means the
                // copy failed. Main turns 1 into exit code 0.
                iProcessID = 1;
            }
            catch (Exception e)
            {
               
                WriteToLogFile("An Exception occured when trying to copy the file to '" + sDestinationFile + "'!");
                WriteToLogFile("Exception was: " + e.GetType().ToString() + "  Details:" + e.InnerException);
                iProcessID = -1;
            }

            return iProcessID;
        }

        private void WriteToLogFile(string _sMsg)
        {
            // the log file goes in the working directory.
            string sLogFilePath = WorkingDirectory + "DalneNorPM-CopyLog.txt";

            try
            {
                // create the file stream
                using (FileStream oStreamLog = new FileStream(sLogFilePath, FileMode.Append, FileAccess.Write, FileShare.Write))
                {
                    using (StreamWriter oWriteStream = new StreamWriter(oStreamLog))
                    {

                     // The process ID is stamped on each line, so runs that share one log can be
                     // told apart.
                     string sProcessID = System.Diagnostics.Process.GetCurrentProcess().Id.ToString();                        

                        _sMsg = System.DateTime.Now.ToString() + " :: [" + sProcessID + "]  " + _sMsg;

                        oWriteStream.WriteLine(_sMsg);
                        oWriteStream.Flush();
                    }
                }
            }
            catch (Exception e)
            {
                // A logging failure only reaches the console and never stops the copy.
                Console.WriteLine("Failed to write to log file '" + sLogFilePath + "'! The error was" + e.Message);
            }
        }
    }
}
