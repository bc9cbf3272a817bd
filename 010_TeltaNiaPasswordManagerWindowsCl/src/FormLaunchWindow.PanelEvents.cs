/*
 * Sends mouse-down events from the detail text and main panel to the form's own mouse-down
 * handler, so presses on these child controls get the same handling as presses on the form. Every
 * handler runs inside a tracer scope that is disposed when the handler returns.
 */
using System;
using System.Windows.Forms;

using log4net;
using log4net.Config;
using TeltaNia.Common.Logging;
using Telerik.WinControls.UI;
using System.Security.Cryptography;
using TeltaNia.PasswordManager.WindowsClient.Common;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using TeltaNia.Common;
using System.Security.Principal;

namespace TeltaNia.PasswordManager.WindowsClient.CredentialProvider
{
	public partial class FormLaunchWindow : RadForm
	{
		#region EVENT HANDLERS

		private void DetailText_MouseDown(object sender, MouseEventArgs e)
		{
			using (Tracer.GetTracer(Logger))
			{
                try
                {
                    // The sender and arguments are passed on unchanged, so the shared handler sees
                    // the text control, not the form, as sender.
                    FormLaunchWindow_MouseDown(sender, e);

                }
                catch (Exception ex)
                {
                    // The exception is logged here and not rethrown, so a failure in the form
                    // handler stays inside this event.
                    Logger.Error("An Exception occurred!", ex);
                }
            };
		} //DetailText_MouseDown

		private void DetailText_Resize(object sender, EventArgs e)
		{
			// The tracer is only created and disposed; no layout work is done on resize.
			using (Tracer.GetTracer(Logger))
			{
            };
		} //DetailText_Resize

		private void MainPanel_MouseDown(object sender, MouseEventArgs e)
		{
			using (Tracer.GetTracer(Logger))
			{
				try
				{
					// Same forwarding as for the detail text, with the main panel as sender.
					FormLaunchWindow_MouseDown(sender , e );

                }
				catch (Exception ex)
				{
					Logger.Error("An Exception occurred!" , ex );
				}
            };
		} //MainPanel_MouseDown

		private void MainPanel_Resize(object sender, EventArgs e)
		{
			using (Tracer.GetTracer(Logger))
			{
            };
		} //MainPanel_Resize

		#endregion EVENT HANDLERS



	}
}
