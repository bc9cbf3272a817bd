/*
 * Holds a path helper and shared setting items. FileLocationFixer returns the full path when the
 * file exists. Otherwise it rebuilds the path under the value of InstallLocation, an item built
 * with the Installation source.
 */
using System;
using System.Globalization;
using System.IO;

namespace TeltaNia.Common.Config
{
    /// <summary>
    /// A few values that are generally retrieved from a variety of traditional
    /// config sources, but which don't fit well into any of the other lists.
    /// </summary>
    [CLSCompliant(true)]
    public static class ConfigCommon
    {
        public static string FileLocationFixer(string _Filename)
        {
            FileInfo fi = new FileInfo(_Filename);
            //Check and see if this file exists   
            if (fi.Exists == false)
            {
                // For C:\Data\app.cfg the split gives "C:", "Data" and "app.cfg". Offset 2 skips
                // the drive and the first folder, so with C:\Program Files the result is
                // C:\Program Files\app.cfg. The rebuilt path is returned whether or not a file is
                // there.
                string[] strDirectories = fi.FullName.Split(Path.DirectorySeparatorChar);

                int offset;
                if (Path.IsPathRooted(fi.FullName))
                {
                    offset = 2;
                }
                else
                {
                    offset = 1;
                }

                string possibleFileLocation = InstallLocation.Value();
                for (int i = offset; i < strDirectories.Length; i++)
                {
                    possibleFileLocation = Path.Combine(possibleFileLocation, strDirectories[i]);
                    fi = new FileInfo(possibleFileLocation);
                }
            }

            return fi.FullName;
        }

        #region Class ConfigStrings

        /// <summary>
        /// Both timestamp items use the name ConfigurationUpdateTimestamp but read different keys.
        /// Their default is DateTime.MinValue formatted as "0001-01-01 00:00:00".
        /// </summary>
        public static readonly ConfigString ConfigurationUpdateTimestamp = new ConfigString("ConfigurationUpdateTimestamp", DateTime.MinValue.ToString("yyyy-MM-dd HH:mm:ss", new CultureInfo("en-US")), ConfigBase.ConfigSource.RegistryPasswordManager);
        public static readonly ConfigString AdamConfigurationUpdateTimestamp = new ConfigString("ConfigurationUpdateTimestamp", DateTime.MinValue.ToString("yyyy-MM-dd HH:mm:ss", new CultureInfo("en-US")), ConfigBase.ConfigSource.RegistryADAM);
        public static readonly ConfigString InstallLocation = new ConfigString("InstallLocation", @"C:\Program Files", ConfigBase.ConfigSource.Installation);
        public static readonly ConfigString HelpDeskAuth = new ConfigString("HelpDeskAuth", "", ConfigBase.ConfigSource.RegistryPasswordManager);
        #endregion
    }
}
