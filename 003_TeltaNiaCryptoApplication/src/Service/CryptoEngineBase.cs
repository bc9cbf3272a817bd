/*
 * Encrypts and decrypts byte payloads into text cipher values and classifies cipher texts without
 * throwing. The static constructor runs first and refuses to load unless both the caller and this
 * library are strong-name signed with a matching known key; it then keeps this library's public
 * key for IsSigned. BaseEncrypt wraps the payload in an EncryptEntity, encrypts it with the shared
 * SymmetricCryptographyAlgorithm and, for V52, lays out an optional marker byte, SHA-256 checksum
 * and IV in front of the cipher bytes. BaseDecryptToByte and GetCryptStatus parse that same layout
 * back, picking a branch from the engine's ID and Version and the text's leading letter and
 * version digits. Every step that sets or reads the algorithm's IV holds the one static
 * THREAD_LOCK.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Security.Policy;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using TeltaNia.Common.Config;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.Crypto.Contract.Constants;
using TeltaNia.Crypto.Contract.Data;
using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.Crypto.Application.Service
{
    /// <summary>
    /// Base for the crypto engines. The per-instance settings (ID, Version, IVMethodology and the
    /// three integrity flags) choose how BaseEncrypt lays out cipher bytes and how the decrypt and
    /// status paths expect to find them, so an encrypting engine and a decrypting engine must agree
    /// on all of them.
    /// </summary>
    public class CryptoEngineBase
    {
        #region Variables

        /// <summary>
        /// Logger for this type, used for the fatal checksum-mismatch reports and for the optional
        /// GetCryptStatus warnings.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof (CryptoEngineBase));

        /// <summary>
        /// UTC time at which the type was initialised, taken once when the static fields are set
        /// up.
        /// </summary>
        internal static readonly DateTime TimeCreated = DateTime.UtcNow;

        /// <summary>
        /// One lock shared by every engine instance. It guards the static constructor's setup and
        /// each place that changes or reads the IV of SymmetricCryptographyAlgorithm, so that
        /// generating an IV, setting a carried IV and creating the transform happen as one step.
        /// </summary>
        private static readonly object THREAD_LOCK = new object();

        /// <summary>
        /// Strong-name public key of this library, read once in the static constructor; IsSigned
        /// compares other assemblies against it, and the constructor throws rather than leave it
        /// null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly StrongNamePublicKeyBlob MasterPublicKey;


        /// <summary>
        /// Each of these flags is read once at type initialisation from the config key of the same
        /// name and defaults to false when the key is absent.
        /// </summary>
        internal static bool LogCryptoDetailsFromDecrypt = new ConfigBoolean ("LogCryptoDetailsFromDecrypt", false).Value ();

        /// <summary>
        /// When true, GetCryptStatus logs the exceptions it swallows during its trial decryption as
        /// warnings; when false they vanish and the status is returned without them.
        /// </summary>
        internal static bool LogCryptoErrorFromGetCryptStatus = new ConfigBoolean ("LogCryptoErrorFromGetCryptStatus", false).Value ();

        internal static bool LogCryptoErrorFromIsValid = new ConfigBoolean ("LogCryptoErrorFromIsValid", false).Value ();

        internal static bool LogCryptoErrorFromDecrypt = new ConfigBoolean ("LogCryptoErrorFromDecrypt", false).Value ();

        /// <summary>
        /// Engine letter; 'M' and 'C' are the values the encrypt, decrypt and status branches test
        /// for.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private char pID;

        /// <summary>
        /// Format version of this engine. BaseEncrypt can overwrite it for an 'M' engine when a
        /// master version code is passed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private VersionCode VersionField;

        /// <summary>
        /// Name of the IV handling. The code tests for "None", "Default", "RandomPerEncryption",
        /// "RandomPerSession" and "Fixed"; "None" means no IV is carried in the cipher bytes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string pIVMethodology;

        /// <summary>
        /// When set, V52 output starts with a marker byte and a SHA-256 checksum, and V52 input is
        /// expected to start with them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _pIntegrityCheckingEnabled;

        /// <summary>
        /// When set, a checksum mismatch throws; when clear, the mismatch is only logged and
        /// decryption goes on.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _pIntegrityCheckingEnforced;

        /// <summary>
        /// When set, V52 input that carries no checksum is rejected instead of decrypted unchecked.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _pIntegrityCheckingRequired;

        /// <summary>
        /// Shared symmetric algorithm. Its IV is regenerated or overwritten by the V52 paths, which
        /// is why every such use sits inside THREAD_LOCK.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SymmetricAlgorithm _pSymmetricCryptographyAlgorithm;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AsymmetricAlgorithm _pAsymmetricCryptographyAlgorithm;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DCryptoSpecificationV2 pCryptoSpecification;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DCryptoEngineIdentification pCryptoEngineIdentification;

        #endregion

        #region Properties

        public char ID
        {
            [DebuggerStepThrough]
            get
            {
                return pID;
            }
            [DebuggerStepThrough]
            set
            {
                pID = value;
            }
        }

        public VersionCode Version
        {
            [DebuggerStepThrough]
            get
            {
                return VersionField;
            }
            [DebuggerStepThrough]
            set
            {
                VersionField = value;
            }
        }

        public string IVMethodology
        {
            [DebuggerStepThrough]
            get
            {
                return pIVMethodology;
            }
            [DebuggerStepThrough]
            set
            {
                pIVMethodology = value;
            }
        }

        public bool IntegrityCheckingEnabled
        {
            [DebuggerStepThrough]
            get
            {
                return _pIntegrityCheckingEnabled;
            }
            [DebuggerStepThrough]
            set
            {
                _pIntegrityCheckingEnabled = value;
            }
        }

        public bool IntegrityCheckingEnforced
        {
            [DebuggerStepThrough]
            get
            {
                return _pIntegrityCheckingEnforced;
            }
            [DebuggerStepThrough]
            set
            {
                _pIntegrityCheckingEnforced = value;
            }
        }

        public bool IntegrityCheckingRequired
        {
            [DebuggerStepThrough]
            get
            {
                return _pIntegrityCheckingRequired;
            }
            [DebuggerStepThrough]
            set
            {
                _pIntegrityCheckingRequired = value;
            }
        }

        internal SymmetricAlgorithm SymmetricCryptographyAlgorithm
        {
            [DebuggerStepThrough]
            get
            {
                return _pSymmetricCryptographyAlgorithm;
            }
            [DebuggerStepThrough]
            set
            {
                _pSymmetricCryptographyAlgorithm = value;
            }
        }

        internal AsymmetricAlgorithm AsymmetricCryptographyAlgorithm
        {
            [DebuggerStepThrough]
            get
            {
                return _pAsymmetricCryptographyAlgorithm;
            }
            [DebuggerStepThrough]
            set
            {
                _pAsymmetricCryptographyAlgorithm = value;
            }
        }

        internal DCryptoSpecificationV2 CryptoSpecification
        {
            [DebuggerStepThrough]
            get
            {
                return pCryptoSpecification;
            }
            [DebuggerStepThrough]
            set
            {
                pCryptoSpecification = value;
            }
        }

        public DCryptoEngineIdentification CryptoEngineIdentification
        {
            [DebuggerStepThrough]
            get
            {
                return pCryptoEngineIdentification;
            }
            [DebuggerStepThrough]
            set
            {
                pCryptoEngineIdentification = value;
            }
        }

        #endregion

        #region Construct

        /// <summary>
        /// Static constructor: runs once, before the first use of the type, and any exception it
        /// throws makes the type unusable for the rest of the process. The caller checked here is
        /// the first assembly on the stack outside this library, as found by AssemblyUtil's stack
        /// walk.
        /// </summary>
        static CryptoEngineBase()
        {
            if (MasterPublicKey == null)
            {
                // Double-checked locking on THREAD_LOCK; inside a static constructor this only
                // adds a second guard around the one-time setup.
                lock (THREAD_LOCK)
                {
                    if (MasterPublicKey == null)
                    {
                        // These two assemblies are used only to fill the error messages; the
                        // checks themselves go through AssemblyUtil.
                        Assembly lCallingAssembly = Assembly.GetCallingAssembly();
                        Assembly lExecutingAssembly = Assembly.GetExecutingAssembly();

                        // First rule: the calling assembly must carry any non-empty public key
                        // token.
                        if (!AssemblyUtil.IsCallingAssemblySigned())
                        {
                            ToStringUtil lReturn = new ToStringUtil("Assembly must be signed");
                            lReturn.Add("Name", lCallingAssembly.FullName);
                            lReturn.Add("GAC", lCallingAssembly.GlobalAssemblyCache);
                            lReturn.Add("Location", lCallingAssembly.Location);

                            throw new DalneNorSystemException(lReturn.ToString());
                        }

                        if (!AssemblyUtil.IsExecutingAssemblySigned())
                        {
                            ToStringUtil lReturn = new ToStringUtil("Assembly must be signed");
                            lReturn.Add("Name", lExecutingAssembly.FullName);
                            lReturn.Add("GAC", lExecutingAssembly.GlobalAssemblyCache);
                            lReturn.Add("Location", lExecutingAssembly.Location);

                            throw new DalneNorSystemException(lReturn.ToString());
                        }

                        // Second rule: the calling assembly must be signed with the production or
                        // the development key. A production check is false whenever AssemblyUtil's
                        // production token is null, so with a null token only development-signed
                        // assemblies pass here.
                        if (!AssemblyUtil.IsCallingAssemblyProductionSigned() &&
                            !AssemblyUtil.IsCallingAssemblyDevelopmentSigned())
                        {
                            ToStringUtil lReturn = new ToStringUtil("Assembly must be signed with a wellknown key!");
                            lReturn.Add("Name", lCallingAssembly.FullName);
                            lReturn.Add("GAC", lCallingAssembly.GlobalAssemblyCache);
                            lReturn.Add("Location", lCallingAssembly.Location);

                            throw new DalneNorSystemException(lReturn.ToString());
                        }

                        if (!AssemblyUtil.IsExecutingAssemblyProductionSigned() &&
                            !AssemblyUtil.IsExecutingAssemblyDevelopmentSigned())
                        {
                            ToStringUtil lReturn = new ToStringUtil("Assembly must be signed with a wellknown key!");
                            lReturn.Add("Name", lExecutingAssembly.FullName);
                            lReturn.Add("GAC", lExecutingAssembly.GlobalAssemblyCache);
                            lReturn.Add("Location", lExecutingAssembly.Location);

                            throw new DalneNorSystemException(lReturn.ToString());
                        }

                        // Third rule: the key kinds must match, so a production-signed caller
                        // needs a production-signed library and a development-signed caller needs
                        // a development-signed library. The message names the library, because the
                        // library's signature is what fails.
                        if (AssemblyUtil.IsCallingAssemblyProductionSigned() &&
                            !AssemblyUtil.IsExecutingAssemblyProductionSigned())
                        {
                            ToStringUtil lReturn = new ToStringUtil("Assembly must be signed with a correct key!");
                            lReturn.Add("Name", lExecutingAssembly.FullName);
                            lReturn.Add("GAC", lExecutingAssembly.GlobalAssemblyCache);
                            lReturn.Add("Location", lExecutingAssembly.Location);

                            throw new DalneNorSystemException(lReturn.ToString());
                        }

                        if (AssemblyUtil.IsCallingAssemblyDevelopmentSigned() &&
                            !AssemblyUtil.IsExecutingAssemblyDevelopmentSigned())
                        {
                            ToStringUtil lReturn = new ToStringUtil("Assembly must be signed with a correct key!");
                            lReturn.Add("Name", lExecutingAssembly.FullName);
                            lReturn.Add("GAC", lExecutingAssembly.GlobalAssemblyCache);
                            lReturn.Add("Location", lExecutingAssembly.Location);

                            throw new DalneNorSystemException(lReturn.ToString());
                        }

                        // Takes the full strong-name public key from this library's evidence; null
                        // means no StrongName evidence was found, which also stops loading.
                        MasterPublicKey = GetStrongPublicKey(lExecutingAssembly);

                        if (MasterPublicKey == null)
                        {
                            ToStringUtil lReturn = new ToStringUtil("Assembly must be signed");
                            lReturn.Add("Name", lExecutingAssembly.FullName);
                            lReturn.Add("GAC", lExecutingAssembly.GlobalAssemblyCache);
                            lReturn.Add("Location", lExecutingAssembly.Location);

                            throw new DalneNorSystemException(lReturn.ToString());
                        }
                    }
                }
            }
        }

        #endregion



        #region BaseEncrypt

        /// <summary>
        /// Encrypts a payload and returns the cipher text string. Versions at or below V51 encrypt
        /// with whatever IV the algorithm already holds and add nothing else; V52 may refresh the
        /// IV and frames the bytes with an optional marker, checksum and IV; any other version
        /// returns null.
        /// </summary>
        protected string BaseEncrypt(byte[] plainValue, TypeCode dataType,
            VersionCode masterCryptoVersionCode = VersionCode.VDEFAULT)
        {
            // A null payload is rejected up front; an empty array is allowed through.
            DalneNorAssertException.Assert(plainValue != null, "Missing Payload");

            // Only an 'M' engine honours the override, and it writes into the Version property, so
            // later calls on the same instance keep the overridden version until it is changed
            // again.
            if ((ID == 'M') && (masterCryptoVersionCode != VersionCode.VDEFAULT))
            {
                Version = masterCryptoVersionCode;
            }

            // The entity combines the payload with the engine letter, version and type code; its
            // BytesToEncrypt is what gets encrypted, not the raw payload.
            EncryptEntity lEncryptEntity = new EncryptEntity(plainValue, ID, Version, dataType);

            if (Version <= VersionCode.V51)
            {
                var lCryptoTransform = SymmetricCryptographyAlgorithm.CreateEncryptor();

                lEncryptEntity.CipherByte =
                    lCryptoTransform.TransformFinalBlock(lEncryptEntity.BytesToEncrypt, 0, lEncryptEntity.BytesToEncrypt.Length);

                // GetCipherText turns the entity, now holding CipherByte, into the returned
                // string; Clear is called after the text is taken and the entity is not used
                // again.
                string lEncryptedValue = lEncryptEntity.GetCipherText();

                lEncryptEntity.Clear();

                lEncryptEntity = null;

                return lEncryptedValue;
            }
            if (Version == VersionCode.V52)
            {
                byte[] lInitializationVector = null;
                byte[] lCypherBytes = null;

                // Generating the IV, reading it back and creating the encryptor must happen
                // together under the lock; otherwise another thread's GenerateIV or a decrypt
                // setting a carried IV could change the IV between the read and the encryption,
                // and the stored IV would not match the one used.
                lock (THREAD_LOCK)
                {
                    // A fresh IV is made for every call under "RandomPerEncryption", and under
                    // "Default" only when the caller passed V52 as the master version; in every
                    // other case the algorithm's current IV is reused.
                    if (((masterCryptoVersionCode == VersionCode.V52) && 
                        (IVMethodology == "Default")) || 
                        (IVMethodology.Equals("RandomPerEncryption")))
                    {
                        SymmetricCryptographyAlgorithm.GenerateIV();
                    }

                    lInitializationVector = SymmetricCryptographyAlgorithm.IV;

                    var lCryptoTransform = SymmetricCryptographyAlgorithm.CreateEncryptor();
                    lCypherBytes = lCryptoTransform.TransformFinalBlock(
                        lEncryptEntity.BytesToEncrypt, 0, lEncryptEntity.BytesToEncrypt.Length);
                }

                // Four layouts follow, chosen by the integrity flag and whether the methodology is
                // "None": cipher only; IV then cipher; marker, checksum, cipher; marker, checksum,
                // IV, cipher. The decrypt and status paths parse the same layouts back in this
                // order.
                if (!IntegrityCheckingEnabled && IVMethodology == "None")
                {
                    lEncryptEntity.CipherByte = lCypherBytes;
                }
                else if ((!IntegrityCheckingEnabled) && (IVMethodology != "None"))
                {
                    //CipherByte is the combination of lInitializationVector and lCipherByte
                    var lInitializationVectorLength = SymmetricCryptographyAlgorithm.BlockSize / 8;

                    byte[] lInitializationVectorAndCypherValue = new byte[lInitializationVectorLength + lCypherBytes.Length];

                    var lPosition = 0;

                    //Copy IV
                    System.Buffer.BlockCopy(lInitializationVector, 0, lInitializationVectorAndCypherValue, lPosition,
                        lInitializationVectorLength);
                    lPosition += lInitializationVectorLength;

                    //Copy CipherValue
                    System.Buffer.BlockCopy(lCypherBytes, 0, lInitializationVectorAndCypherValue, lPosition,
                        lCypherBytes.Length);

                    lEncryptEntity.CipherByte = lInitializationVectorAndCypherValue;
                }
                else if ((IntegrityCheckingEnabled) && (IVMethodology == "None"))
                {
                    //CipherByte is the combination of lChecksum and lCipherByte
                    var lChecksumLength = 33;

                    byte[] lChecksumAndCypherValue = new byte[lChecksumLength + lCypherBytes.Length];

                    var lPosition = 0;

                    // Byte 0 is a random nonzero multiple of 7; decryption treats such a first
                    // byte, together with an odd total length, as the sign that a checksum is
                    // present.
                    System.Buffer.BlockCopy(new byte[] { GenerateSpecialByte() }, 0, lChecksumAndCypherValue, lPosition, 1);
                    lPosition += 1;


                    //Copy Checksum
                    using (var sha256 = SHA256.Create())
                    {
                        // In the layout without an IV the hash covers the ciphertext alone, which
                        // matches decryption, where Combine with a zero-length IV yields just the
                        // ciphertext.
                        byte[] lHashResult =
                            sha256.ComputeHash(lCypherBytes);

                        System.Buffer.BlockCopy(lHashResult, 0, lChecksumAndCypherValue, lPosition,
                            lHashResult.Length);

                        lPosition += 32;
                    }

                    //Copy CipherValue
                    System.Buffer.BlockCopy(lCypherBytes, 0, lChecksumAndCypherValue, lPosition,
                        lCypherBytes.Length);

                    lEncryptEntity.CipherByte = lChecksumAndCypherValue;
                }
                else if ((IntegrityCheckingEnabled) && (IVMethodology != "None"))
                {
                    //CipherByte is the combination of lChecksum, lInitializationVector and lCipherByte
                    var lChecksumLength = 33;

                    // Example with a 16-byte block and 32 bytes of ciphertext: 33 + 16 + 32 = 81
                    // bytes. The total is odd because the block and the ciphertext are even in
                    // length, and decryption relies on that odd length.
                    var lInitializationVectorLength = SymmetricCryptographyAlgorithm.BlockSize / 8;

                    byte[] lChecksumAndInitializationVectorAndCypherValue =
                        new byte[lChecksumLength + lInitializationVectorLength + lCypherBytes.Length];

                    var lPosition = 0;

                    System.Buffer.BlockCopy(new byte[] { GenerateSpecialByte() }, 0, lChecksumAndInitializationVectorAndCypherValue, lPosition, 1);
                    lPosition += 1;



                    //Copy Checksum
                    using (var sha256 = SHA256.Create())
                    {
                        // The checksum covers IV and ciphertext together, in that order, so
                        // changing either one makes the hash check fail on decryption.
                        byte[] lHashResult =
                            sha256.ComputeHash(Combine(lInitializationVector, lCypherBytes));

                        System.Buffer.BlockCopy(lHashResult, 0, lChecksumAndInitializationVectorAndCypherValue, lPosition,
                            lHashResult.Length);
                        lPosition += 32;
                    }

                    //Copy IV
                    System.Buffer.BlockCopy(lInitializationVector, 0, lChecksumAndInitializationVectorAndCypherValue,
                        lPosition, lInitializationVectorLength);
                    lPosition += lInitializationVectorLength;

                    //Copy CipherValue
                    System.Buffer.BlockCopy(lCypherBytes, 0, lChecksumAndInitializationVectorAndCypherValue,
                        lPosition, lCypherBytes.Length);

                    lEncryptEntity.CipherByte = lChecksumAndInitializationVectorAndCypherValue;
                }

                // All four layouts end here; the layout bytes in CipherByte are turned into the
                // returned text the same way.
                string lEncryptedValue = lEncryptEntity.GetCipherText();

                lEncryptEntity.Clear();

                lEncryptEntity = null;

                return lEncryptedValue;
            }

            // Reached only when Version is above V51 and not V52.
            return null;
        }




        /// <summary>
        /// Encodes the string with ConstantsCrypto.CryptoEncoding and encrypts the bytes;
        /// BaseDecrypt uses the same encoding to turn the result back into a string.
        /// </summary>
        protected string BaseEncrypt(string plainValue, TypeCode dataType,
            VersionCode masterCryptoVersionCode = VersionCode.VDEFAULT)
        {
            return BaseEncrypt(ConstantsCrypto.CryptoEncoding.GetBytes(plainValue), dataType, masterCryptoVersionCode);
        }

        protected byte[] BaseEncryptToByte(byte[] plainValue, TypeCode dataType,
            VersionCode masterCryptoVersionCode = VersionCode.VDEFAULT)
        {
            // Returns the cipher text string encoded as bytes, not the raw cipher bytes.
            return ConstantsCrypto.CryptoEncoding.GetBytes(BaseEncrypt(plainValue, dataType, masterCryptoVersionCode));
        }

        #endregion

        #region IsSigned/GetStrongPublicKey

        /// <summary>
        /// True only when the assembly's strong-name public key from its evidence equals the key
        /// captured for this library in the static constructor; an assembly without StrongName
        /// evidence gives null, which does not equal the stored key.
        /// </summary>
        protected internal static bool IsSigned(Assembly assembly)
        {
            bool lSigned = false;

            StrongNamePublicKeyBlob lStrongPublicKey = GetStrongPublicKey(assembly);

            if (MasterPublicKey.Equals(lStrongPublicKey))
            {
                lSigned = true;
            }
            else
            {
                lSigned = false;
            }

            return lSigned;
        }

        /// <summary>
        /// Walks the assembly's host evidence and returns the public key of the first StrongName
        /// entry, or null when there is none.
        /// </summary>
        private static StrongNamePublicKeyBlob GetStrongPublicKey(Assembly assembly)
        {
            StrongNamePublicKeyBlob lStrongNamePublicKey = null;

            foreach (object evidence in EnumHelper<Assembly>.GetEnumerable(assembly.Evidence.GetHostEnumerator()))
            {
                if (evidence is StrongName)
                {
                    lStrongNamePublicKey = ((StrongName) evidence).PublicKey;
                    break;
                }
            }

            return lStrongNamePublicKey;
        }

        #endregion

        #region BaseDecryptToByte

        /// <summary>
        /// Decrypts a cipher text and returns the payload bytes. The engine's letter and version
        /// must match the text's leading letter and version digits: 'M' with V51 takes "3", 'M'
        /// with V52 takes "4", and 'C' with V52 takes "4" when custom crypto is enabled. Any other
        /// pairing throws FPUnsupportedEncryptionException.
        /// </summary>
        protected byte[] BaseDecryptToByte(string cipherValue, TypeCode dataType)
        {
            DalneNorAssertException.Assert(StringUtil.IsValid(cipherValue), "Missing CipherText");

            // Every check in this condition looks at the text, not at the engine: the letter,
            // digits in the version slot, the exact version digit and a Base64 tail. Only when all
            // of them hold is the text decrypted here.
            if ((ID == 'M') && (Version == VersionCode.V51) &&
                !string.IsNullOrEmpty(cipherValue) && 
                cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") &&
                Regex.IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION), @"^\d+$") &&
                cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("3") &&
                Base64.IsBase64String(cipherValue.Substring(Constants.SIZE_ID + Constants.SIZE_VERSION)))
            {
                var lDecryptEntity = new DecryptEntity(cipherValue);

                var lCipherValue = lDecryptEntity.GetCipherByte();

                // Older texts carry no IV or checksum, so the whole decoded byte array is
                // decrypted with the algorithm's current IV.
                var lCryptoTransform = SymmetricCryptographyAlgorithm.CreateDecryptor();

                lDecryptEntity.SetBytesFromDecrypt(lCryptoTransform.TransformFinalBlock(lCipherValue, 0, lCipherValue.Length));

                // The type code stored inside the decrypted entity must equal the type the caller
                // asked for, so a value encrypted as one type cannot be read back as another.
                if (lDecryptEntity.DataType != dataType)
                {
                    throw new DalneNorAssertException
                    {
                        Data =
                        {
                            {"CipherText", cipherValue},
                            {"RequestedDataType", dataType.ToString()},
                            {"ReturnedDataType", lDecryptEntity.DataType.ToString()}
                        }
                    };
                }

                var lReturn = lDecryptEntity.Payload;

                lDecryptEntity.Clear();

                lDecryptEntity = null;

                return lReturn;
            }

            if ((ID == 'M') && (Version == VersionCode.V52) &&
                !string.IsNullOrEmpty(cipherValue) && 
                cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") &&
                Regex.IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION), @"^\d+$") &&
                cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("4") &&
                Base64.IsBase64String(cipherValue.Substring(Constants.SIZE_ID + Constants.SIZE_VERSION)))
            {
                var lDecryptEntity = new DecryptEntity(cipherValue);

                //CipherValue
                var lCipherValue = lDecryptEntity.GetCipherByte();

                var lPosition = 0;

                // The carried IV is one block long unless the methodology is "None";
                // lChecksumLength is then used only as the minimum number of ciphertext bytes, one
                // block, that must remain after the marker, hash and IV.
                var lInitializationVectorLength = IVMethodology == "None" ? 0 : SymmetricCryptographyAlgorithm.BlockSize / 8;
                var lChecksumLength = SymmetricCryptographyAlgorithm.BlockSize / 8;

                var lIntegrityCheck = false;
                byte[] lChecksum = null;
                if (IntegrityCheckingEnabled)
                {
                    lChecksum = new byte[32];

                    // A checksum is taken to be present only when the length is odd, byte 0 passes
                    // CheckSpecialByte and at least one block is left after 1 + 32 + IV bytes.
                    // Example with a 16-byte block and the IV carried: 81 bytes gives 81 - 32 - 1
                    // - 16 = 32, which is at least 16, so the hash is bytes 1..32, the IV bytes
                    // 33..48 and the ciphertext bytes 49..80.
                    if ((lCipherValue.Length % 2 == 1) && 
                        CheckSpecialByte(lCipherValue[lPosition]) && 
                        (lCipherValue.Length - 32 - 1 - lInitializationVectorLength) >= lChecksumLength)
                    {
                        ++lPosition;

                        System.Buffer.BlockCopy(lCipherValue, lPosition, lChecksum, 0, 32);

                        lIntegrityCheck = true;

                        lPosition = lPosition + 32;
                    }
                    else
                    {
                        // An odd length that failed the checks above cannot be a checksum-free
                        // layout, because those are even in length with an even block, so it is
                        // rejected as damaged.
                        if (lCipherValue.Length % 2 == 1)
                        {
                            throw new DalneNorAssertException("Data integrity compromised.")
                            {
                                Data = {{"CipherText", cipherValue}}
                            };
                        }

                        // An even length means the text was written without a checksum; that is
                        // accepted unless checking is required.
                        if (IntegrityCheckingRequired)
                        {
                            throw new DalneNorAssertException("Data integrity checking required but not possible.")
                            {
                                Data = { { "CipherText", cipherValue } }
                            };
                        }
                    }
                }

                // Skips past the marker and hash when they were found, then takes the IV; with
                // "None" the IV array is empty and nothing is copied.
                byte[] lInitializationVector = new byte[lInitializationVectorLength];
                System.Buffer.BlockCopy(lCipherValue, lPosition, lInitializationVector, 0, lInitializationVector.Length);
                lPosition = lPosition + lInitializationVectorLength;

                // Whatever follows the checksum and IV is the ciphertext that gets decrypted.
                var lCipherValueWithoutChecksumAndIV = lCipherValue.Length - lPosition;
                byte[] lCipherValueWithoutChecksumAndIV2 = new byte[lCipherValueWithoutChecksumAndIV];
                System.Buffer.BlockCopy(lCipherValue, lPosition, lCipherValueWithoutChecksumAndIV2, 0, lCipherValueWithoutChecksumAndIV);

                // The hash is compared before decrypting. On mismatch the full cipher text is
                // logged as fatal, and the method throws only when IntegrityCheckingEnforced is
                // set; otherwise it goes on to decrypt the same bytes.
                if (lIntegrityCheck)
                {
                    using (var sha256 = SHA256.Create())
                    {
                        byte[] lHashResult =
                            sha256.ComputeHash(Combine(lInitializationVector, lCipherValueWithoutChecksumAndIV2));

                        if (!lHashResult.SequenceEqual(lChecksum))
                        {
                            Logger.Fatal("Checksum validation failed. Data integrity compromised! Details:" +
                                         Environment.NewLine + "CryptType: M" +
                                         Environment.NewLine + "CryptVersion: V4" +
                                         Environment.NewLine + $"CipherText Length: {cipherValue.Length}" +
                                         Environment.NewLine + "CipherText: " + cipherValue +
                                         Environment.NewLine + $"CipherData Length: {lCipherValueWithoutChecksumAndIV2.Length}" +
                                         Environment.NewLine + $"IV Length: {lInitializationVector.Length}" +
                                         Environment.NewLine + $"Checksum Length: {lChecksum.Length}");

                            if (IntegrityCheckingEnforced)
                            {
                                throw new DalneNorAssertException("Checksum validation failed. Data integrity compromised.")
                                {
                                    Data = {{"CipherText", cipherValue}}
                                };
                            }
                        }
                    }
                }

                // Monitor.Enter with a ref flag lets the finally block release the lock only if it
                // was really taken, even when an exception interrupts acquisition.
                object lLock = THREAD_LOCK;
                bool lLockTaken = false;

                try
                {
                    Monitor.Enter(lLock, ref lLockTaken);

                    // The carried IV replaces the shared algorithm's IV before the decryptor is
                    // made; with "None" the algorithm's current IV is used. Both steps stay under
                    // the lock so no encryption or other decryption can change the IV in between.
                    if (lInitializationVectorLength > 0)
                    {
                        SymmetricCryptographyAlgorithm.IV = lInitializationVector;
                    }

                    var lCryptoTransform = SymmetricCryptographyAlgorithm.CreateDecryptor();

                    lDecryptEntity.SetBytesFromDecrypt(lCryptoTransform.TransformFinalBlock(
                        lCipherValueWithoutChecksumAndIV2, 0,
                        lCipherValueWithoutChecksumAndIV2.Length));
                }
                finally
                {
                    if (lLockTaken)
                    {
                        Monitor.Exit(lLock);
                    }
                }

                if (lDecryptEntity.DataType != dataType)
                {
                    throw new DalneNorAssertException
                    {
                        Data =
                        {
                            {"CipherText", cipherValue},
                            {"RequestedDataType", dataType.ToString()},
                            {"ReturnedDataType", lDecryptEntity.DataType.ToString()}
                        }
                    };
                }

                var lReturn = lDecryptEntity.Payload;

                lDecryptEntity.Clear();

                lDecryptEntity = null;

                return lReturn;
            }

            // Custom-engine branch: same layout and checks as the 'M' V52 branch, additionally
            // gated by CryptoService.CustomCryptoEnabled, and applied to texts starting with "C".
            if ((CryptoService.CustomCryptoEnabled) && (ID == 'C') && (Version == VersionCode.V52) && 
                !string.IsNullOrEmpty(cipherValue) && 
                cipherValue.Substring(0, Constants.SIZE_ID).Equals("C") &&
                Regex.IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION), @"^\d+$") &&
                cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("4") &&
                Base64.IsBase64String(cipherValue.Substring(Constants.SIZE_ID + Constants.SIZE_VERSION)))
            {
                var lDecryptEntity = new DecryptEntity(cipherValue);

                // Beyond the prefix checks, the version recorded inside the entity must equal this
                // engine's version; otherwise the text is reported as unsupported, with that
                // version in the message.
                FPUnsupportedEncryptionException.Assert(lDecryptEntity.Version == Version, lDecryptEntity.Version.ToString());

                //CipherValue
                var lCipherValue = lDecryptEntity.GetCipherByte();

                var lPosition = 0;

                var lInitializationVectorLength = IVMethodology == "None" ? 0 : SymmetricCryptographyAlgorithm.BlockSize / 8;
                var lChecksumLength = SymmetricCryptographyAlgorithm.BlockSize / 8;

                var lIntegrityCheck = false;
                byte[] lChecksum = null;
                if (IntegrityCheckingEnabled)
                {
                    lChecksum = new byte[32];

                    if ((lCipherValue.Length % 2 == 1) &&
                        CheckSpecialByte(lCipherValue[lPosition]) &&
                        (lCipherValue.Length - 32 - 1 - lInitializationVectorLength) >= lChecksumLength)
                    {
                        ++lPosition;

                        Buffer.BlockCopy(lCipherValue, lPosition, lChecksum, 0, 32);

                        lIntegrityCheck = true;

                        lPosition = lPosition + 32;
                    }
                    else
                    {
                        if (lCipherValue.Length % 2 == 1)
                        {
                            throw new DalneNorAssertException("Data integrity compromised.")
                            {
                                Data = { { "CipherText", cipherValue } }
                            };
                        }

                        if (IntegrityCheckingRequired)
                        {
                            throw new DalneNorAssertException("Data integrity checking required but not possible.")
                            {
                                Data = { { "CipherText", cipherValue } }
                            };
                        }
                    }
                }

                byte[] lInitializationVector = new byte[lInitializationVectorLength];
                Buffer.BlockCopy(lCipherValue, lPosition, lInitializationVector, 0, lInitializationVector.Length);
                lPosition = lPosition + lInitializationVectorLength;

                var lCipherValueWithoutChecksumAndIV = lCipherValue.Length - lPosition;
                byte[] lCipherValueWithoutChecksumAndIV2 = new byte[lCipherValueWithoutChecksumAndIV];
                Buffer.BlockCopy(lCipherValue, lPosition, lCipherValueWithoutChecksumAndIV2, 0, lCipherValueWithoutChecksumAndIV);

                if (lIntegrityCheck)
                {
                    using (var sha256 = SHA256.Create())
                    {
                        byte[] lHashResult =
                            sha256.ComputeHash(Combine(lInitializationVector, lCipherValueWithoutChecksumAndIV2));

                        if (!lHashResult.SequenceEqual(lChecksum))
                        {
                            Logger.Fatal("Checksum validation failed. Data integrity compromised! Details:" +
                                         Environment.NewLine + "CryptType: C" +
                                         Environment.NewLine + "CryptVersion: V4" +
                                         Environment.NewLine + $"CipherText Length: {cipherValue.Length}" +
                                         Environment.NewLine + "CipherText: " + cipherValue +
                                         Environment.NewLine + $"CipherData Length: {lCipherValueWithoutChecksumAndIV2.Length}" +
                                         Environment.NewLine + $"IV Length: {(lInitializationVector == null ? default(int?) : lInitializationVector.Length)}" +
                                         Environment.NewLine + $"Checksum Length: {lChecksum.Length}");

                            if (IntegrityCheckingEnforced)
                            {
                                throw new DalneNorAssertException("Checksum validation failed. Data integrity compromised.")
                                {
                                    Data = { { "CipherText", cipherValue } }
                                };
                            }
                        }
                    }
                }

                object lLock = THREAD_LOCK;
                bool lLockTaken = false;

                try
                {
                    Monitor.Enter(lLock, ref lLockTaken);

                    if (lInitializationVectorLength > 0)
                    {
                        SymmetricCryptographyAlgorithm.IV = lInitializationVector;
                    }

                    var lCryptoTransform = SymmetricCryptographyAlgorithm.CreateDecryptor();

                    lDecryptEntity.SetBytesFromDecrypt(lCryptoTransform.TransformFinalBlock(
                        lCipherValueWithoutChecksumAndIV2, 0,
                        lCipherValueWithoutChecksumAndIV2.Length));
                }
                finally
                {
                    if (lLockTaken)
                    {
                        Monitor.Exit(lLock);
                    }
                }

                if (lDecryptEntity.DataType != dataType)
                {
                    throw new DalneNorAssertException
                    {
                        Data =
                        {
                            {"CipherText", cipherValue},
                            {"RequestedDataType", dataType.ToString()},
                            {"ReturnedDataType", lDecryptEntity.DataType.ToString()}
                        }
                    };
                }

                var lReturn = lDecryptEntity.Payload;

                lDecryptEntity.Clear();

                lDecryptEntity = null;

                return lReturn;
            }

            // Reached when no branch matched the engine and text, for example a "C" text on an 'M'
            // engine or a "3" text on a V52 engine.
            throw new FPUnsupportedEncryptionException { Data = { { "CipherText", cipherValue }, { "RequestedDataType", dataType.ToString() } } };
        }

        #endregion

        #region GetCryptStatus/IsValid/IsValidV2

        /// <summary>
        /// Classifies a cipher text without throwing for bad cipher data: empty or short input
        /// returns fixed codes, a text of another master version is handed to the master engine of
        /// that version, and a matching text is trial-decrypted to set server and payload flags.
        /// Texts matching no branch return 0.
        /// </summary>
        public virtual CryptStatus GetCryptStatus(string cipherValue, bool acceptEmpty = false)
        {
            // Strips one trailing line ending first, so "M4...\r\n" is judged the same as "M4...".
            RemoveUnwantedCharacters(ref cipherValue);

            CryptStatus lCryptStatus = 0;

            // Null stays null after RemoveUnwantedCharacters, so this order gives NOT_FOUND for
            // null, while "" and whitespace give MISSING_CRYPT below.
            if (null == cipherValue)
            {
                return CryptStatus.NOT_FOUND;
            }

            if (String.IsNullOrEmpty(cipherValue))
            {
                return CryptStatus.MISSING_CRYPT;
            }

            if (String.IsNullOrEmpty(cipherValue.Trim()))
            {
                return CryptStatus.MISSING_CRYPT;
            }

            // One character cannot hold both the letter and the version, so it is reported as
            // missing metadata.
            if (cipherValue.Length < 2)
            {
                return CryptStatus.MISSING_CRYPT_META;
            }

            // Redirection: a V51 master engine given an "M4" text, or a V52 master given "M3",
            // asks CryptoService for the master engine of the other version and returns its
            // answer. If none is returned, the text matches none of the later branches and the
            // result is 0.
            if ((ID == 'M') && (Version == VersionCode.V51) && 
                !string.IsNullOrEmpty(cipherValue) &&
                cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") &&
                Regex.IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION), @"^\d+$") &&
                cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("4"))
            {
                var lCryptoEngine = CryptoService.GetInstance().GetCryptoEngine("Master", null, null,
                                    null, 0, false, VersionCode.V52);

                if (lCryptoEngine != null)
                {
                    return lCryptoEngine.GetCryptStatus(cipherValue, acceptEmpty);
                }
            }
            else if ((ID == 'M') && (Version == VersionCode.V52) && 
                     !string.IsNullOrEmpty(cipherValue) &&
                     cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") &&
                     Regex.IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION), @"^\d+$") &&
                     cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("3"))
            {
                var lCryptoEngine = CryptoService.GetInstance().GetCryptoEngine("Master", null, null,
                                    null, 0, false, VersionCode.V51);

                if (lCryptoEngine != null)
                {
                    return lCryptoEngine.GetCryptStatus(cipherValue, acceptEmpty);
                }
            }
            else if ((CryptoService.CustomCryptoEnabled) && (ID == 'C') && 
                !string.IsNullOrEmpty(cipherValue) && 
                cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") &&
                Regex.IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION), @"^\d+$") &&
                cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("4"))
            {
                var lCryptoEngine = CryptoService.GetInstance().GetCryptoEngine("Master", null, null,
                                    null, 0, false, VersionCode.V52);

                if (lCryptoEngine != null)
                {
                    return lCryptoEngine.GetCryptStatus(cipherValue, acceptEmpty);
                }
            }
            else if ((CryptoService.CustomCryptoEnabled) && (ID == 'C') && 
                     !string.IsNullOrEmpty(cipherValue) &&
                     cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") &&
                     Regex.IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION), @"^\d+$") &&
                     cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("3"))
            {
                var lCryptoEngine = CryptoService.GetInstance().GetCryptoEngine("Master", null, null,
                                    null, 0, false, VersionCode.V51);

                if (lCryptoEngine != null)
                {
                    return lCryptoEngine.GetCryptStatus(cipherValue, acceptEmpty);
                }
            }

            if ((ID == 'M') && (Version == VersionCode.V51) && 
                !string.IsNullOrEmpty(cipherValue) && 
                cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") &&
                Regex.IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION), @"^\d+$") &&
                cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("3") &&
                Base64.IsBase64String(cipherValue.Substring(Constants.SIZE_ID + Constants.SIZE_VERSION)))
            {
                // The second character of the text is mapped to a version code. V50 gives
                // NO_SERVER, V51 and V52 give OK_SERVER, and any other code sets no flag, which
                // skips the trial decryption and leaves the result at 0.
                switch (cipherValue.ToCharArray()[1].MapToVersionCode())
                {
                    case VersionCode.V50:
                        lCryptStatus = lCryptStatus | CryptStatus.NO_SERVER;
                        break;
                    case VersionCode.V51:
                        lCryptStatus = lCryptStatus | CryptStatus.OK_SERVER;
                        break;
                    case VersionCode.V52:
                        lCryptStatus = lCryptStatus | CryptStatus.OK_SERVER;
                        break;
                }

                if ((CryptStatus.NO_SERVER == (lCryptStatus & CryptStatus.NO_SERVER)) ||
                    (CryptStatus.OK_SERVER == (lCryptStatus & CryptStatus.OK_SERVER)))
                {
                    // Trial decryption. Any exception, including the assertion exceptions thrown
                    // for integrity problems in the V52 branches, is caught below, so the result
                    // then keeps only the server flag from the switch.
                    try
                    {
                        var lDecryptEntity = new DecryptEntity(cipherValue);

                        var lCipherValue = lDecryptEntity.GetCipherByte();

                        var lCryptoTransform = SymmetricCryptographyAlgorithm.CreateDecryptor();

                        lDecryptEntity.SetBytesFromDecrypt(lCryptoTransform.TransformFinalBlock(lCipherValue, 0, lCipherValue.Length));

                        switch (lDecryptEntity.DataType)
                        {
                            case TypeCode.Empty:
                                // An Empty type code returns at once, dropping the server flag:
                                // OK_NATIVE when empty values are accepted, NULL otherwise.
                                return acceptEmpty ? CryptStatus.OK_NATIVE : CryptStatus.NULL;
                            case TypeCode.String:
                                // For strings, an empty or all-whitespace payload adds OK_NATIVE
                                // when accepted and NULL when not; a non-empty string and other
                                // type codes add nothing here.
                                var lStringValue = ConstantsCrypto.CryptoEncoding.GetString(lDecryptEntity.Payload);

                                if (string.IsNullOrEmpty(lStringValue))
                                {
                                    lCryptStatus = lCryptStatus | (acceptEmpty ?
                                        CryptStatus.OK_NATIVE : CryptStatus.NULL);
                                }
                                else if (string.IsNullOrEmpty(lStringValue.Trim()))
                                {
                                    lCryptStatus = lCryptStatus | (acceptEmpty ?
                                        CryptStatus.OK_NATIVE : CryptStatus.NULL);
                                }

                                break;
                        }

                        // OK_NATIVE_TYPE is added whenever NULL is not set. Example: a V52 text
                        // holding "abc" gives OK_SERVER plus OK_NATIVE_TYPE; holding "  " with
                        // acceptEmpty false gives OK_SERVER plus NULL.
                        if (CryptStatus.NULL != (lCryptStatus & CryptStatus.NULL))
                        {
                            lCryptStatus = lCryptStatus | CryptStatus.OK_NATIVE_TYPE;
                        }

                        lDecryptEntity.Clear();

                        lDecryptEntity = null;
                    }
                    catch (CryptographicException e)
                    {
                        if (LogCryptoErrorFromGetCryptStatus)
                        {
                            Logger.Warn("Exception 'CryptographicException' in GetCryptStatus!", e);
                        }
                    }
                    catch (FormatException e)
                    {
                        if (LogCryptoErrorFromGetCryptStatus)
                        {
                            Logger.Warn("Exception 'FormatException' in GetCryptStatus!", e);
                        }
                    }
                    catch (Exception e)
                    {
                        if (LogCryptoErrorFromGetCryptStatus)
                        {
                            Logger.Warn("Exception 'Exception' in GetCryptStatus!", e);
                        }
                    }
                }
            }
            else if ((ID == 'M') && (Version == VersionCode.V52) && 
                     !string.IsNullOrEmpty(cipherValue) &&
                     cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") &&
                     Regex.IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION), @"^\d+$") &&
                     cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("4") &&
                     Base64.IsBase64String(cipherValue.Substring(Constants.SIZE_ID + Constants.SIZE_VERSION)))
            {
                switch (cipherValue.ToCharArray()[1].MapToVersionCode())
                {
                    case VersionCode.V50:
                        lCryptStatus = lCryptStatus | CryptStatus.NO_SERVER;
                        break;
                    case VersionCode.V51:
                        lCryptStatus = lCryptStatus | CryptStatus.OK_SERVER;
                        break;
                    case VersionCode.V52:
                        lCryptStatus = lCryptStatus | CryptStatus.OK_SERVER;
                        break;
                }

                if ((CryptStatus.NO_SERVER == (lCryptStatus & CryptStatus.NO_SERVER)) ||
                    (CryptStatus.OK_SERVER == (lCryptStatus & CryptStatus.OK_SERVER)))
                {
                    try
                    {
                        var lDecryptEntity = new DecryptEntity(cipherValue);

                        //CipherValue
                        var lCipherValue = lDecryptEntity.GetCipherByte();

                        var lPosition = 0;

                        // As in BaseDecryptToByte, this block length serves only as the minimum
                        // ciphertext size after the marker, hash and IV.
                        var lChecksumLength = SymmetricCryptographyAlgorithm.BlockSize / 8;

                        // "None" carries no IV; the four named methodologies each carry one block
                        // of IV in the text; any other name leaves the length at zero.
                        int lCarriedIvLength = 0;
                        if (IVMethodology.Equals("None"))
                        {
                            lCarriedIvLength = 0;
                        }
                        else if (IVMethodology.Equals("Default") || IVMethodology.Equals("RandomPerEncryption"))
                        {
                            lCarriedIvLength = SymmetricCryptographyAlgorithm.BlockSize / 8;
                        }
                        else if (IVMethodology.Equals("RandomPerSession"))
                        {
                            lCarriedIvLength = SymmetricCryptographyAlgorithm.BlockSize / 8;
                        }
                        else if (IVMethodology.Equals("Fixed"))
                        {
                            lCarriedIvLength = SymmetricCryptographyAlgorithm.BlockSize / 8;
                        }
                    
                        var lIntegrityCheck = false;
                        byte[] lChecksum = null;
                        if (IntegrityCheckingEnabled)
                        {
                            lChecksum = new byte[32];

                            // Same presence test as in decryption: odd length, a marker first byte
                            // and at least one block left after 1 + 32 + IV bytes. An odd length
                            // that fails it throws, and that exception ends in the catch blocks
                            // below.
                            if ((lCipherValue.Length % 2 == 1) &&
                                CheckSpecialByte(lCipherValue[lPosition]) &&
                                (lCipherValue.Length - 32 - 1 - lCarriedIvLength) >= lChecksumLength)
                            {
                                ++lPosition;

                                Buffer.BlockCopy(lCipherValue, lPosition, lChecksum, 0, 32);

                                lIntegrityCheck = true;

                                lPosition = lPosition + 32;
                            }
                            else
                            {
                                if (lCipherValue.Length % 2 == 1)
                                {
                                    throw new DalneNorAssertException("Data integrity compromised.")
                                    {
                                        Data = {{"CipherText", cipherValue}}
                                    };
                                }

                                if (IntegrityCheckingRequired)
                                {
                                    throw new DalneNorAssertException(
                                        "Data integrity checking required but not possible.")
                                    {
                                        Data = {{"CipherText", cipherValue}}
                                    };
                                }
                            }
                        }

                        // For "None" the IV is set to null, so Combine hashes the ciphertext alone
                        // and the shared IV is left untouched at the lock below.
                        byte[] lCarriedIv = new byte[lCarriedIvLength];
                        if (IVMethodology.Equals("None"))
                        {
                            lCarriedIv = null;
                        }
                        else if (IVMethodology.Equals("Default") || IVMethodology.Equals("RandomPerEncryption"))
                        {
                            lCarriedIv = new byte[lCarriedIvLength];
                            Buffer.BlockCopy(lCipherValue, lPosition, lCarriedIv, 0, lCarriedIv.Length);
                            lPosition = lPosition + lCarriedIvLength;
                        }
                        else if (IVMethodology.Equals("RandomPerSession"))
                        {
                            lCarriedIv = new byte[lCarriedIvLength];
                            Buffer.BlockCopy(lCipherValue, lPosition, lCarriedIv, 0, lCarriedIv.Length);
                            lPosition = lPosition + lCarriedIvLength;
                        }
                        else if (IVMethodology.Equals("Fixed"))
                        {
                            lCarriedIv = new byte[lCarriedIvLength];
                            Buffer.BlockCopy(lCipherValue, lPosition, lCarriedIv, 0, lCarriedIv.Length);
                            lPosition = lPosition + lCarriedIvLength;
                        }

                        var lCipherValueWithoutChecksumAndIV = lCipherValue.Length - lPosition;
                        byte[] lCipherValueWithoutChecksumAndIV2 = new byte[lCipherValueWithoutChecksumAndIV];
                        Buffer.BlockCopy(lCipherValue, lPosition, lCipherValueWithoutChecksumAndIV2, 0, lCipherValueWithoutChecksumAndIV);

                        // A mismatch is logged as fatal even here; with IntegrityCheckingEnforced
                        // it also throws, and the catch below turns that into a status with only
                        // the server flag.
                        if (lIntegrityCheck)
                        {
                            using (var sha256 = SHA256.Create())
                            {
                                byte[] lHashResult =
                                    sha256.ComputeHash(Combine(lCarriedIv, lCipherValueWithoutChecksumAndIV2));

                                if (!lHashResult.SequenceEqual(lChecksum))
                                {
                                    Logger.Fatal("Checksum validation failed. Data integrity compromised! Details:" +
                                                 Environment.NewLine + "CryptType: M" +
                                                 Environment.NewLine + "CryptVersion: V4" +
                                                 Environment.NewLine + $"CipherText Length: {cipherValue.Length}" +
                                                 Environment.NewLine + "CipherText: " + cipherValue +
                                                 Environment.NewLine + $"CipherData Length: {lCipherValueWithoutChecksumAndIV2.Length}" +
                                                 Environment.NewLine + $"IV Length: {lCarriedIv?.Length}" +
                                                 Environment.NewLine + $"Checksum Length: {lChecksum.Length}");

                                    if (IntegrityCheckingEnforced)
                                    {
                                        throw new DalneNorAssertException("Checksum validation failed. Data integrity compromised.")
                                        {
                                            Data = {{"CipherText", cipherValue}}
                                        };
                                    }
                                }
                            }
                        }

                        // The shared algorithm's IV is set and the decryptor created under the
                        // same lock the encrypt and decrypt paths use.
                        object lLock = THREAD_LOCK;
                        bool lLockTaken = false;

                        try
                        {
                            Monitor.Enter(lLock, ref lLockTaken);

                            if (lCarriedIv != null)
                            {
                                SymmetricCryptographyAlgorithm.IV = lCarriedIv;
                            }

                            var lCryptoTransform = SymmetricCryptographyAlgorithm.CreateDecryptor();

                            lDecryptEntity.SetBytesFromDecrypt(lCryptoTransform.TransformFinalBlock(
                                lCipherValueWithoutChecksumAndIV2, 0,
                                lCipherValueWithoutChecksumAndIV2.Length));
                        }
                        finally
                        {
                            if (lLockTaken)
                            {
                                Monitor.Exit(lLock);
                            }
                        }

                        switch (lDecryptEntity.DataType)
                        {
                            case TypeCode.Empty:
                                return acceptEmpty ? CryptStatus.OK_NATIVE : CryptStatus.NULL;
                            case TypeCode.String:
                                var lStringValue = ConstantsCrypto.CryptoEncoding.GetString(lDecryptEntity.Payload);

                                if (string.IsNullOrEmpty(lStringValue))
                                {
                                    lCryptStatus = lCryptStatus | (acceptEmpty ?
                                        CryptStatus.OK_NATIVE : CryptStatus.NULL);
                                }
                                else if (string.IsNullOrEmpty(lStringValue.Trim()))
                                {
                                    lCryptStatus = lCryptStatus | (acceptEmpty ?
                                        CryptStatus.OK_NATIVE : CryptStatus.NULL);
                                }

                                break;
                        }

                        if (CryptStatus.NULL != (lCryptStatus & CryptStatus.NULL))
                        {
                            lCryptStatus = lCryptStatus | CryptStatus.OK_NATIVE_TYPE;
                        }

                        lDecryptEntity.Clear();

                        lDecryptEntity = null;
                    }
                    catch (CryptographicException e)
                    {
                        if (LogCryptoErrorFromGetCryptStatus)
                        {
                            Logger.Warn("Exception 'CryptographicException' in GetCryptStatus!", e);
                        }
                    }
                    catch (FormatException e)
                    {
                        if (LogCryptoErrorFromGetCryptStatus)
                        {
                            Logger.Warn("Exception 'FormatException' in GetCryptStatus!", e);
                        }
                    }
                    catch (Exception e)
                    {
                        if (LogCryptoErrorFromGetCryptStatus)
                        {
                            Logger.Warn("Exception 'Exception' in GetCryptStatus!", e);
                        }
                    }
                }
            }
            else if ((CryptoService.CustomCryptoEnabled) && (ID == 'C') && 
                (Version == VersionCode.V52) && 
                !string.IsNullOrEmpty(cipherValue) &&
                cipherValue.Substring(0, Constants.SIZE_ID).Equals("C") &&
                Regex.IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION), @"^\d+$") &&
                Base64.IsBase64String(cipherValue.Substring(Constants.SIZE_ID + Constants.SIZE_VERSION)))
            {
                switch (cipherValue.ToCharArray()[1].MapToVersionCode())
                {
                    case VersionCode.V50:
                        lCryptStatus = lCryptStatus | CryptStatus.NO_SERVER;
                        break;
                    case VersionCode.V51:
                        lCryptStatus = lCryptStatus | CryptStatus.OK_SERVER;
                        break;
                    case VersionCode.V52:
                        lCryptStatus = lCryptStatus | CryptStatus.OK_SERVER;
                        break;
                }

                if ((CryptStatus.NO_SERVER == (lCryptStatus & CryptStatus.NO_SERVER)) ||
                    (CryptStatus.OK_SERVER == (lCryptStatus & CryptStatus.OK_SERVER)))
                {
                    try
                    {
                        var lDecryptEntity = new DecryptEntity(cipherValue);

                        //CipherValue
                        var lCipherValue = lDecryptEntity.GetCipherByte();

                        var lPosition = 0;

                        // Same layout parsing as the master V52 branch above; only the label in
                        // the fatal log message differs.
                        var lChecksumLength = SymmetricCryptographyAlgorithm.BlockSize / 8;

                        int lCarriedIvLength = 0;
                        if (IVMethodology.Equals("None"))
                        {
                            lCarriedIvLength = 0;
                        }
                        else if (IVMethodology.Equals("Default") || IVMethodology.Equals("RandomPerEncryption"))
                        {
                            lCarriedIvLength = SymmetricCryptographyAlgorithm.BlockSize / 8;
                        }
                        else if (IVMethodology.Equals("RandomPerSession"))
                        {
                            lCarriedIvLength = SymmetricCryptographyAlgorithm.BlockSize / 8;
                        }
                        else if (IVMethodology.Equals("Fixed"))
                        {
                            lCarriedIvLength = SymmetricCryptographyAlgorithm.BlockSize / 8;
                        }

                        var lIntegrityCheck = false;
                        byte[] lChecksum = null;
                        if (IntegrityCheckingEnabled)
                        {
                            lChecksum = new byte[32];

                            // Checksum presence needs odd length, a marker first byte and at least
                            // one block left after 1 + 32 + IV bytes; an odd length that fails
                            // this throws into the catch below.
                            if ((lCipherValue.Length % 2 == 1) &&
                                CheckSpecialByte(lCipherValue[lPosition]) &&
                                (lCipherValue.Length - 32 - 1 - lCarriedIvLength) >= lChecksumLength)
                            {
                                ++lPosition;

                                Buffer.BlockCopy(lCipherValue, lPosition, lChecksum, 0, 32);

                                lIntegrityCheck = true;

                                lPosition = lPosition + 32;
                            }
                            else
                            {
                                if (lCipherValue.Length % 2 == 1)
                                {
                                    throw new DalneNorAssertException("Data integrity compromised.")
                                    {
                                        Data = { { "CipherText", cipherValue } }
                                    };
                                }

                                if (IntegrityCheckingRequired)
                                {
                                    throw new DalneNorAssertException(
                                        "Data integrity checking required but not possible.")
                                    {
                                        Data = { { "CipherText", cipherValue } }
                                    };
                                }
                            }
                        }

                        // With "None" the IV stays null so the hash covers the ciphertext alone
                        // and the shared IV is not replaced.
                        byte[] lCarriedIv = new byte[lCarriedIvLength];
                        if (IVMethodology.Equals("None"))
                        {
                            lCarriedIv = null;
                        }
                        else if (IVMethodology.Equals("Default") || 
                            IVMethodology.Equals("RandomPerEncryption"))
                        {
                            lCarriedIv = new byte[lCarriedIvLength];
                            Buffer.BlockCopy(lCipherValue, lPosition, lCarriedIv, 0, lCarriedIv.Length);
                            lPosition = lPosition + lCarriedIvLength;
                        }
                        else if (IVMethodology.Equals("RandomPerSession"))
                        {
                            lCarriedIv = new byte[lCarriedIvLength];
                            Buffer.BlockCopy(lCipherValue, lPosition, lCarriedIv, 0, lCarriedIv.Length);
                            lPosition = lPosition + lCarriedIvLength;
                        }
                        else if (IVMethodology.Equals("Fixed"))
                        {
                            lCarriedIv = new byte[lCarriedIvLength];
                            Buffer.BlockCopy(lCipherValue, lPosition, lCarriedIv, 0, lCarriedIv.Length);
                            lPosition = lPosition + lCarriedIvLength;
                        }

                        var lCipherValueWithoutChecksumAndIV = lCipherValue.Length - lPosition;
                        byte[] lCipherValueWithoutChecksumAndIV2 = new byte[lCipherValueWithoutChecksumAndIV];
                        Buffer.BlockCopy(lCipherValue, lPosition, lCipherValueWithoutChecksumAndIV2, 0, lCipherValueWithoutChecksumAndIV);

                        // Checksum comparison as in decryption: log always on mismatch, throw only
                        // when enforced.
                        if (lIntegrityCheck)
                        {
                            using (var sha256 = SHA256.Create())
                            {
                                byte[] lHashResult =
                                    sha256.ComputeHash(Combine(lCarriedIv, lCipherValueWithoutChecksumAndIV2));


                                if (!lHashResult.SequenceEqual(lChecksum))
                                {
                                    Logger.Fatal("Checksum validation failed. Data integrity compromised! Details:" +
                                                 Environment.NewLine + "CryptType: C" +
                                                 Environment.NewLine + "CryptVersion: V4" +
                                                 Environment.NewLine + $"CipherText Length: {cipherValue.Length}" +
                                                 Environment.NewLine + "CipherText: " + cipherValue +
                                                 Environment.NewLine + $"CipherData Length: {lCipherValueWithoutChecksumAndIV2.Length}" +
                                                 Environment.NewLine + $"IV Length: {(lCarriedIv == null ? default(int?) : lCarriedIv.Length)}" +
                                                 Environment.NewLine + $"Checksum Length: {lChecksum.Length}");

                                    if (IntegrityCheckingEnforced)
                                    {
                                        throw new DalneNorAssertException("Checksum validation failed. Data integrity compromised.")
                                        {
                                            Data = { { "CipherText", cipherValue } }
                                        };
                                    }
                                }
                            }
                        }

                        object lLock = THREAD_LOCK;
                        bool lLockTaken = false;

                        try
                        {
                            Monitor.Enter(lLock, ref lLockTaken);

                            if (lCarriedIv != null)
                            {
                                SymmetricCryptographyAlgorithm.IV = lCarriedIv;
                            }

                            var lCryptoTransform = SymmetricCryptographyAlgorithm.CreateDecryptor();

                            lDecryptEntity.SetBytesFromDecrypt(lCryptoTransform.TransformFinalBlock(
                                lCipherValueWithoutChecksumAndIV2, 0,
                                lCipherValueWithoutChecksumAndIV2.Length));
                        }
                        finally
                        {
                            if (lLockTaken)
                            {
                                Monitor.Exit(lLock);
                            }
                        }

                        // Same type-code rules as the other branches: Empty returns immediately;
                        // empty or whitespace strings add OK_NATIVE or NULL depending on
                        // acceptEmpty.
                        switch (lDecryptEntity.DataType)
                        {
                            case TypeCode.Empty:
                                return acceptEmpty ? CryptStatus.OK_NATIVE : CryptStatus.NULL;
                            case TypeCode.String:
                                var lStringValue = ConstantsCrypto.CryptoEncoding.GetString(lDecryptEntity.Payload);

                                if (string.IsNullOrEmpty(lStringValue))
                                {
                                    lCryptStatus = lCryptStatus | (acceptEmpty ?
                                        CryptStatus.OK_NATIVE : CryptStatus.NULL);
                                }
                                else if (string.IsNullOrEmpty(lStringValue.Trim()))
                                {
                                    lCryptStatus = lCryptStatus | (acceptEmpty ?
                                        CryptStatus.OK_NATIVE : CryptStatus.NULL);
                                }

                                break;
                        }

                        if (CryptStatus.NULL != (lCryptStatus & CryptStatus.NULL))
                        {
                            lCryptStatus = lCryptStatus | CryptStatus.OK_NATIVE_TYPE;
                        }

                        lDecryptEntity.Clear();

                        lDecryptEntity = null;
                    }
                    catch (CryptographicException e)
                    {
                        if (LogCryptoErrorFromGetCryptStatus)
                        {
                            Logger.Warn("Exception 'CryptographicException' in GetCryptStatus!", e);
                        }
                    }
                    catch (FormatException e)
                    {
                        if (LogCryptoErrorFromGetCryptStatus)
                        {
                            Logger.Warn("Exception 'FormatException' in GetCryptStatus!", e);
                        }
                    }
                    catch (Exception e)
                    {
                        if (LogCryptoErrorFromGetCryptStatus)
                        {
                            Logger.Warn("Exception 'Exception' in GetCryptStatus!", e);
                        }
                    }
                }
            }

            // Reaching here without a matching branch gives 0, which has no OK bits set.
            return lCryptStatus;
        }

        /// <summary>
        /// True only when every bit of CryptStatus.OK is present in the status from GetCryptStatus,
        /// so a bare server flag or a NULL result may not be enough depending on how OK is
        /// composed.
        /// </summary>
        public virtual bool IsValid(string cipherValue, bool acceptEmpty = false)
        {
            var lValidOrNot = false;

            var lCryptStatus = GetCryptStatus(cipherValue, acceptEmpty);

            if (CryptStatus.OK == (lCryptStatus & CryptStatus.OK))
            {
                lValidOrNot = true;
            }

            return lValidOrNot;
        }

        [Obsolete("Use IsValid() instead. (This is just a wrap from old days)")]
        public virtual bool IsValidV2(string cipherValue, bool acceptEmpty = false)
        {
            return IsValid(cipherValue, acceptEmpty);
        }

        #endregion

        #region BaseDecrypt

        /// <summary>
        /// Decrypts with BaseDecryptToByte and decodes with the same encoding the string overload
        /// of BaseEncrypt used, so the type-code and integrity rules of that method apply here too.
        /// </summary>
        protected internal string BaseDecrypt(string cipherValue, TypeCode dataType)
        {
            return ConstantsCrypto.CryptoEncoding.GetString(BaseDecryptToByte(cipherValue, dataType));
        }

        #endregion

        #region Helper Functions

        /// <summary>
        /// Removes exactly one trailing "\n" or "\r\n" and nothing else. "abc\r\n" gives "abc",
        /// "abc\n\n" gives "abc\n", "\n" gives "", and "abc\r" is left as it is. Null and empty
        /// input return unchanged.
        /// </summary>
        public static void RemoveUnwantedCharacters(ref string input)
        {
            if (String.IsNullOrEmpty(input))
            {
                return;
            }

            var v = input.Length - 1;

            if (input[v] == '\n') //Line Feed
            {
                // The v > 0 guard keeps a lone "\n" from reading before index 0.
                if ((v > 0) && (input[v - 1] == '\r')) //Carriage Return
                {
                    v--;
                }

                input = input.Substring(0, v);
            }
        }

        /// <summary>
        /// Concatenates the arrays in order, skipping null entries. Example: null and {1,2} give
        /// {1,2}, which is how a missing IV leaves the hash over the ciphertext alone. Only a null
        /// outer array throws.
        /// </summary>
        private static byte[] Combine(params byte[][] arrays)
        {
            if (arrays == null)
            {
                throw new ArgumentNullException("arrays", "Input arrays cannot be null.");
            }

            var lSum = arrays.Sum(a => a != null ? a.Length : 0);
            byte[] result = new byte[lSum];

            int offset = 0;
            foreach (byte[] array in arrays)
            {
                if (array != null)
                {
                    Buffer.BlockCopy(array, 0, result, offset, array.Length);
                    offset += array.Length;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a random byte that is a nonzero multiple of 7, from 7 up to 252, by drawing
        /// single bytes until one fits; it is written as the first byte of integrity-checked
        /// output.
        /// </summary>
        private static byte GenerateSpecialByte()
        {
            byte[] lByteArray = new byte[1];
            using (var lRng = RandomNumberGenerator.Create())
            {
                do
                {
                    lRng.GetBytes(lByteArray);
                } while ((lByteArray[0] < 1) || (lByteArray[0] > 255) || (lByteArray[0] % 7 != 0));
            }
            return lByteArray[0];
        }

        /// <summary>
        /// Accepts the same bytes GenerateSpecialByte can produce, the nonzero multiples of 7; the
        /// decrypt and status paths pair this with the odd-length test before trusting that a
        /// checksum follows.
        /// </summary>
        private static bool CheckSpecialByte(byte byteValue)
        {
            return (byteValue >= 1) && (byteValue <= 255) && (byteValue % 7 == 0);
        }

        #endregion
    }
}
