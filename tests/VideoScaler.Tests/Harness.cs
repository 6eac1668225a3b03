using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ExceptionServices;
using VideoScaler;

namespace VideoScaler.Tests;

/// <summary>
/// Test environment: the program's state lives in statics (Utilities), so every test starts from
/// Reset(), which empties the temporary data folder that XDG_DATA_HOME names, puts Debian's
/// programs under the Windows names the code uses, and clears the program's shared state.
/// </summary>
public static class TestEnvironment
{
    public static readonly string RepoRoot =
        Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", ".."));

    public static readonly string StubsFolder = Path.Combine(RepoRoot, "stubs");

    static TestEnvironment()
    {
        string data = Environment.GetEnvironmentVariable("XDG_DATA_HOME") ?? "";
        if (!data.StartsWith(Path.GetTempPath()))
            throw new InvalidOperationException("Run the tests with XDG_DATA_HOME set to a temporary folder (see README).");

        // The test host is not the program's folder: point the code's paths at the test output, where
        // the build put presets.json and the HandBrakeCLI.exe link.
        SetStatic(typeof(Utilities), "HandBrakePath", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HandBrakeCLI.exe"));
        SetStatic(typeof(Utilities), "presetsFile", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "presets.json"));
        // As start.sh: ffprobe.exe (and the other command stand-ins) and the program's fixed
        // addresses (stubs/urls, see bin/xdg-open) are found on the PATH; %WINDIR%\explorer.exe.
        Environment.SetEnvironmentVariable("PATH", Path.Combine(StubsFolder, "urls") + ":" + Path.Combine(StubsFolder, "bin") + ":" + Environment.GetEnvironmentVariable("PATH"));
        Environment.SetEnvironmentVariable("WINDIR", Path.Combine(StubsFolder, "windir"));
    }

    /// <summary>Empties the program's data folder and its shared state.</summary>
    public static void Reset()
    {
        if (Directory.Exists(Utilities.appDataPath))
            Directory.Delete(Utilities.appDataPath, true);
        Directory.CreateDirectory(Utilities.appDataPath);
        Utilities.logFilePath = Utilities.appDataPath + "\\";
        Utilities.InitializeLogging();

        Utilities.VideoFiles.Clear();
        VideoListBinding.Unbind();
        Utilities.foundFiles.Clear();
        Utilities.bgws.Clear();
        Utilities.PIDs.Clear();
        Utilities.exceptions.Clear();
        Utilities.sourceFolder = Utilities.toConvertFolder = Utilities.convertedFolder = "";
        Utilities.videosResized = Utilities.videosReplaced = false;
        Utilities.isCopyMode = Utilities.searchCancelled = Utilities._resizeInProgress = false;
        Utilities.soundEnabled = Utilities.licensedUser = Utilities.trialGranted = false;
        Utilities.enableNotifications = false;
        Utilities.licenseType = Utilities.licenseStatus = Utilities.licenseExpiryDate = null;
        Utilities.appVersion = "2.2.0.0";
    }

    public static void SetStatic(Type type, string name, object value) =>
        type.GetField(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)!.SetValue(null, value);

    public static T Field<T>(this object target, string name) =>
        (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)!.GetValue(target);

    /// <summary>Calls a private method of the program, e.g. a handler or a step.</summary>
    public static object Call(this object target, string name, params object[] args) =>
        target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)!.Invoke(target, args);

    /// <summary>Clicks a control as the user does: raises its Click event.</summary>
    public static void PerformClick(this Control control) =>
        typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(control, new object[] { EventArgs.Empty });

    /// <summary>Settings for a run: the three folders under the data folder.</summary>
    public static SettingsManager WriteSettings(Action<AppSettings>? change = null)
    {
        var manager = new SettingsManager(Utilities.settingsPath);
        AppSettings s = manager.Settings;
        s.SourceFolder = Folder("Source");
        s.ToConvertFolder = Folder("ToConvert");
        s.ConvertedFolder = Folder("Converted");
        change?.Invoke(s);
        manager.Save();
        return manager;
    }

    public static string Folder(string name) =>
        Directory.CreateDirectory(Path.Combine(Utilities.appDataPath, "Work", name)).FullName;

    /// <summary>Makes a small real video with ffmpeg's test source.</summary>
    public static string MakeVideo(string path, int seconds = 2, string size = "320x180")
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        Run("ffmpeg", $"-loglevel error -y -f lavfi -i testsrc=duration={seconds}:size={size}:rate=25 -f lavfi -i sine=duration={seconds} -shortest \"{path}\"");
        return path;
    }

    public static string Run(string file, string arguments)
    {
        var psi = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        using var p = Process.Start(psi)!;
        string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
        p.WaitForExit();
        if (p.ExitCode != 0)
            throw new InvalidOperationException($"{file} {arguments} failed: {output}");
        return output;
    }

    /// <summary>Runs xdotool on the test display and returns what it printed (nothing when no window matched).</summary>
    public static string Xdotool(string arguments)
    {
        var psi = new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        using var p = Process.Start(psi)!;
        string output = p.StandardOutput.ReadToEnd();
        p.StandardError.ReadToEnd();
        p.WaitForExit();
        return output;
    }

    /// <summary>The program itself, VideoScaler.exe, run with mono in a process of its own.</summary>
    public static ProcessStartInfo ProgramProcess() =>
        new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VideoScaler.exe") + "\"") { UseShellExecute = false };

    public static string TodayLog() =>
        File.ReadAllText(Path.Combine(Utilities.appDataPath, DateTime.Today.ToString("yyyy-MM-dd") + ".log"));
}

/// <summary>
/// Runs Windows Forms code as the program does: on an STA thread of its own with a message loop.
/// </summary>
public static class Ui
{
    private static bool _stuck;

