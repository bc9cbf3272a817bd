/*
 * Returns an SMS-enable flag and a list of target computers in a BasicDataOutFS-derived data
 * object. Each list entry is a nested Line with a key, a display value and a sort field. If no
 * list was set, the list getter creates an empty List<Line> on the first read, so callers can add
 * entries straight away.
 */
namespace TeltaNia.BRAVELIA.Data.Addon
{
    using TeltaNia.BRAVELIA.Data.FromServer;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    [Serializable]
    public class DPGPPasswordReset1PreFS : BasicDataOutFS<DPGPPasswordReset1PreFS>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool zEnableSendSms;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Line> zTargetComputerList;

        public bool EnableSendSms
        {
            [DebuggerStepThrough]
            get => 
                this.zEnableSendSms;
            [DebuggerStepThrough]
            set
            {
                this.zEnableSendSms = value;
            }
        }

        public List<Line> TargetComputerList
        {
            [DebuggerStepThrough]
            get => 
                this.zTargetComputerList ?? (this.zTargetComputerList = new List<Line>());
            [DebuggerStepThrough]
            set
            {
                this.zTargetComputerList = value;
            }
        }

        [Serializable]
        public class Line
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string zKey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string zDisplayValue;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string zSortField;

            public string Key
            {
                [DebuggerStepThrough]
                get => 
                    this.zKey ?? (this.zKey = string.Empty);
                [DebuggerStepThrough]
                set
                {
                    this.zKey = value;
                }
            }

            public string DisplayValue
            {
                [DebuggerStepThrough]
                get => 
                    this.zDisplayValue ?? (this.zDisplayValue = string.Empty);
                [DebuggerStepThrough]
                set
                {
                    this.zDisplayValue = value;
                }
            }

            public string SortField
            {
                [DebuggerStepThrough]
                get => 
                    this.zSortField ?? this.DisplayValue;
                [DebuggerStepThrough]
                set
                {
                    this.zSortField = value;
                }
            }
        }
    }
}
