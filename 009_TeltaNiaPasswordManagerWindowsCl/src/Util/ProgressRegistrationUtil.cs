/*
 * Appends progress text to a stored string setting named "ProgressRegistration_" plus the group
 * id, building a separator-joined list across calls.
 */
using System;
using TeltaNia.Common.Config;
using TeltaNia.Common.Logging;

namespace TeltaNia.PasswordManager.WindowsClient.Common.Util
{
  class ProgressRegistrationUtil
  {
    static readonly IALog Logger = ALogManager.GetLogger(typeof(ProgressRegistrationUtil));

    public static void RegisterProgress(string groupId, string text, string seperator = "|", bool clear = false)
    {
      using Tracer tracer = Tracer.GetTracer(Logger);

      try
      {
        var progressRegistration = new ConfigStringUpdateable("ProgressRegistration_" + groupId, text);

        if (clear) progressRegistration.Update("");

        // Writes the current value, the separator and the text, in that order. With clear set, the
        // value is emptied first so that this call starts a new list. Failures only log a warning.
        progressRegistration.Update(progressRegistration.Value() + seperator + text);
      }
      catch (Exception e)
      {
        Logger.Warn("An Exception occurred!", e);
      }
    }
  }
}
