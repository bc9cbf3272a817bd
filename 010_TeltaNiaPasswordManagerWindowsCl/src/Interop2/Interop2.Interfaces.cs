/*
 * Gives managed code the COM contract between a credential provider and the Windows logon UI: the
 * enums and structures the calls carry, and the interfaces for each direction. The logon UI calls
 * ICredentialProvider and ICredentialProviderCredential, which the provider side implements, and
 * supplies the events, user array and user objects itself. Each interface binds to its native
 * vtable through ComImport, InterfaceIsIUnknown and its GUID, so members match by position:
 * moving, adding or dropping one shifts every later slot. The structures use sequential layout for
 * the same reason.
 */
namespace TeltaNia.PasswordManager.WindowsClient.CredentialProvider.Interop2
{
  using System;
  using System.Runtime.InteropServices;

  // The credential provider interfaces and types of the Windows SDK (credentialprovider.h), with the
  // GUIDs, method order and signatures given there. Every method returns its HRESULT (PreserveSig).

  /// <summary>
  /// The kind of a field that a credential provider shows on its tile.
  /// </summary>
  public enum _CREDENTIAL_PROVIDER_FIELD_TYPE
  {
    /// <summary>
    /// The values are the native ints; CredentialView uses CPFT_TILE_IMAGE (6) for field 0 and
    /// CPFT_LARGE_TEXT (1) for field 1.
    /// </summary>
    CPFT_INVALID = 0,
    CPFT_LARGE_TEXT = 1,
    CPFT_SMALL_TEXT = 2,
    CPFT_COMMAND_LINK = 3,
    CPFT_EDIT_TEXT = 4,
    CPFT_PASSWORD_TEXT = 5,
    CPFT_TILE_IMAGE = 6,
    CPFT_CHECKBOX = 7,
    CPFT_COMBOBOX = 8,
    CPFT_SUBMIT_BUTTON = 9,
  }

  /// <summary>
  /// Whether a field can be interacted with.
  /// </summary>
  public enum _CREDENTIAL_PROVIDER_FIELD_INTERACTIVE_STATE
  {
    /// <summary>
    /// Credential reports CPFIS_NONE (0) for every field.
    /// </summary>
    CPFIS_NONE = 0,
    CPFIS_READONLY = 1,
    CPFIS_DISABLED = 2,
    CPFIS_FOCUSED = 3,
  }

  /// <summary>
  /// Options of the user array handed to <see cref="ICredentialProviderSetUserArray.SetUserArray"/>.
  /// </summary>
  [Flags]
  public enum _CREDENTIAL_PROVIDER_ACCOUNT_OPTIONS
  {
    /// <summary>
    /// The bits combine: both empty kinds together are 0x3.
    /// </summary>
    CPAO_NONE = 0,
    CPAO_EMPTY_LOCAL = 0x1,
    CPAO_EMPTY_CONNECTED = 0x2,
  }

  /// <summary>
  /// Describes one field of a tile. The caller frees the structure and its label with CoTaskMemFree.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public struct _CREDENTIAL_PROVIDER_FIELD_DESCRIPTOR
  {
    /// <summary>
    /// The ID the logon UI later passes to the credential's getters; CredentialView sets it equal
    /// to the descriptor's index.
    /// </summary>
    public uint dwFieldID;
    public _CREDENTIAL_PROVIDER_FIELD_TYPE cpft;
    /// <summary>
    /// StructureToPtr copies the label into CoTaskMem memory, which is why the caller frees it with
    /// CoTaskMemFree.
    /// </summary>
    [MarshalAs(UnmanagedType.LPWStr)]
    public string pszLabel;
    /// <summary>
    /// CredentialView leaves this as Guid.Empty.
    /// </summary>
    public Guid guidFieldType;
  }

  /// <summary>
  /// A serialized credential, packed for the authentication package it names.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public struct _CREDENTIAL_PROVIDER_CREDENTIAL_SERIALIZATION
  {
    /// <summary>
    /// ulAuthenticationPackage is the package number and cbSerialization the byte count of the
    /// buffer at rgbSerialization; Credential returns all of them zero.
    /// </summary>
    public uint ulAuthenticationPackage;
    public Guid clsidCredentialProvider;
    public uint cbSerialization;
    public IntPtr rgbSerialization;
  }

  /// <summary>
  /// A property key, as used by <see cref="ICredentialProviderUser"/>.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public struct _tagpropertykey
  {
    /// <summary>
    /// fmtid and pid together name one property.
    /// </summary>
    public Guid fmtid;
    public uint pid;
  }

