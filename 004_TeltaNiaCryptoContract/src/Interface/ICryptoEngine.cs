namespace TeltaNia.Crypto.Contract.Interface
{
    using System;
    using System.Security;
    using TeltaNia.Crypto.Contract.Constants;

    [CLSCompliant(true)]
    public interface ICryptoEngine
    {
       /// <summary>
       ///    Tells if this assembly or a calling assembly are signed with a System wide Production keypair.
       /// </summary>
       bool IsSystemProductionSigned { get; }

       /// <summary>
       ///    Tells if this assembly or a calling assembly are signed with a System wide Development keypair.
       /// </summary>
       bool IsSystemDevelopmentSigned { get; }

       /// <summary>
       ///    Tells if the calling assembly is signed with either a production or development system keypair.
       ///    Thus a permitted caller, independent of current activation mode (silent, controlled, interactive/recorded).
       /// </summary>
       bool IsCallingAssemblyLegallySigned { get; }

       #region Decryption of different datatypes

       /// <summary>
       /// Overloads return the plain value through out parameters, so an overload is chosen by the
       /// target type.
       /// </summary>
       void Decrypt(string cipherValue, out DateTime result);

       void Decrypt(string cipherValue, out double result);

       void Decrypt(string cipherValue, out int result);

       void Decrypt(string cipherValue, out bool result);


       void Decrypt(string cipherValue, out string result);

       /// <summary>
       /// Also returns the identifier of the crypto specification that was used.
       /// </summary>
       void Decrypt(string cipherValue, out string result, out string cryptoSpecificationId);

       /// <summary>
       /// Explicit version 2 decryption with out result.
       /// </summary>
       void DecryptV2(string cipherValue, out string result);

       void DecryptV2(string cipherValue, out string result, out string cryptoSpecificationId);
       #endregion

       #region Decryption of datatpe string
       /// <summary>
       ///    Decrypts a string
       /// </summary>
       /// <param name="cipherValue">Cipher value</param>
       /// <returns>Decrypted string</returns>
       string Decrypt(string cipherValue);

       /// <summary>
       ///    Explicit version 2 decryption
       /// </summary>
       /// <param name="cipherValue">Cipher value</param>
       /// <returns>Decrypted string</returns>
       string DecryptV2(string cipherValue);
       #endregion

       #region Encryption overloads for different datatypes
       /// <summary>
       /// Undefined leaves the master crypto version to the engine.
       /// </summary>
       string Encrypt(bool plainValue, VersionCode masterCryptoVersionCode = VersionCode.Undefined);

       string Encrypt(DateTime plainValue, VersionCode masterCryptoVersionCode = VersionCode.Undefined);

       string Encrypt(string plainValue, VersionCode masterCryptoVersionCode = VersionCode.Undefined);

       string Encrypt(string plainValue, out string sCryptoSpecificationIdentifier, VersionCode masterCryptoVersionCode = VersionCode.Undefined);

       string Encrypt(SecureString plainValue, VersionCode masterCryptoVersionCode = VersionCode.Undefined);

       string Encrypt(double plainValue, VersionCode masterCryptoVersionCode = VersionCode.Undefined);

       string Encrypt(int plainValue, VersionCode masterCryptoVersionCode = VersionCode.Undefined);

       #endregion

       /// <summary>
       ///    Returns a string representation of the current class.
       /// </summary>
       /// <returns>A string representation of the current class.</returns>
       /// <remarks>
       ///    Overriding the ToString() method allows the class to provide the caller with more information other than simply the
       ///    class type name.
       ///    It is recommended for logging and debugging purpose only. The content of the string and format can
       ///    change without notification.
       /// </remarks>
       string ToString();

       /// <summary>
       /// acceptEmpty lets empty cipher text be treated as acceptable.
       /// </summary>
       CryptStatus GetCryptStatus(string cipherText, bool acceptEmpty = false);

       bool IsValid(string cipherText, bool acceptEmpty = false);

       /// <summary>
       /// Validity check under the explicit version 2 format.
       /// </summary>
       bool IsValidV2(string cipherText, bool acceptEmpty = false);
    }
}
