/*
 * Adds Home and End key navigation to the audit log grid and releases the form's component
 * container when the form is disposed. A key press selects the first or last grid row and moves
 * the current cell to its first column.
 */
using System;
using System.Windows.Forms;
using TeltaNia.Common.Logging;
using TeltaNia.Common;

namespace TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem
{
    /// <summary>
    /// Summary description for FormAuditViewerWindow.
    /// </summary>
    public partial class FormAuditViewerWindow : Form
    {

        /// <summary>
        /// 处理方向键事件，
        /// 当按下HOME键，定位到第一条记录
        /// 当按下END键，定位到最后一条记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridAuditLog_KeyDown(object sender, KeyEventArgs e)
        {
            using (Tracer.GetTracer(Logger)) 
            {
                try
                {
                    // An empty grid makes Rows[0] throw, and the empty catch below swallows it, so
                    // the key press does nothing.
                    if (e.KeyCode == Keys.Home)
                    {
                        this.DataGridAuditLog.Rows[0].Selected = true;
                        this.DataGridAuditLog.CurrentCell = this.DataGridAuditLog.Rows[0].Cells[0];
                    }
                    else if (e.KeyCode == Keys.End)
                    {
                        // The last row's index is Count - 1; with 10 rows, End selects row 9.
                        this.DataGridAuditLog.Rows[this.DataGridAuditLog.Rows.Count - 1].Selected = true;
                        this.DataGridAuditLog.CurrentCell = this.DataGridAuditLog.Rows[this.DataGridAuditLog.Rows.Count - 1].Cells[0];
                    }
                    // The grid is repainted after any key, not only Home or End.
                    this.DataGridAuditLog.Refresh();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Contained components are released only on an explicit Dispose, not from
            // finalization.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
    }
}
