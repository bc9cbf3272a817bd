/*
 * Groups a description with a list of DCrudConfigurationDetail entries for XML serialization and
 * lets callers pick the entry for a given ChallengeType. The list property creates an empty list
 * the first time it is read, so GetDetail and XmlSerializer never get a null list from it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using TeltaNia.Common.Util;


namespace TeltaNia.BRAVELIA.Data.ChallengeResponse
{
    /// <summary>
    ///   Data object for an Entry from the 'ConfigurationOperations'
    /// </summary>
    [Serializable]
    public class DCrudConfigurationHeader
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zDescription;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<DCrudConfigurationDetail> zConfigurationDetailList;

        #region Public Functions

        /// <summary>
        /// Searches the list in order and returns the first entry whose ChallengeType matches, so
        /// with duplicates later entries are never returned. Returns null when nothing matches or
        /// the list is empty.
        /// </summary>
        public DCrudConfigurationDetail GetDetail(ChallengeType _ChallengeType)
        {
            DCrudConfigurationDetail toReturn = null;

            foreach (DCrudConfigurationDetail tDesignatedChallenge in ConfigurationDetailList)
            {
                if (tDesignatedChallenge.ChallengeType == _ChallengeType)
                {
                    toReturn = tDesignatedChallenge;
                    break;
                }
            }

            return toReturn;
        }

        public override string
            ToString()
        {
            var toStringSupport = new ToStringSupport();
            return toStringSupport.ToString(this);
        }

        #endregion

        #region Public Properties

        [XmlAttribute("Description")]
        public string Description
        {
            [DebuggerStepThrough] get { return zDescription; }
            [DebuggerStepThrough] set { zDescription = value; }
        }

        /// <summary>
        /// Entries are written inside a TypeList element, each as a ChallengeType element holding
        /// the detail's attributes.
        /// </summary>
        [XmlArray("TypeList", IsNullable = false)]
        [XmlArrayItem("ChallengeType", typeof(DCrudConfigurationDetail))]
        public List<DCrudConfigurationDetail> ConfigurationDetailList
        {
            // A null assigned through the setter is replaced by a new empty list on the next read.
            [DebuggerStepThrough] get { return zConfigurationDetailList ?? (zConfigurationDetailList = new List<DCrudConfigurationDetail>()); }
            [DebuggerStepThrough] set { zConfigurationDetailList = value; }
        }

        #endregion
    }
}
