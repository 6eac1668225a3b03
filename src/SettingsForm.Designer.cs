using System.Drawing;
using System.Windows.Forms;

namespace VideoScaler
{
    partial class SettingsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            statusStrip1 = new StatusStrip();
            lblStatus = new ToolStripStatusLabel();
            btnSave = new PictureBox();
            lblSave = new Label();
            tblMain = new TableLayoutPanel();
            tblButtons = new TableLayoutPanel();
            tblSettings = new TableLayoutPanel();
            tblLeft = new TableLayoutPanel();
            label13 = new Label();
            ddlExtensions = new ComboBox();
            lblFilter = new Label();
            label2 = new Label();
            label1 = new Label();
            tbSourceFolder = new TextBox();
            tbMaxFileSize = new TextBox();
            lblFileSizeMax = new Label();
            ddlBatchSize = new ComboBox();
            lblLogLevel = new Label();
            ddlLogLevel = new ComboBox();
            label14 = new Label();
            ddlThreads = new ComboBox();
            cbNotifications = new CheckBox();
            label10 = new Label();
            tblRight = new TableLayoutPanel();
            tbHeight = new TextBox();
            label9 = new Label();
            label8 = new Label();
            tbWidth = new TextBox();
            label12 = new Label();
            ddlQuality = new ComboBox();
            label7 = new Label();
            ddlAudioBitRate = new ComboBox();
            label6 = new Label();
            ddlPreset = new ComboBox();
            label5 = new Label();
            label11 = new Label();
            label3 = new Label();
            tbToConvertFolder = new TextBox();
            label4 = new Label();
            tbConvertedFolder = new TextBox();
            toolTip1 = new ToolTip(components);
            statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)btnSave).BeginInit();
            tblMain.SuspendLayout();
            tblButtons.SuspendLayout();
            tblSettings.SuspendLayout();
            tblLeft.SuspendLayout();
            tblRight.SuspendLayout();
            SuspendLayout();
            // 
            // statusStrip1
            // 
            statusStrip1.BackColor = Color.SteelBlue;
            statusStrip1.Dock = DockStyle.Fill;
            statusStrip1.Items.AddRange(new ToolStripItem[] { lblStatus });
            statusStrip1.Location = new Point(5, 427);
            statusStrip1.Margin = new Padding(5, 0, 0, 0);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new Size(723, 22);
            statusStrip1.SizingGrip = false;
            statusStrip1.TabIndex = 70;
            // 
            // lblStatus
            // 
            lblStatus.BackColor = Color.Transparent;
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new Size(708, 17);
            lblStatus.Spring = true;
            lblStatus.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnSave
            // 
            btnSave.Dock = DockStyle.Fill;
            btnSave.Image = Properties.Resources.save25;
            btnSave.Location = new Point(327, 3);
            btnSave.Margin = new Padding(3, 3, 30, 3);
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(40, 32);
            btnSave.SizeMode = PictureBoxSizeMode.Zoom;
            btnSave.TabIndex = 99;
            btnSave.TabStop = false;
            toolTip1.SetToolTip(btnSave, "Save these settings");
            btnSave.Click += btnSave_Click;
            btnSave.MouseLeave += button_MouseLeave;
            btnSave.MouseHover += button_MouseHover;
            // 
            // lblSave
            // 
            lblSave.AutoSize = true;
            lblSave.Location = new Point(327, 38);
            lblSave.Margin = new Padding(3, 0, 30, 0);
            lblSave.Name = "lblSave";
            lblSave.Size = new Size(40, 20);
            lblSave.TabIndex = 100;
            lblSave.Text = "Save";
            // 
            // tblMain
            // 
            tblMain.AutoSize = true;
            tblMain.ColumnCount = 1;
            tblMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tblMain.Controls.Add(statusStrip1, 0, 2);
            tblMain.Controls.Add(tblButtons, 0, 1);
            tblMain.Controls.Add(tblSettings, 0, 0);
            tblMain.Dock = DockStyle.Fill;
            tblMain.Location = new Point(0, 0);
            tblMain.Name = "tblMain";
            tblMain.RowCount = 3;
            tblMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tblMain.RowStyles.Add(new RowStyle());
            tblMain.RowStyles.Add(new RowStyle());
            tblMain.Size = new Size(728, 449);
            tblMain.TabIndex = 102;
            // 
            // tblButtons
            // 
            tblButtons.AutoSize = true;
            tblButtons.ColumnCount = 3;
            tblButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tblButtons.ColumnStyles.Add(new ColumnStyle());
            tblButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tblButtons.Controls.Add(lblSave, 1, 1);
            tblButtons.Controls.Add(btnSave, 1, 0);
            tblButtons.Dock = DockStyle.Top;
            tblButtons.Location = new Point(3, 366);
            tblButtons.Name = "tblButtons";
            tblButtons.RowCount = 2;
            tblButtons.RowStyles.Add(new RowStyle());
            tblButtons.RowStyles.Add(new RowStyle());
            tblButtons.Size = new Size(722, 58);
            tblButtons.TabIndex = 105;
            // 
            // tblSettings
            // 
            tblSettings.ColumnCount = 2;
            tblSettings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55F));
            tblSettings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45F));
            tblSettings.Controls.Add(tblLeft, 0, 0);
            tblSettings.Controls.Add(tblRight, 1, 0);
            tblSettings.Dock = DockStyle.Fill;
            tblSettings.Location = new Point(3, 3);
            tblSettings.Name = "tblSettings";
            tblSettings.RowCount = 1;
            tblSettings.RowStyles.Add(new RowStyle());
            tblSettings.Size = new Size(722, 357);
            tblSettings.TabIndex = 106;
            // 
            // tblLeft
            // 
            tblLeft.ColumnCount = 2;
            tblLeft.ColumnStyles.Add(new ColumnStyle());
            tblLeft.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tblLeft.Controls.Add(label13, 0, 0);
            tblLeft.Controls.Add(ddlExtensions, 1, 5);
            tblLeft.Controls.Add(lblFilter, 0, 5);
            tblLeft.Controls.Add(label2, 0, 6);
            tblLeft.Controls.Add(label1, 0, 8);
            tblLeft.Controls.Add(tbSourceFolder, 1, 8);
            tblLeft.Controls.Add(tbMaxFileSize, 1, 7);
            tblLeft.Controls.Add(lblFileSizeMax, 0, 7);
            tblLeft.Controls.Add(ddlBatchSize, 1, 6);
            tblLeft.Controls.Add(lblLogLevel, 0, 1);
            tblLeft.Controls.Add(ddlLogLevel, 1, 1);
            tblLeft.Controls.Add(label14, 0, 2);
            tblLeft.Controls.Add(ddlThreads, 1, 2);
            tblLeft.Controls.Add(cbNotifications, 1, 3);
            tblLeft.Controls.Add(label10, 0, 4);
            tblLeft.Dock = DockStyle.Fill;
            tblLeft.Location = new Point(3, 3);
            tblLeft.Name = "tblLeft";
            tblLeft.RowCount = 9;
            tblLeft.RowStyles.Add(new RowStyle());
            tblLeft.RowStyles.Add(new RowStyle());
            tblLeft.RowStyles.Add(new RowStyle());
            tblLeft.RowStyles.Add(new RowStyle());
            tblLeft.RowStyles.Add(new RowStyle());
            tblLeft.RowStyles.Add(new RowStyle());
            tblLeft.RowStyles.Add(new RowStyle());
            tblLeft.RowStyles.Add(new RowStyle());
            tblLeft.RowStyles.Add(new RowStyle());
            tblLeft.Size = new Size(391, 354);
            tblLeft.TabIndex = 0;
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Font = new Font("Segoe UI", 12F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, 0);
            label13.Location = new Point(3, 0);
            label13.Name = "label13";
            label13.Padding = new Padding(0, 5, 0, 5);
            label13.Size = new Size(135, 31);
            label13.TabIndex = 102;
            label13.Text = "General Settings";
            // 
            // ddlExtensions
            // 
            ddlExtensions.Dock = DockStyle.Fill;
            ddlExtensions.DropDownStyle = ComboBoxStyle.DropDownList;
            ddlExtensions.FormattingEnabled = true;
            ddlExtensions.Location = new Point(203, 157);
            ddlExtensions.Margin = new Padding(3, 6, 3, 6);
            ddlExtensions.Name = "ddlExtensions";
            ddlExtensions.Size = new Size(185, 28);
            ddlExtensions.TabIndex = 71;
            // 
            // lblFilter
            // 
            lblFilter.AutoSize = true;
            lblFilter.BackColor = Color.Transparent;
            lblFilter.Dock = DockStyle.Fill;
            lblFilter.ForeColor = Color.White;
            lblFilter.Location = new Point(3, 157);
            lblFilter.Margin = new Padding(3, 6, 3, 6);
            lblFilter.Name = "lblFilter";
            lblFilter.Size = new Size(194, 28);
            lblFilter.TabIndex = 77;
            lblFilter.Text = "File Extensions";
            lblFilter.TextAlign = ContentAlignment.MiddleLeft;
            toolTip1.SetToolTip(lblFilter, "File extensions to be searched");
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.BackColor = Color.Transparent;
            label2.Dock = DockStyle.Fill;
            label2.ForeColor = Color.White;
            label2.Location = new Point(3, 197);
            label2.Margin = new Padding(3, 6, 3, 6);
            label2.Name = "label2";
            label2.Size = new Size(194, 20);
            label2.TabIndex = 91;
            label2.Text = "Batch Size";
            label2.TextAlign = ContentAlignment.MiddleLeft;
            toolTip1.SetToolTip(label2, "Limited to 1 less than the processor count");
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.BackColor = Color.Transparent;
            label1.Dock = DockStyle.Fill;
            label1.ForeColor = Color.White;
            label1.Location = new Point(3, 268);
            label1.Margin = new Padding(3, 6, 3, 6);
            label1.Name = "label1";
            label1.Size = new Size(194, 80);
            label1.TabIndex = 79;
            label1.Text = "Source Folder";
            toolTip1.SetToolTip(label1, "Folder to Search");
            // 
            // tbSourceFolder
            // 
            tbSourceFolder.Dock = DockStyle.Fill;
            tbSourceFolder.Location = new Point(203, 265);
            tbSourceFolder.Name = "tbSourceFolder";
            tbSourceFolder.ReadOnly = true;
            tbSourceFolder.Size = new Size(185, 27);
            tbSourceFolder.TabIndex = 78;
            tbSourceFolder.Click += TbSourceFolder_Click;
            tbSourceFolder.Validating += Folder_Validating;
            // 
            // tbMaxFileSize
            // 
            tbMaxFileSize.Dock = DockStyle.Fill;
            tbMaxFileSize.Location = new Point(203, 229);
            tbMaxFileSize.Margin = new Padding(3, 6, 3, 6);
            tbMaxFileSize.Name = "tbMaxFileSize";
            tbMaxFileSize.Size = new Size(185, 27);
            tbMaxFileSize.TabIndex = 72;
            // 
            // lblFileSizeMax
            // 
            lblFileSizeMax.AutoSize = true;
            lblFileSizeMax.Dock = DockStyle.Fill;
            lblFileSizeMax.ForeColor = Color.White;
            lblFileSizeMax.Location = new Point(3, 229);
            lblFileSizeMax.Margin = new Padding(3, 6, 3, 6);
            lblFileSizeMax.Name = "lblFileSizeMax";
            lblFileSizeMax.Size = new Size(194, 27);
            lblFileSizeMax.TabIndex = 75;
            lblFileSizeMax.Text = "Large Video Threshold (MB)";
            lblFileSizeMax.TextAlign = ContentAlignment.MiddleLeft;
            toolTip1.SetToolTip(lblFileSizeMax, "What you consider a large video");
            // 
            // ddlBatchSize
            // 
            ddlBatchSize.Dock = DockStyle.Fill;
            ddlBatchSize.DropDownStyle = ComboBoxStyle.DropDownList;
            ddlBatchSize.FormattingEnabled = true;
            ddlBatchSize.Location = new Point(203, 194);
            ddlBatchSize.Name = "ddlBatchSize";
            ddlBatchSize.Size = new Size(185, 28);
            ddlBatchSize.TabIndex = 101;
            // 
            // lblLogLevel
            // 
            lblLogLevel.AutoSize = true;
            lblLogLevel.Dock = DockStyle.Fill;
            lblLogLevel.ForeColor = Color.White;
            lblLogLevel.Location = new Point(3, 37);
            lblLogLevel.Margin = new Padding(3, 6, 3, 6);
            lblLogLevel.Name = "lblLogLevel";
            lblLogLevel.Size = new Size(194, 20);
            lblLogLevel.TabIndex = 25;
            lblLogLevel.Text = "Log Level";
            lblLogLevel.TextAlign = ContentAlignment.MiddleLeft;
            toolTip1.SetToolTip(lblLogLevel, "Set application logging level.  Info is default.");
            // 
            // ddlLogLevel
            // 
            ddlLogLevel.Dock = DockStyle.Fill;
            ddlLogLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            ddlLogLevel.FormattingEnabled = true;
            ddlLogLevel.Location = new Point(203, 34);
            ddlLogLevel.Name = "ddlLogLevel";
            ddlLogLevel.Size = new Size(185, 28);
            ddlLogLevel.TabIndex = 106;
            ddlLogLevel.SelectedIndexChanged += ddlLogLevel_SelectedIndexChanged;
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Dock = DockStyle.Fill;
            label14.ForeColor = Color.White;
            label14.Location = new Point(3, 69);
            label14.Margin = new Padding(3, 6, 3, 6);
            label14.Name = "label14";
            label14.Size = new Size(194, 20);
            label14.TabIndex = 104;
            label14.Text = "Threads";
            label14.TextAlign = ContentAlignment.MiddleLeft;
            toolTip1.SetToolTip(label14, "Watch CPU usage as threads are increased above 1");
            // 
            // ddlThreads
            // 
            ddlThreads.Dock = DockStyle.Fill;
            ddlThreads.DropDownStyle = ComboBoxStyle.DropDownList;
            ddlThreads.FormattingEnabled = true;
            ddlThreads.Location = new Point(203, 66);
            ddlThreads.Name = "ddlThreads";
            ddlThreads.Size = new Size(185, 28);
            ddlThreads.TabIndex = 107;
            // 
            // cbNotifications
            // 
            cbNotifications.AutoSize = true;
            cbNotifications.Dock = DockStyle.Top;
            cbNotifications.Location = new Point(203, 98);
            cbNotifications.Name = "cbNotifications";
            cbNotifications.Size = new Size(185, 24);
            cbNotifications.TabIndex = 101;
            cbNotifications.Text = "Notifications";
            toolTip1.SetToolTip(cbNotifications, "Windows Notifications");
            cbNotifications.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            label10.AutoSize = true;
            tblLeft.SetColumnSpan(label10, 2);
            label10.Font = new Font("Segoe UI", 12F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, 0);
            label10.Location = new Point(3, 125);
            label10.Name = "label10";
            label10.Padding = new Padding(0, 0, 0, 5);
            label10.Size = new Size(123, 26);
            label10.TabIndex = 99;
            label10.Text = "Step 1 Settings";
            // 
            // tblRight
            // 
            tblRight.ColumnCount = 2;
            tblRight.ColumnStyles.Add(new ColumnStyle());
            tblRight.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tblRight.Controls.Add(tbHeight, 1, 8);
            tblRight.Controls.Add(label9, 0, 8);
            tblRight.Controls.Add(label8, 0, 7);
            tblRight.Controls.Add(tbWidth, 1, 7);
            tblRight.Controls.Add(label12, 0, 3);
            tblRight.Controls.Add(ddlQuality, 1, 6);
            tblRight.Controls.Add(label7, 0, 6);
            tblRight.Controls.Add(ddlAudioBitRate, 1, 5);
            tblRight.Controls.Add(label6, 0, 5);
            tblRight.Controls.Add(ddlPreset, 1, 4);
            tblRight.Controls.Add(label5, 0, 4);
            tblRight.Controls.Add(label11, 0, 0);
            tblRight.Controls.Add(label3, 0, 1);
            tblRight.Controls.Add(tbToConvertFolder, 1, 1);
            tblRight.Controls.Add(label4, 0, 2);
            tblRight.Controls.Add(tbConvertedFolder, 1, 2);
            tblRight.Dock = DockStyle.Fill;
            tblRight.Location = new Point(400, 3);
            tblRight.Name = "tblRight";
            tblRight.RowCount = 9;
            tblRight.RowStyles.Add(new RowStyle());
            tblRight.RowStyles.Add(new RowStyle());
            tblRight.RowStyles.Add(new RowStyle());
            tblRight.RowStyles.Add(new RowStyle());
            tblRight.RowStyles.Add(new RowStyle());
            tblRight.RowStyles.Add(new RowStyle());
            tblRight.RowStyles.Add(new RowStyle());
            tblRight.RowStyles.Add(new RowStyle());
            tblRight.RowStyles.Add(new RowStyle());
            tblRight.Size = new Size(319, 354);
            tblRight.TabIndex = 1;
            // 
            // tbHeight
            // 
            tbHeight.Dock = DockStyle.Fill;
            tbHeight.Location = new Point(170, 300);
            tbHeight.Margin = new Padding(3, 6, 3, 6);
            tbHeight.Name = "tbHeight";
            tbHeight.Size = new Size(146, 27);
            tbHeight.TabIndex = 87;
            tbHeight.Validating += TbHeight_Validating;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.BackColor = Color.Transparent;
            label9.Dock = DockStyle.Fill;
            label9.ForeColor = Color.White;
            label9.Location = new Point(3, 300);
            label9.Margin = new Padding(3, 6, 3, 6);
            label9.Name = "label9";
            label9.Size = new Size(161, 48);
            label9.TabIndex = 98;
            label9.Text = "Height (pixels)";
            toolTip1.SetToolTip(label9, "Preset default (can be overridden)");
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.BackColor = Color.Transparent;
            label8.Dock = DockStyle.Fill;
            label8.ForeColor = Color.White;
            label8.Location = new Point(3, 261);
            label8.Margin = new Padding(3, 6, 3, 6);
            label8.Name = "label8";
            label8.Size = new Size(161, 27);
            label8.TabIndex = 97;
            label8.Text = "Width (pixels)";
            label8.TextAlign = ContentAlignment.MiddleLeft;
            toolTip1.SetToolTip(label8, "Preset default (can be overridden)");
            // 
            // tbWidth
            // 
            tbWidth.Dock = DockStyle.Fill;
            tbWidth.Location = new Point(170, 261);
            tbWidth.Margin = new Padding(3, 6, 3, 6);
            tbWidth.Name = "tbWidth";
            tbWidth.Size = new Size(146, 27);
            tbWidth.TabIndex = 86;
            tbWidth.Validating += TbWidth_Validating;
            // 
            // label12
            // 
            label12.AutoSize = true;
            tblRight.SetColumnSpan(label12, 2);
            label12.Font = new Font("Segoe UI", 12F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, 0);
            label12.Location = new Point(3, 109);
            label12.Name = "label12";
            label12.Padding = new Padding(0, 0, 0, 5);
            label12.Size = new Size(123, 26);
            label12.TabIndex = 101;
            label12.Text = "Step 3 Settings";
            // 
            // ddlQuality
            // 
            ddlQuality.Dock = DockStyle.Fill;
            ddlQuality.DropDownStyle = ComboBoxStyle.DropDownList;
            ddlQuality.FormattingEnabled = true;
            ddlQuality.Location = new Point(170, 221);
            ddlQuality.Margin = new Padding(3, 6, 3, 6);
            ddlQuality.Name = "ddlQuality";
            ddlQuality.Size = new Size(146, 28);
            ddlQuality.TabIndex = 85;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.BackColor = Color.Transparent;
            label7.Dock = DockStyle.Fill;
            label7.ForeColor = Color.White;
            label7.Location = new Point(3, 221);
            label7.Margin = new Padding(3, 6, 3, 6);
            label7.Name = "label7";
            label7.Size = new Size(161, 28);
            label7.TabIndex = 96;
            label7.Text = "Video Quality";
            label7.TextAlign = ContentAlignment.MiddleLeft;
            toolTip1.SetToolTip(label7, "Video Quality (1=low)");
            // 
            // ddlAudioBitRate
            // 
            ddlAudioBitRate.Dock = DockStyle.Fill;
            ddlAudioBitRate.DropDownStyle = ComboBoxStyle.DropDownList;
            ddlAudioBitRate.FormattingEnabled = true;
            ddlAudioBitRate.Location = new Point(170, 181);
            ddlAudioBitRate.Margin = new Padding(3, 6, 3, 6);
            ddlAudioBitRate.Name = "ddlAudioBitRate";
            ddlAudioBitRate.Size = new Size(146, 28);
            ddlAudioBitRate.TabIndex = 84;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.BackColor = Color.Transparent;
            label6.Dock = DockStyle.Fill;
            label6.ForeColor = Color.White;
            label6.Location = new Point(3, 181);
            label6.Margin = new Padding(3, 6, 3, 6);
            label6.Name = "label6";
            label6.Size = new Size(161, 28);
            label6.TabIndex = 95;
            label6.Text = "Audio Bit Rate";
            label6.TextAlign = ContentAlignment.MiddleLeft;
            toolTip1.SetToolTip(label6, "Audio Bit Rate (affects file size)");
            // 
            // ddlPreset
            // 
            ddlPreset.Dock = DockStyle.Fill;
            ddlPreset.DropDownStyle = ComboBoxStyle.DropDownList;
            ddlPreset.FormattingEnabled = true;
            ddlPreset.Location = new Point(170, 141);
            ddlPreset.Margin = new Padding(3, 6, 3, 6);
            ddlPreset.Name = "ddlPreset";
            ddlPreset.Size = new Size(146, 28);
            ddlPreset.TabIndex = 82;
            ddlPreset.SelectedIndexChanged += ddlPreset_SelectedIndexChanged;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.BackColor = Color.Transparent;
            label5.Dock = DockStyle.Fill;
            label5.ForeColor = Color.White;
            label5.Location = new Point(3, 141);
            label5.Margin = new Padding(3, 6, 3, 6);
            label5.Name = "label5";
            label5.Size = new Size(161, 28);
            label5.TabIndex = 94;
            label5.Text = "Preset Name";
            label5.TextAlign = ContentAlignment.MiddleLeft;
            toolTip1.SetToolTip(label5, "Conversion profiles");
            // 
            // label11
            // 
            label11.AutoSize = true;
            tblRight.SetColumnSpan(label11, 2);
            label11.Font = new Font("Segoe UI", 12F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, 0);
            label11.Location = new Point(3, 0);
            label11.Name = "label11";
            label11.Padding = new Padding(0, 5, 0, 5);
            label11.Size = new Size(123, 31);
            label11.TabIndex = 100;
            label11.Text = "Step 2 Settings";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.BackColor = Color.Transparent;
            label3.Dock = DockStyle.Fill;
            label3.ForeColor = Color.White;
            label3.Location = new Point(3, 37);
            label3.Margin = new Padding(3, 6, 3, 6);
            label3.Name = "label3";
            label3.Size = new Size(161, 27);
            label3.TabIndex = 92;
            label3.Text = "Pre-Conversion Folder";
            label3.TextAlign = ContentAlignment.MiddleLeft;
            toolTip1.SetToolTip(label3, "Where conversion starts");
            // 
            // tbToConvertFolder
            // 
            tbToConvertFolder.BackColor = SystemColors.Window;
            tbToConvertFolder.Dock = DockStyle.Fill;
            tbToConvertFolder.Location = new Point(170, 37);
            tbToConvertFolder.Margin = new Padding(3, 6, 3, 6);
            tbToConvertFolder.Name = "tbToConvertFolder";
            tbToConvertFolder.ReadOnly = true;
            tbToConvertFolder.Size = new Size(146, 27);
            tbToConvertFolder.TabIndex = 80;
            tbToConvertFolder.Click += TbToConvertFolder_Click;
            tbToConvertFolder.Validating += Folder_Validating;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.BackColor = Color.Transparent;
            label4.Dock = DockStyle.Fill;
            label4.ForeColor = Color.White;
            label4.Location = new Point(3, 76);
            label4.Margin = new Padding(3, 6, 3, 6);
            label4.Name = "label4";
            label4.Size = new Size(161, 27);
            label4.TabIndex = 93;
            label4.Text = "Post-Conversion Folder";
            label4.TextAlign = ContentAlignment.MiddleLeft;
            toolTip1.SetToolTip(label4, "Where the conversions will end up");
            // 
            // tbConvertedFolder
            // 
            tbConvertedFolder.BackColor = SystemColors.Window;
            tbConvertedFolder.Dock = DockStyle.Fill;
            tbConvertedFolder.Location = new Point(170, 76);
            tbConvertedFolder.Margin = new Padding(3, 6, 3, 6);
            tbConvertedFolder.Name = "tbConvertedFolder";
            tbConvertedFolder.ReadOnly = true;
            tbConvertedFolder.Size = new Size(146, 27);
            tbConvertedFolder.TabIndex = 81;
            tbConvertedFolder.Click += TbConvertedFolder_Click;
            tbConvertedFolder.Validating += Folder_Validating;
            // 
            // SettingsForm
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoSize = true;
            BackColor = Color.SlateGray;
            ClientSize = new Size(728, 449);
            Controls.Add(tblMain);
            Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ForeColor = Color.White;
            FormBorderStyle = FormBorderStyle.Fixed3D;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SettingsForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Settings";
            FormClosing += SettingsForm_FormClosing;
            Load += SettingsForm_Load;
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)btnSave).EndInit();
            tblMain.ResumeLayout(false);
            tblMain.PerformLayout();
            tblButtons.ResumeLayout(false);
            tblButtons.PerformLayout();
            tblSettings.ResumeLayout(false);
            tblLeft.ResumeLayout(false);
            tblLeft.PerformLayout();
            tblRight.ResumeLayout(false);
            tblRight.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private StatusStrip statusStrip1;
        public ComboBox comboBox1;
        private PictureBox btnSave;
        private Label lblSave;
        private TableLayoutPanel tblMain;
        private ToolTip toolTip1;
        private Label label14;
        private Label lblLogLevel;
        private Label label13;
        private Label label5;
        public ComboBox ddlPreset;
        private Label label9;
        private Label label6;
        private Label label12;
        public ComboBox ddlAudioBitRate;
        public TextBox tbWidth;
        private Label label8;
        private Label label11;
        public ComboBox ddlQuality;
        private Label label7;
        private Label label3;
        private Label label4;
        public TextBox tbToConvertFolder;
        public TextBox tbConvertedFolder;
        public TextBox tbHeight;
        private TableLayoutPanel tblButtons;
        private TableLayoutPanel tblSettings;
        private TableLayoutPanel tblLeft;
        private TableLayoutPanel tblRight;
        private ComboBox ddlLogLevel;
        private CheckBox cbNotifications;
        private ComboBox ddlThreads;
        private ToolStripStatusLabel lblStatus;
        public ComboBox ddlExtensions;
        private Label lblFilter;
        private Label label2;
        public TextBox tbMaxFileSize;
        private Label lblFileSizeMax;
        private ComboBox ddlBatchSize;
        private Label label10;
        private Label label1;
        private TextBox tbSourceFolder;
    }
}
