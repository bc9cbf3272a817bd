/*
 * Lets callers get an ICryptoEngine either by version code alone, or by category, target, target
 * spec and organization, with optional index, active filter, version and request id.
 */
using TeltaNia.Crypto.Contract.Constants;

namespace TeltaNia.Crypto.Contract.Interface
{
    public interface ICryptoService
    {
       ICryptoEngine GetCryptoEngine(VersionCode masterCryptoVersionCode = VersionCode.Undefined);

       ICryptoEngine GetCryptoEngine(string category,string target, string targetSpec, string organizationId, int index = 0, bool onlyActive = true, VersionCode masterCryptoVersionCode = VersionCode.Undefined, long requestId = 0);
    }
}
