using System.Drawing;
using System.Windows.Forms;

namespace VideoScaler
{
    partial class PlayVideo
    {
        private System.ComponentModel.IContainer components = null;

        private LibVLCSharp.WinForms.VideoView videoViewer;
        private TableLayoutPanel tblMain;
        private Label label1;
        private NoFocusTrackBar trackVideo;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlayVideo));
            videoViewer = new LibVLCSharp.WinForms.VideoView();
            tblMain = new TableLayoutPanel();
            label1 = new Label();
            trackVideo = new NoFocusTrackBar();
            ((System.ComponentModel.ISupportInitialize)videoViewer).BeginInit();
            tblMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)trackVideo).BeginInit();
            SuspendLayout();
            // 
            // videoViewer
            // 
            videoViewer.BackColor = Color.Black;
            videoViewer.Dock = DockStyle.Fill;
            videoViewer.Location = new Point(0, 20);
            videoViewer.Margin = new Padding(0);
            videoViewer.MediaPlayer = null;
            videoViewer.Name = "videoViewer";
            videoViewer.Size = new Size(693, 315);
            videoViewer.TabIndex = 0;
            // 
            // tblMain
            // 
            tblMain.ColumnCount = 1;
            tblMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tblMain.Controls.Add(videoViewer, 0, 1);
            tblMain.Controls.Add(label1, 0, 0);
            tblMain.Controls.Add(trackVideo, 0, 2);
            tblMain.Dock = DockStyle.Fill;
            tblMain.Location = new Point(0, 0);
            tblMain.Name = "tblMain";
            tblMain.RowCount = 3;
            tblMain.RowStyles.Add(new RowStyle());
            tblMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tblMain.RowStyles.Add(new RowStyle());
            tblMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tblMain.Size = new Size(693, 361);
            tblMain.TabIndex = 1;
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label1.AutoSize = true;
            label1.BackColor = Color.Transparent;
            label1.ForeColor = Color.White;
            label1.Location = new Point(507, 0);
            label1.Name = "label1";
            label1.Size = new Size(183, 20);
            label1.TabIndex = 1;
            label1.Text = "Use X or <ALT>F4 to close";
            // 
            // trackVideo
            // 
            trackVideo.AutoSize = false;
            trackVideo.Dock = DockStyle.Fill;
            trackVideo.Location = new Point(3, 338);
            trackVideo.Maximum = 1000;
            trackVideo.Name = "trackVideo";
            trackVideo.Size = new Size(687, 20);
            trackVideo.TabIndex = 3;
            trackVideo.TickStyle = TickStyle.None;
            // 
            // PlayVideo
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoSize = true;
            BackColor = Color.Black;
            ClientSize = new Size(693, 361);
            Controls.Add(tblMain);
            Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PlayVideo";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Video Player";
            FormClosing += PlayVideo_FormClosing;
            Load += PlayVideo_Load;
            ((System.ComponentModel.ISupportInitialize)videoViewer).EndInit();
            tblMain.ResumeLayout(false);
            tblMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)trackVideo).EndInit();
            ResumeLayout(false);
        }
    }
}
