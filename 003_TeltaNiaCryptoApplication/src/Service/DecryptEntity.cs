using TeltaNia.Common.Exceptions;
using TeltaNia.Crypto.Contract.Constants;
using System;
using System.Linq;

namespace TeltaNia.Crypto.Application.Service
{
    /// <summary>
    /// Class to decompose cipherText
    /// </summary>
    internal class DecryptEntity
    {
        /// <summary>
        /// If All values null, don't use this class
        /// </summary>
        /// <param name="_CipherText"></param>
        public DecryptEntity(string _CipherText)
        {
            // Clear runs first so properties the header does not fill keep their defaults: ID
            // stays '-' and Version stays None when the text is too short.
            Clear();
            CipherText = _CipherText;
            // Only the plain header is read here; DataType and Payload stay unset until
            // SetBytesFromDecrypt is called with the decrypted bytes.
            Decompose1();
        }

        /// <summary>
        /// Set decrypted byte in entity.
        /// </summary>
        /// <param name="_BytesFromDecrypt"></param>
        public void SetBytesFromDecrypt(byte[] _BytesFromDecrypt)
        {
            BytesFromDecrypt = _BytesFromDecrypt;
            Decompose2();
        }

        /// <summary>
        /// Get cipherByte from cipherText.
        /// </summary>
        /// <returns></returns>
        public byte[] GetCipherByte()
        {
            char[] _CipherCharArray = CipherText.ToCharArray();
            // Base64 starts after the header characters. With SIZE_ID 1 and SIZE_VERSION 1, "AB"
            // followed by base64 text is decoded from index 2.
            int _Index = (Constants.SIZE_ID + Constants.SIZE_VERSION);
            // If CipherText is shorter than the header, the count goes negative and
            // FromBase64CharArray throws.
            return Convert.FromBase64CharArray(_CipherCharArray, _Index, (_CipherCharArray.Length - _Index));
        }

        #region Properties

        /// <summary>
        /// Result of decryption
        /// </summary>
        public byte[] Payload { get; protected set; }

        /// <summary>
        /// ID from cipherText
        /// </summary>
        public Char ID { get; protected set; }

        /// <summary>
        /// DataType from decryption result
        /// </summary>
        public TypeCode DataType { get; protected set; }

        /// <summary>
        /// Version from cipherText
        /// </summary>
        public VersionCode Version { get; protected set; }
        #endregion

        #region Structural

        /// <summary>
        /// Decompose non-encrypted part in cipherText
        /// </summary>
        protected void Decompose1()
        {
            char[] _CipherCharArray = CipherText.ToCharArray();
            int _Index = 0;
            // Each header field is read only when its size constant is non-zero and a character is
            // left, so an empty string leaves ID and Version at their cleared values.
            if (Constants.SIZE_ID > 0 && _CipherCharArray.Length > _Index)
            {
                ID = _CipherCharArray[_Index++];
            }

            if (Constants.SIZE_VERSION > 0 && _CipherCharArray.Length > _Index)
            {
                char _Char = _CipherCharArray[_Index++];
                Version = VersionCodeUtil.MapToVersionCode(_Char);
            }
        }

        /// <summary>
        /// Decompose decryption result
        /// </summary>
        protected void Decompose2()
        {
            int _Index = 0;
            // The type marker is one leading byte; everything after it is the payload. A decrypted
            // array of 5 bytes gives a 4-byte Payload.
            if (Constants.SIZE_TYPE > 0)
            {
                DataType = (TypeCode)BytesFromDecrypt[_Index];
                _Index++;
            }
            // An empty decrypted array with SIZE_TYPE > 0 fails at the type read before this
            // length is used.
            int _PayloadLength = BytesFromDecrypt.Length - _Index;
            Payload = new byte[_PayloadLength];
            Array.Copy(BytesFromDecrypt, _Index, Payload, 0, _PayloadLength);
        }
        #endregion Structural

        /// <summary>
        /// Clear all property
        /// </summary>
        public void Clear()
        {
            CipherText = null;
            DataType = TypeCode.Empty;
            ID = '-';
            Payload = null;
            Version = VersionCode.None;
        }

        #region Field
        /// <summary>
        /// Decrypted byte
        /// </summary>
        protected byte[] BytesFromDecrypt { get; set; }

        /// <summary>
        /// CipherText
        /// </summary>
        protected string CipherText { get; set; }
        #endregion
    }
}
