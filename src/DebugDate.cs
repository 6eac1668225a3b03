using System;
using System.Windows.Forms;

namespace VideoScaler
{
    /// <summary>
    /// Debug-mode dialog (F8 on the main window) that sets the date the program works with, or
    /// returns it to the system date.
    /// </summary>
    public class DebugDate : Form
    {
        private readonly DateTimePicker dtpDate = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 150 };

        public DebugDate()
        {
            var btnSet = new Button { Text = "Set Date", AutoSize = true };
            var btnReset = new Button { Text = "Use System Date", AutoSize = true };
            btnSet.Click += (s, e) =>
            {
                Utilities.Set_Debug_Date(dtpDate.Value.Date);
                Close();
            };
            btnReset.Click += (s, e) =>
            {
                Utilities.Reset_Debug_Date();
                Close();
            };

            dtpDate.Value = Utilities.Get_Today();

            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(10), AutoSize = true };
            panel.Controls.AddRange(new Control[] { dtpDate, btnSet, btnReset });
            Controls.Add(panel);

            Text = "Debug Date";
            BackColor = Color.SlateGray;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
