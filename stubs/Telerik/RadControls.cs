// Stand-in for Telerik UI for WinForms (Telerik.WinControls.UI): RadForm, RadLabel, RadPictureBox and
// RadImageLayout, with only the members the client's windows call, built over the WinForms controls.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    /// <summary>Marks the Telerik.WinControls namespace, which the client's forms import.</summary>
    public static class NamespaceDoc
    {
    }
}

namespace Telerik.WinControls.UI
{
    /// <summary>How RadPictureBox lays out its image.</summary>
    public enum RadImageLayout
    {
        None,
        Zoom
    }

    /// <summary>A WinForms Form that takes part in designer initialization.</summary>
    public class RadForm : Form, ISupportInitialize
    {
        public virtual void BeginInit()
        {
        }

        public virtual void EndInit()
        {
        }
    }

    /// <summary>A WinForms Label.</summary>
    public class RadLabel : Label
    {
    }

    /// <summary>
    /// A control that paints its Image at ImageAlignment, laid out by ImageLayout.
    /// </summary>
    public class RadPictureBox : Control, ISupportInitialize
    {
        private Image zImage;
        private ContentAlignment zImageAlignment = ContentAlignment.MiddleCenter;
        private RadImageLayout zImageLayout = RadImageLayout.None;

        public RadPictureBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public Image Image
        {
            get { return zImage; }
            set { zImage = value; Invalidate(); }
        }

        public ContentAlignment ImageAlignment
        {
            get { return zImageAlignment; }
            set { zImageAlignment = value; Invalidate(); }
        }

        public RadImageLayout ImageLayout
        {
            get { return zImageLayout; }
            set { zImageLayout = value; Invalidate(); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (zImage == null) return;
            Rectangle client = ClientRectangle;
            Size size = zImage.Size;
            if (zImageLayout == RadImageLayout.Zoom && size.Width > 0 && size.Height > 0)
            {
                float scale = System.Math.Min((float)client.Width / size.Width, (float)client.Height / size.Height);
                size = new Size((int)(size.Width * scale), (int)(size.Height * scale));
            }
            ContentAlignment align = zImageAlignment;
            int x = client.X, y = client.Y;
            if ((align & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0) x += (client.Width - size.Width) / 2;
            else if ((align & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0) x += client.Width - size.Width;
            if ((align & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0) y += (client.Height - size.Height) / 2;
            else if ((align & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0) y += client.Height - size.Height;
            e.Graphics.DrawImage(zImage, new Rectangle(x, y, size.Width, size.Height));
        }
    }
}
