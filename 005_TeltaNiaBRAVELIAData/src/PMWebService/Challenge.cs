/*
 * Serializable record of one challenge: its id and type, a status, the question and answer
 * objects, sort keys, presentation position and a retry counter. The status enum is excluded from
 * XML and travels as text through ChallengeStatusText. DChallengeResponseComparer orders
 * challenges by the MajorSort and MinorSort strings.
 */
using System.Diagnostics;
using System.Xml.Serialization;

using TeltaNia.Common.Util;
using TeltaNia.BRAVELIA.Data.ChallengeResponse;

namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    [System.SerializableAttribute()]
    public class Challenge
    {
        private int zChallengeId;

        private ChallengeResponse.ChallengeType zChallengeType;

        private ChallengeStatus zChallengeStatus;

        /// <summary>
        /// Question and answer have no default here; they stay null until assigned, and each
        /// carries its own modifier describing how its text is stored.
        /// </summary>
        private AnswerComplex zAnswer;

        private QuestionComplex zQuestion;

        private string zResponseHash;

        /// <summary>
        /// Primary and secondary ordering keys. They are compared ordinally, so "10" sorts before
        /// "9" and uppercase letters sort before lowercase ones.
        /// </summary>
        private string zMajorSort;

        private string zMinorSort;

        /// <summary>
        /// Position fields are plain values; nothing in this type validates or orders them.
        /// </summary>
        private int zPresentationGroup;

        private int zPresentationIndex;

        private int zRemainingRetry;

        /// <summary>
        /// Text form of ChallengeStatus used for serialization. An unknown or unparsable value sets
        /// the status to the enum's zero value instead of throwing.
        /// </summary>
        public string ChallengeStatusText
        {
            [DebuggerStepThrough]
            get
            {
                return ChallengeStatus.ToString();
            }
            [DebuggerStepThrough]
            set
            {
                ChallengeStatus parsedChallengeStatus;
                ChallengeStatus = EnumHelper<ChallengeStatus>.TryParse(value, out parsedChallengeStatus) ? parsedChallengeStatus : 0;
            }
        }

        public override string ToString()
        {
            return new ToStringSupport().ToString(this);
        }

        public int ChallengeId
        {
            [DebuggerStepThrough]
            get
            {
                return zChallengeId;
            }
            [DebuggerStepThrough]
            set
            {
                zChallengeId = value;
            }
        }

        public ChallengeResponse.ChallengeType ChallengeType
        {
            [DebuggerStepThrough]
            get { return zChallengeType; }
            [DebuggerStepThrough]
            set { zChallengeType = value; }
        }

        /// <summary>
        /// Excluded from XML; ChallengeStatusText carries the value instead, so both must stay in
        /// step when renaming enum members.
        /// </summary>
        [XmlIgnore]
        public ChallengeStatus ChallengeStatus
        {
            [DebuggerStepThrough]
            get { return zChallengeStatus; }
            [DebuggerStepThrough]
            set { zChallengeStatus = value; }
        }

        public AnswerComplex Answer
        {
            [DebuggerStepThrough]
            get
            {
                return zAnswer;
            }
            [DebuggerStepThrough]
            set
            {
                zAnswer = value;
            }
        }

        public QuestionComplex Question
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

        public string ResponseHash
        {
            [DebuggerStepThrough]
            get
            {
                return zResponseHash;
            }
            [DebuggerStepThrough]
            set
            {
                zResponseHash = value;
            }
        }

        public string MajorSort
        {
            [DebuggerStepThrough]
            get
            {
                return zMajorSort;
            }
            [DebuggerStepThrough]
            set
            {
                zMajorSort = value;
            }
        }

        public string MinorSort
        {
            [DebuggerStepThrough]
            get
            {
                return zMinorSort;
            }
            [DebuggerStepThrough]
            set
            {
                zMinorSort = value;
            }
        }

        public int PresentationGroup
        {
            [DebuggerStepThrough]
            get
            {
                return zPresentationGroup;
            }
            [DebuggerStepThrough]
            set
            {
                zPresentationGroup = value;
            }
        }

        public int PresentationIndex
        {
            [DebuggerStepThrough]
            get
            {
                return zPresentationIndex;
            }
            [DebuggerStepThrough]
            set
            {
                zPresentationIndex = value;
            }
        }

        /// <summary>
        /// Plain counter with no lower bound enforced here; any decrementing happens in callers.
        /// </summary>
        public int RemainingRetry
        {
            [DebuggerStepThrough]
            get
            {
                return zRemainingRetry;
            }
            [DebuggerStepThrough]
            set
            {
                zRemainingRetry = value;
            }
        }
    }
}
