/*
 * Converts log file size limits between text such as "10M" and byte counts, using 1024-based
 * units. Parsing falls back to 10 MB for empty or unreadable text. Formatting picks the largest
 * unit the value reaches and drops any remainder.
 */
namespace TeltaNia.Common.Logging.Util
{
    using System;
    using System.Globalization;

    public abstract class Util
    {
        const ulong Kilo = 1024; // KB
        const ulong Mega = Kilo * Kilo;
        const ulong Giga = Kilo * Kilo * Kilo;

        public static ulong LogfileMaxSizeParse(string logMaxSizeS)
        {
            string lFormat = "M";
            ulong lSize = 10;

            if (!string.IsNullOrEmpty(logMaxSizeS))
            {
                // A unit letter counts only after at least one character, and text after the
                // letter is ignored. "512K" gives 512 × 1024 = 524,288 and "5MB" gives 5 MB. "U"
                // keeps bytes, and "G5", with the letter first, fails to parse and becomes 10 MB.
                int lPos = logMaxSizeS.IndexOfAny("uUkKmMgG".ToCharArray());
                if (lPos > 0)
                {
                    lFormat = logMaxSizeS.Substring(lPos, 1);
                    logMaxSizeS = logMaxSizeS.Substring(0, lPos);
                    if (!ulong.TryParse(logMaxSizeS, out lSize))
                    {
                        lSize = 10;
                        lFormat = "M";
                    }
                }
                else
                {
                    if (ulong.TryParse(logMaxSizeS, out lSize))
                    {
                        // Without a unit, numbers from 1024 up are bytes and smaller ones are
                        // megabytes: "2048" is 2,048 bytes and "20" is 20 MB.
                        if (lSize >= Kilo)
                        {
                            lFormat = "U";
                        }
                        else
                        {
                            lFormat = "M";
                        }
                    }
                    else
                    {
                        lSize = 10;
                        lFormat = "M";
                    }
                }
            }

            if ("G".Equals(lFormat, StringComparison.InvariantCultureIgnoreCase))
            {
                lSize *= Giga;
            }
            else if ("M".Equals(lFormat, StringComparison.InvariantCultureIgnoreCase))
            {
                lSize *= Mega;
            }
            else if ("K".Equals(lFormat, StringComparison.InvariantCultureIgnoreCase))
            {
                lSize *= Kilo;
            }
            return lSize;
        }

        /// <summary>
        /// Truncates: 524,288 gives "512KB", 1,572,864 gives "1MB", and values under 1024 get no
        /// unit.
        /// </summary>
        public static string LogFileMaxSizeFormat(ulong _LogFileMaxSize)
        {
            string lResult;
            ulong lFileSize = _LogFileMaxSize;
            if (_LogFileMaxSize < Util.Kilo)
            {
                lResult = lFileSize.ToString(CultureInfo.InvariantCulture);
            }
            else if (_LogFileMaxSize < Util.Mega)
            {
                lFileSize = lFileSize / Util.Kilo;
                lResult = lFileSize.ToString(CultureInfo.InvariantCulture) + "KB";
            }
            else if (_LogFileMaxSize < Util.Giga)
            {
                lFileSize = lFileSize / Util.Mega;
                lResult = lFileSize.ToString(CultureInfo.InvariantCulture) + "MB";
            }
            else
            {
                lFileSize = lFileSize / Util.Giga;
                lResult = lFileSize.ToString(CultureInfo.InvariantCulture) + "GB";
            }

            return lResult;
        }
    }
}
