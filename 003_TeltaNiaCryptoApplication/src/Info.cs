/*
 * Holds compile-time string constants for the default namespace, version text and company name.
 */
namespace TeltaNia.Crypto.Application
{
    public static class Info
    {
        public const string DefaultNamespace = "TeltaNia.Crypto.Application";
        public const string Version = "no version";
        public const string Company = "TeltaNia A/S";
    }
}
