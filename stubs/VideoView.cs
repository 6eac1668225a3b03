// Stand-in: LibVLCSharp.WinForms.VideoView, which is not served. A control that hands its own X
// window to the MediaPlayer set on it, so that the real LibVLCSharp player (Debian's libvlc) draws
// the video inside the control.
using System.ComponentModel;
using LibVLCSharp.Shared;

namespace LibVLCSharp.WinForms
{
    public class VideoView : Control, ISupportInitialize
    {
        private MediaPlayer? _mediaPlayer;

        public MediaPlayer? MediaPlayer
        {
            get => _mediaPlayer;
            set
            {
                _mediaPlayer = value;
                Attach();
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Attach();
        }

        // Under Mono's X11 driver a control's Handle is its X window.
        private void Attach()
        {
            if (_mediaPlayer != null && IsHandleCreated)
                _mediaPlayer.XWindow = (uint)Handle.ToInt64();
        }

        public void BeginInit() { }

        public void EndInit() { }
    }
}
