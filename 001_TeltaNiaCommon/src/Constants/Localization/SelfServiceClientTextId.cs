namespace TeltaNia.Common.Constants.Localization
{
    /// <summary>
    /// Text ids of the self-service client; SelfServiceClientTextHelper turns a member into the
    /// localized-text key "SelfServiceClient_" + name. No member is referenced by the code here.
    /// </summary>
    public enum SelfServiceClientTextId
    {
    }
}
