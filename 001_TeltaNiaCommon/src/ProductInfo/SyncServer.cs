/*
 * Treats the product as installed exactly when ConfigBase.KeyExists reports its registry key under
 * SOFTWARE.
 */
using TeltaNia.Common.Config;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;
using Microsoft.Win32;

namespace TeltaNia.Common.ProductInfo
{
    public class SyncServer : ConfigBase
    {
        public static bool IsInstalled()
        {
            return ConfigBase.KeyExists(@"SOFTWARE\TeltaNia\Password Sync Server");
        }    
    }
}
