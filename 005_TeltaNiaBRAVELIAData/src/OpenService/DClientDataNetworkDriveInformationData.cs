/*
 * Wraps a collection of network drive records for serialization, with an array property that is
 * never null on read.
 */
using System.Diagnostics;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
    public class DClientDataNetworkDriveInformationData : BaseSerializableData<DClientDataNetworkDriveInformationData>, IBaseSerializableData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DClientDataNetworkDriveInformation[] zClientDataNetworkDriveInformationArray;

        /// <remarks/>
        public DClientDataNetworkDriveInformation[] ClientDataNetworkDriveInformationArray
        {
            // The first read of a null field stores an empty array, and later reads share it.
            // Assigning null resets it for the next read.
            [DebuggerStepThrough]
            get => zClientDataNetworkDriveInformationArray ??= new DClientDataNetworkDriveInformation[]{};
            [DebuggerStepThrough]
            set => zClientDataNetworkDriveInformationArray = value;
        }
    }
}
