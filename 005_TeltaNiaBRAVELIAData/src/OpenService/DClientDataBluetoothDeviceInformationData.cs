/*
 * Wraps a collection of Bluetooth device records for serialization, and reading its array never
 * yields null.
 */
using System.Diagnostics;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
    public class DClientDataBluetoothDeviceInformationData : BaseSerializableData<DClientDataBluetoothDeviceInformationData>, IBaseSerializableData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DClientDataBluetoothDeviceInformation[]
            zClientDataBluetoothDeviceInformationArray;

        /// <remarks/>
        public DClientDataBluetoothDeviceInformation[] ClientDataBluetoothDeviceInformationArray
        {
            // The first read of a null field stores an empty array, and later reads return that
            // instance. Setting null resets the field, so the next read creates a new empty array.
            [DebuggerStepThrough]
            get => zClientDataBluetoothDeviceInformationArray ??= new DClientDataBluetoothDeviceInformation[]{};
            [DebuggerStepThrough]
            set => zClientDataBluetoothDeviceInformationArray = value;
        }
    }
}
