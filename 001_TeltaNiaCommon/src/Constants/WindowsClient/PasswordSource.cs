namespace TeltaNia.Common.Constants.WindowsClient {
    /// <summary>
    /// Zero marks an unknown origin. The reset path has two separate values, so a third reset
    /// variant needs a new number rather than reusing one of them.
    /// </summary>
    public enum PasswordSource {
        Undefined = 0,
        ChangePassword = 1,
        ResetPasswordV1 = 2,
        ResetPasswordV2 = 3,
        IdentifyOperation = 4,
        /// <summary>
        /// Another name for Undefined, used by the Windows client.
        /// </summary>
        NONE = Undefined
    }
}
