/*
 * Wraps a collection of generic category, identifier and value records for serialization, with an
 * array that never reads as null.
 */
using System.Diagnostics;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
    public class DClientDataMiscellaneousInformationData : BaseSerializableData<DClientDataMiscellaneousInformationData>, IBaseSerializableData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DClientDataMiscellaneousInformation[] zClientDataMiscellaneousInformationArray;

        /// <remarks/>
        public DClientDataMiscellaneousInformation[] ClientDataMiscellaneousInformationArray
        {
            // ??= stores an empty array on the first read of a null field. A null set later is
            // replaced the same way on the next read.
            [DebuggerStepThrough]
            get => zClientDataMiscellaneousInformationArray ??= new DClientDataMiscellaneousInformation[] {};
            [DebuggerStepThrough]
            set => zClientDataMiscellaneousInformationArray = value;
        }
    }
}
