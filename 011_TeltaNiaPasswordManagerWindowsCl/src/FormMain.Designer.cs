using System;
using System.Windows.Forms;
using TeltaNia.Common.Logging;

namespace TeltaNia.PasswordManager.WindowsClient.EnrollmentEnforcementClient
{
    public partial class FormMain : Form
    {
        #region ----- Instance Members -----

        /// <summary>
        /// One logger is shared by every FormMain instance and is keyed to this type, so its log
        /// entries are attributed to FormMain.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(FormMain));

        #endregion

        #region Windows Forms Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.NotifyIconTraybar = new System.Windows.Forms.NotifyIcon(this.components);
            this.TimerTraybarIcon = new System.Windows.Forms.Timer(this.components);
            this.ButtonClose = new System.Windows.Forms.Button();
            this.WindowSplitPanel = new System.Windows.Forms.TableLayoutPanel();
            this.HeaderPanel = new System.Windows.Forms.Panel();
            this.HeaderSplitPanel = new System.Windows.Forms.TableLayoutPanel();
            this.HeaderLeftPanel = new System.Windows.Forms.Panel();
            this.HeaderLeftIconBox = new System.Windows.Forms.PictureBox();
            this.HeaderCenterPanel = new System.Windows.Forms.TableLayoutPanel();
            this.HeaderCenterSolutionTitlePanel = new System.Windows.Forms.Panel();
            this.HeaderCenterSolutionTitleLabel = new System.Windows.Forms.Label();
            this.HeaderCenterApplicationTitlePanel = new System.Windows.Forms.Panel();
            this.HeaderCenterApplicationTitleLabel = new System.Windows.Forms.Label();
            this.HeaderRightPanel = new System.Windows.Forms.Panel();
            this.ContentPanel = new System.Windows.Forms.Panel();
            this.ContentDetailTextLabel = new System.Windows.Forms.Label();
            this.ContentHeaderTextLabel = new System.Windows.Forms.Label();
            this.ContentPostponePanel = new System.Windows.Forms.Panel();
            this.ContentPostponeComboBox = new System.Windows.Forms.ComboBox();
            this.ContentPostponeTextLabel = new System.Windows.Forms.Label();
            this.ContentSplitLine = new System.Windows.Forms.Label();
            this.FooterPanel = new System.Windows.Forms.Panel();
            this.FooterPostponeButton = new System.Windows.Forms.Button();
            this.FooterEnrollNowButton = new System.Windows.Forms.Button();
            this.WindowSplitPanel.SuspendLayout();
            this.HeaderPanel.SuspendLayout();
            this.HeaderSplitPanel.SuspendLayout();
            this.HeaderLeftPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HeaderLeftIconBox)).BeginInit();
            this.HeaderCenterPanel.SuspendLayout();
            this.HeaderCenterSolutionTitlePanel.SuspendLayout();
            this.HeaderCenterApplicationTitlePanel.SuspendLayout();
            this.ContentPanel.SuspendLayout();
            this.ContentPostponePanel.SuspendLayout();
            this.FooterPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // NotifyIconTraybar
            // 
            this.NotifyIconTraybar.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.NotifyIconTraybar.BalloonTipText = "Bla bla. Enroll Enroll";
            this.NotifyIconTraybar.BalloonTipTitle = "Enroll!";
            this.NotifyIconTraybar.Text = "Password Manager Enrollment Enforcement Client\r\n";
            this.NotifyIconTraybar.Visible = true;
            this.NotifyIconTraybar.BalloonTipClicked += new System.EventHandler(this.TraybarIcon_BalloonTipClicked);
            this.NotifyIconTraybar.Click += new System.EventHandler(this.TraybarIcon_Click);
            // 
            // TimerTraybarIcon
            // 
            this.TimerTraybarIcon.Tick += new System.EventHandler(this.TimerTraybarIcon_Tick);
            // 
            // ButtonClose
            // 
            this.ButtonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonClose.Location = new System.Drawing.Point(402, 418);
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.Size = new System.Drawing.Size(150, 23);
            this.ButtonClose.TabIndex = 1;
            this.ButtonClose.Text = "Close";
            this.ButtonClose.UseVisualStyleBackColor = true;
            this.ButtonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            this.ButtonClose.MouseHover += new System.EventHandler(this.ButtonClose_MouseHover);
            // 
            // WindowSplitPanel
            // 
            this.WindowSplitPanel.BackColor = System.Drawing.Color.Transparent;
            this.WindowSplitPanel.ColumnCount = 1;
            this.WindowSplitPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.WindowSplitPanel.Controls.Add(this.HeaderPanel, 0, 0);
            this.WindowSplitPanel.Controls.Add(this.ContentPanel, 0, 1);
            this.WindowSplitPanel.Controls.Add(this.FooterPanel, 0, 2);
            this.WindowSplitPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WindowSplitPanel.Location = new System.Drawing.Point(0, 0);
            this.WindowSplitPanel.Margin = new System.Windows.Forms.Padding(0);
            this.WindowSplitPanel.Name = "WindowSplitPanel";
            this.WindowSplitPanel.RowCount = 3;
            this.WindowSplitPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.WindowSplitPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.WindowSplitPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.WindowSplitPanel.Size = new System.Drawing.Size(599, 458);
            this.WindowSplitPanel.TabIndex = 9;
            this.WindowSplitPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.BackColor = System.Drawing.Color.Transparent;
            this.HeaderPanel.BackgroundImage = global::TeltaNia.PasswordManager.WindowsClient.EnrollmentEnforcementClient.Properties.Resources.WindowsClient_HeaderBackgroundImage2;
            this.HeaderPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.HeaderPanel.Controls.Add(this.HeaderSplitPanel);
            this.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.HeaderPanel.Margin = new System.Windows.Forms.Padding(0);
            this.HeaderPanel.Name = "HeaderPanel";
            this.HeaderPanel.Size = new System.Drawing.Size(599, 91);
            this.HeaderPanel.TabIndex = 9;
            this.HeaderPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            // 
            // HeaderSplitPanel
            // 
            this.HeaderSplitPanel.BackColor = System.Drawing.Color.Transparent;
            this.HeaderSplitPanel.ColumnCount = 3;
            this.HeaderSplitPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.HeaderSplitPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.HeaderSplitPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.HeaderSplitPanel.Controls.Add(this.HeaderLeftPanel, 0, 0);
            this.HeaderSplitPanel.Controls.Add(this.HeaderCenterPanel, 1, 0);
            this.HeaderSplitPanel.Controls.Add(this.HeaderRightPanel, 2, 0);
            this.HeaderSplitPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeaderSplitPanel.Location = new System.Drawing.Point(0, 0);
            this.HeaderSplitPanel.Margin = new System.Windows.Forms.Padding(0);
            this.HeaderSplitPanel.Name = "HeaderSplitPanel";
            this.HeaderSplitPanel.RowCount = 1;
            this.HeaderSplitPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.HeaderSplitPanel.Size = new System.Drawing.Size(599, 91);
            this.HeaderSplitPanel.TabIndex = 9;
            this.HeaderSplitPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            // 
            // HeaderLeftPanel
            // 
            this.HeaderLeftPanel.BackColor = System.Drawing.Color.Transparent;
            this.HeaderLeftPanel.Controls.Add(this.HeaderLeftIconBox);
            this.HeaderLeftPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeaderLeftPanel.Location = new System.Drawing.Point(0, 0);
            this.HeaderLeftPanel.Margin = new System.Windows.Forms.Padding(0);
            this.HeaderLeftPanel.Name = "HeaderLeftPanel";
            this.HeaderLeftPanel.Padding = new System.Windows.Forms.Padding(15);
            this.HeaderLeftPanel.Size = new System.Drawing.Size(90, 91);
            this.HeaderLeftPanel.TabIndex = 0;
            this.HeaderLeftPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            // 
            // HeaderLeftIconBox
            // 
            this.HeaderLeftIconBox.BackColor = System.Drawing.Color.Transparent;
            this.HeaderLeftIconBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeaderLeftIconBox.Image = global::TeltaNia.PasswordManager.WindowsClient.EnrollmentEnforcementClient.Properties.Resources.WindowsClient_LogoImage;
            this.HeaderLeftIconBox.Location = new System.Drawing.Point(15, 15);
            this.HeaderLeftIconBox.Name = "HeaderLeftIconBox";
            this.HeaderLeftIconBox.Size = new System.Drawing.Size(60, 61);
            this.HeaderLeftIconBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.HeaderLeftIconBox.TabIndex = 7;
            this.HeaderLeftIconBox.TabStop = false;
            this.HeaderLeftIconBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            // 
            // HeaderCenterPanel
            // 
            this.HeaderCenterPanel.ColumnCount = 1;
            this.HeaderCenterPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.HeaderCenterPanel.Controls.Add(this.HeaderCenterSolutionTitlePanel, 0, 0);
            this.HeaderCenterPanel.Controls.Add(this.HeaderCenterApplicationTitlePanel, 0, 1);
            this.HeaderCenterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeaderCenterPanel.Location = new System.Drawing.Point(90, 0);
            this.HeaderCenterPanel.Margin = new System.Windows.Forms.Padding(0);
            this.HeaderCenterPanel.Name = "HeaderCenterPanel";
            this.HeaderCenterPanel.RowCount = 2;
            this.HeaderCenterPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.HeaderCenterPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.HeaderCenterPanel.Size = new System.Drawing.Size(389, 91);
            this.HeaderCenterPanel.TabIndex = 1;
            this.HeaderCenterPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            // 
            // HeaderCenterSolutionTitlePanel
            // 
            this.HeaderCenterSolutionTitlePanel.Controls.Add(this.HeaderCenterSolutionTitleLabel);
            this.HeaderCenterSolutionTitlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeaderCenterSolutionTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.HeaderCenterSolutionTitlePanel.Margin = new System.Windows.Forms.Padding(0);
            this.HeaderCenterSolutionTitlePanel.Name = "HeaderCenterSolutionTitlePanel";
            this.HeaderCenterSolutionTitlePanel.Size = new System.Drawing.Size(389, 45);
            this.HeaderCenterSolutionTitlePanel.TabIndex = 0;
            this.HeaderCenterSolutionTitlePanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            // 
            // HeaderCenterSolutionTitleLabel
            // 
            this.HeaderCenterSolutionTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.HeaderCenterSolutionTitleLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.HeaderCenterSolutionTitleLabel.Font = new System.Drawing.Font("Segoe UI", 16.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HeaderCenterSolutionTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.HeaderCenterSolutionTitleLabel.Margin = new System.Windows.Forms.Padding(0);
            this.HeaderCenterSolutionTitleLabel.Name = "HeaderCenterSolutionTitleLabel";
            this.HeaderCenterSolutionTitleLabel.Size = new System.Drawing.Size(389, 45);
            this.HeaderCenterSolutionTitleLabel.TabIndex = 11;
            this.HeaderCenterSolutionTitleLabel.Text = "Password Manager";
            this.HeaderCenterSolutionTitleLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.HeaderCenterSolutionTitleLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            // 
            // HeaderCenterApplicationTitlePanel
            // 
            this.HeaderCenterApplicationTitlePanel.Controls.Add(this.HeaderCenterApplicationTitleLabel);
            this.HeaderCenterApplicationTitlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeaderCenterApplicationTitlePanel.Location = new System.Drawing.Point(0, 45);
            this.HeaderCenterApplicationTitlePanel.Margin = new System.Windows.Forms.Padding(0);
            this.HeaderCenterApplicationTitlePanel.Name = "HeaderCenterApplicationTitlePanel";
            this.HeaderCenterApplicationTitlePanel.Size = new System.Drawing.Size(389, 46);
            this.HeaderCenterApplicationTitlePanel.TabIndex = 1;
            this.HeaderCenterApplicationTitlePanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            // 
            // HeaderCenterApplicationTitleLabel
            // 
            this.HeaderCenterApplicationTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.HeaderCenterApplicationTitleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeaderCenterApplicationTitleLabel.Font = new System.Drawing.Font("Segoe UI", 22.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HeaderCenterApplicationTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.HeaderCenterApplicationTitleLabel.Margin = new System.Windows.Forms.Padding(0);
            this.HeaderCenterApplicationTitleLabel.Name = "HeaderCenterApplicationTitleLabel";
            this.HeaderCenterApplicationTitleLabel.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.HeaderCenterApplicationTitleLabel.Size = new System.Drawing.Size(389, 46);
            this.HeaderCenterApplicationTitleLabel.TabIndex = 12;
            this.HeaderCenterApplicationTitleLabel.Text = "Windows Client";
            this.HeaderCenterApplicationTitleLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            // 
            // HeaderRightPanel
            // 
            this.HeaderRightPanel.BackColor = System.Drawing.Color.Transparent;
            this.HeaderRightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeaderRightPanel.Location = new System.Drawing.Point(479, 0);
            this.HeaderRightPanel.Margin = new System.Windows.Forms.Padding(0);
            this.HeaderRightPanel.Name = "HeaderRightPanel";
            this.HeaderRightPanel.Size = new System.Drawing.Size(120, 91);
            this.HeaderRightPanel.TabIndex = 2;
            this.HeaderRightPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            // 
            // ContentPanel
            // 
            this.ContentPanel.BackColor = System.Drawing.Color.Transparent;
            this.ContentPanel.Controls.Add(this.ContentDetailTextLabel);
            this.ContentPanel.Controls.Add(this.ContentHeaderTextLabel);
            this.ContentPanel.Controls.Add(this.ContentPostponePanel);
            this.ContentPanel.Controls.Add(this.ContentPostponeTextLabel);
            this.ContentPanel.Controls.Add(this.ContentSplitLine);
            this.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContentPanel.Location = new System.Drawing.Point(0, 91);
            this.ContentPanel.Margin = new System.Windows.Forms.Padding(0);
            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Size = new System.Drawing.Size(599, 320);
            this.ContentPanel.TabIndex = 9;
            this.ContentPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            // 
            // ContentDetailTextLabel
            // 
            this.ContentDetailTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ContentDetailTextLabel.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ContentDetailTextLabel.Location = new System.Drawing.Point(20, 75);
            this.ContentDetailTextLabel.Name = "ContentDetailTextLabel";
            this.ContentDetailTextLabel.Size = new System.Drawing.Size(550, 170);
            this.ContentDetailTextLabel.TabIndex = 10;
            this.ContentDetailTextLabel.Text = "ContentDetailTextLabel";
            this.ContentDetailTextLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            // 
            // ContentHeaderTextLabel
            // 
            this.ContentHeaderTextLabel.BackColor = System.Drawing.Color.Transparent;
            this.ContentHeaderTextLabel.Font = new System.Drawing.Font("Segoe UI", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ContentHeaderTextLabel.Location = new System.Drawing.Point(19, 20);
            this.ContentHeaderTextLabel.Name = "ContentHeaderTextLabel";
            this.ContentHeaderTextLabel.Size = new System.Drawing.Size(550, 50);
            this.ContentHeaderTextLabel.TabIndex = 9;
            this.ContentHeaderTextLabel.Text = "ContentHeaderTextLabel";
            this.ContentHeaderTextLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.ContentHeaderTextLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            // 
            // ContentPostponePanel
            // 
            this.ContentPostponePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ContentPostponePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ContentPostponePanel.Controls.Add(this.ContentPostponeComboBox);
            this.ContentPostponePanel.Location = new System.Drawing.Point(425, 280);
            this.ContentPostponePanel.Name = "ContentPostponePanel";
            this.ContentPostponePanel.Size = new System.Drawing.Size(150, 27);
            this.ContentPostponePanel.TabIndex = 17;
            this.ContentPostponePanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            // 
            // ContentPostponeComboBox
            // 
            this.ContentPostponeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ContentPostponeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ContentPostponeComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ContentPostponeComboBox.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ContentPostponeComboBox.FormattingEnabled = true;
            this.ContentPostponeComboBox.Location = new System.Drawing.Point(-1, 3);
            this.ContentPostponeComboBox.Name = "ContentPostponeComboBox";
            this.ContentPostponeComboBox.Size = new System.Drawing.Size(147, 31);
            this.ContentPostponeComboBox.TabIndex = 13;
            // 
            // ContentPostponeTextLabel
            // 
            this.ContentPostponeTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ContentPostponeTextLabel.AutoSize = true;
            this.ContentPostponeTextLabel.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ContentPostponeTextLabel.Location = new System.Drawing.Point(425, 257);
            this.ContentPostponeTextLabel.Name = "ContentPostponeTextLabel";
            this.ContentPostponeTextLabel.Size = new System.Drawing.Size(213, 23);
            this.ContentPostponeTextLabel.TabIndex = 11;
            this.ContentPostponeTextLabel.Text = "ContentPostponeTextLabel";
            this.ContentPostponeTextLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            // 
            // ContentSplitLine
            // 
            this.ContentSplitLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ContentSplitLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ContentSplitLine.Location = new System.Drawing.Point(24, 620);
            this.ContentSplitLine.Name = "ContentSplitLine";
            this.ContentSplitLine.Size = new System.Drawing.Size(947, 2);
            this.ContentSplitLine.TabIndex = 13;
            this.ContentSplitLine.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            // 
            // FooterPanel
            // 
            this.FooterPanel.BackColor = System.Drawing.Color.LightSteelBlue;
            this.FooterPanel.Controls.Add(this.FooterPostponeButton);
            this.FooterPanel.Controls.Add(this.FooterEnrollNowButton);
            this.FooterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FooterPanel.Location = new System.Drawing.Point(0, 411);
            this.FooterPanel.Margin = new System.Windows.Forms.Padding(0);
            this.FooterPanel.Name = "FooterPanel";
            this.FooterPanel.Size = new System.Drawing.Size(599, 47);
            this.FooterPanel.TabIndex = 9;
            this.FooterPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            // 
            // FooterPostponeButton
            // 
            this.FooterPostponeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.FooterPostponeButton.BackColor = System.Drawing.Color.White;
            this.FooterPostponeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.FooterPostponeButton.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FooterPostponeButton.Location = new System.Drawing.Point(425, 8);
            this.FooterPostponeButton.Name = "FooterPostponeButton";
            this.FooterPostponeButton.Size = new System.Drawing.Size(150, 32);
            this.FooterPostponeButton.TabIndex = 10;
            this.FooterPostponeButton.Text = "Remind me in:";
            this.FooterPostponeButton.UseVisualStyleBackColor = false;
            this.FooterPostponeButton.Click += new System.EventHandler(this.FooterPostponeButton_Click);
            // 
            // FooterEnrollNowButton
            // 
            this.FooterEnrollNowButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.FooterEnrollNowButton.BackColor = System.Drawing.Color.White;
            this.FooterEnrollNowButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.FooterEnrollNowButton.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FooterEnrollNowButton.Location = new System.Drawing.Point(270, 8);
            this.FooterEnrollNowButton.Name = "FooterEnrollNowButton";
            this.FooterEnrollNowButton.Size = new System.Drawing.Size(150, 32);
            this.FooterEnrollNowButton.TabIndex = 9;
            this.FooterEnrollNowButton.Text = "Enroll now";
            this.FooterEnrollNowButton.UseVisualStyleBackColor = false;
            this.FooterEnrollNowButton.Click += new System.EventHandler(this.FooterEnrollNowButton_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(599, 458);
            this.ControlBox = false;
            this.Controls.Add(this.WindowSplitPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMain";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.Shown += new System.EventHandler(this.FormMain_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            this.WindowSplitPanel.ResumeLayout(false);
            this.HeaderPanel.ResumeLayout(false);
            this.HeaderSplitPanel.ResumeLayout(false);
            this.HeaderLeftPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.HeaderLeftIconBox)).EndInit();
            this.HeaderCenterPanel.ResumeLayout(false);
            this.HeaderCenterSolutionTitlePanel.ResumeLayout(false);
            this.HeaderCenterApplicationTitlePanel.ResumeLayout(false);
            this.ContentPanel.ResumeLayout(false);
            this.ContentPanel.PerformLayout();
            this.ContentPostponePanel.ResumeLayout(false);
            this.FooterPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
