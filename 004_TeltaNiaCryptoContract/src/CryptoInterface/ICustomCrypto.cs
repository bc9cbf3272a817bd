namespace TeltaNia.Crypto.CryptoInterface
{
    /// <summary>
    /// Implemented by a customer's own crypto assembly (TeltaNia.Crypto.CryptoInterface.dll), which the clients load by
    /// name from their configuration when custom crypto is configured.
    /// </summary>
    public interface ICustomCrypto
    {
       string Decrypt(string _CipherText);
    }
}
