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
}
