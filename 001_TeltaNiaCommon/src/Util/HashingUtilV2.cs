using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;
using Microsoft.VisualBasic;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Config;

namespace TeltaNia.Common.Util
{

    /// <summary>
    /// The HashingUtil class supports the ComputeHash method. Even though ComputeHash helps protect sensitive data, the DalneNor software may not support this security feature in some places.
    /// </summary>
    public class HashingUtilV2
    {
        /// <summary>
        /// [This is the Constructor for the HashingUtil Class.] Sets the private variable that will manage how Hashing will occur, based on an external Application Configuration setting
        /// </summary>
        public HashingUtilV2()
        {
            //Constructor
            using (ConfigString objHashAlgorithmNameString = new ConfigString("CryptoSpecification_HashAlgorithm", "PBKDF2", ConfigBase.ConfigSource.RegistryPasswordManager, null))
            {

                // The setting is compared case-insensitively and stored in canonical upper case;
                // any unrecognised value falls through to PBKDF2. A SHA setting takes the same
                // 10000 iterations as PBKDF2; only the PBKDF2 branches set length and salt size.
                this.HashIterations = 10000;
                if (objHashAlgorithmNameString.Value().Equals("SHA512", StringComparison.InvariantCultureIgnoreCase))
                {
                    this.HashAlgorithmName = "SHA512";
                }
                else if (objHashAlgorithmNameString.Value().Equals("SHA384", StringComparison.InvariantCultureIgnoreCase))
                {
                    this.HashAlgorithmName = "SHA384";
                }
                else if (objHashAlgorithmNameString.Value().Equals("SHA256", StringComparison.InvariantCultureIgnoreCase))
                {
                    this.HashAlgorithmName = "SHA256";
                }
                else if (objHashAlgorithmNameString.Value().Equals("SHA1", StringComparison.InvariantCultureIgnoreCase))
                {
                    this.HashAlgorithmName = "SHA1";
                }
                else if (objHashAlgorithmNameString.Value().Equals("PBKDF2", StringComparison.InvariantCultureIgnoreCase))
                {
                    this.HashAlgorithmName = "PBKDF2";
                    // PBKDF2 defaults: 10000 rounds, a 64-byte derived key and an 80-byte random
                    // salt; the static overloads use the same defaults so hashes stay comparable.
                    this.HashIterations = 10000;
                    this.HashLength = 64;
                    this.SaltSize = 80;
                }
                else
                {
                    this.HashAlgorithmName = "PBKDF2";
                    this.HashIterations = 10000;
                    this.HashLength = 64;
                    this.SaltSize = 80;
                }

            }

        }

        /// <summary>
        /// The name of the algorithm used to compute the hash (MD5, SHA512, SHA384, SHA256, SHA1 or PBKDF2).
        /// </summary>
        public string HashAlgorithmName { get; set; }

        /// <summary>
        /// For PBKDF2 this is the round count passed to Rfc2898DeriveBytes; for the SHA family the
        /// loop in ComputeHash runs HashIterations - 2 extra rounds, so any value of 2 or less
        /// means a single hash.
        /// </summary>
        public int HashIterations { get; set; }

        /// <summary>
        /// Number of bytes taken from the PBKDF2 derivation; 64 bytes become an 88-character Base64
        /// string in the stored hash.
        /// </summary>
        public int HashLength { get; set; }

        /// <summary>
        /// Salt length in bytes. GenerateSalt rejects anything below 1.
        /// </summary>
        public int SaltSize { get; set; }

        /// <summary>
        /// [This is a getter and setter property] This is the plaintext that you want to make it into a hash.
        /// </summary>
        public string PlainText { get; set; }

        /// <summary>
        /// [This is a getter property] This is the hash variable that gets set when you use the Compute Hash function. To get the hash of PlainText, call the ComputeHash function, then access this Hash variable
        /// </summary>
        public string HashedText { get; private set; }

        /// <summary>
        /// The Base64 encoded salt used for PBKDF2 hashing.
        /// </summary>
        public string Salt { get; set; }

