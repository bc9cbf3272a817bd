/*
 * Holds one process record: a timestamp, a domain and user name, the process identifier, type,
 * executable path, description and version, and a free-text extra field. Each public property
 * reads and writes only its own private backing field, with no checks, conversion or side effects.
 * No property depends on another, so they can be set in any order and left unset without error.
 * The class passes itself as the type argument of BaseSerializableData and implements
 * IBaseSerializableData. Beyond that link, its own members add nothing but plain storage.
 */
using System;
using System.Diagnostics;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
    public class DClientDataActiveProcessInformation : BaseSerializableData<DClientDataActiveProcessInformation>, IBaseSerializableData
    {
        /// <summary>
        /// DateTime is a value type, so this field is never null. A record whose Time is never
        /// assigned reports default(DateTime), which is DateTime.MinValue. The setter keeps
        /// whatever DateTimeKind the caller supplies.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime zTime;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zTimeStatusIndex;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zDomainName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zUsername;

        /// <summary>
        /// The identifier is stored as text rather than a number. Any string, including null or
        /// empty, is accepted, and nothing here parses or range-checks it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zProcessId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zProcessType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zProcessExecutablePath;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zProcessExecutableDescription;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zProcessExecutableVersion;

        /// <summary>
        /// Like the other string fields, this starts as null until a caller assigns it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zAdditionalData;

        /// <remarks/>
        public DateTime Time
        {
            // DebuggerStepThrough makes the debugger step over these one-line accessors. Because
            // DebuggerBrowsable Never hides the backing fields, each value appears once in the
            // debugger, under its property name.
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
        public string ProcessId
        {
            [DebuggerStepThrough]
            get => zProcessId;
            [DebuggerStepThrough]
            set => zProcessId = value;
        }

        /// <remarks/>
        public string ProcessType
        {
            [DebuggerStepThrough]
            get => zProcessType;
            [DebuggerStepThrough]
            set => zProcessType = value;
        }

        /// <remarks/>
        public string ProcessExecutablePath
        {
            [DebuggerStepThrough]
            get => zProcessExecutablePath;
            [DebuggerStepThrough]
            set => zProcessExecutablePath = value;
        }

        /// <remarks/>
        public string ProcessExecutableDescription
        {
            [DebuggerStepThrough]
            get => zProcessExecutableDescription;
            [DebuggerStepThrough]
            set => zProcessExecutableDescription = value;
        }

        /// <remarks/>
        public string ProcessExecutableVersion
        {
            [DebuggerStepThrough]
            get => zProcessExecutableVersion;
            [DebuggerStepThrough]
            set => zProcessExecutableVersion = value;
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
