/*
 * Runs the main window of a three-step video scaling workflow: find large files, move or copy them
 * into a pre-conversion folder, then encode them and replace the originals. Every step reads and
 * changes Utilities.VideoFiles, the list the grid is bound to, and acts on its checked rows. The
 * copy, scale and replace steps start one worker per checked row and pass it that row's index.
 * SetActiveBox enables only the button row of the current step. Startup runs in Form1_Load as
 * update check, then settings, then InitializeUI, which resolves the license and reads any file
 * list left in Utilities.argsIn. Closing is refused while workers remain in Utilities.bgws or
 * scaled videos still wait to be replaced.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using log4net;
using Microsoft.Toolkit.Uwp.Notifications;
using System.Threading.Tasks;
using System.Collections.Generic;
using VideoScaler.Properties;
using ToolStripMenuItem = System.Windows.Forms.ToolStripMenuItem;
using MessageBox = System.Windows.Forms.MessageBox;
using VideoScaler;

namespace VideoScaler
{
    public partial class ResizerForm : Form
    {
        /// <summary>
        /// Builds the window but keeps it invisible: Opacity is set to 0 here and only goes back to
        /// 1 at the end of InitializeUI, so the user never sees the form half set up while the
        /// asynchronous startup in Form1_Load runs.
        /// </summary>
        public ResizerForm()
        {
            // The designer call must come first, because every line below reads controls such as
            // tsToolBar, buttonSound and videoList that it creates.
            InitializeComponent();
            Load_NORROVO_Products();

            // With KeyPreview on, the form's KeyDown handler sees key presses before the focused
            // control does, which is what lets the F8 debug shortcut work from anywhere in the
            // window.
            this.KeyPreview = true;
            this.KeyDown += ResizerForm_KeyDown;

            // The gauge control is created here, before the toolbar insertions below, because its
            // Width is used to size the host that places it on the toolbar.
            dualProgressBar = new DualProgressBar();

            // Style the open menu itself
            tsOpenFolder.DropDown.BackColor = Color.SlateGray;
            tsOpenFolder.DropDown.ForeColor = Color.White;

            // Optional, consistent hover coloring
            tsOpenFolder.DropDown.Renderer = new ViewDropDownRenderer();

            // The log picker is a combo box with a caption; it is hosted on the toolbar and filled
            // later by Load_DropdownLists, once the log folder is known.
            ddlLog = new ToolStripComboCaption()
            {
                Caption = "View Log"
            };

            var logHost = new ToolStripControlHost(ddlLog) { Padding = new Padding(0, 10, 0, 0) };
            // Insert positions are worked out from existing items instead of fixed indexes, so the
            // log picker always lands right after the Sounds button even if designer items are
            // reordered; insertIndex++ makes the next insert follow it.
            int insertIndex = tsToolBar.Items.IndexOf(buttonSound) + 1;
            tsToolBar.Items.Insert(insertIndex++, logHost);

            // A fixed-width empty label acts as a 10-pixel spacer between the log picker and
            // whatever follows it.
            tsToolBar.Items.Insert(insertIndex++, new ToolStripLabel { AutoSize = false, Width = 10 });

            // AutoSize is off so the host keeps the gauge's own width and the toolbar button
            // height, instead of shrinking to the hosted control's preferred size.
            var gaugeHost = new ToolStripControlHost(dualProgressBar)
            {
                AutoSize = false,
                Width = dualProgressBar.Width,
                Height = btnAbout.Height,
                Margin = new Padding(0),
                Padding = new Padding(0),
                Alignment = ToolStripItemAlignment.Right
            };

            // Inserting at the products button's index places the gauge just before it in the item
            // list; both are right-aligned, so the gauge is laid out next to that button on the
            // right side of the toolbar.
            int productsIndex = tsToolBar.Items.IndexOf(tsbNORROVOProducts);
            tsToolBar.Items.Insert(productsIndex, gaugeHost);

            this.Opacity = 0;

            SetupLayout();

            videoList.AutoGenerateColumns = false;
            // AutoGenerateColumns is turned off first so binding uses only the designer columns,
            // matched by their DataPropertyName, and does not add an extra column for every public
            // property of VideoFile.
            videoList.DataSource = Utilities.VideoFiles;
            StyleGrid();
            // The window is sized from the primary screen's working area, which excludes the
            // taskbar.
            var screen = Screen.PrimaryScreen.WorkingArea;

            // The form takes 90% of each dimension and is centred. For a 1920x1040 working area:
            // width 1728, height 936, left (1920-1728)/2 = 96, top (1040-936)/2 = 52.
            Size = new Size((int)(screen.Width * .90), (int)(screen.Height * .90));
            Location = new Point(screen.Left + (screen.Width - Width) / 2,
                     screen.Top + (screen.Height - Height) / 2);
        }

        /// <summary>
        /// Only acts while Utilities.debugMode is set; in that mode F8 opens the DebugDate dialog
        /// modally. All other keys pass through untouched.
        /// </summary>
        private void ResizerForm_KeyDown(object? sender, KeyEventArgs e)
        {
            if (Utilities.debugMode)
            {
                if (e.KeyCode == Keys.F8)
                {
                    // Handled and SuppressKeyPress stop F8 from also reaching the focused control;
                    // the dialog is disposed by the using declaration once ShowDialog returns.
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    using var dlg = new DebugDate();
                    dlg.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Row index captured by the right-click in videoList_MouseDown and read by the context
        /// menu handlers; -1 means no row was under the pointer, and those handlers then do
        /// nothing.
        /// </summary>
        private int rightClickIndex = -1;
        /// <summary>
        /// Tracks the tick state of the header check box; it is drawn by videoList_CellPainting and
        /// flipped by videoList_CellClick, and is independent of the row values.
        /// </summary>
        bool headerChecked = false;

        /// <summary>
        /// Second half of startup, called from Form1_Load only after settings exist, because
        /// Load_Settings and the license code read _settingsManager. It ends by making the form
        /// visible.
        /// </summary>
        private async Task InitializeUI()
        {
            // Timed events start first and are stopped again in Form1_Closing.
            _timedEvents = new TimedEvents(this);
            _timedEvents.Start();

            Utilities.Register_Custom_Protocol();

            // The renamer button is shown only when its executable exists on disk.
            btnRenamer.Visible = File.Exists(Utilities.MovieRenamerPath);

            Get_AppVersion();

            // On Windows 11 a DWM window attribute is set on this form's handle with a 4-byte int
            // value, and Utilities.win11 records the result of the check for the rest of the
            // program.
            if (Utilities.Check_Windows11())
            {
                LogThis.Debug($"Windows 11 detected.");
                int TitlebarDarkColour = 0xb48246;
                DwmSetWindowAttribute(Handle, 35, ref TitlebarDarkColour, Marshal.SizeOf<int>(TitlebarDarkColour));
                Utilities.win11 = true;
            }
            else
                Utilities.win11 = false;

            ToastNotificationManagerCompat.OnActivated += ToastNotificationManagerCompat_OnActivated;

            // The title falls back to a fixed version text when the executable carries no file
            // version; Get_LicenseStatus below can overwrite this title through Set_Window_Title.
            var v = FileVersionInfo.GetVersionInfo(Application.ExecutablePath).FileVersion;
            if (v != null)
                Text = $"{Application.ProductName} V{v}";
            else
                Text = $"{Application.ProductName} V2.2";

            // Licensing is awaited before Load_Settings, since granting a trial or a Year 1
            // license rewrites Settings.BatchSize, which Get_Args then uses to decide how many
            // rows to pre-check.
            await Get_LicenseStatus();

            Load_Settings();

            // These handlers are attached here rather than in the designer; they draw and toggle
            // the select-all check box in the Checked column's header.
            videoList.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.videoList_CellPainting);
            videoList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.videoList_CellClick);

            // Size and length columns are centred in both the header and the body; the filename
            // and status columns keep the designer's left alignment.
            videoList.Columns["OriginalSize"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            videoList.Columns["FinalSize"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            videoList.Columns["CurrentSize"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            videoList.Columns["VideoLength"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            videoList.Columns["OriginalSize"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            videoList.Columns["FinalSize"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            videoList.Columns["CurrentSize"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            videoList.Columns["VideoLength"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            // EnableHeadersVisualStyles must be false, otherwise the operating system theme draws
            // the headers and the SteelBlue back colour below is ignored.
            videoList.EnableHeadersVisualStyles = false;
            videoList.ColumnHeadersDefaultCellStyle.BackColor = Color.SteelBlue;
            videoList.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            Display_Msg(" ");
            // Startup time is measured from the process start time, so it includes everything
            // before this form was created.
            LogThis.Debug($"Total application startup time: {Utilities.FormatElapsedTime(DateTime.UtcNow - Process.GetCurrentProcess().StartTime.ToUniversalTime())}");
            Utilities.Load_Exceptions();
            // Utilities.PIDs is emptied at startup so it starts this session with no entries.
            Utilities.PIDs.Clear();
            Get_Screen_Resolution();
            cbCopyMode.Checked = Utilities.isCopyMode;

            buttonFind.Focus();
            this.Opacity = 1;
        }

        /// <summary>
        /// Fills the products drop-down from scratch; Clear first means calling it again does not
        /// duplicate the entries. Each item opens an external page through the shell when clicked.
        /// </summary>
        private void Load_NORROVO_Products()
        {
            tsbNORROVOProducts.DropDownItems.Clear();

            var songViewer = new ToolStripMenuItem("SongViewer")
            {
                ForeColor = Color.White,
                BackColor = Color.SlateGray
            };
            songViewer.Click += (s, e) =>
                Open_Store_Product("SONGVIEWER_STORE_PRODUCT_ID");

            var movieRenamer = new ToolStripMenuItem("MovieRenamer")
            {
                ForeColor = Color.White,
                BackColor = Color.SlateGray
            };
            movieRenamer.Click += (s, e) =>
                Open_Store_Product("MOVIERENAMER_STORE_PRODUCT_ID");

            var allProducts = new ToolStripMenuItem("NORROVO Software - Products")
            {
                ForeColor = Color.White,
                BackColor = Color.SlateGray
            };
            allProducts.Click += (s, e) =>
                Open_Url("https://www.software-products.example/home/index.html#products");

            // The drop-down surface is coloured separately from the items so the area around the
            // separator matches them.
            tsbNORROVOProducts.DropDown.BackColor = Color.SlateGray;

            tsbNORROVOProducts.DropDownItems.Add(songViewer);
            tsbNORROVOProducts.DropDownItems.Add(movieRenamer);
            tsbNORROVOProducts.DropDownItems.Add(new ToolStripSeparator());
            tsbNORROVOProducts.DropDownItems.Add(allProducts);
        }

        /// <summary>
        /// UseShellExecute must be true: .NET Core and later default it to false, and without the
        /// shell a URL cannot be started as a process.
        /// </summary>
        private static void Open_Url(string url)
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = url,
                UseShellExecute = true
            });
        }

        /// <summary>
        /// Builds a ms-windows-store URI for the given product id, which the shell hands to the
        /// Microsoft Store app.
        /// </summary>
        private static void Open_Store_Product(string productId)
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = $@"ms-windows-store://pdp/?productid={productId}",
                UseShellExecute = true
            });
        }

        /// <summary>
        /// Stores the executable's file version in Utilities.appVersion, which Set_Window_Title
        /// shows in the title bar.
        /// </summary>
        private void Get_AppVersion()
        {
            var appVersion = FileVersionInfo.GetVersionInfo(Application.ExecutablePath).FileVersion;
            // check to see if the version string contains a '+' sign,
            // indicating extra version information after the primary version number
            int plusIndex = appVersion.IndexOf('+');
            // plusIndex > 0 strips from the first '+' onward; a missing '+' gives -1 and leaves
            // the string whole, and a '+' at position 0 is also left alone.
            if (plusIndex > 0)
            {
                // remove the '+' sign and any text after it from the string.
                appVersion = appVersion.Substring(0, plusIndex);
            }

            Utilities.appVersion = appVersion; // put this in the utilities class
        }

        /// <summary>
        /// Returns false only when no saved settings could be loaded and the user closed the
        /// settings dialog without OK; Form1_Load then closes the app. A successful first-run
        /// dialog is saved at once.
        /// </summary>
        private bool InitializeSettings()
        {
            string settingsFilePath = Utilities.settingsPath;
            // _settingsManager is shared with the settings dialog and every worker, so it has to
            // be assigned before InitializeUI and any button handler run.
            _settingsManager = new SettingsManager(settingsFilePath);
            if (!_settingsManager.Load())
            {
                using (var settingsForm = new SettingsForm(_settingsManager))
                {
                    if (settingsForm.ShowDialog(this) != DialogResult.OK)
                        return false;
                }
                _settingsManager.Save();
            }

            // warm the file system cache in the background to speed up searches
            Task.Run(() => Utilities.WarmFileCache(_settingsManager.Settings.SourceFolder));

            // The log level comes from the settings, so log lines written before this call use the
            // earlier configuration.
            Utilities.SetLoggingLevel(_settingsManager.Settings.LogLevel);
            return true;
        }

        /// <summary>
        /// Startup order: update check, settings, then the UI. Each early Close stops the chain,
        /// and this method is async void, so any exception thrown after an await is not returned to
        /// the caller.
        /// </summary>
        private async void Form1_Load(object? sender, EventArgs e)
        {
            // Update checks are skipped in debug mode; when the updater reports that the app must
            // exit, the form closes before any settings are read.
            if (!Utilities.IsDebugMode())
            {
                bool shouldExit = await UpdateStartup.CheckAndHandleUpdates();
                if (shouldExit)
                {
                    Close();
                    return;
                }
            }

            LogThis.Info("Initializing settings.");
            if (!InitializeSettings())
            {
                Close();
                return;
            }

            // Initialize UI components
            LogThis.Info("Initializing UI.");
            await InitializeUI();

            LogThis.Info("Startup is complete.");
            // Opacity is also set at the end of InitializeUI; setting it here as well keeps the
            // window visible even if Register_Product returned early from the license step.
            Opacity = 1;
            // Activate brings the window to the foreground.
            Activate();

            LogThis.Debug(
                $"FORM: {GetType().Name}, " +
                $"ClientSize={ClientSize.Width}x{ClientSize.Height}, " +
                $"DPI={DeviceDpi}, Scale={(DeviceDpi / 96.0):F2}");

            Display_Msg("Ready");
        }

        /// <summary>
        /// Toast activation callbacks can arrive on a background thread; the restore is then
        /// marshalled to the UI thread with BeginInvoke. When the call is already on the UI thread,
        /// InvokeRequired is false and nothing happens.
        /// </summary>
        private void ToastNotificationManagerCompat_OnActivated(ToastNotificationActivatedEventArgsCompat e)
        {
            if (InvokeRequired)
                BeginInvoke(new Func<Task>(Restore_Form));
        }

        private void Get_Screen_Resolution()
        {
            // Screen and form sizes are only logged, for diagnosing layout on different displays.
            Rectangle resolution = Screen.PrimaryScreen.Bounds;
            LogThis.Info("Screen resolution: " + "Width = " + resolution.Width.ToString() + " Height = " + resolution.Height.ToString());
            LogThis.Info("Form size:  " + "Width = " + Width.ToString() + " Height = " + Height.ToString());
        }

        /// <summary>
        /// Refuses to close in two cases: background workers are still registered in
        /// Utilities.bgws, or a batch was scaled but not yet replaced. Otherwise it saves, stops
        /// timers and tidies leftover files before the form goes away.
        /// </summary>
        private void Form1_Closing(object? sender, FormClosingEventArgs e)
        {
            LogThis.Debug("Entering Form1_Closing");
            LogThis.Debug("CloseReason: " + e.CloseReason.ToString());
            if (Utilities.bgws.Count > 0)
            {
                Display_Msg("Cannot exit the application:  background workers are still running.", "Red");
                LogThis.Info("Did not exit the application.");
                e.Cancel = true;
            }
            else if (Utilities.videosResized && !Utilities.videosReplaced)
            {
                Display_Msg("Scaled videos need to be replaced before exiting.", "Red");
                LogThis.Info("Did not exit the application.");
                e.Cancel = true;
            }
            else
            {
                // Settings are saved only when Utilities.preReqsInstalled is set.
                if (Utilities.preReqsInstalled)
                    Save_Settings();
                _timedEvents?.Stop();

                // need to check for any left over files and clean them up
                Early_Exit_Cleanup();
                // Cleanup_Processes runs last, after the file cleanup.
                Utilities.Cleanup_Logs();
                Utilities.Cleanup_Processes("Form1_Closing");
                LogThis.Debug("Number of Threads: " + Process.GetCurrentProcess().Threads.Count.ToString());
                e.Cancel = false;
                LogThis.Info("Exited the application gracefully.");
                LogThis.Info("*********************** Application End ***********************");
            }
        }

        /// <summary>
        /// Hides the form when it is minimized and shows the tray icon in its place; the tray
        /// icon's Click and DoubleClick both call RestoreWindow_Click to bring it back.
        /// </summary>
        private void Minimize_To_Taskbar()
        {
            if (WindowState == FormWindowState.Minimized)
            {
                Hide();
                notifyIcon.Icon = Icon;
                notifyIcon.Visible = true;
                LogThis.Info("Application form has been minimized to task bar.");
            }
        }

        private void Form1_Resize(object? sender, EventArgs e)
        {
            Minimize_To_Taskbar();
        }

        private void Main_VisibleChanged(object? sender, EventArgs e)
        {
            // This method is called whenever the visibility of the main form changes
            // so update the Notification Icon to reflect the the application state
            notifyIcon.Icon = Icon;
            // The tray icon is visible exactly when the form is hidden, so each Hide or Show flips
            // it without extra bookkeeping.
            notifyIcon.Visible = !Visible;
        }

        /// <summary>
        /// Loads presets, then fills the log picker with "&lt;Select&gt;" followed by the daily log
        /// files, newest first.
        /// </summary>
        private void Load_DropdownLists()
        {
            // Load presets once before using in each settings combobox.
            Utilities.Load_Presets();

            // Only names shaped like yyyy-MM-dd.log are listed. Because the dates are zero-padded,
            // a descending string sort gives descending dates: 2024-03-10.log comes before
            // 2024-02-28.log.
            string pattern = @"^\d{4}-\d{2}-\d{2}\.log$";
            var logFiles = Directory.GetFiles(Utilities.logFolder, "*.log");
            var sortedFiles = logFiles.OrderByDescending(f => f).ToArray();

            var fileNames = sortedFiles
                .Where(file => Regex.IsMatch(Path.GetFileName(file), pattern))
                .Select(file => Utilities.FileName_FromOldPath(file))
                .ToArray();

            // "<Select>" sits at index 0 as a placeholder; ddlLog_SelectedIndexChanged ignores
            // index 0 and treats every higher index as a file name.
            var items = new[] { "<Select>" }.Concat(fileNames).ToArray();

            ddlLog.SetItemsAndSelectedIndex(items, 0);

            ddlLog.SelectedIndexChanged += ddlLog_SelectedIndexChanged;
        }

        /// <summary>
        /// Reapplies settings that other code reads from Utilities, then reads any incoming file
        /// list. It is called at startup and again after the settings dialog closes.
        /// </summary>
        private void Load_Settings()
        {
            Load_DropdownLists();
            Utilities.isCopyMode = false; // 2.2.2.40 hard coded for now
            // The first preset whose name equals the saved preset name supplies the output
            // extension used for converted file names; if none matches, Utilities.fileExtension
            // keeps its previous value.
            foreach (var preset in Utilities.Presets)
            {
                if (preset.PresetName == _settingsManager.Settings.PresetName)
                {
                    Utilities.fileExtension = preset.Extension;
                    break;
                }
            }

            Get_Args();
        }

        /// <summary>
        /// Reads a list of full paths that another program left in Utilities.argsIn and loads them
        /// into the grid as a ready-made batch, skipping Step 1. Without the file the form simply
        /// opens at Step 1.
        /// </summary>
        private void Get_Args()
        {
            LogThis.Debug("Entering Get_Args.");

            if (!File.Exists(Utilities.argsIn))
            {
                LogThis.Debug($"Args.in file not found, so no files were received.");
                SetActiveBox("Step1");
                return;
            }

            LogThis.Debug($"Reading file list from {Utilities.argsIn}");
            // Blank and whitespace-only lines are dropped; duplicate paths are not filtered and
            // would appear as separate rows.
            string[] fileNames = File.ReadAllLines(Utilities.argsIn)
                             .Where(f => !string.IsNullOrWhiteSpace(f))
                             .ToArray();

            // The grid list is emptied before loading, so rows from any earlier search are
            // discarded.
            Utilities.VideoFiles.Clear();

            // MaxFileSize is a minimum here: files at or below it are skipped.
            double minSize = _settingsManager.Settings.MaxFileSize;
            int belowThresholdCount = 0;

            foreach (var fullPath in fileNames)
            {
                if (!File.Exists(fullPath))
                {
                    LogThis.Debug($"File not found: {fullPath}");
                    continue;
                }

                var fi = new FileInfo(fullPath);

                // The threshold is in MB and compared in bytes. With MaxFileSize 500 the limit is
                // 500*1024*1024 = 524,288,000 bytes; a file of exactly that size is skipped, one
                // byte more is kept.
                if (fi.Length <= minSize * 1024 * 1024)
                {
                    belowThresholdCount += 1;
                    LogThis.Debug($"Skipping file below MaxFileSize: {fi.FullName}");
                    continue;
                }

                // locked/exclusion checks
                if (Utilities.IsLocked(fi.FullName))
                {
                    LogThis.Debug($"Skipping locked file: {fi.FullName}");
                    continue;
                }

                if (Utilities.exceptions.Contains(fi.FullName))
                {
                    LogThis.Debug($"Skipping excluded file: {fi.FullName}");
                    continue;
                }

                // OriginalSize is stored as formatted text ending in " MB"; the history report
                // later strips the last three characters of such strings to parse the number back.
                Utilities.VideoFiles.Add(new VideoFile
                {
                    Checked = false,
                    SourceFolder = fi.DirectoryName,
                    Filename = fi.Name,
                    OriginalSize = $"{Utilities.Convert_Bytes_To_MB(fi.Length):####} MB",
                    CurrentSize = "",
                    FinalSize = "",
                    VideoLength = Utilities.Get_VideoLength(fi.FullName),
                    Status = ""
                });
            }

            // The list file is deleted after one read, so the same files are not loaded again on
            // the next start.
            File.Delete(Utilities.argsIn);

            if (Utilities.VideoFiles.Count > 0)
            {
                // Rebind the grid to the refreshed list.
                videoList.DataSource = null;
                videoList.DataSource = Utilities.VideoFiles;
                videoList.ReadOnly = false;
                videoList.Columns["Checked"].ReadOnly = false;
                // Mark the first N rows as checked by default.
                var numToCheck = Math.Min(Utilities.VideoFiles.Count, this._settingsManager.Settings.BatchSize);
                for (int i = 0; i < numToCheck; i++)
                {
                    Utilities.VideoFiles[i].Checked = true;
                }

                LogThis.Info($"Loaded {Utilities.VideoFiles.Count} files from Args.in.");
                SetActiveBox("Step2");
                Display_Msg($"Large videos received from MovieRenamer: {Utilities.VideoFiles.Count}.  {belowThresholdCount} file(s) were below the {minSize} MB MaxFileSize threshold. " +
                            $"First {numToCheck} are selected.",null);
                // Enable controls for the file grid.
                videoList.Enabled = true;
                buttonCopy.Enabled = true;
                buttonBack.Enabled = true;

                buttonCopy.Focus();
            }
            else
            {
                LogThis.Info("No valid files were loaded from Args.in.");
                SetActiveBox("Step1");
                Display_Msg($"No videos larger than {minSize} MB were found in Args.in.");
            }
        }

        /// <summary>
        /// Saves settings and the exception list, then clears the status text; every Step button
        /// calls it before starting work.
        /// </summary>
        private void Save_Settings()
        {
            _settingsManager.Save();
            Utilities.Save_Exceptions();
            Display_Msg("");
        }

        /// <summary>
        /// Dark theme for the grid. The colours replace parts of the designer's styles, and the
        /// later CellBorderStyle assignment overrides the designer's Raised borders.
        /// </summary>
        private void StyleGrid()
        {
            videoList.EnableHeadersVisualStyles = false;
            videoList.BackgroundColor = Color.FromArgb(80, 85, 90); // Empty space
            videoList.GridColor = Color.FromArgb(100, 105, 110); // Row lines
            videoList.BorderStyle = BorderStyle.None;

            videoList.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            videoList.ColumnHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(60, 80, 100); // Blue background for column headers
            videoList.ColumnHeadersDefaultCellStyle.SelectionForeColor = Color.White; // White text for column headers

            videoList.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(60, 80, 100);
            videoList.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;

            // The Checked column gets its own style so its cells match the grid background instead
            // of the designer's white cell style.
            var checkedColumn = videoList.Columns["Checked"];
            checkedColumn.DefaultCellStyle.BackColor = Color.FromArgb(80, 85, 90);
            checkedColumn.DefaultCellStyle.SelectionBackColor = Color.SteelBlue;
            checkedColumn.DefaultCellStyle.ForeColor = Color.White;
            checkedColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            videoList.DefaultCellStyle.BackColor = Color.FromArgb(85, 90, 95);
            videoList.DefaultCellStyle.ForeColor = Color.White;
            videoList.DefaultCellStyle.SelectionBackColor = Color.SteelBlue;
            videoList.DefaultCellStyle.SelectionForeColor = Color.White;

            videoList.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(75, 80, 85);

            videoList.RowHeadersDefaultCellStyle.BackColor = Color.SlateGray;
            videoList.RowHeadersDefaultCellStyle.ForeColor = Color.White;

            // The 28-pixel row template height applies to rows the grid creates after this point.
            videoList.DefaultCellStyle.Padding = new Padding(2);
            videoList.RowTemplate.Height = 28;

            videoList.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;

            videoList.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
        }

        /// <summary>
        /// Form and layout settings applied once from the constructor, before the grid is bound,
        /// ending with the recursive colour pass.
        /// </summary>
        private void SetupLayout()
        {
            // Form-level
            this.BackColor = Color.SlateGray;
            this.AutoScaleMode = AutoScaleMode.Dpi;

            // Layout: Main layout has fixed columns
            tblMain.ColumnStyles[0].SizeType = SizeType.Percent;
            tblMain.ColumnStyles[0].Width = 100;

            // Resizable window edge
            this.FormBorderStyle = FormBorderStyle.Sizable;

            // Grid stretches to fill its panel
            videoList.Dock = DockStyle.Fill;

            // Auto-sizing columns will be handled by Microsoft well
            videoList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            ApplyTheme(this);
        }

        /// <summary>
        /// Recursively recolours the children of the given control. Checks run in order and the
        /// first match wins; controls matching none of them keep their colours but are still
        /// searched for children.
        /// </summary>
        private void ApplyTheme(Control parent)
        {
            foreach (Control ctrl in parent.Controls)
            {
                // Don't recolor the step panels or anything inside them: they have their own backgrounds/borders
                if (ctrl is TableLayoutPanel)
                {
                    continue;
                }
                // Panels that are part of the page chrome (e.g. the grid panel, toolbar panels)
                else if (ctrl is Panel p)
                {
                    // you can still theme these if you want:
                    p.BackColor = Color.FromArgb(85, 95, 105);
                }
                // Labels / status text
                else if (ctrl is Label l)
                {
                    l.ForeColor = Color.White;
                    l.BackColor = Color.Transparent;
                }
                // Any other controls (progress bars, etc.)
                else if (ctrl is ProgressBar)
                {
                    // leave default rendering, no BackColor/ForeColor changes
                }

                // Recurse into children
                if (ctrl.HasChildren)
                    ApplyTheme(ctrl);
            }
        }

        /// <summary>
        /// Keeps the caption under the Step 2 button in sync with the check box and stores the mode
        /// in Utilities.isCopyMode, which ButtonCopy_Click and buttonBack2_Click read.
        /// </summary>
        private void cbCopyMode_CheckedChanged(object? sender, EventArgs e)
        {
            if (cbCopyMode.Checked)
                captionForward.Text = "Copy";
            else
                captionForward.Text = "Move";

            Utilities.isCopyMode = cbCopyMode.Checked;
        }

        /// <summary>
        /// Draws a check box in the header cell of the Checked column that mirrors headerChecked.
        /// Other cells are left to the default painting.
        /// </summary>
        private void videoList_CellPainting(object? sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only process header cell paint events for the "Checked" column.
            if (e.RowIndex == -1 && e.ColumnIndex == videoList.Columns["Checked"].Index)
            {
                // Paint the default header background, borders, and sorting arrow.
                e.Paint(e.CellBounds, DataGridViewPaintParts.All);

                // Determine the state based on our header toggle.
                CheckBoxState state = headerChecked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal;

                // Get the displayed glyph size for the checkbox.
                Size glyphSize = CheckBoxRenderer.GetGlyphSize(e.Graphics, state);

                // Calculate a centered location for the checkbox, with custom offsets.
                int x = e.CellBounds.X + (e.CellBounds.Width - glyphSize.Width) / 2 - 1; // 1 pixel left
                // The glyph is centred then nudged. For a 25-pixel cell and a 13-pixel glyph: x =
                // X + (25-13)/2 - 1 = X + 5.
                int y = e.CellBounds.Y + (e.CellBounds.Height - glyphSize.Height) / 2 + 1; // 1 pixel down

                // Draw the checkbox on the header.
                CheckBoxRenderer.DrawCheckBox(e.Graphics, new System.Drawing.Point(x, y), state);

                // Indicate that the cell has been painted so default rendering doesn't occur.
                e.Handled = true;
            }
        }

        /// <summary>
        /// A click on the Checked header cell acts as select-all or deselect-all; clicks on any
        /// other cell are ignored here.
        /// </summary>
        private void videoList_CellClick(object? sender, DataGridViewCellEventArgs e)
        {
            // Ensure that the click is in the header row and in the "Checked" column.
            if (e.RowIndex == -1 && e.ColumnIndex == this.videoList.Columns["Checked"].Index)
            {
                // Toggle the header checkbox state.
                headerChecked = !headerChecked;

                // Update all rows: set the Checked property accordingly.
                foreach (VideoFile video in Utilities.VideoFiles)
                {
                    // Processed rows are always unchecked, whatever the header state, so a
                    // select-all cannot pull finished videos into the next batch.
                    if (video.Processed)
                    {
                        video.Checked = false;                        
                    }
                    else
                        video.Checked = headerChecked;
                }

                // Force the grid to refresh so that the binding updates reflect the change.
                this.videoList.EndEdit();
                // Column 0 is the Checked column by the designer's column order, and row -1 is its
                // header; invalidating it repaints the header check box with the new headerChecked
                // value.
                this.videoList.InvalidateCell(0, -1);
            }
        }

        /// <summary>
        /// Opens the chosen log in a modeless viewer owned by this form, then resets the picker to
        /// the placeholder.
        /// </summary>
        private void ddlLog_SelectedIndexChanged(object? sender, EventArgs e)
        {
            if (ddlLog.SelectedIndex > 0)
            {
                // The path is the log folder joined with the item text, so it assumes the list
                // shows the log files' names exactly as on disk.
                string selectedLogPath = Utilities.logFolder + "\\" + ddlLog.SelectedItem?.ToString();
                string caption = "Log Details: " + Path.GetFileNameWithoutExtension(selectedLogPath);

                Form frm = new TextFileViewer(selectedLogPath,caption,"txt");
                
                frm.Visible = false;
                frm.Show(this);

                // Going back to index 0 means picking the same log again raises the change event;
                // the handler runs again for index 0 but the guard makes it do nothing.
                ddlLog.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Shared by all picture-box buttons: a 3D border on hover and none on leave acts as the
        /// hover highlight.
        /// </summary>
        private void button_MouseHover(object? sender, System.EventArgs e)
        {
            PictureBox currentControl = (PictureBox)sender;
            currentControl.BorderStyle = BorderStyle.Fixed3D;
        }

        private void button_MouseLeave(object? sender, System.EventArgs e)
        {
            PictureBox currentControl = (PictureBox)sender;
            currentControl.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// Starts Step 1. It validates that the source folder's drive can be listed, swaps Find for
        /// Cancel, and starts a FindLargeFiles worker. Any failure restores the buttons so a new
        /// search can be started.
        /// </summary>
        private void Find_Work()
        {
            try
            {
                Utilities.searchCancelled = false;
                if (videoList.ReadOnly) videoList.ReadOnly = false;
                if (videoList.Columns["Checked"].ReadOnly) videoList.Columns["Checked"].ReadOnly = false;
                // Settings are saved before the search starts.
                Save_Settings();

                LogThis.Debug("Going to the file system to find large files.");
                try
                {
                    // FileInfo is used only to get a full path; listing the root directories of
                    // its drive throws when the drive is missing or not ready, which sends control
                    // to the catch below.
                    var sourceInfo = new FileInfo(Utilities.sourceFolder);
                    string drive = Path.GetPathRoot(sourceInfo.FullName);
                    Directory.EnumerateDirectories(drive); // to verify if drive is valid
                }
                catch (Exception)
                {
                    Display_Msg("Source folder is invalid.", "Red");
                    buttonFind.Enabled = true;
                    buttonFindCancel.Enabled = false;
                    return;
                }
                buttonFind.Enabled = false;
                buttonFindCancel.Enabled = true;

                LogThis.Debug("Starting FindLargeFiles worker.");
                // A new FindLargeFiles instance is created for every search, and the field keeps
                // it so ButtonSearchCancel_Click can call Cancel on it.
                _findLargeFiles = new FindLargeFiles(this, _settingsManager);
                _findLargeFiles.Start_Worker();
                videoList.Columns["Checked"].ReadOnly = false;
            }
            catch (Exception ex)
            {
                LogThis.Debug($"Exception in Find_Work: {ex.Message}");
                Display_Msg("Drive is not connected, Search was cancelled.", "Red");
                buttonFind.Enabled = true;
                buttonFindCancel.Enabled = false;
            }

            // The thread count is captured and logged after the search starts.
            NumberOfThreads = Process.GetCurrentProcess().Threads.Count;
            LogThis.Debug($"Thread count at bottom of Find_Click: {NumberOfThreads}");
        }

        private void ButtonFind_Click(object? sender, System.EventArgs e)
        {
            LogThis.Debug("Entering ButtonFind_Click");
            Find_Work();
        }

        /// <summary>
        /// Step 2: checks that 1 to BatchSize rows are selected, locks the selection, and starts
        /// one CopyFiles worker per checked row to copy or move it into the pre-conversion folder.
        /// </summary>
        private void ButtonCopy_Click(object? sender, System.EventArgs e)
        {
            LogThis.Debug("Entering ButtonCopy_Click");
            try
            {
                videoList.EndEdit(); // commit the last tick, which the grid still holds as an edit
                buttonBack.Enabled = false;
                buttonCopy.Enabled = false;
                cbCopyMode.Enabled = false;
                videoList.Columns["Checked"].ReadOnly = true; // prevent changing whose checked while copying/moving

                int iTotalFilesChecked = Count_Checked();
                int maxBatchSize = this._settingsManager.Settings.BatchSize;
                // On a count of zero or above the batch size every control locked above is
                // unlocked again, so the user can fix the selection and retry.
                if (iTotalFilesChecked == 0 || iTotalFilesChecked > maxBatchSize)
                {
                    videoList.Columns["Checked"].ReadOnly = false;  // let the checkmark be updated again.
                    buttonCopy.Enabled = true;
                    buttonBack.Enabled = true;
                    cbCopyMode.Enabled = true;
                    Display_Msg("Videos selected must be between 1 and " + maxBatchSize.ToString() + ". Please try again.", "Red");
                    return;
                }
                if (Utilities.isCopyMode)
                    Display_Msg("Files to be copied: " + iTotalFilesChecked, null);
                else
                    Display_Msg("Files to be moved: " + iTotalFilesChecked, null);

                // Utilities.bgws is emptied before new workers start.
                Utilities.bgws.Clear();
                for (int iCount = 0; iCount < Utilities.VideoFiles.Count; iCount++)
                {
                    VideoFile v = Utilities.VideoFiles[iCount];
                    string sourceFileName = v.FullPath;
                    // The destination keeps the file's own name inside the pre-conversion folder;
                    // ButtonResize_Click and Early_Exit_Cleanup rebuild the same path from
                    // Filename.
                    string destFileName = System.IO.Path.Combine(Utilities.toConvertFolder, v.Filename);

                    if (v.Checked)
                    {
                        v.Status = Utilities.isCopyMode ? "Copying file..." : "Moving file...";
                        // Each worker gets the row index as well as both paths.
                        var copy = new CopyFiles(this,this._settingsManager);
                        copy.Start_Worker(iCount, sourceFileName, destFileName);
                    }
                }
            }
            catch (Exception ex)
            {
                LogThis.Debug("Exception in ButtonCopy_Click: " + ex.Message);
                Display_Msg("Drive is not connected, Copy was cancelled.", "Red");
            }
        }

        /// <summary>
        /// Step 3: checks the trial limit and batch size, locks the UI, clears previous results for
        /// the checked rows, then starts one Resize worker per checked row with a command line
        /// built from the settings.
        /// </summary>
        private void ButtonResize_Click(object? sender, System.EventArgs e)
        {
            LogThis.Debug("Entering ButtonResize_Click");
            videoList.EndEdit(); // commit the last tick, which the grid still holds as an edit
            // Both flags are reset for the new batch; Form1_Closing reads them to decide whether
            // closing is allowed.
            Utilities.videosResized = false;
            Utilities.videosReplaced = false; // a new batch's scaled videos are not replaced yet

            // Enforce trial operation limit.
            int checkedCount = Utilities.VideoFiles.Count(video => video.Checked);
            // The trial check runs before the batch check, so a trial user at the limit sees the
            // trial message even when the selection is also invalid.
            if (Utilities.licenseType == "Trial" && !Licensing.TrialOperationAllowed(checkedCount))
            {
                Display_Msg("Trial limit reached. Please register to continue.", "Red");
                return;
            }
            if (checkedCount > _settingsManager.Settings.BatchSize || checkedCount == 0)
            {
                Display_Msg($"Videos selected must not be 0 or greater than {_settingsManager.Settings.BatchSize}", "Red");
                videoList.Columns["Checked"].ReadOnly = false;// Ability to unselect some of them
                return;
            }

            try
            {
                // While this flag is set, videoList_MouseDown shows no context menu;
                // ButtonResizeCancel_Click clears it.
                Utilities._resizeInProgress = true;
                Save_Settings();
                videoList.Columns["Checked"].ReadOnly = false; // Ability to unselect some of them
                // The Checked column ends up read-only, so the selection cannot change while
                // workers are scaling the rows.
                videoList.Columns["Checked"].ReadOnly = true;

                buttonResize.Enabled = false;
                btnSettings.Enabled = false;
                buttonBack2.Enabled = false;
                buttonResizeCancel.Enabled = true;
                buttonReplace.Enabled = false;
                btnRenamer.Enabled = false;

                Display_Msg("Scaling videos.", null);

                // reset the checked, current and resized file sizes
                foreach (var v in Utilities.VideoFiles)
                {
                    if (!v.Checked) continue; // not chosen to scale

                    v.Status = "";
                    v.CurrentSize = "";
                    v.FinalSize = "";
                }

                Utilities.bgws.Clear();
                for (int i = 0; i < Utilities.VideoFiles.Count; i++)
                {
                    var v = Utilities.VideoFiles[i];
                    if (!v.Checked) continue; // not selected to be scaled.

                    string sourceFolder = Utilities.toConvertFolder;
                    var fileName = v.Filename;
                    string destFolder = Utilities.convertedFolder;
                    // The output name keeps the base name and takes the preset's extension: with
                    // ".mp4" as Utilities.fileExtension, "holiday.avi" becomes "holiday.mp4".
                    string convertedFile = Path.GetFileNameWithoutExtension(fileName) + Utilities.fileExtension;

                    string sourceFile = Path.Combine(sourceFolder, fileName);
                    string destFile = Path.Combine(destFolder, convertedFile);

                    v.Status = "Converting video...";

                    // 2.2.2.41 Removed the --optimize flag, since it was causing MP4 to not open properly in Media Player
                    string binHandbrake = Utilities.HandBrakePath;
                    // Arguments are appended in a fixed order. The preset name, input and output
                    // paths are wrapped in double quotes so spaces in them stay inside one
                    // argument; the other values come from the settings.
                    string args = " --preset-import-gui --preset " + "\"" + this._settingsManager.Settings.PresetName + "\"";
                    args += " --audio=1";

                    args += " --width " + this._settingsManager.Settings.Width.ToString();
                    args += " --height " + this._settingsManager.Settings.Height.ToString();
                    args += " --ab " + this._settingsManager.Settings.AudioBitrate.ToString();
                    args += " --no-multi-pass";
                    args += " --quality " + this._settingsManager.Settings.Quality.ToString();
                    args += " -i " + "\"" + sourceFile + "\"";
                    args += " -o " + "\"" + destFile + "\"";
                    args += " -x threads=" + this._settingsManager.Settings.Threads.ToString();

                    // Each Resize worker gets the row index, so it can write progress back into
                    // that row.
                    var convert = new Resize(this, this._settingsManager);
                    convert.Start_Worker(binHandbrake, args, i, this._settingsManager.Settings.PresetName);
                }

                NumberOfThreads = Process.GetCurrentProcess().Threads.Count;
                LogThis.Debug($"Thread count at bottom of buttonResize_Click: {NumberOfThreads}");
            }
            catch (Exception ex)
            {
                LogThis.Debug($"Exception in buttonResize_Click: {ex.Message}");
                Display_Msg("Drive is not connected, Scale operation was cancelled.", "Red");
            }
        }

        /// <summary>
        /// Starts one ReplaceFiles worker per checked row, passing only the row index, after
        /// disabling the Step 3 buttons and saving settings.
        /// </summary>
        private void ButtonReplace_Click(object? sender, System.EventArgs e)
        {
            LogThis.Debug("Entering ButtonReplace_Click");
            // The flag is reset when a replace begins; Form1_Closing refuses to close while
            // videosResized is set and this flag is not.
            Utilities.videosReplaced = false;

            try
            {
                buttonReplace.Enabled = false;
                buttonBack2.Enabled = false;
                buttonResizeCancel.Enabled = false;
                buttonResize.Enabled = false;
                Save_Settings();
                Utilities.bgws.Clear();

                for (int i = 0; i < Utilities.VideoFiles.Count; i++)
                {
                    var v = Utilities.VideoFiles[i];
                    if (!v.Checked) continue; // not selected to be replaced
                    v.Status = "Replacing original file...";
                    var replace = new ReplaceFiles(this,this._settingsManager);
                    replace.Start_Worker(i);
                }

                NumberOfThreads = Process.GetCurrentProcess().Threads.Count;
                LogThis.Debug($"Thread count at bottom of Replace_Click: {NumberOfThreads}");
            }
            catch (Exception ex)
            {
                LogThis.Debug($"Exception in ButtonReplace_Click: {ex.Message}");
                Display_Msg("Drive is not connected, Replace was cancelled.", "Red");
            }
        }

        /// <summary>
        /// Tray icon handler; the restore is awaited so the log lines are written after the window
        /// is shown again.
        /// </summary>
        private async void RestoreWindow_Click(object? sender, EventArgs e)
        {
            LogThis.Debug("Entering RestoreWindow_Click");
            await Restore_Form();
            LogThis.Info("Form has been refreshed.");
            LogThis.Info("Application form has been restored from task bar.");
        }

        /// <summary>
        /// Returns to Step 1 and clears both batch flags, so closing is no longer blocked by an
        /// unreplaced batch.
        /// </summary>
        private void ButtonBack_Click(object? sender, System.EventArgs e)
        {
            SetActiveBox("Step1");
            Utilities.videosResized = false;
            Utilities.videosReplaced = false;
            Display_Msg("");
        }

        /// <summary>
        /// Undoes Step 2 for the checked rows before going back to it: the converted output is
        /// deleted and, in move mode, the pre-conversion file is moved back to its original path. A
        /// failure on one row is written into that row's status and the loop continues.
        /// </summary>
        private void buttonBack2_Click(object? sender, System.EventArgs e)
        {
            var checkedVideos = Utilities.VideoFiles.Where(v => v.Checked);

            foreach (var video in checkedVideos)
            {
                try
                {
                    string originalPath = Path.Combine(Utilities.toConvertFolder, video.Filename);
                    string convertedPath = Path.Combine(Utilities.convertedFolder, Path.ChangeExtension(video.Filename, Utilities.fileExtension));

                    // In copy mode the original never left its folder, so only the converted
                    // output is removed; File.Delete does not throw for a missing file, only for a
                    // missing folder or a locked file.
                    if (Utilities.isCopyMode)
                    {
                        // Only delete the converted file
                        File.Delete(convertedPath);
                    }
                    else
                    {

                        if (File.Exists(convertedPath))
                            File.Delete(convertedPath);

                        // Existence checks keep a second Back click from failing on files that
                        // were already moved or deleted.
                        if (File.Exists(originalPath))
                            File.Move(originalPath, video.FullPath);
                    }
                    video.Status = "File is ready to be scaled.";
                }
                catch (Exception ex)
                {
                    // if delete was not possible - just leave the converted video in the converted folder
                    video.Status = ex.Message;
                }
            }
            SetActiveBox("Step2");
        }

        /// <summary>
        /// The exceptions form gets this form passed into its constructor and is shown modally.
        /// </summary>
        private void buttonExceptions_Click(object? sender, System.EventArgs e)
        {
            var exceptionsForm = new ExceptionsForm(this);
            exceptionsForm.ShowDialog(this);
        }

        private void TsAbout_Click(object? sender, System.EventArgs e)
        {
            LogThis.Debug("Entering tsAbout_Click");
            Form f = new About();
            f.ShowDialog(this);
        }

        /// <summary>
        /// Sets each cell's tooltip to its current value, so text cut off by the column width can
        /// still be read by hovering.
        /// </summary>
        private void videoList_CellFormatting(Object? sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value != null)
            {
                DataGridViewCell cell = videoList.Rows[e.RowIndex].Cells[e.ColumnIndex];
                cell.ToolTipText = e.Value.ToString();
            }
        }

        public bool sourceFolder_filled;          // Monitor getting folder names filled in
        public bool toConvertFolder_filled;
        public bool convertedFolder_filled = false;

        public int maxFiles;
        int NumberOfThreads;

        private FindLargeFiles _findLargeFiles;
        private SettingsManager _settingsManager;
        private ToolStripComboCaption ddlLog;
        private TimedEvents _timedEvents;
        public DualProgressBar dualProgressBar;

        private void DdlLogLevel_SelectedIndexChanged(object? sender, EventArgs e)
        {
        }

        /// <summary>
        /// Cancels the running search and returns to Step 1. SetActiveBox enables the Find and
        /// Cancel buttons, then both lines below disable them again.
        /// </summary>
        private void ButtonSearchCancel_Click(object? sender, System.EventArgs e)
        {
            LogThis.Debug("Entering ButtonCancel_Click");
            _findLargeFiles.Cancel();
            SetActiveBox("Step1");
            buttonFindCancel.Enabled = false;
            buttonFind.Enabled = false;
        }

        /// <summary>
        /// Asks every registered worker to cancel, ends external processes through
        /// Utilities.Cleanup_Processes, and unlocks Scale and Back while keeping Replace disabled,
        /// since no complete output can be assumed.
        /// </summary>
        private void ButtonResizeCancel_Click(object? sender, System.EventArgs e)
        {
            Display_Msg("Cancelling the scaling worker threads.", null);
            foreach (var backgroundWorker in Utilities.bgws)
            {
                // CancelAsync only sets a request flag that each worker must check, so work can
                // still be finishing when this handler returns.
                backgroundWorker.CancelAsync();
                LogThis.Debug("Background worker was notified to cancel");
            }

            Utilities.Cleanup_Processes("ButtonResizeCancel_Click");
            buttonResize.Enabled = true;
            buttonReplace.Enabled = false;
            buttonBack2.Enabled = true;
            buttonResizeCancel.Enabled = false;
            Utilities._resizeInProgress = false;
            Display_Msg("Scaling processes and threads have been cancelled.", null);
        }

        /// <summary>
        /// On right-click over a data row, builds a fresh Play, Delete and Add Exception menu and
        /// remembers the row in rightClickIndex. Nothing is shown while a scale is running.
        /// </summary>
        private void videoList_MouseDown(object? sender, MouseEventArgs e)
        {
            if (Utilities._resizeInProgress) return;

            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                ContextMenuStrip cms = new System.Windows.Forms.ContextMenuStrip();

                // The grid's Left and Top are added because the menu is shown relative to the
                // form, while e.X and e.Y are relative to the grid.
                var menuX = e.X + ((DataGridView)sender).Left;
                var menuY = e.Y + ((DataGridView)sender).Top;
                var hitTest = videoList.HitTest(e.X, e.Y);

                rightClickIndex = hitTest.RowIndex;

                // Header and empty-area hits give -1, so the menu only appears over real rows.
                if ((rightClickIndex >= 0) && (rightClickIndex < videoList.RowCount))
                {
                    cms.Items.Add("Play &Video", null, videoListPlayVideo_Click);
                    cms.Items.Add("&Delete Video", null, videoListDelete_Click);
                    cms.Items.Add("&Add Exception", null, videoListAddException_Click);
                    cms.Show(this, new System.Drawing.Point(menuX, menuY));

                    ToolStripMenuItem? playVideo = cms.Items[0] as ToolStripMenuItem;

                    string filename = Utilities.VideoFiles[rightClickIndex].Filename;
                    string originalPath = Utilities.VideoFiles[rightClickIndex].FullPath;

                    string toConvertPath = Path.Combine(Utilities.toConvertFolder, filename);
                    string convertedFolderFilename = Path.Combine(Utilities.convertedFolder, Path.GetFileNameWithoutExtension(filename) + Utilities.fileExtension);

                    // Play is enabled when any of the three places a copy of the video can be has
                    // a file: its original path, the pre-conversion folder, or the converted
                    // output.
                    if (File.Exists(originalPath) || File.Exists(toConvertPath) || File.Exists(convertedFolderFilename))
                        playVideo.Enabled = true;
                    else
                        playVideo.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Plays the first copy found, checking the original path, then the pre-conversion file,
        /// then the converted output; the path is handed to PlayVideo through Utilities.videoPath.
        /// </summary>
        private void videoListPlayVideo_Click(object? sender, EventArgs e)
        {
            if (rightClickIndex < 0) return;

            string originalPath = Utilities.VideoFiles[rightClickIndex].FullPath;
            string scaledSourceFilename = Path.Combine(Utilities.toConvertFolder, Utilities.VideoFiles[rightClickIndex].Filename);
            string convertedFilename = Path.Combine(Utilities.convertedFolder, Path.GetFileNameWithoutExtension(Utilities.VideoFiles[rightClickIndex].Filename) + Utilities.fileExtension);
            
            if (File.Exists(originalPath))
            {
                Utilities.videoPath = originalPath;
                Form f = new PlayVideo();
                f.Show(this);
            }
            else if (File.Exists(scaledSourceFilename))
            {
                Utilities.videoPath = scaledSourceFilename;
                Form f = new PlayVideo();
                f.Show(this);
            }
            else if (File.Exists(convertedFilename)) 
            {
                Utilities.videoPath = convertedFilename;
                Form f = new PlayVideo();
                f.Show(this);
            }
            else
            {
                Display_Msg("Original video cannot be found to play.", "Red");
            }
        }

        /// <summary>
        /// Deletes the video from disk and drops its row. At least one of the two files must exist;
        /// both deletes are then attempted, and deleting the one that is missing is allowed.
        /// </summary>
        private void videoListDelete_Click(object? sender, EventArgs e)
        {
            if (rightClickIndex < 0) return;

            var video = Utilities.VideoFiles[rightClickIndex];
            string originalPath = video.FullPath;
            string toConvertPath = Path.Combine(Utilities.toConvertFolder, video.Filename);

            if (File.Exists(originalPath) || File.Exists(toConvertPath))
            {
                File.Delete(originalPath);
                File.Delete(toConvertPath);

                // The row is removed by index from the list the grid is bound to.
                Utilities.VideoFiles.RemoveAt(rightClickIndex);
                Display_Msg("Video was deleted.", null);
            }
            else
                Display_Msg("Video was not found.", "Red");
        }

        /// <summary>
        /// Adds the row's full path to the exception list and removes the row.
        /// </summary>
        private void videoListAddException_Click(object? sender, EventArgs e)
        {
            if (rightClickIndex < 0) return;

            string filename = Utilities.VideoFiles[rightClickIndex].FullPath;

            Utilities.Add_Exception(filename);
            Utilities.VideoFiles.RemoveAt(rightClickIndex);
            Display_Msg($"{filename} was added to the exception list.", null);
        }

        /// <summary>
        /// Hands videos to the renamer and then closes this app. When no row is processed, every
        /// listed video is sent; once any row is processed, only rows marked Replaced are sent.
        /// </summary>
        private void btnMovieRenamer_Click(object? sender, System.EventArgs e)
        {
            List<string>? selectedFiles;
            if (!Utilities.VideoFiles.Any(v => v.Processed)) {
                selectedFiles = Utilities.VideoFiles
                                        .Select(v => v.FullPath)
                                        .ToList();
            } 
            else 
            {
                selectedFiles = Utilities.VideoFiles
                                   .Where(v => v.Replaced) // only allow those that were successfully scaled and replaced
                                   .Select(v => v.FullPath)
                                   .ToList();
            }

            // An empty list stops here, so the renamer is never started without files.
            if (selectedFiles.Count == 0)
            {
                Display_Msg("No successfully replaced videos are available to rename.", "Red");
                LogThis.Warn("MovieRenamer was not started because no eligible videos were found.");
                return;
            }

            LogThis.Info($"Sending {selectedFiles.Count} videos to MovieRenamer.");

            Utilities.MovieRenamer(selectedFiles);

            // Close the app
            this.Close(); // Exit VideoScaler
        }

        /// <summary>
        /// After the settings dialog, settings are reapplied and, when the grid already held
        /// results, the search reruns so the list reflects new folders or thresholds.
        /// </summary>
        private void btnSettings_Click(object? sender, System.EventArgs e)
        {
            // Whether there were results is read before the dialog opens, because Load_Settings
            // can reload or empty the list through Get_Args.
            bool searchResults = Utilities.VideoFiles.Count > 0;
            using (var settingsForm = new SettingsForm(_settingsManager))
            {
                settingsForm.ShowDialog(this);
            }
            Load_Settings();

            if (searchResults)
                Find_Work();
            Display_Msg("");
        }

        /// <summary>
        /// Toggles Utilities.soundEnabled and swaps the toolbar icon between the on and off images.
        /// </summary>
        private void buttonSound_Click(object? sender, EventArgs e)
        {
            Utilities.soundEnabled = !Utilities.soundEnabled;
            buttonSound.Image = Utilities.soundEnabled? Properties.Resources.toggle_on_40 : Properties.Resources.toggle_off_40;
            buttonSound.Text = $"Sounds";
            Display_Msg(Utilities.soundEnabled ? "Sounds are ON" : "Sounds are OFF");
        }

        /// <summary>
        /// Builds a plain text report from the history JSON into a temp file in the app data folder
        /// and shows it in a modeless viewer. Without the history file only a log line is written.
        /// </summary>
        private void buttonViewHistory_Click(object? sender, System.EventArgs e)
        {
            string tempReport = Utilities.appDataPath + @"\temp.txt";
            if (File.Exists(tempReport)) File.Delete(tempReport);

            if (File.Exists(Utilities.historyPath))
            {
                Utilities.historyData.Clear();

                using (StreamReader s = new StreamReader(Utilities.historyPath))
                {
                    string historyJson = s.ReadToEnd();
                    // The whole file is read and deserialized at once, replacing the list that was
                    // cleared just above.
                    Utilities.historyData = System.Text.Json.JsonSerializer.Deserialize<List<Utilities.conversionHistory>>(historyJson);
                }

                var orderedTransactions = Utilities.historyData.OrderByDescending(x => x.conversionDate);

                using StreamWriter sw = File.CreateText(tempReport);

                sw.WriteLine("Scaling History as of " + DateTime.Now.ToString("dd-MMM-yyyy"));
                sw.WriteLine("");

                double totalOriginalSize = 0, totalNewSize = 0;

                foreach (var item in orderedTransactions)
                {
                    sw.WriteLine("Date:\t\t\t" + item.conversionDate.ToLongDateString());
                    sw.WriteLine("File Name:\t\t" + item.fileName);
                    sw.WriteLine("Original Size:\t\t" + item.originalSize);
                    sw.WriteLine("New Size:\t\t" + item.newSize);
                    sw.WriteLine("Preset:\t\t\t" + item.handbrakeProfile);
                    sw.WriteLine("Scaling Time:\t\t" + item.timeToConvert);

                    // Sizes are stored as text like "1500 MB"; removing the last three characters
                    // leaves "1500". With 1500 and 600: diff 900, reduction 900/1500*100 = 60%.
                    var oldsize = double.Parse(item.originalSize.Remove(item.originalSize.Length - 3));
                    var newsize = double.Parse(item.newSize.Remove(item.newSize.Length - 3));
                    var diff = oldsize - newsize;
                    double percentReduction = (diff / oldsize) * 100;

                    totalOriginalSize += oldsize;
                    totalNewSize += newsize;

                    sw.WriteLine("Reduction Achieved:\t" + percentReduction.ToString("#0.##") + "%");
                    sw.WriteLine("");
                }

                int totalConversions = Utilities.historyData.Count;
                double totalDiff = totalOriginalSize - totalNewSize;
                // The overall figure is weighted by size, not an average of the per-file
                // percentages; the guard gives 0 when the history is empty.
                double overallReduction = totalOriginalSize > 0 ? (totalDiff / totalOriginalSize) * 100 : 0;

                sw.WriteLine($"Scaling operations to date:\t{totalConversions}");
                sw.WriteLine($"Overall scaling reduction:\t{overallReduction:#0.##}%");
                // Sizes are in MB, so dividing by 1024 gives GB: a total saving of 3072 MB prints
                // as 3 GB.
                sw.WriteLine($"Total disk space savings:\t{totalDiff / 1024:#,##0.##} GB");
                sw.WriteLine("");
                sw.WriteLine("****************** End of Report ******************");

                // The writer is flushed and closed here so the viewer opened below reads the
                // complete file.
                sw.Flush();
                sw.Close();
                sw.Dispose();

                // show the report in a modeless window
                Form f = new TextFileViewer(tempReport,"Video Scaling History","txt");
                
                //show the form
                f.Visible = false;
                f.Show(this);
            }
            else
                LogThis.Info($"History.json was not found.");
        }

        /// <summary>
        /// The three folder buttons open the source, pre-conversion and converted folders.
        /// </summary>
        private void buttonViewSourceFolder_Click(object? sender, System.EventArgs e)
        {
            Utilities.OpenFolder(Utilities.sourceFolder);
        }

        private void buttonConvertFolder_Click(object? sender, System.EventArgs e)
        {
            Utilities.OpenFolder(Utilities.toConvertFolder);
        }

        private void buttonConvertedFolder_Click(object? sender, System.EventArgs e)
        {
            Utilities.OpenFolder(Utilities.convertedFolder);
        }

        /// <summary>
        /// Shows the issue report form modally.
        /// </summary>
        private void btnProblems_Click(object? sender, System.EventArgs e)
        {
            ReportIssueForm form = new ReportIssueForm();
            form.ShowDialog(this);
        }

        /// <summary>
        /// Counts checked rows across the whole list.
        /// </summary>
        private int Count_Checked()
        {
            return Utilities.VideoFiles.Count(v => v.Checked);
        }

        /// <summary>
        /// Prepares the next batch after a finished one: drops unprocessed rows whose files are
        /// gone, unlocks the grid, and checks up to BatchSize unprocessed rows. Returns false when
        /// nothing is left to check.
        /// </summary>
        public bool SelectNextBatch()
        {
            int batchSize = _settingsManager.Settings.BatchSize;
                        
            // 1) Prune any unprocessed, no‐longer‐on‐disk entries
            for (int i = Utilities.VideoFiles.Count - 1; i >= 0; i--)
            {
                var v = Utilities.VideoFiles[i];
                if (!v.Processed && !File.Exists(v.FullPath))
                {
                    Utilities.VideoFiles.RemoveAt(i);
                }
            }

            // 2) Allow edits again
            videoList.ReadOnly = false;
            videoList.Columns["Checked"].ReadOnly = false;

            // 3) Clear any previous checks
            foreach (var v in Utilities.VideoFiles.Where(v => !v.Processed))
                v.Checked = false;

            // 4) Re-select up to batchSize unprocessed
            int checkedCount = 0;
            // Rows are picked in list order. With batch size 2 and unprocessed rows A, B, C, only
            // A and B end up checked.
            foreach (var v in Utilities.VideoFiles.Where(v => !v.Processed))
            {
                v.Checked = true;
                if (++checkedCount >= batchSize)
                    break;
            }

            // 5) Re-enable the checkbox column for any freshly-loaded rows,
            //    but keep it disabled for everything already replaced.
            foreach (DataGridViewRow row in videoList.Rows)
            {
                if (row.DataBoundItem is VideoFile vf)
                {
                    // keep disabled if replaced == true, enable otherwise
                    row.Cells["Checked"].ReadOnly = vf.Replaced;
                }
            }

            // 6) Repaint
            videoList.Refresh();

            // 7) Return true if we found at least one unprocessed to scale
            return checkedCount > 0;
        }


        /// <summary>
        /// EnumerateFileSystemEntries is lazy, so Any stops at the first file or subfolder instead
        /// of listing the whole folder.
        /// </summary>
        public bool IsDirectoryEmpty(string path)
        {
            return !Directory.EnumerateFileSystemEntries(path).Any();
        }

        /// <summary>
        /// Writes to the status bar. Only the exact string "Red" gives a red background; null or
        /// any other value gives a transparent one.
        /// </summary>
        public void Display_Msg(string msg, string? colour = null)
        {
            if (colour == "Red")
                lblStatus.BackColor = Color.Red;
            else
                lblStatus.BackColor = Color.Transparent;

            lblStatus.ForeColor = Color.White;
            lblStatus.Text = msg;
        }

        #region Step box functions

        /// <summary>
        /// Returns the controls in one row of a layout table; in each step table row 0 is the
        /// title, row 1 the buttons and row 2 their captions.
        /// </summary>
        static List<Control> GetControlsInRow(TableLayoutPanel panel, int row)
        {
            return panel.Controls.Cast<Control>()
                .Where(c => panel.GetRow(c) == row)
                .ToList();
        }

        /// <summary>
        /// Enables everything in the button row, including the copy-mode check box in Step 2, and
        /// gives the table a 3D border and lighter background to mark it active.
        /// </summary>
        static void Activate_Step(TableLayoutPanel buttons)
        {
            // Enable the buttons on this panel:
            var toEnable = GetControlsInRow(buttons, 1);
            foreach (var ctrl in toEnable)
                ctrl.Enabled = true;

            // Show the 3D border to mark the “active” step
            buttons.BorderStyle = BorderStyle.Fixed3D;
            buttons.BackColor = Color.LightSlateGray;
        }

        static void Deactivate_Step(TableLayoutPanel buttons)
        {
            var toDisable = GetControlsInRow(buttons, 1);
            foreach (var ctrl in toDisable)
                ctrl.Enabled = false;

            // Hide the border for the inactive step
            buttons.BorderStyle = BorderStyle.None;
            buttons.BackColor = Color.SlateGray; 
        }

        // ‐- Call this whenever you switch user flows ‐-
        public void SetActiveBox(string boxName)
        {
            // Reset all step captions
            lblStep1.Text = "Step 1 - Find Large Videos";
            lblStep2.Text = "Step 2 - Prepare to Scale Videos";
            lblStep3.Text = "Step 3 - Scale Videos";
            switch (boxName)
            {
                case "Step1":
                    Activate_Step(tblButtons1);
                    // Activate_Step enables every control in the button row, so Cancel is turned
                    // back off here until a search actually starts.
                    buttonFindCancel.Enabled = false; // no search is running: Find turns it on
                    Deactivate_Step(tblButtons2);
                    Deactivate_Step(tblButtons3);
                    break;

                case "Step2":
                    lblStep1.Text += " ✓";
                    Deactivate_Step(tblButtons1);
                    Activate_Step(tblButtons2);
                    Deactivate_Step(tblButtons3);
                    break;

                case "Step3":
                    lblStep1.Text += " ✓";
                    lblStep2.Text += " ✓";
                    Deactivate_Step(tblButtons1);
                    Deactivate_Step(tblButtons2);
                    Activate_Step(tblButtons3);
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Native DWM call used in InitializeUI; the returned result is not checked.
        /// </summary>
        [DllImport("dwmapi.dll", EntryPoint = "DwmSetWindowAttribute")]
        public static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int attrValue, int attrSize);

        /// <summary>
        /// Release notes are read from an embedded RTF resource and shown modally.
        /// </summary>
        private void btnReleaseNotes_Click(object? sender, System.EventArgs e)
        {
            string content = Utilities.LoadEmbeddedRtf("VideoScaler.ReleaseNotes.rtf");
            Form f = new TextFileViewer(content, "Release Notes", "rtf");
            f.ShowDialog(this);
        }

        private async Task Restore_Form()
        {
            // Normal first, then Show once the window manager has restored the window (Mono reads
            // the state from the window manager; Show on a window still reported Minimized
            // minimizes it again, and Resize hides it).
            WindowState = FormWindowState.Normal;
            // The short delay gives the window manager time to report the Normal state before Show
            // is called.
            await Task.Delay(100);
            Show();
            // Reset the icon back to the Application.
            notifyIcon.Icon = Icon;
            notifyIcon.Visible = false;
            Refresh();
        }

        /// <summary>
        /// One logger for this class, named after the declaring type.
        /// </summary>
        private static readonly ILog LogThis = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public static bool done = false;

        /// <summary>
        /// Runs while closing: for every listed video, the pre-conversion copy is moved back when
        /// the original path is empty or deleted when the original still exists, and any converted
        /// output is deleted. An exception on one row is logged and the loop goes on to the next.
        /// </summary>
        private void Early_Exit_Cleanup()
        {
            LogThis.Debug("Entering Early_Exit_Cleanup.");
            Display_Msg("Exiting with unfinished work.  Cleaning up now.");

            foreach (var v in Utilities.VideoFiles)
            {
                var fileName = v.Filename;
                var originPath = v.FullPath;
                string targetFile = Path.Combine(Utilities.toConvertFolder, fileName);
                string convertedFile = Path.Combine(Utilities.convertedFolder, Path.GetFileNameWithoutExtension(fileName) + Utilities.fileExtension);

                try
                {
                    if (File.Exists(targetFile))
                    {
                        // A missing original means the video was moved rather than copied, so the
                        // pre-conversion file is the only copy and must go back instead of being
                        // deleted.
                        if(!File.Exists(originPath))
                        {
                            Utilities.MoveFile(targetFile, originPath);
                            LogThis.Debug($"Moved file: {targetFile} back to {originPath}");
                        }
                        else
                        {
                            Utilities.Delete_File(targetFile);
                            LogThis.Debug($"Deleted file: {targetFile}");
                        
                        }
                    }
                    if (File.Exists(convertedFile))
                    {
                        Utilities.Delete_File(convertedFile);
                        LogThis.Debug($"Deleted file: {convertedFile}");
                    }
                }
                catch (Exception ex)
                {
                    LogThis.Debug($"Exception has occurred: {ex.Message}");
                }
            }
        }

        #region Licensing
        /// <summary>
        /// Works out the license state at startup in three branches: debug mode, one fixed
        /// developer user name, and everyone else. New installs get a trial, active licenses are
        /// applied, and expired ones open registration.
        /// </summary>
        private async Task Get_LicenseStatus()
        {
            // Developer (debug) mode bypass:
            if (Utilities.IsDebugMode())
            {
                Licensing.License_Check();
                switch (Utilities.licenseStatus)
                {
                    case "New":
                        await Setup_Trial();
                        // Setup_Trial sets the status to Expired when a trial was already used, so
                        // registration is offered at once instead of showing the trial button.
                        if (Utilities.licenseStatus == "Expired")
                        {
                            Register_Product();
                            return;
                        }
                        ConfigureRegisterButton(true, "Year 1", 25.00m);
                        break;
                    case "Active":
                        ApplyLicense(Utilities.licenseType, "Active");
                        if (Utilities.licenseType == "Trial") ConfigureRegisterButton(true, "Year 1", 25.00m);
                        else ConfigureRegisterButton(false);
                        break;
                    case "Expired":
                        ApplyLicense(Utilities.licenseType, "Expired");
                        Register_Product();
                        return;
                }

                Set_Window_Title();
            }
            // Claim the developer license (only for the developer's user name):
            else if (Utilities.UserName == "evmevan")
            {
                Licensing.License_Check();
                // Check for existing developer license
                var userData = Cryptography.Get_UserData();
                // The stored developer license is kept only when the status is Active, the type is
                // Lifetime, and the stored user data has at least three fields matching the
                // expected values; otherwise the license files are rebuilt.
                bool validDeveloperLicense = ((Utilities.licenseStatus == "Active") &&
                                              (Utilities.licenseType == "Lifetime") &&
                                              (userData != null) &&
                                              (userData.Count >= 3) &&
                                              (userData[0] == "developer@local") &&
                                              (userData[1] == "evmevan") &&
                                              (userData[2] == "Developer"));

                if (!validDeveloperLicense)
                {
                    await Setup_DeveloperLicense();
                }
                else
                    ApplyLicense("Lifetime", "Active");
                ConfigureRegisterButton(false);
            }
            // Handle other users normally:
            else
            {
                Licensing.License_Check();
                switch (Utilities.licenseStatus)
                {
                    case "New":
                        await Setup_Trial();
                        if (Utilities.licenseStatus == "Expired")
                        {
                            Register_Product();
                            return;
                        }
                        ConfigureRegisterButton(true, "Year 1", 25.00m);
                        break;
                    case "Active":
                        ApplyLicense(Utilities.licenseType, "Active");
                        if (Utilities.licenseType == "Trial") ConfigureRegisterButton(true, "Year 1", 25.00m);
                        else ConfigureRegisterButton(false);
                        break;
                    // Unlike the debug branch, this case falls through to the end of the method,
                    // and the title is left to ApplyLicense and Register_Product.
                    case "Expired":
                        ApplyLicense(Utilities.licenseType, "Expired");
                        Register_Product();
                        break;
                }   
            }             
        }

        /// <summary>
        /// Shows the registration dialog. Success is read from Utilities.licensedUser afterwards,
        /// not from the dialog result; on success the license is applied and a Year 1 license sets
        /// the batch size to 3.
        /// </summary>
        private void Register_Product()
        {
            string licenseType;
            decimal price;

            if (Utilities.licenseType == "Trial")
            {
                licenseType = "Year 1";
                price = 25.00m;
            }
            else
            {
                licenseType = "Annual";
                price = 25.00m;
            }

            var regForm = new RegisterForm(price, licenseType);
            regForm.ShowDialog(this);

            if (Utilities.licensedUser)
            {
                Utilities.licenseType = licenseType;
                Utilities.licenseStatus = "Active";
                Utilities.titleAddOn = " (Registered Copy)";

                if (licenseType == "Year 1")
                {
                    _settingsManager.Settings.BatchSize = 3; // Year 1 users get up to 3 videos per batch
                    _settingsManager.Save();
                    LogThis.Info("Year 1 license granted. Batch size set to 3.");
                }
                ConfigureRegisterButton(false);
                Set_Window_Title();
            }
            else
            {
                // An expired user who closes the dialog without registering is shut out by exiting
                // the whole application.
                if (Utilities.licenseStatus == "Expired") Application.Exit(); // Close the app as expired
            }
        }

        /// <summary>
        /// Shows or hides the Register button and stores the type and price that btnRegister_Click
        /// applies after a successful registration.
        /// </summary>
        private void ConfigureRegisterButton(bool visible, string licenseType = "", decimal price = 0)
        {
            btnRegister.Visible = visible;
            _registerLicenseType = licenseType;
            _registerPrice = price;
        }
        private string _registerLicenseType = "";
        private decimal _registerPrice = 0.00m;


        /// <summary>
        /// Deletes any existing license files and creates a fresh Lifetime license, then applies
        /// it.
        /// </summary>
        private async Task Setup_DeveloperLicense()
        {
            Cryptography.Delete_Licensing_Files();
            await Licensing.Create_License("Lifetime", "developer@local", "Developer");
            ApplyLicense("Lifetime", "Active");
        }

        /// <summary>
        /// Writes the license type and status into Utilities and refreshes the title from them.
        /// </summary>
        private void ApplyLicense(string type, string status)
        {
            Utilities.licenseType = type;
            Utilities.licenseStatus = status;
            Set_Window_Title();
        }

        /// <summary>
        /// Both arguments are ignored; Register_Product picks its own type and price, and the
        /// result is Utilities.licensedUser.
        /// </summary>
        private bool ShowRegistration(decimal price, string licenseType)
        {
            Register_Product();
            return Utilities.licensedUser;
        }

        /// <summary>
        /// Both flags are cleared first, so only the license call below can set trialGranted. A
        /// granted trial limits batches to 1 and saves that; otherwise the outcome is expired, or a
        /// warning followed by exiting the app.
        /// </summary>
        private async Task Setup_Trial()
        {
            Utilities.trialGranted = false;
            Utilities.licensedUser = false;

            // create_license will now call Licensing.ShowTrialMessage when appropriate.
            await Licensing.Create_License("Trial", "anonymous@trial.example", "Trial User");

            if (Utilities.trialGranted)
            {
                // Apply the trial.
                Utilities.licenseType = "Trial";
                Utilities.licenseStatus = "Active";
                Utilities.titleAddOn = " (Trial Copy)";
                _settingsManager.Settings.BatchSize = 1;
                _settingsManager.Save();
                Set_Window_Title();
            }
            else
            {
                if (Licensing.TrialAlreadyUsed)
                {
                    // Trial already used: enforce registration by setting status to Expired.
                    Utilities.licenseStatus = "Expired";
                    Utilities.licenseType = "Trial";
                    // (Do not show a modal message here.)
                }
                else if (Licensing.TrialRegistrationUnavailable)
                {
                    // A true network error occurred.
                    System.Windows.Forms.MessageBox.Show(
                        "Unable to register a trial. Please check your internet connection and try again.",
                        "VideoScaler Licensing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Application.Exit();
                }
                else
                {
                    // Fallback for any other unexpected situation.
                    System.Windows.Forms.MessageBox.Show(
                        "A trial license could not be confirmed. VideoScaler will close.",
                        "VideoScaler Licensing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Application.Exit();
                }
            }
        }


        /// <summary>
        /// The title shows the version and license state. For trials, remaining = 10 minus
        /// operations used: with 3 used it reads "7 operations remaining".
        /// </summary>
        public void Set_Window_Title()
        {
            string licenseAddon = "";
            if (Utilities.licenseType == "Trial")
            {
                int remaining = 10 - Licensing.Get_TrialOperationsUsed();
                licenseAddon = $" (Trial Copy - {remaining} operations remaining)";
            }
            else
            {
                licenseAddon = " (Registered Copy)";
            }
            // Use the version number stored in Utilities.
            Text = $"VideoScaler V{Utilities.appVersion}{licenseAddon}";
        }

        /// <summary>
        /// Applies the type stored by ConfigureRegisterButton only when registration succeeded,
        /// then hides the button.
        /// </summary>
        private void btnRegister_Click(object? sender, EventArgs e)
        {
            bool reg = ShowRegistration(_registerPrice, _registerLicenseType);
            if (!reg) return; // User cancels registration

            ApplyLicense(_registerLicenseType, "Active");
            ConfigureRegisterButton(false);
        }
        #endregion

        /// <summary>
        /// Renderer for the Open drop-down: the background is cleared to slate grey and item text
        /// is always white, including on hover.
        /// </summary>
        private class ViewDropDownRenderer : ToolStripSystemRenderer
        {
            protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
            {
                e.Graphics.Clear(Color.SlateGray);
            }

            protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
            {
                // Only the colour is changed; base still draws the text with its usual layout and
                // state handling.
                e.TextColor = Color.White;
                base.OnRenderItemText(e);
            }
        }

    }
}