    /// <summary>
    /// Runs the script on a new UI thread inside a message loop. With runLoop, that loop is the
    /// program's own (e.g. Program.Main) and the thread ends when the program ends; without it, the
    /// loop ends with the script.
    /// </summary>
    public static void Run(Func<Task> script, Action? runLoop = null, int timeoutSeconds = 120)
    {
        // A UI thread that never finished keeps Mono's Windows Forms from serving later ones, and
        // each later test would wait out its own timeout; they fail at once (tests/run.sh runs them
        // again in a process of their own).
        if (_stuck)
            throw new InvalidOperationException("An earlier test's UI thread is stuck in this process.");
        Exception? failure = null;
        var thread = new Thread(() =>
        {
            // Under Mono a second UI thread needs its own context and a main form (UiThreadContext).
            WindowsFormsSynchronizationContext.AutoInstall = false;
            var ui = new UiThreadContext();
            SynchronizationContext.SetSynchronizationContext(ui);
            var host = new Form { ShowInTaskbar = false, FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Location = new Point(-100, -100), Size = new Size(1, 1) };
            var context = new ApplicationContext(host);
            var start = new System.Windows.Forms.Timer { Interval = 10 };
            start.Tick += async (s, e) =>
            {
                start.Dispose();
                SynchronizationContext.SetSynchronizationContext(ui);
                try { await script(); }
                catch (Exception ex) { failure = ex; }
                finally { if (runLoop == null) host.Close(); }
            };
            start.Start();
            try
            {
                if (runLoop != null) runLoop();
                else Application.Run(context);
            }
            catch (Exception ex) { failure ??= ex; }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        if (!thread.Join(TimeSpan.FromSeconds(timeoutSeconds)))
        {
            _stuck = true;
            throw new TimeoutException($"The UI did not finish within {timeoutSeconds} s.");
        }
        if (failure != null)
            ExceptionDispatchInfo.Capture(failure).Throw();
    }

    /// <summary>Waits, with the message loop running, until the condition holds.</summary>
    public static async Task Until(Func<bool> condition, int timeoutSeconds = 60, string what = "condition")
    {
        var clock = Stopwatch.StartNew();
        while (!condition())
        {
            if (clock.Elapsed.TotalSeconds > timeoutSeconds)
                throw new TimeoutException("Timed out waiting for " + what);
            await Task.Delay(50);
        }
    }

    /// <summary>Waits for an open form of type T (a modal one included) and returns it.</summary>
    public static async Task<T> Form<T>(int timeoutSeconds = 60) where T : Form
    {
        T? found = null;
        await Until(() => (found = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)) != null,
            timeoutSeconds, typeof(T).Name);
        return found!;
    }
}

/// <summary>A stand-in server from stubs/ (README), run for the length of a test.</summary>
public sealed class StandIn : IDisposable
{
    private readonly Process _process;

    private StandIn(string script, int port, string arguments = "")
    {
        _process = Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(TestEnvironment.StubsFolder, script)}\" {port} {arguments}")
        { UseShellExecute = false, RedirectStandardError = true })!;
        _process.ErrorDataReceived += (s, e) => { };
        _process.BeginErrorReadLine();
        var clock = Stopwatch.StartNew();
        while (true)
        {
            try
            {
                using var client = new System.Net.Sockets.TcpClient("127.0.0.1", port);
                return;
            }
            catch (System.Net.Sockets.SocketException) when (clock.Elapsed.TotalSeconds < 15)
            {
                Thread.Sleep(100);
            }
        }
    }

    /// <summary>The web API stand-in on App.config's ApiBaseUrl port.</summary>
    public static StandIn Api() => new StandIn("api_server.py", 5080);

    /// <summary>The update-server stand-in on App.config's UpdateBaseUrl port, announcing the version, with the updater file given or else the built updater stand-in, and the updater's base address given or else its own.</summary>
    public static StandIn Update(string version, string? updater = null, string? baseUrl = null) =>
        new StandIn("api_server.py", 5081, $"\"{version}\" \"{updater}\" \"{baseUrl}\"");

    /// <summary>The mail server stand-in on App.config's SmtpPort: each message is saved in the folder.</summary>
    public static StandIn Mail(string folder) => new StandIn("smtp_server.py", 2525, $"\"{folder}\"");

    public void Dispose()
    {
        if (!_process.HasExited) _process.Kill();
        _process.WaitForExit();
        _process.Dispose();
    }
}

/// <summary>
/// The UI thread's SynchronizationContext for Ui.Run. Mono's WindowsFormsSynchronizationContext
/// posts through one static control made on the first UI thread of the process, so after the first
/// test an await (and a BackgroundWorker's completion) never comes back; and Mono ends a later
/// thread's message loop only when its main form closes (ExitThread posts the quit to the first
/// thread). This context posts to a control of its own thread and stays installed there.
/// </summary>
public sealed class UiThreadContext : SynchronizationContext
{
    private readonly Control _control = new Control();

    public UiThreadContext() => _control.CreateControl();

    public override void Post(SendOrPostCallback d, object? state) =>
        _control.BeginInvoke(new Action(() => { SetSynchronizationContext(this); d(state); }));

    public override SynchronizationContext CreateCopy() => this;
}

/// <summary>
/// Each test's main window binds its grid to the static Utilities.VideoFiles, and under Mono the
/// grids of earlier tests' closed windows stay bound: a row removed later would reach their stale
/// rows and throw.
/// </summary>
public static class VideoListBinding
{
    public static void Unbind() =>
        typeof(System.ComponentModel.BindingList<VideoFile>).GetField("_onListChanged", BindingFlags.Instance | BindingFlags.NonPublic)!
            .SetValue(Utilities.VideoFiles, null);
}
