using System.Diagnostics;
using System.Net;
using System.Reflection;
using Microsoft.Web.WebView2.WinForms;
using VideoScaler;

namespace VideoScaler.Tests;

/// <summary>
/// Buying a licence as its user does, with the billing stand-in (stubs/api_server.py): the
/// registration window's checkout opens the stand-in's checkout page, where the test pays by marking
/// that order paid (its test-only call) before the page is fetched and redirects back.
/// </summary>
public static class Checkout
{
    public const string Server = "http://127.0.0.1:5080/";
    private const string CheckoutPage = Server + "checkout/";

    /// <summary>Runs the action when the form's browser opens the checkout page of an order.</summary>
    public static void OnCheckoutPage(RegisterForm form, Action<string, Microsoft.Web.WebView2.Core.CoreWebView2NavigationStartingEventArgs> action) =>
        form.Field<WebView2>("wvBrowser").NavigationStarting += (s, e) =>
        {
            if (e.Uri.StartsWith(CheckoutPage))
                action(e.Uri.Substring(CheckoutPage.Length), e);
        };

    /// <summary>The user pays on the checkout page.</summary>
    public static void PayThere(RegisterForm form, string? licenseType = null) =>
        OnCheckoutPage(form, (order, e) => MarkPaid(order, licenseType));

    public static void MarkPaid(string order, string? licenseType = null) =>
        Post($"test/orders/{order}/paid", "{\"name\": \"Pat Buyer\", \"email\": \"pat@example.com\"" +
            (licenseType == null ? "}" : $", \"licenseType\": \"{licenseType}\"}}"));

    public static string Post(string path, string json)
    {
        using var web = new WebClient();
        web.Headers[HttpRequestHeader.ContentType] = "application/json";
        web.Headers["x-api-key"] = "local-stand-in-key";
        return web.UploadString(Server + path, json);
    }

    public static string Get(string path)
    {
        using var web = new WebClient();
        return web.DownloadString(Server + path);
    }

    public const string Licensed = "Your license is active. You can close this window.";

    public static string Status(this RegisterForm form) => form.Field<ToolStripStatusLabel>("lblStatus").Text;

    /// <summary>Clicks Start and waits for the checkout's outcome in the status line.</summary>
    public static async Task Start(RegisterForm form, string outcome)
    {
        form.Field<PictureBox>("btnStart").PerformClick();
        await Ui.Until(() => form.Status() == outcome, 30, "\"" + outcome + "\", status is \"" + form.Status() + "\"");
    }

    /// <summary>Buys a licence of the type through the registration window (the API stand-in must run).</summary>
    public static void Buy(string licenseType = "Year 1") =>
        Ui.Run(async () =>
        {
            using var form = new RegisterForm(25.00m, licenseType);
            PayThere(form);
            form.Show();
            await Start(form, Licensed);
            form.Close();
        });
}

