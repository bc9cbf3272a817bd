/*
 * Persists per-user enrollment-enforcement state as string values under
 * HKCU\SOFTWARE\TeltaNia\Windows Client, builds two file paths under the configured install folder
 * and prepares the postpone window of the partial FormMain. Writers open the key for writing,
 * creating it when it is absent, and store each DateTime twice: as a tick count and as a formatted
 * string. Readers parse back only the tick values. Every reader turns a missing key, an empty
 * value, an unparsable value or any exception into a fixed fallback: DateTime.MinValue, 0 or a
 * default DUserInformation, so callers never see an exception. SaveUserInformation and
 * SavePostponeValues both read the shared UserInformationFromServer and copy its enrollment status
 * into PostponeEnrollmentStatus.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TeltaNia.Common;
using TeltaNia.Common.Config;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.Crypto.Contract;
using TeltaNia.BRAVELIA.Data;
using TeltaNia.BRAVELIA.Data.OpenService;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using TeltaNia.PasswordManager.WindowsClient.Common.Util;
using Microsoft.Win32;

namespace TeltaNia.PasswordManager.WindowsClient.EnrollmentEnforcementClient {
  public partial class FormMain : Form {

    //--- Functions ---------------------------------------------------------\\

    #region GetConfigFile
    private static string GetConfigFile(Assembly assembly, Config cfg) {
      // Builds the full path of the client XML configuration file. Any exception is logged and
      // turned into a null return, so callers must handle null. Only the success path calls
      // tracer.Success().
      using (Tracer tracer = Tracer.GetTracer(Logger)) {
        try {
          string sInstallFolder;
          // The install location comes from machine config or embedded resources, falling back to
          // "C:\Program Files". The folder name "TeltaNia" is appended, and a trailing backslash
          // is added so later Combine calls treat the result as a directory.
          using(ConfigString configInstallLocation = new ConfigString("InstallLocation", @"C:\Program Files", ConfigBase.ConfigSource.Machine | ConfigBase.ConfigSource.Resource, null)) {
            // Value() is read inside the using block because the ConfigString is disposed at its
            // end. With the default location, sInstallFolder is C:\Program Files\TeltaNia\ and the
            // method returns C:\Program
            // Files\TeltaNia\Configuration\PMWindowsClient\PMWindowsClient.config.xml.
            sInstallFolder = Path.Combine(configInstallLocation.Value(), "TeltaNia") + @"\";
          }          
          if (string.IsNullOrEmpty(sInstallFolder)) {
            try {
              sInstallFolder = Path.GetDirectoryName(Path.GetDirectoryName(assembly.Location)) + @"\";
            } catch (Exception ex) {
              Logger.Error("An Exception occurred in method 'GetConfigFile(..)' when calling method 'GetDirectoryName(.)!", ex);

              Logger.Error("-> Returning: null");
              return null;
            }
          }

          // Locate and return the EnrollmentEnforcementClient data file, by using the install folder.
          string sEnrollmentEnforcementClientConfigFile = Path.Combine(Path.Combine(Path.Combine(sInstallFolder, "Configuration"), "PMWindowsClient"), "PMWindowsClient.config.xml");

          // The debug text is built only when debug logging is on, so the string concatenation
          // costs nothing otherwise.
          if (Logger.IsDebugEnabled) {
            Logger.Debug("-> Returning: " + sEnrollmentEnforcementClientConfigFile);
          }
          tracer.Success();
          return sEnrollmentEnforcementClientConfigFile;
        } catch (Exception ex) {
          // Catches anything raised by the config lookup or by the Path.Combine calls, for example
          // from characters in the configured InstallLocation that Path.Combine rejects.
          Logger.Error("An Exception occurred in method 'GetConfigFile(..)'!", ex);

          Logger.Error("-> Returning: null");
          return null;
        }

      }
    }
    #endregion GetConfigFile
    #region GetWirelessNetworkDataFile
    /// <summary>
    /// Builds the path of the wireless-network data file the same way GetConfigFile builds its
    /// path, but below a Temp subfolder. With the default location it returns C:\Program
    /// Files\TeltaNia\Temp\WirelessNetworkData.dat. Failures are logged and yield null.
    /// </summary>
    private static string GetWirelessNetworkDataFile(Assembly assembly) {
      using (Tracer tracer = Tracer.GetTracer(Logger)) {
        try {
          string sInstallFolder;
          // The install-location lookup is repeated here rather than shared with GetConfigFile.
          // Any change to how InstallLocation is read must be made in both methods so that the two
          // paths stay under the same folder.
          using (ConfigString configInstallLocation = new ConfigString("InstallLocation", @"C:\Program Files", ConfigBase.ConfigSource.Machine | ConfigBase.ConfigSource.Resource, null)) {
            sInstallFolder = Path.Combine(configInstallLocation.Value(), "TeltaNia") + @"\";
          }
          if (string.IsNullOrEmpty(sInstallFolder)) {
            try {
              sInstallFolder = Path.GetDirectoryName(Path.GetDirectoryName(assembly.Location)) + @"\";
            } catch (Exception ex) {
              Logger.Error("An Exception occurred in method 'GetConfigFile(..)' when calling method 'GetDirectoryName(.)!", ex);

              Logger.Error("-> Returning: null");
              return null;
            }
          }

          // Locate and return the WirelessNetworkData file, by using the install folder.
          string sWirelessNetworkDataFile = Path.Combine(Path.Combine(sInstallFolder, "Temp"), "WirelessNetworkData.dat");

          if (Logger.IsDebugEnabled) {
            Logger.Debug("-> Returning: " + sWirelessNetworkDataFile);
          }
          tracer.Success();
          return sWirelessNetworkDataFile;
        } catch (Exception ex) {
          Logger.Error("An Exception occurred in method 'GetWirelessNetworkDataFile(..)'!", ex);

          Logger.Error("-> Returning: null");
          return null;
        }

      }
    }
    #endregion GetWirelessNetworkDataFile


    #region PostponeFunctions
    #region GetSavedPostponeTime
    /// <summary>
    /// Reads the postpone-until moment written by SavePostponeValues as a decimal tick count.
    /// DateTime.MinValue is the single result for every unusable case. A saved tick count of "0"
    /// also reads back as MinValue, so the two cannot be told apart.
    /// </summary>
    private DateTime GetSavedPostponeTime() {
      using (Tracer tracer = Tracer.GetTracer(Logger)) {
        try {
          Logger.Info("Looking for postpone timestamp for logged on user '" + GetLoggedOnUserIdentificationString() + "'.");

          DateTime dtPostponeTimestamp = DateTime.MinValue;
          RegistryKey rkHKCU = Registry.CurrentUser;
          string sKeyPath = @"SOFTWARE\TeltaNia\Windows Client";
          string sPostponeUntilTimeValue = "EnrollmentEnforcementClient_PostponeUntilTime";
          // Opened read-only, with no writable flag. OpenSubKey returns null when the key does not
          // exist, and that case is handled below instead of throwing.
          RegistryKey rkKey = rkHKCU.OpenSubKey(sKeyPath);

          if (rkKey == null) {
            Logger.Info("No PostponeUntilTime value found.");
            Logger.Info("-> Returning: DateTime.MinValue");

            tracer.Success();
            return DateTime.MinValue;
          } else {
            // Check if values are set
            string sPostponeUntilTimeTicks = (string)rkKey.GetValue(sPostponeUntilTimeValue, null);
            // The cast expects a string value, which is what the save methods write. A value
            // stored as another registry type makes the cast throw InvalidCastException, which
            // lands in the outer catch and also yields MinValue.
            if (!string.IsNullOrEmpty(sPostponeUntilTimeTicks)) {
              long lPostponeUntilTimeTicks;

              if (long.TryParse(sPostponeUntilTimeTicks, out lPostponeUntilTimeTicks)) {
                // TryParse has already rejected text such as "abc" and numbers beyond the range of
                // long. A parsed count outside 0 to DateTime.MaxValue.Ticks, such as "-1", still
                // makes this constructor throw, and the outer catch then returns MinValue.
                dtPostponeTimestamp = new DateTime((long)lPostponeUntilTimeTicks);
                Logger.Info("Valid PostponeUntilTime value found.");
                Logger.Info("-> Returning: " + dtPostponeTimestamp.ToString());

                tracer.Success();
                return dtPostponeTimestamp;
              } else {
                Logger.Warn("Invalid PostponeUntilTime value found.");
                Logger.Warn("-> Returning: DateTime.MinValue");

                tracer.Success();
                return DateTime.MinValue;
              }
            } else {
              Logger.Info("No PostponeUntilTime value found.");
              Logger.Info("-> Returning: DateTime.MinValue");

              tracer.Success();
              return DateTime.MinValue;
            }
          }
        } catch (Exception ex) {
          Logger.Error("An Exception occurred in method 'GetSavedPostponeTime()'!", ex);

          Logger.Error("-> Returning: DateTime.MinValue");
          return DateTime.MinValue;
        }
      }
    }
    #endregion GetSavedPostponeTime
    #region GetSavedPostponeDuration
    /// <summary>
    /// Reads the postpone duration that SavePostponeValues saves next to the postpone time. It uses
    /// Int32.Parse inside its own try/catch, so "abc" or "3000000000" (beyond int range) is caught
    /// locally, logged as invalid and gives 0. The result is also 0 for a missing key, an empty
    /// value or any other exception.
    /// </summary>
    private int GetSavedPostponeDuration() {
      using (Tracer tracer = Tracer.GetTracer(Logger)) {
        try {
          Logger.Info("Looking for postpone duration for logged on user '" + GetLoggedOnUserIdentificationString() + "'.");

          int iPostponeDuration = 0;
          RegistryKey rkHKCU = Registry.CurrentUser;
          string sKeyPath = @"SOFTWARE\TeltaNia\Windows Client";
          // Despite the variable's name, this is the duration value name, the same name
          // SavePostponeValues writes _iDuration to.
          string sPostponeUntilTimeValue = "EnrollmentEnforcementClient_PostponeDuration";
          RegistryKey rkKey = rkHKCU.OpenSubKey(sKeyPath);

          if (rkKey == null) {
            Logger.Info("No PostponeDuration value found.");
            Logger.Info("-> Returning: 0");

            tracer.Success();
            return 0;
          } else {
            // Check if values are set
            string sPostponeDuration = (string)rkKey.GetValue(sPostponeUntilTimeValue, null);
            if (!string.IsNullOrEmpty(sPostponeDuration)) {
              try {
                // Int32.Parse accepts surrounding whitespace and a leading sign, so " -5 " returns
                // -5. The parsed number is returned without any range check.
                iPostponeDuration = Int32.Parse(sPostponeDuration);
                Logger.Info("Valid PostponeDuration value found.");
                Logger.Info("-> Returning: " + iPostponeDuration.ToString());

                tracer.Success();
                return iPostponeDuration;
              } catch {
                Logger.Warn("Invalid PostponeDuration value found.");
                Logger.Warn("-> Returning: 0");

                tracer.Success();
                return 0;
              }
            } else {
              Logger.Info("No PostponeDuration value found.");
              Logger.Info("-> Returning: 0");

              tracer.Success();
              return 0;
            }
          }
        } catch (Exception ex) {
          Logger.Error("An Exception occurred in method 'GetSavedPostponeDuration()'!", ex);

          Logger.Error("-> Returning: 0");
          return 0;
        }
      }
    }
    #endregion GetSavedPostponeDuration
    #region GetSavedUserInformation
    /// <summary>
    /// Rebuilds the DUserInformation cached by SaveUserInformation. The seven values are read in a
    /// fixed order, and the first one that is missing or invalid returns the defaults in result,
    /// discarding everything parsed so far. Only when all seven pass is the filled
    /// dUserInformationTemp returned, so a partly saved set never reaches callers. Every check uses
    /// IsNullOrEmpty, so an empty string counts the same as an absent value.
    /// </summary>
    private DUserInformation GetSavedUserInformation() {
      using (Tracer tracer = Tracer.GetTracer(Logger)) {
        // These defaults are also the answer to any exception thrown below, because the outer
        // catch returns this same object.
        DUserInformation result = new DUserInformation();
        result.OperationStatus = OperationStatus.FailedUnknownError;
        result.OperationStatusDetail = null;
        result.UserEnrollmentStatus = UserEnrollmentStatus.NotSet;
        result.UserEnrollmentEnforcementMethod = "None";
        result.UserEnrollmentStatusCheckInterval = EECSettings.DefaultCheckInterval;
        result.UserEnrollmentEnforcementGracePeriod = 0;

        try {
          Logger.Info("Looking for saved user information for logged on user '" + GetLoggedOnUserIdentificationString() + "'.");

          DUserInformation dUserInformationTemp = new DUserInformation();
          dUserInformationTemp.OperationStatus = OperationStatus.FailedUnknownError;
          dUserInformationTemp.OperationStatusDetail = null;
          RegistryKey rkHKCU = Registry.CurrentUser;
          string sKeyPath = @"SOFTWARE\TeltaNia\Windows Client";
          string sValueNameOperationStatus = "EnrollmentEnforcementClient_UserInformation_OperationStatus";
          string sValueNameOperationStatusDetail = "EnrollmentEnforcementClient_UserInformation_OperationStatusDetail";
          string sValueNameOperationStatusTime = "EnrollmentEnforcementClient_UserInformation_OperationStatusTimeTicks";
          string sValueNameUserEnrollmentStatus = "EnrollmentEnforcementClient_UserInformation_UserEnrollmentStatus";
          string sValueNameUserEnrollmentEnforcementMethod = "EnrollmentEnforcementClient_UserInformation_UserEnrollmentEnforcementMethod";
          string sValueNameUserEnrollmentStatusCheckInterval = "EnrollmentEnforcementClient_UserInformation_UserEnrollmentStatusCheckInterval";
          string sValueNameUserEnrollmentEnforcementGracePeriod = "EnrollmentEnforcementClient_UserInformation_UserEnrollmentEnforcementGracePeriod";
          // Read-only open; a null result means nothing has been saved yet, and the defaults are
          // returned.
          RegistryKey rkKey = rkHKCU.OpenSubKey(sKeyPath);

          if (rkKey == null) {
            Logger.Info("No User Information value found.");
            Logger.Info("-> Returning: " + result.ToString());

            tracer.Success();
            return result;
          } else {
            // Check if values are set
            string sOperationStatus = (string)rkKey.GetValue(sValueNameOperationStatus, null);
            if (!string.IsNullOrEmpty(sOperationStatus)) {
              try {
                // The third argument makes this parse ignore case, so "failedunknownerror" still
                // matches. Enum.Parse also accepts a numeric string such as "2", whether or not a
                // member has that value.
                OperationStatus enumOperationStatus = (OperationStatus)Enum.Parse(typeof(OperationStatus), sOperationStatus, true);
                Logger.Info("Valid OperationStatus value found: " + enumOperationStatus.ToString());

                dUserInformationTemp.OperationStatus = enumOperationStatus;
              } catch {
                Logger.Warn("Invalid OperationStatus value found.");
                Logger.Warn("-> Returning: " + result.ToString());

                tracer.Success();
                return result;
              }
            } else {
              Logger.Info("No OperationStatus value found.");
              Logger.Info("-> Returning: " + result.ToString());

              tracer.Success();
              return result;
            }

            string sOperationStatusDetail = (string)rkKey.GetValue(sValueNameOperationStatusDetail, null);
            if (!string.IsNullOrEmpty(sOperationStatusDetail)) {
              Logger.Info("Valid OperationStatusDetail value found: " + sOperationStatusDetail);
              dUserInformationTemp.OperationStatusDetail = sOperationStatusDetail;
            } else {
              Logger.Info("No OperationStatusDetail value found.");
              Logger.Info("-> Returning: " + result.ToString());

              tracer.Success();
              return result;
            }
            
            // This is the tick value that SaveUserInformation writes from
            // OperationStatusTime.Ticks. The separately written time string is never read back.
            string sOperationStatusTime = (string)rkKey.GetValue(sValueNameOperationStatusTime, null);
            if (!string.IsNullOrEmpty(sOperationStatusTime)) {
              long lOperationStatusTime;

              if (long.TryParse(sOperationStatusTime, out lOperationStatusTime)) {
                // Tick counts outside the valid DateTime range make this constructor throw, and
                // the outer catch then returns the defaults.
                dUserInformationTemp.OperationStatusTime = new DateTime((long)lOperationStatusTime);
                Logger.Info("Valid OperationStatusTime value found: " + dUserInformationTemp.OperationStatusTime.ToString());
              } else {
                Logger.Info("No OperationStatusTime value found.");
                Logger.Info("-> Returning: " + result.ToString());

                tracer.Success();
                return result;
              }
            } else {
              Logger.Info("No OperationStatusTime value found.");
              Logger.Info("-> Returning: " + result.ToString());

              tracer.Success();
              return result;
            }

            string sUserEnrollmentStatus = (string)rkKey.GetValue(sValueNameUserEnrollmentStatus, null);
            if (!string.IsNullOrEmpty(sUserEnrollmentStatus)) {
              try {
                // There is no ignoreCase argument here, unlike the OperationStatus parse, so the
                // member name must match exactly: "NotSet" passes where "notset" fails.
                UserEnrollmentStatus enumUserEnrollmentStatus = (UserEnrollmentStatus)Enum.Parse(typeof(UserEnrollmentStatus), sUserEnrollmentStatus);
                Logger.Info("Valid UserEnrollmentStatus value found: " + enumUserEnrollmentStatus.ToString());

                dUserInformationTemp.UserEnrollmentStatus = enumUserEnrollmentStatus;
              } catch {
                Logger.Warn("Invalid UserEnrollmentStatus value found.");
                Logger.Warn("-> Returning: " + result.ToString());

                tracer.Success();
                return result;
              }
            } else {
              Logger.Info("No UserEnrollmentStatus value found.");
              Logger.Info("-> Returning: " + result.ToString());

              tracer.Success();
              return result;
            }

            string sUserEnrollmentEnforcementMethod = (string)rkKey.GetValue(sValueNameUserEnrollmentEnforcementMethod, null);
            if (!string.IsNullOrEmpty(sUserEnrollmentEnforcementMethod)) {
              // The method name is matched case-insensitively against six accepted names, spelled
              // as listed here, including "Baloon". The text is stored as read, so "FULLSCREEN"
              // passes and stays upper case in the returned object.
              if (sUserEnrollmentEnforcementMethod.ToLower().Equals("Baloon".ToLower()) ||
                  sUserEnrollmentEnforcementMethod.ToLower().Equals("Window".ToLower()) ||
                  sUserEnrollmentEnforcementMethod.ToLower().Equals("FullScreen".ToLower()) ||
                  sUserEnrollmentEnforcementMethod.ToLower().Equals("Hide".ToLower()) ||
                  sUserEnrollmentEnforcementMethod.ToLower().Equals("Exit".ToLower()) ||
                  sUserEnrollmentEnforcementMethod.ToLower().Equals("None".ToLower())) {
                Logger.Info("Valid UserEnrollmentEnforcementMethod value found: " + sUserEnrollmentEnforcementMethod);

                dUserInformationTemp.UserEnrollmentEnforcementMethod = sUserEnrollmentEnforcementMethod;
              } else {
                Logger.Warn("Invalid UserEnrollmentEnforcementMethod value found.");
                Logger.Warn("-> Returning: " + result.ToString());

                tracer.Success();
                return result;
              }
            } else {
              Logger.Info("No UserEnrollmentEnforcementMethod value found.");
              Logger.Info("-> Returning: " + result.ToString());

              tracer.Success();
              return result;
            }

            string sUserEnrollmentStatusCheckInterval = (string)rkKey.GetValue(sValueNameUserEnrollmentStatusCheckInterval, null);
            if (!string.IsNullOrEmpty(sUserEnrollmentStatusCheckInterval)) {
              int iUserEnrollmentStatusCheckInterval;
              // Both checks must pass: StringUtil.ContainsOnlyNumbers and then Int32.TryParse.
              // TryParse fails on digits beyond int range, such as "99999999999", and either
              // failure discards the whole record.
              if (TeltaNia.Common.Util.StringUtil.ContainsOnlyNumbers(sUserEnrollmentStatusCheckInterval) && Int32.TryParse(sUserEnrollmentStatusCheckInterval, out iUserEnrollmentStatusCheckInterval)) {
                Logger.Info("Valid UserEnrollmentStatusCheckInterval value found: " + sUserEnrollmentStatusCheckInterval);

                dUserInformationTemp.UserEnrollmentStatusCheckInterval = iUserEnrollmentStatusCheckInterval;
              } else {
                Logger.Warn("Invalid UserEnrollmentStatusCheckInterval value found.");
                Logger.Warn("-> Returning: " + result.ToString());

                tracer.Success();
                return result;
              }
            } else {
              Logger.Info("No UserEnrollmentStatusCheckInterval value found.");
              Logger.Info("-> Returning: " + result.ToString());

              tracer.Success();
              return result;
            }

            string sUserEnrollmentEnforcementGracePeriod = (string)rkKey.GetValue(sValueNameUserEnrollmentEnforcementGracePeriod, null);
            if (!string.IsNullOrEmpty(sUserEnrollmentEnforcementGracePeriod)) {
              int iUserEnrollmentEnforcementGracePeriod;
              // Uses the same two-step check as the check interval; "0" is accepted. This is the
              // seventh and last value read before the temp object is returned.
              if (TeltaNia.Common.Util.StringUtil.ContainsOnlyNumbers(sUserEnrollmentEnforcementGracePeriod) && Int32.TryParse(sUserEnrollmentEnforcementGracePeriod, out iUserEnrollmentEnforcementGracePeriod)) {
                Logger.Info("Valid UserEnrollmentEnforcementGracePeriod value found: " + sUserEnrollmentEnforcementGracePeriod);

                dUserInformationTemp.UserEnrollmentEnforcementGracePeriod = iUserEnrollmentEnforcementGracePeriod;
              } else {
                Logger.Warn("Invalid UserEnrollmentEnforcementGracePeriod value found.");
                Logger.Warn("-> Returning: " + result.ToString());

                tracer.Success();
                return result;
              }
            } else {
              Logger.Info("No UserEnrollmentEnforcementGracePeriod value found.");
              Logger.Info("-> Returning: " + result.ToString());

              tracer.Success();
              return result;
            }

            if (Logger.IsDebugEnabled) {
              Logger.Debug("-> Returning: " + dUserInformationTemp.ToString());
            }
            tracer.Success();
            // Reached only when all seven values parsed; the record is returned with each field
            // exactly as it was read.
            return dUserInformationTemp;
          }
        } catch (Exception ex) {
          // Also catches the InvalidCastException raised when any of the values is stored as a
          // non-string registry type.
          Logger.Error("An Exception occurred in method 'GetSavedUserInformation()'!", ex);

          Logger.Error("-> Returning: " + result.ToString());
          return result;
        }
      }
    }
    #endregion GetSavedUserInformation
    #region SaveUserInformation
    /// <summary>
    /// Writes the fields of UserInformationFromServer under the value names that
    /// GetSavedUserInformation reads, plus a readable time string that nothing reads back. If
    /// UserInformationFromServer is null, the first access throws inside the try, and only an error
    /// is logged.
    /// </summary>
    private void SaveUserInformation() {
      using (Tracer tracer = Tracer.GetTracer(Logger)) {
        try {
          Logger.Info("Saving operation values for logged on user '" + GetLoggedOnUserIdentificationString() + "'.");

          RegistryKey rkHKCU = Registry.CurrentUser;
          string sKeyPath = @"SOFTWARE\TeltaNia\Windows Client";
          // Opened writable; a key opened without the true flag would make SetValue throw
          // UnauthorizedAccessException.
          RegistryKey rkKey = rkHKCU.OpenSubKey(sKeyPath, true);

          // If subkey not found, create it
          if (rkKey == null) {
            // CreateSubKey creates the missing key, along with any missing parent keys, and opens
            // it for writing.
            rkKey = rkHKCU.CreateSubKey(sKeyPath);
            if (rkKey == null) {
              Logger.Warn("Failed to set postpone value.");
              Logger.Warn("-> Returning");

              tracer.Success();
              return;
            }
          }

          string sValueNameOperationStatus = "EnrollmentEnforcementClient_UserInformation_OperationStatus";
          string sValueNameOperationStatusDetail = "EnrollmentEnforcementClient_UserInformation_OperationStatusDetail";
          string sValueNameOperationStatusTimeTicks = "EnrollmentEnforcementClient_UserInformation_OperationStatusTimeTicks";
          string sValueNameOperationStatusTimeString = "EnrollmentEnforcementClient_UserInformation_OperationStatusTimeString";
          string sValueNameUserEnrollmentStatus = "EnrollmentEnforcementClient_UserInformation_UserEnrollmentStatus";
          string sValueNameUserEnrollmentEnforcementMethod = "EnrollmentEnforcementClient_UserInformation_UserEnrollmentEnforcementMethod";
          string sValueNameUserEnrollmentStatusCheckInterval = "EnrollmentEnforcementClient_UserInformation_UserEnrollmentStatusCheckInterval";
          string sValueNameUserEnrollmentEnforcementGracePeriod = "EnrollmentEnforcementClient_UserInformation_UserEnrollmentEnforcementGracePeriod";

          // Enum values are written with RegistryValueKind.String, which stores their member name.
          // That is the form the Enum.Parse calls in GetSavedUserInformation expect.
          // Each value is handed over as a string: Mono's registry, unlike Windows', converts no other type to REG_SZ.
          rkKey.SetValue(sValueNameOperationStatus, UserInformationFromServer.OperationStatus.ToString(), RegistryValueKind.String);
          // A null detail is stored as an empty string, so SetValue is never passed null, which it
          // rejects.
          rkKey.SetValue(sValueNameOperationStatusDetail, UserInformationFromServer.OperationStatusDetail ?? string.Empty, RegistryValueKind.String);
          // Ticks are written as a decimal string that GetSavedUserInformation parses with
          // long.TryParse, so the time comes back exact to the tick, but as a DateTime of
          // Unspecified kind.
          rkKey.SetValue(sValueNameOperationStatusTimeTicks, UserInformationFromServer.OperationStatusTime.Ticks.ToString(), RegistryValueKind.String);
          // Human-readable copy of the same time; no reader in this class parses it.
          rkKey.SetValue(sValueNameOperationStatusTimeString, UserInformationFromServer.OperationStatusTime.ToString("yyyy/MM/dd HH:mm:ss 'UTC'"), RegistryValueKind.String);
          rkKey.SetValue(sValueNameUserEnrollmentStatus, UserInformationFromServer.UserEnrollmentStatus.ToString(), RegistryValueKind.String);
          // Stored as given. A null method makes SetValue throw, and the catch logs it, leaving
          // the values already written in place.
          rkKey.SetValue(sValueNameUserEnrollmentEnforcementMethod, UserInformationFromServer.UserEnrollmentEnforcementMethod, RegistryValueKind.String);
          rkKey.SetValue(sValueNameUserEnrollmentStatusCheckInterval, UserInformationFromServer.UserEnrollmentStatusCheckInterval.ToString(), RegistryValueKind.String);
          rkKey.SetValue(sValueNameUserEnrollmentEnforcementGracePeriod, UserInformationFromServer.UserEnrollmentEnforcementGracePeriod.ToString(), RegistryValueKind.String);

          // Runs only after all eight writes succeed; an exception above skips this update of
          // PostponeEnrollmentStatus.
          PostponeEnrollmentStatus = UserInformationFromServer.UserEnrollmentStatus;

          Logger.Info("Succeeded saving operation values in registry.");

          tracer.Success();
          return;
        } catch (Exception ex) {
          Logger.Error("An Exception occurred in method 'SaveUserInformation(....)'!", ex);

          Logger.Error("-> Returning");
          return;
        }
      }
    }
    #endregion SaveUserInformation
    #region SavePostponeValues
    /// <summary>
    /// Writes the postpone moment as ticks plus a readable string, and then the duration, for
    /// GetSavedPostponeTime and GetSavedPostponeDuration to read. For example, a postpone moment of
    /// DateTime.MinValue is stored as "0", which GetSavedPostponeTime reads back as MinValue, the
    /// same value it returns when nothing is saved.
    /// </summary>
    private void SavePostponeValues(DateTime _dtTimePostpone, Int32 _iDuration) {
      using (Tracer tracer = Tracer.GetTracer(Logger)) {
        try {
          Logger.Info("Setting postpone timestamp for logged on user '" + GetLoggedOnUserIdentificationString() + "' to '" + _dtTimePostpone.ToString() + "'.");

          RegistryKey rkHKCU = Registry.CurrentUser;
          string sKeyPath = @"SOFTWARE\TeltaNia\Windows Client";
          string sPostponeUntilTimeValue = "EnrollmentEnforcementClient_PostponeUntilTime";
          string sPostponeUntilTimeValueString = "EnrollmentEnforcementClient_PostponeUntilTimeTimeString";
          string sPostponeDurationValue = "EnrollmentEnforcementClient_PostponeDuration";
          RegistryKey rkKey = rkHKCU.OpenSubKey(sKeyPath, true);

          // If subkey not found, create it
          if (rkKey == null) {
            rkKey = rkHKCU.CreateSubKey(sKeyPath);
            if (rkKey == null) {
              Logger.Warn("Failed to set postpone value.");
              Logger.Warn("-> Returning");

              tracer.Success();
              return;
            }
          }

          // This decimal tick string is the value GetSavedPostponeTime parses with long.TryParse.
          rkKey.SetValue(sPostponeUntilTimeValue, _dtTimePostpone.Ticks.ToString(), RegistryValueKind.String);

          // Readable companion of the tick value; the postpone readers do not use it.
          rkKey.SetValue(sPostponeUntilTimeValueString, _dtTimePostpone.ToString("yyyy/MM/dd HH:mm:ss 'UTC'"), RegistryValueKind.String); ;

          // Written as a string so that the string cast and Int32.Parse in
          // GetSavedPostponeDuration succeed; for example, 60 is stored as "60".
          rkKey.SetValue(sPostponeDurationValue, _iDuration.ToString(), RegistryValueKind.String);

          // Copies the server-reported status, not a parameter. If UserInformationFromServer is
          // null, this throws after all three values are already written, and the catch logs an
          // error.
          PostponeEnrollmentStatus = UserInformationFromServer.UserEnrollmentStatus;

          Logger.Info("Succeeded saving postpone timestamp in registry.");

          tracer.Success();
          return;
        } catch (Exception ex) {
          Logger.Error("An Exception occurred in method 'SavePostponeValues(....)'!", ex);

          Logger.Error("-> Returning");
          return;
        }
      }
    }
    #endregion SavePostponeValues
    #endregion PostponeFunctions
    #region GracePeriod Functions
    #region GetSavedGracePeriodStartTime
    /// <summary>
    /// Works like GetSavedPostponeTime, for the grace-period start written by
    /// SaveGracePeriodStartTime. Ticks are parsed with long.TryParse, and DateTime.MinValue is
    /// returned for a missing key, an empty or unparsable value, an out-of-range tick count or any
    /// other exception.
    /// </summary>
    private DateTime GetSavedGracePeriodStartTime() {
      using (Tracer tracer = Tracer.GetTracer(Logger)) {
        try {
          Logger.Info("Looking for grace period timestamp for logged on user '" + GetLoggedOnUserIdentificationString() + "'.");

          DateTime dtGracePeriodStartTimestamp = DateTime.MinValue;
          RegistryKey rkHKCU = Registry.CurrentUser;
          string sKeyPath = @"SOFTWARE\TeltaNia\Windows Client";
          string sGracePeriodStartTimeValue = "EnrollmentEnforcementClient_GracePeriodStartTime";
          // Read-only open; a missing key means no grace period has been saved yet.
          RegistryKey rkKey = rkHKCU.OpenSubKey(sKeyPath);

          if (rkKey == null) {
            Logger.Info("No GracePeriodStartTime value found.");
            Logger.Info("-> Returning: DateTime.MinValue");

            tracer.Success();
            return DateTime.MinValue;
          } else {
            // Check if values are set
            string sGracePeriodStartTimeTicks = (string)rkKey.GetValue(sGracePeriodStartTimeValue, null);
            if (!string.IsNullOrEmpty(sGracePeriodStartTimeTicks)) {
              long lGracePeriodStartTimeTicks;

              if (long.TryParse(sGracePeriodStartTimeTicks, out lGracePeriodStartTimeTicks)) {
                dtGracePeriodStartTimestamp = new DateTime((long)lGracePeriodStartTimeTicks);
                Logger.Info("Valid GracePeriodStartTime value found.");
                Logger.Info("-> Returning: " + dtGracePeriodStartTimestamp.ToString());

                tracer.Success();
                return dtGracePeriodStartTimestamp;
              } else {
                Logger.Warn("Invalid GracePeriodStartTime value found.");
                Logger.Warn("-> Returning: DateTime.MinValue");

                tracer.Success();
                return DateTime.MinValue;
              }
            } else {
              Logger.Info("No GracePeriodStartTime value found.");
              Logger.Info("-> Returning: DateTime.MinValue");

              tracer.Success();
              return DateTime.MinValue;
            }
          }
        } catch (Exception ex) {
          Logger.Error("An Exception occurred in method 'GetSavedGracePeriodStartTime()'!", ex);

          Logger.Error("-> Returning: DateTime.MinValue");
          return DateTime.MinValue;
        }
      }
    }
    #endregion GetSavedGracePeriodStartTime
    #region SaveGracePeriodStartTime
    /// <summary>
    /// Stores the grace-period start as ticks for GetSavedGracePeriodStartTime, plus a readable
    /// string. Unlike SavePostponeValues, it does not touch PostponeEnrollmentStatus or
    /// UserInformationFromServer, so it does not depend on server information being present.
    /// </summary>
    private void SaveGracePeriodStartTime(DateTime _dtGracePeriodStartTime) {
      using (Tracer tracer = Tracer.GetTracer(Logger)) {
        try {
          Logger.Info("Setting grace period timestamp for logged on user '" + GetLoggedOnUserIdentificationString() + "' to '" + _dtGracePeriodStartTime.ToString() + "'.");

          RegistryKey rkHKCU = Registry.CurrentUser;
          string sKeyPath = @"SOFTWARE\TeltaNia\Windows Client";
          string sGracePeriodStartTimeValue = "EnrollmentEnforcementClient_GracePeriodStartTime";
          string sGracePeriodStartTimeValueString = "EnrollmentEnforcementClient_GracePeriodStartTimeString";
          // Must be writable for the SetValue calls below, just as in the other save methods.
          RegistryKey rkKey = rkHKCU.OpenSubKey(sKeyPath, true);

          // If subkey not found, create it
          if (rkKey == null) {
            rkKey = rkHKCU.CreateSubKey(sKeyPath);
            if (rkKey == null) {
              Logger.Warn("Failed to set grace period value.");
              Logger.Warn("-> Returning");

              tracer.Success();
              return;
            }
          }

          // Decimal ticks, the only one of the two values that GetSavedGracePeriodStartTime reads.
          rkKey.SetValue(sGracePeriodStartTimeValue, _dtGracePeriodStartTime.Ticks.ToString(), RegistryValueKind.String);
          rkKey.SetValue(sGracePeriodStartTimeValueString, _dtGracePeriodStartTime.ToString("yyyy/MM/dd HH:mm:ss 'UTC'"), RegistryValueKind.String); ;

          Logger.Info("Succeeded saving grace period timestamp in registry.");

          tracer.Success();
          return;
        } catch (Exception ex) {
          Logger.Error("An Exception occurred in method 'SaveGracePeriodStartTime(.)'!", ex);

          Logger.Error("-> Returning");
          return;
        }
      }
    }
    #endregion SaveGracePeriodStartTime
    #endregion GracePeriodFunctions


    #region SetupGUI
    /// <summary>
    /// Prepares the postpone controls, then hides the form from view and from the taskbar before
    /// the tray setup runs. Like any WinForms control access, it must run on the UI thread.
    /// </summary>
    private void SetupGUI() {
      using (Tracer tracer = Tracer.GetTracer(Logger)) {
        // All five postpone and enroll controls are set visible here, while the form itself is
        // hidden below, so they appear whenever the form is later shown.
        ContentPostponeTextLabel.Visible = true;
        ContentPostponeComboBox.Visible = true;
        ContentPostponePanel.Visible = true;
        FooterPostponeButton.Visible = true;
        FooterEnrollNowButton.Visible = true;

        // Setup window specific options and layout.
        ContentPostponeComboBox.Items.Clear();
        // Clearing first keeps repeated calls from duplicating the options. The one-minute option
        // is added only when AllowOneMinutePostpone from the local or roaming configuration is
        // true (default false). The list therefore has three or four entries, and item indexes
        // shift by one between the two cases.
        if(new ConfigBoolean("AllowOneMinutePostpone", false, ConfigBase.ConfigSource.Local | ConfigBase.ConfigSource.Roaming).Value()) {
          ContentPostponeComboBox.Items.Add(TextLibrary.GetText("EnrollmentEnforcementClient-Window-PostponeOptionOneMinute"));
        }
        ContentPostponeComboBox.Items.Add(TextLibrary.GetText("EnrollmentEnforcementClient-Window-PostponeOptionOneHour"));
        ContentPostponeComboBox.Items.Add(TextLibrary.GetText("EnrollmentEnforcementClient-Window-PostponeOptionOneDay"));
        ContentPostponeComboBox.Items.Add(TextLibrary.GetText("EnrollmentEnforcementClient-Window-PostponeOptionOneWeek"));
        // Selection works by matching this text against the list items, so it picks the one-hour
        // entry that was added from the same text key above.
        ContentPostponeComboBox.SelectedItem = TextLibrary.GetText("EnrollmentEnforcementClient-Window-PostponeOptionOneHour");

        // Setup taskbar icon and contextmenu.
        ShowInTaskbar = false;
        Visible = false;
        TimerTraybarIcon.Interval = 999999;
        NotifyIconTraybar.Visible = false;
        // SetupGUIObjects and then SetupTrayIcon run only after the form and the tray icon have
        // been hidden.
        SetupGUIObjects();
        SetupTrayIcon();

        // Succeeded!
        tracer.Success();
      }
    }
    #endregion SetupGUI

  }
}
