namespace TeltaNia.PasswordManager.WindowsClient.CredentialProvider.Interop2
{
  using System.Runtime.InteropServices;
  using System.Security;
  
  /// <summary>
  /// Describes how a particular field should be displayed in particular tile state.
  /// </summary>
  public enum _CREDENTIAL_PROVIDER_FIELD_STATE
  {
    /// <summary>
    /// The field should always be hidden. 
    /// </summary>
    CPFS_HIDDEN = 0,

    /// <summary>
    /// The field should be visible only in the selected tile.
    /// </summary>
    CPFS_DISPLAY_IN_SELECTED_TILE = 1,

    /// <summary>
    /// The field should be visible only in the deselected tile. 
    /// </summary>
    CPFS_DISPLAY_IN_DESELECTED_TILE = 2,

    /// <summary>
    /// The field should be visible in both the selected and deselected tile. 
    /// </summary>
    CPFS_DISPLAY_IN_BOTH = 3,
  }

  /// <summary>
  /// Describes the outcome of a request for the credential serialization.
  /// </summary>
  public enum _CREDENTIAL_PROVIDER_GET_SERIALIZATION_RESPONSE
  {
    /// <summary>
    /// No credential was returned and the operation is not finished.
    /// </summary>
    CPGSR_NO_CREDENTIAL_NOT_FINISHED = 0,

    /// <summary>
    /// No credential was returned and the operation is finished.
    /// </summary>
    CPGSR_NO_CREDENTIAL_FINISHED = 1,

    /// <summary>
    /// A credential was returned and the operation is finished.
    /// </summary>
    CPGSR_RETURN_CREDENTIAL_FINISHED = 2,

    /// <summary>
    /// No credential is returned and the operation is finished.
    /// </summary>
    CPGSR_RETURN_NO_CREDENTIAL_FINISHED = 3,
  }

  /// <summary>
  /// A hint about what icon a credential should display for a status.
  /// </summary>
  public enum _CREDENTIAL_PROVIDER_STATUS_ICON
  {
    /// <summary>
    /// No icon specified.
    /// </summary>
    CPSI_NONE = 0,

    /// <summary>
    /// Error icon specified
    /// </summary>
    CPSI_ERROR = 1,

    /// <summary>
    /// Warning icon specified.
    /// </summary>
    CPSI_WARNING = 2,

    /// <summary>
    /// Success icon specified.
    /// </summary>
    CPSI_SUCCESS = 3,
  }

  /// <summary>
  /// Describes reason credentials are being enumerated by LogonUI. Is intended for use in <see cref="ICredentialProvider.SetUsageScenario"/>
  /// </summary>
  public enum _CREDENTIAL_PROVIDER_USAGE_SCENARIO
  {
    /// <summary>
    /// Invalid selection.
    /// </summary>
    CPUS_INVALID = 0,

    /// <summary>
    /// The credential provider is being asked to enumerate for logon.
    /// </summary>
    CPUS_LOGON = 1,

    /// <summary>
    /// The credential provider is being asked to enumerate for unlock.
    /// </summary>
    CPUS_UNLOCK_WORKSTATION = 2,

    /// <summary>
    /// The credential provider is being asked to enumerate for change password.
    /// </summary>
    CPUS_CHANGE_PASSWORD = 3,

    /// <summary>
    /// The credential provider is being asked to enumerate for credui.
    /// </summary>
    CPUS_CREDUI = 4,

    /// <summary>
    /// The credential provider is being asked to enumerate for plap.
    /// </summary>
    CPUS_PLAP = 5,
  }
}
