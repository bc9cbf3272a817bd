/*
 * Carries the settings for opening and closing a VPN: profile, username and password, open and
 * close scripts, wait times around each script, and optional signature checks for those scripts.
 * Objects come from two operation data types through implicit conversions, or are rebuilt from
 * XML. Serialize writes each setting into XML under its ContainerKey and DeSerialize reads the
 * same keys back, so both must keep the same key list. The encrypted overloads wrap that XML: one
 * encrypts it with an ICryptoEngine, and the other decrypts with a configured external class or
 * the given engine before parsing. The four signer settings are kept only while signature checking
 * is on.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using TeltaNia.Common.Config;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.Crypto.Contract.Constants;
using TeltaNia.Crypto.Contract.Interface;
using TeltaNia.Crypto.CryptoInterface;
using TeltaNia.BRAVELIA.Data.OpenService;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;

namespace TeltaNia.PasswordManager.WindowsClient.Common.Util
{
  public class VpnConfiguration
  {
    static readonly IALog Logger = ALogManager.GetLogger(typeof(VpnConfiguration));

    // REMARKS: Keep (UI) view and logic in sync!
    private enum ContainerKey
    {
      /// <summary>
      /// Each member keys one setting in the XML that Serialize writes and DeSerialize reads, so
      /// changing a member changes where both of them look. Numbering starts at 1 and runs in
      /// declaration order, from SecondsToWaitAfterVpnClose = 1 through VpnUsername = 11.
      /// </summary>
      SecondsToWaitAfterVpnClose = 1,
      SecondsToWaitAfterVpnOpen,
      SecondsToWaitBeforeVpnClose,
      SecondsToWaitBeforeVpnOpen,
      SecondsToWaitOnExecuteVpnClose,
      SecondsToWaitOnExecuteVpnOpen,
      VpnCloseScript,
      VpnOpenScript,
      VpnPassword,
      VpnProfile,
      VpnUsername,

      /// <summary>
      /// The signing block restarts at 50, so its members take 50 to 54, apart from the 1 to 11
      /// range above.
      /// </summary>
      VerifyFileSigningOfCommandLineScripts = 50,
      SignerCertificateRevocationMode,
      SignerCertificateRevocationFlag,
      SignerCertificateVerificationFlags,
      SignerCertificateThumbprint
    }

    /// <summary>
    /// All backing fields carry DebuggerBrowsable Never, so debugger windows show the public
    /// accessors below instead of listing each value twice.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _vpnProfile;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [Rendering(RenderingInstruction.Clear)]
    private string _vpnUsername;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [Rendering(RenderingInstruction.Clear)]
    private string _vpnPassword;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _vpnCloseScript;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _secondsToWaitBeforeVpnClose;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _secondsToWaitOnExecuteVpnClose;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _secondsToWaitAfterVpnClose;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _vpnOpenScript;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _secondsToWaitBeforeVpnOpen;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _secondsToWaitOnExecuteVpnOpen;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _secondsToWaitAfterVpnOpen;

    /// <summary>
    /// Gates the four signer fields below. Whenever this is false after a conversion or
    /// DeSerialize, those fields are empty strings.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _verifyFileSigningOfCommandLineScripts;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _signerCertificateRevocationMode;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _signerCertificateRevocationFlag;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _signerCertificateVerificationFlags;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _signerCertificateThumbprint;

    public override string ToString()
    {
      return (new ToStringSupport()).ToString(this);
    }

    /// <summary>
    /// Converts the operation data type that has no signing data. Script signature checking is
    /// always off and the four signer settings are empty strings, while the eleven VPN settings are
    /// copied field by field.
    /// </summary>
    public static implicit operator VpnConfiguration(DWindowsClientGetResetPasswordData_Down operationData)
    {
      return new VpnConfiguration()
      {
        SecondsToWaitAfterVpnClose = operationData.VpnCloseWaitAfter
        , SecondsToWaitAfterVpnOpen = operationData.VpnOpenWaitAfter
        , SecondsToWaitBeforeVpnClose = operationData.VpnCloseWaitBefore
        , SecondsToWaitBeforeVpnOpen = operationData.VpnOpenWaitBefore
        , SecondsToWaitOnExecuteVpnClose = operationData.VpnCloseWaitOn
        , SecondsToWaitOnExecuteVpnOpen = operationData.VpnOpenWaitOn
        , VpnCloseScript = operationData.VpnCloseScript
        , VpnOpenScript = operationData.VpnOpenScript
        , VpnPassword = operationData.VpnPassword
        , VpnProfile = operationData.VpnProfile
        , VpnUsername = operationData.VpnUsername
        , VerifyFileSigningOfCommandLineScripts = false
        , SignerCertificateRevocationMode = ""
        , SignerCertificateRevocationFlag = ""
        , SignerCertificateVerificationFlags = ""
        , SignerCertificateThumbprint = ""
      };
    }

    /// <summary>
    /// Converts the operation data type that carries signing data. Its four signer values are
    /// copied only when it has checking turned on; otherwise they become empty strings, even if it
    /// holds values.
    /// </summary>
    public static implicit operator VpnConfiguration(DWindowsClientGetResetPasswordData_Down2 operationData)
    {
      var  result = new VpnConfiguration();

      result.SecondsToWaitAfterVpnClose = operationData.VpnCloseWaitAfter;
      result.SecondsToWaitAfterVpnOpen = operationData.VpnOpenWaitAfter;
      result.SecondsToWaitBeforeVpnClose = operationData.VpnCloseWaitBefore;
      result.SecondsToWaitBeforeVpnOpen = operationData.VpnOpenWaitBefore;
      result.SecondsToWaitOnExecuteVpnClose = operationData.VpnCloseWaitOn;
      result.SecondsToWaitOnExecuteVpnOpen = operationData.VpnOpenWaitOn;
      result.VpnCloseScript = operationData.VpnCloseScript;
      result.VpnOpenScript = operationData.VpnOpenScript;
      result.VpnPassword = operationData.VpnPassword;
      result.VpnProfile = operationData.VpnProfile;
      result.VpnUsername = operationData.VpnUsername;

      if (operationData.VerifyFileSigningOfCommandLineScripts)
      {
        result.VerifyFileSigningOfCommandLineScripts = true;
        result.SignerCertificateRevocationMode = operationData.SignerCertificateRevocationMode;
        result.SignerCertificateRevocationFlag = operationData.SignerCertificateRevocationFlag;
        result.SignerCertificateVerificationFlags = operationData.SignerCertificateVerificationFlags;
        result.SignerCertificateThumbprint = operationData.SignerCertificateThumbprint;
      }
      else
      {
        result.VerifyFileSigningOfCommandLineScripts = false;
        result.SignerCertificateRevocationMode = "";
        result.SignerCertificateRevocationFlag = "";
        result.SignerCertificateVerificationFlags = "";
        result.SignerCertificateThumbprint = "";
      }

      return result;
    }

    public string Serialize()
    {
      // Starts from an empty root element named after the class that declares the standard XML
      // Schema instance and schema namespaces. Each Set then stores one setting under its
      // ContainerKey.
      var xpu = new XmlPropertyUtil("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + "<" + nameof(VpnConfiguration) + " xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></" + nameof(VpnConfiguration) + ">" , false);
      xpu.Set(VpnConfiguration.ContainerKey.SecondsToWaitAfterVpnClose, SecondsToWaitAfterVpnClose);
      xpu.Set(VpnConfiguration.ContainerKey.SecondsToWaitAfterVpnOpen, SecondsToWaitAfterVpnOpen);
      xpu.Set(VpnConfiguration.ContainerKey.SecondsToWaitBeforeVpnClose, SecondsToWaitBeforeVpnClose);
      xpu.Set(VpnConfiguration.ContainerKey.SecondsToWaitBeforeVpnOpen, SecondsToWaitBeforeVpnOpen);
      xpu.Set(VpnConfiguration.ContainerKey.SecondsToWaitOnExecuteVpnClose, SecondsToWaitOnExecuteVpnClose);
      xpu.Set(VpnConfiguration.ContainerKey.SecondsToWaitOnExecuteVpnOpen, SecondsToWaitOnExecuteVpnOpen);
      xpu.Set(VpnConfiguration.ContainerKey.VpnCloseScript, VpnCloseScript);
      xpu.Set(VpnConfiguration.ContainerKey.VpnOpenScript, VpnOpenScript);
      xpu.Set(VpnConfiguration.ContainerKey.VpnPassword, VpnPassword);
      xpu.Set(VpnConfiguration.ContainerKey.VpnProfile, VpnProfile);
      xpu.Set(VpnConfiguration.ContainerKey.VpnUsername, VpnUsername);

      // With checking off, the flag is written as false and the four signer entries are passed to
      // Clear instead of being written. DeSerialize needs only the flag to blank them again.
      if (VerifyFileSigningOfCommandLineScripts)
      {
        xpu.Set(VpnConfiguration.ContainerKey.VerifyFileSigningOfCommandLineScripts, true);
        xpu.Set(VpnConfiguration.ContainerKey.SignerCertificateRevocationMode, SignerCertificateRevocationMode);
        xpu.Set(VpnConfiguration.ContainerKey.SignerCertificateRevocationFlag, SignerCertificateRevocationFlag);
        xpu.Set(VpnConfiguration.ContainerKey.SignerCertificateVerificationFlags, SignerCertificateVerificationFlags);
        xpu.Set(VpnConfiguration.ContainerKey.SignerCertificateThumbprint, SignerCertificateThumbprint);
      }
      else
      {
        xpu.Set(VpnConfiguration.ContainerKey.VerifyFileSigningOfCommandLineScripts, false);
        xpu.Clear(VpnConfiguration.ContainerKey.SignerCertificateRevocationMode);
        xpu.Clear(VpnConfiguration.ContainerKey.SignerCertificateRevocationFlag);
        xpu.Clear(VpnConfiguration.ContainerKey.SignerCertificateVerificationFlags);
        xpu.Clear(VpnConfiguration.ContainerKey.SignerCertificateThumbprint);
      }

      return xpu.ToString();
    }

    // RegistryKeys.ExternalCryptoStringCipherCentralizedVpn  -  RegistryKeys.StringCipherCentralizedVpn
    public string Serialize(ICryptoEngine _CryptoEngine)
    {
      // Encrypts the plain XML from Serialize() with _CryptoEngine under
      // VersionCode.v41_AESfromFips. DeSerialize(string, ICryptoEngine) is the reading side.
      var x = Serialize();

      return _CryptoEngine.Encrypt(x, VersionCode.v41_AESfromFips);
    }

    public static VpnConfiguration DeSerialize(string _SerializedObject)
    {
      var result = new VpnConfiguration();

      // ThrowExceptionAtFail and TreatEmptyAsNull are switched off before any Get, so these
      // settings govern every read below.
      var xpu = new XmlPropertyUtil(_SerializedObject, false);
      xpu.ThrowExceptionAtFail = false;
      xpu.TreatEmptyAsNull = false;

      // Values go straight into the backing fields because a property cannot be passed as an out
      // argument.
      xpu.Get(VpnConfiguration.ContainerKey.SecondsToWaitAfterVpnClose, out result._secondsToWaitAfterVpnClose);
      xpu.Get(VpnConfiguration.ContainerKey.SecondsToWaitAfterVpnOpen, out result._secondsToWaitAfterVpnOpen);
      xpu.Get(VpnConfiguration.ContainerKey.SecondsToWaitBeforeVpnClose, out result._secondsToWaitBeforeVpnClose);
      xpu.Get(VpnConfiguration.ContainerKey.SecondsToWaitBeforeVpnOpen, out result._secondsToWaitBeforeVpnOpen);
      xpu.Get(VpnConfiguration.ContainerKey.SecondsToWaitOnExecuteVpnClose, out result._secondsToWaitOnExecuteVpnClose);
      xpu.Get(VpnConfiguration.ContainerKey.SecondsToWaitOnExecuteVpnOpen, out result._secondsToWaitOnExecuteVpnOpen);
      xpu.Get(VpnConfiguration.ContainerKey.VpnCloseScript, out result._vpnCloseScript);
      xpu.Get(VpnConfiguration.ContainerKey.VpnOpenScript, out result._vpnOpenScript);
      xpu.Get(VpnConfiguration.ContainerKey.VpnPassword, out result._vpnPassword);
      xpu.Get(VpnConfiguration.ContainerKey.VpnProfile, out result._vpnProfile);
      xpu.Get(VpnConfiguration.ContainerKey.VpnUsername, out result._vpnUsername);

      // The flag is first read as text and must equal "True", ignoring case, before the typed flag
      // and the four signer entries are read. A failed read, an empty value, or anything else such
      // as "false" leaves checking off with empty signer strings. This is the same state Serialize
      // records when checking is off.
      if (xpu.Get(VpnConfiguration.ContainerKey.VerifyFileSigningOfCommandLineScripts, out string x) && !string.IsNullOrEmpty(x) && x.Equals("True", StringComparison.OrdinalIgnoreCase))
      {
        xpu.Get(VpnConfiguration.ContainerKey.VerifyFileSigningOfCommandLineScripts, out result._verifyFileSigningOfCommandLineScripts);
        xpu.Get(VpnConfiguration.ContainerKey.SignerCertificateRevocationMode, out result._signerCertificateRevocationMode);
        xpu.Get(VpnConfiguration.ContainerKey.SignerCertificateRevocationFlag, out result._signerCertificateRevocationFlag);
        xpu.Get(VpnConfiguration.ContainerKey.SignerCertificateVerificationFlags, out result._signerCertificateVerificationFlags);
        xpu.Get(VpnConfiguration.ContainerKey.SignerCertificateThumbprint, out result._signerCertificateThumbprint);
      }
      else
      {
        result._verifyFileSigningOfCommandLineScripts = false;
        result._signerCertificateRevocationMode = "";
        result._signerCertificateRevocationFlag = "";
        result._signerCertificateVerificationFlags = "";
        result._signerCertificateThumbprint = "";
      }

      return result;
    }

    // RegistryKeys.ExternalCryptoStringCipherCentralizedVpn  -  RegistryKeys.StringCipherCentralizedVpn
    public static VpnConfiguration DeSerialize(string _SerializedObject, ICryptoEngine _CryptoEngine)
    {
      // Holds the decrypted XML. It starts empty, so any path that fails to decrypt ends in the
      // null return below.
      string x = string.Empty;

      try
      {
        // When both the CustomCryptoAssemblyName and CustomCryptoClassName settings are non-empty,
        // an external ICustomCrypto from that assembly decrypts and _CryptoEngine is not used. If
        // either setting is empty, _CryptoEngine decrypts.
        var customCryptoAssemblyName = new ConfigString("CustomCryptoAssemblyName", "");
        var customCryptoClassName = new ConfigString("CustomCryptoClassName", "");

        if (!string.IsNullOrEmpty(customCryptoAssemblyName.Value()) &&
            !string.IsNullOrEmpty(customCryptoClassName.Value()))
        {
          // LoadFrom takes the configured value as a file path. A missing file throws
          // FileNotFoundException, which is caught below.
          Assembly assemblyDLL = Assembly.LoadFrom(customCryptoAssemblyName.Value());

          // With throwOnError true, GetType throws TypeLoadException for an unknown class rather
          // than returning null, and ignoreCase true lets the configured name differ in case.
          if (assemblyDLL.GetType(customCryptoClassName.Value(), true, true) == null)
          {
            throw new ApplicationException("Missing " + customCryptoClassName.Value());
          }

          // Assembly.CreateInstance matches the name case-sensitively and calls the public
          // parameterless constructor. A name that GetType matched only by ignoring case gives
          // null here, which the null branch below turns into an exception.
          object instance = assemblyDLL.CreateInstance(customCryptoClassName.Value());

          // Only an object implementing ICustomCrypto is used. Any other object, or null, throws
          // ApplicationException, which lands in the general catch with x still empty.
          if (instance is ICustomCrypto c)
          {
            Logger.Info("Successfully loaded CustomCrypto DLL.");
            x = c.Decrypt(_SerializedObject);
          }
          else
          {
            if (instance != null)
            {
              throw new ApplicationException("wrong class type: " + instance.GetType());
            }
            else
            {
              throw new ApplicationException("wrong class type: null");
            }
          }
        }
        else
        {
          // The engine hands back the plain XML through its out parameter.
          _CryptoEngine.Decrypt(_SerializedObject, out x);
        }
      }
      catch (FileNotFoundException e)
      {
        // Every catch here only logs a warning, so failures in loading, creating or decrypting
        // never reach the caller. If nothing was decrypted, x stays empty and the method returns
        // null.
        Logger.Warn("An Exception (FileNotFoundException) was caught while creating the CustomCrypto instance!", e);
      }
      catch (ArgumentNullException e)
      {
        Logger.Warn("An Exception (ArgumentNullException) was caught while creating the CustomCrypto instance!", e);
      }
      catch (TargetInvocationException e)
      {
        Logger.Warn("An Exception (TargetInvocationException) was caught while creating the CustomCrypto instance!", e);
      }
      catch (TypeLoadException e)
      {
        Logger.Warn("An Exception (TypeLoadException) was caught while creating the CustomCrypto instance!", e);
      }
      catch (Exception e)
      {
        Logger.Warn("An Exception (Exception) was caught while creating the CustomCrypto instance!", e);
      }

      // A null or empty result skips parsing and returns null, so callers must expect a null
      // configuration.
      if (!string.IsNullOrEmpty(x))
      {
        return DeSerialize(x);
      }
      else
      {
        return null;
      }
    }

    #region Accessors

    /// <summary>
    /// These accessors only read and write the backing fields, with no checks. DebuggerStepThrough
    /// makes the debugger step over them.
    /// </summary>
    public string VpnProfile
    {
      [DebuggerStepThrough]
      get { return _vpnProfile; }
      [DebuggerStepThrough]
      set { _vpnProfile = value; }
    }

    [Rendering(RenderingInstruction.Clear)]
    public string VpnUsername
    {
      [DebuggerStepThrough]
      get { return _vpnUsername; }
      [DebuggerStepThrough]
      set { _vpnUsername = value; }
    }

    [Rendering(RenderingInstruction.Clear)]
    public string VpnPassword
    {
      [DebuggerStepThrough]
      get { return _vpnPassword; }
      [DebuggerStepThrough]
      set { _vpnPassword = value; }
    }

    public string VpnCloseScript
    {
      [DebuggerStepThrough]
      get { return _vpnCloseScript; }
      [DebuggerStepThrough]
      set { _vpnCloseScript = value; }
    }

    public int SecondsToWaitBeforeVpnClose
    {
      [DebuggerStepThrough]
      get { return _secondsToWaitBeforeVpnClose; }
      [DebuggerStepThrough]
      set { _secondsToWaitBeforeVpnClose = value; }
    }

    public int SecondsToWaitOnExecuteVpnClose
    {
      [DebuggerStepThrough]
      get { return _secondsToWaitOnExecuteVpnClose; }
      [DebuggerStepThrough]
      set { _secondsToWaitOnExecuteVpnClose = value; }
    }

    public int SecondsToWaitAfterVpnClose
    {
      [DebuggerStepThrough]
      get { return _secondsToWaitAfterVpnClose; }
      [DebuggerStepThrough]
      set { _secondsToWaitAfterVpnClose = value; }
    }

    public string VpnOpenScript
    {
      [DebuggerStepThrough]
      get { return _vpnOpenScript; }
      [DebuggerStepThrough]
      set { _vpnOpenScript = value; }
    }

    public int SecondsToWaitBeforeVpnOpen
    {
      [DebuggerStepThrough]
      get { return _secondsToWaitBeforeVpnOpen; }
      [DebuggerStepThrough]
      set { _secondsToWaitBeforeVpnOpen = value; }
    }

    public int SecondsToWaitOnExecuteVpnOpen
    {
      [DebuggerStepThrough]
      get { return _secondsToWaitOnExecuteVpnOpen; }
      [DebuggerStepThrough]
      set { _secondsToWaitOnExecuteVpnOpen = value; }
    }

    public int SecondsToWaitAfterVpnOpen
    {
      [DebuggerStepThrough]
      get { return _secondsToWaitAfterVpnOpen; }
      [DebuggerStepThrough]
      set { _secondsToWaitAfterVpnOpen = value; }
    }

    // v.4.4 - SP1 vUAT
    public bool VerifyFileSigningOfCommandLineScripts
    {
      // Setting this flag alone leaves the signer values untouched. Only the conversions and
      // DeSerialize blank them, and only Serialize omits them, when the flag is false.
      [DebuggerStepThrough]
      get { return _verifyFileSigningOfCommandLineScripts; }
      [DebuggerStepThrough]
      set { _verifyFileSigningOfCommandLineScripts = value; }
    }

    public string SignerCertificateRevocationMode
    {
      [DebuggerStepThrough]
      get { return _signerCertificateRevocationMode; }
      [DebuggerStepThrough]
      set { _signerCertificateRevocationMode = value; }
    }

    public string SignerCertificateRevocationFlag
    {
      [DebuggerStepThrough]
      get { return _signerCertificateRevocationFlag; }
      [DebuggerStepThrough]
      set { _signerCertificateRevocationFlag = value; }
    }

    public string SignerCertificateVerificationFlags
    {
      [DebuggerStepThrough]
      get { return _signerCertificateVerificationFlags; }
      [DebuggerStepThrough]
      set { _signerCertificateVerificationFlags = value; }
    }

    public string SignerCertificateThumbprint
    {
      [DebuggerStepThrough]
      get { return _signerCertificateThumbprint; }
      [DebuggerStepThrough]
      set { _signerCertificateThumbprint = value; }
    }
    #endregion
  }
}
