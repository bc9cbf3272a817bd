/*
 * Checks whether two QuestionComplex objects hold the same question even when they are stored in
 * different forms. Cleartext and Encrypted questions are compared as plain text, decrypting where
 * needed with the engine given to the constructor. Key questions match only other Key questions
 * whose stored text is identical.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using TeltaNia.Common.Util;
using TeltaNia.Crypto.Contract.Interface;
using TeltaNia.BRAVELIA.Data.ChallengeResponse;

namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    /// <summary>
    /// This class is responsible for comparing 2 QuestionComplex objects (This is because
    /// a QuestionComplex could be encrypted or in clear text)
    /// </summary>
    public class QuestionComplexComparer : IEqualityComparer<QuestionComplex>
    {
        private ICryptoEngine zCryptoEngine;

        /// <summary>
        /// Checks if two QuestionComplex objects are the same
        /// </summary>
        /// <returns>
        /// True when both QuestionComplex objects have the same Question
        /// </returns>
        public bool Equals(QuestionComplex _X, QuestionComplex _Y)
        {
            bool blnResult = false;
            // A modifier whose integer value is 0 on either side gives no match.
            if ((int)_Y.QuestionModifier == QuestionComplex.QuestionIndexUndefined ||
                (int)_X.QuestionModifier == QuestionComplex.QuestionIndexUndefined)
            {
                blnResult = false;
            }
            else if (_Y.QuestionModifier == QuestionModifier.Cleartext)
            {
                // Comparisons are ordinal and case-sensitive; for example, "Pet name?" and "pet
                // name?" differ.
                if (_X.QuestionModifier == QuestionModifier.Cleartext)
                {
                    blnResult = _X.Question.Equals(_Y.Question);
                }
                else if (_X.QuestionModifier == QuestionModifier.Encrypted)
                {
                    blnResult = _X.GetPlainText(CryptoEngine).Equals(_Y.Question);
                }
                else
                {
                    blnResult = false;
                }
            }
            else if (_Y.QuestionModifier == QuestionModifier.Encrypted)
            {
                if (_X.QuestionModifier == QuestionModifier.Cleartext)
                {
                    blnResult = _X.Question.Equals(_Y.GetPlainText(CryptoEngine));
                }
                else if (_X.QuestionModifier == QuestionModifier.Encrypted)
                {
                    blnResult = _X.GetPlainText(CryptoEngine).Equals(_Y.GetPlainText(CryptoEngine));
                }
                else
                {
                    blnResult = false;
                }
            }
            else if (_Y.QuestionModifier == QuestionModifier.Key)
            {
                // Key text is compared as stored, without decrypting either side.
                if (_X.QuestionModifier == QuestionModifier.Key)
                {
                    blnResult = _X.Question.Equals(_Y.Question);
                }
                else
                {
                    blnResult = false;
                }
            }
            // Any other modifier on _Y leaves the initial false.
            return blnResult;
        }

        public int GetHashCode(QuestionComplex obj)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public QuestionComplexComparer(ICryptoEngine _CryptoEngine)
        {
            CryptoEngine = _CryptoEngine;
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
    }
}
