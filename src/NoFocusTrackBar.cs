/*
 * A trackbar fixed at 20 pixels tall that never draws its dotted focus rectangle.
 */
using System.Windows.Forms;

namespace VideoScaler
{

    public class NoFocusTrackBar : TrackBar
    {
        public NoFocusTrackBar()
        {
            AutoSize = false;
            Height = 20;
        }

        protected override bool ShowFocusCues => false;
    }
}
