using System.Diagnostics;
using System.Reflection;
using VideoScaler;

namespace VideoScaler.Tests;

public class StartTests
{
    private static void RunProgram(Func<Task> script) =>
        Ui.Run(script, () => typeof(ResizerForm).Assembly.GetType("VideoScaler.Program")!
            .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, null));

    [Fact]
    public void FirstStart_AsksForSettings_OpensTheMainWindow_AndEndsWhenTheRefusedTrialIsNotBought()
    {
        TestEnvironment.Reset();
        using var api = StandIn.Api();
        bool mainShown = false;

        RunProgram(async () =>
        {
            var settings = await Ui.Form<SettingsForm>();
            settings.Field<TextBox>("tbSourceFolder").Text = TestEnvironment.Folder("Source");
            settings.Field<TextBox>("tbToConvertFolder").Text = TestEnvironment.Folder("ToConvert");
            settings.Field<TextBox>("tbConvertedFolder").Text = TestEnvironment.Folder("Converted");
            settings.Field<PictureBox>("btnSave").PerformClick();

            // The licence stand-in refuses the trial, so the registration window follows.
            RegisterForm register = await Ui.Form<RegisterForm>();
            mainShown = Application.OpenForms.OfType<ResizerForm>().Single().Visible;
            register.Close();
        });

        Assert.True(mainShown);
        Assert.True(File.Exists(Utilities.settingsPath));
        Assert.Equal("Expired", Utilities.licenseStatus);
        Assert.Null(Cryptography.Get_LicenseData());
        string log = TestEnvironment.TodayLog();
        Assert.Contains("Trial registration denied", log);
        Assert.Contains("Application End", log);
    }

    [Fact]
    public void NewerVersionAnnounced_ShowsTheUpdaterWindow_DownloadsAndStartsTheUpdater_AndTheProgramEnds()
    {
        TestEnvironment.Reset();
        using var update = StandIn.Update("2.3.0.0");
        string standInLog = Path.Combine(Utilities.appDataPath, "stand-ins.log");
        var psi = TestEnvironment.ProgramProcess();
        psi.EnvironmentVariables["VIDEOSCALER_STANDIN_LOG"] = standInLog;
        using var program = Process.Start(psi)!;
        bool shown = false;
        var clock = Stopwatch.StartNew();
        while (!program.HasExited && clock.Elapsed.TotalSeconds < 60)
        {
            shown |= TestEnvironment.Xdotool("search --name \"Updating VideoScaler\"") != "";
            program.WaitForExit(100);
        }
        bool ended = program.HasExited;
        if (!ended) program.Kill();

        Assert.True(shown, "the updater window was not shown");
        Assert.True(ended, "the program did not end");
        Assert.True(File.Exists(Path.Combine(Utilities.appDataPath, "VideoScaler-Update.exe")));
        // The updater is a process of its own, and may still be starting.
        Assert.True(SpinWait.SpinUntil(() => File.Exists(standInLog), 30000), "the updater was not started");
        Assert.StartsWith("VideoScaler-Update started", File.ReadAllText(standInLog));
        Assert.Contains("Starting updater for VideoScaler", TestEnvironment.TodayLog());
    }

    /// <summary>
    /// The start goes on (false) when version.json has no version, the updater cannot be downloaded,
    /// or version.json names an updater on another server (the API stand-in serves one too).
    /// </summary>
    [Fact]
    public void UpdateCheck_RefusesAVersionJsonWithoutVersion_AnUpdaterThatCannotBeDownloaded_OrOneOnAnotherServer()
    {
        TestEnvironment.Reset();
        var check = typeof(ResizerForm).Assembly.GetType("VideoScaler.UpdateStartup")!.GetMethod("CheckAndHandleUpdates")!;
        using var api = StandIn.Api();
        // Here the current version is the test host's (18.x), so the newer one is 99.
        foreach (var (version, updater, baseUrl, refusal) in new[] {
                     ("", "", "", "Update check failed: invalid version.json."),
                     ("99.0.0.0", "/no/such/updater.exe", "", "Updater download failed"),
                     ("99.0.0.0", "", Checkout.Server + "VideoScaler", "Update check failed: the updater is not on the update server.") })
        {
            using var update = StandIn.Update(version, updater, baseUrl);
            bool shouldExit = true;
            Ui.Run(async () => shouldExit = await (Task<bool>)check.Invoke(null, null)!);
            Assert.False(shouldExit);
            Assert.Contains(refusal, TestEnvironment.TodayLog());
        }
        Assert.False(File.Exists(Path.Combine(Utilities.appDataPath, "VideoScaler-Update.exe")));
    }
}
