/*
 * Turns an operation name into an Operation value, and defines DDemo_Down: a reply carrying a user
 * name and an enrolment flag on top of the status fields from DataReturnBase. Parse keeps no
 * state.
 */
using System;
using System.Diagnostics;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
    public static class OperationHelper
    {
        public static Operation Parse(string _OperationName)
        {
            Operation retVal = Operation.Undefined;

            // IsDefined with a string matches only exact, case-sensitive member names. So "1", a
            // lower-case spelling or a padded name all give Undefined and never reach Enum.Parse.
            // A null name makes IsDefined throw ArgumentNullException.
            if (Enum.IsDefined(typeof(Operation), _OperationName) == true)
            {
                retVal = (Operation)Enum.Parse(typeof(Operation), _OperationName);
            }

            return retVal;
        }
    }

    [Serializable]
    public class DDemo_Down : DataReturnBase<DDemo_Down>, IBaseSerializableData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zUserName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool zIsUserEnrolled;

        private static readonly IALog Logger = ALogManager.GetLogger(typeof(DDemo_Down));

        public override string ToString()
        {
            var support = new ToStringSupport();
            return support.ToString(this);
        }

        public string UserName
        {
            [DebuggerStepThrough()]
            get { return zUserName; }
            [DebuggerStepThrough()]
            set { zUserName = value; }
        }

        public bool IsUserEnrolled
        {
            [DebuggerStepThrough()]
            get { return zIsUserEnrolled; }
            [DebuggerStepThrough()]
            set { zIsUserEnrolled = value; }
        }
    }
}
