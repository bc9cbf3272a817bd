/*
 * Wraps ProtectedData to encrypt an integer as its decimal text encoded with CryptoEncoding, and
 * to decrypt and parse that text back.
 */
using TeltaNia.Common;
using System.Security.Cryptography;
using System.Text;
using static TeltaNia.Crypto.Contract.Constants.ConstantsCrypto;

namespace TeltaNia.Crypto.Application.Util
{
    class ProtectedDataDecorator
    {
        public static byte[] Protect(int _Value, byte[] _OptionalEntropy, DataProtectionScope _Scope)
        {
            // For example, 42 becomes the text "42", and its encoded bytes are protected.
            var value = _Value.ToString();
            return ProtectedData.Protect(CryptoEncoding.GetBytes(value), _OptionalEntropy, _Scope);
        }

        public static int Unprotect(byte[] _CipherByte, byte[] _OptionalEntropy, DataProtectionScope _Scope)
        {
            // Unprotect needs the same entropy and scope used to protect, and int.Parse throws if
            // the decrypted text is not an integer.
            var data = ProtectedData.Unprotect(_CipherByte, _OptionalEntropy, _Scope);
            return int.Parse(CryptoEncoding.GetString(data));
        }
    }
}
