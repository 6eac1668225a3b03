namespace VideoScaler
{
    partial class ResizerForm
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResizerForm));
            videoList = new System.Windows.Forms.DataGridView();
            Checked = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            Filename = new System.Windows.Forms.DataGridViewTextBoxColumn();
            OriginalSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            CurrentSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            FinalSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            VideoLength = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            notifyIcon = new System.Windows.Forms.NotifyIcon(components);
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            buttonCopy = new System.Windows.Forms.PictureBox();
            buttonBack = new System.Windows.Forms.PictureBox();
            buttonFindCancel = new System.Windows.Forms.PictureBox();
            buttonFind = new System.Windows.Forms.PictureBox();
            buttonReplace = new System.Windows.Forms.PictureBox();
            buttonBack2 = new System.Windows.Forms.PictureBox();
            buttonResize = new System.Windows.Forms.PictureBox();
            selectApp = new System.Windows.Forms.OpenFileDialog();
            tblMain = new System.Windows.Forms.TableLayoutPanel();
            statusBar = new System.Windows.Forms.StatusStrip();
            lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            tsToolBar = new System.Windows.Forms.ToolStrip();
            tsOpenFolder = new System.Windows.Forms.ToolStripDropDownButton();
            tsOpenSourceFolder = new System.Windows.Forms.ToolStripMenuItem();
            tsOpenToConvert = new System.Windows.Forms.ToolStripMenuItem();
            tsConverted = new System.Windows.Forms.ToolStripMenuItem();
            buttonViewHistory = new System.Windows.Forms.ToolStripButton();
            buttonSound = new System.Windows.Forms.ToolStripButton();
            btnSettings = new System.Windows.Forms.ToolStripButton();
            btnRenamer = new System.Windows.Forms.ToolStripButton();
            tsbNORROVOProducts = new System.Windows.Forms.ToolStripDropDownButton();
            btnAbout = new System.Windows.Forms.ToolStripButton();
            btnReleaseNotes = new System.Windows.Forms.ToolStripButton();
            btnProblems = new System.Windows.Forms.ToolStripButton();
            btnExceptions = new System.Windows.Forms.ToolStripButton();
            btnRegister = new System.Windows.Forms.ToolStripButton();
            panelGrid = new System.Windows.Forms.Panel();
            tblSteps = new System.Windows.Forms.TableLayoutPanel();
            tblButtons2 = new System.Windows.Forms.TableLayoutPanel();
            captionBack = new System.Windows.Forms.Label();
            cbCopyMode = new System.Windows.Forms.CheckBox();
            lblStep2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            captionForward = new System.Windows.Forms.Label();
            tblButtons1 = new System.Windows.Forms.TableLayoutPanel();
            lblStep1 = new System.Windows.Forms.Label();
            captionFindCancel = new System.Windows.Forms.Label();
            captionFind = new System.Windows.Forms.Label();
            tblButtons3 = new System.Windows.Forms.TableLayoutPanel();
            captionBack2 = new System.Windows.Forms.Label();
            buttonResizeCancel = new System.Windows.Forms.PictureBox();
            lblStep3 = new System.Windows.Forms.Label();
            captionResizeCancel = new System.Windows.Forms.Label();
            captionResize = new System.Windows.Forms.Label();
            captionReplace = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)videoList).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonCopy).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonBack).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonFindCancel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonFind).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonReplace).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonBack2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonResize).BeginInit();
            tblMain.SuspendLayout();
            statusBar.SuspendLayout();
            tsToolBar.SuspendLayout();
            panelGrid.SuspendLayout();
            tblSteps.SuspendLayout();
            tblButtons2.SuspendLayout();
            tblButtons1.SuspendLayout();
            tblButtons3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)buttonResizeCancel).BeginInit();
            SuspendLayout();
            // 
            // videoList
            // 
            videoList.AllowUserToAddRows = false;
            videoList.AllowUserToDeleteRows = false;
            videoList.AllowUserToResizeColumns = false;
            videoList.AllowUserToResizeRows = false;
            videoList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            videoList.BackgroundColor = System.Drawing.SystemColors.Window;
            videoList.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.SteelBlue;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            videoList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            videoList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            videoList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { Checked, Filename, OriginalSize, CurrentSize, FinalSize, VideoLength, Status });
            videoList.Cursor = System.Windows.Forms.Cursors.Hand;
            videoList.Dock = System.Windows.Forms.DockStyle.Fill;
            videoList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnF2;
            videoList.Location = new System.Drawing.Point(0, 0);
            videoList.Margin = new System.Windows.Forms.Padding(5);
            videoList.Name = "videoList";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.SteelBlue;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Aquamarine;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.RosyBrown;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            videoList.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            videoList.RowHeadersVisible = false;
            videoList.RowHeadersWidth = 51;
            videoList.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            videoList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            videoList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            videoList.Size = new System.Drawing.Size(1472, 741);
            videoList.TabIndex = 36;
            videoList.CellFormatting += videoList_CellFormatting;
            videoList.MouseDown += videoList_MouseDown;
            // 
            // Checked
            // 
            Checked.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            Checked.DataPropertyName = "Checked";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle3.NullValue = false;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Transparent;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            Checked.DefaultCellStyle = dataGridViewCellStyle3;
            Checked.FalseValue = "False";
            Checked.HeaderText = "";
            Checked.MinimumWidth = 25;
            Checked.Name = "Checked";
            Checked.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            Checked.ToolTipText = "Check/uncheck files";
            Checked.TrueValue = "True";
            Checked.Width = 25;
            // 
            // Filename
            // 
            Filename.DataPropertyName = "Filename";
            Filename.FillWeight = 180F;
            Filename.HeaderText = "Filename";
            Filename.MinimumWidth = 150;
            Filename.Name = "Filename";
            Filename.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // OriginalSize
            // 
            OriginalSize.DataPropertyName = "OriginalSize";
            OriginalSize.FillWeight = 45F;
            OriginalSize.HeaderText = "Original Size";
            OriginalSize.MinimumWidth = 60;
            OriginalSize.Name = "OriginalSize";
            OriginalSize.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // CurrentSize
            // 
            CurrentSize.DataPropertyName = "CurrentSize";
            CurrentSize.FillWeight = 45F;
            CurrentSize.HeaderText = "Current Size";
            CurrentSize.MinimumWidth = 60;
            CurrentSize.Name = "CurrentSize";
            CurrentSize.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // FinalSize
            // 
            FinalSize.DataPropertyName = "FinalSize";
            FinalSize.FillWeight = 45F;
            FinalSize.HeaderText = "Est. Final Size";
            FinalSize.MinimumWidth = 60;
            FinalSize.Name = "FinalSize";
            FinalSize.ReadOnly = true;
            FinalSize.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            FinalSize.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            FinalSize.ToolTipText = "In MB";
            // 
            // VideoLength
            // 
            VideoLength.DataPropertyName = "VideoLength";
            VideoLength.FillWeight = 45F;
            VideoLength.HeaderText = "Video Length";
            VideoLength.MinimumWidth = 60;
            VideoLength.Name = "VideoLength";
            VideoLength.ToolTipText = "Length of converted video";
            // 
            // Status
            // 
            Status.DataPropertyName = "Status";
            Status.FillWeight = 140F;
            Status.HeaderText = "Status";
            Status.MinimumWidth = 220;
            Status.Name = "Status";
            Status.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // notifyIcon
            // 
            notifyIcon.BalloonTipText = "VideoScaler";
            notifyIcon.Icon = (System.Drawing.Icon)resources.GetObject("notifyIcon.Icon");
            notifyIcon.Text = "VideoScaler";
            notifyIcon.Visible = true;
            notifyIcon.Click += RestoreWindow_Click;
            notifyIcon.DoubleClick += RestoreWindow_Click;
            // 
            // buttonCopy
            // 
            buttonCopy.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            buttonCopy.BackColor = System.Drawing.Color.Transparent;
            buttonCopy.Image = Properties.Resources.go251;
            buttonCopy.Location = new System.Drawing.Point(297, 33);
            buttonCopy.Margin = new System.Windows.Forms.Padding(0);
            buttonCopy.Name = "buttonCopy";
            buttonCopy.Size = new System.Drawing.Size(85, 38);
            buttonCopy.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            buttonCopy.TabIndex = 48;
            buttonCopy.TabStop = false;
            toolTip1.SetToolTip(buttonCopy, "Move Files");
            buttonCopy.Click += ButtonCopy_Click;
            buttonCopy.MouseLeave += button_MouseLeave;
            buttonCopy.MouseHover += button_MouseHover;
            // 
            // buttonBack
            // 
            buttonBack.Dock = System.Windows.Forms.DockStyle.Fill;
            buttonBack.Image = Properties.Resources.back25;
            buttonBack.Location = new System.Drawing.Point(103, 34);
            buttonBack.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            buttonBack.Name = "buttonBack";
            buttonBack.Size = new System.Drawing.Size(93, 38);
            buttonBack.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            buttonBack.TabIndex = 49;
            buttonBack.TabStop = false;
            toolTip1.SetToolTip(buttonBack, "Back to Step 1");
            buttonBack.Click += ButtonBack_Click;
            buttonBack.MouseLeave += button_MouseLeave;
            buttonBack.MouseHover += button_MouseHover;
            // 
            // buttonFindCancel
            // 
            buttonFindCancel.BackColor = System.Drawing.Color.Transparent;
            buttonFindCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            buttonFindCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            buttonFindCancel.Enabled = false;
            buttonFindCancel.Image = Properties.Resources.cancel25;
            buttonFindCancel.Location = new System.Drawing.Point(159, 34);
            buttonFindCancel.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            buttonFindCancel.Name = "buttonFindCancel";
            buttonFindCancel.Size = new System.Drawing.Size(97, 38);
            buttonFindCancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            buttonFindCancel.TabIndex = 27;
            buttonFindCancel.TabStop = false;
            toolTip1.SetToolTip(buttonFindCancel, "Cancel Search");
            buttonFindCancel.Click += ButtonSearchCancel_Click;
            buttonFindCancel.MouseLeave += button_MouseLeave;
            buttonFindCancel.MouseHover += button_MouseHover;
            // 
            // buttonFind
            // 
            buttonFind.BackColor = System.Drawing.Color.Transparent;
            buttonFind.Dock = System.Windows.Forms.DockStyle.Fill;
            buttonFind.Image = Properties.Resources.search25;
            buttonFind.Location = new System.Drawing.Point(256, 34);
            buttonFind.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            buttonFind.Name = "buttonFind";
            buttonFind.Size = new System.Drawing.Size(70, 38);
            buttonFind.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            buttonFind.TabIndex = 26;
            buttonFind.TabStop = false;
            toolTip1.SetToolTip(buttonFind, "Search");
            buttonFind.Click += ButtonFind_Click;
            buttonFind.MouseLeave += button_MouseLeave;
            buttonFind.MouseHover += button_MouseHover;
            // 
            // buttonReplace
            // 
            buttonReplace.Anchor = System.Windows.Forms.AnchorStyles.None;
            buttonReplace.BackColor = System.Drawing.Color.Transparent;
            buttonReplace.Image = Properties.Resources.go25;
            buttonReplace.Location = new System.Drawing.Point(309, 34);
            buttonReplace.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            buttonReplace.Name = "buttonReplace";
            buttonReplace.Size = new System.Drawing.Size(69, 38);
            buttonReplace.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            buttonReplace.TabIndex = 53;
            buttonReplace.TabStop = false;
            toolTip1.SetToolTip(buttonReplace, "Replace file(s)");
            buttonReplace.Click += ButtonReplace_Click;
            buttonReplace.MouseLeave += button_MouseLeave;
            buttonReplace.MouseHover += button_MouseHover;
            // 
            // buttonBack2
            // 
            buttonBack2.Anchor = System.Windows.Forms.AnchorStyles.None;
            buttonBack2.BackColor = System.Drawing.Color.Transparent;
            buttonBack2.Image = Properties.Resources.back25;
            buttonBack2.Location = new System.Drawing.Point(102, 34);
            buttonBack2.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            buttonBack2.Name = "buttonBack2";
            buttonBack2.Size = new System.Drawing.Size(69, 38);
            buttonBack2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            buttonBack2.TabIndex = 54;
            buttonBack2.TabStop = false;
            toolTip1.SetToolTip(buttonBack2, "Go back to Step 2");
            buttonBack2.Click += buttonBack2_Click;
            buttonBack2.MouseLeave += button_MouseLeave;
            buttonBack2.MouseHover += button_MouseHover;
            // 
            // buttonResize
            // 
            buttonResize.Anchor = System.Windows.Forms.AnchorStyles.None;
            buttonResize.BackColor = System.Drawing.Color.Transparent;
            buttonResize.Image = Properties.Resources.resize25;
            buttonResize.Location = new System.Drawing.Point(240, 34);
            buttonResize.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            buttonResize.Name = "buttonResize";
            buttonResize.Size = new System.Drawing.Size(69, 38);
            buttonResize.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            buttonResize.TabIndex = 55;
            buttonResize.TabStop = false;
            toolTip1.SetToolTip(buttonResize, "Scale");
            buttonResize.Click += ButtonResize_Click;
            buttonResize.MouseLeave += button_MouseLeave;
            buttonResize.MouseHover += button_MouseHover;
            // 
            // selectApp
            // 
            selectApp.Filter = "Application|*.application";
            // 
            // tblMain
            // 
            tblMain.ColumnCount = 1;
            tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tblMain.Controls.Add(statusBar, 0, 3);
            tblMain.Controls.Add(tsToolBar, 0, 0);
            tblMain.Controls.Add(panelGrid, 0, 1);
            tblMain.Controls.Add(tblSteps, 0, 2);
            tblMain.Dock = System.Windows.Forms.DockStyle.Fill;
            tblMain.Location = new System.Drawing.Point(0, 0);
            tblMain.Margin = new System.Windows.Forms.Padding(4);
            tblMain.Name = "tblMain";
            tblMain.RowCount = 4;
            tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblMain.Size = new System.Drawing.Size(1480, 971);
            tblMain.TabIndex = 65;
            // 
            // statusBar
            // 
            statusBar.BackColor = System.Drawing.Color.SteelBlue;
            statusBar.Dock = System.Windows.Forms.DockStyle.Fill;
            statusBar.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            statusBar.ImageScalingSize = new System.Drawing.Size(32, 32);
            statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { lblStatus });
            statusBar.Location = new System.Drawing.Point(5, 949);
            statusBar.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            statusBar.Name = "statusBar";
            statusBar.Size = new System.Drawing.Size(1475, 22);
            statusBar.SizingGrip = false;
            statusBar.TabIndex = 66;
            statusBar.Text = "Status";
            // 
            // lblStatus
            // 
            lblStatus.BackColor = System.Drawing.Color.SteelBlue;
            lblStatus.ForeColor = System.Drawing.Color.White;
            lblStatus.Margin = new System.Windows.Forms.Padding(0);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new System.Drawing.Size(0, 0);
            lblStatus.Spring = true;
            lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tsToolBar
            // 
            tsToolBar.AutoSize = false;
            tsToolBar.BackColor = System.Drawing.Color.SlateGray;
            tsToolBar.Dock = System.Windows.Forms.DockStyle.Fill;
            tsToolBar.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tsToolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            tsToolBar.ImageScalingSize = new System.Drawing.Size(32, 32);
            tsToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tsOpenFolder, buttonViewHistory, buttonSound, btnSettings, btnRenamer, tsbNORROVOProducts, btnAbout, btnReleaseNotes, btnProblems, btnExceptions, btnRegister });
            tsToolBar.Location = new System.Drawing.Point(0, 0);
            tsToolBar.Name = "tsToolBar";
            tsToolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            tsToolBar.Size = new System.Drawing.Size(1480, 60);
            tsToolBar.TabIndex = 67;
            tsToolBar.Text = "toolStrip1";
            // 
            // tsOpenFolder
            // 
            tsOpenFolder.AutoToolTip = false;
            tsOpenFolder.BackColor = System.Drawing.Color.Transparent;
            tsOpenFolder.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { tsOpenSourceFolder, tsOpenToConvert, tsConverted });
            tsOpenFolder.ForeColor = System.Drawing.Color.White;
            tsOpenFolder.Image = Properties.Resources.open_folder25;
            tsOpenFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsOpenFolder.Name = "tsOpenFolder";
            tsOpenFolder.Size = new System.Drawing.Size(58, 57);
            tsOpenFolder.Text = "Open";
            tsOpenFolder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // tsOpenSourceFolder
            // 
            tsOpenSourceFolder.BackColor = System.Drawing.Color.SlateGray;
            tsOpenSourceFolder.ForeColor = System.Drawing.Color.White;
            tsOpenSourceFolder.Name = "tsOpenSourceFolder";
            tsOpenSourceFolder.Size = new System.Drawing.Size(230, 24);
            tsOpenSourceFolder.Text = "Source Folder";
            tsOpenSourceFolder.Click += buttonViewSourceFolder_Click;
            // 
            // tsOpenToConvert
            // 
            tsOpenToConvert.BackColor = System.Drawing.Color.SlateGray;
            tsOpenToConvert.ForeColor = System.Drawing.Color.White;
            tsOpenToConvert.Name = "tsOpenToConvert";
            tsOpenToConvert.Size = new System.Drawing.Size(230, 24);
            tsOpenToConvert.Text = "Pre-Conversion Folder";
            tsOpenToConvert.Click += buttonConvertFolder_Click;
            // 
            // tsConverted
            // 
            tsConverted.BackColor = System.Drawing.Color.SlateGray;
            tsConverted.ForeColor = System.Drawing.Color.White;
            tsConverted.Name = "tsConverted";
            tsConverted.Size = new System.Drawing.Size(230, 24);
            tsConverted.Text = "Post-Conversion Folder";
            tsConverted.Click += buttonConvertedFolder_Click;
            // 
            // buttonViewHistory
            // 
            buttonViewHistory.AutoToolTip = false;
            buttonViewHistory.ForeColor = System.Drawing.Color.White;
            buttonViewHistory.Image = Properties.Resources.history_25;
            buttonViewHistory.ImageTransparentColor = System.Drawing.Color.Magenta;
            buttonViewHistory.Name = "buttonViewHistory";
            buttonViewHistory.Size = new System.Drawing.Size(60, 57);
            buttonViewHistory.Text = "History";
            buttonViewHistory.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            buttonViewHistory.Click += buttonViewHistory_Click;
            // 
            // buttonSound
            // 
            buttonSound.AutoToolTip = false;
            buttonSound.ForeColor = System.Drawing.Color.White;
            buttonSound.Image = Properties.Resources.toggle_off_40;
            buttonSound.ImageTransparentColor = System.Drawing.Color.Magenta;
            buttonSound.Name = "buttonSound";
            buttonSound.Size = new System.Drawing.Size(61, 57);
            buttonSound.Text = "Sounds";
            buttonSound.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            buttonSound.Click += buttonSound_Click;
            // 
            // btnSettings
            // 
            btnSettings.AutoToolTip = false;
            btnSettings.ForeColor = System.Drawing.Color.White;
            btnSettings.Image = Properties.Resources.new_settings_25;
            btnSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnSettings.Name = "btnSettings";
            btnSettings.Size = new System.Drawing.Size(66, 57);
            btnSettings.Text = "Settings";
            btnSettings.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            btnSettings.Click += btnSettings_Click;
            // 
            // btnRenamer
            // 
            btnRenamer.AutoToolTip = false;
            btnRenamer.ForeColor = System.Drawing.Color.White;
            btnRenamer.Image = Properties.Resources.MovieRenamer;
            btnRenamer.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnRenamer.Name = "btnRenamer";
            btnRenamer.Size = new System.Drawing.Size(72, 57);
            btnRenamer.Text = "Renamer";
            btnRenamer.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            btnRenamer.Click += btnMovieRenamer_Click;
            // 
            // tsbNORROVOProducts
            // 
            tsbNORROVOProducts.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            tsbNORROVOProducts.ForeColor = System.Drawing.Color.White;
            tsbNORROVOProducts.Image = Properties.Resources.NORROVO_Logo;
            tsbNORROVOProducts.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbNORROVOProducts.Name = "tsbNORROVOProducts";
            tsbNORROVOProducts.Size = new System.Drawing.Size(120, 57);
            tsbNORROVOProducts.Text = "NORROVO Products";
            tsbNORROVOProducts.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // btnAbout
            // 
            btnAbout.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            btnAbout.AutoToolTip = false;
            btnAbout.ForeColor = System.Drawing.Color.White;
            btnAbout.Image = Properties.Resources.about25;
            btnAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnAbout.Name = "btnAbout";
            btnAbout.Size = new System.Drawing.Size(54, 57);
            btnAbout.Text = "About";
            btnAbout.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            btnAbout.Click += TsAbout_Click;
            // 
            // btnReleaseNotes
            // 
            btnReleaseNotes.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            btnReleaseNotes.AutoToolTip = false;
            btnReleaseNotes.ForeColor = System.Drawing.Color.White;
            btnReleaseNotes.Image = Properties.Resources.open_book;
            btnReleaseNotes.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnReleaseNotes.Name = "btnReleaseNotes";
            btnReleaseNotes.Size = new System.Drawing.Size(107, 57);
            btnReleaseNotes.Text = "Release Notes";
            btnReleaseNotes.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            btnReleaseNotes.Click += btnReleaseNotes_Click;
            // 
            // btnProblems
            // 
            btnProblems.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            btnProblems.AutoToolTip = false;
            btnProblems.ForeColor = System.Drawing.Color.White;
            btnProblems.Image = Properties.Resources.bug_25;
            btnProblems.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnProblems.Name = "btnProblems";
            btnProblems.Size = new System.Drawing.Size(106, 57);
            btnProblems.Text = "Bugs/Features";
            btnProblems.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            btnProblems.Click += btnProblems_Click;
            // 
            // btnExceptions
            // 
            btnExceptions.AutoToolTip = false;
            btnExceptions.ForeColor = System.Drawing.Color.White;
            btnExceptions.Image = Properties.Resources.exceptions25;
            btnExceptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnExceptions.Name = "btnExceptions";
            btnExceptions.Size = new System.Drawing.Size(84, 57);
            btnExceptions.Text = "Exceptions";
            btnExceptions.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            btnExceptions.Click += buttonExceptions_Click;
            // 
            // btnRegister
            // 
            btnRegister.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            btnRegister.ForeColor = System.Drawing.Color.White;
            btnRegister.Image = Properties.Resources.license_25;
            btnRegister.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnRegister.Name = "btnRegister";
            btnRegister.Size = new System.Drawing.Size(93, 57);
            btnRegister.Text = "Registration";
            btnRegister.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            btnRegister.Click += btnRegister_Click;
            // 
            // panelGrid
            // 
            panelGrid.Controls.Add(videoList);
            panelGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            panelGrid.Location = new System.Drawing.Point(4, 64);
            panelGrid.Margin = new System.Windows.Forms.Padding(4);
            panelGrid.Name = "panelGrid";
            panelGrid.Size = new System.Drawing.Size(1472, 741);
            panelGrid.TabIndex = 0;
            // 
            // tblSteps
            // 
            tblSteps.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            tblSteps.ColumnCount = 3;
            tblSteps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            tblSteps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.333336F));
            tblSteps.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.333336F));
            tblSteps.Controls.Add(tblButtons2, 1, 0);
            tblSteps.Controls.Add(tblButtons1, 0, 0);
            tblSteps.Controls.Add(tblButtons3, 2, 0);
            tblSteps.Dock = System.Windows.Forms.DockStyle.Fill;
            tblSteps.Location = new System.Drawing.Point(12, 817);
            tblSteps.Margin = new System.Windows.Forms.Padding(12, 8, 12, 8);
            tblSteps.Name = "tblSteps";
            tblSteps.RowCount = 1;
            tblSteps.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblSteps.Size = new System.Drawing.Size(1456, 124);
            tblSteps.TabIndex = 1;
            // 
            // tblButtons2
            // 
            tblButtons2.ColumnCount = 5;
            tblButtons2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tblButtons2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblButtons2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblButtons2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblButtons2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tblButtons2.Controls.Add(captionBack, 1, 2);
            tblButtons2.Controls.Add(cbCopyMode, 2, 1);
            tblButtons2.Controls.Add(buttonBack, 1, 1);
            tblButtons2.Controls.Add(buttonCopy, 3, 1);
            tblButtons2.Controls.Add(lblStep2, 0, 0);
            tblButtons2.Controls.Add(label1, 2, 2);
            tblButtons2.Controls.Add(captionForward, 3, 2);
            tblButtons2.Dock = System.Windows.Forms.DockStyle.Top;
            tblButtons2.Location = new System.Drawing.Point(485, 0);
            tblButtons2.Margin = new System.Windows.Forms.Padding(0);
            tblButtons2.Name = "tblButtons2";
            tblButtons2.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
            tblButtons2.RowCount = 3;
            tblButtons2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tblButtons2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tblButtons2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            tblButtons2.Size = new System.Drawing.Size(485, 90);
            tblButtons2.TabIndex = 37;
            // 
            // captionBack
            // 
            captionBack.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            captionBack.AutoSize = true;
            captionBack.BackColor = System.Drawing.Color.Transparent;
            captionBack.ForeColor = System.Drawing.Color.White;
            captionBack.Location = new System.Drawing.Point(106, 72);
            captionBack.Name = "captionBack";
            captionBack.Size = new System.Drawing.Size(87, 18);
            captionBack.TabIndex = 31;
            captionBack.Text = "Step 1";
            captionBack.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbCopyMode
            // 
            cbCopyMode.Anchor = System.Windows.Forms.AnchorStyles.None;
            cbCopyMode.AutoSize = true;
            cbCopyMode.ForeColor = System.Drawing.Color.White;
            cbCopyMode.Location = new System.Drawing.Point(245, 45);
            cbCopyMode.Margin = new System.Windows.Forms.Padding(12, 0, 0, 0);
            cbCopyMode.Name = "cbCopyMode";
            cbCopyMode.Size = new System.Drawing.Size(15, 14);
            cbCopyMode.TabIndex = 59;
            cbCopyMode.UseVisualStyleBackColor = true;
            cbCopyMode.CheckedChanged += cbCopyMode_CheckedChanged;
            // 
            // lblStep2
            // 
            lblStep2.AutoSize = true;
            tblButtons2.SetColumnSpan(lblStep2, 5);
            lblStep2.Dock = System.Windows.Forms.DockStyle.Top;
            lblStep2.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblStep2.ForeColor = System.Drawing.Color.White;
            lblStep2.Location = new System.Drawing.Point(3, 8);
            lblStep2.Name = "lblStep2";
            lblStep2.Size = new System.Drawing.Size(479, 20);
            lblStep2.TabIndex = 60;
            lblStep2.Text = "Step 2 - Prepare to Scale Videos";
            lblStep2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.BackColor = System.Drawing.Color.Transparent;
            label1.ForeColor = System.Drawing.Color.White;
            label1.Location = new System.Drawing.Point(199, 72);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(95, 18);
            label1.TabIndex = 62;
            label1.Text = "Copy Instead";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // captionForward
            // 
            captionForward.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            captionForward.AutoSize = true;
            captionForward.BackColor = System.Drawing.Color.Transparent;
            captionForward.ForeColor = System.Drawing.Color.White;
            captionForward.Location = new System.Drawing.Point(300, 72);
            captionForward.Name = "captionForward";
            captionForward.Size = new System.Drawing.Size(79, 18);
            captionForward.TabIndex = 61;
            captionForward.Text = "Move";
            captionForward.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tblButtons1
            // 
            tblButtons1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            tblButtons1.ColumnCount = 4;
            tblButtons1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tblButtons1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblButtons1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblButtons1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tblButtons1.Controls.Add(lblStep1, 0, 0);
            tblButtons1.Controls.Add(buttonFindCancel, 1, 1);
            tblButtons1.Controls.Add(buttonFind, 2, 1);
            tblButtons1.Controls.Add(captionFindCancel, 1, 2);
            tblButtons1.Controls.Add(captionFind, 2, 2);
            tblButtons1.Dock = System.Windows.Forms.DockStyle.Top;
            tblButtons1.Location = new System.Drawing.Point(0, 0);
            tblButtons1.Margin = new System.Windows.Forms.Padding(0);
            tblButtons1.Name = "tblButtons1";
            tblButtons1.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
            tblButtons1.RowCount = 3;
            tblButtons1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tblButtons1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tblButtons1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            tblButtons1.Size = new System.Drawing.Size(485, 90);
            tblButtons1.TabIndex = 49;
            // 
            // lblStep1
            // 
            lblStep1.AutoSize = true;
            lblStep1.BackColor = System.Drawing.Color.Transparent;
            tblButtons1.SetColumnSpan(lblStep1, 4);
            lblStep1.Dock = System.Windows.Forms.DockStyle.Top;
            lblStep1.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblStep1.ForeColor = System.Drawing.Color.White;
            lblStep1.Location = new System.Drawing.Point(3, 8);
            lblStep1.Name = "lblStep1";
            lblStep1.Size = new System.Drawing.Size(479, 20);
            lblStep1.TabIndex = 28;
            lblStep1.Text = "Step 1 - Find Large Videos";
            lblStep1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // captionFindCancel
            // 
            captionFindCancel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            captionFindCancel.AutoSize = true;
            captionFindCancel.BackColor = System.Drawing.Color.Transparent;
            captionFindCancel.ForeColor = System.Drawing.Color.White;
            captionFindCancel.Location = new System.Drawing.Point(162, 72);
            captionFindCancel.Name = "captionFindCancel";
            captionFindCancel.Size = new System.Drawing.Size(91, 18);
            captionFindCancel.TabIndex = 29;
            captionFindCancel.Text = "Cancel";
            captionFindCancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // captionFind
            // 
            captionFind.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            captionFind.AutoSize = true;
            captionFind.BackColor = System.Drawing.Color.Transparent;
            captionFind.ForeColor = System.Drawing.Color.White;
            captionFind.Location = new System.Drawing.Point(259, 72);
            captionFind.Name = "captionFind";
            captionFind.Size = new System.Drawing.Size(64, 18);
            captionFind.TabIndex = 30;
            captionFind.Text = "Find";
            captionFind.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tblButtons3
            // 
            tblButtons3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            tblButtons3.ColumnCount = 6;
            tblButtons3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tblButtons3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblButtons3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblButtons3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblButtons3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tblButtons3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tblButtons3.Controls.Add(captionBack2, 1, 2);
            tblButtons3.Controls.Add(buttonResize, 3, 1);
            tblButtons3.Controls.Add(buttonBack2, 1, 1);
            tblButtons3.Controls.Add(buttonResizeCancel, 2, 1);
            tblButtons3.Controls.Add(buttonReplace, 4, 1);
            tblButtons3.Controls.Add(lblStep3, 0, 0);
            tblButtons3.Controls.Add(captionResizeCancel, 2, 2);
            tblButtons3.Controls.Add(captionResize, 3, 2);
            tblButtons3.Controls.Add(captionReplace, 4, 2);
            tblButtons3.Dock = System.Windows.Forms.DockStyle.Top;
            tblButtons3.Location = new System.Drawing.Point(973, 3);
            tblButtons3.Name = "tblButtons3";
            tblButtons3.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
            tblButtons3.RowCount = 3;
            tblButtons3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tblButtons3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tblButtons3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            tblButtons3.Size = new System.Drawing.Size(480, 90);
            tblButtons3.TabIndex = 37;
            // 
            // captionBack2
            // 
            captionBack2.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            captionBack2.AutoSize = true;
            captionBack2.BackColor = System.Drawing.Color.Transparent;
            captionBack2.ForeColor = System.Drawing.Color.White;
            captionBack2.Location = new System.Drawing.Point(105, 72);
            captionBack2.Name = "captionBack2";
            captionBack2.Size = new System.Drawing.Size(63, 18);
            captionBack2.TabIndex = 62;
            captionBack2.Text = "Step 2";
            captionBack2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonResizeCancel
            // 
            buttonResizeCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            buttonResizeCancel.BackColor = System.Drawing.Color.Transparent;
            buttonResizeCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            buttonResizeCancel.Image = Properties.Resources.cancel25;
            buttonResizeCancel.Location = new System.Drawing.Point(171, 34);
            buttonResizeCancel.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            buttonResizeCancel.Name = "buttonResizeCancel";
            buttonResizeCancel.Size = new System.Drawing.Size(69, 38);
            buttonResizeCancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            buttonResizeCancel.TabIndex = 32;
            buttonResizeCancel.TabStop = false;
            buttonResizeCancel.Click += ButtonResizeCancel_Click;
            buttonResizeCancel.MouseLeave += button_MouseLeave;
            buttonResizeCancel.MouseHover += button_MouseHover;
            // 
            // lblStep3
            // 
            lblStep3.AutoSize = true;
            lblStep3.BackColor = System.Drawing.Color.Transparent;
            tblButtons3.SetColumnSpan(lblStep3, 6);
            lblStep3.Dock = System.Windows.Forms.DockStyle.Top;
            lblStep3.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblStep3.ForeColor = System.Drawing.Color.White;
            lblStep3.Location = new System.Drawing.Point(3, 8);
            lblStep3.Margin = new System.Windows.Forms.Padding(3, 0, 3, 4);
            lblStep3.Name = "lblStep3";
            lblStep3.Size = new System.Drawing.Size(474, 20);
            lblStep3.TabIndex = 56;
            lblStep3.Text = "Step 3 - Scale Videos";
            lblStep3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // captionResizeCancel
            // 
            captionResizeCancel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            captionResizeCancel.AutoSize = true;
            captionResizeCancel.BackColor = System.Drawing.Color.Transparent;
            captionResizeCancel.ForeColor = System.Drawing.Color.White;
            captionResizeCancel.Location = new System.Drawing.Point(174, 72);
            captionResizeCancel.Name = "captionResizeCancel";
            captionResizeCancel.Size = new System.Drawing.Size(63, 18);
            captionResizeCancel.TabIndex = 63;
            captionResizeCancel.Text = "Cancel";
            captionResizeCancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // captionResize
            // 
            captionResize.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            captionResize.AutoSize = true;
            captionResize.BackColor = System.Drawing.Color.Transparent;
            captionResize.ForeColor = System.Drawing.Color.White;
            captionResize.Location = new System.Drawing.Point(243, 72);
            captionResize.Name = "captionResize";
            captionResize.Size = new System.Drawing.Size(63, 18);
            captionResize.TabIndex = 64;
            captionResize.Text = "Scale";
            captionResize.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // captionReplace
            // 
            captionReplace.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            captionReplace.AutoSize = true;
            captionReplace.BackColor = System.Drawing.Color.Transparent;
            captionReplace.ForeColor = System.Drawing.Color.White;
            captionReplace.Location = new System.Drawing.Point(312, 72);
            captionReplace.Name = "captionReplace";
            captionReplace.Size = new System.Drawing.Size(63, 18);
            captionReplace.TabIndex = 65;
            captionReplace.Text = "Replace";
            captionReplace.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ResizerForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            BackColor = System.Drawing.Color.SlateGray;
            ClientSize = new System.Drawing.Size(1480, 971);
            Controls.Add(tblMain);
            DoubleBuffered = true;
            Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Margin = new System.Windows.Forms.Padding(5);
            Name = "ResizerForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "VideoScaler";
            FormClosing += Form1_Closing;
            Load += Form1_Load;
            VisibleChanged += Main_VisibleChanged;
            Resize += Form1_Resize;
            ((System.ComponentModel.ISupportInitialize)videoList).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonCopy).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonBack).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonFindCancel).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonFind).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonReplace).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonBack2).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonResize).EndInit();
            tblMain.ResumeLayout(false);
            tblMain.PerformLayout();
            statusBar.ResumeLayout(false);
            statusBar.PerformLayout();
            tsToolBar.ResumeLayout(false);
            tsToolBar.PerformLayout();
            panelGrid.ResumeLayout(false);
            tblSteps.ResumeLayout(false);
            tblButtons2.ResumeLayout(false);
            tblButtons2.PerformLayout();
            tblButtons1.ResumeLayout(false);
            tblButtons1.PerformLayout();
            tblButtons3.ResumeLayout(false);
            tblButtons3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)buttonResizeCancel).EndInit();
            ResumeLayout(false);
        }

        #endregion

        public System.Windows.Forms.DataGridView videoList;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ToolTip toolTip1;
        public System.Windows.Forms.OpenFileDialog selectApp;
        private System.Windows.Forms.TableLayoutPanel tblMain;
        private System.Windows.Forms.Panel panelGrid;
        private System.Windows.Forms.TableLayoutPanel tblSteps;
        public System.Windows.Forms.PictureBox buttonCopy;
        public System.Windows.Forms.PictureBox buttonBack;
        public System.Windows.Forms.ToolStrip tsToolBar;
        public System.Windows.Forms.ToolStripButton btnExceptions;
        public System.Windows.Forms.ToolStripButton btnSettings;
        public System.Windows.Forms.ToolStripButton btnRenamer;
        public System.Windows.Forms.ToolStripButton btnAbout;
        public System.Windows.Forms.PictureBox buttonFind;
        public System.Windows.Forms.PictureBox buttonFindCancel;
        public System.Windows.Forms.TableLayoutPanel tblButtons1;
        public System.Windows.Forms.TableLayoutPanel tblButtons2;
        public System.Windows.Forms.PictureBox buttonBack2;
        public System.Windows.Forms.PictureBox buttonResizeCancel;
        public System.Windows.Forms.PictureBox buttonReplace;
        public System.Windows.Forms.PictureBox buttonResize;
        public System.Windows.Forms.TableLayoutPanel tblButtons3;
        public System.Windows.Forms.CheckBox cbCopyMode;
        private System.Windows.Forms.ToolStripButton buttonViewHistory;
        private System.Windows.Forms.ToolStripButton buttonSound;
        private System.Windows.Forms.StatusStrip statusBar;
        public System.Windows.Forms.ToolStripStatusLabel lblStatus;
        public System.Windows.Forms.Label lblStep2;
        public System.Windows.Forms.Label lblStep1;
        public System.Windows.Forms.Label lblStep3;
        private System.Windows.Forms.Label captionFindCancel;
        private System.Windows.Forms.Label captionFind;
        private System.Windows.Forms.Label captionBack;
        private System.Windows.Forms.Label captionForward;
        private System.Windows.Forms.Label captionBack2;
        private System.Windows.Forms.Label captionResizeCancel;
        private System.Windows.Forms.Label captionResize;
        private System.Windows.Forms.Label captionReplace;
        public System.Windows.Forms.ToolStripProgressBar cpuProgressBar;
        public System.Windows.Forms.ToolStripLabel tbCPU;
        public System.Windows.Forms.ToolStripProgressBar memProgressBar;
        public System.Windows.Forms.ToolStripLabel tbMemory;
        private System.Windows.Forms.ToolStripDropDownButton tsOpenFolder;
        private System.Windows.Forms.ToolStripMenuItem tsOpenSourceFolder;
        private System.Windows.Forms.ToolStripMenuItem tsOpenToConvert;
        private System.Windows.Forms.ToolStripMenuItem tsConverted;
        private System.Windows.Forms.ToolStripButton btnReleaseNotes;
        private System.Windows.Forms.ToolStripButton btnProblems;
        private System.Windows.Forms.ToolStripButton btnRegister;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Checked;
        private System.Windows.Forms.DataGridViewTextBoxColumn Filename;
        private System.Windows.Forms.DataGridViewTextBoxColumn OriginalSize;
        private System.Windows.Forms.DataGridViewTextBoxColumn CurrentSize;
        private System.Windows.Forms.DataGridViewTextBoxColumn FinalSize;
        private System.Windows.Forms.DataGridViewTextBoxColumn VideoLength;
        private System.Windows.Forms.DataGridViewTextBoxColumn Status;
        private System.Windows.Forms.ToolStripDropDownButton tsbNORROVOProducts;
    }
}
