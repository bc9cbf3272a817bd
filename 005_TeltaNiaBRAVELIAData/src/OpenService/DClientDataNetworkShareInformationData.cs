/*
 * Wraps a collection of network share records for serialization, and reading its array never gives
 * null.
 */
using System.Diagnostics;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
    public class DClientDataNetworkShareInformationData : BaseSerializableData<DClientDataNetworkShareInformationData>, IBaseSerializableData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DClientDataNetworkShareInformation[] zClientDataNetworkShareInformationArray;

        /// <remarks/>
        public DClientDataNetworkShareInformation[] ClientDataNetworkShareInformationArray
        {
            // A null field becomes a stored empty array on read. Setting null later makes the next
            // read create a new one.
            [DebuggerStepThrough]
            get => zClientDataNetworkShareInformationArray ??= new DClientDataNetworkShareInformation[]{};
            [DebuggerStepThrough]
            set => zClientDataNetworkShareInformationArray = value;
        }
    }
}
