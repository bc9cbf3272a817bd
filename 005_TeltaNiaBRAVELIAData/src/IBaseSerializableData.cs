/*
 * Requires a Serialize method that produces a string using the given crypto engine.
 */
namespace TeltaNia.BRAVELIA.Data
{
    using TeltaNia.Crypto.Contract.Interface;

    public interface IBaseSerializableData
    {
        string Serialize(ICryptoEngine _CryptoEngine);
    }
}
