/*
 * Holds one challenge answer as a stored string plus an AnswerModifier that says how that string
 * was produced. The plaintext constructor hashes, lower-cases or encrypts its input according to
 * the modifier. GetPlainText reverses encryption only and masks hashes. AnswerComplexComparer
 * reads Answer and AnswerModifier to match an input answer against an enrolled one. Both
 * properties are excluded from XML, so they are written and read together through SerialValueXml.
 */
using System.Diagnostics;
using System.Xml.Serialization;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;
using TeltaNia.BRAVELIA.Data.ChallengeResponse;
using TeltaNia.Crypto.Contract.Interface;
using TeltaNia.Crypto.Contract.Constants;

namespace TeltaNia.BRAVELIA.Data.PMWebService
{

    [System.SerializableAttribute()]
    public class AnswerComplex
    {
        /// <summary>
        /// Stored form of the answer: a hash, ciphertext, the text passed to the first constructor,
        /// or an empty string, depending on zAnswerModifier.
        /// </summary>
        private string zAnswer;

        private AnswerModifier zAnswerModifier;

        /// <summary>
        /// Only records the flag the constructor received; the hashing choice itself is made from
        /// the constructor argument.
        /// </summary>
        private bool zIsUpdatedByUser;

        /// <summary>
        /// Packs modifier and answer as "modifier;answer". For example, Hashed with answer "abc"
        /// gives "Hashed;abc". An empty answer gives "Hashed;", which reads back as an empty answer
        /// because empty entries are dropped on split.
        /// </summary>
        public string SerialValueXml
        {
            [DebuggerStepThrough]
            get
            {
                // The getter asserts that an answer was set, so an object made with the
                // parameterless constructor cannot be written out before it is filled.
                DalneNorAssertException.Assert(zAnswer != null, "AnswerComplex - Missing Answer");
                return string.Format("{0:G};{1}", zAnswerModifier, zAnswer); ;
            }
            [DebuggerStepThrough]
            set
            {
                // Only the first two segments are used, so on read an answer containing ';' keeps
                // just the text before that character. Enum.Parse accepts the G-format name or
                // number that the getter wrote.
                string[] values = value.Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
                zAnswerModifier = (AnswerModifier)System.Enum.Parse(typeof(AnswerModifier), values[0]);
                zAnswer = values.Length > 1 ? values[1] : string.Empty;
            }
        }


        //true indicates that the hashing will occur
        public const bool AnswerOriginatesFromUser = true;
        /// <summary>
        /// Values for the _IsUpdatedByUser argument. True makes the plaintext constructor hash the
        /// text; false stores the text as an already computed hash.
        /// </summary>
        public const bool AnswerOriginatesFromRepository = false;

        /// <summary>
        /// Takes an answer already in stored form and keeps both it and the modifier exactly as
        /// given.
        /// </summary>
        public AnswerComplex(string _EncodedAnswer, AnswerModifier _AnswerModifier, bool _IsUpdatedByUser)

        {
            Answer = _EncodedAnswer;
            AnswerModifier = _AnswerModifier;
            IsUpdatedByUser = _IsUpdatedByUser;
        }

