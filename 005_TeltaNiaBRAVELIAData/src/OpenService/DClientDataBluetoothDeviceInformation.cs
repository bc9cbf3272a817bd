/*
 * Holds one Bluetooth device record: a timestamp, a domain and user name, the device identifier,
 * kind, name and connection flag, and a free-text extra field. Each property only reads or writes
 * its own backing field, with no validation, so values go in and come out exactly as given. The
 * class passes itself as the type argument of BaseSerializableData and implements
 * IBaseSerializableData. Its own members add no behaviour beyond storage.
 */
using System;
using System.Diagnostics;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
    public class DClientDataBluetoothDeviceInformation: BaseSerializableData<DClientDataBluetoothDeviceInformation>, IBaseSerializableData
    {
        /// <summary>
        /// Being a DateTime, this is never null. An unset value reads as DateTime.MinValue.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime zTime;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zTimeStatusIndex;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zDomainName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zUsername;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zDeviceId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zDeviceKind;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zDeviceName;

        /// <summary>
        /// The connection state is held as a string, not a bool. Any text, including null, is
        /// accepted, and nothing in this class interprets it as true or false.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zDeviceIsConnected;

        /// <summary>
        /// Starts as null, like the other strings, until assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zAdditionalData;

        /// <remarks/>
        public DateTime Time
        {
            // DebuggerStepThrough lets the debugger skip these trivial accessors. The hidden
            // fields keep each value listed once, under its property.
            [DebuggerStepThrough]
            get => zTime;
            [DebuggerStepThrough]
            set => zTime = value;
        }

        /// <remarks/>
        public string TimeStatusIndex
        {
            [DebuggerStepThrough]
            get => zTimeStatusIndex;
            [DebuggerStepThrough]
            set => zTimeStatusIndex = value;
        }

        /// <remarks/>
        public string DomainName
        {
            [DebuggerStepThrough]
            get => zDomainName;
            [DebuggerStepThrough]
            set => zDomainName = value;
        }

        /// <remarks/>
        public string Username
        {
            [DebuggerStepThrough]
            get => zUsername;
            [DebuggerStepThrough]
            set => zUsername = value;
        }

        /// <remarks/>
        public string DeviceId
        {
            [DebuggerStepThrough]
            get => zDeviceId;
            [DebuggerStepThrough]
            set => zDeviceId = value;
        }

        /// <remarks/>
        public string DeviceKind
        {
            [DebuggerStepThrough]
            get => zDeviceKind;
            [DebuggerStepThrough]
            set => zDeviceKind = value;
        }

        /// <remarks/>
        public string DeviceName
        {
            [DebuggerStepThrough]
            get => zDeviceName;
            [DebuggerStepThrough]
            set => zDeviceName = value;
        }

        /// <remarks/>
        public string DeviceIsConnected
        {
            [DebuggerStepThrough]
            get => zDeviceIsConnected;
            [DebuggerStepThrough]
            set => zDeviceIsConnected = value;
        }

        /// <remarks/>
        public string AdditionalData
        {
            [DebuggerStepThrough]
            get => zAdditionalData;
            [DebuggerStepThrough]
            set => zAdditionalData = value;
        }
    }
}
