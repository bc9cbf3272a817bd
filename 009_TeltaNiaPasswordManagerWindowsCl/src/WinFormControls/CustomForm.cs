/*
 * Gives borderless forms a self-drawn border, mouse-drag moving, and helpers that rescale a
 * control tree by a DPI ratio. The constructor builds a fill-docked main panel holding a
 * BorderControl, and OnPaint turns that BorderControl's settings into a rectangle. The mouse
 * handlers share IsMouseDown and LastMouseLocation, so a drag runs from MouseDown through
 * MouseMove to MouseUp. Scaling flows from SimulateDpiChanged to OnDpiChanged2, which turns old
 * and new DPI into per-axis ratios for ScaleControlWithAnchorHandling2.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TeltaNia.PasswordManager.WindowsClient.Common.Util;
using DpiChangedEventArgs = TeltaNia.PasswordManager.WindowsClient.Common.Util.DpiChangedEventArgs;


namespace TeltaNia.PasswordManager.WindowsClient.Common.WinFormControls
{
    public partial class CustomForm
    {
        /// <summary>
        /// Passed as the config key to UIHelper.Form.AdjustDisplaySettings. It stays null unless
        /// code inside the assembly sets it, since the property is internal.
        /// </summary>
        internal string FormConfigName { get; set; } = null;

        #region "Properties"

        [Description("Form Border Control"), Category("Custom Properties")]
        public BorderControl FormBorderControl
        {
            get { return zFormBorderControl; }
            set { zFormBorderControl = value; }
        }
        private BorderControl zFormBorderControl = null;

        [Description("Form Main Panel"), Category("Custom Properties")]
        public System.Windows.Forms.Panel FormMainPanel
        {
            get { return zFormMainPanel; }
            set { zFormMainPanel = value; }
        }
        private Panel zFormMainPanel = null;

        #endregion
        public CustomForm()
        {
            InitializeComponent();
            // Without the system frame, the border drawn in OnPaint is the form's only visible
            // edge, and there is no title bar to drag the form by.
            this.FormBorderStyle = FormBorderStyle.None;
            FormMainPanel = new Panel() { Dock = DockStyle.Fill};

            FormBorderControl = new BorderControl()
            {
                BorderThickness = 5,
                BorderColor = Color.White,
                BorderStyle = ButtonBorderStyle.Solid
            };

            FormMainPanel.Controls.Add(FormBorderControl);


        }

        /// <summary>
        /// Asks the helper to adjust positioning and styling but not sizing. Any exception is
        /// caught and discarded, so a failure never reaches the caller. Derived forms may override
        /// this method.
        /// </summary>
        protected virtual void CustomizeDisplaySettings()
        {
            try
            {
                UIHelper.Form.AdjustDisplaySettings(FormConfigName, this, bAdjustSizing: false, bAdjustPositioning: true, bAdjustStyling: true);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// base.OnPaint runs first, so anything drawn by Paint handlers lies under the border drawn
        /// afterwards.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            //if FormBorderControl is empty, then don't to anything
            if (FormBorderControl == null)
                return;

            //paint the border...
            if (FormBorderControl.BorderStyle != ButtonBorderStyle.None 
                && FormBorderControl.BorderThickness > 0 
                && FormMainPanel.Controls.Contains(FormBorderControl) 
                && FormMainPanel.Visible)
            {
                //always put a border around the main panel...
                int Width = base.ClientRectangle.Width -  Margin.Left - Margin.Right;

                // Worked example: a client area of 800 by 450 with a Margin of 3 on every side
                // gives Width 794 and Height 444. With Padding 0, the rectangle starts at (3, 3).
                // Padding shifts the origin but is not subtracted from the size.
                int Height = base.ClientRectangle.Height - Margin.Top - Margin.Bottom;

                Rectangle borderRect = new Rectangle(
                    base.ClientRectangle.X + Margin.Left + Padding.Left, 
                    base.ClientRectangle.Y + Margin.Top + Padding.Top, 
                    Width, Height);

                // The Graphics and the pen are created on every paint and disposed by the using
                // blocks. GDI+ centers the pen on the rectangle's edges by default.
                using (Graphics graphics = this.CreateGraphics())
                {
                    using (Pen borderPen = new Pen(FormBorderControl.BorderColor, FormBorderControl.BorderThickness))
                    {
                        graphics.DrawRectangle(borderPen, borderRect);
                    }
                }
            }

        }

        #region "Move the Form methods"

        /// <summary>
        /// Drag state shared by the three handlers below. The stored location is in the client
        /// coordinates of the control that raised MouseDown.
        /// </summary>
        private bool IsMouseDown;
        private Point LastMouseLocation;

        private void Form_MouseDown(object sender, MouseEventArgs e)
        {
            IsMouseDown = true;
            LastMouseLocation = e.Location;
        }

        private void Form_MouseMove(object sender, MouseEventArgs e)
        {
            if (IsMouseDown)
            {
                // The form moves by the cursor's change since MouseDown. For example, with
                // LastMouseLocation (10, 10) and the event at (15, 12), it shifts 5 right and 2
                // down. LastMouseLocation is left as it is, because after the move the grab point
                // is again under the cursor.
                this.Location = new Point
                (
                    (this.Location.X - LastMouseLocation.X) + e.X,
                    (this.Location.Y - LastMouseLocation.Y) + e.Y
                );

                this.Update();
            }
        }
        private void Form_MouseUp(object sender, MouseEventArgs e)
        {
            IsMouseDown = false;
        }
        #endregion

        /// <summary>
        /// DpiX and DpiY are floats that the cast truncates, so 96.0 becomes 96.
        /// </summary>
        private Dpi GetCurrentDpi()
        {
            using (var graphics = this.CreateGraphics())
            {
                int dpiX = (int)graphics.DpiX;
                int dpiY = (int)graphics.DpiY;
                return new Dpi(dpiX, dpiY);
            }
        }

        #region "ScaleControl method based on DpiChangedEvent"

        private void SimulateDpiChanged()
        {
            var currentDpi = GetCurrentDpi();
            var args = new DpiChangedEventArgs(currentDpi, currentDpi);
            // Only this second args reaches OnDpiChanged2. It pairs the current DPI as old with
            // 200 by 200 as new, so at 96 DPI both ratios are 200 / 96, about 2.083.
            args = new DpiChangedEventArgs(currentDpi, new Dpi(200, 200));
            this.OnDpiChanged2(args);
        }

        private void OnDpiChanged2(DpiChangedEventArgs e)
        {
            // The cast makes this a float division: an old DPI of 96 and a new one of 144 give
            // 1.5, where integer division would give 1. An old value of 0 yields an infinite
            // ratio.
            var sizeChangeRatioX = (float)e.DeviceDpiNew.X / e.DeviceDpiOld.X;
            var sizeChangeRatioY = (float)e.DeviceDpiNew.Y / e.DeviceDpiOld.Y;
            // The form is passed as the first control, so its own Font is scaled whatever its
            // parent holds. Children are walked with isFirstControl set to false.
            this.ScaleControlWithAnchorHandling2(this, sizeChangeRatioX, sizeChangeRatioY, true, true);
            this.Invalidate();
        }

        private void ScaleControl(Control control, float scaleFactorX, float scaleFactorY, bool scaleChildren)
        {
            // A control whose Font is the same object as its parent's is left alone, because it
            // follows the parent's font; scaling it as well would apply the factor twice. Font
            // size follows only the Y factor.
            if (!ReferenceEquals(control.Font, control.Parent?.Font))
                control.Font = new Font(control.Font.FontFamily, control.Font.Size * scaleFactorY, control.Font.Style);
            // Each cast to int truncates, so a Left of 75 at 1.5 becomes 112, not 113.
            control.Left = (int)(control.Left * scaleFactorX);
            control.Width = (int)(control.Width * scaleFactorX);
            control.Top = (int)(control.Top * scaleFactorY);
            control.Height = (int)(control.Height * scaleFactorY);

            if (scaleChildren && control.Controls.Count > 0)
            {
                foreach (Control child in control.Controls)
                {
                    ScaleControl(child, scaleFactorX, scaleFactorY, scaleChildren);
                }
            }
            if (control.Name == "IconBox")
            {
                ((PictureBox)control).Invalidate();
            }
        }

        /// <summary>
        /// Horizontally, a control anchored left and right scales Width, one anchored only left is
        /// untouched, and any other scales Left. The vertical rules mirror this with Top and
        /// Height. Dock is set to None and is not put back here.
        /// </summary>
        private void ScaleControlWithAnchorHandling(Control control, float scaleFactorX, float scaleFactorY, bool scaleChildren)
        {
            var anchorStyle = control.Anchor;
            control.Dock = DockStyle.None;
            var anchorLeft = (anchorStyle & AnchorStyles.Left) != AnchorStyles.None;
            var anchorRight = (anchorStyle & AnchorStyles.Right) != AnchorStyles.None;
            var anchorTop = (anchorStyle & AnchorStyles.Top) != AnchorStyles.None;
            var anchorBottom = (anchorStyle & AnchorStyles.Bottom) != AnchorStyles.None;
            if (anchorLeft && anchorRight)
            {
                control.Width = (int)(control.Width * scaleFactorX);
            }
            else if (anchorLeft)
            {
                // anchorRight == false
                // do nothing
            }
            else
            {
                control.Left = (int)(control.Left * scaleFactorX);
            }

            if (anchorTop && anchorBottom)
            {
                control.Height = (int)(control.Height * scaleFactorY);
            }
            else if (anchorTop)
            {
                // do nothing
            }
            else
            {
                control.Top = (int)(control.Top * scaleFactorY);
            }
            control.Anchor = anchorStyle;
        }

        /// <summary>
        /// Scales one control, and with scaleChildren its whole subtree: bounds by anchor, Margin
        /// and Padding, Font, and any PictureBox or Button image. Dock and Anchor are saved and
        /// cleared, so the new bounds are set with no docking or anchoring in effect; both are
        /// restored afterwards.
        /// </summary>
        private void ScaleControlWithAnchorHandling2(
            Control control,
            float scaleFactorX,
            float scaleFactorY,
            bool isFirstControl,
            bool scaleChildren
        )
        {
            var dockStyle = control.Dock;
            var anchorStyle = control.Anchor;
            control.Dock = DockStyle.None;
            control.Anchor = AnchorStyles.None;

            var anchorLeft = (anchorStyle & AnchorStyles.Left) != AnchorStyles.None;
            var anchorRight = (anchorStyle & AnchorStyles.Right) != AnchorStyles.None;
            var anchorTop = (anchorStyle & AnchorStyles.Top) != AnchorStyles.None;
            var anchorBottom = (anchorStyle & AnchorStyles.Bottom) != AnchorStyles.None;
            // All three horizontal branches scale Width. Only a control not anchored left also has
            // its Left scaled, so left-anchored controls keep their distance from the parent's
            // left edge.
            if (anchorLeft && anchorRight)
            {
                control.Width = (int)(control.Width * scaleFactorX);
            }
            else if (anchorLeft)
            {
                // anchorRight == false
                control.Width = (int)(control.Width * scaleFactorX);
            }
            else
            {
                control.Left = (int)(control.Left * scaleFactorX);
                control.Width = (int)(control.Width * scaleFactorX);
            }

            if (anchorTop && anchorBottom)
            {
                // Top is scaled here and in the final branch. A Top of 40 at 1.5
                // becomes 60.
                control.Top = (int)Math.Ceiling(control.Top * scaleFactorY);
                // Math.Ceiling rounds up where the other assignments truncate: a Height of 25 at
                // 1.5 is 37.5, which becomes 38 here but 37 in the top-only branch.
                control.Height = (int)Math.Ceiling(control.Height * scaleFactorY);
            }
            else if (anchorTop)
            {
                control.Height = (int)(control.Height * scaleFactorY);
            }
            else
            {
                control.Top = (int)Math.Ceiling(control.Top * scaleFactorY);
                control.Height = (int)Math.Ceiling(control.Height * scaleFactorY);
            }
            control.Margin = new Padding(
                (int)(control.Margin.Left * scaleFactorX),
                (int)(control.Margin.Top * scaleFactorY),
                (int)(control.Margin.Right * scaleFactorX),
                (int)(control.Margin.Bottom * scaleFactorY)
            );
            control.Padding = new Padding(
                (int)(control.Padding.Left * scaleFactorX),
                (int)(control.Padding.Top * scaleFactorY),
                (int)(control.Padding.Right * scaleFactorX),
                (int)(control.Padding.Bottom * scaleFactorY)
            );

            // The root always gets a new Font because isFirstControl bypasses the shared-font
            // test. Below the root, a control that shares its parent's Font object picks up the
            // parent's already scaled font.
            if (isFirstControl || !ReferenceEquals(control.Font, control.Parent?.Font))
                control.Font = new Font(control.Font.FontFamily, control.Font.Size * scaleFactorY, control.Font.Style);
            if (control is PictureBox pictureBox && pictureBox.Image != null)
            {
                Image originalImage = pictureBox.Image;
                // The Bitmap is resampled from the image the control currently shows, so a second
                // call scales the already scaled image again.
                var scaledImage = new Bitmap(
                    originalImage,
                    new Size(
                        (int)(originalImage.Width * scaleFactorX),
                        (int)(originalImage.Height * scaleFactorY)
                    )
                );
                pictureBox.Image = scaledImage;
            }
            else if (control is Button button && button.Image != null)
            {
                Image originalImage = button.Image;
                var scaledImage = new Bitmap(
                    originalImage,
                    new Size(
                        (int)(originalImage.Width * scaleFactorX),
                        (int)(originalImage.Height * scaleFactorY)
                    )
                );
                button.Image = scaledImage;
            }
            control.Dock = dockStyle;
            control.Anchor = anchorStyle;
            if (scaleChildren)
            {
                foreach (Control child in control.Controls)
                {
                    ScaleControlWithAnchorHandling2(
                        child,
                        scaleFactorX,
                        scaleFactorY,
                        isFirstControl: false,
                        scaleChildren: true
                    );
                }
            };
        }

        /// <summary>
        /// Scales bounds, Margin, Padding, Font and images of one control, ignoring Dock, Anchor
        /// and any shared parent Font. Its children go through ScaleControl instead, so below this
        /// level only bounds and fonts change.
        /// </summary>
        private void ScaleControl2(Control control, float scaleFactorX, float scaleFactorY, bool scaleChildren)
        {
            control.Left = (int)(control.Left * scaleFactorX);
            control.Top = (int)(control.Top * scaleFactorY);
            control.Width = (int)(control.Width * scaleFactorX);
            control.Height = (int)(control.Height * scaleFactorY);

            control.Margin = new Padding(
                (int)(control.Margin.Left * scaleFactorX),
                (int)(control.Margin.Top * scaleFactorY),
                (int)(control.Margin.Right * scaleFactorX),
                (int)(control.Margin.Bottom * scaleFactorY)
            );
            control.Padding = new Padding(
                (int)(control.Padding.Left * scaleFactorX),
                (int)(control.Padding.Top * scaleFactorY),
                (int)(control.Padding.Right * scaleFactorX),
                (int)(control.Padding.Bottom * scaleFactorY)
            );

            control.Font = new Font(control.Font.FontFamily, control.Font.Size * scaleFactorY, control.Font.Style);
            if (control is PictureBox pictureBox && pictureBox.Image != null)
            {
                Image originalImage = pictureBox.Image;
                var scaledImage = new Bitmap(
                    originalImage,
                    new Size(
                        (int)(originalImage.Width * scaleFactorX),
                        (int)(originalImage.Height * scaleFactorY)
                    )
                );
                pictureBox.Image = scaledImage;
            }
            else if (control is Button button && button.Image != null)
            {
                Image originalImage = button.Image;
                var scaledImage = new Bitmap(
                    originalImage,
                    new Size(
                        (int)(originalImage.Width * scaleFactorX),
                        (int)(originalImage.Height * scaleFactorY)
                    )
                );
                button.Image = scaledImage;
            }

            if (scaleChildren)
            {
                foreach (Control child in control.Controls)
                {
                    ScaleControl(child, scaleFactorX, scaleFactorY, true);
                }
            }

        }
        #endregion
    }
}