  [ComImport]
  [Guid("D27C3481-5A1C-45B2-8AAA-C20EBBE8229E")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface ICredentialProvider
  {
    /// <summary>
    /// dwFlags carries the CREDUIWIN bits listed in CredentialFlag.
    /// </summary>
    [PreserveSig]
    int SetUsageScenario(_CREDENTIAL_PROVIDER_USAGE_SCENARIO cpus, uint dwFlags);

    [PreserveSig]
    int SetSerialization(ref _CREDENTIAL_PROVIDER_CREDENTIAL_SERIALIZATION pcpcs);

    /// <summary>
    /// The logon UI passes upAdviseContext back when the provider calls CredentialsChanged.
    /// </summary>
    [PreserveSig]
    int Advise([MarshalAs(UnmanagedType.Interface)] ICredentialProviderEvents pcpe, ulong upAdviseContext);

    [PreserveSig]
    int UnAdvise();

    [PreserveSig]
    int GetFieldDescriptorCount(out uint pdwCount);

    /// <summary>
    /// <paramref name="ppcpfd"/> is the address that receives a pointer to a CoTaskMem-allocated
    /// <see cref="_CREDENTIAL_PROVIDER_FIELD_DESCRIPTOR"/>.
    /// </summary>
    [PreserveSig]
    int GetFieldDescriptorAt(uint dwIndex, [Out] IntPtr ppcpfd);

    /// <summary>
    /// pdwDefault is the index of the default tile; CredentialView's NoDefault of -1, as a uint, is
    /// 0xFFFFFFFF.
    /// </summary>
    [PreserveSig]
    int GetCredentialCount(out uint pdwCount, out uint pdwDefault, out int pbAutoLogonWithDefault);

    /// <summary>
    /// The out interface is marshaled to a COM pointer that the logon UI then calls the credential
    /// through.
    /// </summary>
    [PreserveSig]
    int GetCredentialAt(uint dwIndex, [MarshalAs(UnmanagedType.Interface)] out ICredentialProviderCredential ppcpc);
  }

  [ComImport]
  [Guid("63913A93-40C1-481A-818D-4072FF8C70CC")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface ICredentialProviderCredential
  {
    /// <summary>
    /// Receives the sink the credential can use to change its fields while shown; UnAdvise ends
    /// that link.
    /// </summary>
    [PreserveSig]
    int Advise([MarshalAs(UnmanagedType.Interface)] ICredentialProviderCredentialEvents pcpce);

    [PreserveSig]
    int UnAdvise();

    /// <summary>
    /// A nonzero pbAutoLogon makes the logon UI ask for the serialization right away.
    /// </summary>
    [PreserveSig]
    int SetSelected(out int pbAutoLogon);

    [PreserveSig]
    int SetDeselected();

    [PreserveSig]
    int GetFieldState(uint dwFieldID, out _CREDENTIAL_PROVIDER_FIELD_STATE pcpfs, out _CREDENTIAL_PROVIDER_FIELD_INTERACTIVE_STATE pcpfis);

    /// <summary>
    /// For an out string marked LPWStr the marshaler hands the native caller a CoTaskMem copy,
    /// which that caller frees.
    /// </summary>
    [PreserveSig]
    int GetStringValue(uint dwFieldID, [MarshalAs(UnmanagedType.LPWStr)] out string ppsz);

    /// <summary>
    /// The HBITMAP crosses as a plain IntPtr, with no marshaling applied.
    /// </summary>
    [PreserveSig]
    int GetBitmapValue(uint dwFieldID, out IntPtr phbmp);

    [PreserveSig]
    int GetCheckboxValue(uint dwFieldID, out int pbChecked, [MarshalAs(UnmanagedType.LPWStr)] out string ppszLabel);

    /// <summary>
    /// pdwAdjacentTo names the field ID the submit button is placed beside.
    /// </summary>
    [PreserveSig]
    int GetSubmitButtonValue(uint dwFieldID, out uint pdwAdjacentTo);

    [PreserveSig]
    int GetComboBoxValueCount(uint dwFieldID, out uint pcItems, out uint pdwSelectedItem);

    [PreserveSig]
    int GetComboBoxValueAt(uint dwFieldID, uint dwItem, [MarshalAs(UnmanagedType.LPWStr)] out string ppszItem);

    [PreserveSig]
    int SetStringValue(uint dwFieldID, [MarshalAs(UnmanagedType.LPWStr)] string psz);

    [PreserveSig]
    int SetCheckboxValue(uint dwFieldID, int bChecked);

    [PreserveSig]
    int SetComboBoxSelectedValue(uint dwFieldID, uint dwSelectedItem);

    [PreserveSig]
    int CommandLinkClicked(uint dwFieldID);

    /// <summary>
    /// The response enum tells the logon UI whether pcpcs holds a credential to submit.
    /// </summary>
    [PreserveSig]
    int GetSerialization(out _CREDENTIAL_PROVIDER_GET_SERIALIZATION_RESPONSE pcpgsr, out _CREDENTIAL_PROVIDER_CREDENTIAL_SERIALIZATION pcpcs, [MarshalAs(UnmanagedType.LPWStr)] out string ppszOptionalStatusText, out _CREDENTIAL_PROVIDER_STATUS_ICON pcpsiOptionalStatusIcon);

    /// <summary>
    /// ntsStatus and ntsSubstatus are the NTSTATUS codes of the logon attempt.
    /// </summary>
    [PreserveSig]
    int ReportResult(int ntsStatus, int ntsSubstatus, [MarshalAs(UnmanagedType.LPWStr)] out string ppszOptionalStatusText, out _CREDENTIAL_PROVIDER_STATUS_ICON pcpsiOptionalStatusIcon);
  }

  [ComImport]
  [Guid("FA6FA76B-66B7-4B11-95F1-86171118E816")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface ICredentialProviderCredentialEvents
  {
    /// <summary>
    /// Called by a credential to change a shown field at once; pcpc names the credential whose
    /// field changes.
    /// </summary>
    [PreserveSig]
    int SetFieldState([MarshalAs(UnmanagedType.Interface)] ICredentialProviderCredential pcpc, uint dwFieldID, _CREDENTIAL_PROVIDER_FIELD_STATE cpfs);

    [PreserveSig]
    int SetFieldInteractiveState([MarshalAs(UnmanagedType.Interface)] ICredentialProviderCredential pcpc, uint dwFieldID, _CREDENTIAL_PROVIDER_FIELD_INTERACTIVE_STATE cpfis);

    [PreserveSig]
    int SetFieldString([MarshalAs(UnmanagedType.Interface)] ICredentialProviderCredential pcpc, uint dwFieldID, [MarshalAs(UnmanagedType.LPWStr)] string psz);

    [PreserveSig]
    int SetFieldCheckbox([MarshalAs(UnmanagedType.Interface)] ICredentialProviderCredential pcpc, uint dwFieldID, int bChecked, [MarshalAs(UnmanagedType.LPWStr)] string pszLabel);

    [PreserveSig]
    int SetFieldBitmap([MarshalAs(UnmanagedType.Interface)] ICredentialProviderCredential pcpc, uint dwFieldID, IntPtr hbmp);

    [PreserveSig]
    int SetFieldComboBoxSelectedItem([MarshalAs(UnmanagedType.Interface)] ICredentialProviderCredential pcpc, uint dwFieldID, uint dwSelectedItem);

    [PreserveSig]
    int DeleteFieldComboBoxItem([MarshalAs(UnmanagedType.Interface)] ICredentialProviderCredential pcpc, uint dwFieldID, uint dwItem);

    [PreserveSig]
    int AppendFieldComboBoxItem([MarshalAs(UnmanagedType.Interface)] ICredentialProviderCredential pcpc, uint dwFieldID, [MarshalAs(UnmanagedType.LPWStr)] string pszItem);

    [PreserveSig]
    int SetFieldSubmitButton([MarshalAs(UnmanagedType.Interface)] ICredentialProviderCredential pcpc, uint dwFieldID, uint dwAdjacentTo);

    /// <summary>
    /// Gives the HWND that windows the credential opens should use as their owner.
    /// </summary>
    [PreserveSig]
    int OnCreatingWindow(out IntPtr phwndOwner);
  }

  [ComImport]
  [Guid("34201E5A-A787-41A3-A5A4-BD6DCF2A854E")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface ICredentialProviderEvents
  {
    /// <summary>
    /// Makes the logon UI enumerate the provider's credentials again.
    /// </summary>
    [PreserveSig]
    int CredentialsChanged(ulong upAdviseContext);
  }

  [ComImport]
  [Guid("095C1484-1C0C-4388-9C6D-500E61BF84BD")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface ICredentialProviderSetUserArray
  {
    /// <summary>
    /// Hands the provider the accounts the logon UI shows.
    /// </summary>
    [PreserveSig]
    int SetUserArray([MarshalAs(UnmanagedType.Interface)] ICredentialProviderUserArray users);
  }

  [ComImport]
  [Guid("90C119AE-0F18-4520-A1F1-114366A40FE8")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface ICredentialProviderUserArray
  {
    [PreserveSig]
    int SetProviderFilter(ref Guid guidProviderToFilterTo);

    [PreserveSig]
    int GetAccountOptions(out _CREDENTIAL_PROVIDER_ACCOUNT_OPTIONS credentialProviderAccountOptions);

    [PreserveSig]
    int GetCount(out uint userCount);

    /// <summary>
    /// Indexes run from 0 to the count from GetCount minus 1: a count of 3 allows 0, 1 and 2.
    /// </summary>
    [PreserveSig]
    int GetAt(uint userIndex, [MarshalAs(UnmanagedType.Interface)] out ICredentialProviderUser user);
  }

  [ComImport]
  [Guid("13793285-3EA6-40FD-B420-15F47DA41FBB")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface ICredentialProviderUser
  {
    /// <summary>
    /// The account's SID in string form.
    /// </summary>
    [PreserveSig]
    int GetSid([MarshalAs(UnmanagedType.LPWStr)] out string sid);

    [PreserveSig]
    int GetProviderID(out Guid providerID);

    /// <summary>
    /// The key passes by reference, as the native pointer to a PROPERTYKEY.
    /// </summary>
    [PreserveSig]
    int GetStringValue(ref _tagpropertykey key, [MarshalAs(UnmanagedType.LPWStr)] out string stringValue);

    /// <summary>
    /// <paramref name="value"/> points to a PROPVARIANT that the caller owns.
    /// </summary>
    [PreserveSig]
    int GetValue(ref _tagpropertykey key, IntPtr value);
  }
}
