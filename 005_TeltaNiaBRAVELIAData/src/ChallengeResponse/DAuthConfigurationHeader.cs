/*
 * Describes one challenge configuration as an XML-serializable object. Description, count, retry
 * and presentation settings become attributes, and the DAuthConfigurationDetail entries become a
 * TypeList element. XmlType names the element ChallengeConfiguration, so the class name does not
 * appear in the XML. The detail list is created on its first read, so callers can add entries
 * without checking for null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data.ChallengeResponse
{
    [Serializable]
    [XmlType("ChallengeConfiguration")]
    public class DAuthConfigurationHeader
    {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private String zDescription;
		

		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private int zFixedCountSize;
		

		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool zHidePassedChallenges;
		

		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private int zMaxRetryCount;
		

		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private PresentationType zPresentationType;
		

		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool zRandomOrder;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private RetryOption zRetryOption;
		

		/// <summary>
		/// Stays null until ConfigurationDetailList is first read or set.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<DAuthConfigurationDetail> zConfigurationDetailList;
		

		/// <summary>
		/// The text form is produced by ToStringSupport from this instance, in the same way as
		/// DAuthConfigurationDetail.
		/// </summary>
		public override string ToString()
		{
			return new ToStringSupport().ToString(this);
		}


        [XmlAttribute("Description")]
        public String Description
        {
            [DebuggerStepThrough]
            get { return zDescription; }
            [DebuggerStepThrough]
            set { zDescription = value; }
        }


        [XmlAttribute("FixedCountSize")]
        public int FixedCountSize
        {
            [DebuggerStepThrough]
            get { return zFixedCountSize; }
            [DebuggerStepThrough]
            set { zFixedCountSize = value; }
        }


        [XmlAttribute("HidePassedChallenges")]
        public bool HidePassedChallenges
        {
            [DebuggerStepThrough]
            get { return zHidePassedChallenges; }
            [DebuggerStepThrough]
            set { zHidePassedChallenges = value; }
        }


        [XmlAttribute("MaxRetryCount")]
        public int MaxRetryCount
        {
            [DebuggerStepThrough]
            get { return zMaxRetryCount; }
            [DebuggerStepThrough]
            set { zMaxRetryCount = value; }
        }


        [XmlAttribute("PresentationType")]
        public PresentationType PresentationType
        {
            [DebuggerStepThrough]
            get { return zPresentationType; }
            [DebuggerStepThrough]
            set { zPresentationType = value; }
        }


        [XmlAttribute("RandomOrder")]
        public bool RandomOrder
        {
            [DebuggerStepThrough]
            get { return zRandomOrder; }
            [DebuggerStepThrough]
            set { zRandomOrder = value; }
        }


		/// <summary> Type of retry </summary>
		[XmlAttribute("RetryOption")]
        public RetryOption RetryOption
        {
            [DebuggerStepThrough]
            get { return zRetryOption; }
            [DebuggerStepThrough]
            set { zRetryOption = value; }
        }


        /// <summary>
        /// Each entry is written as a ChallengeType element inside TypeList and carries the
        /// detail's own attributes. This element is separate from the ChallengeType attribute on
        /// each entry. Because the getter never returns null, an empty list still yields an empty
        /// TypeList element.
        /// </summary>
        [XmlArray("TypeList", IsNullable = false)]
        [XmlArrayItem("ChallengeType", Type = typeof(DAuthConfigurationDetail))]
        public List<DAuthConfigurationDetail> ConfigurationDetailList
        {
            [DebuggerStepThrough]
            get { return zConfigurationDetailList ?? (zConfigurationDetailList = new List<DAuthConfigurationDetail>()); }
            [DebuggerStepThrough]
            set { zConfigurationDetailList = value; }
        }
	}
}