        /// <summary>
        /// [This is a Java-style Static Method] The purpose of this static function is for a quick return of the ComputeHash value, and not have to do anything like create an instance before calling this method. It receives a string value that it will hash with the configured algorithm.
        /// </summary>
        /// <param name="_sPlainText">[STRING] This is the plaintext that you want to make it into a hash.</param>
        /// <returns>[STRING] This is the hashed variable that was previously the plaintext that was passed into this function.</returns>
        public static string ComputeHash(string _sPlainText)
        {
            // Reads the algorithm from configuration in the constructor, so the result changes
            // when the registry setting changes.
            HashingUtilV2 oHashUtil = new HashingUtilV2
            {
                PlainText = _sPlainText
            };
            oHashUtil.ComputeHash();
            return oHashUtil.HashedText;
        }

        public static List<string> ComputeHash(List<string> _lPlainText)
        {
            List<string> ret = new List<string>(_lPlainText.Count);
            foreach (string _sPlainText in _lPlainText)
            {
                HashingUtilV2 oHashUtil = new HashingUtilV2();
                oHashUtil.PlainText = _sPlainText;
                oHashUtil.ComputeHash();
                ret.Add(oHashUtil.HashedText);
            }
            return ret;
        }

        /// <summary>
        /// Overrides the configured algorithm. The name is matched case-insensitively here, as in
        /// ComputeHash(), so "pbkdf2" uses the salt handling below.
        /// </summary>
        public static string ComputeHash(string _sPlainText, string _sHashAlgorithmName = "PBKDF2", string _sSalt = null, int _iHashIterations = 10000, int _iHashLength = 64, int _iSaltSize = 80)
        {
            HashingUtilV2 oHashUtil = new HashingUtilV2();
            oHashUtil.PlainText = _sPlainText;
            oHashUtil.HashAlgorithmName = _sHashAlgorithmName;
            oHashUtil.HashIterations = _iHashIterations;
            oHashUtil.HashLength = _iHashLength;
            if (_sHashAlgorithmName.Equals("PBKDF2", StringComparison.InvariantCultureIgnoreCase))
            {
                // A null or empty salt gets a fresh random 80-byte salt, so two calls with the
                // same text give different hashes.
                if (string.IsNullOrEmpty(_sSalt))
                {
                    oHashUtil.SaltSize = 80;
                    oHashUtil.GenerateSalt();
                }
                else if (!Base64.IsBase64String(_sSalt))
                {
                    // A salt that is not Base64 is treated as raw text: its character count
                    // becomes the size and it is Base64-encoded before use.
                    oHashUtil.SaltSize = _sSalt.Length;
                    oHashUtil.Salt = Base64.EncodeBase64(_sSalt);
                }
                else
                {
                    // A Base64 salt is kept as given and its size is its decoded byte count, so an
                    // existing stored salt reproduces the same hash.
                    oHashUtil.SaltSize = (Convert.FromBase64String(_sSalt)).Length;
                    oHashUtil.Salt = _sSalt;
                }
            }
            oHashUtil.ComputeHash();
            return oHashUtil.HashedText;
        }

        /// <summary>
        /// Every item shares the same salt argument. With no salt each item gets its own random
        /// salt; with one, all items are salted alike.
        /// </summary>
        public static List<string> ComputeHash(List<string> _lPlainText, string _sHashAlgorithmName = "PBKDF2", string _sSalt = null, int _iHashIterations = 10000, int _iHashLength = 64, int _iSaltSize = 80)
        {
            List<string> ret = new List<string>(_lPlainText.Count);
            foreach (string _sPlainText in _lPlainText)
            {
                HashingUtilV2 oHashUtil = new HashingUtilV2();
                oHashUtil.PlainText = _sPlainText;
                oHashUtil.HashAlgorithmName = _sHashAlgorithmName;
                oHashUtil.HashIterations = _iHashIterations;
                oHashUtil.HashLength = _iHashLength;
                // Unlike the single-value overload, this branch runs for every algorithm name, not
                // only PBKDF2; SHA and MD5 ignore the salt.
                if (string.IsNullOrEmpty(_sSalt))
                {
                    oHashUtil.SaltSize = 80;
                    oHashUtil.GenerateSalt();
                }
                else if (!Base64.IsBase64String(_sSalt))
                {
                    oHashUtil.SaltSize = _sSalt.Length;
                    oHashUtil.Salt = Base64.EncodeBase64(_sSalt);
                }
                else
                {
                    oHashUtil.SaltSize = (Convert.FromBase64String(_sSalt)).Length;
                    oHashUtil.Salt = _sSalt;
                }
                oHashUtil.ComputeHash();
                ret.Add(oHashUtil.HashedText);
            }
            return ret;
        }

