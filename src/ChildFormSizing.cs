using System;
using System.Drawing;
using System.Windows.Forms;

namespace VideoScaler
{
    /// <summary>
    /// Sizes a child form for its kind, keeps it inside the working area of the screen it is on,
    /// and centres it there. Called last in each child form's Shown, once its content is filled.
    /// </summary>
    public static class ChildFormSizing
    {
        public enum ChildFormType
        {
            About,
            PlayVideo,
            Register,
            Settings,
            TextFileViewer
        }

        /// <summary>
        /// Returns the size given to the form.
        /// </summary>
        public static Size SizeChildForm(Form form, ChildFormType type)
        {
            Rectangle area = Screen.FromControl(form).WorkingArea;

            // Viewers take a share of the screen; the other forms fit their laid-out content.
            Size wanted = type switch
            {
                ChildFormType.PlayVideo => new Size(area.Width * 6 / 10, area.Height * 6 / 10),
                ChildFormType.TextFileViewer => new Size(area.Width * 6 / 10, area.Height * 3 / 4),
                ChildFormType.Register => new Size(Math.Max(form.Width, area.Width * 4 / 10), area.Height * 8 / 10),
                _ => new Size(Math.Max(form.Width, form.PreferredSize.Width), Math.Max(form.Height, form.PreferredSize.Height))
            };

            form.AutoSize = false;
            form.Size = new Size(Math.Min(wanted.Width, area.Width), Math.Min(wanted.Height, area.Height));
            form.Location = new Point(area.Left + (area.Width - form.Width) / 2,
                                      area.Top + (area.Height - form.Height) / 2);
            return form.Size;
        }
    }
}
