namespace TeltaNia.PasswordManager.WindowsClient.BrowserMain
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Designer part of the browser window: a row of navigation buttons at the top and the status
    /// strip (status text, progress bar, server information) at the bottom; the browser control is
    /// added when the form loads.
    /// </summary>
    internal partial class FormBrowserWindow
    {
        private void InitializeComponent()
        {
            this.StatusStrip = new System.Windows.Forms.StatusStrip();
            this.StatusStripStatusText = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.StatusStripServerInformation = new System.Windows.Forms.ToolStripStatusLabel();
            this.ButtonHome = new System.Windows.Forms.Button();
            this.ButtonBack = new System.Windows.Forms.Button();
            this.ButtonForward = new System.Windows.Forms.Button();
            this.ButtonReload = new System.Windows.Forms.Button();
            this.ButtonReloadConfiguration = new System.Windows.Forms.Button();
            this.ButtonAuditViewer = new System.Windows.Forms.Button();
            this.StatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // StatusStrip
            // 
            this.StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusStripStatusText,
            this.StatusStripProgressBar,
            this.StatusStripServerInformation});
            this.StatusStrip.Location = new Point(0, 578);
            this.StatusStrip.Name = "StatusStrip";
            this.StatusStrip.Size = new Size(1024, 22);
            this.StatusStrip.TabIndex = 7;
            // 
            // StatusStripStatusText
            // 
            this.StatusStripStatusText.Name = "StatusStripStatusText";
            this.StatusStripStatusText.Spring = true;
            this.StatusStripStatusText.Text = "";
            this.StatusStripStatusText.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // StatusStripProgressBar
            // 
            this.StatusStripProgressBar.Name = "StatusStripProgressBar";
            this.StatusStripProgressBar.Size = new Size(150, 16);
            // 
            // StatusStripServerInformation
            // 
            this.StatusStripServerInformation.Name = "StatusStripServerInformation";
            this.StatusStripServerInformation.Text = "";
            // 
            // ButtonHome
            // 
            this.ButtonHome.Location = new Point(5, 5);
            this.ButtonHome.Name = "ButtonHome";
            this.ButtonHome.Size = new Size(75, 25);
            this.ButtonHome.TabIndex = 1;
            this.ButtonHome.Text = "Home";
            this.ButtonHome.Click += new System.EventHandler(this.ButtonHome_Click);
            // 
            // ButtonBack
            // 
            this.ButtonBack.Location = new Point(85, 5);
            this.ButtonBack.Name = "ButtonBack";
            this.ButtonBack.Size = new Size(75, 25);
            this.ButtonBack.TabIndex = 2;
            this.ButtonBack.Text = "Back";
            this.ButtonBack.Click += new System.EventHandler(this.ButtonBack_Click);
            // 
            // ButtonForward
            // 
            this.ButtonForward.Location = new Point(165, 5);
            this.ButtonForward.Name = "ButtonForward";
            this.ButtonForward.Size = new Size(75, 25);
            this.ButtonForward.TabIndex = 3;
            this.ButtonForward.Text = "Forward";
            this.ButtonForward.Click += new System.EventHandler(this.ButtonForward_Click);
            // 
            // ButtonReload
            // 
            this.ButtonReload.Location = new Point(245, 5);
            this.ButtonReload.Name = "ButtonReload";
            this.ButtonReload.Size = new Size(75, 25);
            this.ButtonReload.TabIndex = 4;
            this.ButtonReload.Text = "Reload";
            this.ButtonReload.Click += new System.EventHandler(this.ButtonReload_Click);
            // 
            // ButtonReloadConfiguration
            // 
            this.ButtonReloadConfiguration.Location = new Point(325, 5);
            this.ButtonReloadConfiguration.Name = "ButtonReloadConfiguration";
            this.ButtonReloadConfiguration.Size = new Size(120, 25);
            this.ButtonReloadConfiguration.TabIndex = 5;
            this.ButtonReloadConfiguration.Text = "Reload configuration";
            this.ButtonReloadConfiguration.Click += new System.EventHandler(this.ButtonReloadConfiguration_Click);
            // 
            // ButtonAuditViewer
            // 
            this.ButtonAuditViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonAuditViewer.Location = new Point(944, 5);
            this.ButtonAuditViewer.Name = "ButtonAuditViewer";
            this.ButtonAuditViewer.Size = new Size(75, 25);
            this.ButtonAuditViewer.TabIndex = 6;
            this.ButtonAuditViewer.Text = "Audit";
            this.ButtonAuditViewer.Click += new System.EventHandler(this.ButtonAuditViewer_Click);
            // 
            // FormBrowserWindow
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(1024, 600);
            this.Controls.Add(this.ButtonHome);
            this.Controls.Add(this.ButtonBack);
            this.Controls.Add(this.ButtonForward);
            this.Controls.Add(this.ButtonReload);
            this.Controls.Add(this.ButtonReloadConfiguration);
            this.Controls.Add(this.ButtonAuditViewer);
            this.Controls.Add(this.StatusStrip);
            this.KeyPreview = true;
            this.Name = "FormBrowserWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Self-Service Client";
            this.Load += new System.EventHandler(this.FormBrowserWindow_Load);
            this.Shown += new System.EventHandler(this.FormBrowserWindow_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormBrowserWindow_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormBrowserWindow_FormClosed);
            this.Click += new System.EventHandler(this.FormBrowserWindow_Click);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormBrowserWindow_KeyDown);
            this.LostFocus += new System.EventHandler(this.FormBrowserWindow_LostFocus);
            this.Resize += new System.EventHandler(this.FormBrowserWindow_Resize);
            this.StatusStrip.ResumeLayout(false);
            this.StatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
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