        public static bool IsValid(string _hash)
        {
            DalneNorAssertException.Assert(!string.IsNullOrEmpty(_hash), "Missing hash value");
            bool isHash = false;
            // Checks only the "H" marker and one hex version digit; the Base64 payload starts at
            // index 2.
            Regex reHash = new Regex(@"^H[0-9a-fA-F]{1}");
            if (reHash.IsMatch(_hash) && Base64.IsBase64String(_hash.Substring(2)))
            {
                _ = int.Parse(_hash.Substring(1, 1), NumberStyles.HexNumber);
                string sDecoded = Base64.DecodeBase64(_hash.Substring(2));
                Regex reDecode = new Regex(@"^[0-9a-fA-F]{11}");
                if (reDecode.IsMatch(sDecoded))
                {
                    // Payload layout: 3 hex digits of salt size, 3 of salt length, 5 of
                    // iterations, then the salt, then the hash. The parses throw on bad hex, and
                    // Substring throws if the payload is shorter than the declared salt length,
                    // rather than returning false.
                    _ = int.Parse(sDecoded.Substring(0, 3), NumberStyles.HexNumber);
                    int lsalt = int.Parse(sDecoded.Substring(3, 3), NumberStyles.HexNumber);
                    _ = int.Parse(sDecoded.Substring(6, 5), NumberStyles.HexNumber);
                    _ = sDecoded.Substring(11, lsalt);
                    _ = sDecoded.Substring(11 + lsalt);
                    isHash = true;
                }
            }
            return isHash;
        }


        public static bool IsValid(string _hash, int size)
        {
            DalneNorAssertException.Assert(!string.IsNullOrEmpty(_hash), "Missing hash value");
            bool isHash = false;
            // Matches "H" followed by exactly size hex digits. A size of 0 accepts only "H".
            Regex reHash = new Regex("^H[0-9a-fA-F]{" + size + "}$");
            if (reHash.IsMatch(_hash))
            {
                isHash = true;
            }
            return isHash;
        }

