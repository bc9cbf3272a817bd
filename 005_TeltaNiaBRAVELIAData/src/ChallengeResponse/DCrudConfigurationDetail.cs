/*
 * Describes one challenge-response configuration entry for XML serialization: length bounds, a
 * ChallengeType, a count, a storage mode text and three optional switches. The switches are stored
 * as nullable bools whose public properties are XmlIgnore. Plain bool twin properties carry the
 * XML attributes instead, and their getters map null to false, so an unset switch does not survive
 * a write and read round trip. Source is excluded from XML and lives only in memory.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using TeltaNia.Common.Util;


namespace TeltaNia.BRAVELIA.Data.ChallengeResponse
{
    /// <summary>
    ///   Data object for an Entry from the 'ConfigurationOperations'
    /// </summary>
    [Serializable]
    public class DCrudConfigurationDetail
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int zAnswerLengthMax;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int zAnswerLengthMin;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ChallengeType zChallengeType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int zCount;

        /// <summary>
        /// Null means unset; in XML it appears as false through IgnoreCaseXml.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? zIgnoreCase;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zStorageMode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? zAllowDisplayOfDataOnReEnrollment;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? zAllowDisplayOfClearTextAnswers;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zSource;

        /// <summary>
        /// XmlSerializer uses this twin instead of IgnoreCase. Example: IgnoreCase null is written
        /// as IgnoreCase="false", and after reading back IgnoreCase is false, not null.
        /// </summary>
        [XmlAttribute("IgnoreCase")]
        public bool IgnoreCaseXml
        {
            [DebuggerStepThrough] get { return zIgnoreCase.GetValueOrDefault(); }
            // Writes through the nullable property, so a deserialized object always holds a
            // non-null value here.
            [DebuggerStepThrough] set { IgnoreCase = value; }
        }

        [XmlAttribute("AllowDisplayOfDataOnReEnrollment")]
        public bool AllowDisplayOfDataOnReEnrollmentXml
        {
            [DebuggerStepThrough] get { return zAllowDisplayOfDataOnReEnrollment.GetValueOrDefault(); }
            [DebuggerStepThrough] set { AllowDisplayOfDataOnReEnrollment = value; }
        }

        [XmlAttribute("AllowDisplayOfClearTextAnswers")]
        public bool AllowDisplayOfClearTextAnswersXml
        {
            [DebuggerStepThrough] get { return zAllowDisplayOfClearTextAnswers.GetValueOrDefault(); }
            // This setter writes the field directly, while the other two twins go through their
            // nullable properties; both routes store the same value.
            [DebuggerStepThrough] set { zAllowDisplayOfClearTextAnswers = value; }
        }

        public override string
            ToString()
        {
            var toStringSupport = new ToStringSupport();
            return toStringSupport.ToString(this);
        }

        /// <summary>
        /// There is no check here that the maximum is at least AnswerLengthMin; both are stored as
        /// given.
        /// </summary>
        [XmlAttribute("AnswerLengthMax")]
        public int AnswerLengthMax
        {
            [DebuggerStepThrough] get { return zAnswerLengthMax; }
            [DebuggerStepThrough] set { zAnswerLengthMax = value; }
        }

        [XmlAttribute("AnswerLengthMin")]
        public int AnswerLengthMin
        {
            [DebuggerStepThrough] get { return zAnswerLengthMin; }
            [DebuggerStepThrough] set { zAnswerLengthMin = value; }
        }

        [XmlAttribute("ChallengeType")]
        public ChallengeType ChallengeType
        {
            [DebuggerStepThrough] get { return zChallengeType; }
            [DebuggerStepThrough] set { zChallengeType = value; }
        }

        /// <summary>
        /// Serialized under the attribute name ChallengeCountRegistration, so the XML name and the
        /// code name differ.
        /// </summary>
        [XmlAttribute("ChallengeCountRegistration")]
        public int Count
        {
            [DebuggerStepThrough] get { return zCount; }
            [DebuggerStepThrough] set { zCount = value; }
        }

        /// <summary>
        /// Kept out of XML; IgnoreCaseXml stands in for it, and the same pairing applies to the two
        /// Allow properties below.
        /// </summary>
        [XmlIgnore]
        public bool? IgnoreCase
        {
            [DebuggerStepThrough] get { return zIgnoreCase; }
            [DebuggerStepThrough] set { zIgnoreCase = value; }
        }

        [XmlAttribute("StorageMode")]
        public string StorageMode
        {
            [DebuggerStepThrough] get { return zStorageMode; }
            [DebuggerStepThrough] set { zStorageMode = value; }
        }

        [XmlIgnore]
        public bool? AllowDisplayOfDataOnReEnrollment
        {
            [DebuggerStepThrough] get { return zAllowDisplayOfDataOnReEnrollment; }
            [DebuggerStepThrough] set { zAllowDisplayOfDataOnReEnrollment = value; }
        }

        [XmlIgnore]
        public bool? AllowDisplayOfClearTextAnswers
        {
            [DebuggerStepThrough] get { return zAllowDisplayOfClearTextAnswers; }
            [DebuggerStepThrough] set { zAllowDisplayOfClearTextAnswers = value; }
        }

        /// <summary>
        /// Marked XmlIgnore, so Source is neither written nor restored by XmlSerializer and is null
        /// on a freshly deserialized object.
        /// </summary>
        [XmlIgnore]
        public string Source
        {
            [DebuggerStepThrough]
            get { return zSource; }

            [DebuggerStepThrough]
            set { zSource = value; }
        }
    }
}
