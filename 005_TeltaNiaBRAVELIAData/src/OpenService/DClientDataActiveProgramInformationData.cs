/*
 * Wraps a collection of program records for serialization. Its array property is never null when
 * read.
 */
using System.Diagnostics;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
    public class DClientDataActiveProgramInformationData : BaseSerializableData<DClientDataActiveProgramInformationData>, IBaseSerializableData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DClientDataActiveProgramInformation[] zClientDataActiveProgramInformationArray;

        /// <remarks/>
        public DClientDataActiveProgramInformation[] ClientDataActiveProgramInformationArray
        {
            // A null field is replaced by a new empty array and stored on read, so later reads
            // share it. A null assigned later is replaced again on the next read.
            [DebuggerStepThrough]
            get => zClientDataActiveProgramInformationArray ??= new DClientDataActiveProgramInformation[] {};
            [DebuggerStepThrough]
            set => zClientDataActiveProgramInformationArray = value;
        }
    }
}
