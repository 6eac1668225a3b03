using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using log4net;

namespace VideoScaler
{
    /// <summary>
    /// Lets the user describe a problem and mail it to support with the newest log attached. The
    /// status line shows what Utilities.Send_Mail answered: sent, queued for later, or its error.
    /// </summary>
    public class ReportIssueForm : Form
    {
        private static readonly ILog LogThis = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private TableLayoutPanel tblMain;
        private Label lblDescription;
        private TextBox tbDescription;
        private PictureBox btnSend;
        private Label lblSend;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel lblStatus;

        public ReportIssueForm()
        {
            InitializeComponent();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ChildFormSizing.SizeChildForm(this, ChildFormSizing.ChildFormType.About);
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            string description = tbDescription.Text.Trim();
            if (description.Length == 0)
            {
                Display_Msg("Please describe the problem before sending.", "Red");
                return;
            }

            // The daily logs are named yyyy-MM-dd.log, so the newest sorts last.
            string? newestLog = Directory.GetFiles(Utilities.logFolder, "*.log").OrderBy(f => f).LastOrDefault();
            string subject = $"VideoScaler V{Utilities.appVersion} problem report from {Utilities.UserName}";
            string body = description + Environment.NewLine + Environment.NewLine +
                          $"Licence: {Utilities.licenseType} ({Utilities.licenseStatus})";

            Display_Msg("Sending...");
            string result = Utilities.Send_Mail(subject, false, body, newestLog);
            LogThis.Info("Problem report: " + result);

            switch (result)
            {
                case "Success":
                    Display_Msg("Your report was sent. Thank you.");
                    tbDescription.Clear();
                    break;
                case "Queued":
                    Display_Msg("No internet connection: your report will be sent when VideoScaler next starts.");
                    tbDescription.Clear();
                    break;
                default:
                    Display_Msg("Unable to send your report: " + result, "Red");
                    break;
            }
        }

        private void button_MouseHover(object sender, EventArgs e)
        {
            ((PictureBox)sender).BorderStyle = BorderStyle.Fixed3D;
        }

        private void button_MouseLeave(object sender, EventArgs e)
        {
            ((PictureBox)sender).BorderStyle = BorderStyle.None;
        }

        private void Display_Msg(string msg, string? colour = null)
        {
            lblStatus.BackColor = colour == "Red" ? Color.Red : Color.Transparent;
            lblStatus.ForeColor = Color.White;
            lblStatus.Text = msg;
        }

        private void InitializeComponent()
        {
            tblMain = new TableLayoutPanel();
            lblDescription = new Label();
            tbDescription = new TextBox();
            btnSend = new PictureBox();
            lblSend = new Label();
            statusStrip1 = new StatusStrip();
            lblStatus = new ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)btnSend).BeginInit();
            tblMain.SuspendLayout();
            statusStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // lblDescription
            // 
            lblDescription.AutoSize = true;
            lblDescription.Dock = DockStyle.Fill;
            lblDescription.Name = "lblDescription";
            lblDescription.Text = "Describe the problem. The newest log file is attached to your report.";
            // 
            // tbDescription
            // 
            tbDescription.BackColor = Color.FromArgb(85, 90, 95);
            tbDescription.ForeColor = Color.White;
            tbDescription.Dock = DockStyle.Fill;
            tbDescription.Multiline = true;
            tbDescription.Name = "tbDescription";
            tbDescription.ScrollBars = ScrollBars.Vertical;
            tbDescription.Size = new Size(520, 220);
            tbDescription.TabIndex = 0;
            // 
            // btnSend
            // 
            btnSend.Anchor = AnchorStyles.Top;
            btnSend.Image = Properties.Resources.mail_40;
            btnSend.Name = "btnSend";
            btnSend.Size = new Size(40, 40);
            btnSend.SizeMode = PictureBoxSizeMode.Zoom;
            btnSend.TabStop = false;
            btnSend.Click += btnSend_Click;
            btnSend.MouseLeave += button_MouseLeave;
            btnSend.MouseHover += button_MouseHover;
            // 
            // lblSend
            // 
            lblSend.AutoSize = true;
            lblSend.Anchor = AnchorStyles.Top;
            lblSend.Name = "lblSend";
            lblSend.Text = "Send";
            // 
            // lblStatus
            // 
            lblStatus.Name = "lblStatus";
            lblStatus.Spring = true;
            lblStatus.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // statusStrip1
            // 
            statusStrip1.BackColor = Color.SlateGray;
            statusStrip1.Items.AddRange(new ToolStripItem[] { lblStatus });
            statusStrip1.Name = "statusStrip1";
            statusStrip1.SizingGrip = false;
            // 
            // tblMain
            // 
            tblMain.ColumnCount = 1;
            tblMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tblMain.Controls.Add(lblDescription, 0, 0);
            tblMain.Controls.Add(tbDescription, 0, 1);
            tblMain.Controls.Add(btnSend, 0, 2);
            tblMain.Controls.Add(lblSend, 0, 3);
            tblMain.Controls.Add(statusStrip1, 0, 4);
            tblMain.Dock = DockStyle.Fill;
            tblMain.Name = "tblMain";
            tblMain.Padding = new Padding(6);
            tblMain.RowCount = 5;
            tblMain.RowStyles.Add(new RowStyle());
            tblMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tblMain.RowStyles.Add(new RowStyle());
            tblMain.RowStyles.Add(new RowStyle());
            tblMain.RowStyles.Add(new RowStyle());
            // 
            // ReportIssueForm
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.SlateGray;
            ClientSize = new Size(560, 380);
            Controls.Add(tblMain);
            Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ForeColor = Color.White;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ReportIssueForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Report a Problem";
            ((System.ComponentModel.ISupportInitialize)btnSend).EndInit();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            tblMain.ResumeLayout(false);
            tblMain.PerformLayout();
            ResumeLayout(false);
        }
    }
}
