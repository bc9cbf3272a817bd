namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    using System;
    using System.Collections.Generic;
    using Common.Util;

    /// <summary>
    /// Represents what should be registered
    /// </summary>
    [Serializable]
    public class ChallengesToRegister
    {
        private TeltaNia.BRAVELIA.Data.ChallengeResponse.ChallengeType zChallengeType;

        /// <summary>
        /// Describes the activity of challenge-response during the registration process requested.
        /// </summary>
        public TeltaNia.BRAVELIA.Data.ChallengeResponse.ChallengeType ChallengeType { get { return zChallengeType; } set { zChallengeType = value; } }

        /// <summary>
        /// The minimum and maximum are not checked against each other or against the list sizes
        /// here.
        /// </summary>
        private int zMinNumberToRegister;
        /// <summary>
        /// The minimum number of challenges needed to register
        /// </summary>
        public int MinNumberToRegister { get { return zMinNumberToRegister; } set { zMinNumberToRegister = value; } }

        private int zMaxNumberToRegister;
        /// <summary>
        /// The maximum number of challenges allowed to register.
        /// </summary>
        public int MaxNumberToRegister { get { return zMaxNumberToRegister; } set { zMaxNumberToRegister = value; } }

        private List<string> zQuestionList;
        /// <summary>
        /// If true, a list of questions will be provided in XML format for use
        /// </summary>
        public List<string> QuestionList { get { return zQuestionList ?? (zQuestionList = new List<string>(0)); } set { zQuestionList = value; } }

        private List<string> zSupportedLanguageList;
        /// <summary>
        /// A list of supported languages (language string ids and full version text name)
        /// </summary>
        public List<string> SupportedLanguageList { get { return zSupportedLanguageList ?? (zSupportedLanguageList = new List<string>(0)); } set { zSupportedLanguageList = value; } }

        private bool zAllowDisplayOfDataOnReEnrollment;

#pragma warning disable CA1822 // Mark members as static BUT XmlSerialization
        /// <summary>
        /// Allow Display the Challenges and Responses on Re-enrollment to the Help Desk Rep
        /// LowSecurity can display, but it is still suggested that the code hide the answers and only display the questions.
        /// </summary>
        public bool AllowDisplayOfDataOnReEnrollment { get { return zAllowDisplayOfDataOnReEnrollment; } set { zAllowDisplayOfDataOnReEnrollment = value; } }

        private bool zAllowDisplayOfClearTextAnswers;
        /// <summary>
        /// Allow Display the Challenges and Responses on Re-enrollment to the Help Desk Rep in Clear Text
        /// LowSecurity can display, but it is still suggested that the code hide the answers and only display the questions.
        /// </summary>
        public bool AllowDisplayOfClearTextAnswers { get { return zAllowDisplayOfClearTextAnswers; } set { zAllowDisplayOfClearTextAnswers = value; } }
#pragma warning restore CA1822 // Mark members as static
        /// <summary>
        /// Build the string representation of this instance from its properties.
        /// </summary>
        /// <returns>String for this instance</returns>
        public override string ToString()
        {
            // The text is built from this instance's public properties by ToStringSupport.
            ToStringSupport tostring = new ToStringSupport();

            return tostring.ToString(this);
        }
    }
}
