using System;
using System.Management;

namespace TeltaNia.Common.HardwareAPI
{
    /// <summary>
    /// This class has various methods related to retrieving Disk unique
    /// identifying information that is used from multiple other places. We
    /// abstract it out so we don't have to duplicate the logic across all the
    /// places that need it.
    /// </summary>
    public static class Disk
    {
        #region public methods

        /// <summary>
        /// Expects a bare drive letter such as "C", which becomes DeviceID="C:". Any failure,
        /// including a missing volume serial, gives an empty string.
        /// </summary>
        public static string GetVolumeSerial(String _LogicalDriveLetter)
        {
            String diskVolumeSerialNo = string.Empty;

            try
            {
                ManagementObject disk = new ManagementObject(
                    @"Win32_LogicalDisk.DeviceID=""" + _LogicalDriveLetter + @":""");

                disk.Get();
                diskVolumeSerialNo = disk["VolumeSerialNumber"].ToString();
            }
            catch (System.Exception)
            {
                // We don't propagate the error because it's an indicator
                // of licensing errors, and instead use the standard
                // "invalid license" path back to the user so that they
                // don't get exposed to the possibly tampered state of the
                // installation.
            }

            return diskVolumeSerialNo;
        }

        #endregion
    }
}
