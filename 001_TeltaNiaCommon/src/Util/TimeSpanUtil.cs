/*
 * Formats a TimeSpan as [-][d.]hh:mm:ss, rounded to the nearest whole second, with half a second
 * rounded up in magnitude.
 */
using System;
using System.Linq;
using System.Text;

namespace TeltaNia.Common.Util {
    public static class TimeSpanUtil {
        public static string ToString(TimeSpan _TimeSpan) {
            StringBuilder vResult = new StringBuilder();
            var vTS = _TimeSpan;
            if (_TimeSpan.Ticks < 0) {
                vResult.Append("-");
                vTS = _TimeSpan.Negate();
            }
            var vTiks = vTS.Ticks;
            // Example: 1.5 s leaves 5,000,000 ticks, exactly half a second, so the value becomes
            // 00:00:02; -0.4 s rounds down to zero and prints -00:00:00.
            var vMod = vTiks % TimeSpan.TicksPerSecond;
            if (vMod >= TimeSpan.TicksPerSecond / 2) {
                vTiks += TimeSpan.TicksPerSecond - vMod;
            } else {
                vTiks -= vMod;
            }
            vTS = new TimeSpan(vTiks);
            if (vTS.Days > 0) {
                vResult.Append(vTS.Days).Append(".");
            }
            vResult.Append($"{vTS.Hours:00}:{vTS.Minutes:00}:{vTS.Seconds:00}");
            return vResult.ToString();
        }
    }
}
