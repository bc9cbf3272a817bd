namespace TeltaNia.Common.Util {
    /// <summary>
    /// Zero is Undefined, so an unset value asks for no special rendering.
    /// </summary>
    public enum RenderingInstruction {
        Undefined = 0,
        Password,
        Hide,
        Secret
    }
}
