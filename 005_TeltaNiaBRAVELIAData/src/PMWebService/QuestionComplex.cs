/*
 * Holds a challenge question as stored text plus a QuestionModifier telling whether it is clear
 * text, encrypted, or a key. The plaintext constructor encrypts in every case. GetPlainText
 * decrypts the encrypted and key forms. QuestionComplexComparer uses both to compare questions
 * stored in different forms. Text and modifier travel through XML together as SerialValueXml.
 */
using System;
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
    public class QuestionComplex
    {
        private string zQuestion;

        private QuestionModifier zQuestionModifier;

        private int zQuestionIndex;

        /// <summary>
        /// Same "modifier;text" format as AnswerComplex. For example, Encrypted with text "xyz"
        /// writes "Encrypted;xyz". On read, anything after a second ';' is dropped.
        /// </summary>
        public string SerialValueXml
        {
            [DebuggerStepThrough]
            get
            {
                DalneNorAssertException.Assert(zQuestion != null, "Missing Question");
                return string.Format("{0:G};{1}", zQuestionModifier, zQuestion); ;
            }
            [DebuggerStepThrough]
            set
            {
                string[] values = value.Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
                zQuestionModifier = (QuestionModifier)Enum.Parse(typeof(QuestionModifier), values[0]);
                zQuestion = values.Length > 1 ? values[1] : string.Empty;
            }
        }

        /// <summary>
        /// Zero. QuestionComplexComparer also compares modifiers, cast to int, against this value.
        /// </summary>
        public const int QuestionIndexUndefined = 0;

        /// <summary>
        /// Stores already encoded text as given; no encryption or decryption happens here.
        /// </summary>
        public QuestionComplex(string _CipherText, QuestionModifier _QuestionModifier, int _QuestionIndex)
        {
            Question = _CipherText;
            QuestionModifier = _QuestionModifier;
            QuestionIndex = _QuestionIndex;
        }

        /// <summary>
        /// Encrypts in every case, so a Cleartext request still yields an Encrypted question. Key
        /// is the only modifier kept, and any unlisted modifier becomes Encrypted.
        /// </summary>
        public QuestionComplex(ICryptoEngine _CryptoEngine, string _PlainText, QuestionModifier _QuestionModifier, int _QuestionIndex)
        {
            switch (_QuestionModifier)
            {
                case QuestionModifier.Cleartext:
                    Question = _CryptoEngine.Encrypt(_PlainText, VersionCode.CurrentVersion);
                    QuestionModifier = QuestionModifier.Encrypted;
                    break;
                case QuestionModifier.Encrypted:
                    Question = _CryptoEngine.Encrypt(_PlainText, VersionCode.CurrentVersion);
                    QuestionModifier = QuestionModifier.Encrypted;
                    break;
                case QuestionModifier.Key:
                    Question = _CryptoEngine.Encrypt(_PlainText, VersionCode.CurrentVersion);
                    QuestionModifier = QuestionModifier.Key;
                    break;
                default:
                    Question = _CryptoEngine.Encrypt(_PlainText, VersionCode.CurrentVersion);
                    QuestionModifier = QuestionModifier.Encrypted;
                    break;
            }
            QuestionIndex = _QuestionIndex;
        }

        public QuestionComplex()
        {

        }

        /// <summary>
        /// Cleartext returns the stored text and Encrypted and Key are decrypted. Any other
        /// modifier yields an empty string.
        /// </summary>
        public string GetPlainText(ICryptoEngine _CryptoEngine)
        {
            string plainTxt = string.Empty;
            switch (QuestionModifier)
            {
                case QuestionModifier.Cleartext:
                    plainTxt = Question;
                    break;
                case QuestionModifier.Encrypted:
                    _CryptoEngine.Decrypt(Question, out plainTxt);
                    break;
                case QuestionModifier.Key:
                    _CryptoEngine.Decrypt(Question, out plainTxt);
                    break;
            }
            return plainTxt;
        }

        public override string ToString()
        {
            return new ToStringSupport().ToString(this);
        }

        /// <summary>
        /// The setter is public, unlike the modifier's, so the text can be replaced without
        /// changing the modifier that says how to read it.
        /// </summary>
        [XmlIgnore]
        [TeltaNia.Common.Util.RenderingAttribute(TeltaNia.Common.Util.RenderingInstruction.Encrypted)]
        public string Question
        {
            [DebuggerStepThrough]
            get
            {
                return zQuestion;
            }
            [DebuggerStepThrough]
            set 
            { 
                zQuestion = value; 

            }
        }

        [XmlIgnore]
        public QuestionModifier QuestionModifier
        {
            [DebuggerStepThrough]
            get
            {
                return zQuestionModifier;
            }
            [DebuggerStepThrough]
            protected set 
            { 
                zQuestionModifier = value; 

            }
        }

        public int QuestionIndex
        {
            [DebuggerStepThrough]
            get
            {
                return zQuestionIndex;
            }
            [DebuggerStepThrough]
            set
            {
                zQuestionIndex = value;
            }
        }
    }
}
