namespace TeltaNia.Common.Util {
    /// <summary>
    /// Zero is Undefined, so an unset value asks for no special rendering.
    /// The members from Crypto on are single bits, so they combine (e.g. PlainText |
    /// PersonalInformation). ToStringSupport leaves out members marked Hide/Hidden/Suppress and
    /// masks the value of every other marked member, unless it is marked only PlainText.
    /// </summary>
    public enum RenderingInstruction {
        Undefined = 0,
        Password,
        Hide,
        Secret,
        Crypto = 4,
        Encrypted = 8,
        Suppress = 16,
        Sensitive = 32,
        PlainText = 64,
        PersonalInformation = 128,
        Clear = 256,
        Hidden = Hide
    }
}
