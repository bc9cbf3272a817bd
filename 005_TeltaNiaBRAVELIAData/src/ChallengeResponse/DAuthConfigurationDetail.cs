/*
 * Holds the settings for one challenge type inside a challenge configuration. XmlSerializer writes
 * them as attributes: type, count, group and answer modifier. The answer modifier lives in an
 * EnumWrapper that the serializer ignores. A string property stands in for it, formatting the
 * value with "G" on write and parsing it by name with Enum.Parse on read. Source is ignored as
 * well, so it is lost on a round trip through XML.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data.ChallengeResponse
{
    [Serializable]
    public class DAuthConfigurationDetail
    {
        /// <summary>
        /// Shared by all instances; only the Group setter writes to it.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof (DAuthConfigurationDetail));

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ChallengeType zChallengeType;


        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int zChallengeCountAuthentication;


        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int zGroup;

            

		public override string ToString()
		{
			// The text form is produced by ToStringSupport from this instance.
			return new ToStringSupport().ToString(this);
		}

       

        [XmlAttribute("ChallengeType")]
        public ChallengeType ChallengeType
        {
            [DebuggerStepThrough]
            get { return zChallengeType; }
            [DebuggerStepThrough]
            set { zChallengeType = value; }
        }


        [XmlAttribute("ChallengeCountAuthentication")]
        public int ChallengeCountAuthentication
        {
            [DebuggerStepThrough]
            get { return zChallengeCountAuthentication; }
            [DebuggerStepThrough]
            set { zChallengeCountAuthentication = value; }
        }


        [XmlAttribute("Group")]
        public int Group
        {
            [DebuggerStepThrough]
            get { return zGroup; }
            [DebuggerStepThrough]
            set
            {
                zGroup = value;
                // Logs the ChallengeType held at this moment, so if Group is assigned before
                // ChallengeType the log shows the earlier type value.
                Logger.VerboseFormat("ChallengeType {0}, Group <- {1}", ChallengeType, value);
            }
        }


        /// <summary>
        /// Reached through AnswerModifier in code and through AnswerModifierXmlSerializer in XML,
        /// so both properties read and write this same field.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private EnumWrapper<AnswerModifier> zAnswerModifier;

        [XmlIgnore]
        public EnumWrapper<AnswerModifier> AnswerModifier
        {
            [DebuggerStepThrough]
            get { return zAnswerModifier; }
            [DebuggerStepThrough]
            set { zAnswerModifier = value; }
        }


        [XmlAttribute("AnswerModifier")]
        public String AnswerModifierXmlSerializer
        {
            [DebuggerStepThrough]
            get { return zAnswerModifier.ToString("G"); }
            [DebuggerStepThrough]
            set { zAnswerModifier = (AnswerModifier)Enum.Parse(typeof(AnswerModifier), value); }
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private String zSource;

        /// <summary>
        /// Marked XmlIgnore, so Source is neither written to nor restored from the XML attributes.
        /// </summary>
        [XmlIgnore]
        public String Source
        {
            [DebuggerStepThrough]
            get { return zSource; }
            [DebuggerStepThrough]
            set { zSource = value; }
        }
    }
}
