namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    using System.Collections.Generic;
    using TeltaNia.BRAVELIA.Data.FromServer;

    /// <summary>
    /// Sent by the client before registration, giving the language to use for the questions.
    /// </summary>
    public class RegisterChallengeResponsePreFc : BaseSerializableData<RegisterChallengeResponsePreFc>, IBaseSerializableData
    {
        private string zLanguageId;

        /// <summary>
        /// Unlike the server-side lists, this may be null when not set.
        /// </summary>
        public string LanguageId { get { return zLanguageId; } set { zLanguageId = value; } }
    }

    /// <summary>
    /// Data from the Server - Enabled
    /// </summary>
    public class RegisterChallengeResponsePreFs : BasicDataOutFS<RegisterChallengeResponsePreFs>, IBasicDataOutFS
    {
        private List<Challenge> zChallengeList;
        /// <summary>
        /// The getter replaces null with an empty list, so callers never see null here.
        /// </summary>
        public List<Challenge> CurrentChallengeList { get { return zChallengeList ?? (zChallengeList = new List<Challenge>(0)); } set { zChallengeList = value; } }

        private List<ChallengesToRegister> zConfiguration;
        public List<ChallengesToRegister> Configuration { get { return zConfiguration ?? (zConfiguration = new List<ChallengesToRegister>(0)); } set { zConfiguration = value; } }
    }

    /// <summary>
    /// Data to the server - Enabled
    /// </summary>
    public class RegisterChallengeResponsePostFc : BaseSerializableData<RegisterChallengeResponsePostFc>, IBaseSerializableData
    {
        /// <summary>
        /// Unlike the server-side class, the getter has no empty fallback, so an unset list reads
        /// as null.
        /// </summary>
        private List<Challenge> zChallengeList;

        /// <summary>
        /// Remove old pairs of information, store new pairs of information
        /// </summary>
        public List<Challenge> CurrentChallengeList { get { return zChallengeList; } set { zChallengeList = value; } }
    }

    /// <summary>
    /// Data from the Server - Enabled
    /// </summary>
    public class RegisterChallengeResponsePostFs : BasicDataOutFS<RegisterChallengeResponsePostFs>, IBasicDataOutFS
    {
    }
}
