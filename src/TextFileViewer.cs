using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using log4net;

namespace VideoScaler
{
    /// <summary>
    /// The TextFileViewer class is a Windows Form that displays the contents of a text file
    /// (or a rich text string) in a rich text box control.
    /// </summary>
    public class TextFileViewer : Form
    {
        /// <summary>
        /// The log4net logger.
        /// </summary>
        private static readonly ILog LogThis = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The path to the text file to be viewed.
        /// </summary>
        public string filePath;

        /// <summary>
        /// The title to be displayed in the form's title bar.
        /// </summary>
        public string formTitle;

        /// <summary>
        /// The rich text box showing the contents.
        /// </summary>
        public RichTextBox rtbFile;

        /// <summary>
        /// Layout panel holding the hint label and the rich text box.
        /// </summary>
        private TableLayoutPanel tblMain;

        /// <summary>
        /// Label with the closing hint.
        /// </summary>
        private Label label1;

        /// <summary>
        /// The rich text string to be displayed.
        /// </summary>
        public string rtfString = "";

        /// <summary>
        /// Flag to indicate if the content is rich text or a regular text file.
        /// </summary>
        public bool isRTF = false;
        
        /// <summary>
        /// Function to set the background title bar colour (so it matches the application style).
        /// </summary>
        /// <param name="hwnd">The handle of the window.</param>
        /// <param name="attr">The attribute of the window to be changed.</param>
        /// <param name="attrValue">The value to set the attribute to.</param>
        /// <param name="attrSize">The size of the attribute value.</param>
        /// <returns>The result of the method.</returns>
        [DllImport("dwmapi.dll")]
        public static extern int DwmSetWindowAttribute(
            IntPtr hwnd, int attr, ref int attrValue, int attrSize);

        /// <summary>
        /// Component handling the contents of the form.
        /// </summary>
        private IContainer components = null;
        
        /// <summary>
        /// Constructs a new TextFileViewer form.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="title"></param>
        /// <param name="contentType"></param>
        public TextFileViewer(string fileName, string title, string contentType)
        {
            // The constructor only stores its inputs; the content is loaded in the Load event, so
            // these fields can still be changed before the form is shown.
            InitializeComponent();
            formTitle = title;
            
            // The comparison is exact and case-sensitive. Only "rtf" treats the first argument as
            // RTF markup; any other contentType, including null, treats it as a file path.
            if (contentType == "rtf")
            {
                isRTF = true;
                rtfString = fileName;
            }
            else
            {
                isRTF = false;
                filePath = fileName;
            }
        }

        // Applies the child form sizing once the form is shown.
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Resizes after the form is visible. The ClientSize logged below reflects this sizing,
            // not the designer's 800x450.
            ChildFormSizing.SizeChildForm(this, ChildFormSizing.ChildFormType.TextFileViewer);

            // Debug what's happening after sizing
            LogThis.Debug($"FORM AFTER SIZING: {GetType().Name}, " +
                          $"ClientSize={ClientSize.Width}x{ClientSize.Height}, " +
                          $"DPI={DeviceDpi}, Scale={DeviceDpi / 96.0:F2}");
        }

        /// <summary>
        /// Handles the Load event of the TextFileViewer control.
        /// Loads the specified file into the TextFileViewer control and sets the title.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event arguments.</param>
        private void tfv_Load(object sender, EventArgs e)
        {
            // On Windows 11, set the title bar colour.
            if (Utilities.win11 == true)
            {
                int titleColorRef = 0x00B48246; // 0x00BBGGRR, SteelBlue
                // Applied only when Utilities.win11 is set; the return value is ignored.
                DwmSetWindowAttribute(this.Handle, 35, ref titleColorRef, Marshal.SizeOf(titleColorRef));
            }
            
            // Load the file or rich text contents into the rich text box.
            if (isRTF == true)
            {
                // Rtf must hold valid RTF markup; RichTextBox throws ArgumentException otherwise.
                rtbFile.Rtf = rtfString;
                rtbFile.WordWrap = true;
            } 
            else
            {
                rtbFile.WordWrap = false;
                // An empty path leaves the box blank. PlainText loading shows any markup in the
                // file literally.
                if (filePath != "") rtbFile.LoadFile(filePath, RichTextBoxStreamType.PlainText);
            }

            // The title is set here rather than in the constructor, so a change to formTitle
            // before Load still applies.
            this.Text = formTitle;

            // Recolours all text white so that colours carried by loaded RTF do not override the
            // dark style.
            rtbFile.SelectAll();
            rtbFile.SelectionColor = System.Drawing.Color.White;
            rtbFile.DeselectAll();
            // Puts the caret at the start so the text opens at its beginning.
            rtbFile.SelectionStart = 0;
            
            LogThis.Debug($"FORM: {GetType().Name}, " +
                          $"ClientSize={ClientSize.Width}x{ClientSize.Height}, " +
                          $"DPI={DeviceDpi}, Scale={DeviceDpi / 96.0:F2}");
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
        /// Creates and lays out the form's controls.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TextFileViewer));
            this.rtbFile = new RichTextBox();
            this.tblMain = new TableLayoutPanel();
            this.label1 = new Label();
            this.tblMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // rtbFile
            // 
            this.rtbFile.BackColor = Color.SlateGray;
            this.rtbFile.Dock = DockStyle.Fill;
            this.rtbFile.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.rtbFile.ForeColor = Color.White;
            this.rtbFile.Location = new Point(0, 20);
            this.rtbFile.Margin = new Padding(0);
            this.rtbFile.Name = "rtbFile";
            this.rtbFile.ReadOnly = true;
            this.rtbFile.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.rtbFile.Size = new Size(800, 430);
            this.rtbFile.TabIndex = 0;
            this.rtbFile.Text = "";
            this.rtbFile.WordWrap = false;
            // 
            // tblMain
            // 
            this.tblMain.ColumnCount = 1;
            this.tblMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tblMain.Controls.Add(this.rtbFile, 0, 1);
            this.tblMain.Controls.Add(this.label1, 0, 0);
            this.tblMain.Dock = DockStyle.Fill;
            this.tblMain.Location = new Point(0, 0);
            this.tblMain.Name = "tblMain";
            this.tblMain.RowCount = 2;
            this.tblMain.RowStyles.Add(new RowStyle());
            this.tblMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tblMain.Size = new Size(800, 450);
            this.tblMain.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(614, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(183, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "Use X or <ALT>F4 to close";
            // 
            // TextFileViewer
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.BackColor = Color.SlateGray;
            this.ClientSize = new Size(800, 450);
            this.Controls.Add(this.tblMain);
            this.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.ForeColor = Color.White;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TextFileViewer";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Text File Viewer";
            this.Load += new EventHandler(this.tfv_Load);
            this.tblMain.ResumeLayout(false);
            this.tblMain.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
