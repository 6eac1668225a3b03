/*
 * Plays the file at Utilities.videoPath through LibVLC in the form's video view, with a trackbar
 * that both follows and sets the position. A quarter-second timer copies the player's time onto
 * the slider unless a drag is under way. Releasing the mouse seeks to the slider's spot. Closing
 * stops the timer and releases the player and engine.
 */
using log4net;
using LibVLCSharp.Shared;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VideoScaler
{
    public partial class PlayVideo : Form
    {
        private static readonly ILog LogThis = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly LibVLC _libVLC;
        private readonly MediaPlayer _mediaPlayer;
        private readonly System.Windows.Forms.Timer _positionTimer = new System.Windows.Forms.Timer();
        public PlayVideo()
        {
            InitializeComponent();

            // Initialize LibVLC
            Core.Initialize();
            _libVLC = new LibVLC();
            _mediaPlayer = new MediaPlayer(_libVLC);

            // Attach player to viewer
            videoViewer.MediaPlayer = _mediaPlayer;

            // Slider updates (poll four times per second)
            _positionTimer.Interval = 250;
            _positionTimer.Tick += PositionTimer_Tick;
            _positionTimer.Start();

            // Hook slider events
            trackVideo.MouseDown += trackVideo_MouseDown;
            trackVideo.MouseUp += trackVideo_MouseUp;
        }

        /// <summary>
        /// True between MouseDown and MouseUp on the slider, so the timer leaves the thumb where
        /// the user is dragging it.
        /// </summary>
        private bool _userIsSeeking;

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Sizing runs once the form is visible, and its result is discarded. The log reports
            // scale as DPI over 96, so 144 gives 1.50.
            _ = ChildFormSizing.SizeChildForm(this, ChildFormSizing.ChildFormType.PlayVideo);
            LogThis.Debug($"FORM AFTER SIZING: {GetType().Name}, " +
                          $"ClientSize={ClientSize.Width}x{ClientSize.Height}, " +
                          $"DPI={DeviceDpi}, Scale={DeviceDpi / 96.0:F2}");
        }
        private void PlayVideo_FormClosing(Object sender, FormClosingEventArgs e)
        {
            try
            {
                // The timer stops first so no Tick reads a disposed player. The player is released
                // before the LibVLC instance it was created from. Exceptions are swallowed so
                // closing goes on.
                _positionTimer.Stop();
                _mediaPlayer?.Stop();
                _mediaPlayer?.Dispose();
                _libVLC?.Dispose();
            }
            catch
            {
            }
        }
        private void PlayVideo_Load(Object sender, EventArgs e)
        {
            if (Utilities.win11)
            {
                int DWMWA_CAPTION_COLOR = 35;
                int titleColorRef = 0x00B48246;
                // Only on Windows 11, asks DWM to colour the title bar. The result code is
                // ignored, so a failure leaves the default caption.
                _ = DwmSetWindowAttribute(Handle, DWMWA_CAPTION_COLOR, ref titleColorRef, Marshal.SizeOf(titleColorRef));
            }

            Text = Utilities.FileName_FromOldPath(Utilities.videoPath);
            using var media = new Media(_libVLC, Utilities.videoPath); // the player keeps its own reference
            _mediaPlayer.Play(media);
            _mediaPlayer.Mute = false;
        }

        private void PositionTimer_Tick(object sender, EventArgs e)
        {
            if (_userIsSeeking) { return; }

            // Length stays zero or negative until known, and returning here avoids dividing by
            // zero.
            if (_mediaPlayer.Length <= 0) { return; }

            // Maps milliseconds onto 0..Maximum with integer math: Time 30000 of Length 120000
            // with Maximum 1000 gives 250.
            int val = (int)(_mediaPlayer.Time * trackVideo.Maximum / _mediaPlayer.Length);
            val = Math.Clamp(val, trackVideo.Minimum, trackVideo.Maximum);
            trackVideo.Value = val;
        }

        private void trackVideo_MouseDown(object sender, MouseEventArgs e)
        {
            _userIsSeeking = true;
        }

        private void trackVideo_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (_mediaPlayer.Length <= 0) return;

                // Jump to approximately where the user released
                long seekTime = (_mediaPlayer.Length * trackVideo.Value) / trackVideo.Maximum;
                // Reverses the timer's mapping: Value 250 of 1000 on a 120000 ms video seeks to
                // 30000 ms.
                _mediaPlayer.Time = seekTime;
            }
            finally
            {
                // Cleared in finally so polling resumes even if Length is unknown or the seek
                // throws.
                _userIsSeeking = false;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        [DllImport("dwmapi.dll", EntryPoint = "DwmSetWindowAttribute")]
        public static extern int DwmSetWindowAttribute(nint hwnd, int attr, ref int attrValue, int attrSize);
    }
}
