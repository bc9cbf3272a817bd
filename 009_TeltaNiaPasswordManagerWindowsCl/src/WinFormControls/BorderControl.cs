/*
 * Holds the style, thickness and color of a border as designer-visible settings under "Custom
 * Border". Each setter stores the value and calls Invalidate, so the control is repainted after
 * any change. CustomForm keeps one instance and reads these three values in its OnPaint to draw a
 * rectangle around its client area.
 */
namespace TeltaNia.PasswordManager.WindowsClient.Common.WinFormControls
{
    public partial class BorderControl
    {
        private System.Windows.Forms.ButtonBorderStyle zBorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
        /// <summary>
        /// CustomForm uses this value as the pen width. A value of 0 or below makes CustomForm skip
        /// drawing the border altogether.
        /// </summary>
        private int zBorderThickness = 1;
        private System.Drawing.Color zBorderColor = System.Drawing.Color.White;
        [System.ComponentModel.Description("Style of the Border"), System.ComponentModel.Category("Custom Border")]
        public System.Windows.Forms.ButtonBorderStyle BorderStyle
        {
            get
            {
                return zBorderStyle;
            }
            set
            {
                zBorderStyle = value;
                this.Invalidate();
            }
        }
        [System.ComponentModel.Description("Thickness of the Border"), System.ComponentModel.Category("Custom Border")]
        public int BorderThickness
        {
            get
            {
                return zBorderThickness;
            }
            set
            {
                zBorderThickness = value;
                this.Invalidate();
            }
        }

        [System.ComponentModel.Description("Color of the Border"), System.ComponentModel.Category("Custom Border")]
        public System.Drawing.Color BorderColor
        {
            get
            {
                return zBorderColor;
            }
            set
            {
                zBorderColor = value;
                this.Invalidate();
            }
        }

        public BorderControl()
        {
            InitializeComponent();
        }
    }
}
