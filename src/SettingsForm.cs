/*
 * Lets the user view and edit the stored settings held by the SettingsManager passed to the
 * constructor, which this form reads and writes through its Settings object and persists with
 * Save. On load the drop-down lists are filled first, then every control is set from the stored
 * values, and the preset choice decides both the default video dimensions and the aspect ratio
 * kept between the width and height boxes. Saving checks every entry before any field is written,
 * so a failed save leaves the settings as they were. The Save picture and closing the window both
 * go through Save_Settings, and a failed check cancels the close.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VideoScaler
{
    public partial class SettingsForm : Form
    {
        private static readonly log4net.ILog LogThis = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly SettingsManager _settingsManager;
        /// <summary>
        /// Width divided by height of the selected preset, or 0 when there is no preset or it lacks
        /// a usable size. The width and height handlers keep the two boxes in proportion only while
        /// this is above 0.
        /// </summary>
        private double sizeRatio;
        public SettingsForm(SettingsManager settingsManager)
        {
            InitializeComponent();
            _settingsManager = settingsManager;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Size the window after everything is set
            ChildFormSizing.SizeChildForm(this, ChildFormSizing.ChildFormType.Settings);
            LogThis.Debug($"FORM AFTER SIZING: {GetType().Name}, " +
                $"ClientSize={ClientSize.Width}x{ClientSize.Height}, " +
                $"DPI={DeviceDpi}, Scale={DeviceDpi / 96.0:F2}");
        }

        #region "Event Handlers"
        private void SettingsForm_Load(object sender, EventArgs e)
        {
            // need to call this here as there is no handle until after ctor
            if (Utilities.Check_Windows11())
            {
                var attrValue = 0x00B48246; // border colour as COLORREF (SteelBlue)
                _ = DwmSetWindowAttribute(Handle, DWMWA_BORDER_COLOR, ref attrValue, Marshal.SizeOf(attrValue));
                // This shared flag is written here on every load of the form, whichever branch
                // runs.
                Utilities.win11 = true;
            }
            else
            {
                Utilities.win11 = false;
            }

            Load_Settings();

            LogThis.Debug($"FORM: {GetType().Name}, " +
                $"ClientSize={ClientSize.Width}x{ClientSize.Height}, " +
                $"DPI={DeviceDpi}, Scale={DeviceDpi / 96.0:F2}");
        }

        private void SettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK) return;
            // Reached when the window is closed any other way than the Save picture, which sets OK
            // first, so closing with the title bar button also saves and the settings are not
            // saved twice.
            if (Save_Settings())
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                // A failed check keeps the form open with its red status message showing.
                e.Cancel = true;
            }
        }

        #region "button click handlers"
        private void Load_DropdownLists()
        {
            ddlBatchSize.Items.Clear();

            // The trial licence offers only a batch size of 1, which Load_Settings and
            // Save_Settings also force.
            if (Utilities.licenseType == "Trial")
            {
                ddlBatchSize.Items.Add("1");
            }
            else
            {
                for (int i = 1; i < 4; i++)
                {
                    ddlBatchSize.Items.Add(i.ToString());  // no point in having a zero batch size
                }
            }

            ddlThreads.Items.Clear();
            for (int i = 1; i <= 3; i++)
            {
                ddlThreads.Items.Add(i.ToString());
            }

            ddlExtensions.Items.Clear();
            ddlExtensions.Items.Add("*.*");
            ddlExtensions.Items.Add("*.avi, *.mkv, *.mp4, *.wmv");
            ddlExtensions.Items.Add("*.avi");
            ddlExtensions.Items.Add("*.mkv");
            ddlExtensions.Items.Add("*.mp4");
            ddlExtensions.Items.Add("*.wmv");

            // Presets are reloaded before the list is filled and added in the same order, so an
            // index in ddlPreset is also an index into Utilities.Presets, as Load_PresetDimensions
            // and Set_SizeRatio rely on.
            Utilities.Load_Presets();
            ddlPreset.Items.Clear();
            foreach (var p in Utilities.Presets)
                ddlPreset.Items.Add(p.PresetName);

            // Audio bitrate (kbps)
            ddlAudioBitRate.Items.Clear();
            ddlAudioBitRate.Items.Add("64");
            ddlAudioBitRate.Items.Add("80");
            ddlAudioBitRate.Items.Add("96");
            ddlAudioBitRate.Items.Add("112");
            ddlAudioBitRate.Items.Add("128");
            ddlAudioBitRate.Items.Add("160");
            ddlAudioBitRate.Items.Add("192");
            ddlAudioBitRate.Items.Add("224");
            ddlAudioBitRate.Items.Add("256");
            ddlAudioBitRate.Items.Add("320");
            ddlAudioBitRate.Items.Add("384");
            ddlAudioBitRate.Items.Add("448");
            ddlAudioBitRate.Items.Add("512");

            ddlQuality.Items.Clear();
            // Adds whole and half steps, 0, 0.5, 1 and so on up to 50 and 50.5, as 102 items.
            // Load_Settings selects by the text of the stored double, so a stored 20.5 matches
            // "20.5" and 20 matches "20".
            for (int i=0; i <=50; i++)
            {
                ddlQuality.Items.Add(i.ToString("#0"));
                double j = i + 0.5;
                ddlQuality.Items.Add(j.ToString("#0.#"));
            }

            ddlLogLevel.SelectedIndexChanged -= ddlLogLevel_SelectedIndexChanged; // need to temporarily unwire event handler
            ddlLogLevel.Items.Clear();
            ddlLogLevel.Items.Add("Info");
            ddlLogLevel.Items.Add("Debug");
            ddlLogLevel.Items.Add("Warn");
            ddlLogLevel.Items.Add("Error");
            ddlLogLevel.Items.Add("Fatal");
            // Re-attached before Load_Settings selects the stored level, so that selection applies
            // the level through SetLoggingLevel.
            ddlLogLevel.SelectedIndexChanged += ddlLogLevel_SelectedIndexChanged;
        }

        private void Load_Settings()
        {
            Load_DropdownLists();
            ddlExtensions.SelectedItem = _settingsManager.Settings.FileExtensions;
            if (Utilities.licenseType == "Trial")
            {
                // The stored batch size is rewritten here and saved below, before the user presses
                // Save.
                _settingsManager.Settings.BatchSize = 1;
            }
            else
            {
                // Outside trial mode a stored 0 or 5 becomes 3, and so does 1; 2 and 3 are kept.
                if (_settingsManager.Settings.BatchSize < 1 || _settingsManager.Settings.BatchSize > 3)
                {
                    _settingsManager.Settings.BatchSize = 3;
                }
                else if (_settingsManager.Settings.BatchSize == 1)
                {
                    _settingsManager.Settings.BatchSize = 3;
                }
            }
            _settingsManager.Save();
            ddlBatchSize.SelectedItem = _settingsManager.Settings.BatchSize.ToString();

            tbMaxFileSize.Text = _settingsManager.Settings.MaxFileSize.ToString();
            tbSourceFolder.Text = _settingsManager.Settings.SourceFolder;
            tbToConvertFolder.Text = _settingsManager.Settings.ToConvertFolder;
            tbConvertedFolder.Text = _settingsManager.Settings.ConvertedFolder;
            // Setting SelectedItem to text that is not in the list leaves the selection unchanged,
            // so an unknown preset leaves no preset selected and skips the preset steps below.
            ddlPreset.SelectedItem = _settingsManager.Settings.PresetName;
            ddlAudioBitRate.SelectedItem = _settingsManager.Settings.AudioBitrate.ToString();
            ddlQuality.SelectedItem = _settingsManager.Settings.Quality.ToString();
            tbWidth.Text = _settingsManager.Settings.Width.ToString();
            tbHeight.Text = _settingsManager.Settings.Height.ToString();
            ddlThreads.SelectedItem = _settingsManager.Settings.Threads.ToString();
            ddlLogLevel.SelectedItem = _settingsManager.Settings.LogLevel;
            cbNotifications.Checked = _settingsManager.Settings.EnableNotifications;
            // Called without overwriting, so only a blank width or height box, or an audio bitrate
            // that matched no list item, takes the preset's value.
            Load_PresetDimensions();
            // Must follow the preset selection above, since the ratio is read from the selected
            // preset.
            Set_SizeRatio();
        }

        private bool Save_Settings()
        {
            // All three text checks run before any field is assigned, so a failure returns false
            // with the settings untouched.
            if (!FoldersAreValid())
            {
                Display_Msg("All folder paths are required and must all be different.", "Red");
                return false;
            }
            if (!int.TryParse(tbMaxFileSize.Text, out int maxFileSize))
            {
                Display_Msg("Large video threshold must be a whole number.", "Red");
                return false;
            }
            // Save is a picture, which takes no focus, so a width or height box may still hold
            // text that its Validating never saw.
            if (!int.TryParse(tbWidth.Text, out int width) || width <= 0)
            {
                Display_Msg("Width must be a positive integer.", "Red");
                return false;
            }
            if (!int.TryParse(tbHeight.Text, out int height) || height <= 0)
            {
                Display_Msg("Height must be a positive integer.", "Red");
                return false;
            }

            _settingsManager.Settings.FileExtensions = ddlExtensions.SelectedItem.ToString();
            // Trial mode saves 1 whatever the list shows.
            _settingsManager.Settings.BatchSize = Utilities.licenseType == "Trial" ? 1 : int.Parse(ddlBatchSize.SelectedItem.ToString());
            _settingsManager.Settings.MaxFileSize = maxFileSize;
            _settingsManager.Settings.SourceFolder = tbSourceFolder.Text;
            _settingsManager.Settings.ToConvertFolder = tbToConvertFolder.Text;
            _settingsManager.Settings.ConvertedFolder = tbConvertedFolder.Text;
            _settingsManager.Settings.PresetName = ddlPreset.SelectedItem.ToString(); 
            _settingsManager.Settings.AudioBitrate = int.Parse(ddlAudioBitRate.SelectedItem.ToString());
            _settingsManager.Settings.Quality = double.Parse(ddlQuality.SelectedItem.ToString());
            _settingsManager.Settings.Width = width;
            _settingsManager.Settings.Height = height;
            _settingsManager.Settings.Threads = int.Parse(ddlThreads.SelectedItem.ToString());
            _settingsManager.Settings.LogLevel = ddlLogLevel.SelectedItem.ToString();
            _settingsManager.Settings.EnableNotifications = cbNotifications.Checked;
            // Copied from Utilities rather than from any control on this form.
            _settingsManager.Settings.MrPath = Utilities.MovieRenamerPath;
            // Clears any earlier red message once all checks have passed.
            Display_Msg("");
            _settingsManager.Save();
            return true;
        }

        /// <summary>
        /// Based on the preset dimensions, which is really the desired video resolution.
        /// </summary>
        private void Load_PresetDimensions(bool overwriteExisting = false)
        {
            // This index is used directly into Utilities.Presets, which holds because the list was
            // filled from that collection in order.
            int idx = ddlPreset.SelectedIndex;
            if (idx < 0) return;

            var p = Utilities.Presets[idx];

            // Optional defaults from preset (only set when empty, unless overwriting)
            if (p.Width.HasValue && (overwriteExisting || string.IsNullOrWhiteSpace(tbWidth.Text)))
            {
                tbWidth.Text = p.Width.Value.ToString();
            }
            if (p.Height.HasValue && (overwriteExisting || string.IsNullOrWhiteSpace(tbHeight.Text)))
            {
                tbHeight.Text = p.Height.Value.ToString();
            }
            // With overwriting, a preset bitrate that is not in the list leaves the previous
            // choice selected.
            if (overwriteExisting || ddlAudioBitRate.SelectedIndex < 0)
            {
                ddlAudioBitRate.SelectedItem = p.AudioBitrate.ToString();
            }
        }

        private void Set_SizeRatio()
        {
            int idx = ddlPreset.SelectedIndex;
            if (idx >= 0)
            {
                var p = Utilities.Presets[idx];
                // The Height check against 0 keeps the division below from producing an infinite
                // or undefined ratio.
                if (p.Width != null && p.Height != null && p.Height != 0)
                {
                    // A 1920 by 1080 preset gives about 1.778.
                    sizeRatio = (double)p.Width / (double)p.Height;
                }
                else
                {
                    sizeRatio = 0;
                }
            }
            else
            {
                sizeRatio = 0;
            }
        }

        private void button_MouseHover(object sender, EventArgs e)
        {
            // The cast assumes the handler is only wired to PictureBox controls, as btnSave is.
            PictureBox item = (PictureBox)sender;
            item.BorderStyle = BorderStyle.Fixed3D;
        }
        private void button_MouseLeave(object sender, EventArgs e)
        {
            PictureBox item = (PictureBox)sender;
            item.BorderStyle = BorderStyle.None;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!Save_Settings()) return;
            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion

        // Events

        // Click → choose
        private void TbSourceFolder_Click(object sender, EventArgs e)
        {
            using var dlg = new FolderBrowserDialog();
            dlg.UseDescriptionForTitle = true;
            dlg.Description = "Choose the Source Folder";
            // Opens the dialog at the current folder when one is set, otherwise at the dialog's
            // own default.
            if (!string.IsNullOrWhiteSpace(tbSourceFolder.Text)) dlg.InitialDirectory = tbSourceFolder.Text;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                tbSourceFolder.Text = dlg.SelectedPath;
                // Repaints the read-only box at once so the new path shows straight away.
                tbSourceFolder.Update();
            }
        }
        private void TbToConvertFolder_Click(object sender, EventArgs e)
        {
            using var dlg = new FolderBrowserDialog();
            dlg.UseDescriptionForTitle = true;
            dlg.Description = "Choose the Pre-conversion Folder";
            if (!string.IsNullOrWhiteSpace(tbToConvertFolder.Text)) dlg.InitialDirectory = tbToConvertFolder.Text;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                tbToConvertFolder.Text = dlg.SelectedPath;
                tbToConvertFolder.Update();
            }
        }
        private void TbConvertedFolder_Click(object sender, EventArgs e)
        {
            using var dlg = new FolderBrowserDialog();
            dlg.UseDescriptionForTitle = true;
            dlg.Description = "Choose the Post-Conversion Folder";
            if (!string.IsNullOrWhiteSpace(tbConvertedFolder.Text)) dlg.InitialDirectory = tbConvertedFolder.Text;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                tbConvertedFolder.Text = dlg.SelectedPath;
                tbConvertedFolder.Update();
            }
        }

        private void TbWidth_Validating(object sender, CancelEventArgs e)
        {
            LogThis.Debug("Entering TbWidth_Validating");
            // Setting e.Cancel to true keeps focus in the box until it holds a whole number above
            // 0, so 0, -5 or "abc" are all refused.
            if (!int.TryParse(tbWidth.Text, out int w) || w <= 0)
            {
                Display_Msg("Width must be a positive integer.", "Red");
                tbWidth.ForeColor = System.Drawing.Color.Red;
                e.Cancel = true;
                return;
            }
            if (sizeRatio > 0)
            {
                // With a ratio of about 1.778, a width of 1280 gives Round(1280 / 1.778), a height
                // of 720.
                int newHeight = (int)Math.Round(w / sizeRatio);
                // Only writes when the text differs, so an unchanged height is left as it is.
                if (tbHeight.Text != newHeight.ToString()) tbHeight.Text = newHeight.ToString();
                Display_Msg("Height adjusted because width changed, to maintain aspect ratio.");
                LogThis.Debug($"Width remains at: {tbWidth.Text}");
                LogThis.Debug($"Height adjusted to: {tbHeight.Text}");
            }
            // Restores the inherited colour after an earlier red error.
            tbWidth.ForeColor = default;
            e.Cancel = false;
        }

        private void TbHeight_Validating(object sender, CancelEventArgs e)
        {
            LogThis.Debug("Entering TbHeight_Validating");
            if (!int.TryParse(tbHeight.Text, out int h) || h <= 0)
            {
                Display_Msg("Height must be a positive integer.", "Red");
                tbHeight.ForeColor = System.Drawing.Color.Red;
                e.Cancel = true;
                return;
            }
            if (sizeRatio > 0)
            {
                // With a ratio of about 1.778, a height of 720 gives Round(720 × 1.778), a width
                // of 1280.
                int newWidth = (int)Math.Round(h * sizeRatio);
                if (tbWidth.Text != newWidth.ToString()) tbWidth.Text = newWidth.ToString();
                Display_Msg("Width adjusted because height changed, to maintain aspect ratio.");
                LogThis.Debug($"Width adjusted to: {tbWidth.Text}");
                LogThis.Debug($"Height remains at: {tbHeight.Text}");
            }
            tbHeight.ForeColor = default;
            e.Cancel = false;
        }

        private void ddlLogLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Applies the level as soon as it is picked, before any save, and also when
            // Load_Settings selects the stored level.
            Utilities.SetLoggingLevel(ddlLogLevel.SelectedItem.ToString());
        }

        // Simple validation up front
        private void Folder_Validating(object sender, CancelEventArgs e)
        {
            // Shared by all three folder boxes. It only rejects a blank path; FoldersAreValid also
            // checks that the three paths differ.
            var tb = (TextBox)sender;
            if (string.IsNullOrWhiteSpace(tb.Text))
            {
                Display_Msg("A folder must be selected.", "Red");
                // Keeps focus in the blank folder box.
                e.Cancel = true;
            }
            else e.Cancel = false;
        }

        private void Display_Msg(string msg, string colour = null)
        {
            // Any colour other than "Red", including the default null, clears the background, so a
            // message without a colour also removes an earlier red highlight.
            switch (colour)
            {
                case "Red":
                    lblStatus.BackColor = System.Drawing.Color.Red;
                    break;
                default:
                    lblStatus.BackColor = System.Drawing.Color.Transparent;
                    break;
            }
            lblStatus.ForeColor = System.Drawing.Color.White;
            lblStatus.Text = msg;
        }

        private bool FoldersAreValid()
        {
            // All three paths must be filled and differ pairwise, ignoring case, so "C:\Videos"
            // and "c:\videos" count as the same folder. Only the text is compared, so "C:\Videos\"
            // and "C:\Videos" count as different.
            return !string.IsNullOrWhiteSpace(tbSourceFolder.Text) &&
                !string.IsNullOrWhiteSpace(tbToConvertFolder.Text) &&
                !string.IsNullOrWhiteSpace(tbConvertedFolder.Text) &&
                !string.Equals(tbSourceFolder.Text, tbToConvertFolder.Text, StringComparison.OrdinalIgnoreCase) &&
                !string.Equals(tbSourceFolder.Text, tbConvertedFolder.Text, StringComparison.OrdinalIgnoreCase) &&
                !string.Equals(tbToConvertFolder.Text, tbConvertedFolder.Text, StringComparison.OrdinalIgnoreCase);
        }

        private void ddlPreset_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking a preset replaces width, height and audio bitrate with the preset's own
            // values, and then its ratio replaces the old one.
            Load_PresetDimensions(true);
            Set_SizeRatio();
        }

        #endregion
        #region "windows 11"
        /// <summary>
        /// Attribute identifier passed to DwmSetWindowAttribute in SettingsForm_Load to set the
        /// window border colour.
        /// </summary>
        private const int DWMWA_BORDER_COLOR = 34;

        /// <summary>
        /// Declared for the border colour call in SettingsForm_Load, which runs only when
        /// Utilities.Check_Windows11 returns true.
        /// </summary>
        [DllImport("dwmapi.dll", EntryPoint = "DwmSetWindowAttribute")]
        public static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int attrValue, int attrSize);
        #endregion
    }
}
