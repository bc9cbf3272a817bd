/*
 * Builds the enrollment reminder window and its notification-area icon from the server answer held
 * in UserInformationFromServer. SetupGUIObjects is the entry point for the window. It decides
 * which postpone, enroll and close controls appear for the operation and enrollment status, then
 * calls SetupGUILabels, SetupHeaderBackground and SetupLogo in that order. Each image, and the
 * tray icon, comes from display options that name a source type (resource, base64 or file) and a
 * spec, with a built-in resource as the fallback when an option cannot be used. SetupTrayIcon sets
 * the icon's visibility from the same answer and reschedules TimerTraybarIcon from it and from the
 * postpone state.
 */
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.BRAVELIA.Data;
using TeltaNia.BRAVELIA.Data.OpenService;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using TeltaNia.PasswordManager.WindowsClient.EnrollmentEnforcementClient.Configuration;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TeltaNia.PasswordManager.WindowsClient.EnrollmentEnforcementClient
{
    public partial class FormMain : Form
    {
        /// <summary>
        ///     Method handling the GUI.
        /// </summary>
        private void SetupGUIObjects()
        {
            using (Tracer Log = Tracer.GetTracer(Logger))
            {
                if (UserInformationFromServer.OperationStatus == OperationStatus.Success)
                {
                    // Everything is shown first, so each status below only switches off what it
                    // does not want. A status not named below, such as UserIsEnrolled, keeps all
                    // five controls visible.
                    ContentPostponeTextLabel.Visible = true;
                    ContentPostponeComboBox.Visible = true;
                    ContentPostponePanel.Visible = true;
                    FooterPostponeButton.Visible = true;
                    FooterEnrollNowButton.Visible = true;

                    if (UserInformationFromServer.UserEnrollmentStatus == UserEnrollmentStatus.Default)
                    {
                        ContentPostponeTextLabel.Visible = false;
                        ContentPostponeComboBox.Visible = false;
                        ContentPostponePanel.Visible = false;
                        FooterPostponeButton.Visible = false;
                        FooterEnrollNowButton.Visible = false;
                    }
                    else if (UserInformationFromServer.UserEnrollmentStatus == UserEnrollmentStatus.UserMustEnroll ||
                        UserInformationFromServer.UserEnrollmentStatus == UserEnrollmentStatus.UserMustReEnroll)
                    {
                        // Must-enroll users still see the postpone row and button, greyed out, so
                        // the choice is visible but cannot be taken. The Enroll now button stays
                        // enabled.
                        ContentPostponeTextLabel.Enabled = false;
                        ContentPostponeComboBox.Enabled = false;
                        FooterPostponeButton.Enabled = false;
                    }

                    // Close is hidden for every status in which the user is locked or is expected
                    // to act. For UserIsEnrolled, Default, UserCannotEnroll and any other status
                    // it is shown.
                    if (UserInformationFromServer.UserEnrollmentStatus == UserEnrollmentStatus.UserIsLocked ||
                        UserInformationFromServer.UserEnrollmentStatus == UserEnrollmentStatus.UserCanEnroll ||
                        UserInformationFromServer.UserEnrollmentStatus == UserEnrollmentStatus.UserCanReEnroll ||
                        UserInformationFromServer.UserEnrollmentStatus == UserEnrollmentStatus.UserMustEnroll ||
                        UserInformationFromServer.UserEnrollmentStatus == UserEnrollmentStatus.UserMustReEnroll)
                    {
                        ButtonClose.Visible = false;
                    }
                    else
                    {
                        ButtonClose.Visible = true;
                    }
                }
                else
                {
                    // Without a successful answer there is no status to act on, so Close is the
                    // only button offered.
                    ContentPostponeTextLabel.Visible = false;
                    ContentPostponeComboBox.Visible = false;
                    ContentPostponePanel.Visible = false;
                    FooterPostponeButton.Visible = false;
                    FooterEnrollNowButton.Visible = false;
                    ButtonClose.Visible = true;
                }

                // Order matters here. SetupGUILabels sets HeaderLeftIconBox to 64 by 64, and
                // SetupLogo, which runs after it, replaces that size and position with the
                // configured logo dimensions.
                SetupGUILabels();
                SetupHeaderBackground();
                SetupLogo();
                CustomizeDisplaySettings(false, false, true);
                Log.Success();
            }
        }

        /// <summary>
        /// Fills every caption from TextLibrary, then picks a header and detail text for the
        /// enrollment status. Library texts may hold a backslash followed by n, which is turned
        /// into a real line break with Environment.NewLine before display. A failed answer, or a
        /// status without its own case such as Default or UserIsExpired, gets the
        /// LabelHeaderDefault and LabelDetailDefault texts.
        /// </summary>
        private void SetupGUILabels()
        {
            using (Tracer Log = Tracer.GetTracer(Logger))
            {
                NotifyIconTraybar.Text = TextLibrary.GetText("EnrollmentEnforcementClient-Baloon-TraybarIconHoverText");
                ButtonClose.Text = TextLibrary.GetText("EnrollmentEnforcementClient-Window-ButtonClose");
                FooterEnrollNowButton.Text = TextLibrary.GetText("EnrollmentEnforcementClient-Window-ButtonEnrollNow");
                FooterPostponeButton.Text = TextLibrary.GetText("EnrollmentEnforcementClient-Window-ButtonPostpone");
                HeaderCenterSolutionTitleLabel.Text = TextLibrary.GetText("EnrollmentEnforcementClient-Window-LabelSolutionTitle");
                HeaderCenterApplicationTitleLabel.Text = TextLibrary.GetText("EnrollmentEnforcementClient-Window-LabelApplicationTitle");
                ContentPostponeTextLabel.Text = TextLibrary.GetText("EnrollmentEnforcementClient-Window-LabelPostpone");

                // Gives the icon box a zoomed 64 by 64 starting size. SetupLogo later overrides
                // its width, height and location.
                HeaderLeftIconBox.SizeMode = PictureBoxSizeMode.Zoom;
                HeaderLeftIconBox.Height = 64;
                HeaderLeftIconBox.Width = 64;

                string DisplayHeaderText = "";
                string DisplayDetailText = "";
                if (UserInformationFromServer.OperationStatus == OperationStatus.Success)
                {
                    // Each listed status has its own pair of header and detail keys, and any
                    // status not listed falls to the default pair.
                    switch (UserInformationFromServer.UserEnrollmentStatus)
                    {
                        case UserEnrollmentStatus.UserIsEnrolled:
                            DisplayHeaderText = TextLibrary.GetText("EnrollmentEnforcementClient-Window-LabelHeaderUserIsEnrolled").Replace("\\n", Environment.NewLine) ;
                            DisplayDetailText = TextLibrary.GetText("EnrollmentEnforcementClient-Window-LabelDetailUserIsEnrolled").Replace("\\n", Environment.NewLine);
                            break;
                        case UserEnrollmentStatus.UserIsLocked:
                            DisplayHeaderText = TextLibrary.GetText("EnrollmentEnforcementClient-Window-LabelHeaderUserIsLocked").Replace("\\n", Environment.NewLine);
                            DisplayDetailText = TextLibrary.GetText("EnrollmentEnforcementClient-Window-LabelDetailUserIsLocked").Replace("\\n", Environment.NewLine);
                            break;
                        case UserEnrollmentStatus.UserCanEnroll:
                            DisplayHeaderText = TextLibrary.GetText("EnrollmentEnforcementClient-Window-LabelHeaderUserCanEnroll").Replace("\\n", Environment.NewLine);
                            DisplayDetailText = TextLibrary.GetText("EnrollmentEnforcementClient-Window-LabelDetailUserCanEnroll").Replace("\\n", Environment.NewLine);
                            break;
                        case UserEnrollmentStatus.UserCanReEnroll:
                            DisplayHeaderText = TextLibrary.GetText("EnrollmentEnforcementClient-Window-LabelHeaderUserCanReEnroll").Replace("\\n", Environment.NewLine);
                            DisplayDetailText = TextLibrary.GetText("EnrollmentEnforcementClient-Window-LabelDetailUserCanReEnroll").Replace("\\n", Environment.NewLine);
                            break;
                        case UserEnrollmentStatus.UserMustEnroll:
                            DisplayHeaderText = TextLibrary.GetText("EnrollmentEnforcementClient-Window-LabelHeaderUserMustEnroll").Replace("\\n", Environment.NewLine);
                            DisplayDetailText = TextLibrary.GetText("EnrollmentEnforcementClient-Window-LabelDetailUserMustEnroll").Replace("\\n", Environment.NewLine);
                            break;
                        case UserEnrollmentStatus.UserMustReEnroll:
                            DisplayHeaderText = TextLibrary.GetText("EnrollmentEnforcementClient-Window-LabelHeaderUserMustReEnroll").Replace("\\n", Environment.NewLine);
                            DisplayDetailText = TextLibrary.GetText("EnrollmentEnforcementClient-Window-LabelDetailUserMustReEnroll").Replace("\\n", Environment.NewLine);
                            break;
                        case UserEnrollmentStatus.UserCannotEnroll:
                            DisplayHeaderText = TextLibrary.GetText("EnrollmentEnforcementClient-Window-LabelHeaderUserCannotEnroll").Replace("\\n", Environment.NewLine);
                            DisplayDetailText = TextLibrary.GetText("EnrollmentEnforcementClient-Window-LabelDetailUserCannotEnroll").Replace("\\n", Environment.NewLine);
                            break;
                        default:
                            DisplayHeaderText = TextLibrary.GetText("EnrollmentEnforcementClient-Window-LabelHeaderDefault").Replace("\\n", Environment.NewLine);
                            DisplayDetailText = TextLibrary.GetText("EnrollmentEnforcementClient-Window-LabelDetailDefault").Replace("\\n", Environment.NewLine);
                            break;

                    }
                }
                else
                {
                    DisplayHeaderText = TextLibrary.GetText("EnrollmentEnforcementClient-Window-LabelHeaderDefault").Replace("\\n", Environment.NewLine);
                    DisplayDetailText = TextLibrary.GetText("EnrollmentEnforcementClient-Window-LabelDetailDefault").Replace("\\n", Environment.NewLine);
                }


                // The common intro text is read once and put in front of the detail text only when
                // it is non-empty. ContentHeaderTextLabel briefly receives it here, but the
                // assignment after the intro check replaces it with DisplayHeaderText.
                string CommonText = ContentHeaderTextLabel.Text = TextLibrary.GetText("EnrollmentEnforcementClient-Window-LabelDetailCommonIntro").Replace("\\n", Environment.NewLine);
                if (!string.IsNullOrEmpty(CommonText))
                {
                    // No separator is inserted between the two texts, so any line break must come
                    // from the end of the intro itself. For example, an intro ending in \n
                    // followed by the detail text shows as two lines, while an intro without it
                    // runs straight into the detail.
                    DisplayDetailText = CommonText + DisplayDetailText;
                }
                ContentHeaderTextLabel.Text = DisplayHeaderText;
                ContentDetailTextLabel.Text = DisplayDetailText;
                Log.Success();
            }
        }

        /// <summary>
        ///     Retrieves the configured icon for the notification area.
        /// </summary>
        /// <returns>The respective icon.</returns>
        private Icon GetTrayIcon()
        {
            // Starts with the built-in fp_logo resource, so a type value that matches no case
            // leaves this icon in place. The type defaults to RESOURCE and the spec to fp_logo, so
            // without configuration the resource branch loads fp_logo again.
            Icon TrayIcon = Properties.Resources.ResourceManager.GetObject("fp_logo") as Icon;

            String DisplayOptionIconType = "RESOURCE";
            // The tray icon reads its two options directly from Config.WindowsClientConfigOptions,
            // cast to String, and only when ConfigOptionExistAndIsNotNull reports them; otherwise
            // the defaults above stay.
            if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-TrayIconType"))
            {
                DisplayOptionIconType = (String)Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-TrayIconType"];
            }

            String DisplayOptionIconSpec = "fp_logo";
            if (Config.ConfigOptionExistAndIsNotNull("EnrollmentEnforcementClient-DisplayOptions-TrayIconSpec"))
            {
                DisplayOptionIconSpec = (String)Config.WindowsClientConfigOptions["EnrollmentEnforcementClient-DisplayOptions-TrayIconSpec"];
            }

            // The type is matched case-insensitively through ToLower. Any value other than
            // resource, base64 or file matches no case and keeps the default icon.
            switch (DisplayOptionIconType.ToLower())
            {
                case "resource":
                    try
                    {
                        // ResourceManager.GetObject returns null for an unknown name, and the as
                        // cast gives null for a resource that is not an Icon. Both cases pass the
                        // catch and are handled by the null check after the switch.
                        TrayIcon = Properties.Resources.ResourceManager.GetObject(DisplayOptionIconSpec) as Icon;
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn("Invalid resource name found for display option 'EnrollmentEnforcementClient-DisplayOptions-TrayIconSpec'! -> Using default", ex);
                    }
                    break;
                case "base64":
                    try
                    {
                        // The spec holds the whole icon as base64 text. FromBase64String throws
                        // FormatException on malformed text, and the catch turns that into a
                        // warning while keeping the default icon.
                        using (MemoryStream MStream = new MemoryStream(Convert.FromBase64String(DisplayOptionIconSpec)))
                        {
                            MStream.Position = 0;
                            TrayIcon = new Icon(MStream);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn("Invalid base64 string for display option 'EnrollmentEnforcementClient-DisplayOptions-TrayIconSpec'! -> Using default", ex);
                    }
                    break;
                case "file":
                    try
                    {
                        // The spec is read as a path to an icon file. A missing or unreadable file
                        // is logged, and the default icon is kept.
                        TrayIcon = new Icon(DisplayOptionIconSpec);
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn("Invalid file path or file name for display option 'EnrollmentEnforcementClient-DisplayOptions-TrayIconSpec'! -> Using default", ex);
                    }
                    break;
            }

            // A null here comes from a resource lookup that found nothing or found something other
            // than an Icon. Reloading fp_logo means callers receive that built-in icon instead.
            if (TrayIcon == null)
            {
                Logger.Warn("Invalid value in 'EnrollmentEnforcementClientTrayIconSpec' of display option -> Using default");
                TrayIcon = Properties.Resources.ResourceManager.GetObject("fp_logo") as Icon;
            }

            return TrayIcon;
        }

        /// <summary>
        ///     Sets up the background image (picture) of the custom window header.
        /// </summary>
        private void SetupHeaderBackground()
        {
            // The defaults are the second built-in background, placed at 0,0, as wide as the form
            // and 114 pixels high. Each of these values is also passed to GetDisplayOptionValue as
            // the fallback text for its option.
            Image HeaderBackgroundImage = Properties.Resources.WindowsClient_HeaderBackgroundImage2;
            int ImagePositionX = 0;
            int ImagePositionY = 0;
            int ImageWidth = Width;
            int ImageHeight = 114;

            var DisplayOptionImageType = GetDisplayOptionValue("enrollmentenforcementclientheaderbackgroundimagetype", "RESOURCE");
            var DisplayOptionImageSpec = GetDisplayOptionValue("enrollmentenforcementclientheaderbackgroundimagespec", "WindowsClient_HeaderBackgroundImage2");
            var DisplayOptionImagePositionX = GetDisplayOptionValue("enrollmentenforcementclientheaderbackgroundimagepositionx", ImagePositionX.ToString());
            var DisplayOptionImagePositionY = GetDisplayOptionValue("enrollmentenforcementclientheaderbackgroundimagepositiony", ImagePositionY.ToString());
            var DisplayOptionImageWidth = GetDisplayOptionValue("enrollmentenforcementclientheaderbackgroundimagewidth", ImageWidth.ToString());
            var DisplayOptionImageHeight = GetDisplayOptionValue("enrollmentenforcementclientheaderbackgroundimageheight", ImageHeight.ToString());

            switch (DisplayOptionImageType.ToLower())
            {
                case "resource":
                    try
                    {
                        // Only the two named background resources are recognized, and the name
                        // comparison is case-sensitive, unlike the type match above. Any other
                        // name is logged, and the default second image is kept.
                        switch (DisplayOptionImageSpec)
                        {
                            case "WindowsClient_HeaderBackgroundImage1":
                                HeaderBackgroundImage = Properties.Resources.WindowsClient_HeaderBackgroundImage1;
                                break;
                            case "WindowsClient_HeaderBackgroundImage2":
                                HeaderBackgroundImage = Properties.Resources.WindowsClient_HeaderBackgroundImage2;
                                break;
                            default:
                                Logger.Warn("Invalid resource name found for display option '" + DisplayOptionImageSpec + "'! -> Using default");
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn("Invalid resource name found for display option '" + DisplayOptionImageSpec + "'! -> Using default", ex);
                    }
                    break;
                case "base64":
                    try
                    {
                        // The stream stays open for the lifetime of the image read from it.
                        MemoryStream MStream = new MemoryStream(Convert.FromBase64String(DisplayOptionImageSpec));
                        {
                            MStream.Position = 0;
                            // Image.FromStream throws ArgumentException when the bytes are not an
                            // image format GDI+ can read. The catch logs that case, and the
                            // default image stays.
                            HeaderBackgroundImage = System.Drawing.Image.FromStream(MStream);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn("Invalid base64 string for display option '" + DisplayOptionImageSpec + "'! -> Using default", ex);
                    }
                    break;
                case "file":
                    try
                    {
                        // Image.FromFile keeps the file locked for as long as the image exists. A
                        // missing file or an unreadable format is logged, and the default stays.
                        HeaderBackgroundImage = System.Drawing.Image.FromFile(DisplayOptionImageSpec);
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn("Invalid file path or file name for display option '" + DisplayOptionImageSpec + "'! -> Using default", ex);
                    }
                    break;
            }

            // Guards the Width and Height reads further down, which would throw on a null image.
            if (HeaderBackgroundImage == null)
            {
                Logger.Warn("Invalid value in 'EnrollmentEnforcementClientHeaderBackgroundImageSpec' of display option! -> Using default");
                HeaderBackgroundImage = Properties.Resources.WindowsClient_HeaderBackgroundImage2;
            }

            // Each of the four numbers is taken from its option only when
            // StringUtil.ContainsOnlyNumbers accepts the text. Otherwise the value set at the top
            // stays and a warning is written. For example, a width option of "640" sets ImageWidth
            // to 640.
            if (StringUtil.ContainsOnlyNumbers(DisplayOptionImagePositionX))
            {
                ImagePositionX = Convert.ToInt32(DisplayOptionImagePositionX);
            }
            else
            {
                Logger.Warn("Invalid or empty value in 'EnrollmentEnforcementClientHeaderBackgroundImagePositionX' of display option! -> Using default");
            }

            if (StringUtil.ContainsOnlyNumbers(DisplayOptionImagePositionY))
            {
                ImagePositionY = Convert.ToInt32(DisplayOptionImagePositionY);
            }
            else
            {
                Logger.Warn("Invalid or empty value in 'EnrollmentEnforcementClientHeaderBackgroundImagePositionY' of display option! -> Using default");
            }

            if (StringUtil.ContainsOnlyNumbers(DisplayOptionImageWidth))
            {
                ImageWidth = Convert.ToInt32(DisplayOptionImageWidth);
            }
            else
            {
                Logger.Warn("Invalid or empty value in 'EnrollmentEnforcementClientHeaderBackgroundImageWidth' of display option! -> Using default");
            }

            if (StringUtil.ContainsOnlyNumbers(DisplayOptionImageHeight))
            {
                ImageHeight = Convert.ToInt32(DisplayOptionImageHeight);
            }
            else
            {
                Logger.Warn("Invalid or empty value in 'EnrollmentEnforcementClientHeaderBackgroundImageHeight' of display option! -> Using default");
            }

            float NewImageWidth;
            float NewImageHeight;
            // CalculateImageDimensionForSettings receives the wanted size and the source image
            // size and returns the size the picture is scaled to. The panel itself takes exactly
            // the configured width and height.
            CalculateImageDimensionForSettings(ImageWidth, ImageHeight, HeaderBackgroundImage.Width, HeaderBackgroundImage.Height, out NewImageWidth, out NewImageHeight);

            // new Bitmap(image, size) draws a resized copy, so the panel shows the scaled picture
            // rather than the source image. Convert.ToInt32 rounds the float sizes to the nearest
            // integer, for example 639.6 to 640, and sends exact halves to the even neighbour.
            HeaderPanel.BackgroundImage = new Bitmap(HeaderBackgroundImage, new Size(Convert.ToInt32(NewImageWidth), Convert.ToInt32(NewImageHeight)));
            HeaderPanel.Size = new Size(ImageWidth, ImageHeight);
            HeaderPanel.Location = new Point(ImagePositionX, ImagePositionY);
        }

        /// <summary>
        ///     Sets up the logo.
        /// </summary>
        private void SetupLogo()
        {
            // The defaults are the built-in logo at 20,32 and 80 by 60 pixels. White is the box
            // color used when transparency is switched off.
            Image LogoImage = Properties.Resources.WindowsClient_LogoImage;
            int ImagePositionX = 20;
            int ImagePositionY = 32;
            int ImageWidth = 80;
            int ImageHeight = 60;
            int ImageBackgroundR = 255;
            int ImageBackgroundG = 255;
            int ImageBackgroundB = 255;

            var DisplayOptionImageType = GetDisplayOptionValue("enrollmentenforcementclientlogoimagetype", "RESOURCE");
            var DisplayOptionImageSpec = GetDisplayOptionValue("enrollmentenforcementclientlogoimagespec", "WindowsClient_LogoImage");
            var DisplayOptionImagePositionX = GetDisplayOptionValue("enrollmentenforcementclientlogoimagepositionx", ImagePositionX.ToString());
            var DisplayOptionImagePositionY = GetDisplayOptionValue("enrollmentenforcementclientlogoimagepositiony", ImagePositionY.ToString());
            var DisplayOptionImageWidth = GetDisplayOptionValue("enrollmentenforcementclientlogoimagewidth", ImageWidth.ToString());
            var DisplayOptionImageHeight = GetDisplayOptionValue("enrollmentenforcementclientlogoimageheight", ImageHeight.ToString());
            // The transparency switch defaults to the text "true". The three channel options that
            // follow only matter when the switch holds some other non-empty value.
            var DisplayOptionImageTransparencyEnabled = GetDisplayOptionValue("enrollmentenforcementclientlogoimagetransparencyenabled", "true");
            var DisplayOptionImageTransparencyColorR = GetDisplayOptionValue("enrollmentenforcementclientlogoimagetransparencycolorr", ImageBackgroundR.ToString());
            var DisplayOptionImageTransparencyColorG = GetDisplayOptionValue("enrollmentenforcementclientlogoimagetransparencycolorg", ImageBackgroundG.ToString());
            var DisplayOptionImageTransparencyColorB = GetDisplayOptionValue("enrollmentenforcementclientlogoimagetransparencycolorb", ImageBackgroundB.ToString());

            switch (DisplayOptionImageType.ToLower())
            {
                case "resource":
                    try
                    {
                        // Only the single built-in logo name is accepted, compared
                        // case-sensitively. Any other resource name is logged, and the default
                        // logo stays.
                        if (DisplayOptionImageSpec == "WindowsClient_LogoImage")
                        {
                            LogoImage = Properties.Resources.WindowsClient_LogoImage;
                        }
                        else
                        {
                            Logger.Warn("Invalid resource name found for display option '" + DisplayOptionImageSpec + "'! -> Using default");
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn("Invalid resource name found for display option '" + DisplayOptionImageSpec + "'! -> Using default", ex);
                    }
                    break;
                case "base64":
                    try
                    {
                        // The stream stays open for the lifetime of the image read from it.
                        MemoryStream MStream = new MemoryStream(Convert.FromBase64String(DisplayOptionImageSpec));
                        {
                            MStream.Position = 0;
                            // As with the header, an undecodable image makes FromStream throw, and
                            // the catch keeps the built-in logo.
                            LogoImage = System.Drawing.Image.FromStream(MStream);
                        }

                    }
                    catch (Exception ex)
                    {
                        Logger.Warn("Invalid base64 string for display option '" + DisplayOptionImageSpec + "'! -> Using default", ex);
                    }
                    break;
                case "file":
                    try
                    {
                        LogoImage = System.Drawing.Image.FromFile(DisplayOptionImageSpec);
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn("Invalid file path or file name for display option '" + DisplayOptionImageSpec + "'! -> Using default", ex);
                    }
                    break;
            }

            // Guards the Width and Height reads below, falling back to the built-in logo.
            if (LogoImage == null)
            {
                Logger.Warn("Invalid value in 'EnrollmentEnforcementClientLogoImageSpec' of display option -> Using default");
                LogoImage = Properties.Resources.WindowsClient_LogoImage;
            }

            // The six numeric options follow the same rule as in SetupHeaderBackground: a value
            // replaces its default only when StringUtil.ContainsOnlyNumbers accepts it, and
            // otherwise a warning is written.
            if (StringUtil.ContainsOnlyNumbers(DisplayOptionImagePositionX))
            {
                ImagePositionX = Convert.ToInt32(DisplayOptionImagePositionX);
            }
            else
            {
                Logger.Warn("Invalid or empty value in 'EnrollmentEnforcementClientLogoImagePositionX' of display option -> Using default");
            }

            if (StringUtil.ContainsOnlyNumbers(DisplayOptionImagePositionY))
            {
                ImagePositionY = Convert.ToInt32(DisplayOptionImagePositionY);
            }
            else
            {
                Logger.Warn("Invalid or empty value in 'EnrollmentEnforcementClientLogoImagePositionY' of display option -> Using default");
            }

            if (StringUtil.ContainsOnlyNumbers(DisplayOptionImageWidth))
            {
                ImageWidth = Convert.ToInt32(DisplayOptionImageWidth);
            }
            else
            {
                Logger.Warn("Invalid or empty value in 'EnrollmentEnforcementClientLogoImageWidth' of display option -> Using default");
            }

            if (StringUtil.ContainsOnlyNumbers(DisplayOptionImageHeight))
            {
                ImageHeight = Convert.ToInt32(DisplayOptionImageHeight);
            }
            else
            {
                Logger.Warn("Invalid or empty value in 'EnrollmentEnforcementClientLogoImageHeight' of display option -> Using default");
            }

            // The three channels feed Color.FromArgb further down. That call throws
            // ArgumentException for any component above 255, so configured values must stay within
            // 0 to 255.
            if (StringUtil.ContainsOnlyNumbers(DisplayOptionImageTransparencyColorR))
            {
                ImageBackgroundR = Convert.ToInt32(DisplayOptionImageTransparencyColorR);
            }
            else
            {
                Logger.Warn("Invalid or empty value in 'EnrollmentEnforcementClientLogoImageTransparencyColorR' of display option -> Using default");
            }
            if (StringUtil.ContainsOnlyNumbers(DisplayOptionImageTransparencyColorG))
            {
                ImageBackgroundG = Convert.ToInt32(DisplayOptionImageTransparencyColorG);
            }
            else
            {
                Logger.Warn("Invalid or empty value in 'EnrollmentEnforcementClientLogoImageTransparencyColorG' of display option -> Using default");
            }
            if (StringUtil.ContainsOnlyNumbers(DisplayOptionImageTransparencyColorB))
            {
                ImageBackgroundB = Convert.ToInt32(DisplayOptionImageTransparencyColorB);
            }
            else
            {
                Logger.Warn("Invalid or empty value in 'EnrollmentEnforcementClientLogoImageTransparencyColorB' of display option -> Using default");
            }

            float NewImageWidth;
            float NewImageHeight;
            // Same scaling step as the header: the configured size and the source size give the
            // size the logo box receives.
            CalculateImageDimensionForSettings(ImageWidth, ImageHeight, LogoImage.Width, LogoImage.Height, out NewImageWidth, out NewImageHeight);

            // An empty transparency option leaves the box's background color unchanged. "true" in
            // any letter case makes the background transparent, and any other non-empty text
            // paints the box in the configured RGB color.
            if (!string.IsNullOrEmpty(DisplayOptionImageTransparencyEnabled))
            {
                if (DisplayOptionImageTransparencyEnabled.ToLower().Equals("true"))
                {
                    // For a non-icon image, the other branch casts LogoImage to Bitmap and takes
                    // the color of the pixel at (1,1) as the key. It then clears every pixel of
                    // exactly that color, including matching pixels inside the drawing itself.
                    if (System.Drawing.Imaging.ImageFormat.Icon.Equals(LogoImage.RawFormat)) //Icon image formats are supposed to have a transparent background by themselves - if that's the case, we don't have to do anything
                    {
                        HeaderLeftIconBox.BackColor = Color.Transparent;
                    }
                    else
                    {
                        ((Bitmap)LogoImage).MakeTransparent(((Bitmap)LogoImage).GetPixel(1, 1)); //Make all matching pixels generally transparent
                        HeaderLeftIconBox.BackColor = Color.Transparent;
                    }

                }
                else
                {
                    // For example, channel options of 240, 240 and 240 give a light grey box
                    // behind the opaque logo.
                    HeaderLeftIconBox.BackColor = Color.FromArgb(ImageBackgroundR, ImageBackgroundG, ImageBackgroundB);
                }
            }

            // These four checks compare the scaled size with the configured size and with limits
            // of 600 by 114 pixels. They only write warnings; none of them changes a value used
            // below.
            if (NewImageWidth < ImageWidth)
            {
                Logger.Warn("Provided Image is smaller than standard width of image in 'EnrollmentEnforcementClientLogoImageWidth' of display option -> Using default");
            }

            if (NewImageHeight < ImageHeight)
            {
                Logger.Warn("Provided Image is smaller than standard height of image in 'EnrollmentEnforcementClientLogoImageHeight' of display option -> Using default");
            }

            if (NewImageWidth > 600)
            {
                Logger.Warn("Width of provided Image is bigger than standard width of image in 'EnrollmentEnforcementClientLogoImageWidth' of display option -> Using default");
            }

            if (NewImageHeight > 114)
            {
                Logger.Warn("Height of provided Image is bigger than standard height of image in 'EnrollmentEnforcementClientLogoImageHeight' of display option -> Using default");
            }

            // The bitmap is drawn at the configured width and height, while the box gets the
            // scaled size. With Zoom, the picture is fitted inside the box and keeps its aspect
            // ratio.
            HeaderLeftIconBox.Image = new Bitmap(LogoImage, ImageWidth, ImageHeight);
            HeaderLeftIconBox.SizeMode = PictureBoxSizeMode.Zoom;
            HeaderLeftIconBox.Width = Convert.ToInt32(NewImageWidth);
            HeaderLeftIconBox.Height = Convert.ToInt32(NewImageHeight);
            HeaderLeftIconBox.Location = new Point(ImagePositionX, ImagePositionY);
        }

        /// <summary>
        ///     Sets the icon, but only refreshes it when necessary.
        /// </summary>
        private void SetupTrayIcon()
        {
            // Works in two steps. It first sets the icon and its visibility from the enrollment
            // status and enforcement method, then picks the next TimerTraybarIcon interval. Every
            // branch assigns GetTrayIcon(), so the icon options are looked up again on each call.
            using (Tracer Log = Tracer.GetTracer(Logger))
            {
                switch (UserInformationFromServer.UserEnrollmentStatus)
                {
                    // The Default status is logged as a warning and hides the icon.
                    case UserEnrollmentStatus.Default:
                        Logger.Warn(string.Format("Setting the TraybarIcon to SERVICE status as the status changed to {0}.", UserInformationFromServer.UserEnrollmentStatus));
                        NotifyIconTraybar.Icon = GetTrayIcon();
                        NotifyIconTraybar.Visible = false;
                        break;
                    case UserEnrollmentStatus.UserIsEnrolled:
                    case UserEnrollmentStatus.UserIsLocked:
                    case UserEnrollmentStatus.UserCanEnroll:
                    case UserEnrollmentStatus.UserCanReEnroll:
                    case UserEnrollmentStatus.UserMustEnroll:
                    case UserEnrollmentStatus.UserMustReEnroll:
                        // These six statuses are the only path on which the icon can be shown. An
                        // enforcement method exactly equal to "Exit" or "Hide" hides it; any other
                        // value leaves visibility to
                        // EECSettings.ShowNotificationAreaIconWithWindows.
                        if (UserInformationFromServer.UserEnrollmentEnforcementMethod.Equals("Exit"))
                        {
                            NotifyIconTraybar.Icon = GetTrayIcon();
                            NotifyIconTraybar.Visible = false;
                        }
                        else if (UserInformationFromServer.UserEnrollmentEnforcementMethod.Equals("Hide"))
                        {
                            NotifyIconTraybar.Icon = GetTrayIcon();
                            NotifyIconTraybar.Visible = false;
                        }
                        else
                        {
                            NotifyIconTraybar.Icon = GetTrayIcon();
                            NotifyIconTraybar.Visible = EECSettings.ShowNotificationAreaIconWithWindows;
                        }
                        
                        break;
                    // Statuses with nothing to offer the user hide the icon. The default branch
                    // does the same but logs at error level, so a status not listed anywhere here
                    // still ends up hidden.
                    case UserEnrollmentStatus.UserIsExpired:
                    case UserEnrollmentStatus.UserIsSuspended:
                    case UserEnrollmentStatus.UserCannotEnroll:
                    case UserEnrollmentStatus.UserCannotReEnroll:
                    case UserEnrollmentStatus.UserIsGuest:
                        Logger.Warn(string.Format("Hiding the TraybarIcon as the status changed to '{0}' which means we have nothing to show to the user.", UserInformationFromServer.UserEnrollmentStatus));
                        NotifyIconTraybar.Icon = GetTrayIcon();
                        NotifyIconTraybar.Visible = false;
                        break;
                    default:
                        Logger.Error(string.Format("Hiding the TraybarIcon as the status changed to '{0}' which is an unhandled status.", UserInformationFromServer.UserEnrollmentStatus));
                        NotifyIconTraybar.Icon = GetTrayIcon();
                        NotifyIconTraybar.Visible = false;
                        break;
                }

                // An interval of exactly 999999 takes the startup branch. The timer gets
                // EECSettings.StartupDelay seconds in milliseconds, for example 30 becomes 30000,
                // and is started. Any other interval goes through the chain below, which changes
                // the interval but never calls Start.
                if (TimerTraybarIcon.Interval == 999999)
                {
                    Logger.Info(string.Format("Setting TimerTraybarIcon to the configured value of StartupDelay ({0} seconds)", EECSettings.StartupDelay));
                    TimerTraybarIcon.Interval = EECSettings.StartupDelay * 1000;
                    TimerTraybarIcon.Start();
                }
                else
                {
                    // The chain is checked in order, and the first match wins: an active postpone,
                    // a successful answer, a user error detailed as "Rejected", then any other
                    // failure. A postpone is active when the duration is positive, the time is
                    // set, and PostponeTime plus the duration is still later than now. For
                    // example, a 30-minute postpone at 10:00 checked at 10:20 UTC is active.
                    if ((PostponeDuration > 0) && (PostponeTime != DateTime.MinValue) &&
                        (PostponeTime.AddMinutes(PostponeDuration).CompareTo(DateTime.UtcNow) > 0)) //That means now is in the recalculated timespan.
                    {
                        // Converts minutes to milliseconds, so a PostponedCheckInterval of 5 gives
                        // 300000.
                        int CheckInterval = EECSettings.PostponedCheckInterval * 60 * 1000;

                        // Convert to miliseconds because Timer uses that

                        Logger.Info(string.Format("Setting TimerTraybarIcon to {0} ms. (Reason: Adjusting to the configured 'PostponedCheckInterval' value.)", CheckInterval));
                        TimerTraybarIcon.Interval = CheckInterval;
                    }
                    else if (UserInformationFromServer.OperationStatus == OperationStatus.Success)
                    {
                        // The next check falls one server interval after OperationStatusTime, not
                        // after now. Example: an interval of 15 minutes is 900 seconds, and 300.4
                        // seconds elapsed gives (int)599.6 = 599, times 1000, which is 599000 ms.
                        // Past 900 seconds, or with under one second left, the wait is 1000 ms,
                        // which also keeps the Timer interval at 1 or more.
                        int Offset;

                        double Elapsed = (DateTime.UtcNow - UserInformationFromServer.OperationStatusTime).TotalSeconds;
                        if (Elapsed > (UserInformationFromServer.UserEnrollmentStatusCheckInterval * 60))
                        {
                            Offset = 1000;
                        }
                        else
                        {
                            Offset = Math.Max(1000, (int)((UserInformationFromServer.UserEnrollmentStatusCheckInterval * 60) - Elapsed) * 1000);
                        }

                        Logger.Info(string.Format("Setting TimerTraybarIcon to {0} ms. (Reason: Received this interval from a successfully completed server request)", Offset));
                        TimerTraybarIcon.Interval = Offset;
                    }
                    else if (UserInformationFromServer.OperationStatus == OperationStatus.ErrorUser && UserInformationFromServer.OperationStatusDetail.Equals("Rejected"))
                    {
                        // Uses the same timing as the success branch, read from the same interval
                        // and time fields of the rejected answer.
                        int Offset;

                        double Elapsed = (DateTime.UtcNow - UserInformationFromServer.OperationStatusTime).TotalSeconds;
                        if (Elapsed > (UserInformationFromServer.UserEnrollmentStatusCheckInterval * 60))
                        {
                            Offset = 1000;
                        }
                        else
                        {
                            Offset = Math.Max(1000, (int)((UserInformationFromServer.UserEnrollmentStatusCheckInterval * 60) - Elapsed) * 1000);
                        }

                        Logger.Info(string.Format("Setting TimerTraybarIcon to {0} ms. (Reason: Received this interval from a rejected completed server request)", Offset));
                        TimerTraybarIcon.Interval = Offset;
                    }
                    else if (UserInformationFromServer.OperationStatus != OperationStatus.Success)
                    { //On a failure we will use the "Retry on errors" interval
                        // The failure moment is stored in FailureTime, and the retry then waits
                        // EECSettings.FailureCheckInterval minutes, for example 10 giving 600000
                        // ms.
                        FailureTime = DateTime.UtcNow;

                        long Offset = EECSettings.FailureCheckInterval * 60 * 1000; // Convert to miliseconds because Timer uses that

                        Logger.Info(string.Format("Setting TimerTraybarIcon to {0} ms. (Reason: Adjusting to the configured 'FailureCheckInterval' value after an unsuccessfull server request)", Offset));
                        TimerTraybarIcon.Interval = (int)Offset;
                    }
                }

                // Control.Refresh repaints the form and its child controls immediately, so the
                // changes above show before the method returns.
                Refresh();
                Log.Success();
            }
        }
    }
}
