/*
 * Holds one network drive record: a timestamp, a domain and user name, the drive name,
 * description, type and availability, and a free-text extra field. Each property reads or writes
 * only its own backing field, with no validation or conversion, so every drive attribute is kept
 * as given. The class passes itself as the type argument of BaseSerializableData and implements
 * IBaseSerializableData. Its own members add only storage.
 */
using System;
using System.Diagnostics;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
    public class DClientDataNetworkDriveInformation : BaseSerializableData<DClientDataNetworkDriveInformation>, IBaseSerializableData
    {
        /// <summary>
        /// DateTime cannot be null, so a record whose Time is never set reads as DateTime.MinValue.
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
        private string zDriveName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zDriveDescription;

        /// <summary>
        /// Here DriveType is a string property, not an enum. Because System.IO is not imported in
        /// this file, the name does not clash with System.IO.DriveType.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zDriveType;

        /// <summary>
        /// Availability is free text rather than a bool. Nothing here checks or converts it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zDriveAvailability;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zAdditionalData;

        /// <remarks/>
        public DateTime Time
        {
            // DebuggerStepThrough lets stepping pass over these accessors, and the hidden backing
            // fields show each value once.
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
        public string DriveName
        {
            [DebuggerStepThrough]
            get => zDriveName;
            [DebuggerStepThrough]
            set => zDriveName = value;
        }

        /// <remarks/>
        public string DriveDescription
        {
            [DebuggerStepThrough]
            get => zDriveDescription;
            [DebuggerStepThrough]
            set => zDriveDescription = value;
        }

        /// <remarks/>
        public string DriveType
        {
            [DebuggerStepThrough]
            get => zDriveType;
            [DebuggerStepThrough]
            set => zDriveType = value;
        }

        /// <remarks/>
        public string DriveAvailability
        {
            [DebuggerStepThrough]
            get => zDriveAvailability;
            [DebuggerStepThrough]
            set => zDriveAvailability = value;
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
