/*
 * Declares configuration settings as pairs of a show flag and a prefix string, each with a key and
 * default such as "O-" and "C-". The class is marked Obsolete with the error flag set, so any code
 * that references it fails to compile.
 */
using System;
using TeltaNia.Common.Config;

namespace TeltaNia.Common.Logging.Configuration
{
    [Obsolete("Not used", true)]
    public static class MultiFileControl
    {
        /// <summary>
        /// Each Show flag is paired with the Prefix setting declared after it.
        /// </summary>
        public static readonly ConfigBoolean ShowOrganizationId = new ConfigBoolean("MF_ShowOrganization", true);
        public static readonly ConfigString PrefixOrganization = new ConfigString("MF_PrefixOrganization", "O-");

        public static readonly ConfigBoolean ShowContextId = new ConfigBoolean("MF_ShowContext", true);
        public static readonly ConfigString PrefixContext = new ConfigString("MF_PrefixContext", "C-");

        public static readonly ConfigBoolean ShowTargetType = new ConfigBoolean("MF_ShowTargetType", true);
        public static readonly ConfigString PrefixTargetType = new ConfigString("MF_PrefixTargetType", "");

        public static readonly ConfigBoolean ShowOperationId = new ConfigBoolean("MF_ShowOperation", false);
        public static readonly ConfigString PrefixOperation = new ConfigString("MF_PrefixOperation", "OP-");


    }
}
