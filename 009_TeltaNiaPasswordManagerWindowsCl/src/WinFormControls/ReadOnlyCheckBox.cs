using System;
using System.Windows.Forms;

namespace TeltaNia.PasswordManager.WindowsClient.Common.WinFormControls
{
    /// <summary>
    /// A CheckBox whose checked state the user cannot change while ReadOnly is set; the code can.
    /// </summary>
    internal class ReadOnlyCheckBox : CheckBox
    {
        internal bool ReadOnly { get; set; }

        protected override void OnClick(EventArgs e)
        {
            if (ReadOnly) return;
            base.OnClick(e);
        }
    }
}
