using System.Diagnostics;
using System.Net;
using System.Reflection;
using LibVLCSharp.Shared;
using Microsoft.Web.WebView2.WinForms;
using VideoScaler;

namespace VideoScaler.Tests;

/// <summary>
/// The program's screens and tools (jobs 3 and 11 to 23), reached as a user reaches them: the
/// program started by Program.Main, a Year 1 licence bought through RegisterForm from the billing
/// stand-in, then the main window's own buttons and menus.
/// </summary>
public class ScreensTests
{
    private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

    private static void RunProgram(Func<Task> script) =>
        Ui.Run(script, () => typeof(ResizerForm).Assembly.GetType("VideoScaler.Program")!
            .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, null));

    /// <summary>
    /// Starts the program with the settings given, buys a Year 1 licence in the registration
    /// window that the refused trial opens (this test marking the order paid at checkout), and
    /// runs the script on the main window once it is ready; then closes the program.
    /// </summary>
    private static void RunLicensed(Func<ResizerForm, Task> script, Action<AppSettings>? settings = null)
    {
        TestEnvironment.Reset();
        TestEnvironment.WriteSettings(settings);
        File.WriteAllText(StandInLog, "");
        Environment.SetEnvironmentVariable("VIDEOSCALER_STANDIN_LOG", StandInLog);
        using var api = StandIn.Api();
        RunProgram(async () =>
        {
            RegisterForm register = await Ui.Form<RegisterForm>();
            register.Field<WebView2>("wvBrowser").NavigationStarting += (s, e) =>
            {
                if (e.Uri.Contains("/checkout/"))
                    using (var web = new WebClient { Headers = { [HttpRequestHeader.ContentType] = "application/json" } })
                        web.UploadString("http://127.0.0.1:5080/test/orders/" + e.Uri.Split('/').Last() + "/paid",
                            "{\"name\": \"Pat Buyer\", \"email\": \"pat@example.com\"}");
            };
            register.Field<PictureBox>("btnStart").PerformClick();
            await Ui.Until(() => Utilities.licensedUser, what: "the bought licence");
            register.Close();

            ResizerForm main = Application.OpenForms.OfType<ResizerForm>().Single();
            await Ui.Until(() => Status(main) == "Ready", what: "the main window");
            try
            {
                await script(main);
            }
            finally
            {
                main.Close();
                if (!main.IsDisposed) Application.ExitThread();
            }
        });
    }

    /// <summary>What the command stand-ins (explorer.exe, xdg-open) were asked, one line each.</summary>
    private static readonly string StandInLog = Path.Combine(Path.GetDirectoryName(Utilities.appDataPath)!, "standins.log");

    private static string Status(Form form) => form.Field<ToolStripStatusLabel>("lblStatus").Text;

    private static bool IsRed(Form form) => form.Field<ToolStripStatusLabel>("lblStatus").BackColor == Color.Red;

    private static void Click(ToolStripItem item) => item.PerformClick();

    /// <summary>
    /// Clicks what opens a modal window, uses the window, and returns once the click's handler has
    /// returned (the window is closed here if the use left it open).
    /// </summary>
    private static async Task Modal<T>(Form owner, Action click, Action<T> use) where T : Form
    {
        bool returned = false;
        owner.BeginInvoke(new Action(() => { click(); returned = true; }));
        T form = await Ui.Form<T>();
        try
        {
            use(form);
        }
        finally
        {
            if (!form.IsDisposed && form.Visible) form.Close();
            await Ui.Until(() => returned, what: typeof(T).Name + " to close");
        }
    }

    /// <summary>Source videos for a search that finds everything (threshold 0 MB).</summary>
    private static void Videos(params string[] names)
    {
        foreach (string name in names)
            TestEnvironment.MakeVideo(Path.Combine(TestEnvironment.Folder("Source"), name), seconds: 3);
    }

    /// <summary>Step 1 (after Back when a search was listed): Find, until its result is shown.</summary>
    private static async Task Find(ResizerForm main, int expected)
    {
        if (!main.buttonFind.Enabled) main.buttonBack.PerformClick();
        main.buttonFind.PerformClick();
        await Ui.Until(() => Status(main).Contains(" larger than "), what: "the search");
        Assert.Equal(expected, Utilities.VideoFiles.Count);
    }

    /// <summary>Right-clicks a row of the grid as the user does, and returns the menu it opens.</summary>
    private static ContextMenuStrip RightClick(ResizerForm main, int row)
    {
        Rectangle cell = main.videoList.GetRowDisplayRectangle(row, true);
        var click = new MouseEventArgs(MouseButtons.Right, 1, cell.X + 100, cell.Y + cell.Height / 2, 0);
        foreach (string press in new[] { "OnMouseDown", "OnMouseUp" })
            typeof(Control).GetMethod(press, Private)!.Invoke(main.videoList, new object[] { click });
        // Mono keeps every ToolStrip in ToolStripManager's list: the visible context menu is the one.
        var strips = (List<WeakReference>)typeof(ToolStripManager).GetField("toolstrips", BindingFlags.Static | BindingFlags.NonPublic)!.GetValue(null);
        return strips.Select(w => w.Target).OfType<ContextMenuStrip>().Last(m => m.Visible);
    }

    private static ToolStripItem MenuItem(ContextMenuStrip menu, string text) =>
        menu.Items.Cast<ToolStripItem>().Single(i => i.Text == text);

    [Fact]
    public void Settings_FromTheToolbar_SavesTheChoices_AndTheMainWindowSearchesWithThem()
    {
        RunLicensed(async main =>
        {
            Videos("alpha.mkv");
            await Find(main, 1);
            await Modal<SettingsForm>(main, () => Click(main.btnSettings), settings =>
            {
                Assert.Equal(new[] { "1", "2", "3" }, settings.Field<ComboBox>("ddlBatchSize").Items.Cast<string>());
                settings.Field<ComboBox>("ddlPreset").SelectedItem = "Fast 480p30";
                Assert.Equal("720", settings.Field<TextBox>("tbWidth").Text);
                Assert.Equal("480", settings.Field<TextBox>("tbHeight").Text);
                Assert.Equal("160", settings.Field<ComboBox>("ddlAudioBitRate").SelectedItem);
                settings.Field<ComboBox>("ddlLogLevel").SelectedItem = "Debug";
                Assert.Equal(log4net.Core.Level.Debug, ((log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository()).Root.Level);
                settings.Field<ComboBox>("ddlBatchSize").SelectedItem = "2";
                settings.Field<ComboBox>("ddlThreads").SelectedItem = "2";
                settings.Field<ComboBox>("ddlQuality").SelectedItem = "20.5";
                settings.Field<ComboBox>("ddlExtensions").SelectedItem = "*.mkv";
                settings.Field<CheckBox>("cbNotifications").Checked = true;
                settings.Field<TextBox>("tbMaxFileSize").Text = "1";
                settings.Field<PictureBox>("btnSave").PerformClick();
            });
            // The listed results are searched again with the new threshold: the 3 s video is smaller.
            await Ui.Until(() => Status(main) == "No videos larger than 1 MB were found.", what: "the new search");
            Assert.Equal(".mp4", Utilities.fileExtension);
            Assert.True(Utilities.enableNotifications);
        }, s => s.MaxFileSize = 0);

        var saved = new SettingsManager(Utilities.settingsPath);
        // Loaded while another program has the file open for reading.
        using (new FileStream(Utilities.settingsPath, FileMode.Open, FileAccess.Read, FileShare.Read))
            Assert.True(saved.Load());
        AppSettings a = saved.Settings;
        Assert.Equal(("Fast 480p30", 720, 480, 160, 20.5, 2, 2, "*.mkv", "Debug", true, 1),
            (a.PresetName, a.Width, a.Height, a.AudioBitrate, a.Quality, a.BatchSize, a.Threads, a.FileExtensions, a.LogLevel, a.EnableNotifications, a.MaxFileSize));
    }

    /// <summary>Leaves a box as the user does: its Validating runs; true if the box refused.</summary>
    private static bool Leave(TextBox box)
    {
        var e = new System.ComponentModel.CancelEventArgs();
        typeof(Control).GetMethod("OnValidating", Private)!.Invoke(box, new object[] { e });
        return e.Cancel;
    }

    private static void RunSettingsForm(SettingsManager manager, Action<SettingsForm> use) => Ui.Run(async () =>
    {
        var form = new SettingsForm(manager);
        form.Show();
        await Ui.Until(() => form.Visible, what: "the settings window");
        use(form);
        form.Close();
    });

    [Fact]
    public void Settings_RefuseMissingOrRepeatedFolders_AThresholdNotWhole_AndAWidthOrHeightNotPositive()
    {
        TestEnvironment.Reset();
        SettingsManager manager = TestEnvironment.WriteSettings();
        RunSettingsForm(manager, form =>
        {
            string saved = File.ReadAllText(Utilities.settingsPath);
            TextBox source = form.Field<TextBox>("tbSourceFolder"), threshold = form.Field<TextBox>("tbMaxFileSize");
            string folder = source.Text;
            void Refused(string message)
            {
                form.Field<PictureBox>("btnSave").PerformClick();
                Assert.True(form.Visible);
                Assert.Equal(message, Status(form));
                Assert.True(IsRed(form));
            }

            source.Text = "";
            Assert.True(Leave(source));
            Assert.Equal("A folder must be selected.", Status(form));
            Refused("All folder paths are required and must all be different.");
            source.Text = form.Field<TextBox>("tbConvertedFolder").Text;
            Refused("All folder paths are required and must all be different.");
            source.Text = folder;
            threshold.Text = "12.5";
            Refused("Large video threshold must be a whole number.");
            threshold.Text = "850";

            foreach (var (box, message) in new[] { ("tbWidth", "Width must be a positive integer."), ("tbHeight", "Height must be a positive integer.") })
                foreach (string text in new[] { "0", "wide" })
                {
                    TextBox size = form.Field<TextBox>(box);
                    string before = size.Text;
                    size.Text = text;
                    Refused(message); // Save, the box not left
                    Assert.True(Leave(size));
                    Assert.Equal(message, Status(form));
                    Assert.True(IsRed(form));
                    size.Text = before;
                }
            Assert.Equal(saved, File.ReadAllText(Utilities.settingsPath));
        });
    }

    [Fact]
    public void Settings_KeepThePresetsAspectRatio_AndGiveATrialABatchOfOne()
    {
        TestEnvironment.Reset();
        Utilities.licenseType = "Trial";
        SettingsManager manager = TestEnvironment.WriteSettings(s => s.BatchSize = 3);
        RunSettingsForm(manager, form =>
        {
            Assert.Equal(new[] { "1" }, form.Field<ComboBox>("ddlBatchSize").Items.Cast<string>());
            TextBox width = form.Field<TextBox>("tbWidth"), height = form.Field<TextBox>("tbHeight");
            // H.264 MKV 720p30 is 1280 x 720: 1000 wide is 562.5 high, rounded to the even 562.
            width.Text = "1000";
            Assert.False(Leave(width));
            Assert.Equal("562", height.Text);
            Assert.Equal("Height adjusted because width changed, to maintain aspect ratio.", Status(form));
            Assert.False(IsRed(form));
            height.Text = "720";
            Assert.False(Leave(height));
            Assert.Equal("1280", width.Text);
            form.Field<PictureBox>("btnSave").PerformClick();
        });

        var saved = new SettingsManager(Utilities.settingsPath);
        Assert.True(saved.Load());
        Assert.Equal((1, 1280, 720), (saved.Settings.BatchSize, saved.Settings.Width, saved.Settings.Height));
    }

    [Fact]
    public void History_ReportsEveryScaling_NewestFirst_WithItsReductionAndTheTotals_AndNothingWithoutHistory()
    {
        RunLicensed(async main =>
        {
            var history = main.Field<ToolStripButton>("buttonViewHistory");
            Click(history);
            Assert.Empty(Application.OpenForms.OfType<TextFileViewer>());
            Assert.False(File.Exists(Path.Combine(Utilities.appDataPath, "temp.txt")));

            // Saved as Resize saves each finished scaling.
            Utilities.Save_History(new Utilities.conversionHistory { conversionDate = new DateTime(2026, 1, 5), fileName = "older.mkv",
                originalSize = "1000 MB", newSize = "400 MB", handbrakeProfile = "H.264 MKV 720p30", timeToConvert = "00:01:10" });
            Utilities.Save_History(new Utilities.conversionHistory { conversionDate = new DateTime(2026, 3, 9), fileName = "newer.mkv",
                originalSize = "1048 MB", newSize = "524 MB", handbrakeProfile = "H.264 MKV 720p30", timeToConvert = "00:00:50" });
            Click(history);
            TextFileViewer viewer = await Ui.Form<TextFileViewer>();
            string report = viewer.rtbFile.Text;
            viewer.Close();

            Assert.Equal("Video Scaling History", viewer.Text);
            Assert.True(report.IndexOf("newer.mkv") < report.IndexOf("older.mkv"));
            Assert.Contains("Original Size:\t\t1048 MB\nNew Size:\t\t524 MB", report);
            Assert.Contains("Reduction Achieved:\t50%", report);
            Assert.Contains("Reduction Achieved:\t60%", report);
            Assert.Contains("Scaling operations to date:\t2", report);
            Assert.Contains("Overall scaling reduction:\t54.88%", report);
            // 2048 MB scaled to 924 MB: 1124 MB saved.
            Assert.Contains("Total disk space savings:\t1.1 GB", report);
        });
    }

    [Fact]
    public void Exceptions_AddedFromTheGridMenu_AreSkippedByFind_UntilRemovedInTheExceptionsWindow()
    {
        RunLicensed(async main =>
        {
            Videos("alpha.mkv", "beta.mkv");
            await Find(main, 2);
            int row = Utilities.VideoFiles.ToList().FindIndex(v => v.Filename == "alpha.mkv");
            string alpha = Utilities.VideoFiles[row].FullPath;
            ContextMenuStrip menu = RightClick(main, row);
            Click(MenuItem(menu, "&Add Exception"));
            menu.Close();

            Assert.Equal(new[] { alpha }, File.ReadAllLines(Utilities.exceptionPath));
            Assert.Equal(new[] { "beta.mkv" }, Utilities.VideoFiles.Select(v => v.Filename));
            Assert.Equal($"{alpha} was added to the exception list.", Status(main));
            await Find(main, 1);

            await Modal<ExceptionsForm>(main, () => Click(main.btnExceptions), exceptions =>
            {
                var grid = exceptions.Field<DataGridView>("dgvExceptions");
                Assert.Equal(new[] { "alpha.mkv" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
                grid.Rows[0].Selected = true;
                exceptions.Field<PictureBox>("btnRemoveSelected").PerformClick();
                Assert.Equal(0, grid.Rows.Count);
                exceptions.Close();
            });
            Assert.Empty(File.ReadAllLines(Utilities.exceptionPath));
            await Find(main, 2);
        }, s => s.MaxFileSize = 0);
    }

    [Fact]
    public void ExceptionsWindow_DropsEntriesWithoutAFolder_AndRemoveAllDeletesTheList()
    {
        TestEnvironment.Reset();
        Utilities.Check_Windows11();
        string kept = Path.Combine(TestEnvironment.Folder("Source"), "kept.mkv");
        File.WriteAllLines(Utilities.exceptionPath, new[] { kept, "nofolder.mkv" });
        Utilities.Load_Exceptions();
        Ui.Run(async () =>
        {
            var exceptions = new ExceptionsForm(null!);
            exceptions.Show();
            await Ui.Until(() => exceptions.Visible);
            Assert.Equal(new[] { kept }, File.ReadAllLines(Utilities.exceptionPath));
            Assert.Equal(new[] { kept }, Utilities.exceptions);

            exceptions.Field<PictureBox>("btnRemoveAll").PerformClick();
            Assert.Equal("All exceptions have been removed.", Status(exceptions));
            Assert.Equal(0, exceptions.Field<DataGridView>("dgvExceptions").Rows.Count);
            exceptions.Close();
        });
        Assert.False(File.Exists(Utilities.exceptionPath));
        Assert.Empty(Utilities.exceptions);
    }

    [Fact]
    public void GridMenu_PlaysTheVideoInThePlayerWindow_AndDeletesAVideoWithItsWorkingCopy()
    {
        RunLicensed(async main =>
        {
            Videos("alpha.mkv", "beta.mkv");
            await Find(main, 2);
            // Each row is right-clicked once: under Mono a second click on the current cell starts
            // editing it (EditOnF2 notwithstanding), and a row deleted while edited hands its text
            // to the row that takes its place.
            int alpha = Utilities.VideoFiles.ToList().FindIndex(v => v.Filename == "alpha.mkv");
            ContextMenuStrip menu = RightClick(main, alpha);
            Assert.True(MenuItem(menu, "Play &Video").Enabled);
            Click(MenuItem(menu, "Play &Video"));
            menu.Close();

            PlayVideo player = await Ui.Form<PlayVideo>();
            var mediaPlayer = player.Field<MediaPlayer>("_mediaPlayer");
            var slider = player.Field<TrackBar>("trackVideo");
            Assert.Equal("alpha.mkv", player.Text);
            await Ui.Until(() => mediaPlayer.VoutCount == 1 && slider.Value > 0, what: "the video and its slider");
            // The video is drawn in the player window's own VideoView.
            Assert.Equal((uint)player.Field<Control>("videoViewer").Handle.ToInt64(), mediaPlayer.XWindow);
            // The slider dragged to 37 % of its track and released there: the video goes to 37 %.
            mediaPlayer.SetPause(true);
            var drag = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
            player.Call("trackVideo_MouseDown", slider, drag);
            slider.Value = slider.Maximum * 37 / 100;
            player.Call("trackVideo_MouseUp", slider, drag);
            await Ui.Until(() => Math.Abs(mediaPlayer.Time - mediaPlayer.Length * 37 / 100) < mediaPlayer.Length / 50, 10, "the seek");
            player.Close();

            string beta = Path.Combine(Utilities.sourceFolder, "beta.mkv"), betaCopy = Path.Combine(Utilities.toConvertFolder, "beta.mkv");
            File.Copy(beta, betaCopy);
            menu = RightClick(main, 1 - alpha);
            Click(MenuItem(menu, "&Delete Video"));
            menu.Close();
            Assert.False(File.Exists(beta) || File.Exists(betaCopy));
            Assert.Equal(new[] { "alpha.mkv" }, Utilities.VideoFiles.Select(v => v.Filename));
            Assert.Equal("Video was deleted.", Status(main));
        }, s => s.MaxFileSize = 0);
    }

    [Fact]
    public void GridMenu_PlaysTheWorkingCopy_OrTheConvertedVideo_WhenTheOriginalIsGone_AndNothingWithoutAVideo()
    {
        RunLicensed(async main =>
        {
            Videos("alpha.mkv");
            await Find(main, 1);
            VideoFile video = Utilities.VideoFiles[0];
            string working = Path.Combine(Utilities.toConvertFolder, "alpha.mkv"), converted = Path.Combine(Utilities.convertedFolder, "alpha.mkv");
            foreach (string moved in new[] { working, converted })
            {
                File.Move(File.Exists(video.FullPath) ? video.FullPath : working, moved);
                ContextMenuStrip menu = RightClick(main, 0);
                Click(MenuItem(menu, "Play &Video"));
                menu.Close();
                PlayVideo player = await Ui.Form<PlayVideo>();
                Assert.Equal(moved, Utilities.videoPath);
                player.Close();
            }

            File.Delete(converted);
            ContextMenuStrip gone = RightClick(main, 0);
            Assert.False(MenuItem(gone, "Play &Video").Enabled);
            gone.Close();
        }, s => s.MaxFileSize = 0);
    }

    [Fact]
    public void ViewLog_OpensTheChosenDaysLog()
    {
        RunLicensed(async main =>
        {
            var ddlLog = main.Field<ToolStripComboCaption>("ddlLog");
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            Assert.Equal(new[] { "<Select>", today + ".log" }, ddlLog.Items.Cast<string>());
            ddlLog.SelectedIndex = 1;

            TextFileViewer viewer = await Ui.Form<TextFileViewer>();
            Assert.Equal("Log Details: " + today, viewer.Text);
            Assert.Contains("Application Start", viewer.rtbFile.Text);
            Assert.Equal(0, ddlLog.SelectedIndex);
            viewer.Close();
        });
    }

    [Fact]
    public void ReleaseNotes_ShowsTheNotesEmbeddedInTheProgram()
    {
        RunLicensed(main => Modal<TextFileViewer>(main, () => Click(main.Field<ToolStripButton>("btnReleaseNotes")), notes =>
        {
            Assert.Equal("Release Notes", notes.Text);
            Assert.Contains("VideoScaler V2.2 - Release Notes", notes.rtbFile.Text);
            notes.Close();
        }));
    }

    [Fact]
    public void About_ShowsTheBuyer_TheLicenceKey_AndTheDaysLeft()
    {
        RunLicensed(main => Modal<About>(main, () => Click(main.btnAbout), about =>
        {
            Assert.Equal("pat@example.com", about.Field<Label>("lblEmail").Text);
            Assert.Equal("Pat Buyer", about.Field<Label>("lblUserName").Text);
            Assert.Equal($"{Cryptography.Get_LicenseData()![0]}  (License expires in: 365 days)", about.Field<Label>("lblLicenseKey").Text);
            // Mono draws no text that does not fit its label: the e-mail and name are seen, black
            // on white inside their borders.
            foreach (Label label in new[] { about.Field<Label>("lblEmail"), about.Field<Label>("lblUserName") })
            {
                using var picture = new Bitmap(label.Width, label.Height);
                label.DrawToBitmap(picture, new Rectangle(Point.Empty, label.Size));
                Assert.True(Enumerable.Range(2, label.Width - 4).Any(x => Enumerable.Range(2, label.Height - 4)
                    .Any(y => picture.GetPixel(x, y).GetBrightness() < 0.5f)), label.Name + " shows no text");
            }
            about.Close();
        }));
    }

    [Fact]
    public void ReportAProblem_MailsTheDescriptionWithTheNewestLog_AndSendsNothingWithoutADescription()
    {
        string outbox = Path.Combine(Path.GetTempPath(), "videoscaler-outbox-" + Guid.NewGuid().ToString("N"));
        using var mail = StandIn.Mail(outbox);
        RunLicensed(main => Modal<ReportIssueForm>(main, () => Click(main.Field<ToolStripButton>("btnProblems")), report =>
        {
            var send = report.Field<PictureBox>("btnSend");
            send.PerformClick();
            Assert.Equal("Please describe the problem before sending.", Status(report));
            Assert.True(IsRed(report));
            Assert.Empty(Directory.GetFiles(outbox));

            report.Field<TextBox>("tbDescription").Text = "Find stops on my network drive.";
            send.PerformClick();
            Assert.Equal("Your report was sent. Thank you.", Status(report));
            Assert.False(IsRed(report));
            report.Close();
        }));

        string message = File.ReadAllText(Directory.GetFiles(outbox).Single());
        Assert.Contains($"Subject: VideoScaler V{Utilities.appVersion} problem report from {Environment.UserName}", message);
        Assert.Contains("Find stops on my network drive.", message);
        Assert.Contains("Licence: Year 1 (Active)", message);
        Assert.Contains($"filename={DateTime.Today:yyyy-MM-dd}.log", message);
        Directory.Delete(outbox, true);
    }

    [Fact]
    public void QueuedMail_IsSentWhenTheProgramStarts_AndTheQueueRemoved()
    {
        TestEnvironment.Reset();
        TestEnvironment.WriteSettings();
        string outbox = Path.Combine(Utilities.appDataPath, "outbox"), log = Path.Combine(Utilities.appDataPath, "attached.log");
        File.WriteAllText(log, "the log of the day");
        // Queued as Send_Mail queues a message while offline.
        typeof(Utilities).GetMethod("Queue_Mail", BindingFlags.Static | BindingFlags.NonPublic)!
            .Invoke(null, new object[] { "Queued report", "False", "Written offline.", log });
        Assert.True(File.Exists(Utilities.binMailQueuePath));

        using (var api = StandIn.Api())
        using (var mail = StandIn.Mail(outbox))
            RunProgram(async () => (await Ui.Form<RegisterForm>()).Close());

        Assert.False(File.Exists(Utilities.binMailQueuePath));
        string message = File.ReadAllText(Directory.GetFiles(outbox).Single());
        Assert.Contains("Subject: Queued report", message);
        Assert.Contains("Written offline.", message);
        Assert.Contains("filename=attached.log", message);
    }

    /// <summary>Noise, so that the scaled video is over 1 MB: Resize takes a 0 MB output for a failure.</summary>
    private static void NoisyVideo(string name)
    {
        Directory.CreateDirectory(Utilities.sourceFolder);
        TestEnvironment.Run("ffmpeg", "-loglevel error -y -f lavfi -i nullsrc=s=320x180:d=1:r=25,geq=random(1)*255:128:128 " +
            $"-f lavfi -i sine=duration=1 -shortest \"{Path.Combine(Utilities.sourceFolder, name)}\"");
    }

    /// <summary>Moves the found videos and scales them (Steps 2 and 3).</summary>
    private static async Task MoveAndScale(ResizerForm main)
    {
        main.buttonCopy.PerformClick();
        await Ui.Until(() => main.buttonResize.Enabled, what: "the move");
        main.buttonResize.PerformClick();
        await Ui.Until(() => main.buttonReplace.Enabled, what: "the scaling");
    }

    /// <summary>
    /// The program's resources (Properties.Resources) noting each sound read: PlaySound reads a
    /// sound, the only streams there, just to play it.
    /// </summary>
    private sealed class SoundLog : System.Resources.ResourceManager
    {
        public readonly List<string> Played = new();

        public SoundLog() : base("VideoScaler.Properties.Resources", typeof(ResizerForm).Assembly) { }

        protected override System.Resources.ResourceSet InternalGetResourceSet(System.Globalization.CultureInfo culture, bool createIfNotExists, bool tryParents) =>
            base.InternalGetResourceSet(culture, createIfNotExists, tryParents) is { } set ? new Noting(set, Played) : null!;

        private sealed class Noting(System.Resources.ResourceSet set, List<string> played) : System.Resources.ResourceSet
        {
            public override object GetObject(string name, bool ignoreCase)
            {
                object value = set.GetObject(name, ignoreCase);
                if (value is Stream) played.Add(name);
                return value;
            }
        }
    }

    [Fact]
    public void Sounds_ToggleWithTheirMessage_AndPlayAfterEachStep()
    {
        Type resources = typeof(ResizerForm).Assembly.GetType("VideoScaler.Properties.Resources")!;
        var sounds = new SoundLog();
        TestEnvironment.SetStatic(resources, "resourceMan", sounds);
        try
        {
            RunLicensed(async main =>
            {
                var sound = main.Field<ToolStripButton>("buttonSound");
                Click(sound);
                Assert.True(Utilities.soundEnabled);
                Assert.Equal("Sounds are ON", Status(main));
                NoisyVideo("alpha.mkv");
                await Find(main, 1);
                await MoveAndScale(main);
                main.buttonReplace.PerformClick();
                await Ui.Until(() => Utilities.videosReplaced, what: "the replacement");
                Assert.Equal(new[] { "blip", "thunk", "pluck", "crowd" }, sounds.Played);
                Click(sound);
                Assert.False(Utilities.soundEnabled);
                Assert.Equal("Sounds are OFF", Status(main));
            }, s => s.MaxFileSize = 0);
        }
        finally
        {
            TestEnvironment.SetStatic(resources, "resourceMan", null!);
        }
    }

    [Fact]
    public void Notifications_AfterAScaledBatch_ShowAToastPerScaledVideo()
    {
        RunLicensed(async main =>
        {
            NoisyVideo("alpha.mkv");
            await Find(main, 1);
            await MoveAndScale(main);
            VideoFile video = Utilities.VideoFiles[0];
            Assert.StartsWith("Converted in:", video.Status);
            Assert.Contains($"Toast: Video Scaling completed | alpha.mkv | Original Size: {video.OriginalSize} -> New Size: {video.FinalSize}", TestEnvironment.TodayLog());
            main.buttonReplace.PerformClick();
            await Ui.Until(() => Utilities.videosReplaced, what: "the replacement");
        }, s => { s.MaxFileSize = 0; s.EnableNotifications = true; });
    }

    [Fact]
    public void Minimizing_HidesTheWindowToTheTrayIcon_AndItsClickRestoresIt()
    {
        string ready = Path.Combine(Path.GetDirectoryName(Utilities.appDataPath)!, "wm-ready");
        File.Delete(ready);
        // Windows are minimized by the desktop's window manager: openbox, on the test's display.
        using var windowManager = Process.Start(new ProcessStartInfo("openbox", $"--sm-disable --startup \"touch '{ready}'\"") { UseShellExecute = false })!;
        try
        {
            RunLicensed(async main =>
            {
                await Ui.Until(() => File.Exists(ready), what: "the window manager");
                var icon = main.Field<NotifyIcon>("notifyIcon");
                Assert.False(icon.Visible);
                main.WindowState = FormWindowState.Minimized;
                await Ui.Until(() => !main.Visible && icon.Visible, what: "the tray icon");

                // A click on the icon brings the window back, and it stays, whole; the icon goes.
                icon.Call("OnClick", EventArgs.Empty);
                await Task.Delay(1000);
                Assert.True(main.Visible && main.WindowState == FormWindowState.Normal && !icon.Visible, $"shown: {main.Visible}, {main.WindowState}");
                Assert.True(main.Field<ToolStripButton>("btnSettings").Visible);
            });
        }
        finally
        {
            windowManager.Kill();
            windowManager.WaitForExit();
        }
    }

    [Fact]
    public void OpenFolder_OpensEachOfTheThreeFoldersInExplorer()
    {
        RunLicensed(main =>
        {
            foreach (string item in new[] { "tsOpenSourceFolder", "tsOpenToConvert", "tsConverted" })
                Click(main.Field<ToolStripMenuItem>(item));
            return Ui.Until(() => File.ReadAllLines(StandInLog).Length == 3, what: "Explorer");
        });

        // Each opens in a process of its own: the order they note is theirs.
        Assert.Equal(new[] { "Source", "ToConvert", "Converted" }.Select(f => "explorer " + TestEnvironment.Folder(f)).OrderBy(l => l),
            File.ReadAllLines(StandInLog).OrderBy(l => l));
    }

    [Fact]
    public void ProductsMenu_AndAboutLinks_OpenTheirAddresses()
    {
        RunLicensed(async main =>
        {
            var products = main.Field<ToolStripDropDownButton>("tsbNORROVOProducts").DropDownItems.OfType<ToolStripMenuItem>().ToList();
            products.ForEach(Click);
            await Modal<About>(main, () => Click(main.btnAbout), about =>
            {
                foreach (string link in new[] { "LinkIcons8", "linkPrivacy", "linkTerms" })
                {
                    var label = about.Field<LinkLabel>(link);
                    typeof(LinkLabel).GetMethod("OnLinkClicked", Private)!.Invoke(label, new object[] { new LinkLabelLinkClickedEventArgs(label.Links[0]) });
                }
                about.Close();
            });
            await Ui.Until(() => File.ReadAllLines(StandInLog).Length == 6, what: "the browser");
        });

        Assert.Equal(new[]
        {
            "xdg-open ms-windows-store://pdp/?productid=SONGVIEWER_STORE_PRODUCT_ID",
            "xdg-open ms-windows-store://pdp/?productid=MOVIERENAMER_STORE_PRODUCT_ID",
            "xdg-open https://www.software-products.example/home/index.html#products",
            "xdg-open http://icons8.com",
            "xdg-open https://web.maplewood.example/home/PrivacyPolicy.html",
            "xdg-open https://web.maplewood.example/home/TermsAndConditions.html",
        }.OrderBy(l => l), File.ReadAllLines(StandInLog).OrderBy(l => l));
    }

    [Fact]
    public void Gauges_ShowThisMachinesProcessorAndMemoryUse()
    {
        RunLicensed(async main =>
        {
            // The committed share of the commit limit, as Windows' "% Committed Bytes In Use".
            int Memory()
            {
                var info = File.ReadAllLines("/proc/meminfo").Select(l => l.Split(new[] { ':', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    .ToDictionary(p => p[0], p => double.Parse(p[1]));
                return (int)Math.Round(info["Committed_AS"] * 100 / info["CommitLimit"]);
            }
            // Keeps one processor busy while the gauges are read; the machine's memory use moves
            // with other programs, so the gauge is read against it until they agree.
            using var busy = new CancellationTokenSource();
            _ = Task.Run(() => { while (!busy.IsCancellationRequested) { } });
            await Ui.Until(() => main.dualProgressBar.TopValue >= Math.Max(1, 100 / Environment.ProcessorCount / 2), what: "the processor gauge");
            busy.Cancel();
            await Ui.Until(() => Math.Abs(main.dualProgressBar.BottomValue - Memory()) <= 2, timeoutSeconds: 10, what: "the memory gauge");
        });
    }
}
