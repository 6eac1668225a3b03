using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VideoScaler
{
    /// <summary>
    /// Custom ToolStrip control that contains a ComboBox and a Label,
    /// where the ComboBox's value sits above the caption text.
    /// </summary>
    public class ToolStripComboCaption : UserControl
    {
        /// <summary>
        /// Internal flag to track if the control is being initialized.
        /// </summary>
        private bool _initializing;

        /// <summary>
        /// ComboBox control to display the value.
        /// </summary>
        private ComboBox cmbValue;

        /// <summary>
        /// Label control to display the caption.
        /// </summary>
        private Label lblCaption;
        
        /// <summary>
        /// TableLayoutPanel to contain the ComboBox and Label controls.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tblMain;

        /// <summary>
        /// Gets or sets the caption text shown below the ComboBox.
        /// </summary>
        public string Caption
        {
            get => lblCaption.Text;
            set => lblCaption.Text = value;
        }
        
        /// <summary>
        /// Gets or sets the selected index of the ComboBox.
        /// </summary>
        public int SelectedIndex
        {
            get => cmbValue.SelectedIndex;
            // Setting this raises SelectedIndexChanged for subscribers. -1 clears the selection;
            // any other value outside the items throws ArgumentOutOfRangeException.
            set => cmbValue.SelectedIndex = value;
        }
        
        /// <summary>
        /// Gets the selected item in the ComboBox.
        /// </summary>
        public object SelectedItem => cmbValue.SelectedItem;
        
        /// <summary>
        /// Gets the collection of items in the ComboBox.
        /// </summary>
        public ComboBox.ObjectCollection Items => cmbValue.Items;

        /// <summary>
        /// Event that shortcuts the ComboBox SelectedIndexChanged event.
        /// </summary>
        private event EventHandler _selectedIndexChanged;
        
        /// <summary>
        /// Event that occurs when the selected index of the ComboBox changes.
        /// </summary>
        public event EventHandler SelectedIndexChanged
        {
            // Subscribers attach to this wrapper rather than to the ComboBox, so changes made in
            // SetItemsAndSelectedIndex can be kept from them.
            add => _selectedIndexChanged += value;
            remove => _selectedIndexChanged -= value;
        }
        
        /// <summary>
        /// Component handling the contents of the form.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ToolStripComboCaption()
        {
            // Colours set after InitializeComponent override the designer's transparent back
            // colour.
            InitializeComponent();

            // Optionally set colors, fonts, etc. to match a dark style if desired
            BackColor = Color.SlateGray;

            cmbValue.BackColor = Color.SlateGray;
            cmbValue.ForeColor = Color.White;
            cmbValue.FlatStyle = FlatStyle.Flat; // or Popup / Standard if you prefer

            // DropDownList stops the user from typing a value that is not in Items.
            cmbValue.DropDownStyle = ComboBoxStyle.DropDownList;

            lblCaption.BackColor = Color.SlateGray;
            lblCaption.ForeColor = Color.White;
            lblCaption.TextAlign = ContentAlignment.TopCenter;

            // Hooked up last, after all styling, so nothing above forwards an event.
            cmbValue.SelectedIndexChanged += cmbValue_SelectedIndexChanged;
        }

        /// <summary>
        /// Sets the items and selected index of the ComboBox.
        /// </summary>
        /// <param name="items"></param>
        /// <param name="selectedIndex"></param>
        public void SetItemsAndSelectedIndex(string[] items, int selectedIndex)
        {
            // Clear and AddRange can also change the selection. The flag covers those steps and
            // the final assignment, so reloading raises no event for subscribers.
            _initializing = true;
            cmbValue.Items.Clear();
            cmbValue.Items.AddRange(items);
            // selectedIndex must be -1 or less than items.Length.
            cmbValue.SelectedIndex = selectedIndex;
            _initializing = false;
        }

        /// <summary>
        /// Event handler for the ComboBox SelectedIndexChanged event.
        /// Invokes the custom _selectedIndexChanged event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbValue_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_initializing) return;   // skip events while we are still loading
            // The sender is this control, not the inner ComboBox, so handlers can cast it to
            // ToolStripComboCaption.
            _selectedIndexChanged?.Invoke(this, e);
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the control's children.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbValue = new ComboBox();
            this.lblCaption = new Label();
            this.tblMain = new System.Windows.Forms.TableLayoutPanel();
            this.tblMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbValue
            // 
            this.cmbValue.Dock = DockStyle.Fill;
            this.cmbValue.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbValue.FormattingEnabled = true;
            this.cmbValue.Location = new Point(0, 0);
            this.cmbValue.Margin = new Padding(0);
            this.cmbValue.Name = "cmbValue";
            this.cmbValue.Size = new Size(125, 23);
            this.cmbValue.TabIndex = 0;
            // 
            // lblCaption
            // 
            this.lblCaption.AutoSize = true;
            this.lblCaption.Dock = DockStyle.Fill;
            this.lblCaption.Location = new Point(0, 24);
            this.lblCaption.Margin = new Padding(0, 1, 0, 0);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new Size(125, 15);
            this.lblCaption.TabIndex = 1;
            // 
            // tblMain
            // 
            this.tblMain.AutoSize = true;
            this.tblMain.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tblMain.ColumnCount = 1;
            this.tblMain.ColumnStyles.Add(new ColumnStyle());
            this.tblMain.Controls.Add(this.lblCaption, 0, 1);
            this.tblMain.Controls.Add(this.cmbValue, 0, 0);
            this.tblMain.Dock = DockStyle.Fill;
            this.tblMain.Location = new Point(0, 0);
            this.tblMain.Name = "tblMain";
            this.tblMain.RowCount = 2;
            this.tblMain.RowStyles.Add(new RowStyle());
            this.tblMain.RowStyles.Add(new RowStyle());
            this.tblMain.Size = new Size(125, 39);
            this.tblMain.TabIndex = 2;
            // 
            // ToolStripComboCaption
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.tblMain);
            this.Margin = new Padding(10, 3, 3, 3);
            this.Name = "ToolStripComboCaption";
            this.Size = new Size(125, 39);
            this.tblMain.ResumeLayout(false);
            this.tblMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
