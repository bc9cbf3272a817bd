/*
 * Supplies the audit viewer form with one logger shared by all its windows.
 */
using TeltaNia.Common.Logging;
using System.Windows.Forms;

namespace TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem
{
    public partial class FormAuditViewerWindow : Form
    {
        /// <summary>
        /// Requested by the form's type and created once for the class, not per window.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(FormAuditViewerWindow));
    }
}
