using System;
using System.Drawing;
using System.Windows.Forms;

namespace VideoScaler
{
    /// <summary>
    /// Two gauges in one toolbar control: TopValue (CPU) drawn above BottomValue (memory), each 0 to
    /// 100 percent, with its caption and figure written over the bar.
    /// </summary>
    public class DualProgressBar : Control
    {
        private int _topValue;
        private int _bottomValue;

        public DualProgressBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Size = new Size(120, 40);
            BackColor = Color.SlateGray;
            ForeColor = Color.White;
            Font = new Font("Segoe UI", 7F);
        }

        public int TopValue
        {
            get => _topValue;
            set { _topValue = Math.Min(100, Math.Max(0, value)); Invalidate(); }
        }

        public int BottomValue
        {
            get => _bottomValue;
            set { _bottomValue = Math.Min(100, Math.Max(0, value)); Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int half = (ClientSize.Height - 6) / 2;
            DrawBar(e.Graphics, new Rectangle(2, 2, ClientSize.Width - 4, half), "CPU", _topValue);
            DrawBar(e.Graphics, new Rectangle(2, 4 + half, ClientSize.Width - 4, half), "RAM", _bottomValue);
        }

        private void DrawBar(Graphics g, Rectangle bounds, string caption, int value)
        {
            using var back = new SolidBrush(Color.FromArgb(60, 80, 100));
            using var fill = new SolidBrush(value >= 90 ? Color.IndianRed : Color.SteelBlue);
            using var text = new SolidBrush(ForeColor);
            g.FillRectangle(back, bounds);
            g.FillRectangle(fill, bounds.X, bounds.Y, bounds.Width * value / 100, bounds.Height);
            g.DrawString($"{caption} {value}%", Font, text, bounds,
                new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
        }
    }
}
