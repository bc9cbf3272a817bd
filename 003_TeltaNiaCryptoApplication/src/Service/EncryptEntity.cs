using TeltaNia.Common.Exceptions;
using TeltaNia.Crypto.Contract.Constants;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace TeltaNia.Crypto.Application.Service
{
    /// <summary>
    /// Class to compose cipherText
    /// </summary>
    internal class EncryptEntity
    {
        /// <summary>
        /// If All values null, don't use this class
        /// </summary>
        /// <param name="_Payload"></param>
        /// <param name="_ID"></param>
        /// <param name="_Version"></param>
        /// <param name="_DataType"></param>
        public EncryptEntity(byte[] _Payload, char _ID, VersionCode _Version, TypeCode _DataType)
        {
            Clear();
            // The payload is copied so later changes to the caller's array do not alter what gets
            // encrypted. A null payload throws here.
            Payload = new byte[_Payload.Length];
            Array.Copy(_Payload, 0, Payload, 0, _Payload.Length);
            ID = _ID;
            Version = _Version;
            DataType = _DataType;
            int _TotalLength = (Constants.SIZE_TYPE + Payload.Length);
            int _Index = 0;
            BytesToEncrypt = new byte[_TotalLength];
            // The array was sized with SIZE_TYPE, but the marker is written only when SIZE_TYPE is
            // exactly 1. Any other size leaves those leading bytes zero.
            if (Constants.SIZE_TYPE == 1)
            {
                BytesToEncrypt[_Index++] = (byte)DataType;
            }
            Array.Copy(Payload, 0, BytesToEncrypt, _Index, Payload.Length);
        }

        /// <summary>
        /// Compose all property and get compose string.
        /// </summary>
        /// <returns></returns>
        public string GetCipherText()
        {
            // CipherByte must be set first, normally from encrypting BytesToEncrypt; Compose
            // asserts it is present and non-empty.
            Compose();
            return CipherText;
        }

        #region Property

        /// <summary>
        /// CipherByte
        /// </summary>
        public byte[] CipherByte { protected get; set; }

        /// <summary>
        /// Byte of DataType and Payload
        /// </summary>
        public byte[] BytesToEncrypt { get; protected set; }
        #endregion Property

        /// <summary>
        /// Clear all property
        /// </summary>
        public void Clear()
        {
            CipherByte = null;
            CipherText = null;
            DataType = TypeCode.String;
            ID = 'x';
            Payload = null;
            Version = VersionCode.None;
        }

        #region Structural
        /// <summary>
        /// Compose all property.
        /// </summary>
        protected void Compose()
        {
            DalneNorAssertException.Assert(CipherByte != null && CipherByte.Length != 0, "Missing CipherByte");
            // This is only the initial capacity. The base64 text is about 4/3 the byte count, so
            // the builder may grow.
            StringBuilder _Builder = new StringBuilder((Constants.SIZE_ID + Constants.SIZE_VERSION + CipherByte.Length));
            if (Constants.SIZE_ID > 0)
            {
                // A '\0' ID is rejected because Decompose1 would read it back as a real character.
                DalneNorAssertException.Assert(ID != '\0', "Missing ID");
                _Builder.Append(ID);
            }

            if (Constants.SIZE_VERSION > 0)
            {
                _Builder.Append(VersionCodeUtil.MapToChar(Version));
            }
            // Base64FormattingOptions.None adds no line breaks, so the whole text after the header
            // decodes as one block.
            _Builder.Append(Convert.ToBase64String(CipherByte, 0, CipherByte.Length, Base64FormattingOptions.None));
            CipherText = _Builder.ToString();
        }
        #endregion Structural

        #region Field
        /// <summary>
        /// CipherText
        /// </summary>
        protected string CipherText { get; set; }

        /// <summary>
        /// ID
        /// </summary>
        protected char ID { get; set; }

        /// <summary>
        /// Payload
        /// </summary>
        protected byte[] Payload { get; set; }

        /// <summary>
        /// DataType
        /// </summary>
        protected TypeCode DataType { get; set; }

        /// <summary>
        /// Version
        /// </summary>
        protected VersionCode Version { get; set; }

        #endregion Field
    }
}
