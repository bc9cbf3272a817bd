/*
 * Holds challenge strings, response strings and a remaining-tries count, and Validate checks that
 * the two lists pair up one to one.
 */
using System.Collections.Generic;
using System.Diagnostics;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data.FromServer {
    public class DChallengeResponseData {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<string> zChallengeList;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<string> zResponseList;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int zRemainingTries;

        /// <summary>
        /// The text form comes from ToStringSupport working on this instance.
        /// </summary>
        public override string ToString() {
            ToStringSupport _ToStringSupport = new ToStringSupport();
            return _ToStringSupport.ToString(this);
        }

        /// <summary>
        /// Throws DalneNorAssertException unless both lists are non-empty, equal in length and free
        /// of null or empty entries. The getters turn null into an empty list, so a list that was
        /// never set fails the count test. Example: challenges ["a","b"] with responses ["x",""]
        /// fail at index 1.
        /// </summary>
        public void Validate() {
            DalneNorAssertException.Assert(
                ChallengeList != null && ResponseList != null && ChallengeList.Count > 0 && ResponseList.Count > 0 &&
                ChallengeList.Count == ResponseList.Count, "Invalid ChallengeResponse");
            // Equal counts were already asserted, so ChallengeList can use the response index
            // without going out of range.
            for (int _Index = 0; _Index < ResponseList.Count; _Index++) {
                if (string.IsNullOrEmpty(ChallengeList[_Index]) || string.IsNullOrEmpty(ResponseList[_Index])) {
                    throw new DalneNorAssertException(string.Format("Missing Challenge/Response at index {0}",
                        _Index.ToString()));
                }
            }
        }

        /// <summary>
        /// An empty list is created on the first read after construction, or after the list was set
        /// to null.
        /// </summary>
        public List<string> ChallengeList {
            [DebuggerStepThrough] get
            {
                if (zChallengeList == null) {
                    zChallengeList = new List<string>();
                }
                return zChallengeList;
            }
            [DebuggerStepThrough] set { zChallengeList = value; }
        }

        public List<string> ResponseList {
            [DebuggerStepThrough] get
            {
                if (zResponseList == null) {
                    zResponseList = new List<string>();
                }
                return zResponseList;
            }
            [DebuggerStepThrough] set { zResponseList = value; }
        }

        /// <summary>
        /// This count has no range check and defaults to 0.
        /// </summary>
        public int RemainingTries {
            [DebuggerStepThrough] get { return zRemainingTries; }
            [DebuggerStepThrough] set { zRemainingTries = value; }
        }
    }
}
