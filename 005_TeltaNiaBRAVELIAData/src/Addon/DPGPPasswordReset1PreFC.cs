/*
 * Carries only an OperationStatus in a serializable data object. Its setter throws
 * ArgumentOutOfRangeException for any value not declared in the enum and leaves the stored status
 * unchanged, as DPGPPasswordReset1FC does.
 */
namespace TeltaNia.BRAVELIA.Data.Addon
{
    using System;
    using System.Diagnostics;

    [Serializable]
    public class DPGPPasswordReset1PreFC : BaseSerializableData<DPGPPasswordReset1PreFC>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OperationStatus zOperationStatus;

        public OperationStatus OperationStatus
        {
            [DebuggerStepThrough]
            get => 
                this.zOperationStatus;
            [DebuggerStepThrough]
            set
            {
                if (!Enum.IsDefined(typeof(OperationStatus), value))
                {
                    throw new ArgumentOutOfRangeException("value", value, "Not a legal OperationStatus");
                }
                this.zOperationStatus = value;
            }
        }
    }
}
