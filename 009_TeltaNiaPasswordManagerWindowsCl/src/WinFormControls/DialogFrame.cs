/*
 * Holds a frame's visibility, thickness, margin, padding and color as designer-visible settings
 * under "Frame", and the constructor gives them defaults. Each setter only stores its value.
 * Unlike BorderControl, nothing here calls Invalidate, so changing a value does not by itself
 * request a repaint.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace TeltaNia.PasswordManager.WindowsClient.Common.WinFormControls
{
    public partial class DialogFrame
    {
        [Description("The Frame Visibility"), Category("Frame")]
        public bool FrameVisible
        {
            get { return frameVisible; }
            set { frameVisible = value; }
        }
        private bool frameVisible;

        [Description("The Frame FrameThickness"), Category("Frame")]
        public int FrameThickness
        {
            get { return _frameThickness; }
            set { _frameThickness = value; }
        }
        private int _frameThickness;

        [Description("The Frame Margin"), Category("Frame")]
        public Padding FrameMargin
        {
            get { return frameMargin; }
            set { frameMargin = value; }
        }
        private Padding frameMargin;

        [Description("The Frame Padding"), Category("Frame")]
        public Padding FramePadding
        {
            get { return framePadding; }
            set { framePadding = value; }
        }
        private Padding framePadding;

        [Description("The Frame Color"), Category("Frame")]
        public Color FrameColor
        {
            get { return frameColor; }
            set { frameColor = value; }
        }
        private Color frameColor;
        /// <summary>
        /// The designer's InitializeComponent runs first. The defaults are then assigned through
        /// the properties, so any later change to a setter also applies here.
        /// </summary>
        public DialogFrame()
        {
            InitializeComponent();
            FrameVisible = true;
            FrameThickness = 2;
            FrameMargin = new Padding(3, 3, 3, 3);
            FramePadding = new Padding(3, 3, 3, 3);
            FrameColor = Color.White;
        }
    }
}
