/*
 * Pairs a DataType string with a SerializedObject string through plain get and set properties.
 * Neither value is checked or converted, so both may be null and are returned exactly as set.
 */
using System.Diagnostics;

namespace TeltaNia.BRAVELIA.Data.Administration
{
    public class DSerializedDataContainer
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zDataType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zSerializedObject;

        public string
            DataType
        {
            [DebuggerStepThrough]
            get { return zDataType; }

            [DebuggerStepThrough]
            set { zDataType = value; }
        }

        public string
            SerializedObject
        {
            [DebuggerStepThrough]
            get { return zSerializedObject; }

            [DebuggerStepThrough]
            set { zSerializedObject = value; }
        }
    }
}
