namespace TeltaNia.PasswordManager.WindowsClient.BrowserMain
{
    using TeltaNia.Common.Logging;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Telerik.WinControls.UI;

    /// <summary>
    /// Designer part of the splash window: the layout of the launch window (010 FormLaunchWindow)
    /// with a status line under the content for the progress texts of the background work.
    /// </summary>
    public partial class FormSplashWindow : RadForm
    {
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(FormSplashWindow));
        internal static int ColorSetSelectionIndex = 0;
        internal static int ResoulutionIndex = -1;


        private void InitializeComponent()
        {
            this.TableLayoutPanelOuterFrame = new System.Windows.Forms.TableLayoutPanel();
            this.TableLayoutPanelMiddleFrame = new System.Windows.Forms.TableLayoutPanel();
            this.TableLayoutPanelInnerFrame = new System.Windows.Forms.TableLayoutPanel();
            this.TableLayoutPanelOuterSplitPanel = new System.Windows.Forms.TableLayoutPanel();
            this.TableLayoutPanelContentSplitPanel = new System.Windows.Forms.TableLayoutPanel();
            this.TableLayoutPanelIconBoxPanel = new System.Windows.Forms.TableLayoutPanel();
            this.IconBox = new Telerik.WinControls.UI.RadPictureBox();
            this.TableLayoutPanelLabelSplitPanel = new System.Windows.Forms.TableLayoutPanel();
            this.TableLayoutPanelLabelHeaderTextPanel = new System.Windows.Forms.TableLayoutPanel();
            this.HeaderText = new Label();
            this.TableLayoutPanelLabelDetailTextPanel = new System.Windows.Forms.TableLayoutPanel();
            this.DetailText = new Label();
            this.StatusText = new Label();
            this.ButtonHideButtons = new Button();
            this.ButtonAdjustResolutionUp = new Button();
            this.ButtonAdjustResolutionDown = new Button();
            this.ButtonAdjustFontSizeUp = new Button();
            this.ButtonAdjustFontSizeDown = new Button();
            this.ButtonAddToDetailText = new Button();
            this.ButtonChangeColorSet = new Button();

            this.TableLayoutPanelOuterFrame.SuspendLayout();
            this.TableLayoutPanelMiddleFrame.SuspendLayout();
            this.TableLayoutPanelInnerFrame.SuspendLayout();
            this.TableLayoutPanelOuterSplitPanel.SuspendLayout();
            this.TableLayoutPanelContentSplitPanel.SuspendLayout();
            this.TableLayoutPanelIconBoxPanel.SuspendLayout();
            ((ISupportInitialize)(this.IconBox)).BeginInit();
            this.TableLayoutPanelLabelSplitPanel.SuspendLayout();
            this.TableLayoutPanelLabelHeaderTextPanel.SuspendLayout();
            this.TableLayoutPanelLabelDetailTextPanel.SuspendLayout();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();

            // 
            // TableLayoutPanelOuterFrame
            // 
            this.TableLayoutPanelOuterFrame.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.TableLayoutPanelOuterFrame.BackColor = Color.Transparent;
            this.TableLayoutPanelOuterFrame.ColumnCount = 1;
            this.TableLayoutPanelOuterFrame.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.TableLayoutPanelOuterFrame.Controls.Add(this.TableLayoutPanelMiddleFrame, 0, 0);
            this.TableLayoutPanelOuterFrame.Dock = DockStyle.Fill;
            this.TableLayoutPanelOuterFrame.Location = new Point(0, 0);
            this.TableLayoutPanelOuterFrame.Margin = new Padding(0);
            this.TableLayoutPanelOuterFrame.Name = "TableLayoutPanelOuterFrame";
            this.TableLayoutPanelOuterFrame.RowCount = 1;
            this.TableLayoutPanelOuterFrame.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.TableLayoutPanelOuterFrame.Size = new Size(444, 132);
            this.TableLayoutPanelOuterFrame.TabIndex = 0;
            this.TableLayoutPanelOuterFrame.Resize += new System.EventHandler(this.MainPanel_Resize);

            // 
            // TableLayoutPanelMiddleFrame
            // 
            this.TableLayoutPanelMiddleFrame.BackColor = Color.White;
            this.TableLayoutPanelMiddleFrame.ColumnCount = 1;
            this.TableLayoutPanelMiddleFrame.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.TableLayoutPanelMiddleFrame.Controls.Add(this.TableLayoutPanelInnerFrame, 0, 0);
            this.TableLayoutPanelMiddleFrame.Dock = DockStyle.Fill;
            this.TableLayoutPanelMiddleFrame.Location = new Point(2, 2);
            this.TableLayoutPanelMiddleFrame.Margin = new Padding(2);
            this.TableLayoutPanelMiddleFrame.Name = "TableLayoutPanelMiddleFrame";
            this.TableLayoutPanelMiddleFrame.RowCount = 1;
            this.TableLayoutPanelMiddleFrame.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.TableLayoutPanelMiddleFrame.Size = new Size(440, 128);
            this.TableLayoutPanelMiddleFrame.TabIndex = 0;

            // 
            // TableLayoutPanelInnerFrame
            // 
            this.TableLayoutPanelInnerFrame.BackColor = Color.FromArgb(0, 76, 138);
            this.TableLayoutPanelInnerFrame.ColumnCount = 1;
            this.TableLayoutPanelInnerFrame.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.TableLayoutPanelInnerFrame.Controls.Add(this.TableLayoutPanelOuterSplitPanel, 0, 0);
            this.TableLayoutPanelInnerFrame.Dock = DockStyle.Fill;
            this.TableLayoutPanelInnerFrame.Location = new Point(2, 2);
            this.TableLayoutPanelInnerFrame.Margin = new Padding(2);
            this.TableLayoutPanelInnerFrame.Name = "TableLayoutPanelInnerFrame";
            this.TableLayoutPanelInnerFrame.Padding = new Padding(1);
            this.TableLayoutPanelInnerFrame.RowCount = 1;
            this.TableLayoutPanelInnerFrame.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.TableLayoutPanelInnerFrame.Size = new Size(436, 124);
            this.TableLayoutPanelInnerFrame.TabIndex = 0;

            // 
            // TableLayoutPanelOuterSplitPanel
            // 
            this.TableLayoutPanelOuterSplitPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.TableLayoutPanelOuterSplitPanel.BackColor = Color.Transparent;
            this.TableLayoutPanelOuterSplitPanel.ColumnCount = 1;
            this.TableLayoutPanelOuterSplitPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.TableLayoutPanelOuterSplitPanel.Controls.Add(this.TableLayoutPanelContentSplitPanel, 0, 0);
            this.TableLayoutPanelOuterSplitPanel.Controls.Add(this.StatusText, 0, 1);
            this.TableLayoutPanelOuterSplitPanel.Dock = DockStyle.Fill;
            this.TableLayoutPanelOuterSplitPanel.Location = new Point(1, 1);
            this.TableLayoutPanelOuterSplitPanel.Margin = new Padding(0);
            this.TableLayoutPanelOuterSplitPanel.Name = "TableLayoutPanelOuterSplitPanel";
            this.TableLayoutPanelOuterSplitPanel.RowCount = 2;
            this.TableLayoutPanelOuterSplitPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.TableLayoutPanelOuterSplitPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
            this.TableLayoutPanelOuterSplitPanel.Size = new Size(434, 122);
            this.TableLayoutPanelOuterSplitPanel.TabIndex = 2;

            // 
            // TableLayoutPanelContentSplitPanel
            // 
            this.TableLayoutPanelContentSplitPanel.BackColor = Color.Transparent;
            this.TableLayoutPanelContentSplitPanel.ColumnCount = 2;
            this.TableLayoutPanelContentSplitPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 102F));
            this.TableLayoutPanelContentSplitPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.TableLayoutPanelContentSplitPanel.Controls.Add(this.TableLayoutPanelIconBoxPanel, 0, 0);
            this.TableLayoutPanelContentSplitPanel.Controls.Add(this.TableLayoutPanelLabelSplitPanel, 1, 0);
            this.TableLayoutPanelContentSplitPanel.Dock = DockStyle.Fill;
            this.TableLayoutPanelContentSplitPanel.Location = new Point(0, 0);
            this.TableLayoutPanelContentSplitPanel.Margin = new Padding(0);
            this.TableLayoutPanelContentSplitPanel.Name = "TableLayoutPanelContentSplitPanel";
            this.TableLayoutPanelContentSplitPanel.RowCount = 1;
            this.TableLayoutPanelContentSplitPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.TableLayoutPanelContentSplitPanel.Size = new Size(434, 100);
            this.TableLayoutPanelContentSplitPanel.TabIndex = 0;

            // 
            // TableLayoutPanelIconBoxPanel
            // 
            this.TableLayoutPanelIconBoxPanel.BackColor = Color.Transparent;
            this.TableLayoutPanelIconBoxPanel.ColumnCount = 1;
            this.TableLayoutPanelIconBoxPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.TableLayoutPanelIconBoxPanel.Controls.Add(this.IconBox, 0, 0);
            this.TableLayoutPanelIconBoxPanel.Dock = DockStyle.Fill;
            this.TableLayoutPanelIconBoxPanel.Location = new Point(0, 0);
            this.TableLayoutPanelIconBoxPanel.Margin = new Padding(0);
            this.TableLayoutPanelIconBoxPanel.Name = "TableLayoutPanelIconBoxPanel";
            this.TableLayoutPanelIconBoxPanel.RowCount = 1;
            this.TableLayoutPanelIconBoxPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.TableLayoutPanelIconBoxPanel.Size = new Size(102, 100);
            this.TableLayoutPanelIconBoxPanel.TabIndex = 0;

            // 
            // IconBox
            // 
            this.IconBox.BackColor = Color.Transparent;
            this.IconBox.Dock = DockStyle.Fill;
            this.IconBox.Image = global::TeltaNia.PasswordManager.WindowsClient.Common.Properties.Resources.Symbols_DarkBlue_White_Lock_Key_128x128;
            this.IconBox.ImageAlignment = ContentAlignment.MiddleCenter;
            this.IconBox.ImageLayout = Telerik.WinControls.UI.RadImageLayout.Zoom;
            this.IconBox.Location = new Point(15, 15);
            this.IconBox.Margin = new Padding(15, 15, 15, 15);
            this.IconBox.Name = "IconBox";
            this.IconBox.Size = new Size(72, 70);
            this.IconBox.TabIndex = 1;

            // 
            // TableLayoutPanelLabelSplitPanel
            // 
            this.TableLayoutPanelLabelSplitPanel.BackColor = Color.Transparent;
            this.TableLayoutPanelLabelSplitPanel.ColumnCount = 1;
            this.TableLayoutPanelLabelSplitPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.TableLayoutPanelLabelSplitPanel.Controls.Add(this.TableLayoutPanelLabelHeaderTextPanel, 0, 0);
            this.TableLayoutPanelLabelSplitPanel.Controls.Add(this.TableLayoutPanelLabelDetailTextPanel, 0, 1);
            this.TableLayoutPanelLabelSplitPanel.Dock = DockStyle.Fill;
            this.TableLayoutPanelLabelSplitPanel.Location = new Point(102, 0);
            this.TableLayoutPanelLabelSplitPanel.Margin = new Padding(0);
            this.TableLayoutPanelLabelSplitPanel.Name = "TableLayoutPanelLabelSplitPanel";
            this.TableLayoutPanelLabelSplitPanel.RowCount = 2;
            this.TableLayoutPanelLabelSplitPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 45F));
            this.TableLayoutPanelLabelSplitPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 55F));
            this.TableLayoutPanelLabelSplitPanel.Size = new Size(332, 100);
            this.TableLayoutPanelLabelSplitPanel.TabIndex = 0;

            // 
            // TableLayoutPanelLabelHeaderTextPanel
            // 
            this.TableLayoutPanelLabelHeaderTextPanel.ColumnCount = 1;
            this.TableLayoutPanelLabelHeaderTextPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.TableLayoutPanelLabelHeaderTextPanel.Controls.Add(this.HeaderText, 0, 0);
            this.TableLayoutPanelLabelHeaderTextPanel.Dock = DockStyle.Fill;
            this.TableLayoutPanelLabelHeaderTextPanel.Location = new Point(0, 0);
            this.TableLayoutPanelLabelHeaderTextPanel.Margin = new Padding(0);
            this.TableLayoutPanelLabelHeaderTextPanel.Name = "TableLayoutPanelLabelHeaderTextPanel";
            this.TableLayoutPanelLabelHeaderTextPanel.RowCount = 1;
            this.TableLayoutPanelLabelHeaderTextPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.TableLayoutPanelLabelHeaderTextPanel.Size = new Size(332, 45);
            this.TableLayoutPanelLabelHeaderTextPanel.TabIndex = 1;

            // 
            // HeaderText
            // 
            this.HeaderText.BackColor = Color.Transparent;
            this.HeaderText.Dock = DockStyle.Fill;
            this.HeaderText.Font = new Font("Segoe UI", 21F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.HeaderText.ForeColor = Color.White;
            this.HeaderText.Location = new Point(0, 0);
            this.HeaderText.Margin = new Padding(0);
            this.HeaderText.Name = "HeaderText";
            this.HeaderText.Size = new Size(332, 45);
            this.HeaderText.TabIndex = 0;
            this.HeaderText.Text = "[HeaderText]";
            this.HeaderText.TextAlign = ContentAlignment.BottomLeft;
            this.HeaderText.Resize += new System.EventHandler(this.HeaderText_Resize);

            // 
            // TableLayoutPanelLabelDetailTextPanel
            // 
            this.TableLayoutPanelLabelDetailTextPanel.ColumnCount = 1;
            this.TableLayoutPanelLabelDetailTextPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.TableLayoutPanelLabelDetailTextPanel.Controls.Add(this.DetailText, 0, 0);
            this.TableLayoutPanelLabelDetailTextPanel.Dock = DockStyle.Fill;
            this.TableLayoutPanelLabelDetailTextPanel.Location = new Point(0, 45);
            this.TableLayoutPanelLabelDetailTextPanel.Margin = new Padding(0);
            this.TableLayoutPanelLabelDetailTextPanel.Name = "TableLayoutPanelLabelDetailTextPanel";
            this.TableLayoutPanelLabelDetailTextPanel.RowCount = 1;
            this.TableLayoutPanelLabelDetailTextPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.TableLayoutPanelLabelDetailTextPanel.Size = new Size(332, 55);
            this.TableLayoutPanelLabelDetailTextPanel.TabIndex = 1;

            // 
            // DetailText
            // 
            this.DetailText.BackColor = Color.Transparent;
            this.DetailText.Dock = DockStyle.Fill;
            this.DetailText.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.DetailText.ForeColor = Color.White;
            this.DetailText.Location = new Point(0, 0);
            this.DetailText.Margin = new Padding(0);
            this.DetailText.Name = "DetailText";
            this.DetailText.Size = new Size(332, 55);
            this.DetailText.TabIndex = 0;
            this.DetailText.Text = "[DetailText]";

            this.DetailText.Resize += new System.EventHandler(this.DetailText_Resize);

            // 
            // StatusText
            // 
            this.StatusText.BackColor = Color.Transparent;
            this.StatusText.Dock = DockStyle.Fill;
            this.StatusText.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.StatusText.ForeColor = Color.White;
            this.StatusText.Margin = new Padding(0);
            this.StatusText.Name = "StatusText";
            this.StatusText.Size = new Size(434, 22);
            this.StatusText.TabIndex = 1;
            this.StatusText.Text = "";
            this.StatusText.TextAlign = ContentAlignment.MiddleLeft;

            // 
            // ButtonHideButtons
            // 
            this.ButtonHideButtons.BackColor = SystemColors.ButtonFace;
            this.ButtonHideButtons.ForeColor = Color.Black;
            this.ButtonHideButtons.Location = new Point(5, 5);
            this.ButtonHideButtons.Margin = new Padding(2);
            this.ButtonHideButtons.Name = "ButtonHideButtons";
            this.ButtonHideButtons.Size = new Size(55, 22);
            this.ButtonHideButtons.TabIndex = 0;
            this.ButtonHideButtons.Text = "Hide";
            this.ButtonHideButtons.UseVisualStyleBackColor = false;
            this.ButtonHideButtons.Visible = false;
            this.ButtonHideButtons.Click += new System.EventHandler(this.ButtonHideButtons_Click);

            // 
            // ButtonAdjustResolutionUp
            // 
            this.ButtonAdjustResolutionUp.BackColor = SystemColors.ButtonFace;
            this.ButtonAdjustResolutionUp.ForeColor = Color.Black;
            this.ButtonAdjustResolutionUp.Location = new Point(65, 5);
            this.ButtonAdjustResolutionUp.Margin = new Padding(2);
            this.ButtonAdjustResolutionUp.Name = "ButtonAdjustResolutionUp";
            this.ButtonAdjustResolutionUp.Size = new Size(55, 22);
            this.ButtonAdjustResolutionUp.TabIndex = 0;
            this.ButtonAdjustResolutionUp.Text = "Res. Up";
            this.ButtonAdjustResolutionUp.UseVisualStyleBackColor = false;
            this.ButtonAdjustResolutionUp.Visible = false;
            this.ButtonAdjustResolutionUp.Click += new System.EventHandler(this.ButtonAdjustResolutionUp_Click);
            this.ButtonAdjustResolutionUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ButtonAdjustResolutionUp_MouseDown);

            // 
            // ButtonAdjustResolutionDown
            // 
            this.ButtonAdjustResolutionDown.BackColor = SystemColors.ButtonFace;
            this.ButtonAdjustResolutionDown.ForeColor = Color.Black;
            this.ButtonAdjustResolutionDown.Location = new Point(65, 30);
            this.ButtonAdjustResolutionDown.Margin = new Padding(2);
            this.ButtonAdjustResolutionDown.Name = "ButtonAdjustResolutionDown";
            this.ButtonAdjustResolutionDown.Size = new Size(55, 22);
            this.ButtonAdjustResolutionDown.TabIndex = 0;
            this.ButtonAdjustResolutionDown.Text = "Res. Down";
            this.ButtonAdjustResolutionDown.UseVisualStyleBackColor = false;
            this.ButtonAdjustResolutionDown.Visible = false;
            this.ButtonAdjustResolutionDown.Click += new System.EventHandler(this.ButtonAdjustResolutionDown_Click);
            this.ButtonAdjustResolutionDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ButtonAdjustResolutionDown_MouseDown);

            // 
            // ButtonAdjustFontSizeUp
            // 
            this.ButtonAdjustFontSizeUp.BackColor = SystemColors.ButtonFace;
            this.ButtonAdjustFontSizeUp.ForeColor = Color.Black;
            this.ButtonAdjustFontSizeUp.Location = new Point(125, 5);
            this.ButtonAdjustFontSizeUp.Margin = new Padding(2);
            this.ButtonAdjustFontSizeUp.Name = "ButtonAdjustFontSizeUp";
            this.ButtonAdjustFontSizeUp.Size = new Size(55, 22);
            this.ButtonAdjustFontSizeUp.TabIndex = 0;
            this.ButtonAdjustFontSizeUp.Text = "Font +";
            this.ButtonAdjustFontSizeUp.UseVisualStyleBackColor = false;
            this.ButtonAdjustFontSizeUp.Visible = false;
            this.ButtonAdjustFontSizeUp.Click += new System.EventHandler(this.ButtonAdjustFontSizeUp_Click);

            // 
            // ButtonAdjustFontSizeDown
            // 
            this.ButtonAdjustFontSizeDown.BackColor = SystemColors.ButtonFace;
            this.ButtonAdjustFontSizeDown.ForeColor = Color.Black;
            this.ButtonAdjustFontSizeDown.Location = new Point(125, 30);
            this.ButtonAdjustFontSizeDown.Margin = new Padding(2);
            this.ButtonAdjustFontSizeDown.Name = "ButtonAdjustFontSizeDown";
            this.ButtonAdjustFontSizeDown.Size = new Size(55, 22);
            this.ButtonAdjustFontSizeDown.TabIndex = 0;
            this.ButtonAdjustFontSizeDown.Text = "Font -";
            this.ButtonAdjustFontSizeDown.UseVisualStyleBackColor = false;
            this.ButtonAdjustFontSizeDown.Visible = false;
            this.ButtonAdjustFontSizeDown.Click += new System.EventHandler(this.ButtonAdjustFontSizeDown_Click);

            // 
            // ButtonAddToDetailText
            // 
            this.ButtonAddToDetailText.BackColor = SystemColors.ButtonFace;
            this.ButtonAddToDetailText.ForeColor = Color.Black;
            this.ButtonAddToDetailText.Location = new Point(185, 5);
            this.ButtonAddToDetailText.Margin = new Padding(2);
            this.ButtonAddToDetailText.Name = "ButtonAddToDetailText";
            this.ButtonAddToDetailText.Size = new Size(55, 22);
            this.ButtonAddToDetailText.TabIndex = 0;
            this.ButtonAddToDetailText.Text = "Text";
            this.ButtonAddToDetailText.UseVisualStyleBackColor = false;
            this.ButtonAddToDetailText.Visible = false;
            this.ButtonAddToDetailText.Click += new System.EventHandler(this.ButtonAddToDetailText_Click);

            // 
            // ButtonChangeColorSet
            // 
            this.ButtonChangeColorSet.BackColor = SystemColors.ButtonFace;
            this.ButtonChangeColorSet.ForeColor = Color.Black;
            this.ButtonChangeColorSet.Location = new Point(245, 5);
            this.ButtonChangeColorSet.Margin = new Padding(2);
            this.ButtonChangeColorSet.Name = "ButtonChangeColorSet";
            this.ButtonChangeColorSet.Size = new Size(55, 22);
            this.ButtonChangeColorSet.TabIndex = 0;
            this.ButtonChangeColorSet.Text = "Colors";
            this.ButtonChangeColorSet.UseVisualStyleBackColor = false;
            this.ButtonChangeColorSet.Visible = false;
            this.ButtonChangeColorSet.Click += new System.EventHandler(this.ButtonChangeColorSet_Click);

            // 
            // FormSplashWindow
            // 
            this.AutoScaleDimensions = new SizeF(120F, 120F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(0, 76, 138);
            this.ClientSize = new Size(444, 132);
            this.Controls.Add(this.ButtonHideButtons);
            this.Controls.Add(this.ButtonAdjustResolutionUp);
            this.Controls.Add(this.ButtonAdjustResolutionDown);
            this.Controls.Add(this.ButtonAdjustFontSizeUp);
            this.Controls.Add(this.ButtonAdjustFontSizeDown);
            this.Controls.Add(this.ButtonAddToDetailText);
            this.Controls.Add(this.ButtonChangeColorSet);
            this.Controls.Add(this.TableLayoutPanelOuterFrame);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Margin = new Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSplashWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormSplashWindow_Load);
            this.Shown += new System.EventHandler(this.FormSplashWindow_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSplashWindow_FormClosing);
            this.Resize += new System.EventHandler(this.FormSplashWindow_Resize);
            
            this.TableLayoutPanelOuterFrame.ResumeLayout(false);
            this.TableLayoutPanelMiddleFrame.ResumeLayout(false);
            this.TableLayoutPanelInnerFrame.ResumeLayout(false);
            this.TableLayoutPanelOuterSplitPanel.ResumeLayout(false);
            this.TableLayoutPanelContentSplitPanel.ResumeLayout(false);
            this.TableLayoutPanelIconBoxPanel.ResumeLayout(false);
            ((ISupportInitialize)(this.IconBox)).EndInit();
            this.TableLayoutPanelLabelSplitPanel.ResumeLayout(false);
            this.TableLayoutPanelLabelHeaderTextPanel.ResumeLayout(false);
            this.TableLayoutPanelLabelDetailTextPanel.ResumeLayout(false);
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
