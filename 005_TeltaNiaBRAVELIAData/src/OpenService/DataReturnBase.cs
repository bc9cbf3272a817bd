/*
 * Service reply objects derive from this base, which adds an operation status and a free-text
 * status detail to the serializable data of the derived type T. The derived type passes itself as
 * T, as DDemo_Down does. ToString hands the whole instance to ToStringSupport.
 */
using System;
using System.Diagnostics;

namespace TeltaNia.BRAVELIA.Data.OpenService
{
    public class DataReturnBase<T> : BaseSerializableData<T>
        where T : IBaseSerializableData, new()
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OperationStatus zOperationStatus;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zOperationStatusDetail;

        public override string ToString()
        {
            return new TeltaNia.Common.Util.ToStringSupport().ToString(this);
        }

        /// <summary>
        /// OperationStatus
        /// </summary>
        public OperationStatus OperationStatus
        {
            [DebuggerStepThrough()]
            get { return this.zOperationStatus; }
            [DebuggerStepThrough()]
            set
            {
                // Enum.IsDefined rejects a cast number that matches no named member, and the throw
                // leaves the stored status untouched. The field starts at the enum's zero value,
                // and that value is never checked.
                if (Enum.IsDefined(typeof(OperationStatus), value) == false)
                {
                    throw new ArgumentOutOfRangeException("value", value, "Not a legal OperationStatus");
                }
                this.zOperationStatus = value;
            }
        }

        public string OperationStatusDetail
        {
            [DebuggerStepThrough()]
            get { return this.zOperationStatusDetail; }
            [DebuggerStepThrough()]
            set { this.zOperationStatusDetail = value; }
        }
    }
}
