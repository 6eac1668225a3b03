/*
 * Shows the paths in the shared Utilities.exceptions list in a two-column grid of folder and
 * filename, and writes the grid back to that list and to the file at Utilities.exceptionPath. Load
 * fills the grid from the list and saves it straight back, so the list and file are rebuilt from
 * the grid's rows. Shown then restyles the grid, clears the default selection and sizes the form.
 * Removing selected rows saves the remaining rows again. Removing all rows empties the list and
 * deletes the file.
 */
using log4net;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.Devices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VideoScaler
{
    public class ExceptionsForm : Form
    {
        /// <summary>
        /// The logger is named after the declaring type, so log lines from this form carry its
        /// class name.
        /// </summary>
        private static readonly ILog LogThis = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The int value is passed by reference, so Windows receives a pointer to it, and attrSize
        /// gives its byte length.
        /// </summary>
        [DllImport("dwmapi.dll", EntryPoint = "DwmSetWindowAttribute")]
        public static extern int DwmSetWindowAttribute(nint hwnd, int attr, ref int attrValue, int attrSize);

        private System.ComponentModel.IContainer components = null;

        private readonly ResizerForm _form;

        public ExceptionsForm(ResizerForm form)
        {
            _form = form;
            InitializeComponent();
        }

        /// <summary>
        /// Shown runs after Load, so the grid is already filled when it is styled here and the
        /// colours set in InitializeComponent are overridden.
        /// </summary>
        private void ExceptionsForm_Shown(object sender, EventArgs e)
        {
            StyleGrid();
            dgvExceptions.ClearSelection();
            // Clearing the current cell as well as the selection stops the grid showing a first
            // row as selected, so the count reads 0 and the remove and deselect buttons start
            // disabled.
            dgvExceptions.CurrentCell = null;
            UpdateSelectedCount();

            // Auto-size and centre the form - do this LAST in Shown
            ChildFormSizing.SizeChildForm(this, ChildFormSizing.ChildFormType.About);

            // For example, DeviceDpi 144 logs Scale=1.50, and 96 logs 1.00.
            LogThis.Debug($"FORM AFTER SIZING: {GetType().Name}, " +
                         $"ClientSize={ClientSize.Width}x{ClientSize.Height}, " +
                         $"DPI={DeviceDpi}, " +
                         $"Scale={DeviceDpi / 96.0:F2}");
        }

        private void ExceptionsForm_Load(object sender, EventArgs e)
        {
            if (Utilities.win11)
            {
                // Win 11+ supports the DWMWA_CAPTION_COLOR attribute (COLORREF 0x00BBGGRR).
                // SteelBlue #4682B4 => 0x00B48246
                int titleColorRef = 0x00B48246;
                // Marshal.SizeOf of an int is 4, the byte size of a COLORREF. The return code is
                // not checked.
                DwmSetWindowAttribute(Handle, 35, ref titleColorRef, Marshal.SizeOf(titleColorRef));

            }

            // The order matters: Save_ExceptionList rebuilds the list from grid rows, so the grid
            // must be filled first or the list and file would be emptied.
            Load_ExceptionsGrid();
            Save_ExceptionList();
            lblRecordCount.Text = $"Exceptions count: {Utilities.exceptions.Count}";

            LogThis.Debug($"FORM: {GetType().Name}, " +
                         $"ClientSize={ClientSize.Width}x{ClientSize.Height}, " +
                         $"DPI={DeviceDpi}, " +
                         $"Scale={DeviceDpi / 96.0:F2}");
        }


        private void button_MouseHover(object sender, EventArgs e)
        {
            // The cast assumes the sender is a PictureBox; the handler is wired only to the three
            // PictureBox buttons.
            PictureBox activeButton = (PictureBox)sender;
            activeButton.BorderStyle = BorderStyle.Fixed3D;
        }

        private void Load_ExceptionsGrid()
        {
            // Clearing first stops a repeated call from adding duplicate rows.
            dgvExceptions.Rows.Clear();
            foreach (string path in Utilities.exceptions)
            {
                // A bare name such as "a.mp4" has an empty directory, so its folder cell is empty
                // and Save_ExceptionList drops it.
                var folder = Path.GetDirectoryName(path) ?? string.Empty;
                var filename = Path.GetFileName(path);
                dgvExceptions.Rows.Add(folder, filename);
            }
            UpdateSelectedCount();
        }

        private void Save_ExceptionList()
        {
            // The grid becomes the only source: any list entry without a grid row is lost.
            Utilities.exceptions.Clear();

            foreach (DataGridViewRow row in dgvExceptions.Rows)
            {
                // Ensure the row is not a new unsaved row
                if (row.IsNewRow) continue;

                string folder = row.Cells[0].Value?.ToString() ?? string.Empty;
                string filename = row.Cells[1].Value?.ToString() ?? string.Empty;

                if (!string.IsNullOrWhiteSpace(folder) && !string.IsNullOrWhiteSpace(filename))
                {
                    // For example, folder "C:\Videos" and filename "a.mp4" combine back to
                    // "C:\Videos\a.mp4".
                    string fullPath = Path.Combine(folder, filename);
                    Utilities.exceptions.Add(fullPath);
                }
            }

            // Update label after syncing exceptions list
            lblRecordCount.Text = $"Exceptions on file: {Utilities.exceptions.Count}";

            // WriteAllLines creates or overwrites the file with one path per line, so an empty
            // list leaves an empty file.
            File.WriteAllLines(Utilities.exceptionPath, Utilities.exceptions);
        }


        private void StyleGrid()
        {
            // Configure header appearance
            dgvExceptions.EnableHeadersVisualStyles = false;
            dgvExceptions.BackgroundColor = Color.FromArgb(80, 85, 90);  // Lighter SlateGray
            dgvExceptions.GridColor = Color.FromArgb(100, 105, 110);      // Visible grid lines
            dgvExceptions.BorderStyle = BorderStyle.None;

            dgvExceptions.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(60, 80, 100);
            dgvExceptions.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            dgvExceptions.ColumnHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(60, 80, 100);
            dgvExceptions.ColumnHeadersDefaultCellStyle.SelectionForeColor = Color.White;

            // Configure row appearance  
            dgvExceptions.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dgvExceptions.DefaultCellStyle.BackColor = Color.FromArgb(85, 90, 95);        // Lighter than background
            dgvExceptions.DefaultCellStyle.ForeColor = Color.White;
            dgvExceptions.DefaultCellStyle.SelectionBackColor = Color.SteelBlue;
            dgvExceptions.DefaultCellStyle.SelectionForeColor = Color.White;
            dgvExceptions.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(75, 80, 85);

            // Make row headers subtle
            dgvExceptions.RowHeadersDefaultCellStyle.BackColor = Color.SlateGray;
            dgvExceptions.RowHeadersDefaultCellStyle.ForeColor = Color.White;

            // Add padding and styling
            dgvExceptions.DefaultCellStyle.Padding = new Padding(2);
            dgvExceptions.RowTemplate.Height = 28;
            dgvExceptions.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            dgvExceptions.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
        }


        private void button_MouseLeave(object sender, EventArgs e)
        {
            PictureBox activeButton = (PictureBox)sender;
            activeButton.BorderStyle = BorderStyle.None;
        }

        private void btnRemoveSelected_Click(object sender, EventArgs e)
        {
            // With FullRowSelect, SelectedRows contains each row that has any cell selected.
            foreach (DataGridViewRow row in dgvExceptions.SelectedRows)
            {
                if (!row.IsNewRow)
                {
                    dgvExceptions.Rows.Remove(row);
                }
            }

            // The removal is persisted at once; there is no separate save step.
            Save_ExceptionList();
            UpdateSelectedCount();
        }

        private void btnClearSelection_Click(object sender, EventArgs e)
        {
            // Loop through all rows and deselect them
            foreach (DataGridViewRow row in dgvExceptions.Rows)
            {
                // Each deselected row raises SelectionChanged, so the labels and buttons refresh
                // as the loop runs.
                row.Selected = false;
            }
            UpdateSelectedCount();
        }

        private void dgvExceptions_SelectionChanged(object sender, EventArgs e)
        {
            lblSelectedCount.Text = $"Selected: {dgvExceptions.SelectedRows.Count}";
            UpdateSelectedCount();
        }

        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            dgvExceptions.Rows.Clear();
            // File.Delete raises no error when the file itself is absent.
            File.Delete(Utilities.exceptionPath);
            Utilities.exceptions.Clear();
            // The label shows only the number, which is 0 here.
            lblRecordCount.Text = dgvExceptions.Rows.Count.ToString();
            Display_Msg("All exceptions have been removed.");
        }

        /// <summary>
        /// Buttons that act on a selection are enabled only when at least one row is selected;
        /// Delete All stays enabled even with no rows.
        /// </summary>
        private void UpdateSelectedCount()
        {
            int selectedCount = dgvExceptions.SelectedRows.Count;
            lblSelectedCount.Text = $"Selected: {selectedCount}";
            lblRecordCount.Text = $"Exceptions count: {dgvExceptions.Rows.Count}";
            btnClearSelection.Enabled = selectedCount > 0;
            btnRemoveSelected.Enabled = selectedCount > 0;
            btnRemoveAll.Enabled = true;
        }

        // used to format the message displayed on the status bar at the bottom of the form
        private void Display_Msg(string msg, string colour = null)
        {
            // Only "Red" gives a coloured background; null or any other value gives Transparent.
            switch (colour)
            {
                case "Red":
                    lblStatus.BackColor = Color.Red;
                    break;

                default:
                    lblStatus.BackColor = Color.Transparent;
                    break;
            }

            lblStatus.ForeColor = Color.White;
            lblStatus.Text = msg;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.TableLayoutPanel tblMain;
        private StatusStrip messagePanel;
        private ToolStripStatusLabel lblStatus;
        private DataGridView dgvExceptions;
        private System.Windows.Forms.TableLayoutPanel tblButtons;
        private PictureBox btnRemoveSelected;
        private PictureBox btnRemoveAll;
        private System.Windows.Forms.Label lblRemoveSelected;
        private System.Windows.Forms.Label lblRemoveAll;
        private System.Windows.Forms.Label lblRecordCount;
        private System.Windows.Forms.Label lblSelectedCount;
        private DataGridViewTextBoxColumn Folder;
        private DataGridViewTextBoxColumn Filename;
        private PictureBox btnClearSelection;
        private System.Windows.Forms.Label lblClearSelection;
        #endregion
        /// <summary>
        /// Places the grid, the button table and the status strip in one column of tblMain. The
        /// grid is read-only, uses full-row selection and does not let users add or delete rows.
        /// PictureBoxes act as buttons with click and hover handlers. The Load and Shown events are
        /// wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionsForm));
            tblMain = new System.Windows.Forms.TableLayoutPanel();
            messagePanel = new System.Windows.Forms.StatusStrip();
            lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            dgvExceptions = new System.Windows.Forms.DataGridView();
            Folder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Filename = new System.Windows.Forms.DataGridViewTextBoxColumn();
            tblButtons = new System.Windows.Forms.TableLayoutPanel();
            lblRecordCount = new System.Windows.Forms.Label();
            btnRemoveSelected = new System.Windows.Forms.PictureBox();
            btnRemoveAll = new System.Windows.Forms.PictureBox();
            lblRemoveSelected = new System.Windows.Forms.Label();
            lblRemoveAll = new System.Windows.Forms.Label();
            lblSelectedCount = new System.Windows.Forms.Label();
            btnClearSelection = new System.Windows.Forms.PictureBox();
            lblClearSelection = new System.Windows.Forms.Label();
            tblMain.SuspendLayout();
            messagePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvExceptions).BeginInit();
            tblButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)btnRemoveSelected).BeginInit();
            ((System.ComponentModel.ISupportInitialize)btnRemoveAll).BeginInit();
            ((System.ComponentModel.ISupportInitialize)btnClearSelection).BeginInit();
            SuspendLayout();
            // 
            // tblMain
            // 
            tblMain.ColumnCount = 1;
            tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tblMain.Controls.Add(messagePanel, 0, 3);
            tblMain.Controls.Add(dgvExceptions, 0, 0);
            tblMain.Controls.Add(tblButtons, 0, 2);
            tblMain.Dock = System.Windows.Forms.DockStyle.Fill;
            tblMain.Location = new System.Drawing.Point(0, 0);
            tblMain.Name = "tblMain";
            tblMain.RowCount = 3;
            tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tblMain.Size = new System.Drawing.Size(584, 361);
            tblMain.TabIndex = 0;
            // 
            // messagePanel
            // 
            messagePanel.BackColor = System.Drawing.Color.SteelBlue;
            messagePanel.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            messagePanel.GripMargin = new System.Windows.Forms.Padding(0);
            messagePanel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { lblStatus });
            messagePanel.Location = new System.Drawing.Point(5, 339);
            messagePanel.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            messagePanel.Name = "messagePanel";
            messagePanel.Size = new System.Drawing.Size(579, 22);
            messagePanel.SizingGrip = false;
            messagePanel.Stretch = false;
            messagePanel.TabIndex = 1;
            messagePanel.Text = "statusStrip1";
            // 
            // lblStatus
            // 
            lblStatus.BackColor = System.Drawing.Color.Transparent;
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new System.Drawing.Size(564, 17);
            lblStatus.Spring = true;
            lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgvExceptions
            // 
            dgvExceptions.AllowUserToAddRows = false;
            dgvExceptions.AllowUserToDeleteRows = false;
            dgvExceptions.AllowUserToResizeColumns = false;
            dgvExceptions.AllowUserToResizeRows = false;
            dgvExceptions.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dgvExceptions.BackgroundColor = System.Drawing.SystemColors.Window;
            dgvExceptions.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.SteelBlue;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgvExceptions.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dgvExceptions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvExceptions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { Folder, Filename });
            dgvExceptions.Cursor = System.Windows.Forms.Cursors.Hand;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 9F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            dgvExceptions.DefaultCellStyle = dataGridViewCellStyle2;
            dgvExceptions.Dock = System.Windows.Forms.DockStyle.Fill;
            dgvExceptions.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnF2;
            dgvExceptions.Location = new System.Drawing.Point(0, 0);
            dgvExceptions.Margin = new System.Windows.Forms.Padding(0);
            dgvExceptions.Name = "dgvExceptions";
            dgvExceptions.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.SteelBlue;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Aquamarine;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.RosyBrown;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgvExceptions.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            dgvExceptions.RowHeadersVisible = false;
            dgvExceptions.RowHeadersWidth = 51;
            dgvExceptions.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            dgvExceptions.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            dgvExceptions.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dgvExceptions.Size = new System.Drawing.Size(584, 264);
            dgvExceptions.TabIndex = 0;
            dgvExceptions.SelectionChanged += dgvExceptions_SelectionChanged;
            // 
            // Folder
            // 
            Folder.HeaderText = "Folder";
            Folder.Name = "Folder";
            Folder.ReadOnly = true;
            // 
            // Filename
            // 
            Filename.HeaderText = "Filename";
            Filename.Name = "Filename";
            Filename.ReadOnly = true;
            // 
            // tblButtons
            // 
            tblButtons.AutoSize = true;
            tblButtons.ColumnCount = 4;
            tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            tblButtons.Controls.Add(lblRecordCount, 0, 0);
            tblButtons.Controls.Add(btnRemoveSelected, 2, 0);
            tblButtons.Controls.Add(btnRemoveAll, 3, 0);
            tblButtons.Controls.Add(lblRemoveSelected, 2, 1);
            tblButtons.Controls.Add(lblRemoveAll, 3, 1);
            tblButtons.Controls.Add(lblSelectedCount, 0, 1);
            tblButtons.Controls.Add(btnClearSelection, 1, 0);
            tblButtons.Controls.Add(lblClearSelection, 1, 1);
            tblButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            tblButtons.Location = new System.Drawing.Point(10, 269);
            tblButtons.Margin = new System.Windows.Forms.Padding(10, 5, 10, 10);
            tblButtons.Name = "tblButtons";
            tblButtons.RowCount = 2;
            tblButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            tblButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            tblButtons.Size = new System.Drawing.Size(564, 60);
            tblButtons.TabIndex = 1;
            // 
            // lblRecordCount
            // 
            lblRecordCount.AutoSize = true;
            lblRecordCount.Dock = System.Windows.Forms.DockStyle.Fill;
            lblRecordCount.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            lblRecordCount.Location = new System.Drawing.Point(0, 0);
            lblRecordCount.Margin = new System.Windows.Forms.Padding(0);
            lblRecordCount.Name = "lblRecordCount";
            lblRecordCount.Size = new System.Drawing.Size(324, 42);
            lblRecordCount.TabIndex = 6;
            lblRecordCount.Text = "Total Exceptions:";
            lblRecordCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnRemoveSelected
            // 
            btnRemoveSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            btnRemoveSelected.Image = Properties.Resources.Minus_25;
            btnRemoveSelected.Location = new System.Drawing.Point(407, 3);
            btnRemoveSelected.Name = "btnRemoveSelected";
            btnRemoveSelected.Size = new System.Drawing.Size(74, 36);
            btnRemoveSelected.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            btnRemoveSelected.TabIndex = 0;
            btnRemoveSelected.TabStop = false;
            btnRemoveSelected.Click += btnRemoveSelected_Click;
            btnRemoveSelected.MouseLeave += button_MouseLeave;
            btnRemoveSelected.MouseHover += button_MouseHover;
            // 
            // btnRemoveAll
            // 
            btnRemoveAll.Dock = System.Windows.Forms.DockStyle.Fill;
            btnRemoveAll.Image = Properties.Resources.cancel25;
            btnRemoveAll.Location = new System.Drawing.Point(487, 3);
            btnRemoveAll.Name = "btnRemoveAll";
            btnRemoveAll.Size = new System.Drawing.Size(74, 36);
            btnRemoveAll.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            btnRemoveAll.TabIndex = 1;
            btnRemoveAll.TabStop = false;
            btnRemoveAll.Click += btnRemoveAll_Click;
            btnRemoveAll.MouseLeave += button_MouseLeave;
            btnRemoveAll.MouseHover += button_MouseHover;
            // 
            // lblRemoveSelected
            // 
            lblRemoveSelected.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            lblRemoveSelected.AutoSize = true;
            lblRemoveSelected.Location = new System.Drawing.Point(411, 42);
            lblRemoveSelected.Name = "lblRemoveSelected";
            lblRemoveSelected.Size = new System.Drawing.Size(66, 18);
            lblRemoveSelected.TabIndex = 2;
            lblRemoveSelected.Text = "Delete Selected";
            lblRemoveSelected.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblRemoveAll
            // 
            lblRemoveAll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            lblRemoveAll.AutoSize = true;
            lblRemoveAll.Location = new System.Drawing.Point(497, 42);
            lblRemoveAll.Name = "lblRemoveAll";
            lblRemoveAll.Size = new System.Drawing.Size(53, 18);
            lblRemoveAll.TabIndex = 3;
            lblRemoveAll.Text = "Delete All";
            lblRemoveAll.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblSelectedCount
            // 
            lblSelectedCount.AutoSize = true;
            lblSelectedCount.Dock = System.Windows.Forms.DockStyle.Fill;
            lblSelectedCount.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            lblSelectedCount.Location = new System.Drawing.Point(0, 42);
            lblSelectedCount.Margin = new System.Windows.Forms.Padding(0);
            lblSelectedCount.Name = "lblSelectedCount";
            lblSelectedCount.Size = new System.Drawing.Size(324, 18);
            lblSelectedCount.TabIndex = 4;
            lblSelectedCount.Text = "Selected:";
            // 
            // btnClearSelection
            // 
            btnClearSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            btnClearSelection.Image = Properties.Resources.reset_40;
            btnClearSelection.Location = new System.Drawing.Point(327, 3);
            btnClearSelection.Name = "btnClearSelection";
            btnClearSelection.Size = new System.Drawing.Size(74, 36);
            btnClearSelection.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            btnClearSelection.TabIndex = 5;
            btnClearSelection.TabStop = false;
            btnClearSelection.Click += btnClearSelection_Click;
            btnClearSelection.MouseLeave += button_MouseLeave;
            btnClearSelection.MouseHover += button_MouseHover;
            // 
            // lblClearSelection
            // 
            lblClearSelection.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            lblClearSelection.AutoSize = true;
            lblClearSelection.Location = new System.Drawing.Point(331, 42);
            lblClearSelection.Name = "lblClearSelection";
            lblClearSelection.Size = new System.Drawing.Size(66, 18);
            lblClearSelection.TabIndex = 6;
            lblClearSelection.Text = "Deselect Rows";
            lblClearSelection.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ExceptionsForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            AutoSize = true;
            BackColor = System.Drawing.Color.SlateGray;
            ClientSize = new System.Drawing.Size(584, 361);
            Controls.Add(tblMain);
            Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            ForeColor = System.Drawing.Color.White;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ExceptionsForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Files Excluded from Search";
            Load += ExceptionsForm_Load;
            Shown += ExceptionsForm_Shown;
            tblMain.ResumeLayout(false);
            tblMain.PerformLayout();
            messagePanel.ResumeLayout(false);
            messagePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dgvExceptions).EndInit();
            tblButtons.ResumeLayout(false);
            tblButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)btnRemoveSelected).EndInit();
            ((System.ComponentModel.ISupportInitialize)btnRemoveAll).EndInit();
            ((System.ComponentModel.ISupportInitialize)btnClearSelection).EndInit();
            ResumeLayout(false);
        }
    }
}
