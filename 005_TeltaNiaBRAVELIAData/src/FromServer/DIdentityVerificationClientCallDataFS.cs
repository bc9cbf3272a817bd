/*
 * Carries an array of DProofingItem entries sent from the server, on top of BasicDataOutFS, which
 * receives this class itself as its type argument.
 */
using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.BRAVELIA.Data.FromServer
{
    public class DIdentityVerificationClientCallDataFS : BasicDataOutFS<DIdentityVerificationClientCallDataFS>, IBasicDataOutFS, IBaseSerializableData
    {
        public DProofingItem[] Items { get; set; }

        string IBaseSerializableData.Serialize(ICryptoEngine _CryptoEngine)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }
    }
}