public class LicensingTests
{
    /// <summary>Runs the program; a failing script ends it, scaling or not.</summary>
    private static void RunProgram(Func<Task> script) =>
        Ui.Run(async () =>
        {
            try { await script(); }
            catch
            {
                Utilities.bgws.Clear();
                Utilities.videosResized = false;
                Application.Exit();
                throw;
            }
        }, () => typeof(ResizerForm).Assembly.GetType("VideoScaler.Program")!
            .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, null));

    private static string Order(string sessionId) => Checkout.Get("test/orders/" + sessionId);

    [Fact]
    public void FirstStart_RefusedTrial_BuyingAYear1Licence_RegistersTheProgram_AndTheNextStartNeedsNoRegistration()
    {
        TestEnvironment.Reset();
        TestEnvironment.WriteSettings();
        using var api = StandIn.Api();
        string? order = null;
        string price = "", gst = "", total = "", title = "";

        RunProgram(async () =>
        {
            RegisterForm register = await Ui.Form<RegisterForm>();
            price = register.Field<Label>("lblPrice").Text;
            gst = register.Field<Label>("lblGST").Text;
            total = register.Field<Label>("lblTotal").Text;
            Checkout.OnCheckoutPage(register, (id, e) => Checkout.MarkPaid(order = id));
            await Checkout.Start(register, Checkout.Licensed);
            register.Close();

            ResizerForm main = Application.OpenForms.OfType<ResizerForm>().Single();
            await Ui.Until(() => main.Text.EndsWith("(Registered Copy)"), 10, "the registered title");
            title = main.Text;
            main.Close();
        });

        Assert.Equal((25.00m).ToString("C"), price);
        Assert.Equal((1.25m).ToString("C"), gst);
        Assert.Equal((26.25m).ToString("C"), total);
        Assert.Equal("VideoScaler V" + Utilities.appVersion + " (Registered Copy)", title);
        List<string> licence = Cryptography.Get_LicenseData()!;
        Assert.Equal(new[] { "Year 1", Utilities.Get_Today().Date.AddDays(365).ToString("dd-MMM-yyyy"), "0" }, licence.Skip(1));
        Assert.Equal(new[] { "pat@example.com", Utilities.UserName, "Pat Buyer" }, Cryptography.Get_UserData());
        Assert.Contains($"\"serialNumber\": \"{licence[0]}\"", Order(order!));
        Assert.Equal(3, new SettingsManager(Utilities.settingsPath) is var s && s.Load() ? s.Settings.BatchSize : 0);

        // The next start reads the saved licence: no trial, no registration window.
        bool registerShown = true, registerButton = true;
        RunProgram(async () =>
        {
            ResizerForm main = await Ui.Form<ResizerForm>();
            await Ui.Until(() => main.Text.EndsWith("(Registered Copy)"), 10, "the registered title");
            registerShown = Application.OpenForms.OfType<RegisterForm>().Any();
            registerButton = main.Field<ToolStripItem>("btnRegister").Visible;
            main.Close();
        });
        Assert.False(registerShown);
        Assert.False(registerButton);
        Assert.Equal("Active", Utilities.licenseStatus);
        Assert.Equal("Year 1", Utilities.licenseType);
    }

    [Fact]
    public void Buying_Unpaid_IsNotVerified_AndGivesNoLicence()
    {
        TestEnvironment.Reset();
        using var api = StandIn.Api();
        string? order = null;
        bool closed = false;

        Ui.Run(async () =>
        {
            var form = new RegisterForm(25.00m, "Year 1");
            Checkout.OnCheckoutPage(form, (id, e) => order = id);
            form.Show();
            await Checkout.Start(form, "Unable to verify payment.");
            form.Close();
            closed = form.IsDisposed;
        });

        Assert.True(closed);
        Assert.False(Utilities.licensedUser);
        Assert.Null(Cryptography.Get_LicenseData());
        Assert.Contains("\"status\": \"unpaid\"", Order(order!));
        Assert.Contains("\"serialNumber\": null", Order(order!));
    }

    /// <summary>
    /// What comes back from the checkout page other than this form's own paid order of the type it
    /// priced gives no licence, and leaves the window closable.
    /// </summary>
    [Theory]
    [InlineData("another order", "Unable to verify payment.")]
    [InlineData("another type", "The purchased license type could not be confirmed. Please contact support.")]
    [InlineData("cancelled", "Payment was cancelled.")]
    public void Buying_RedirectThatIsNotThisFormsPaidOrder_GivesNoLicence(string back, string outcome)
    {
        TestEnvironment.Reset();
        using var api = StandIn.Api();
        bool closed = false;

        Ui.Run(async () =>
        {
            var form = new RegisterForm(25.00m, "Year 1");
            var browser = form.Field<WebView2>("wvBrowser");
            Checkout.OnCheckoutPage(form, (id, e) =>
            {
                if (back == "another type")
                {
                    Checkout.MarkPaid(id, "Annual");
                    return;
                }
                // The user leaves the checkout page: either back to this program with someone
                // else's paid order, or by cancelling.
                e.Cancel = true;
                string address = "videoscaler://payment-cancelled";
                if (back == "another order")
                {
                    string other = Checkout.Post("api/create-checkout-session", "{\"product\": \"VideoScaler\", \"licenseType\": \"Year 1\", \"serial\": \"x\"}");
                    other = other.Split('"')[3];
                    Checkout.MarkPaid(other);
                    address = "videoscaler://payment-success?session_id=" + other;
                }
                form.BeginInvoke(new Action(() => browser.Source = new Uri(address)));
            });
            form.Show();
            await Checkout.Start(form, outcome);
            form.Close();
            closed = form.IsDisposed;
        });

        Assert.True(closed);
        Assert.False(Utilities.licensedUser);
        Assert.Null(Cryptography.Get_LicenseData());
    }

    [Fact]
    public void Buying_CheckoutAnsweredWithAPageThatIsNotJson_SaysSo_AndTheWindowCloses()
    {
        TestEnvironment.Reset();
        // In the API stand-in's place: a server that passes the health check, then answers the
        // checkout request with an error page.
        using var server = new HttpListener { Prefixes = { Checkout.Server } };
        server.Start();
        _ = Task.Run(() =>
        {
            while (server.IsListening)
            {
                HttpListenerContext call = server.GetContext();
                byte[] body = System.Text.Encoding.UTF8.GetBytes(call.Request.Url.AbsolutePath.EndsWith("/health")
                    ? "{\"status\": \"ok\", \"stripe\": {\"configured\": true, \"mode\": \"LIVE\"}}"
                    : "<html><body>Service Unavailable</body></html>");
                call.Response.OutputStream.Write(body, 0, body.Length);
                call.Response.Close();
            }
        });
        bool closed = false;

        Ui.Run(async () =>
        {
            var form = new RegisterForm(25.00m, "Year 1");
            form.Show();
            await Checkout.Start(form, "Unable to start checkout. Please try again later.");
            form.Close();
            closed = form.IsDisposed;
        });

        Assert.True(closed);
        Assert.False(Utilities.licensedUser);
        Assert.Contains("Failed to start checkout.", TestEnvironment.TodayLog());
    }

    [Fact]
    public void FirstStart_WithTheLicenceServerDown_SaysSo_AndTheProgramEnds()
    {
        TestEnvironment.Reset();
        TestEnvironment.WriteSettings();
        string message = "";

        RunProgram(async () =>
        {
            Form box = null!;
            await Ui.Until(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "VideoScaler Licensing")) != null,
                30, "the licensing message");
            message = box.Field<string>("msgbox_text");
            box.Close();
        });

        Assert.Equal("Unable to register a trial. Please check your internet connection and try again.", message);
        Assert.Null(Cryptography.Get_LicenseData());
        Assert.Contains("Application End", TestEnvironment.TodayLog());
    }

    [Fact]
    public void LaterStart_ExpiredLicence_OffersAnAnnualLicence_AndEndsWhenNotBought()
    {
        TestEnvironment.Reset();
        TestEnvironment.WriteSettings();
        using var api = StandIn.Api();
        Checkout.Buy();
        List<string> licence = Cryptography.Get_LicenseData()!;
        Cryptography.Save_LicenseData(licence[0], licence[1], Utilities.Get_Today().AddDays(-1).ToString("dd-MMM-yyyy"), 0);
        string offered = "";

        RunProgram(async () =>
        {
            RegisterForm register = await Ui.Form<RegisterForm>();
            offered = register.Field<Label>("lblLicenseType").Text;
            register.Close();
        });

        Assert.Equal("Annual", offered);
        Assert.Equal("Expired", Utilities.licenseStatus);
        Assert.Contains("Application End", TestEnvironment.TodayLog());
    }

    /// <summary>The saved licence counts only for this machine and user, and only until it expires.</summary>
    [Fact]
    public void LicenseCheck_SavedLicence_IsActiveOnlyForThisMachineAndUserUntilItExpires()
    {
        TestEnvironment.Reset();
        using (StandIn.Api())
            Checkout.Buy();
        List<string> bought = Cryptography.Get_LicenseData()!;
        List<string> user = Cryptography.Get_UserData()!;
        string Check()
        {
            Utilities.licenseStatus = null;
            Licensing.License_Check();
            return Utilities.licenseStatus + " " + Utilities.licenseType;
        }

        Assert.Equal("Active Year 1", Check());
        Assert.Equal(bought[2], Utilities.licenseExpiryDate);

        // Expires on its day.
        Cryptography.Save_LicenseData(bought[0], bought[1], Utilities.Get_Today().ToString("dd-MMM-yyyy"), 0);
        Assert.Equal("Expired Year 1", Check());

        // Another user of this machine.
        Cryptography.Save_LicenseData(bought[0], bought[1], bought[2], 0);
        Cryptography.Save_UserData(user[0], "someone-else", user[2]);
        Assert.Equal("New Trial", Check());

        // A key that is not this machine's, for this user.
        Cryptography.Save_UserData(user[0], user[1], user[2]);
        Cryptography.Save_LicenseData(string.Join("-", Enumerable.Reverse(bought[0].Split('-'))), bought[1], bought[2], 0);
        Assert.Equal("New Trial", Check());

        // A licence file that cannot be decrypted.
        File.WriteAllText(Path.Combine(Utilities.licenseDataPath, "License.dat"), "not encrypted");
        Assert.Equal("New Trial", Check());
        Assert.False(Utilities.licensedUser);
    }

    [Fact]
    public void LaterStart_AfterABackwardSystemDateChange_WarnsAndEnds()
    {
        TestEnvironment.Reset();
        TestEnvironment.WriteSettings();
        string logs = Directory.CreateDirectory(Path.Combine(Utilities.appDataPath, "EventLogs")).FullName;
        File.WriteAllText(Path.Combine(logs, "System.xml"), EventLog(Change("2026-03-01T10:00:00Z", "2026-03-01T10:05:00Z"),
                                                                      Change("2026-03-02T09:00:00Z", "2026-01-15T09:00:00Z")));
        var psi = TestEnvironment.ProgramProcess();
        psi.EnvironmentVariables["VIDEOSCALER_EVENTLOG_DIR"] = logs;
        using var program = Process.Start(psi)!;
        bool warned = false;
        try
        {
            // The user reads the warning and presses Enter.
            var clock = Stopwatch.StartNew();
            while (!program.HasExited && clock.Elapsed.TotalSeconds < 60)
            {
                string window = TestEnvironment.Xdotool("search --name \"System Date Change Detected\"").Split('\n')[0];
                if (window != "")
                {
                    warned = true;
                    TestEnvironment.Xdotool($"windowfocus {window} key Return");
                }
                program.WaitForExit(500);
            }
            // Its exit code is Mono's: its finalizers fail on Windows Forms controls at Environment.Exit.
            Assert.True(program.HasExited, "the program did not end");
        }
        finally
        {
            if (!program.HasExited) program.Kill();
        }
        Assert.True(warned);
        string log = TestEnvironment.TodayLog();
        Assert.DoesNotContain("Licence check completed", log);
        Assert.DoesNotContain("Startup is complete", log);
    }

    /// <summary>The last date change in the System log decides; other events do not count.</summary>
    [Fact]
    public void SystemDateManipulated_OnlyWhenTheLastDateChangeWentBackward()
    {
        TestEnvironment.Reset();
        string logs = Directory.CreateDirectory(Path.Combine(Utilities.appDataPath, "EventLogs")).FullName;
        string back = "2026-03-02T09:00:00Z", before = "2026-01-15T09:00:00Z", later = "2026-03-04T09:00:00Z";
        bool Manipulated(string xml)
        {
            File.WriteAllText(Path.Combine(logs, "System.xml"), xml);
            return Utilities.IsSystemDateManipulated();
        }

        Environment.SetEnvironmentVariable("VIDEOSCALER_EVENTLOG_DIR", logs);
        try
        {
            Assert.True(Manipulated(EventLog(Change(back, before))));
            Assert.False(Manipulated(EventLog(Change(back, before), Change(before, later))));
            Assert.False(Manipulated(EventLog(Change(back, later), Change(back, before, "Microsoft-Windows-Time-Service"))));
            Assert.False(Manipulated(EventLog(Change(back, later), Change(back, before, id: 16))));
        }
        finally
        {
            Environment.SetEnvironmentVariable("VIDEOSCALER_EVENTLOG_DIR", null);
        }
    }

    [Fact]
    public void TrialLimit_ScaleIsRefusedBeyondTheOperationsLeft_AndAFailedScaleUsesNone()
    {
        TestEnvironment.Reset();
        SettingsManager settings = TestEnvironment.WriteSettings();
        using (StandIn.Api())
            Checkout.Buy();
        // The licence this machine's trial would hold (the stand-in grants none): this key, type
        // Trial, 9 of the 10 operations used.
        List<string> licence = Cryptography.Get_LicenseData()!;
        Cryptography.Save_LicenseData(licence[0], "Trial", licence[2], 9);
        string source = settings.Settings.SourceFolder, toConvert = settings.Settings.ToConvertFolder;
        TestEnvironment.MakeVideo(Path.Combine(toConvert, "a.mp4"), 1, "160x90");
        File.WriteAllText(Path.Combine(toConvert, "b.mp4"), "not a video");
        string title = "", refused = "", failed = "";
        bool register = false, scaledAny = true;

        RunProgram(async () =>
        {
            ResizerForm main = await Ui.Form<ResizerForm>();
            await Ui.Until(() => main.Text.Contains("Trial Copy"), 10, "the trial title");
            title = main.Text;
            register = main.Field<ToolStripItem>("btnRegister").Visible;
            var scale = main.Field<PictureBox>("buttonResize");
            // Both were moved to the pre-conversion folder in Step 2 and are selected.
            foreach (string name in new[] { "a.mp4", "b.mp4" })
                Utilities.VideoFiles.Add(new VideoFile { SourceFolder = source, Filename = name, Checked = true, OriginalSize = "0.1 MB", Status = "" });

            scale.PerformClick();
            refused = main.Field<ToolStripStatusLabel>("lblStatus").Text;
            scaledAny = Utilities.bgws.Count > 0 || Utilities.VideoFiles.Any(v => v.Status != "");

            Utilities.VideoFiles[0].Checked = false;
            scale.PerformClick();
            await Ui.Until(() => Utilities.VideoFiles[1].Status.StartsWith("Conversion failed") && Utilities.bgws.Count == 0, 60, "the failed scale");
            failed = main.Text;
            main.Close();
        });

        Assert.EndsWith(" (Trial Copy - 1 operations remaining)", title);
        Assert.True(register);
        Assert.Equal("Trial limit reached. Please register to continue.", refused);
        Assert.False(scaledAny);
        Assert.Equal(title, failed);
        Assert.Equal("9", Cryptography.Get_LicenseData()![3]);
    }

    /// <summary>Only an active licence scales; a trial within what is left; a bought one is not counted.</summary>
    [Fact]
    public void TrialOperationRules()
    {
        TestEnvironment.Reset();
        Cryptography.Save_LicenseData("", "Trial", "", 8);
        Utilities.licenseType = "Trial";
        Utilities.licenseStatus = "Expired";
        Assert.False(Licensing.TrialOperationAllowed(1));

        Utilities.licenseStatus = "Active";
        Assert.False(Licensing.TrialOperationAllowed(0));
        Assert.False(Licensing.TrialOperationAllowed(3));
        Assert.True(Licensing.TrialOperationAllowed(2));

        // Each scaled video counts one, up to the tenth.
        Licensing.RecordTrialOperation();
        Licensing.RecordTrialOperation();
        Assert.Equal(new[] { "", "Trial", "", "10" }, Cryptography.Get_LicenseData());
        Assert.False(Licensing.TrialOperationAllowed(1));

        Utilities.licenseType = "Year 1";
        Licensing.RecordTrialOperation();
        Assert.Equal("10", Cryptography.Get_LicenseData()![3]);
        Assert.True(Licensing.TrialOperationAllowed(50));
    }

    [Fact]
    public void MailQueue_IsKeptEncrypted_AndEveryQueuedMailIsSent()
    {
        TestEnvironment.Reset();
        MethodInfo queue = typeof(Utilities).GetMethod("Queue_Mail", BindingFlags.Static | BindingFlags.NonPublic)!;
        queue.Invoke(null, new object?[] { "First problem report", "False", "body one", null });
        queue.Invoke(null, new object?[] { "Second problem report", "True", "<p>body two</p>", null });

        Assert.False(File.Exists(Utilities.mailQueuePath));
        string stored = File.ReadAllText(Utilities.binMailQueuePath);
        Assert.DoesNotContain("problem report", stored);

        string outbox = Directory.CreateDirectory(Path.Combine(Utilities.appDataPath, "mail-out")).FullName;
        using (StandIn.Mail(outbox))
            Utilities.Send_Queued_Mail();

        string sent = string.Join("\n", Directory.GetFiles(outbox).Select(File.ReadAllText));
        Assert.Equal(2, Directory.GetFiles(outbox).Length);
        Assert.Contains("Subject: First problem report", sent);
        Assert.Contains("Subject: Second problem report", sent);
        Assert.False(File.Exists(Utilities.binMailQueuePath));
        Assert.False(File.Exists(Utilities.mailQueuePath));
    }

    /// <summary>The System log as Windows writes it, from the oldest event on.</summary>
    private static string EventLog(params (string oldTime, string newTime, string provider, int id)[] events) =>
        "<Events>" + string.Concat(events.Select(e =>
            "<Event xmlns='http://schemas.microsoft.com/win/2004/08/events/event'><System>" +
            $"<Provider Name='{e.provider}'/><EventID>{e.id}</EventID></System><EventData>" +
            $"<Data Name='NewTime'>{e.newTime}</Data><Data Name='OldTime'>{e.oldTime}</Data></EventData></Event>")) +
        "</Events>";

    /// <summary>A system time change (Kernel-General event 1), or another event with the same data.</summary>
    private static (string, string, string, int) Change(string oldTime, string newTime,
        string provider = "Microsoft-Windows-Kernel-General", int id = 1) => (oldTime, newTime, provider, id);
}
