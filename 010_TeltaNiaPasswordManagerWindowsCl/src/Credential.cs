/*
 * Implements the credential behind the provider's single tile, answering the logon UI's COM calls
 * from the CredentialView it is given. Field checks use the view's DescriptorCount, so an inactive
 * view makes every field query fail; an active one serves the label text for field 1 and a new
 * lock-key bitmap handle for field 0, both displayed in the tile and the selected view and not
 * interactive. Every other getter, setter and click returns E_INVALIDARG. Advise and UnAdvise only
 * store and clear the events sink.
 */
namespace TeltaNia.PasswordManager.WindowsClient.CredentialProvider
{
    using System;
    using System.Runtime.InteropServices;
    using TeltaNia.Common.Logging;
    using TeltaNia.PasswordManager.WindowsClient.CredentialProvider.Interop2;

    /// <summary>
    /// The launch tile that <see cref="CredentialView"/> creates for the logon UI. It shows the
    /// view's fields and never logs anyone on: the launch window starts the password reset.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class Credential : ICredentialProviderCredential
    {
        /// <summary>
        /// An HRESULT whose bit pattern exceeds int.MaxValue, so unchecked stores it as
        /// -2147024809.
        /// </summary>
        private const int E_INVALIDARG = unchecked((int)0x80070057);

        private static readonly IALog Logger = ALogManager.GetLogger(typeof(Credential));

        private readonly CredentialView view;

        private ICredentialProviderCredentialEvents events;

        public Credential(CredentialView view)
        {
            this.view = view;
        }

        public int Advise(ICredentialProviderCredentialEvents pcpce)
        {
            this.events = pcpce;
            return 0;
        }

        public int UnAdvise()
        {
            this.events = null;
            return 0;
        }

        public int SetSelected(out int pbAutoLogon)
        {
            // 0 keeps the logon UI from asking for the serialization as soon as the tile is
            // selected.
            pbAutoLogon = 0;
            return 0;
        }

        public int SetDeselected()
        {
            return 0;
        }

        public int GetFieldState(uint dwFieldID, out _CREDENTIAL_PROVIDER_FIELD_STATE pcpfs, out _CREDENTIAL_PROVIDER_FIELD_INTERACTIVE_STATE pcpfis)
        {
            pcpfs = _CREDENTIAL_PROVIDER_FIELD_STATE.CPFS_DISPLAY_IN_BOTH;
            pcpfis = _CREDENTIAL_PROVIDER_FIELD_INTERACTIVE_STATE.CPFIS_NONE;

            // Any ID below the view's count is valid; an inactive view reports 0 fields, so then
            // every ID, even 0, returns E_INVALIDARG.
            return dwFieldID < this.view.DescriptorCount ? 0 : E_INVALIDARG;
        }

        public int GetStringValue(uint dwFieldID, out string ppsz)
        {
            ppsz = null;
            // Only the label field answers, and only while the view is active: ID 1 with 2 fields
            // passes, ID 1 with 0 fields fails.
            if (dwFieldID != CredentialView.LabelFieldId || dwFieldID >= this.view.DescriptorCount)
            {
                return E_INVALIDARG;
            }

            // Read from the text library on each call, not cached.
            ppsz = CredentialView.LabelText;
            return 0;
        }

        public int GetBitmapValue(uint dwFieldID, out IntPtr phbmp)
        {
            phbmp = IntPtr.Zero;
            if (dwFieldID != CredentialView.TileImageFieldId || dwFieldID >= this.view.DescriptorCount)
            {
                return E_INVALIDARG;
            }

            try
            {
                // GetHbitmap makes a new GDI bitmap on each call; nothing here deletes it, so its
                // handle goes to the caller with the result.
                phbmp = Properties.Resources.Symbols_DarkBlue_White_Lock_Key_128x128.GetHbitmap();
                return 0;
            }
            catch (Exception e)
            {
                Logger.Error("An Exception occurred!", e);
                // The exception becomes an HRESULT so that the failure reaches the logon UI as an
                // error code instead of crossing the COM boundary.
                return Marshal.GetHRForException(e);
            }
        }

        // The tile has no check box, submit button, combo box, edit field or command link.

        public int GetCheckboxValue(uint dwFieldID, out int pbChecked, out string ppszLabel)
        {
            pbChecked = 0;
            ppszLabel = null;
            return E_INVALIDARG;
        }

        public int GetSubmitButtonValue(uint dwFieldID, out uint pdwAdjacentTo)
        {
            pdwAdjacentTo = 0;
            return E_INVALIDARG;
        }

        public int GetComboBoxValueCount(uint dwFieldID, out uint pcItems, out uint pdwSelectedItem)
        {
            pcItems = 0;
            pdwSelectedItem = 0;
            return E_INVALIDARG;
        }

        public int GetComboBoxValueAt(uint dwFieldID, uint dwItem, out string ppszItem)
        {
            ppszItem = null;
            return E_INVALIDARG;
        }

        public int SetStringValue(uint dwFieldID, string psz)
        {
            return E_INVALIDARG;
        }

        public int SetCheckboxValue(uint dwFieldID, int bChecked)
        {
            return E_INVALIDARG;
        }

        public int SetComboBoxSelectedValue(uint dwFieldID, uint dwSelectedItem)
        {
            return E_INVALIDARG;
        }

        public int CommandLinkClicked(uint dwFieldID)
        {
            return E_INVALIDARG;
        }

        /// <summary>
        /// No credential is ever serialized: the logon UI stays on its tiles.
        /// </summary>
        public int GetSerialization(out _CREDENTIAL_PROVIDER_GET_SERIALIZATION_RESPONSE pcpgsr, out _CREDENTIAL_PROVIDER_CREDENTIAL_SERIALIZATION pcpcs, out string ppszOptionalStatusText, out _CREDENTIAL_PROVIDER_STATUS_ICON pcpsiOptionalStatusIcon)
        {
            // No credential and not finished: the logon UI gets nothing to submit, and the zeroed
            // serialization carries no buffer.
            pcpgsr = _CREDENTIAL_PROVIDER_GET_SERIALIZATION_RESPONSE.CPGSR_NO_CREDENTIAL_NOT_FINISHED;
            pcpcs = default(_CREDENTIAL_PROVIDER_CREDENTIAL_SERIALIZATION);
            ppszOptionalStatusText = null;
            pcpsiOptionalStatusIcon = _CREDENTIAL_PROVIDER_STATUS_ICON.CPSI_NONE;
            return 0;
        }

        public int ReportResult(int ntsStatus, int ntsSubstatus, out string ppszOptionalStatusText, out _CREDENTIAL_PROVIDER_STATUS_ICON pcpsiOptionalStatusIcon)
        {
            // No status text or icon is shown for any logon result.
            ppszOptionalStatusText = null;
            pcpsiOptionalStatusIcon = _CREDENTIAL_PROVIDER_STATUS_ICON.CPSI_NONE;
            return 0;
        }
    }
}
