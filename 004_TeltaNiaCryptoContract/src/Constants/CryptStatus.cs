/*
 * Describes the state of a cipher text as combinable bit flags, such as null or blank, encryption
 * origin, key size and validity.
 */
namespace TeltaNia.Crypto.Contract.Constants
{
    using System;

    [Flags]
    public enum CryptStatus
    {
       Undefined = 0,
       IsUnknown = 1,
       IsNull = 2,
       IsBlank = 4,
       IsBlankAfterDecrypt = 8,
       IsVbEncrypted = 16,
       IsCsEncrypted = 32,
       Is64Bit = 64,
       Is128Bit = 128,
       Is256Bit = 256,
       Is512Bit = 512,
       IsValid = 1024,

       /// <summary>
       /// Names that 003 uses for the same flags.
       /// </summary>
       NOT_FOUND = IsNull,
       /// <summary>
       /// Each alias has its target's value, so OK, Success and OK_NATIVE cannot be told apart from
       /// IsValid, and ToString may print any of the shared names.
       /// </summary>
       MISSING_CRYPT = IsBlank,
       MISSING_CRYPT_META = IsUnknown,
       NULL = IsBlankAfterDecrypt,
       NO_SERVER = IsVbEncrypted,
       OK_SERVER = IsCsEncrypted,
       OK_NATIVE = IsValid,
       OK_NATIVE_TYPE = IsValid,
       OK = IsValid,
       Success = IsValid,
    }
}
