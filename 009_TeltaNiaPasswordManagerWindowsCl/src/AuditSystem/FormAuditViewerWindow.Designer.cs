using System.Windows.Forms;
using System.Drawing;
using System;

namespace TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem
{
    public partial class FormAuditViewerWindow : System.Windows.Forms.Form
    {
        #region "Windows Form Designer generated code"
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAuditViewerWindow));
            this.StatusStripStatusText = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.ButtonClose = new System.Windows.Forms.Button();
            this.PanelToolBar = new System.Windows.Forms.Panel();
            this.PanelToolBarFilterStatusesButton = new System.Windows.Forms.Button();
            this.PanelToolBarFilterProxyModuleButton = new System.Windows.Forms.Button();
            this.PanelToolBarSearchNextButton = new System.Windows.Forms.Button();
            this.PanelToolBarSearchPreviousButton = new System.Windows.Forms.Button();
            this.PanelToolBarSearchTextButton = new System.Windows.Forms.Button();
            this.PanelToolBarSearchTextInput = new System.Windows.Forms.TextBox();
            this.PanelToolBarSearchHeadingLabel = new System.Windows.Forms.Label();
            this.PanelToolBarCreateMarkButton = new System.Windows.Forms.Button();
            this.PanelToolBarResetButton = new System.Windows.Forms.Button();
            this.PanelToolBarTotalCountValueLabel = new System.Windows.Forms.Label();
            this.PanelToolBarTotalCountHeadingLabel = new System.Windows.Forms.Label();
            this.PanelToolBarFilteredCountValueLabel = new System.Windows.Forms.Label();
            this.PanelToolBarFilteredCountHeadingLabel = new System.Windows.Forms.Label();
            this.PanelToolBarStatusPauseResumeButton = new System.Windows.Forms.Button();
            this.PanelToolBarStatusValueLabel = new System.Windows.Forms.Label();
            this.PanelToolBarStatusHeadingLabel = new System.Windows.Forms.Label();
            this.PanelToolBarStatusStartStopButton = new System.Windows.Forms.Button();
            this.PanelToolBarFilterTextButton = new System.Windows.Forms.Button();
            this.PanelToolBarFilterTextInput = new System.Windows.Forms.TextBox();
            this.PanelToolBarFilterHeadingLabel = new System.Windows.Forms.Label();
            this.PanelToolBarFilterSubSourcesButton = new System.Windows.Forms.Button();
            this.PanelToolBarFilterLevelsButton = new System.Windows.Forms.Button();
            this.PanelToolBarFilterSourcesButton = new System.Windows.Forms.Button();
            this.PanelContent = new System.Windows.Forms.Panel();
            this.DataGridAuditLog = new System.Windows.Forms.DataGridView();
            this.ColumnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnGroup = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLevel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSubSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnProxyModule = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTextComplete = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PanelFiltering = new System.Windows.Forms.Panel();
            this.PanelFilteringAddNewAsSelectedCheckBox = new System.Windows.Forms.CheckBox();
            this.PanelFilteringSelectNoneButton = new System.Windows.Forms.Button();
            this.PanelFilteringSelectAllButton = new System.Windows.Forms.Button();
            this.PanelFilteringContentPanel = new System.Windows.Forms.Panel();
            this.PanelFilteringInformationLabel = new System.Windows.Forms.Label();
            this.PanelFilteringHeaderLabel = new System.Windows.Forms.Label();
            this.PanelFilteringCancelButton = new System.Windows.Forms.Button();
            this.PanelFilteringSaveButton = new System.Windows.Forms.Button();
            this.PanelDetails = new System.Windows.Forms.Panel();
            this.PanelDetailsViewNextButton = new System.Windows.Forms.Button();
            this.PanelDetailsViewPreviousButton = new System.Windows.Forms.Button();
            this.PanelDetailsContentPanel = new System.Windows.Forms.Panel();
            this.PanelDetailsContentPanelStatusHeadingLabel = new System.Windows.Forms.Label();
            this.PanelDetailsContentPanelProxyModuleValueLabel = new System.Windows.Forms.TextBox();
            this.PanelDetailsContentPanelSubSourceValueLabel = new System.Windows.Forms.TextBox();
            this.PanelDetailsContentPanelSourceValueLabel = new System.Windows.Forms.TextBox();
            this.PanelDetailsContentPanelLevelValueLabel = new System.Windows.Forms.TextBox();
            this.PanelDetailsContentPanelStatusValueLabel = new System.Windows.Forms.TextBox();
            this.PanelDetailsContentPanelTimeValueLabel = new System.Windows.Forms.TextBox();
            this.PanelDetailsContentPanelGroupValueLabel = new System.Windows.Forms.TextBox();
            this.PanelDetailsContentPanelIdValueLabel = new System.Windows.Forms.TextBox();
            this.PanelDetailsContentPanelTextValueLabel = new System.Windows.Forms.TextBox();
            this.PanelDetailsContentPanelProxyModuleHeadingLabel = new System.Windows.Forms.Label();
            this.PanelDetailsContentPanelGroupHeadingLabel = new System.Windows.Forms.Label();
            this.PanelDetailsContentPanelIdHeadingLabel = new System.Windows.Forms.Label();
            this.PanelDetailsContentPanelLevelHeadingLabel = new System.Windows.Forms.Label();
            this.PanelDetailsContentPanelTextHeadingLabel = new System.Windows.Forms.Label();
            this.PanelDetailsContentPanelSubSourceHeadingLabel = new System.Windows.Forms.Label();
            this.PanelDetailsContentPanelSourceHeadingLabel = new System.Windows.Forms.Label();
            this.PanelDetailsContentPanelTimeHeadingLabel = new System.Windows.Forms.Label();
            this.PanelDetailsInformationLabel = new System.Windows.Forms.Label();
            this.PanelDetailsHeaderLabel = new System.Windows.Forms.Label();
            this.PanelDetailsCloseButton = new System.Windows.Forms.Button();
            this.PanelToolBar.SuspendLayout();
            this.PanelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridAuditLog)).BeginInit();
            this.PanelFiltering.SuspendLayout();
            this.PanelDetails.SuspendLayout();
            this.PanelDetailsContentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // StatusStripStatusText
            // 
            this.StatusStripStatusText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.StatusStripStatusText.Margin = new System.Windows.Forms.Padding(0, 3, 0, 2);
            this.StatusStripStatusText.Name = "StatusStripStatusText";
            this.StatusStripStatusText.Size = new System.Drawing.Size(813, 23);
            this.StatusStripStatusText.Spring = true;
            this.StatusStripStatusText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StatusStripProgressBar
            // 
            this.StatusStripProgressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.StatusStripProgressBar.Name = "StatusStripProgressBar";
            this.StatusStripProgressBar.Size = new System.Drawing.Size(100, 22);
            // 
            // ButtonClose
            // 
            this.ButtonClose.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.ButtonClose.Location = new System.Drawing.Point(891, 914);
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.Size = new System.Drawing.Size(75, 23);
            this.ButtonClose.TabIndex = 4;
            this.ButtonClose.Text = "Close";
            this.ButtonClose.UseVisualStyleBackColor = true;
            this.ButtonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // PanelToolBar
            // 
            this.PanelToolBar.Controls.Add(this.PanelToolBarFilterStatusesButton);
            this.PanelToolBar.Controls.Add(this.PanelToolBarFilterProxyModuleButton);
            this.PanelToolBar.Controls.Add(this.PanelToolBarSearchNextButton);
            this.PanelToolBar.Controls.Add(this.PanelToolBarSearchPreviousButton);
            this.PanelToolBar.Controls.Add(this.PanelToolBarSearchTextButton);
            this.PanelToolBar.Controls.Add(this.PanelToolBarSearchTextInput);
            this.PanelToolBar.Controls.Add(this.PanelToolBarSearchHeadingLabel);
            this.PanelToolBar.Controls.Add(this.PanelToolBarCreateMarkButton);
            this.PanelToolBar.Controls.Add(this.PanelToolBarResetButton);
            this.PanelToolBar.Controls.Add(this.PanelToolBarTotalCountValueLabel);
            this.PanelToolBar.Controls.Add(this.PanelToolBarTotalCountHeadingLabel);
            this.PanelToolBar.Controls.Add(this.PanelToolBarFilteredCountValueLabel);
            this.PanelToolBar.Controls.Add(this.PanelToolBarFilteredCountHeadingLabel);
            this.PanelToolBar.Controls.Add(this.PanelToolBarStatusPauseResumeButton);
            this.PanelToolBar.Controls.Add(this.PanelToolBarStatusValueLabel);
            this.PanelToolBar.Controls.Add(this.PanelToolBarStatusHeadingLabel);
            this.PanelToolBar.Controls.Add(this.PanelToolBarStatusStartStopButton);
            this.PanelToolBar.Controls.Add(this.PanelToolBarFilterTextButton);
            this.PanelToolBar.Controls.Add(this.PanelToolBarFilterTextInput);
            this.PanelToolBar.Controls.Add(this.PanelToolBarFilterHeadingLabel);
            this.PanelToolBar.Controls.Add(this.PanelToolBarFilterSubSourcesButton);
            this.PanelToolBar.Controls.Add(this.PanelToolBarFilterLevelsButton);
            this.PanelToolBar.Controls.Add(this.PanelToolBarFilterSourcesButton);
            this.PanelToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanelToolBar.Location = new System.Drawing.Point(0, 0);
            this.PanelToolBar.Name = "PanelToolBar";
            this.PanelToolBar.Size = new System.Drawing.Size(978, 130);
            this.PanelToolBar.TabIndex = 1;
            // 
            // PanelToolBarFilterStatusesButton
            // 
            this.PanelToolBarFilterStatusesButton.Location = new System.Drawing.Point(175, 52);
            this.PanelToolBarFilterStatusesButton.Name = "PanelToolBarFilterStatusesButton";
            this.PanelToolBarFilterStatusesButton.Size = new System.Drawing.Size(85, 23);
            this.PanelToolBarFilterStatusesButton.TabIndex = 12;
            this.PanelToolBarFilterStatusesButton.Text = "Statuses";
            this.PanelToolBarFilterStatusesButton.UseVisualStyleBackColor = true;
            this.PanelToolBarFilterStatusesButton.Click += new System.EventHandler(this.PanelToolBarFilterStatusesButton_Click);
            // 
            // PanelToolBarFilterProxyModuleButton
            // 
            this.PanelToolBarFilterProxyModuleButton.Location = new System.Drawing.Point(445, 52);
            this.PanelToolBarFilterProxyModuleButton.Name = "PanelToolBarFilterProxyModuleButton";
            this.PanelToolBarFilterProxyModuleButton.Size = new System.Drawing.Size(85, 23);
            this.PanelToolBarFilterProxyModuleButton.TabIndex = 15;
            this.PanelToolBarFilterProxyModuleButton.Text = "Proxy Modules";
            this.PanelToolBarFilterProxyModuleButton.UseVisualStyleBackColor = true;
            this.PanelToolBarFilterProxyModuleButton.Click += new System.EventHandler(this.PanelToolBarFilterProxyModulesButton_Click);
            // 
            // PanelToolBarSearchNextButton
            // 
            this.PanelToolBarSearchNextButton.Location = new System.Drawing.Point(535, 87);
            this.PanelToolBarSearchNextButton.Name = "PanelToolBarSearchNextButton";
            this.PanelToolBarSearchNextButton.Size = new System.Drawing.Size(85, 23);
            this.PanelToolBarSearchNextButton.TabIndex = 24;
            this.PanelToolBarSearchNextButton.Text = "Next";
            this.PanelToolBarSearchNextButton.UseVisualStyleBackColor = true;
            this.PanelToolBarSearchNextButton.Click += new System.EventHandler(this.PanelToolBarSearchNextButton_Click);
            // 
            // PanelToolBarSearchPreviousButton
            // 
            this.PanelToolBarSearchPreviousButton.Location = new System.Drawing.Point(445, 87);
            this.PanelToolBarSearchPreviousButton.Name = "PanelToolBarSearchPreviousButton";
            this.PanelToolBarSearchPreviousButton.Size = new System.Drawing.Size(85, 23);
            this.PanelToolBarSearchPreviousButton.TabIndex = 23;
            this.PanelToolBarSearchPreviousButton.Text = "Previous";
            this.PanelToolBarSearchPreviousButton.UseVisualStyleBackColor = true;
            this.PanelToolBarSearchPreviousButton.Click += new System.EventHandler(this.PanelToolBarSearchPreviousButton_Click);
            // 
            // PanelToolBarSearchTextButton
            // 
            this.PanelToolBarSearchTextButton.Location = new System.Drawing.Point(355, 87);
            this.PanelToolBarSearchTextButton.Name = "PanelToolBarSearchTextButton";
            this.PanelToolBarSearchTextButton.Size = new System.Drawing.Size(85, 23);
            this.PanelToolBarSearchTextButton.TabIndex = 22;
            this.PanelToolBarSearchTextButton.Text = "Search";
            this.PanelToolBarSearchTextButton.UseVisualStyleBackColor = true;
            this.PanelToolBarSearchTextButton.Click += new System.EventHandler(this.PanelToolBarSearchTextButton_Click);
            // 
            // PanelToolBarSearchTextInput
            // 
            this.PanelToolBarSearchTextInput.Location = new System.Drawing.Point(85, 90);
            this.PanelToolBarSearchTextInput.Name = "PanelToolBarSearchTextInput";
            this.PanelToolBarSearchTextInput.Size = new System.Drawing.Size(265, 20);
            this.PanelToolBarSearchTextInput.TabIndex = 21;
            this.PanelToolBarSearchTextInput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PanelToolBarSearchTextInput_KeyPress);
            // 
            // PanelToolBarSearchHeadingLabel
            // 
            this.PanelToolBarSearchHeadingLabel.AutoSize = true;
            this.PanelToolBarSearchHeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PanelToolBarSearchHeadingLabel.Location = new System.Drawing.Point(20, 90);
            this.PanelToolBarSearchHeadingLabel.Name = "PanelToolBarSearchHeadingLabel";
            this.PanelToolBarSearchHeadingLabel.Size = new System.Drawing.Size(59, 18);
            this.PanelToolBarSearchHeadingLabel.TabIndex = 20;
            this.PanelToolBarSearchHeadingLabel.Text = "Search:";
            // 
            // PanelToolBarCreateMarkButton
            // 
            this.PanelToolBarCreateMarkButton.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.PanelToolBarCreateMarkButton.Enabled = false;
            this.PanelToolBarCreateMarkButton.Location = new System.Drawing.Point(795, 20);
            this.PanelToolBarCreateMarkButton.Name = "PanelToolBarCreateMarkButton";
            this.PanelToolBarCreateMarkButton.Size = new System.Drawing.Size(80, 23);
            this.PanelToolBarCreateMarkButton.TabIndex = 30;
            this.PanelToolBarCreateMarkButton.Text = "Create Mark";
            this.PanelToolBarCreateMarkButton.UseVisualStyleBackColor = true;
            this.PanelToolBarCreateMarkButton.Click += new System.EventHandler(this.PanelToolBarCreateMarkButton_Click);
            // 
            // PanelToolBarResetButton
            // 
            this.PanelToolBarResetButton.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.PanelToolBarResetButton.Location = new System.Drawing.Point(880, 20);
            this.PanelToolBarResetButton.Name = "PanelToolBarResetButton";
            this.PanelToolBarResetButton.Size = new System.Drawing.Size(80, 23);
            this.PanelToolBarResetButton.TabIndex = 40;
            this.PanelToolBarResetButton.Text = "Reset";
            this.PanelToolBarResetButton.UseVisualStyleBackColor = true;
            this.PanelToolBarResetButton.Click += new System.EventHandler(this.PanelToolBarClearDataButton_Click);
            // 
            // PanelToolBarTotalCountValueLabel
            // 
            this.PanelToolBarTotalCountValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PanelToolBarTotalCountValueLabel.AutoSize = true;
            this.PanelToolBarTotalCountValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PanelToolBarTotalCountValueLabel.Location = new System.Drawing.Point(920, 80);
            this.PanelToolBarTotalCountValueLabel.Name = "PanelToolBarTotalCountValueLabel";
            this.PanelToolBarTotalCountValueLabel.Size = new System.Drawing.Size(16, 18);
            this.PanelToolBarTotalCountValueLabel.TabIndex = 51;
            this.PanelToolBarTotalCountValueLabel.Text = "0";
            this.PanelToolBarTotalCountValueLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PanelToolBarTotalCountHeadingLabel
            // 
            this.PanelToolBarTotalCountHeadingLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PanelToolBarTotalCountHeadingLabel.AutoSize = true;
            this.PanelToolBarTotalCountHeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PanelToolBarTotalCountHeadingLabel.Location = new System.Drawing.Point(833, 80);
            this.PanelToolBarTotalCountHeadingLabel.Name = "PanelToolBarTotalCountHeadingLabel";
            this.PanelToolBarTotalCountHeadingLabel.Size = new System.Drawing.Size(89, 18);
            this.PanelToolBarTotalCountHeadingLabel.TabIndex = 50;
            this.PanelToolBarTotalCountHeadingLabel.Text = "Total Count:";
            // 
            // PanelToolBarFilteredCountValueLabel
            // 
            this.PanelToolBarFilteredCountValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PanelToolBarFilteredCountValueLabel.AutoSize = true;
            this.PanelToolBarFilteredCountValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PanelToolBarFilteredCountValueLabel.Location = new System.Drawing.Point(920, 105);
            this.PanelToolBarFilteredCountValueLabel.Name = "PanelToolBarFilteredCountValueLabel";
            this.PanelToolBarFilteredCountValueLabel.Size = new System.Drawing.Size(16, 18);
            this.PanelToolBarFilteredCountValueLabel.TabIndex = 53;
            this.PanelToolBarFilteredCountValueLabel.Text = "0";
            this.PanelToolBarFilteredCountValueLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PanelToolBarFilteredCountHeadingLabel
            // 
            this.PanelToolBarFilteredCountHeadingLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PanelToolBarFilteredCountHeadingLabel.AutoSize = true;
            this.PanelToolBarFilteredCountHeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PanelToolBarFilteredCountHeadingLabel.Location = new System.Drawing.Point(833, 105);
            this.PanelToolBarFilteredCountHeadingLabel.Name = "PanelToolBarFilteredCountHeadingLabel";
            this.PanelToolBarFilteredCountHeadingLabel.Size = new System.Drawing.Size(104, 18);
            this.PanelToolBarFilteredCountHeadingLabel.TabIndex = 52;
            this.PanelToolBarFilteredCountHeadingLabel.Text = "Filtered Count:";
            // 
            // PanelToolBarStatusPauseResumeButton
            // 
            this.PanelToolBarStatusPauseResumeButton.Location = new System.Drawing.Point(265, 17);
            this.PanelToolBarStatusPauseResumeButton.Name = "PanelToolBarStatusPauseResumeButton";
            this.PanelToolBarStatusPauseResumeButton.Size = new System.Drawing.Size(85, 23);
            this.PanelToolBarStatusPauseResumeButton.TabIndex = 3;
            this.PanelToolBarStatusPauseResumeButton.Text = "Pause";
            this.PanelToolBarStatusPauseResumeButton.UseVisualStyleBackColor = true;
            this.PanelToolBarStatusPauseResumeButton.Visible = false;
            this.PanelToolBarStatusPauseResumeButton.Click += new System.EventHandler(this.PanelToolBarStatusPauseResumeButton_Click);
            // 
            // PanelToolBarStatusValueLabel
            // 
            this.PanelToolBarStatusValueLabel.AutoSize = true;
            this.PanelToolBarStatusValueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PanelToolBarStatusValueLabel.ForeColor = System.Drawing.Color.Red;
            this.PanelToolBarStatusValueLabel.Location = new System.Drawing.Point(85, 20);
            this.PanelToolBarStatusValueLabel.Name = "PanelToolBarStatusValueLabel";
            this.PanelToolBarStatusValueLabel.Size = new System.Drawing.Size(63, 18);
            this.PanelToolBarStatusValueLabel.TabIndex = 1;
            this.PanelToolBarStatusValueLabel.Text = "Stopped";
            // 
            // PanelToolBarStatusHeadingLabel
            // 
            this.PanelToolBarStatusHeadingLabel.AutoSize = true;
            this.PanelToolBarStatusHeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PanelToolBarStatusHeadingLabel.Location = new System.Drawing.Point(20, 20);
            this.PanelToolBarStatusHeadingLabel.Name = "PanelToolBarStatusHeadingLabel";
            this.PanelToolBarStatusHeadingLabel.Size = new System.Drawing.Size(54, 18);
            this.PanelToolBarStatusHeadingLabel.TabIndex = 0;
            this.PanelToolBarStatusHeadingLabel.Text = "Status:";
            // 
            // PanelToolBarStatusStartStopButton
            // 
            this.PanelToolBarStatusStartStopButton.Location = new System.Drawing.Point(175, 17);
            this.PanelToolBarStatusStartStopButton.Name = "PanelToolBarStatusStartStopButton";
            this.PanelToolBarStatusStartStopButton.Size = new System.Drawing.Size(85, 23);
            this.PanelToolBarStatusStartStopButton.TabIndex = 2;
            this.PanelToolBarStatusStartStopButton.Text = "Start";
            this.PanelToolBarStatusStartStopButton.UseVisualStyleBackColor = true;
            this.PanelToolBarStatusStartStopButton.Click += new System.EventHandler(this.PanelToolBarStatusStartStopButton_Click);
            // 
            // PanelToolBarFilterTextButton
            // 
            this.PanelToolBarFilterTextButton.Location = new System.Drawing.Point(810, 52);
            this.PanelToolBarFilterTextButton.Name = "PanelToolBarFilterTextButton";
            this.PanelToolBarFilterTextButton.Size = new System.Drawing.Size(85, 23);
            this.PanelToolBarFilterTextButton.TabIndex = 17;
            this.PanelToolBarFilterTextButton.Text = "Apply";
            this.PanelToolBarFilterTextButton.UseVisualStyleBackColor = true;
            this.PanelToolBarFilterTextButton.Click += new System.EventHandler(this.PanelToolBarFilterTextButton_Click);
            // 
            // PanelToolBarFilterTextInput
            // 
            this.PanelToolBarFilterTextInput.Location = new System.Drawing.Point(535, 55);
            this.PanelToolBarFilterTextInput.Name = "PanelToolBarFilterTextInput";
            this.PanelToolBarFilterTextInput.Size = new System.Drawing.Size(265, 20);
            this.PanelToolBarFilterTextInput.TabIndex = 16;
            this.PanelToolBarFilterTextInput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PanelToolBarFilterTextInput_KeyPress);
            // 
            // PanelToolBarFilterHeadingLabel
            // 
            this.PanelToolBarFilterHeadingLabel.AutoSize = true;
            this.PanelToolBarFilterHeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PanelToolBarFilterHeadingLabel.Location = new System.Drawing.Point(20, 55);
            this.PanelToolBarFilterHeadingLabel.Name = "PanelToolBarFilterHeadingLabel";
            this.PanelToolBarFilterHeadingLabel.Size = new System.Drawing.Size(63, 18);
            this.PanelToolBarFilterHeadingLabel.TabIndex = 10;
            this.PanelToolBarFilterHeadingLabel.Text = "Filtering:";
            // 
            // PanelToolBarFilterSubSourcesButton
            // 
            this.PanelToolBarFilterSubSourcesButton.Location = new System.Drawing.Point(355, 52);
            this.PanelToolBarFilterSubSourcesButton.Name = "PanelToolBarFilterSubSourcesButton";
            this.PanelToolBarFilterSubSourcesButton.Size = new System.Drawing.Size(85, 23);
            this.PanelToolBarFilterSubSourcesButton.TabIndex = 14;
            this.PanelToolBarFilterSubSourcesButton.Text = "Sub Sources";
            this.PanelToolBarFilterSubSourcesButton.UseVisualStyleBackColor = true;
            this.PanelToolBarFilterSubSourcesButton.Click += new System.EventHandler(this.PanelToolBarFilterSubSourcesButton_Click);
            // 
            // PanelToolBarFilterLevelsButton
            // 
            this.PanelToolBarFilterLevelsButton.Location = new System.Drawing.Point(85, 52);
            this.PanelToolBarFilterLevelsButton.Name = "PanelToolBarFilterLevelsButton";
            this.PanelToolBarFilterLevelsButton.Size = new System.Drawing.Size(85, 23);
            this.PanelToolBarFilterLevelsButton.TabIndex = 11;
            this.PanelToolBarFilterLevelsButton.Text = "Levels";
            this.PanelToolBarFilterLevelsButton.UseVisualStyleBackColor = true;
            this.PanelToolBarFilterLevelsButton.Click += new System.EventHandler(this.PanelToolBarFilterLevelsButton_Click);
            // 
            // PanelToolBarFilterSourcesButton
            // 
            this.PanelToolBarFilterSourcesButton.Location = new System.Drawing.Point(265, 52);
            this.PanelToolBarFilterSourcesButton.Name = "PanelToolBarFilterSourcesButton";
            this.PanelToolBarFilterSourcesButton.Size = new System.Drawing.Size(85, 23);
            this.PanelToolBarFilterSourcesButton.TabIndex = 13;
            this.PanelToolBarFilterSourcesButton.Text = "Sources";
            this.PanelToolBarFilterSourcesButton.UseVisualStyleBackColor = true;
            this.PanelToolBarFilterSourcesButton.Click += new System.EventHandler(this.PanelToolBarFilterSourcesButton_Click);
            // 
            // PanelContent
            // 
            this.PanelContent.Controls.Add(this.DataGridAuditLog);
            this.PanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelContent.Location = new System.Drawing.Point(0, 130);
            this.PanelContent.Name = "PanelContent";
            this.PanelContent.Size = new System.Drawing.Size(978, 814);
            this.PanelContent.TabIndex = 10;
            // 
            // DataGridAuditLog
            // 
            this.DataGridAuditLog.AllowUserToAddRows = false;
            this.DataGridAuditLog.AllowUserToDeleteRows = false;
            this.DataGridAuditLog.AllowUserToResizeRows = false;
            this.DataGridAuditLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DataGridAuditLog.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DataGridAuditLog.ColumnHeadersHeight = 30;
            this.DataGridAuditLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.DataGridAuditLog.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnId,
            this.ColumnGroup,
            this.ColumnTime,
            this.ColumnLevel,
            this.ColumnStatus,
            this.ColumnSource,
            this.ColumnSubSource,
            this.ColumnProxyModule,
            this.ColumnText,
            this.ColumnTextComplete});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DataGridAuditLog.DefaultCellStyle = dataGridViewCellStyle2;
            this.DataGridAuditLog.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.DataGridAuditLog.EnableHeadersVisualStyles = false;
            this.DataGridAuditLog.Location = new System.Drawing.Point(0, 0);
            this.DataGridAuditLog.MultiSelect = false;
            this.DataGridAuditLog.Name = "DataGridAuditLog";
            this.DataGridAuditLog.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DataGridAuditLog.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.DataGridAuditLog.RowHeadersVisible = false;
            this.DataGridAuditLog.RowHeadersWidth = 62;
            this.DataGridAuditLog.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DataGridAuditLog.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.DataGridAuditLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DataGridAuditLog.Size = new System.Drawing.Size(978, 814);
            this.DataGridAuditLog.TabIndex = 2;
            this.DataGridAuditLog.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridAuditLog_CellDoubleClick);
            this.DataGridAuditLog.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.DataGridAuditLog_DataBindingComplete);
            this.DataGridAuditLog.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.DataGridAuditLog_DataError);
            this.DataGridAuditLog.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.DataGridAuditLog_RowsAdded);
            this.DataGridAuditLog.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.DataGridAuditLog_UserAddedRow);
            this.DataGridAuditLog.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.DataGridAuditLog_ControlAdded);
            this.DataGridAuditLog.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataGridAuditLog_KeyDown);
            // 
            // ColumnId
            // 
            this.ColumnId.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnId.DataPropertyName = "Id";
            this.ColumnId.HeaderText = "Id";
            this.ColumnId.MinimumWidth = 80;
            this.ColumnId.Name = "ColumnId";
            this.ColumnId.ReadOnly = true;
            this.ColumnId.Width = 80;
            // 
            // ColumnGroup
            // 
            this.ColumnGroup.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnGroup.DataPropertyName = "Group";
            this.ColumnGroup.HeaderText = "Group Id";
            this.ColumnGroup.MinimumWidth = 100;
            this.ColumnGroup.Name = "ColumnGroup";
            this.ColumnGroup.ReadOnly = true;
            this.ColumnGroup.Width = 150;
            // 
            // ColumnTime
            // 
            this.ColumnTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnTime.DataPropertyName = "Time";
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            this.ColumnTime.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnTime.HeaderText = "Time";
            this.ColumnTime.MinimumWidth = 60;
            this.ColumnTime.Name = "ColumnTime";
            this.ColumnTime.ReadOnly = true;
            this.ColumnTime.Width = 60;
            // 
            // ColumnLevel
            // 
            this.ColumnLevel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.ColumnLevel.DataPropertyName = "Level";
            this.ColumnLevel.HeaderText = "Level";
            this.ColumnLevel.MinimumWidth = 60;
            this.ColumnLevel.Name = "ColumnLevel";
            this.ColumnLevel.ReadOnly = true;
            this.ColumnLevel.Width = 76;
            // 
            // ColumnStatus
            // 
            this.ColumnStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.ColumnStatus.DataPropertyName = "Status";
            this.ColumnStatus.HeaderText = "Status";
            this.ColumnStatus.MinimumWidth = 60;
            this.ColumnStatus.Name = "ColumnStatus";
            this.ColumnStatus.ReadOnly = true;
            this.ColumnStatus.Width = 83;
            // 
            // ColumnSource
            // 
            this.ColumnSource.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.ColumnSource.DataPropertyName = "Source";
            this.ColumnSource.HeaderText = "Source";
            this.ColumnSource.MinimumWidth = 150;
            this.ColumnSource.Name = "ColumnSource";
            this.ColumnSource.ReadOnly = true;
            this.ColumnSource.Width = 150;
            // 
            // ColumnSubSource
            // 
            this.ColumnSubSource.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.ColumnSubSource.DataPropertyName = "SubSource";
            this.ColumnSubSource.HeaderText = "Sub Source";
            this.ColumnSubSource.MinimumWidth = 150;
            this.ColumnSubSource.Name = "ColumnSubSource";
            this.ColumnSubSource.ReadOnly = true;
            this.ColumnSubSource.Width = 150;
            // 
            // ColumnProxyModule
            // 
            this.ColumnProxyModule.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.ColumnProxyModule.DataPropertyName = "ProxyModule";
            this.ColumnProxyModule.HeaderText = "Proxy Module";
            this.ColumnProxyModule.MinimumWidth = 60;
            this.ColumnProxyModule.Name = "ColumnProxyModule";
            this.ColumnProxyModule.ReadOnly = true;
            this.ColumnProxyModule.Width = 134;
            // 
            // ColumnText
            // 
            this.ColumnText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnText.DataPropertyName = "Text";
            this.ColumnText.HeaderText = "Text";
            this.ColumnText.MinimumWidth = 150;
            this.ColumnText.Name = "ColumnText";
            this.ColumnText.ReadOnly = true;
            // 
            // ColumnTextComplete
            // 
            this.ColumnTextComplete.DataPropertyName = "TextComplete";
            this.ColumnTextComplete.HeaderText = "Complete Text";
            this.ColumnTextComplete.MinimumWidth = 8;
            this.ColumnTextComplete.Name = "ColumnTextComplete";
            this.ColumnTextComplete.ReadOnly = true;
            this.ColumnTextComplete.Visible = false;
            this.ColumnTextComplete.Width = 150;
            // 
            // PanelFiltering
            // 
            this.PanelFiltering.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.PanelFiltering.BackColor = System.Drawing.SystemColors.Control;
            this.PanelFiltering.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanelFiltering.Controls.Add(this.PanelFilteringAddNewAsSelectedCheckBox);
            this.PanelFiltering.Controls.Add(this.PanelFilteringSelectNoneButton);
            this.PanelFiltering.Controls.Add(this.PanelFilteringSelectAllButton);
            this.PanelFiltering.Controls.Add(this.PanelFilteringContentPanel);
            this.PanelFiltering.Controls.Add(this.PanelFilteringInformationLabel);
            this.PanelFiltering.Controls.Add(this.PanelFilteringHeaderLabel);
            this.PanelFiltering.Controls.Add(this.PanelFilteringCancelButton);
            this.PanelFiltering.Controls.Add(this.PanelFilteringSaveButton);
            this.PanelFiltering.Location = new System.Drawing.Point(10, 130);
            this.PanelFiltering.Name = "PanelFiltering";
            this.PanelFiltering.Size = new System.Drawing.Size(883, 776);
            this.PanelFiltering.TabIndex = 0;
            this.PanelFiltering.Visible = false;
            // 
            // PanelFilteringAddNewAsSelectedCheckBox
            // 
            this.PanelFilteringAddNewAsSelectedCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PanelFilteringAddNewAsSelectedCheckBox.AutoSize = true;
            this.PanelFilteringAddNewAsSelectedCheckBox.Checked = true;
            this.PanelFilteringAddNewAsSelectedCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PanelFilteringAddNewAsSelectedCheckBox.Location = new System.Drawing.Point(40, 743);
            this.PanelFilteringAddNewAsSelectedCheckBox.Name = "PanelFilteringAddNewAsSelectedCheckBox";
            this.PanelFilteringAddNewAsSelectedCheckBox.Size = new System.Drawing.Size(141, 19);
            this.PanelFilteringAddNewAsSelectedCheckBox.TabIndex = 997;
            this.PanelFilteringAddNewAsSelectedCheckBox.Text = "Add new as selected";
            this.PanelFilteringAddNewAsSelectedCheckBox.UseVisualStyleBackColor = true;
            // 
            // PanelFilteringSelectNoneButton
            // 
            this.PanelFilteringSelectNoneButton.Location = new System.Drawing.Point(121, 100);
            this.PanelFilteringSelectNoneButton.Name = "PanelFilteringSelectNoneButton";
            this.PanelFilteringSelectNoneButton.Size = new System.Drawing.Size(75, 23);
            this.PanelFilteringSelectNoneButton.TabIndex = 4;
            this.PanelFilteringSelectNoneButton.Text = "Select None";
            this.PanelFilteringSelectNoneButton.UseVisualStyleBackColor = true;
            this.PanelFilteringSelectNoneButton.Click += new System.EventHandler(this.PanelFilteringSelectNoneButton_Click);
            // 
            // PanelFilteringSelectAllButton
            // 
            this.PanelFilteringSelectAllButton.Location = new System.Drawing.Point(40, 100);
            this.PanelFilteringSelectAllButton.Name = "PanelFilteringSelectAllButton";
            this.PanelFilteringSelectAllButton.Size = new System.Drawing.Size(75, 23);
            this.PanelFilteringSelectAllButton.TabIndex = 3;
            this.PanelFilteringSelectAllButton.Text = "Select All";
            this.PanelFilteringSelectAllButton.UseVisualStyleBackColor = true;
            this.PanelFilteringSelectAllButton.Click += new System.EventHandler(this.PanelFilteringSelectAllButton_Click);
            // 
            // PanelFilteringContentPanel
            // 
            this.PanelFilteringContentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PanelFilteringContentPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanelFilteringContentPanel.Location = new System.Drawing.Point(40, 130);
            this.PanelFilteringContentPanel.Name = "PanelFilteringContentPanel";
            this.PanelFilteringContentPanel.Size = new System.Drawing.Size(800, 606);
            this.PanelFilteringContentPanel.TabIndex = 5;
            // 
            // PanelFilteringInformationLabel
            // 
            this.PanelFilteringInformationLabel.AutoSize = true;
            this.PanelFilteringInformationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PanelFilteringInformationLabel.Location = new System.Drawing.Point(40, 70);
            this.PanelFilteringInformationLabel.Name = "PanelFilteringInformationLabel";
            this.PanelFilteringInformationLabel.Size = new System.Drawing.Size(337, 18);
            this.PanelFilteringInformationLabel.TabIndex = 2;
            this.PanelFilteringInformationLabel.Text = "This allows you to filter the audit notifications on ...";
            // 
            // PanelFilteringHeaderLabel
            // 
            this.PanelFilteringHeaderLabel.AutoSize = true;
            this.PanelFilteringHeaderLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PanelFilteringHeaderLabel.Location = new System.Drawing.Point(40, 20);
            this.PanelFilteringHeaderLabel.Name = "PanelFilteringHeaderLabel";
            this.PanelFilteringHeaderLabel.Size = new System.Drawing.Size(120, 31);
            this.PanelFilteringHeaderLabel.TabIndex = 1;
            this.PanelFilteringHeaderLabel.Text = "Filtering";
            // 
            // PanelFilteringCancelButton
            // 
            this.PanelFilteringCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PanelFilteringCancelButton.Location = new System.Drawing.Point(765, 741);
            this.PanelFilteringCancelButton.Name = "PanelFilteringCancelButton";
            this.PanelFilteringCancelButton.Size = new System.Drawing.Size(75, 23);
            this.PanelFilteringCancelButton.TabIndex = 999;
            this.PanelFilteringCancelButton.Text = "Cancel";
            this.PanelFilteringCancelButton.UseVisualStyleBackColor = true;
            this.PanelFilteringCancelButton.Click += new System.EventHandler(this.PanelFilteringCancelButton_Click);
            // 
            // PanelFilteringSaveButton
            // 
            this.PanelFilteringSaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PanelFilteringSaveButton.Location = new System.Drawing.Point(680, 741);
            this.PanelFilteringSaveButton.Name = "PanelFilteringSaveButton";
            this.PanelFilteringSaveButton.Size = new System.Drawing.Size(75, 23);
            this.PanelFilteringSaveButton.TabIndex = 998;
            this.PanelFilteringSaveButton.Text = "Save";
            this.PanelFilteringSaveButton.UseVisualStyleBackColor = true;
            this.PanelFilteringSaveButton.Click += new System.EventHandler(this.PanelFilteringSaveButton_Click);
            // 
            // PanelDetails
            // 
            this.PanelDetails.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.PanelDetails.BackColor = System.Drawing.SystemColors.Control;
            this.PanelDetails.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanelDetails.Controls.Add(this.PanelDetailsViewNextButton);
            this.PanelDetails.Controls.Add(this.PanelDetailsViewPreviousButton);
            this.PanelDetails.Controls.Add(this.PanelDetailsContentPanel);
            this.PanelDetails.Controls.Add(this.PanelDetailsInformationLabel);
            this.PanelDetails.Controls.Add(this.PanelDetailsHeaderLabel);
            this.PanelDetails.Controls.Add(this.PanelDetailsCloseButton);
            this.PanelDetails.Location = new System.Drawing.Point(90, 160);
            this.PanelDetails.Name = "PanelDetails";
            this.PanelDetails.Padding = new System.Windows.Forms.Padding(3);
            this.PanelDetails.Size = new System.Drawing.Size(883, 776);
            this.PanelDetails.TabIndex = 100;
            this.PanelDetails.Visible = false;
            // 
            // PanelDetailsViewNextButton
            // 
            this.PanelDetailsViewNextButton.Location = new System.Drawing.Point(121, 100);
            this.PanelDetailsViewNextButton.Name = "PanelDetailsViewNextButton";
            this.PanelDetailsViewNextButton.Size = new System.Drawing.Size(75, 23);
            this.PanelDetailsViewNextButton.TabIndex = 4;
            this.PanelDetailsViewNextButton.Text = "Next";
            this.PanelDetailsViewNextButton.UseVisualStyleBackColor = true;
            this.PanelDetailsViewNextButton.Click += new System.EventHandler(this.PanelDetailsViewNextButton_Click);
            // 
            // PanelDetailsViewPreviousButton
            // 
            this.PanelDetailsViewPreviousButton.Location = new System.Drawing.Point(40, 100);
            this.PanelDetailsViewPreviousButton.Name = "PanelDetailsViewPreviousButton";
            this.PanelDetailsViewPreviousButton.Size = new System.Drawing.Size(75, 23);
            this.PanelDetailsViewPreviousButton.TabIndex = 3;
            this.PanelDetailsViewPreviousButton.Text = "Previous";
            this.PanelDetailsViewPreviousButton.UseVisualStyleBackColor = true;
            this.PanelDetailsViewPreviousButton.Click += new System.EventHandler(this.PanelDetailsViewPreviousButton_Click);
            // 
            // PanelDetailsContentPanel
            // 
            this.PanelDetailsContentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PanelDetailsContentPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanelDetailsContentPanel.Controls.Add(this.PanelDetailsContentPanelStatusHeadingLabel);
            this.PanelDetailsContentPanel.Controls.Add(this.PanelDetailsContentPanelProxyModuleValueLabel);
            this.PanelDetailsContentPanel.Controls.Add(this.PanelDetailsContentPanelSubSourceValueLabel);
            this.PanelDetailsContentPanel.Controls.Add(this.PanelDetailsContentPanelSourceValueLabel);
            this.PanelDetailsContentPanel.Controls.Add(this.PanelDetailsContentPanelLevelValueLabel);
            this.PanelDetailsContentPanel.Controls.Add(this.PanelDetailsContentPanelStatusValueLabel);
            this.PanelDetailsContentPanel.Controls.Add(this.PanelDetailsContentPanelTimeValueLabel);
            this.PanelDetailsContentPanel.Controls.Add(this.PanelDetailsContentPanelGroupValueLabel);
            this.PanelDetailsContentPanel.Controls.Add(this.PanelDetailsContentPanelIdValueLabel);
            this.PanelDetailsContentPanel.Controls.Add(this.PanelDetailsContentPanelTextValueLabel);
            this.PanelDetailsContentPanel.Controls.Add(this.PanelDetailsContentPanelProxyModuleHeadingLabel);
            this.PanelDetailsContentPanel.Controls.Add(this.PanelDetailsContentPanelGroupHeadingLabel);
            this.PanelDetailsContentPanel.Controls.Add(this.PanelDetailsContentPanelIdHeadingLabel);
            this.PanelDetailsContentPanel.Controls.Add(this.PanelDetailsContentPanelLevelHeadingLabel);
            this.PanelDetailsContentPanel.Controls.Add(this.PanelDetailsContentPanelTextHeadingLabel);
            this.PanelDetailsContentPanel.Controls.Add(this.PanelDetailsContentPanelSubSourceHeadingLabel);
            this.PanelDetailsContentPanel.Controls.Add(this.PanelDetailsContentPanelSourceHeadingLabel);
            this.PanelDetailsContentPanel.Controls.Add(this.PanelDetailsContentPanelTimeHeadingLabel);
            this.PanelDetailsContentPanel.Location = new System.Drawing.Point(43, 132);
            this.PanelDetailsContentPanel.Name = "PanelDetailsContentPanel";
            this.PanelDetailsContentPanel.Size = new System.Drawing.Size(794, 600);
            this.PanelDetailsContentPanel.TabIndex = 5;
            // 
            // PanelDetailsContentPanelStatusHeadingLabel
            // 
            this.PanelDetailsContentPanelStatusHeadingLabel.AutoSize = true;
            this.PanelDetailsContentPanelStatusHeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PanelDetailsContentPanelStatusHeadingLabel.Location = new System.Drawing.Point(20, 150);
            this.PanelDetailsContentPanelStatusHeadingLabel.Name = "PanelDetailsContentPanelStatusHeadingLabel";
            this.PanelDetailsContentPanelStatusHeadingLabel.Size = new System.Drawing.Size(106, 17);
            this.PanelDetailsContentPanelStatusHeadingLabel.TabIndex = 8;
            this.PanelDetailsContentPanelStatusHeadingLabel.Text = "Perm. Status:";
            // 
            // PanelDetailsContentPanelProxyModuleValueLabel
            // 
            this.PanelDetailsContentPanelProxyModuleValueLabel.BackColor = System.Drawing.SystemColors.Control;
            this.PanelDetailsContentPanelProxyModuleValueLabel.Location = new System.Drawing.Point(160, 240);
            this.PanelDetailsContentPanelProxyModuleValueLabel.Name = "PanelDetailsContentPanelProxyModuleValueLabel";
            this.PanelDetailsContentPanelProxyModuleValueLabel.ReadOnly = true;
            this.PanelDetailsContentPanelProxyModuleValueLabel.Size = new System.Drawing.Size(620, 20);
            this.PanelDetailsContentPanelProxyModuleValueLabel.TabIndex = 15;
            this.PanelDetailsContentPanelProxyModuleValueLabel.Text = "-";
            // 
            // PanelDetailsContentPanelSubSourceValueLabel
            // 
            this.PanelDetailsContentPanelSubSourceValueLabel.BackColor = System.Drawing.SystemColors.Control;
            this.PanelDetailsContentPanelSubSourceValueLabel.Location = new System.Drawing.Point(160, 210);
            this.PanelDetailsContentPanelSubSourceValueLabel.Name = "PanelDetailsContentPanelSubSourceValueLabel";
            this.PanelDetailsContentPanelSubSourceValueLabel.ReadOnly = true;
            this.PanelDetailsContentPanelSubSourceValueLabel.Size = new System.Drawing.Size(620, 20);
            this.PanelDetailsContentPanelSubSourceValueLabel.TabIndex = 13;
            this.PanelDetailsContentPanelSubSourceValueLabel.Text = "-";
            // 
            // PanelDetailsContentPanelSourceValueLabel
            // 
            this.PanelDetailsContentPanelSourceValueLabel.BackColor = System.Drawing.SystemColors.Control;
            this.PanelDetailsContentPanelSourceValueLabel.Location = new System.Drawing.Point(160, 180);
            this.PanelDetailsContentPanelSourceValueLabel.Name = "PanelDetailsContentPanelSourceValueLabel";
            this.PanelDetailsContentPanelSourceValueLabel.ReadOnly = true;
            this.PanelDetailsContentPanelSourceValueLabel.Size = new System.Drawing.Size(620, 20);
            this.PanelDetailsContentPanelSourceValueLabel.TabIndex = 11;
            this.PanelDetailsContentPanelSourceValueLabel.Text = "-";
            // 
            // PanelDetailsContentPanelLevelValueLabel
            // 
            this.PanelDetailsContentPanelLevelValueLabel.BackColor = System.Drawing.SystemColors.Control;
            this.PanelDetailsContentPanelLevelValueLabel.Location = new System.Drawing.Point(160, 120);
            this.PanelDetailsContentPanelLevelValueLabel.Name = "PanelDetailsContentPanelLevelValueLabel";
            this.PanelDetailsContentPanelLevelValueLabel.ReadOnly = true;
            this.PanelDetailsContentPanelLevelValueLabel.Size = new System.Drawing.Size(620, 20);
            this.PanelDetailsContentPanelLevelValueLabel.TabIndex = 7;
            this.PanelDetailsContentPanelLevelValueLabel.Text = "-";
            // 
            // PanelDetailsContentPanelStatusValueLabel
            // 
            this.PanelDetailsContentPanelStatusValueLabel.BackColor = System.Drawing.SystemColors.Control;
            this.PanelDetailsContentPanelStatusValueLabel.Location = new System.Drawing.Point(160, 150);
            this.PanelDetailsContentPanelStatusValueLabel.Name = "PanelDetailsContentPanelStatusValueLabel";
            this.PanelDetailsContentPanelStatusValueLabel.ReadOnly = true;
            this.PanelDetailsContentPanelStatusValueLabel.Size = new System.Drawing.Size(620, 20);
            this.PanelDetailsContentPanelStatusValueLabel.TabIndex = 9;
            this.PanelDetailsContentPanelStatusValueLabel.Text = "-";
            // 
            // PanelDetailsContentPanelTimeValueLabel
            // 
            this.PanelDetailsContentPanelTimeValueLabel.BackColor = System.Drawing.SystemColors.Control;
            this.PanelDetailsContentPanelTimeValueLabel.Location = new System.Drawing.Point(160, 90);
            this.PanelDetailsContentPanelTimeValueLabel.Name = "PanelDetailsContentPanelTimeValueLabel";
            this.PanelDetailsContentPanelTimeValueLabel.ReadOnly = true;
            this.PanelDetailsContentPanelTimeValueLabel.Size = new System.Drawing.Size(620, 20);
            this.PanelDetailsContentPanelTimeValueLabel.TabIndex = 5;
            this.PanelDetailsContentPanelTimeValueLabel.Text = "-";
            // 
            // PanelDetailsContentPanelGroupValueLabel
            // 
            this.PanelDetailsContentPanelGroupValueLabel.BackColor = System.Drawing.SystemColors.Control;
            this.PanelDetailsContentPanelGroupValueLabel.Location = new System.Drawing.Point(160, 60);
            this.PanelDetailsContentPanelGroupValueLabel.Name = "PanelDetailsContentPanelGroupValueLabel";
            this.PanelDetailsContentPanelGroupValueLabel.ReadOnly = true;
            this.PanelDetailsContentPanelGroupValueLabel.Size = new System.Drawing.Size(620, 20);
            this.PanelDetailsContentPanelGroupValueLabel.TabIndex = 3;
            this.PanelDetailsContentPanelGroupValueLabel.Text = "-";
            // 
            // PanelDetailsContentPanelIdValueLabel
            // 
            this.PanelDetailsContentPanelIdValueLabel.BackColor = System.Drawing.SystemColors.Control;
            this.PanelDetailsContentPanelIdValueLabel.Location = new System.Drawing.Point(160, 30);
            this.PanelDetailsContentPanelIdValueLabel.Name = "PanelDetailsContentPanelIdValueLabel";
            this.PanelDetailsContentPanelIdValueLabel.ReadOnly = true;
            this.PanelDetailsContentPanelIdValueLabel.Size = new System.Drawing.Size(620, 20);
            this.PanelDetailsContentPanelIdValueLabel.TabIndex = 1;
            this.PanelDetailsContentPanelIdValueLabel.Text = "-";
            // 
            // PanelDetailsContentPanelTextValueLabel
            // 
            this.PanelDetailsContentPanelTextValueLabel.BackColor = System.Drawing.SystemColors.Control;
            this.PanelDetailsContentPanelTextValueLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanelDetailsContentPanelTextValueLabel.Location = new System.Drawing.Point(160, 270);
            this.PanelDetailsContentPanelTextValueLabel.Multiline = true;
            this.PanelDetailsContentPanelTextValueLabel.Name = "PanelDetailsContentPanelTextValueLabel";
            this.PanelDetailsContentPanelTextValueLabel.ReadOnly = true;
            this.PanelDetailsContentPanelTextValueLabel.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.PanelDetailsContentPanelTextValueLabel.Size = new System.Drawing.Size(620, 320);
            this.PanelDetailsContentPanelTextValueLabel.TabIndex = 17;
            // 
            // PanelDetailsContentPanelProxyModuleHeadingLabel
            // 
            this.PanelDetailsContentPanelProxyModuleHeadingLabel.AutoSize = true;
            this.PanelDetailsContentPanelProxyModuleHeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PanelDetailsContentPanelProxyModuleHeadingLabel.Location = new System.Drawing.Point(20, 240);
            this.PanelDetailsContentPanelProxyModuleHeadingLabel.Name = "PanelDetailsContentPanelProxyModuleHeadingLabel";
            this.PanelDetailsContentPanelProxyModuleHeadingLabel.Size = new System.Drawing.Size(110, 17);
            this.PanelDetailsContentPanelProxyModuleHeadingLabel.TabIndex = 14;
            this.PanelDetailsContentPanelProxyModuleHeadingLabel.Text = "Proxy Module:";
            // 
            // PanelDetailsContentPanelGroupHeadingLabel
            // 
            this.PanelDetailsContentPanelGroupHeadingLabel.AutoSize = true;
            this.PanelDetailsContentPanelGroupHeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PanelDetailsContentPanelGroupHeadingLabel.Location = new System.Drawing.Point(20, 60);
            this.PanelDetailsContentPanelGroupHeadingLabel.Name = "PanelDetailsContentPanelGroupHeadingLabel";
            this.PanelDetailsContentPanelGroupHeadingLabel.Size = new System.Drawing.Size(58, 17);
            this.PanelDetailsContentPanelGroupHeadingLabel.TabIndex = 2;
            this.PanelDetailsContentPanelGroupHeadingLabel.Text = "Group:";
            // 
            // PanelDetailsContentPanelIdHeadingLabel
            // 
            this.PanelDetailsContentPanelIdHeadingLabel.AutoSize = true;
            this.PanelDetailsContentPanelIdHeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PanelDetailsContentPanelIdHeadingLabel.Location = new System.Drawing.Point(20, 30);
            this.PanelDetailsContentPanelIdHeadingLabel.Name = "PanelDetailsContentPanelIdHeadingLabel";
            this.PanelDetailsContentPanelIdHeadingLabel.Size = new System.Drawing.Size(26, 17);
            this.PanelDetailsContentPanelIdHeadingLabel.TabIndex = 0;
            this.PanelDetailsContentPanelIdHeadingLabel.Text = "Id:";
            // 
            // PanelDetailsContentPanelLevelHeadingLabel
            // 
            this.PanelDetailsContentPanelLevelHeadingLabel.AutoSize = true;
            this.PanelDetailsContentPanelLevelHeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PanelDetailsContentPanelLevelHeadingLabel.Location = new System.Drawing.Point(20, 120);
            this.PanelDetailsContentPanelLevelHeadingLabel.Name = "PanelDetailsContentPanelLevelHeadingLabel";
            this.PanelDetailsContentPanelLevelHeadingLabel.Size = new System.Drawing.Size(52, 17);
            this.PanelDetailsContentPanelLevelHeadingLabel.TabIndex = 6;
            this.PanelDetailsContentPanelLevelHeadingLabel.Text = "Level:";
            // 
            // PanelDetailsContentPanelTextHeadingLabel
            // 
            this.PanelDetailsContentPanelTextHeadingLabel.AutoSize = true;
            this.PanelDetailsContentPanelTextHeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PanelDetailsContentPanelTextHeadingLabel.Location = new System.Drawing.Point(20, 270);
            this.PanelDetailsContentPanelTextHeadingLabel.Name = "PanelDetailsContentPanelTextHeadingLabel";
            this.PanelDetailsContentPanelTextHeadingLabel.Size = new System.Drawing.Size(44, 17);
            this.PanelDetailsContentPanelTextHeadingLabel.TabIndex = 16;
            this.PanelDetailsContentPanelTextHeadingLabel.Text = "Text:";
            // 
            // PanelDetailsContentPanelSubSourceHeadingLabel
            // 
            this.PanelDetailsContentPanelSubSourceHeadingLabel.AutoSize = true;
            this.PanelDetailsContentPanelSubSourceHeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PanelDetailsContentPanelSubSourceHeadingLabel.Location = new System.Drawing.Point(20, 210);
            this.PanelDetailsContentPanelSubSourceHeadingLabel.Name = "PanelDetailsContentPanelSubSourceHeadingLabel";
            this.PanelDetailsContentPanelSubSourceHeadingLabel.Size = new System.Drawing.Size(97, 17);
            this.PanelDetailsContentPanelSubSourceHeadingLabel.TabIndex = 12;
            this.PanelDetailsContentPanelSubSourceHeadingLabel.Text = "Sub Source:";
            // 
            // PanelDetailsContentPanelSourceHeadingLabel
            // 
            this.PanelDetailsContentPanelSourceHeadingLabel.AutoSize = true;
            this.PanelDetailsContentPanelSourceHeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PanelDetailsContentPanelSourceHeadingLabel.Location = new System.Drawing.Point(20, 180);
            this.PanelDetailsContentPanelSourceHeadingLabel.Name = "PanelDetailsContentPanelSourceHeadingLabel";
            this.PanelDetailsContentPanelSourceHeadingLabel.Size = new System.Drawing.Size(64, 17);
            this.PanelDetailsContentPanelSourceHeadingLabel.TabIndex = 10;
            this.PanelDetailsContentPanelSourceHeadingLabel.Text = "Source:";
            // 
            // PanelDetailsContentPanelTimeHeadingLabel
            // 
            this.PanelDetailsContentPanelTimeHeadingLabel.AutoSize = true;
            this.PanelDetailsContentPanelTimeHeadingLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PanelDetailsContentPanelTimeHeadingLabel.Location = new System.Drawing.Point(20, 90);
            this.PanelDetailsContentPanelTimeHeadingLabel.Name = "PanelDetailsContentPanelTimeHeadingLabel";
            this.PanelDetailsContentPanelTimeHeadingLabel.Size = new System.Drawing.Size(48, 17);
            this.PanelDetailsContentPanelTimeHeadingLabel.TabIndex = 4;
            this.PanelDetailsContentPanelTimeHeadingLabel.Text = "Time:";
            // 
            // PanelDetailsInformationLabel
            // 
            this.PanelDetailsInformationLabel.AutoSize = true;
            this.PanelDetailsInformationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PanelDetailsInformationLabel.Location = new System.Drawing.Point(43, 73);
            this.PanelDetailsInformationLabel.Name = "PanelDetailsInformationLabel";
            this.PanelDetailsInformationLabel.Size = new System.Drawing.Size(334, 18);
            this.PanelDetailsInformationLabel.TabIndex = 2;
            this.PanelDetailsInformationLabel.Text = "Details of the selected audit entry is shown below.";
            // 
            // PanelDetailsHeaderLabel
            // 
            this.PanelDetailsHeaderLabel.AutoSize = true;
            this.PanelDetailsHeaderLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PanelDetailsHeaderLabel.Location = new System.Drawing.Point(43, 23);
            this.PanelDetailsHeaderLabel.Name = "PanelDetailsHeaderLabel";
            this.PanelDetailsHeaderLabel.Size = new System.Drawing.Size(257, 31);
            this.PanelDetailsHeaderLabel.TabIndex = 1;
            this.PanelDetailsHeaderLabel.Text = "Audit Entry Details";
            // 
            // PanelDetailsCloseButton
            // 
            this.PanelDetailsCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PanelDetailsCloseButton.Location = new System.Drawing.Point(762, 738);
            this.PanelDetailsCloseButton.Name = "PanelDetailsCloseButton";
            this.PanelDetailsCloseButton.Size = new System.Drawing.Size(75, 23);
            this.PanelDetailsCloseButton.TabIndex = 999;
            this.PanelDetailsCloseButton.Text = "Close";
            this.PanelDetailsCloseButton.UseVisualStyleBackColor = true;
            this.PanelDetailsCloseButton.Click += new System.EventHandler(this.PanelDetailsCloseButton_Click);
            // 
            // FormAuditViewerWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(978, 944);
            this.Controls.Add(this.PanelContent);
            this.Controls.Add(this.PanelToolBar);
            this.Controls.Add(this.ButtonClose);
            this.Controls.Add(this.PanelFiltering);
            this.Controls.Add(this.PanelDetails);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormAuditViewerWindow";
            this.Text = "Audit Viewer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormAuditViewerWindow_FormClosing);
            this.Load += new System.EventHandler(this.FormAuditViewerWindow_Load);
            this.Shown += new System.EventHandler(this.FormAuditViewerWindow_Shown);
            this.Resize += new System.EventHandler(this.FormAuditViewerWindow_Resize);
            this.PanelToolBar.ResumeLayout(false);
            this.PanelToolBar.PerformLayout();
            this.PanelContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DataGridAuditLog)).EndInit();
            this.PanelFiltering.ResumeLayout(false);
            this.PanelFiltering.PerformLayout();
            this.PanelDetails.ResumeLayout(false);
            this.PanelDetails.PerformLayout();
            this.PanelDetailsContentPanel.ResumeLayout(false);
            this.PanelDetailsContentPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
