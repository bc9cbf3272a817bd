/*
 * Decides whether an input answer matches an enrolled one, both given as AnswerComplex. First,
 * each side is decrypted with the shared crypto engine when its modifier has Encrypted. Then the
 * enrolled modifier picks the scheme. One scheme rehashes the input using parameters read from the
 * enrolled hash. Another hashes the plain enrolled answer to compare with a hashed input. The last
 * is a direct string comparison whose case rule depends on GlobalIgnoreCase and on the input's
 * IgnoreCase flag. The engine and the case flag are fixed at construction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using TeltaNia.Common.Util;
using TeltaNia.Crypto.Contract.Interface;
using TeltaNia.BRAVELIA.Data.ChallengeResponse;

namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    /// <summary>Compare answers based upon a pair of bit flags. </summary>
    public class AnswerComplexComparer : IEqualityComparer<AnswerComplex>
    {
        /// <summary>
        /// Used only to decrypt answers whose modifier has Encrypted.
        /// </summary>
        private ICryptoEngine zCryptoEngine;

        /// <summary>
        /// Changes matching in three ways. With it set, an unflagged input compares
        /// case-insensitively against a plain enrolled answer. A Hashed-only input then never
        /// matches. For enrolled hashes without the header, it also chooses between the two hash
        /// calls.
        /// </summary>
        private bool zGlobalIgnoreCase;

        public bool Equals(AnswerComplex _InputAnswer, AnswerComplex _EnrolledAnswer)
        {
            bool flgMatch;

            string inputAnswer, enrollAnswer;

            EnumWrapper<AnswerModifier> wamInputModifier = _InputAnswer.AnswerModifier;
            EnumWrapper<AnswerModifier> wamEnrolledModifier = _EnrolledAnswer.AnswerModifier;

            // Decrypting up front means every branch below works on plain or hashed text.
            if (wamInputModifier.HasFlag(AnswerModifier.Encrypted))
            {
                CryptoEngine.Decrypt(_InputAnswer.Answer, out inputAnswer);
            }
            else
            {
                inputAnswer = _InputAnswer.Answer;
            }

            if (wamEnrolledModifier.HasFlag(AnswerModifier.Encrypted))
            {
                CryptoEngine.Decrypt(_EnrolledAnswer.Answer, out enrollAnswer);
            }
            else
            {
                enrollAnswer = _EnrolledAnswer.Answer;
            }

            // An Undefined modifier on either side never matches, even when both strings are
            // empty.
            if (wamEnrolledModifier.Equals(AnswerModifier.Undefined) ||
                wamInputModifier.Equals(AnswerModifier.Undefined))
            {
                flgMatch = false;
            }
            else if (wamEnrolledModifier.HasFlag(AnswerModifier.Hashed | AnswerModifier.IgnoreCase))
            {
                // A self-describing hash. Character 1 is a hex algorithm key and the rest is
                // Base64 of a parameter header. For example, key '4' selects SHA256, while 'A'
                // parses as 10 and falls to the PBKDF2 default.
                if (enrollAnswer.StartsWith("H") && HashingUtilV2.IsValid(enrollAnswer))
                {
                    string algorithm;
                    int algKey = int.Parse(enrollAnswer.Substring(1,1), System.Globalization.NumberStyles.HexNumber);
                    switch (algKey)
                    {
                        case 1:
                            algorithm = "PBKDF2";
                            break;
                        case 2:
                            algorithm = "SHA512";
                            break;
                        case 3:
                            algorithm = "SHA384";
                            break;
                        case 4:
                            algorithm = "SHA256";
                            break;
                        default:
                            algorithm = "PBKDF2";
                            break;

                    }
                    // Header layout: 3 hex digits of hash length, 3 of salt length, 5 of iteration
                    // count, then the salt, then a Base64 hash. For example, "040" "010" "02710"
                    // gives 64, 16 and 10000. The salt is characters 11 to 26, and the hash text
                    // starts at 27; its decoded byte length becomes hashLenOut.
                    string decodedHash = Base64.DecodeBase64(enrollAnswer.Substring(2));
                    int hashLenIn = int.Parse(decodedHash.Substring(0,3), System.Globalization.NumberStyles.HexNumber);
                    int saltLenIn = int.Parse(decodedHash.Substring(3,3), System.Globalization.NumberStyles.HexNumber);
                    int itrLenIn = int.Parse(decodedHash.Substring(6,5), System.Globalization.NumberStyles.HexNumber);
                    string saltIn = decodedHash.Substring(11, saltLenIn);
                    int hashLenOut = Convert.FromBase64String(decodedHash.Substring(11+saltLenIn)).Length;
                    if(GlobalIgnoreCase && wamInputModifier.HasFlag(AnswerModifier.IgnoreCase))
                    {
                        // The input is rehashed with the same algorithm, salt and counts, and the
                        // whole encoded string is compared, so any header difference also fails
                        // the match.
                        flgMatch = HashingUtilV2.ComputeHash(inputAnswer.ToLowerInvariant(), algorithm, saltIn, itrLenIn, hashLenOut, hashLenIn).Equals(enrollAnswer);
                    }
                    else
                    {
                        flgMatch = HashingUtilV2.ComputeHash(inputAnswer.ToLowerInvariant(), algorithm, saltIn, itrLenIn, hashLenOut, hashLenIn).Equals(enrollAnswer);
                    }

                }
                else if (GlobalIgnoreCase && wamInputModifier.HasFlag(AnswerModifier.IgnoreCase))
                {
                    flgMatch = HashingUtilV2.ComputeHash(inputAnswer.ToLowerInvariant()).Equals(enrollAnswer);
                }
                else
                {
                    flgMatch = HashingUtilV2.ComputeHash(inputAnswer.ToLowerInvariant(), "MD5", null, 10000, 64, 80).Equals(enrollAnswer);
                }
            }
            else if (wamEnrolledModifier.HasFlag(AnswerModifier.Hashed))
            {
                if (enrollAnswer.StartsWith("H") && HashingUtilV2.IsValid(enrollAnswer))
                {
                    string algorithm;
                    int algKey = int.Parse(enrollAnswer.Substring(1, 1), System.Globalization.NumberStyles.HexNumber);
                    switch (algKey)
                    {
                        case 1:
                            algorithm = "PBKDF2";
                            break;
                        case 2:
                            algorithm = "SHA512";
                            break;
                        case 3:
                            algorithm = "SHA384";
                            break;
                        case 4:
                            algorithm = "SHA256";
                            break;
                        default:
                            algorithm = "PBKDF2";
                            break;

                    }
                    string decodedHash = Base64.DecodeBase64(enrollAnswer.Substring(2));
                    int hashLenIn = int.Parse(decodedHash.Substring(0, 3), System.Globalization.NumberStyles.HexNumber);
                    int saltLenIn = int.Parse(decodedHash.Substring(3, 3), System.Globalization.NumberStyles.HexNumber);
                    int itrLenIn = int.Parse(decodedHash.Substring(6, 5), System.Globalization.NumberStyles.HexNumber);
                    string saltIn = decodedHash.Substring(11, saltLenIn);
                    int hashLenOut = Convert.FromBase64String(decodedHash.Substring(11 + saltLenIn)).Length;
                    flgMatch = HashingUtilV2.ComputeHash(inputAnswer, algorithm, saltIn, itrLenIn, hashLenOut, hashLenIn).Equals(enrollAnswer);
                }
                else
                {
                    flgMatch = HashingUtilV2.ComputeHash(inputAnswer, "MD5", null, 10000, 64, 80).Equals(enrollAnswer);
                }
            }
            else if (GlobalIgnoreCase)
            {
                if (wamInputModifier.HasFlag(AnswerModifier.Hashed | AnswerModifier.IgnoreCase))
                {
                    flgMatch = HashingUtilV2.ComputeHash(enrollAnswer.ToLowerInvariant()).Equals(inputAnswer);
                }
                else if (wamInputModifier.HasFlag(AnswerModifier.IgnoreCase))
                {
                    flgMatch = enrollAnswer.Equals(inputAnswer, StringComparison.InvariantCultureIgnoreCase);

                }
                else if (wamInputModifier.HasFlag(AnswerModifier.Hashed))
                {
                    // With the global flag on, an input hashed case-sensitively is never accepted.
                    flgMatch = false;
                }
                else
                {
                    flgMatch = enrollAnswer.Equals(inputAnswer, StringComparison.InvariantCultureIgnoreCase);
                }
            }
            else
            {
                if (wamInputModifier.HasFlag(AnswerModifier.Hashed | AnswerModifier.IgnoreCase))
                {
                    flgMatch = HashingUtilV2.ComputeHash(enrollAnswer.ToLowerInvariant()).Equals(inputAnswer);
                }
                else if (wamInputModifier.HasFlag(AnswerModifier.IgnoreCase))
                {
                    flgMatch = inputAnswer.Equals(enrollAnswer, StringComparison.InvariantCultureIgnoreCase);
                }
                else if (wamInputModifier.HasFlag(AnswerModifier.Hashed))
                {
                    flgMatch = HashingUtilV2.ComputeHash(enrollAnswer).Equals(inputAnswer);
                }
                else
                {
                    flgMatch = inputAnswer.Equals(enrollAnswer);
                }
            }
            return flgMatch;
        }

        public int GetHashCode(AnswerComplex obj)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public AnswerComplexComparer(ICryptoEngine _CryptoEngine, bool _GlobalIgnoreCase)
        {
            CryptoEngine = _CryptoEngine;
            GlobalIgnoreCase = _GlobalIgnoreCase;
        }

        public ICryptoEngine CryptoEngine
        {
            [DebuggerStepThrough]
            get
            {
                return zCryptoEngine;
            }
            [DebuggerStepThrough]
            protected set
            {
                zCryptoEngine = value;
            }
        }

        public bool GlobalIgnoreCase 
        {
            [DebuggerStepThrough]
            get { return zGlobalIgnoreCase; }
            [DebuggerStepThrough]
            protected set { zGlobalIgnoreCase = value; }
        }
    }
}
