/*
 * Wraps a collection of process records in a single serializable object. Its one array property
 * never hands a null back to a reader.
 */
using System.Diagnostics;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
    public class DClientDataActiveProcessInformationData : BaseSerializableData<DClientDataActiveProcessInformationData>, IBaseSerializableData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DClientDataActiveProcessInformation[] zClientDataActiveProcessInformationArray;

        /// <remarks/>
        public DClientDataActiveProcessInformation[] ClientDataActiveProcessInformationArray
        {
            // On the first read of a null field, ??= stores a new empty array, and later reads
            // return that same instance. Assigning null through the setter makes the next read
            // allocate a fresh empty array.
            [DebuggerStepThrough]
            get => zClientDataActiveProcessInformationArray ??= new DClientDataActiveProcessInformation[] {};
            [DebuggerStepThrough]
            set => zClientDataActiveProcessInformationArray = value;
        }
    }
}
