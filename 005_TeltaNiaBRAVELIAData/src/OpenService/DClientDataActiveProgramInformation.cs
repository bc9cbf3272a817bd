/*
 * Holds one program record: a timestamp, a domain and user name, the program title, executable,
 * description and version, and a free-text extra field. Every property is a direct pass-through to
 * its private backing field, with no validation or derived values, so setting one never changes
 * another. The class passes itself as the type argument of BaseSerializableData and implements
 * IBaseSerializableData. Within its own members it is plain storage.
 */
using System;
using System.Diagnostics;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
    public class DClientDataActiveProgramInformation : BaseSerializableData<DClientDataActiveProgramInformation>, IBaseSerializableData
    {
        /// <summary>
        /// An unset Time reads as DateTime.MinValue, since DateTime cannot be null.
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
        /// The title and the executable are separate free strings. Neither is checked against the
        /// other, and null or empty values pass through unchanged.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zProgramTitle;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zProgramExecutable;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zProgramDescription;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zProgramVersion;

        /// <summary>
        /// Like every string field here, this starts as null until it is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zAdditionalData;

        /// <remarks/>
        public DateTime Time
        {
            // The accessors are marked DebuggerStepThrough so stepping skips them. The hidden
            // backing fields keep each value from showing twice in debugger windows.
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
        public string ProgramTitle
        {
            [DebuggerStepThrough]
            get => zProgramTitle;
            [DebuggerStepThrough]
            set => zProgramTitle = value;
        }

        /// <remarks/>
        public string ProgramExecutable
        {
            [DebuggerStepThrough]
            get => zProgramExecutable;
            [DebuggerStepThrough]
            set => zProgramExecutable = value;
        }

        /// <remarks/>
        public string ProgramDescription
        {
            [DebuggerStepThrough]
            get => zProgramDescription;
            [DebuggerStepThrough]
            set => zProgramDescription = value;
        }

        /// <remarks/>
        public string ProgramVersion
        {
            [DebuggerStepThrough]
            get => zProgramVersion;
            [DebuggerStepThrough]
            set => zProgramVersion = value;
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
