using System;
using System.Drawing;
using System.Windows.Forms;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using TeltaNia.PasswordManager.WindowsClient.Common.Util;

namespace TeltaNia.PasswordManager.WindowsClient.EnrollmentEnforcementClient
{
    public partial class FormMain : Form
    {
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            using (Tracer tr = Tracer.GetTracer(Logger))
            {
                try
                {
                    // Only user and Task Manager close requests are cancelled; other reasons such
                    // as Windows shutdown or an application exit call still close the form.
                    if ((e.CloseReason == CloseReason.UserClosing) || (e.CloseReason == CloseReason.TaskManagerClosing))
                    {
                        e.Cancel = true;  //don't close window
                        this.Visible = true; //keep window visible so we don't just fold
                    }

                    tr.Success();
                }
                catch (Exception ex)
                {
                    // The exception is not rethrown, so whatever e.Cancel holds at this point
                    // decides whether the close goes ahead.
                    Logger.Error("An Exception occurred in method 'FormMain_FormClosing(..)'!", ex);
                    Logger.Error("-> Continue");
                }
            }
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            using (Tracer tr = Tracer.GetTracer(Logger))
            {
                try
                {
                    // Load and OnDpiChanged both apply the display settings and differ only in the
                    // third argument.
                    CustomizeDisplaySettings(false, true, true);

                    tr.Success();
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }

        private void FormMain_Shown(object sender, EventArgs e)
        {
            using (Tracer tr = Tracer.GetTracer(Logger))
            {
                try
                {
                    tr.Success();
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }

        /// <summary>
        /// To allow to make the window draggable
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormMain_MouseDown(object sender, MouseEventArgs e)
        {
            using (Tracer tr = Tracer.GetTracer(Logger))
            {
                try
                {
                    // Dragging needs the option to be present and equal to "True" in any letter
                    // case, and only the left button counts. A missing option or any other value
                    // leaves the window fixed.
                    if ((Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-Window-Draggable")) &&
                        (Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-Window-Draggable"].Equals("True", StringComparison.OrdinalIgnoreCase)) &&
                        (e.Button == MouseButtons.Left))
                    {
                        // The form holds mouse capture after the click, and it must be released
                        // before the non-client message can start the drag.
                        ReleaseCapture();
                        // HTCAPTION (2) makes Windows treat the press as one on the title bar, so
                        // the system's own move loop drags the window.
                        SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }

        /// <summary>
        /// Fits the image inside maxWidth x maxHeight and keeps its aspect ratio. An image that
        /// already fits is never enlarged. For example, max 400x300 and an image of 800x400 give
        /// factors 2 and 1.333, so the result is 400x200.
        /// </summary>
        protected void CalculateImageDimensionForSettings(double maxWidth, double maxHeight, float physicalWidth, float physicalHeight, out float calculatedWidth, out float calculatedHeight)
        {
            //If the physicalWidth and physicalHeight values are smaller than allowed
            //size for the max width & height
            if ((maxWidth > physicalWidth) && (maxHeight > physicalHeight))
            {
                //use the size of the image
                calculatedWidth = physicalWidth;
                // Only an image strictly smaller in both dimensions takes this shortcut. One that
                // equals the maximum in a dimension reaches a factor of 1 below, which leaves it
                // the same size.
                calculatedHeight = physicalHeight;
                return;
            }

            //--- calculations for width & height are in pixels
            //physical width of the image / maximum width allowed = DPCalcWidth
            //physical height of the image / maximum height allowed = DPCalcHeight
            //DPCalcWidth and DPCalcHeight represent by what factor the physical width and height
            //are different than the maximum width and heights allowed
            double DPCalcWidth = physicalWidth / maxWidth;
            double DPCalcHeight = physicalHeight / maxHeight;

            double DPCalcDifference = 0d;

            //use the larger scale value so that the physical image dimension
            //fits within the available window
            if (DPCalcWidth > DPCalcHeight)
            {
                // The larger factor is the one that makes both dimensions fit. With 800x400,
                // scaling by 1.333 would leave a width of 600, which is wider than 400.
                DPCalcDifference = DPCalcWidth;
            }
            else
            {
                DPCalcDifference = DPCalcHeight;
            }

            //.. divide the physical width and height by the dpdifference to calculate width and height
            calculatedWidth = Convert.ToSingle(physicalWidth / DPCalcDifference);
            calculatedHeight = Convert.ToSingle(physicalHeight / DPCalcDifference);
        }
        
        /// <summary>
        /// Get the domain netbios name with which the user has logged on.
        /// </summary>
        /// <returns></returns>
        private string GetLoggedOnUserDomainNetbiosName()
        {
            //Assume that the user logged on using Microsoft AD
            if ((Config.ComputerIsInMicrosoftAdDomain) &&
                (Config.MicrosoftAdDomainInfo != null))
            {
                return Config.MicrosoftAdDomainInfo.UserDomainNetbiosName;
            }
            //Assume that the user logged on using Microsoft Azure AD
            else if ((Config.ComputerIsInMicrosoftAzureAdDomain) &&
                (Config.MicrosoftAzureAdDomainInfo != null))
            {
                // The Azure AD info provides no NetBIOS name here, so the domain name is returned
                // in its place.
                return Config.MicrosoftAzureAdDomainInfo.UserDomainName;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// As in the other lookups, AD is checked before Azure AD when both apply. The result is an
        /// empty string when neither domain info is available.
        /// </summary>
        private string GetLoggedOnUserDomainName()
        {

            //Assume that the user logged on using Microsoft AD
            if ((Config.ComputerIsInMicrosoftAdDomain) &&
                (Config.MicrosoftAdDomainInfo != null))
            {
                return Config.MicrosoftAdDomainInfo.UserDomainName;
            }
            //Assume that the user logged on using Microsoft Azure AD
            else if ((Config.ComputerIsInMicrosoftAzureAdDomain) &&
                (Config.MicrosoftAzureAdDomainInfo != null))
            {
                return Config.MicrosoftAzureAdDomainInfo.UserDomainName;
            }
            else
            {
                return "";
            }
        }
        private string GetLoggedOnUserIdentificationString()
        {
            //Assume that the user logged on using Microsoft AD
            if ((Config.ComputerIsInMicrosoftAdDomain) &&
                (Config.MicrosoftAdDomainInfo != null))
            {
                return Config.MicrosoftAdDomainInfo.UserDomainNetbiosName + "\\" + Config.MicrosoftAdDomainInfo.UserName;
            }
            //Assume that the user logged on using Microsoft Azure AD
            else if ((Config.ComputerIsInMicrosoftAzureAdDomain) &&
                (Config.MicrosoftAzureAdDomainInfo != null))
            {
                return Config.MicrosoftAzureAdDomainInfo.UserPrincipalName;
            }
            else
            {
                return "";
            }
        }
        private string GetLoggedOnUserName()
        {
            //Assume that the user logged on using Microsoft AD
            if ((Config.ComputerIsInMicrosoftAdDomain) &&
                (Config.MicrosoftAdDomainInfo != null))
            {
                return Config.MicrosoftAdDomainInfo.UserName;
            }
            //Assume that the user logged on using Microsoft Azure AD
            else if ((Config.ComputerIsInMicrosoftAzureAdDomain) &&
                (Config.MicrosoftAzureAdDomainInfo != null))
            {
                return Config.MicrosoftAzureAdDomainInfo.UserName;
            }
            else
            {
                return "";
            }
        }
        private string GetLoggedOnUserPrincipalName()
        {
            if ((Config.ComputerIsInMicrosoftAdDomain) &&
                (Config.MicrosoftAdDomainInfo != null))
            {
                return Config.MicrosoftAdDomainInfo.UserPrincipalName;
            }
            //Assume that the user logged on using Microsoft Azure AD
            else if ((Config.ComputerIsInMicrosoftAzureAdDomain) &&
                (Config.MicrosoftAzureAdDomainInfo != null))
            {
                return Config.MicrosoftAzureAdDomainInfo.UserPrincipalName;
            }
            else
            {
                return "";
            }
        }

        public string GetDisplayOptionValue(string attName, string attValue)
        {
            return attValue;
        }

        /// <summary>
        /// Get the current Dpi that is being used by the window.
        /// </summary>
        /// <returns></returns>
        private Dpi GetCurrentDpi()
        {
            using (Graphics g = this.CreateGraphics())
            {
                // The DPI is truncated to whole numbers, so 144.0 becomes 144.
                return new Dpi((int)g.DpiX, (int)g.DpiY);
            }
        }


        /// <summary>
        /// This runs when the window moves to a monitor with a different DPI (WM_DPICHANGED), so
        /// the layout and images are resized for that DPI. It is taken from WndProc, not from an
        /// OnDpiChanged override: Mono's WinForms has no DpiChangedEventArgs, and such an override
        /// keeps the form from loading there. The framework's own scaling stays left out.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg != 0x02E0)
            {
                base.WndProc(ref m);
                return;
            }

            DefWndProc(ref m);
            using (Tracer tr = Tracer.GetTracer(Logger))
            {
                try
                {
                    CustomizeDisplaySettings(false, true, false);

                    tr.Success();
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
