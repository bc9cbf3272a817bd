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
       V4 = '4'
    }
}
