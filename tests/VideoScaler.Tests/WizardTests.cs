using VideoScaler;

namespace VideoScaler.Tests;

/// <summary>
/// The three-step wizard (jobs 6 to 10 and 25): Find, Copy/Move, Scale with HandBrakeCLI, Replace,
/// the MovieRenamer hand-over and closing, clicked through the real main window on small videos
/// made with ffmpeg.
/// </summary>
public class WizardTests
{
    /// <summary>
    /// Runs the script on the main window as Form1_Load leaves it once the licence check has
    /// passed: the settings read by InitializeSettings, then what InitializeUI does after
    /// Get_LicenseStatus (the MovieRenamer button, Load_Settings with Get_Args, the exception
    /// list). The licence check itself is not run; the test sets a bought licence's state instead.
    /// </summary>
    private static void RunWizard(Func<ResizerForm, Task> script) =>
        Ui.Run(async () =>
        {
            Utilities.licenseStatus = "Active";
            Utilities.licenseType = "Year 1";
            var form = new ResizerForm();
            try
            {
                form.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, "Form1_Load");
                form.Show();
                Assert.True((bool)form.Call("InitializeSettings"));
                form.btnRenamer.Visible = File.Exists(Utilities.MovieRenamerPath);
                form.Call("Load_Settings");
                Utilities.Load_Exceptions();
                await script(form);
            }
            finally
            {
                Utilities.Cleanup_Processes();
                if (!form.IsDisposed)
                    form.Dispose();
            }
        });

    /// <summary>
    /// Settings for the wizard: the three folders, a small output size and a quality that keeps a
    /// scaled MakeLargeVideo above 1 MB (Resize counts an output of under 1 MB as failed).
    /// </summary>
    private static SettingsManager Settings(int maxFileSize, int batchSize, string extensions = "*.mkv, *.mp4") =>
        TestEnvironment.WriteSettings(s =>
        {
            s.MaxFileSize = maxFileSize;
            s.BatchSize = batchSize;
            s.FileExtensions = extensions;
            s.Width = 288;
            s.Height = 162;
            s.Quality = 18;
            s.AudioBitrate = 64;
            s.Threads = 1;
        });

    /// <summary>Clicks a button of the window as the user can: only when it is enabled.</summary>
    private static void Click(Control button)
    {
        Assert.True(button.Enabled, button.Name + " is enabled");
        button.PerformClick();
    }

    private static void Click(ToolStripItem button)
    {
        Assert.True(button.Enabled, button.Name + " is enabled");
        button.PerformClick();
    }

    /// <summary>Clicks the tick box of a row of the grid with the mouse.</summary>
    private static void Click(DataGridView grid, int row)
    {
        Rectangle cell = grid.GetCellDisplayRectangle(grid.Columns["Checked"].Index, row, false);
        var at = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
        grid.Call("OnMouseDown", at);
        grid.Call("OnMouseUp", at);
        grid.Call("OnMouseClick", at);
    }

    /// <summary>The wizard step whose box is active (1 to 3).</summary>
    private static int ActiveStep(ResizerForm form) =>
        form.tblButtons1.BorderStyle == BorderStyle.Fixed3D ? 1 :
        form.tblButtons2.BorderStyle == BorderStyle.Fixed3D ? 2 :
        form.tblButtons3.BorderStyle == BorderStyle.Fixed3D ? 3 : 0;

    /// <summary>
    /// Waits, with the message loop running, until the condition holds. Ui.Until's Task.Delay needs
    /// a thread-pool thread, which Mono does not add while HandBrake keeps the CPUs busy; a
    /// Windows Forms timer ticks on the window's thread.
    /// </summary>
    private static Task Until(Func<bool> condition, int timeoutSeconds, string what)
    {
        var done = new TaskCompletionSource<bool>();
        var clock = System.Diagnostics.Stopwatch.StartNew();
        var timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            if (condition())
                done.TrySetResult(true);
            else if (clock.Elapsed.TotalSeconds > timeoutSeconds)
                done.TrySetException(new TimeoutException("Timed out waiting for " + what));
            else
                return;
            timer.Dispose();
        };
        timer.Start();
        return done.Task;
    }

    private static async Task Find(ResizerForm form)
    {
        Click(form.buttonFind);
        await Until(() => !form.buttonFindCancel.Enabled, 20, "the search");
    }

    /// <summary>Clicks a button that starts workers in Utilities.bgws and waits for them all.</summary>
    private static async Task RunWorkers(Control button, int timeoutSeconds = 60)
    {
        Click(button);
        await Until(() => Utilities.bgws.Count == 0, timeoutSeconds, button.Name + "'s workers");
    }

    /// <summary>A 2 s video of a little under 3 MB: ffmpeg's test picture under noise.</summary>
    private static string MakeLargeVideo(string path)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        TestEnvironment.Run("ffmpeg", "-loglevel error -y -f lavfi -i testsrc=duration=2:size=320x180:rate=25 " +
            $"-f lavfi -i sine=duration=2 -shortest -vf noise=alls=100:allf=t \"{path}\"");
        return path;
    }

    /// <summary>The video's picture size as ffprobe reads it, e.g. "288,162".</summary>
    private static string PictureSize(string path) =>
        TestEnvironment.Run("ffprobe", $"-v error -select_streams v:0 -show_entries stream=width,height -of csv=p=0 \"{path}\"").Trim();

    private static string Msg(ResizerForm form) => form.lblStatus.Text;

    private static bool IsRed(ResizerForm form) => form.lblStatus.BackColor == Color.Red;

    private static string[] Names(IEnumerable<VideoFile> rows) => rows.Select(v => v.Filename).ToArray();

    [Fact]
    public void Find_ListsTheLargeVideosOfTheSourceTree_AndSelectsTheFirstBatch()
    {
        TestEnvironment.Reset();
        Settings(maxFileSize: 1, batchSize: 1);
        string source = TestEnvironment.Folder("Source");
        MakeLargeVideo(Path.Combine(source, "big.mkv"));
        Directory.CreateDirectory(Path.Combine(source, "Sub"));
        File.Copy(Path.Combine(source, "big.mkv"), Path.Combine(source, "Sub", "deep.mp4"));
        TestEnvironment.MakeVideo(Path.Combine(source, "small.mkv"));
        File.Copy(Path.Combine(source, "big.mkv"), Path.Combine(source, "other.avi"));
        File.Copy(Path.Combine(source, "big.mkv"), Path.Combine(source, "kept.mkv"));
        File.WriteAllText(Utilities.exceptionPath, Path.Combine(source, "kept.mkv") + Environment.NewLine);

        RunWizard(async form =>
        {
            Assert.Equal(1, ActiveStep(form));
            Assert.False(form.buttonFindCancel.Enabled);

            await Find(form);

            Assert.Equal(new[] { "big.mkv", "deep.mp4" }, Names(Utilities.VideoFiles.OrderBy(v => v.Filename)));
            VideoFile deep = Utilities.VideoFiles.Single(v => v.Filename == "deep.mp4");
            Assert.Equal(Path.Combine(source, "Sub"), deep.SourceFolder);
            Assert.Equal("2 MB", deep.OriginalSize);
            Assert.Equal("0:00:02", deep.VideoLength);
            Assert.Equal(1, Utilities.VideoFiles.Count(v => v.Checked));
            Assert.True(Utilities.VideoFiles[0].Checked);
            Assert.Equal(2, ActiveStep(form));
            Assert.True(form.buttonCopy.Enabled && form.buttonBack.Enabled);
            Assert.False(form.buttonFindCancel.Enabled);
            Assert.Contains("found: 2", Msg(form));
            form.Close();
        });
    }

    [Fact]
    public void Find_WithEveryFileSkipsBlockedTypes_AndWithNothingLargeEnoughStaysOnStep1()
    {
        TestEnvironment.Reset();
        Settings(maxFileSize: 0, batchSize: 5, extensions: "*.*");
        string source = TestEnvironment.Folder("Source");
        string clip = TestEnvironment.MakeVideo(Path.Combine(source, "clip.avi"));
        File.Copy(clip, Path.Combine(source, "clip.zip"));
        File.Copy(clip, Path.Combine(source, "setup.exe"));

        RunWizard(async form =>
        {
            await Find(form);
            Assert.Equal(new[] { "clip.avi" }, Names(Utilities.VideoFiles));

            // Back from Step 2, a higher threshold, and Find again: nothing is large enough.
            Click(form.buttonBack);
            Assert.Equal(1, ActiveStep(form));
            form.Field<SettingsManager>("_settingsManager").Settings.MaxFileSize = 1;
            await Find(form);

            Assert.Empty(Utilities.VideoFiles);
            Assert.Equal(1, ActiveStep(form));
            Assert.Equal("No videos larger than 1 MB were found.", Msg(form));
            Assert.True(form.buttonFind.Enabled);
            Assert.False(form.buttonFindCancel.Enabled);
            form.Close();
        });
    }

    [Fact]
    public void Find_Cancel_StopsTheSearch_LoadsNothing_AndEnablesFindAgain()
    {
        TestEnvironment.Reset();
        Settings(maxFileSize: 0, batchSize: 1);
        string source = TestEnvironment.Folder("Source");
        string clip = TestEnvironment.MakeVideo(Path.Combine(source, "clip0.mkv"));
        for (int i = 1; i < 40; i++)
            File.Copy(clip, Path.Combine(source, $"clip{i}.mkv"));

        RunWizard(async form =>
        {
            Click(form.buttonFind);
            Click(form.buttonFindCancel);
            Assert.False(form.buttonFind.Enabled);

            await Until(() => form.buttonFind.Enabled, 20, "the search to stop");
            Assert.Empty(Utilities.VideoFiles);
            Assert.Equal(1, ActiveStep(form));
            Assert.False(form.buttonFindCancel.Enabled);
            Assert.Equal("Search was cancelled.", Msg(form));
            form.Close();
        });
    }

    [Fact]
    public void CopyStep_MovesOrCopiesTheCheckedVideos_AndBackFromStep3ReturnsThem()
    {
        TestEnvironment.Reset();
        Settings(maxFileSize: 0, batchSize: 2);
        string source = TestEnvironment.Folder("Source"), toConvert = TestEnvironment.Folder("ToConvert");
        string clip = TestEnvironment.MakeVideo(Path.Combine(source, "a.mkv"));
        File.Copy(clip, Path.Combine(source, "b.mkv"));
        File.Copy(clip, Path.Combine(source, "c.mkv"));

        RunWizard(async form =>
        {
            await Find(form);
            // The user unticks the videos that Find chose, then ticks rows 1 and 2, in the grid: Move
            // reads the last tick too, which the grid still holds as an edit.
            foreach (int row in Enumerable.Range(0, 3).Where(i => Utilities.VideoFiles[i].Checked).Concat(new[] { 0, 1 }).ToList())
                Click(form.videoList, row);
            string[] chosen = Names(Utilities.VideoFiles.Take(2));

            // Move (the default mode).
            Assert.False(form.cbCopyMode.Checked);
            await RunWorkers(form.buttonCopy);
            foreach (string name in chosen)
            {
                Assert.True(File.Exists(Path.Combine(toConvert, name)), name + " moved");
                Assert.False(File.Exists(Path.Combine(source, name)), name + " left the source folder");
            }
            Assert.All(Utilities.VideoFiles.Where(v => v.Checked), v => Assert.Equal("File is ready to be scaled.", v.Status));
            Assert.Equal(3, ActiveStep(form));
            Assert.True(form.buttonResize.Enabled);
            Assert.False(form.buttonReplace.Enabled || form.buttonResizeCancel.Enabled);
            Assert.Equal("Videos were moved and are ready to be scaled.", Msg(form));

            // Back from Step 3 puts the moved videos back where they were found.
            Click(form.buttonBack2);
            Assert.Equal(2, ActiveStep(form));
            Assert.Empty(Directory.GetFiles(toConvert));
            Assert.Equal(3, Directory.GetFiles(source).Length);

            // Copy mode: the videos are in both folders.
            form.cbCopyMode.Checked = true;
            await RunWorkers(form.buttonCopy);
            foreach (string name in chosen)
                Assert.True(File.Exists(Path.Combine(toConvert, name)) && File.Exists(Path.Combine(source, name)), name + " copied");
            Assert.Equal(3, ActiveStep(form));
            Assert.Equal("Videos were copied and are ready to be scaled.", Msg(form));
            form.Close();
        });
    }

    [Fact]
    public void CopyStep_RefusesMoreThanABatch_AndReportsAVideoThatCouldNotBeMoved()
    {
        TestEnvironment.Reset();
        Settings(maxFileSize: 0, batchSize: 1);
        string source = TestEnvironment.Folder("Source");
        string clip = TestEnvironment.MakeVideo(Path.Combine(source, "a.mkv"));
        File.Copy(clip, Path.Combine(source, "b.mkv"));

        RunWizard(async form =>
        {
            await Find(form);

            foreach (VideoFile v in Utilities.VideoFiles)
                v.Checked = true;
            Click(form.buttonCopy);
            Assert.True(IsRed(form));
            Assert.Equal("Videos selected must be between 1 and 1. Please try again.", Msg(form));
            Assert.True(form.buttonCopy.Enabled && form.buttonBack.Enabled && form.cbCopyMode.Enabled);
            Assert.Equal(2, Directory.GetFiles(source).Length);

            // The chosen video disappears before it is moved.
            VideoFile gone = Utilities.VideoFiles[0];
            Utilities.VideoFiles[1].Checked = false;
            File.Delete(gone.FullPath);
            await RunWorkers(form.buttonCopy);
            Assert.Equal("Move failed.", gone.Status);
            Assert.True(IsRed(form));
            Assert.Equal(2, ActiveStep(form));
            Assert.True(form.buttonCopy.Enabled && form.buttonBack.Enabled && form.cbCopyMode.Enabled);
            form.Close();
        });
    }

    /// <summary>Find, then move the first batch to the pre-conversion folder: the way into Step 3.</summary>
    private static async Task FindAndMove(ResizerForm form)
    {
        await Find(form);
        await RunWorkers(form.buttonCopy);
        Assert.Equal(3, ActiveStep(form));
    }

    private static string[] Files(string folder) =>
        Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n).ToArray()!;

    [Fact]
    public void Scale_ConvertsTheCheckedVideosWithTheSettings_AndBackPutsTheWorkingCopiesBack()
    {
        TestEnvironment.Reset();
        Settings(maxFileSize: 0, batchSize: 2);
        string source = TestEnvironment.Folder("Source"), toConvert = TestEnvironment.Folder("ToConvert");
        string converted = TestEnvironment.Folder("Converted");
        File.Copy(MakeLargeVideo(Path.Combine(source, "a.mp4")), Path.Combine(source, "b.mkv"));

        RunWizard(async form =>
        {
            await FindAndMove(form);
            var progress = new List<string>();
            foreach (VideoFile v in Utilities.VideoFiles)
                v.PropertyChanged += (s, e) => { if (e.PropertyName == "Status") progress.Add(v.Status); };

            await RunWorkers(form.buttonResize);

            // The preset "H.264 MKV 720p30" makes .mkv files, scaled to the settings' size.
            Assert.Equal(new[] { "a.mkv", "b.mkv" }, Files(converted));
            Assert.Equal("288,162", PictureSize(Path.Combine(converted, "a.mkv")));
            Assert.Contains(progress, p => p.StartsWith("Scaling video: "));
            foreach (VideoFile v in Utilities.VideoFiles)
            {
                Assert.StartsWith("Converted in: ", v.Status);
                Assert.True(v.Processed);
                Assert.EndsWith(" MB", v.FinalSize);
                Assert.Equal("0:00:02", v.VideoLength);
            }
            string log = TestEnvironment.TodayLog();
            Assert.Contains("--preset \"H.264 MKV 720p30\"", log);
            Assert.Contains("--quality 18 ", log);
            Assert.Contains("--ab 64 ", log);
            Assert.Contains("-x threads=1", log);
            var history = System.Text.Json.JsonSerializer.Deserialize<List<Utilities.conversionHistory>>(File.ReadAllText(Utilities.historyPath))!;
            Assert.Equal(new[] { Path.Combine(converted, "a.mkv"), Path.Combine(converted, "b.mkv") },
                history.Select(h => h.fileName).OrderBy(n => n));
            Assert.All(history, h => Assert.Equal("H.264 MKV 720p30", h.handbrakeProfile));
            Assert.True(Utilities.videosResized);
            Assert.True(form.buttonReplace.Enabled);
            Assert.False(form.buttonResize.Enabled);

            // Back: the scaled videos go, the working copies return to the source folder.
            Click(form.buttonBack2);
            Assert.Empty(Files(converted));
            Assert.Empty(Files(toConvert));
            Assert.Equal(new[] { "a.mp4", "b.mkv" }, Files(source));
            Assert.Equal(2, ActiveStep(form));
        });
    }

    [Fact]
    public void Scale_AVideoHandBrakeCannotReadGoesBackToItsFolder_AndTheOthersAreScaled()
    {
        TestEnvironment.Reset();
        Settings(maxFileSize: 0, batchSize: 2);
        string source = TestEnvironment.Folder("Source"), converted = TestEnvironment.Folder("Converted");
        MakeLargeVideo(Path.Combine(source, "good.mkv"));
        File.WriteAllText(Path.Combine(source, "broken.mkv"), "not a video");

        RunWizard(async form =>
        {
            await FindAndMove(form);
            await RunWorkers(form.buttonResize);

            VideoFile broken = Utilities.VideoFiles.Single(v => v.Filename == "broken.mkv");
            Assert.Equal("Conversion failed - original video recovered", broken.Status);
            Assert.False(broken.Checked);
            Assert.Equal(new[] { "broken.mkv" }, Files(source));
            Assert.Equal(new[] { "good.mkv" }, Files(converted));
            Assert.StartsWith("Converted in: ", Utilities.VideoFiles.Single(v => v.Filename == "good.mkv").Status);
            Assert.False(Utilities.videosResized);
            Assert.True(form.buttonReplace.Enabled);
        });
    }

    [Fact]
    public void Scale_Cancel_StopsHandBrake_DeletesTheConvertedFiles_AndAllowsScalingAgain()
    {
        TestEnvironment.Reset();
        TestEnvironment.WriteSettings(s => { s.MaxFileSize = 0; s.FileExtensions = "*.mkv"; s.Width = 1280; s.Height = 720; });
        string converted = TestEnvironment.Folder("Converted");
        TestEnvironment.MakeVideo(Path.Combine(TestEnvironment.Folder("Source"), "long.mkv"), seconds: 60);

        RunWizard(async form =>
        {
            await FindAndMove(form);
            VideoFile video = Utilities.VideoFiles[0];
            Click(form.buttonResize);
            await Until(() => video.Status.StartsWith("Scaling video: ") && video.CurrentSize != "", 30, "HandBrake's progress");

            Click(form.buttonResizeCancel);
            await Until(() => Utilities.bgws.Count == 0, 30, "the cancelled worker");

            Assert.Equal("Cancelled", video.Status);
            Assert.Empty(Files(converted));
            Assert.Empty(Utilities.PIDs);
            Assert.True(form.buttonResize.Enabled && form.buttonBack2.Enabled);
            Assert.False(form.buttonReplace.Enabled);
            Assert.False(Utilities.videosResized);
        });
    }

    [Fact]
    public void Replace_PutsTheScaledVideoInPlace_ThenSelectsTheNextBatch_UntilAllAreProcessed()
    {
        TestEnvironment.Reset();
        Settings(maxFileSize: 0, batchSize: 1);
        string source = TestEnvironment.Folder("Source");
        string[] folders = { TestEnvironment.Folder("ToConvert"), TestEnvironment.Folder("Converted") };
        Directory.CreateDirectory(Path.Combine(source, "Sub"));
        File.Copy(MakeLargeVideo(Path.Combine(source, "a.mkv")), Path.Combine(source, "Sub", "b.mkv"));

        RunWizard(async form =>
        {
            await FindAndMove(form);
            VideoFile first = Utilities.VideoFiles.Single(v => v.Checked), second = Utilities.VideoFiles.Single(v => !v.Checked);
            await RunWorkers(form.buttonResize);
            await RunWorkers(form.buttonReplace);

            Assert.Equal($"Replaced in {first.SourceFolder}.", first.Status);
            Assert.True(first.Replaced);
            Assert.False(first.Checked);
            Assert.Equal("288,162", PictureSize(first.FullPath));
            Assert.Equal(new[] { first.Filename }, Files(first.SourceFolder));
            Assert.All(folders, f => Assert.Empty(Files(f)));
            Assert.True(Utilities.videosReplaced);
            Assert.True(form.btnRenamer.Enabled);
            // The next batch.
            Assert.True(second.Checked);
            Assert.Equal(2, ActiveStep(form));
            Assert.Equal("Completed replacing files. Ready for next batch.", Msg(form));

            await RunWorkers(form.buttonCopy);
            await RunWorkers(form.buttonResize);
            await RunWorkers(form.buttonReplace);
            Assert.True(second.Replaced);
            Assert.Equal("288,162", PictureSize(second.FullPath));
            Assert.Equal("All videos have been processed.", Msg(form));
            Assert.Equal(1, ActiveStep(form));
        });
    }

    [Fact]
    public void Replace_WhenTheScaledVideoCannotBeMovedIn_KeepsTheOriginal_AndOffersReplaceAgain()
    {
        TestEnvironment.Reset();
        Settings(maxFileSize: 0, batchSize: 1);
        string source = TestEnvironment.Folder("Source"), converted = TestEnvironment.Folder("Converted");
        string clip = MakeLargeVideo(Path.Combine(source, "clip.mp4"));
        byte[] original = File.ReadAllBytes(clip);

        RunWizard(async form =>
        {
            // Copy mode: the original stays in the source folder and Replace sets it aside first.
            await Find(form);
            form.cbCopyMode.Checked = true;
            await RunWorkers(form.buttonCopy);
            await RunWorkers(form.buttonResize);
            // Another file already has the scaled video's name in the source folder.
            File.WriteAllText(Path.Combine(source, "clip.mkv"), "someone else's");

            await RunWorkers(form.buttonReplace);

            Assert.StartsWith("Error:", Utilities.VideoFiles[0].Status);
            Assert.Equal(original, File.ReadAllBytes(clip));
            Assert.Equal("someone else's", File.ReadAllText(Path.Combine(source, "clip.mkv")));
            Assert.Equal(new[] { "clip.mkv", "clip.mp4" }, Files(source));
            Assert.Equal(new[] { "clip.mkv" }, Files(converted));
            Assert.True(IsRed(form));
            Assert.True(form.buttonReplace.Enabled);
            Assert.False(Utilities.videosReplaced);
        });
    }

    [Fact]
    public void MovieRenamer_VideosFromItsArgsInAreLoaded_AndTheReplacedOnesAreHandedBack()
    {
        TestEnvironment.Reset();
        Settings(maxFileSize: 0, batchSize: 3);
        string source = TestEnvironment.Folder("Source");
        string video = MakeLargeVideo(Path.Combine(source, "movie.mkv"));
        File.WriteAllText(Path.Combine(source, "empty.mkv"), "");
        File.WriteAllLines(Utilities.argsIn, new[] { video, Path.Combine(source, "empty.mkv"), Path.Combine(source, "gone.mkv") });
        // MovieRenamer's stand-in where the program looks for it, as start.sh puts it.
        string renamerFolder = Path.GetDirectoryName(Utilities.argsOut)!;
        Directory.CreateDirectory(renamerFolder);
        TestEnvironment.Run("ln", $"-sfn \"{Path.Combine(TestEnvironment.StubsFolder, "MovieRenamer.exe")}\" \"{Path.Combine(renamerFolder, "MovieRenamer.exe")}\"");
        File.Delete(Utilities.argsOut);
        string standInLog = Path.Combine(Utilities.appDataPath, "standins.log");
        Environment.SetEnvironmentVariable("VIDEOSCALER_STANDIN_LOG", standInLog);
        bool closed = false;

        try
        {
            RunWizard(async form =>
            {
                Assert.Equal(new[] { "movie.mkv" }, Names(Utilities.VideoFiles));
                Assert.True(Utilities.VideoFiles[0].Checked);
                Assert.False(File.Exists(Utilities.argsIn));
                Assert.Equal(2, ActiveStep(form));
                Assert.StartsWith("Large videos received from MovieRenamer: 1.  1 file(s) were below the 0 MB", Msg(form));
                Assert.True(form.btnRenamer.Visible);

                await RunWorkers(form.buttonCopy);
                await RunWorkers(form.buttonResize);
                await RunWorkers(form.buttonReplace);
                Click(form.btnRenamer);
                closed = form.IsDisposed;
            });

            Assert.True(closed);
            Assert.Equal(new[] { video }, File.ReadAllLines(Utilities.argsOut));
            // The stand-in notes the videos it was handed; HandBrakeCLI's stand-in notes its runs there too.
            string[] received = { };
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (received.Length == 0 && clock.Elapsed.TotalSeconds < 10)
            {
                Thread.Sleep(100);
                received = File.ReadAllLines(standInLog).Where(l => l.StartsWith("MovieRenamer ")).ToArray();
            }
            Assert.Equal(new[] { "MovieRenamer " + video }, received);
        }
        finally
        {
            Environment.SetEnvironmentVariable("VIDEOSCALER_STANDIN_LOG", null);
        }
    }

    [Fact]
    public void Closing_IsRefusedWhileScaling_OrBeforeReplacing_AndOtherwisePutsWorkingCopiesBack()
    {
        TestEnvironment.Reset();
        Settings(maxFileSize: 0, batchSize: 1);
        string source = TestEnvironment.Folder("Source"), toConvert = TestEnvironment.Folder("ToConvert");
        MakeLargeVideo(Path.Combine(source, "a.mkv"));

        RunWizard(async form =>
        {
            await FindAndMove(form);
            form.Close();
            Assert.True(form.IsDisposed);
            Assert.Equal(new[] { "a.mkv" }, Files(source));
            Assert.Empty(Files(toConvert));
            Assert.Contains("Exited the application gracefully.", TestEnvironment.TodayLog());
        });

        File.Copy(Path.Combine(source, "a.mkv"), Path.Combine(source, "b.mkv"));
        RunWizard(async form =>
        {
            await FindAndMove(form);
            Click(form.buttonResize);
            form.Close();
            Assert.False(form.IsDisposed);
            Assert.Equal("Cannot exit the application:  background workers are still running.", Msg(form));

            await Until(() => Utilities.bgws.Count == 0, 60, "the scaling");
            form.Close();
            Assert.False(form.IsDisposed);
            Assert.Equal("Scaled videos need to be replaced before exiting.", Msg(form));
            Assert.True(IsRed(form));
            Assert.Single(Files(toConvert));

            // The same after the next batch's scale, once the first batch was replaced.
            await RunWorkers(form.buttonReplace);
            await RunWorkers(form.buttonCopy);
            await RunWorkers(form.buttonResize);
            form.Close();
            Assert.False(form.IsDisposed);
            Assert.Equal("Scaled videos need to be replaced before exiting.", Msg(form));
        });
    }
}
