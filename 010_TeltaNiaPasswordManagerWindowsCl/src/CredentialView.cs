namespace TeltaNia.PasswordManager.WindowsClient.CredentialProvider
{
    using System;
    using System.Runtime.InteropServices;
    using TeltaNia.Common.Logging;
    using TeltaNia.PasswordManager.WindowsClient.Common;
    using TeltaNia.PasswordManager.WindowsClient.CredentialProvider.Interop2;

    /// <summary>
    /// What the provider shows in the logon UI: one tile, the launch tile, with the lock-key image
    /// and the "Self-Service Password Reset" text of the launch window. An inactive view shows no
    /// fields and no tile.
    /// </summary>
    public class CredentialView
    {
        #region Constants

        internal const uint TileImageFieldId = 0;

        internal const uint LabelFieldId = 1;

        /// <summary>
        /// CREDENTIAL_PROVIDER_NO_DEFAULT: the logon UI keeps another tile selected.
        /// </summary>
        internal const int NoDefault = -1;

        #endregion

        #region Fields

        private static readonly IALog Logger = ALogManager.GetLogger(typeof(CredentialView));

        private static readonly _CREDENTIAL_PROVIDER_FIELD_TYPE[] FieldTypes = { _CREDENTIAL_PROVIDER_FIELD_TYPE.CPFT_TILE_IMAGE, _CREDENTIAL_PROVIDER_FIELD_TYPE.CPFT_LARGE_TEXT };

        private readonly CredentialProviderBase provider;

        #endregion

        public CredentialView(CredentialProviderBase provider)
        {
            this.provider = provider;
        }

        public bool Active { get; set; }

        public int DescriptorCount => this.Active ? FieldTypes.Length : 0;

        public int CredentialCount => this.Active ? 1 : 0;

        public int DefaultCredential => NoDefault;

        /// <summary>
        /// The text of the label field, from the text library as the launch window shows it.
        /// </summary>
        internal static string LabelText => TextLibrary.GetText("LaunchWindow-Header", "Self-Service Password Reset");

        /// <summary>
        /// Writes a pointer to a new CoTaskMem-allocated field descriptor to the address
        /// <paramref name="ppcpfd"/>; the logon UI frees it. Returns false for an index outside the
        /// fields.
        /// </summary>
        public bool GetField(int index, IntPtr ppcpfd)
        {
            using (Tracer.GetTracer(Logger))
            {
                if (index < 0 || index >= this.DescriptorCount || ppcpfd == IntPtr.Zero)
                {
                    return false;
                }

                var descriptor = new _CREDENTIAL_PROVIDER_FIELD_DESCRIPTOR
                {
                    dwFieldID = (uint)index,
                    cpft = FieldTypes[index],
                    pszLabel = index == LabelFieldId ? LabelText : "Image",
                    guidFieldType = Guid.Empty
                };

                var pointer = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(_CREDENTIAL_PROVIDER_FIELD_DESCRIPTOR)));
                Marshal.StructureToPtr(descriptor, pointer, false);
                Marshal.WriteIntPtr(ppcpfd, pointer);

                return true;
            }
        }

        /// <summary>
        /// Returns the launch tile for index 0 (the provider always reports one tile), else null.
        /// </summary>
        public ICredentialProviderCredential CreateCredential(int index)
        {
            using (Tracer.GetTracer(Logger))
            {
                Logger.Debug($"Creating credential {index} for usage scenario {this.provider.GetUsage()} (Active: {this.Active})");

                return index == 0 ? new Credential(this) : null;
            }
        }
    }
}
