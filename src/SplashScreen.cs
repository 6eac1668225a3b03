using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using log4net;

namespace VideoScaler
{
    /// <summary>
    /// Displays the splash screen (beginning screen) when starting the application.
    /// </summary>
    public class SplashScreen : Form
    {       
        /// <summary>
        /// Label showing the application name and version.
        /// </summary>
        private Label label1;

        /// <summary>
        /// Picture box showing the application image.
        /// </summary>
        private PictureBox pictureBox1;

        /// <summary>
        /// Label showing the copyright information.
        /// </summary>
        private Label lblCopyright;

        /// <summary>
        /// Component handling the contents of the form.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the SplashScreen class.
        /// </summary>
        public SplashScreen()
        {
            // Builds the controls. The copyright label keeps its placeholder text until the Load
            // event replaces it.
            InitializeComponent();
        }
        
        /// <summary>
        /// Handles the Load event of the SplashScreen control.
        /// Sets the copyright label text with the application copyright information.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void SplashScreen_Load(object sender, EventArgs e)
        {
            // Instantiate the array ("Â©") to display the copyright character
            byte[] data = new byte[] { 0xC2, 0xA9 };
            
            // Convert the byte array to a string using UTF-8 encoding
            string copyright = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
            
            // Set the form's copyright label to the copyright sign plus the company information
            this.lblCopyright.Text = copyright + " Bluefield Studio Inc.  April 2021";
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null unless the designer added non-visual components. Child controls
            // are disposed by base.Dispose through the Controls collection.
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SplashScreen));
            this.label1 = new Label();
            this.pictureBox1 = new PictureBox();
            this.lblCopyright = new Label();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 21.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(4814, 1542);
            this.label1.Margin = new Padding(55, 0, 55, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(239, 33);
            this.label1.TabIndex = 0;
            this.label1.Text = "VideoScaler V2.2";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = VideoScaler.Properties.Resources.VideoScaler;
            this.pictureBox1.Location = new Point(3538, 1542);
            this.pictureBox1.Margin = new Padding(55, 19, 55, 19);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(32, 32);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // lblCopyright
            // 
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.ForeColor = Color.White;
            this.lblCopyright.Location = new Point(4910, 1933);
            this.lblCopyright.Margin = new Padding(55, 0, 55, 0);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new Size(38, 15);
            this.lblCopyright.TabIndex = 2;
            this.lblCopyright.Text = "label2";
            // 
            // SplashScreen
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.SlateGray;
            this.ClientSize = new Size(1924, 1061);
            this.ControlBox = false;
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.DoubleBuffered = true;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Margin = new Padding(55, 19, 55, 19);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashScreen";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Loading...";
            this.Load += new EventHandler(this.SplashScreen_Load);
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
