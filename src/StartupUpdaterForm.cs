using System;
using System.ComponentModel;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using log4net;

namespace VideoScaler
{
    /// <summary>
    /// StartupUpdaterForm shows the status of application updates at startup.
    /// </summary>
    public class StartupUpdaterForm : Form
    {
        /// <summary>
        /// Represents the application update information.
        /// </summary>
        public class AppUpdateInfo
        {
            /// <summary>
            /// Gets or sets the application version.
            /// </summary>
            public string Version { get; set; }

            /// <summary>
            /// Gets or sets the URL to download the application update MSI.
            /// </summary>
            public string Url { get; set; }

            /// <summary>
            /// Gets or sets the URL to download the updater EXE.
            /// </summary>
            public string UpdaterUrl { get; set; }
        }

        /// <summary>
        /// Label showing the current status.
        /// </summary>
        private Label labelStatus;

        /// <summary>
        /// Component handling the contents of the form.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Sets the status text on the form's label.
        /// </summary>
        /// <param name="text">The status text to display.</param>
        public void SetStatus(string text)
        {
            // Sets the label directly, so this must be called on the UI thread that created the
            // form.
            this.labelStatus.Text = text;
        }

        /// <summary>
        /// Initializes a new instance of the StartupUpdaterForm class.
        /// </summary>
        public StartupUpdaterForm()
        {
            // On failure the full exception is shown in a message box, so it is visible even when
            // no log is read.
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                MessageBox.Show("InitializeComponent crash:\n\n" + ex.ToString());
                // A plain throw keeps the original stack trace, and construction still fails, so
                // no half-built form is returned.
                throw;
            }
        }
        
        /// <summary>
        /// Event handler for when the StartupUpdaterForm is shown on the screen.
        /// Sets the title bar colour on supported Windows 11 systems.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void StartupUpdaterForm_Shown(object sender, EventArgs e)
        {
            // The returned HRESULT is ignored. Only Windows 11 has this attribute (and dwmapi is
            // not there under Mono); elsewhere the title bar keeps its default colour.
            if (Utilities.Check_Windows11())
            {
                int titleColorRef = 0x00B48246;
                // Marshal.SizeOf on an int passes 4 bytes, the size of the value being sent.
                DwmSetWindowAttribute(this.Handle, 35, ref titleColorRef, Marshal.SizeOf(titleColorRef));
            }
        }
        
        /// <summary>
        /// Sets a window attribute; used here to colour the title bar.  Only works on Windows 11 and newer.
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="attr"></param>
        /// <param name="attrValue"></param>
        /// <param name="attrSize"></param>
        /// <returns></returns>
        [DllImport("dwmapi.dll")]
        public static extern int DwmSetWindowAttribute(
            IntPtr hwnd, int attr, ref int attrValue, int attrSize);
        
        /// <summary>
        /// Event handler for the StartupUpdaterForm Load event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event arguments.</param>
        private void StartupUpdaterForm_Load(object sender, EventArgs e)
        {
            // no-op
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null unless non-visual components were added. Child controls are
            // disposed by base.Dispose.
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StartupUpdaterForm));
            this.labelStatus = new Label();
            this.SuspendLayout();
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new Point(30, 20);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(192, 15);
            this.labelStatus.TabIndex = 0;
            this.labelStatus.Text = "Downloading Installer...Please wait.";
            // 
            // StartupUpdaterForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(420, 59);
            this.Controls.Add(this.labelStatus);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.Name = "StartupUpdaterForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Updating VideoScaler...";
            this.Load += new EventHandler(this.StartupUpdaterForm_Load);
            this.Shown += new EventHandler(this.StartupUpdaterForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
