namespace TeltaNia.Crypto.Contract
{
    public static class Info
    {
       /// <summary>
       /// Kept unique so types can be located by namespace.
       /// </summary>
       public const string DefaultNamespace = "TeltaNia.Crypto.Contract"; // Must not occur in any other of our assemblies
       public const string Version = "no version"; // Will be set at post build to actual version number
       public const string Company = "TeltaNia A/S";
    }
}
