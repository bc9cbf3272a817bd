/*
 * Holds a SendSms flag, the key and text of a selected computer, a localized SMS template and an
 * OperationStatus in a serializable data object on the generic base. The three strings are plain
 * stored values with no null replacement, so unset ones read as null. Only OperationStatus checks
 * its input: it rejects numbers that name no member of the enum.
 */
namespace TeltaNia.BRAVELIA.Data.Addon
{
    using System;
    using System.Diagnostics;

    [Serializable]
    public class DPGPPasswordReset1FC : BaseSerializableData<DPGPPasswordReset1FC>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool zSendSms;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zSelectedComputerKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zSelectedComputerText;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zLocalizedSmsTemplate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OperationStatus zOperationStatus;

        public bool SendSms
        {
            [DebuggerStepThrough]
            get => 
                this.zSendSms;
            [DebuggerStepThrough]
            set
            {
                this.zSendSms = value;
            }
        }

        public string SelectedComputerKey
        {
            [DebuggerStepThrough]
            get => 
                this.zSelectedComputerKey;
            [DebuggerStepThrough]
            set
            {
                this.zSelectedComputerKey = value;
            }
        }

        public string SelectedComputerText
        {
            [DebuggerStepThrough]
            get => 
                this.zSelectedComputerText;
            [DebuggerStepThrough]
            set
            {
                this.zSelectedComputerText = value;
            }
        }

        public string LocalizedSmsTemplate
        {
            [DebuggerStepThrough]
            get => 
                this.zLocalizedSmsTemplate;
            [DebuggerStepThrough]
            set
            {
                this.zLocalizedSmsTemplate = value;
            }
        }

        public OperationStatus OperationStatus
        {
            [DebuggerStepThrough]
            get => 
                this.zOperationStatus;
            [DebuggerStepThrough]
            set
            {
                // Enum.IsDefined rejects any integer cast to OperationStatus that is not a
                // declared value. For example, (OperationStatus)42 throws
                // ArgumentOutOfRangeException with the rejected value attached, and the field
                // keeps its previous value. The default field value 0 is Undefined and passes the
                // check.
                if (!Enum.IsDefined(typeof(OperationStatus), value))
                {
                    throw new ArgumentOutOfRangeException("value", value, "Not a legal OperationStatus");
                }
                this.zOperationStatus = value;
            }
        }
    }
}