        /// <summary>
        /// The combined Hashed|IgnoreCase test comes before the Hashed-only test, so
        /// case-insensitive answers get lower-cased. Both hashed branches keep the caller's
        /// modifier unchanged. The encrypted-only branches reset it to exactly Encrypted|IgnoreCase
        /// or Encrypted. Any other modifier leaves an empty answer marked Undefined.
        /// </summary>
        public AnswerComplex(ICryptoEngine _CryptoEngine, string _PlainText, AnswerModifier _AnswerModifier, bool _IsUpdatedByUser)
        {
            EnumWrapper<AnswerModifier> wamMod = _AnswerModifier;
            if (wamMod.Equals(AnswerModifier.Undefined))
            {
                Answer = string.Empty;
                AnswerModifier = AnswerModifier.Undefined;
            }
            else if (wamMod.HasFlag(AnswerModifier.Hashed | AnswerModifier.IgnoreCase))
            {
                string tmpAnswr = "";
                // User text is lower-cased and then hashed, so a later check must lower-case its
                // input the same way. Repository text is taken to be the hash already.
                if (_IsUpdatedByUser)
                {
                    tmpAnswr = HashingUtilV2.ComputeHash(_PlainText.ToLowerInvariant());
                    AnswerModifier = _AnswerModifier;
                }
                else
                {
                    tmpAnswr = _PlainText;
                    AnswerModifier = _AnswerModifier;
                }
                // When Encrypted is also set, the hash is wrapped in ciphertext; the comparer
                // decrypts it before checking the hash.
                if(wamMod.HasFlag(AnswerModifier.Encrypted))
                {
                    Answer = _CryptoEngine.Encrypt(tmpAnswr, VersionCode.CurrentVersion);
                }
                else
                {
                    Answer = tmpAnswr;
                }

            }
            else if (wamMod.HasFlag(AnswerModifier.Hashed))
            {
                string tmpAnswr = "";
                if (_IsUpdatedByUser)
                {
                    tmpAnswr = HashingUtilV2.ComputeHash(_PlainText);
                    AnswerModifier = _AnswerModifier;
                }
                else
                {
                    tmpAnswr = _PlainText;
                    AnswerModifier = _AnswerModifier;
                }
                if(wamMod.HasFlag(AnswerModifier.Encrypted))
                {
                    Answer = _CryptoEngine.Encrypt(tmpAnswr, VersionCode.CurrentVersion);
                }
                else
                {
                    Answer = tmpAnswr;
                }
            }
            else if (wamMod.HasFlag(AnswerModifier.Encrypted | AnswerModifier.IgnoreCase))
            {
                Answer = _CryptoEngine.Encrypt(_PlainText, VersionCode.CurrentVersion);
                AnswerModifier = AnswerModifier.Encrypted | AnswerModifier.IgnoreCase;
            }
            else if (wamMod.HasFlag(AnswerModifier.Encrypted))
            {
                Answer = _CryptoEngine.Encrypt(_PlainText, VersionCode.CurrentVersion);
                AnswerModifier = AnswerModifier.Encrypted;
            }
            else
            {
                Answer = string.Empty;
                AnswerModifier = AnswerModifier.Undefined;
            }
            IsUpdatedByUser = _IsUpdatedByUser;
        }

        public AnswerComplex()
        {
        }
    

        /// <summary>
        /// Hashed is tested first, so a Hashed|Encrypted answer is masked as eight asterisks rather
        /// than decrypted. An answer with neither flag yields an empty string, not its stored text.
        /// </summary>
        public string GetPlainText(ICryptoEngine _CryptoEngine)
        {
            string plainTxt;
            EnumWrapper<AnswerModifier> wamMod = (EnumWrapper<AnswerModifier>)AnswerModifier;
            if (wamMod.HasFlag(AnswerModifier.Hashed))
            {
                plainTxt = "********";
            }
            else if (wamMod.HasFlag(AnswerModifier.Encrypted))
            {
                _CryptoEngine.Decrypt(Answer, out plainTxt);
            }
            else
            {
                plainTxt = string.Empty;
            }
            return plainTxt;
        }

        public override string ToString()
        {
            return new ToStringSupport().ToString(this);
        }

        [XmlIgnore]
        [TeltaNia.Common.Util.RenderingAttribute(TeltaNia.Common.Util.RenderingInstruction.Encrypted)]
        public string Answer
        {
            [DebuggerStepThrough]
            get
            {
                return zAnswer;
            }
            [DebuggerStepThrough]
            protected set
            {
                zAnswer = value;
            }
        }

        [XmlIgnore]
        public AnswerModifier AnswerModifier
        {
            [DebuggerStepThrough]
            get
            {
                return zAnswerModifier;
            }
            [DebuggerStepThrough]
            protected set
            {
                zAnswerModifier = value;
            }
        }

        public bool IsUpdatedByUser
        {
            [DebuggerStepThrough]
            get
            {
                return zIsUpdatedByUser;
            }
            [DebuggerStepThrough]
            set
            {
                zIsUpdatedByUser = value;
            }
        }
    }
}
