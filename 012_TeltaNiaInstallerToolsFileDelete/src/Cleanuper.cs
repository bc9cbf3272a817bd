/*
 * Queues a directory tree for removal at the next reboot, depth first: each subdirectory's
 * contents, then its files, then the directory itself, so every directory is queued after what it
 * holds. The result is true only if every MoveFileEx call succeeded, and a failure does not stop
 * the later registrations.
 */
namespace TeltaNia.InstallerTools.FileDeleteFromProgramFiles
{
    using System.IO;


    public class Cleanuper
    {
        public bool PendingDeleteDirectory(string directoryPath)
        {
            bool success = true;

            foreach (var directory in Directory.GetDirectories(directoryPath, "*", SearchOption.TopDirectoryOnly))
            {
                success &= PendingDeleteDirectory(directory);
            }

            foreach (string file in Directory.GetFiles(directoryPath, "*", SearchOption.TopDirectoryOnly))
            {
                success &= NativeMethods.MoveFileEx(file, null, MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT);
            }

            success &= NativeMethods.MoveFileEx(directoryPath, null, MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT);

            return success;
        }
    }
}