        /// <summary>
        /// [This is the main code of the ComputeHash class.] Hashes the PlainText variable with the algorithm named in HashAlgorithmName:
        /// MD5 (plain hex), SHA512, SHA384, SHA256 or SHA1 (iterated), or PBKDF2 (with Salt).
        /// The result is stored in the HashedText variable and returned.
        /// </summary>
        /// <returns></returns>
        public string ComputeHash()
        {
            // Empty or null plaintext throws rather than hashing an empty string.
            if (string.IsNullOrEmpty(this.PlainText))
            {
                throw new InvalidOperationException("PlainText cannot be empty");
            }
            else
            {
                int iHashVersion;
                UTF8Encoding objUTF8 = new UTF8Encoding();
                if (this.HashAlgorithmName.Equals("MD5", StringComparison.InvariantCultureIgnoreCase))
                {
                    // MD5 output is bare upper-case hex with no "H" prefix, so IsValid never
                    // accepts it.
                    MD5CryptoServiceProvider objMD5Hasher = new MD5CryptoServiceProvider();
                    byte[] arrByteMD5 = objMD5Hasher.ComputeHash(objUTF8.GetBytes(PlainText));
                    StringBuilder objMD5Builder = new StringBuilder(objMD5Hasher.HashSize / 4);
                    for (int i = 0; i <= arrByteMD5.Length - 1; i++)
                    {
                        // Conversion.Hex drops leading zeros, so single digits are padded to keep
                        // two characters per byte.
                        string sHex = Conversion.Hex(arrByteMD5[i]);
                        if (sHex.Length == 1)
                        {
                            objMD5Builder.Append("0").Append(sHex);
                        }
                        else
                        {
                            objMD5Builder.Append(sHex);
                        }
                    }
                    HashedText = objMD5Builder.ToString();

                    return HashedText;
                }
                else
                {
                    StringBuilder objBuilder;
                    byte[] arrByte;
                    if (this.HashAlgorithmName.StartsWith("SHA", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (this.HashAlgorithmName.Equals("SHA512", StringComparison.InvariantCultureIgnoreCase))
                        {
                            iHashVersion = 2;
                            SHA512CryptoServiceProvider objSHA512CryptoService = new SHA512CryptoServiceProvider();
                            arrByte = objSHA512CryptoService.ComputeHash(objUTF8.GetBytes(this.PlainText));

                            // Starts at 2, so the total number of hash rounds is HashIterations -
                            // 1 when HashIterations is 2 or more; e.g. 10000 gives 9999 rounds.
                            for (int i = 2; i < this.HashIterations; i++)
                            {
                                arrByte = objSHA512CryptoService.ComputeHash(arrByte);
                            }

                            objBuilder = new StringBuilder(objSHA512CryptoService.HashSize / 4);
                        }
                        else if (this.HashAlgorithmName.Equals("SHA384", StringComparison.InvariantCultureIgnoreCase))
                        {
                            iHashVersion = 3;
                            SHA384CryptoServiceProvider objSHA384CryptoService = new SHA384CryptoServiceProvider();
                            arrByte = objSHA384CryptoService.ComputeHash(objUTF8.GetBytes(this.PlainText));

                            for (int i = 2; i < this.HashIterations; i++)
                            {
                                arrByte = objSHA384CryptoService.ComputeHash(arrByte);
                            }

                            objBuilder = new StringBuilder(objSHA384CryptoService.HashSize / 4);
                        }
                        else if (this.HashAlgorithmName.Equals("SHA256", StringComparison.InvariantCultureIgnoreCase))
                        {
                            iHashVersion = 4;
                            SHA256CryptoServiceProvider objSHA256CryptoService = new SHA256CryptoServiceProvider();
                            arrByte = objSHA256CryptoService.ComputeHash(objUTF8.GetBytes(this.PlainText));

                            for (int i = 2; i < this.HashIterations; i++)
                            {
                                arrByte = objSHA256CryptoService.ComputeHash(arrByte);
                            }

                            objBuilder = new StringBuilder(objSHA256CryptoService.HashSize / 4);
                        }
                        else if (this.HashAlgorithmName.Equals("SHA1", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Version digit per algorithm: 1 PBKDF2, 2 SHA512, 3 SHA384, 4 SHA256,
                            // 6 SHA1. An unknown SHA name is hashed as SHA512 with version 2.
                            iHashVersion = 6;
                            SHA1CryptoServiceProvider objSHA1CryptoService = new SHA1CryptoServiceProvider();
                            arrByte = objSHA1CryptoService.ComputeHash(objUTF8.GetBytes(this.PlainText));

                            for (int i = 2; i < this.HashIterations; i++)
                            {
                                arrByte = objSHA1CryptoService.ComputeHash(arrByte);
                            }

                            objBuilder = new StringBuilder(objSHA1CryptoService.HashSize / 4);
                        }
                        else
                        {
                            iHashVersion = 2;
                            SHA512CryptoServiceProvider objSHA512CryptoService = new SHA512CryptoServiceProvider();
                            arrByte = objSHA512CryptoService.ComputeHash(objUTF8.GetBytes(this.PlainText));

                            for (int i = 2; i < this.HashIterations; i++)
                            {
                                arrByte = objSHA512CryptoService.ComputeHash(arrByte);
                            }

                            objBuilder = new StringBuilder(objSHA512CryptoService.HashSize / 4);
                        }
                        for (int i = 0; i <= arrByte.Length - 1; i++)
                        {
                            string sHex = Conversion.Hex(arrByte[i]);
                            if (sHex.Length == 1)
                            {
                                objBuilder.Append("0").Append(sHex);
                            }
                            else
                            {
                                objBuilder.Append(sHex);
                            }
                        }
                        // SHA hashes use the same header as PBKDF2 with zero salt fields and an
                        // empty salt, e.g. "00000002710" followed by the hex digest, so IsValid
                        // parses both forms; a check rehashes with the iterations of the header
                        // (0 in hashes stored before SHA was iterated, which hash once).
                        HashedText = "H" + (iHashVersion.ToString()) + Convert.ToBase64String(objUTF8.GetBytes(string.Format("{0:X3}{1:X3}{2:X5}{3}{4}", 0, 0, HashIterations, "", objBuilder)));
                        return HashedText;
                    }
                    else
                    {
                        iHashVersion = 1;
                        // Same salt rules as the static overload: generate when empty, encode when
                        // raw text.
                        if (string.IsNullOrEmpty(Salt))
                        {
                            SaltSize = 80;
                            GenerateSalt();
                        }
                        else if (!Base64.IsBase64String(Salt))
                        {
                            SaltSize = Salt.Length;
                            Salt = Base64.EncodeBase64(Salt);
                        }
                        // The Base64 form is decoded to bytes, so PBKDF2 uses the salt bytes
                        // rather than its text.
                        byte[] saltBytes = Convert.FromBase64String(Salt);
                        var hashed = new Rfc2898DeriveBytes(PlainText, saltBytes, HashIterations);
                        string hashCode = Convert.ToBase64String(hashed.GetBytes(HashLength));

                        // Example: an 80-byte salt is 108 Base64 characters and 10000 rounds,
                        // giving the header "050" "06C" "02710" followed by the salt and the
                        // 88-character key.
                        HashedText = "H" + (iHashVersion.ToString()) + Base64.EncodeBase64(string.Format("{0:X3}{1:X3}{2:X5}{3}{4}", SaltSize, Salt.Length, HashIterations, Salt, hashCode));
                        return HashedText;
                    }
                }

            }
        }


        /// <summary>
        /// Generates the randomized Salt, returns it and stores it in the Salt variable
        /// </summary>
        /// <returns></returns>
        private string GenerateSalt()
        {
            // Zero or negative sizes would produce an empty salt, so they are refused.
            if (SaltSize < 1)
            {
                throw new InvalidOperationException(string.Format("Cannot generate a salt of size {0}, use a value greater than 1, recommended: 16",
                                                    SaltSize));
            }
            byte[] ransalt = new byte[SaltSize];
            var rngCrypto = new RNGCryptoServiceProvider();
            rngCrypto.GetBytes(ransalt);
            Salt = Convert.ToBase64String(ransalt);
            return Salt;
        }

        /// <summary>
        /// Sets iterations and size for later use, then fills Salt with random bytes.
        /// </summary>
        public string GenerateSalt(int _iHashIterations, int _iSaltSize)
        {
            HashIterations = _iHashIterations;
            SaltSize = _iSaltSize;
            return GenerateSalt();
        }


        /// <summary>
        /// Compare securely two hashes    
        /// This method uses the same time to compare text.
        /// This method is to prevent timing or other similar attacks based on  
        /// plaintext comparison.  An attacker could use the amount of time to 
        /// calculate how many bytes of hashed text he got correct. 
        /// passwordHash1 = valid hash text.
        /// passwordHash2 = match hash text.
        /// </summary>
        /// <param name="passwordHash1"></param>
        /// <param name="passwordHash2"></param>
        /// <returns>
        ///  bool. true = passwordHash1 and passwordHash2 are the same.
        ///  false = passwordHash1 and passwordHash2 are NOT the same.
        /// </returns>
        public bool Compare(string passwordHash1, string passwordHash2)
        {
            if (passwordHash1 == null || passwordHash2 == null)
            {
                return false;
            }
            else
            {
                // Every character of the shorter string is visited and the length difference is
                // folded into the result, so the loop does not stop at the first mismatch.
                int i = Math.Min(passwordHash1.Length, passwordHash2.Length);
                int result = passwordHash1.Length ^ passwordHash2.Length;
                for (int j = 0; j < i; j++)
                {
                    result |= passwordHash1[j] ^ passwordHash2[j];
                }
                return result == 0;
            }
        }

    }
}
