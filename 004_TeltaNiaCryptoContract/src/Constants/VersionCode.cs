namespace TeltaNia.Crypto.Contract.Constants
{
    /// <summary>
    /// The non-zero members are the character codes of their digits, for example V2 = '2' = 50.
    /// </summary>
    public enum VersionCode
    {
       /// <summary>
       ///    Set explicit to zero, in order for the element to be omitted during XML serialisation
       /// </summary>
       Undefined = 0,
       /// <summary>
       ///    V1 = 0x31 // never released. TeltaNia logic where only version code 2 and 4 was implemented
       /// </summary>
       V1 = '1',
       /// <summary>
       ///    Hives were not safe against adapter substitution
       /// </summary>
       V2 = '2',
       /// <summary>
       ///    AesCryptoServiceProvider and RijndaelManaged had different algorithm
       ///    resulting in different ciphertext as a result of RijndaelManaged.BlockSize = 256.
       ///    Notice, this is only an issue if you explicit set CryptoSpecification.Identifier = 256.
       /// </summary>
       V3 = '3',
       /// <summary>
       ///    Silent reject security token since ciphertext is not apiloaded
    /// </summary>
       V4 = '4',

       /// <summary>
       ///    Names that 003 uses for the same codes: V0, VDEFAULT and None are Undefined (the engine keeps its own
       ///    version); V50, V51 and V52 are the formats '2', '3' and '4'.
       /// </summary>
       V0 = Undefined,
       VDEFAULT = Undefined,
       None = Undefined,
       V50 = V2,
       V51 = V3,
       V52 = V4,

       /// <summary>
       ///    Names used by the callers in 005-011: Default and the "version 1" names leave the version to the
       ///    engine; the current, latest, 2016, AES (v4.1) and RSA names ask for the newest format, V4.
       /// </summary>
       Default = Undefined,
       Version1 = Undefined,
       VERSION_1 = Undefined,
       VersionCode1 = Undefined,
       CurrentVersion = V4,
       Latest = V4,
       Version2016V1 = V4,
       v41_AESfromFips = V4,
       RSA = V4
    }
}
