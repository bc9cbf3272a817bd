/*
 * Wraps a collection of printer records for serialization, through an array property that is never
 * null when read.
 */
using System.Diagnostics;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
    public class DClientDataPrinterInformationData : BaseSerializableData<DClientDataPrinterInformationData>, IBaseSerializableData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DClientDataPrinterInformation[] zClientDataPrinterInformationArray;

        /// <remarks/>
        public DClientDataPrinterInformation[] ClientDataPrinterInformationArray
        {
            // ??= stores an empty array on the first read of a null field, and later reads return
            // that instance until the setter assigns another.
            [DebuggerStepThrough]
            get => zClientDataPrinterInformationArray ??= new DClientDataPrinterInformation[]{};
            [DebuggerStepThrough]
            set => zClientDataPrinterInformationArray = value;
        }
    }
}
