/*
 * Holds crypto-wide constants: a configurable key store folder setting with a default path, the
 * encryption levels stored with each key, file status codes, and UTF-8 as the text encoding for
 * crypto strings.
 */
namespace TeltaNia.Crypto.Contract.Constants
{
    using System.Text;
    using TeltaNia.Common.Config;
    using TeltaNia.Common;

    public class ConstantsCrypto
    {
       public static readonly ConfigString CryptoKeyStoreFileRoot = new ConfigString("CryptoKeyStoreFileRoot", @"c:\Program Files\TeltaNia\Configuration\Crypto");

       /// <summary>
       /// DPersistentKey writes this enum to XML by member name, so renaming a member changes the
       /// stored key format.
       /// </summary>
       public enum EEncryptionLevel
       {
          Noencryption = 0,
          MasterKey = 1,
          MachineKey = 2,
          MasterKeyAndMachineKey = 8
       };

       public enum EStatusCode
       {
          SUCCESS = 1,
          FILE_NOT_FOUND = 2,
          FILE_EXISTS = 4,
          NO_DATA = 8,
          FILE_READ_FAILED = 16,
       }

       public ConstantsCrypto()
       {
       }

       public static readonly Encoding CryptoEncoding = Encoding.UTF8;
    }
}
