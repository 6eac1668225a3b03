using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using log4net;
using Microsoft.Web.WebView2.Core;
using System.Diagnostics;


namespace VideoScaler
{
    public partial class RegisterForm : Form
    {
        /// <summary>
        /// Pre-tax unit price passed in by the caller; the GST and total labels are derived from it
        /// in Initialize_Form.
        /// </summary>
        private decimal licenseCost;
        /// <summary>
        /// License type sent to create-checkout-session, and later compared, ignoring case, with
        /// the type on the verified order.
        /// </summary>
        private string licenseTypeToBuy;
        /// <summary>
        /// Checkout session id returned by create-checkout-session. A payment-success redirect is
        /// accepted only if its session_id equals this value exactly, and it stays null until a
        /// session has been created.
        /// </summary>
        private string sessionId;

        private static readonly ILog LogThis = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType!);

        /// <summary>
        /// Called from Load only when Utilities.win11 is set; its return value is not checked.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("dwmapi.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int attrValue, int attrSize);

        /// <summary>
        /// Read by RegisterForm_Closing: while false, every close request, including the title-bar
        /// button, is cancelled. It is false from construction until Load sets it, and again from a
        /// Checkout click until that checkout fails, is cancelled or completes.
        /// </summary>
        private bool canExit = false;

        /// <summary>
        /// Order record from verify/{sessionId}. The explicit camelCase names bind the JSON, and
        /// Status must be "success" before a license is created.
        /// </summary>
        public class OrderResponse
        {
            [System.Text.Json.Serialization.JsonPropertyName("sessionId")]
            public string SessionId { get; set; }

            [System.Text.Json.Serialization.JsonPropertyName("status")]
            public string Status { get; set; }

            [System.Text.Json.Serialization.JsonPropertyName("name")]
            public string Name { get; set; }

            [System.Text.Json.Serialization.JsonPropertyName("email")]
            public string Email { get; set; }

            [System.Text.Json.Serialization.JsonPropertyName("licenseType")]
            public string LicenseType { get; set; }

            [System.Text.Json.Serialization.JsonPropertyName("environment")]
            public string Environment { get; set; }

            [System.Text.Json.Serialization.JsonPropertyName("createdAt")]
            public DateTime CreatedAt { get; set; }
        }

        /// <summary>
        /// Reply to create-checkout-session. It has no JsonPropertyName attributes, so binding
        /// camelCase JSON such as sessionUrl relies on the case-insensitive option used where it is
        /// deserialized.
        /// </summary>
        public class CheckoutResponse
        {
            public string SessionId { get; set; }
            public string SessionUrl { get; set; }
        }

        /// <summary>
        /// Only stores the price and type. Nothing is displayed until Load runs Initialize_Form, so
        /// until then the labels keep their designer text.
        /// </summary>
        public RegisterForm(decimal price, string lic_type)
        {
            InitializeComponent();

            licenseCost = price;
            licenseTypeToBuy = lic_type;
        }

        private async Task<bool> InitializeAsync()
        {
            try
            {
                // set user datafolder
                string userDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VideoScaler");
                // Chromium switches that turn off WebRTC and media capture, require a user gesture
                // for autoplay and disable the permissions API. They apply because the environment
                // is built from these options before the control is initialised with it.
                var options = new CoreWebView2EnvironmentOptions(
                    "--disable-webrtc " +
                    "--disable-media-stream " +
                    "--disable-features=MediaCapture,WebRtc,WebRtcHideLocalIpsWithMdns " +
                    "--autoplay-policy=user-gesture-required " +
                    "--disable-permissions-api"
                    , null, null, false);
                // set default environment invoke AFTER envirnoment set
                var env = await CoreWebView2Environment.CreateAsync(null, userDataFolder, options);
                // CoreWebView2 is null until this completes, so the handler and script below must
                // be attached after it.
                await wvBrowser.EnsureCoreWebView2Async(env);

                // Denies every permission request from any page without showing a prompt.
                wvBrowser.CoreWebView2.PermissionRequested += (s, e) =>
                {
                    e.State = CoreWebView2PermissionState.Deny;
                    e.Handled = true;
                };

                // Runs in each new document before the page's own scripts, so any call to
                // getUserMedia gets a rejected promise.
                await wvBrowser.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync(@"
                    navigator.mediaDevices.getUserMedia = function()
                    {
                        return Promise.reject(new Error('Blocked'));
                    };
                    ");
                return true;
            }
            catch (Exception ex)
            {
                // Any initialisation failure leaves the form unable to check out: Start is hidden,
                // closing is allowed, and returning false stops Load from going further.
                LogThis.Error("WebView2 initialization failed.", ex);
                Display_Msg("Unable to initialize the registration browser. Please restart the application and try again.", "Red");
                canExit = true;
                btnStart.Visible = false;
                lblStart.Visible = false;
                return false;
            }
        }

        /// <summary>
        /// Sizing runs once the form is first displayed. The log records the resulting client size
        /// and scale; for example, DPI 144 gives Scale=1.50.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ChildFormSizing.SizeChildForm(this, ChildFormSizing.ChildFormType.Register);

            LogThis.Debug(
                $"FORM AFTER SIZING: {GetType().Name}, " +
                $"ClientSize={ClientSize.Width}x{ClientSize.Height}, " +
                $"DPI={DeviceDpi}, Scale={DeviceDpi / 96.0:F2}"
            );
        }

        /// <summary>
        /// async void handler, so the form is already on screen while the awaits run. The browser
        /// must initialise first. Initialize_Form then sets canExit true, so the form can still be
        /// closed if the internet check below hides everything.
        /// </summary>
        private async void RegisterForm_Load(object sender, EventArgs e)
        {
            if (!await InitializeAsync()) return;
            
            if (Utilities.win11)
            {
                int TitlebarDarkColour = 11_829_830; // =180 * 65536 + 130 * 256 + 70;
                // Passes the value above to window attribute 35 through DWM; the returned HRESULT
                // is discarded.
                DwmSetWindowAttribute(this.Handle, 35, ref TitlebarDarkColour, System.Runtime.InteropServices.Marshal.SizeOf(TitlebarDarkColour));
            }

            Initialize_Form();
            Load_Instructions();

            LogThis.Debug(
                $"FORM: {GetType().Name}, " +
                $"ClientSize={ClientSize.Width}x{ClientSize.Height}, " +
                $"DPI={DeviceDpi}, Scale={DeviceDpi / 96.0:F2}"
            );

            // Without internet, Start, the instructions and every price label are hidden, leaving
            // only the red status message. canExit is already true from Initialize_Form, so the
            // user can close.
            if (!Utilities.IsInternetAvailable())
            {
                Display_Msg("Internet is unavailable - please retry when it is.", "Red");
                btnStart.Visible = false;
                lblStart.Visible = false;
                lblInstructions.Visible = false;
                label6.Visible = false;
                label7.Visible = false;
                label1.Visible = false;
                label2.Visible = false;
                lblLicenseType.Visible = false;
                lblPrice.Visible = false;
                lblGST.Visible = false;
                lblTotal.Visible = false;
            }
            else Display_Msg("Ready");
        }

        private void RegisterForm_Closing(object sender, FormClosingEventArgs e)
        {
            if (canExit)    e.Cancel = false; else  e.Cancel = true;
        }

        /// <summary>
        /// Fills the price panel in the current culture's currency format. Example in an en-US
        /// culture: price 20 gives Unit Cost $20.00, GST $1.00 (20 × 0.05) and Total $21.00 (20 ×
        /// 1.05). It also clears licensedUser, so a purchase counts only once NavigationStarting
        /// has verified it.
        /// </summary>
        private void Initialize_Form()
        {
            lblLicenseType.Text = licenseTypeToBuy;
            lblPrice.Text = licenseCost.ToString("C");
            lblGST.Text = ( licenseCost * (decimal)0.05 ).ToString("C");
            lblTotal.Text = ( licenseCost * (decimal)1.05 ).ToString("C");

            Utilities.licensedUser = false;
            btnStart.Visible = true;
            lblStart.Visible = true;
            canExit = true;
        }

        private void Load_Instructions()
        {
            string buf = "Checkout opens Stripe's secure payment page to enter and submit your payment details.\n\n";
            buf += "A new license is generated after payment. VideoScaler licenses are non-transferable.\n\n";
            buf += "NOTE: Your antivirus may flag the embedded browser. Click Allow and select ‘Remember this decision’ to prevent future prompts.";

            lblInstructions.Text = buf;
        }

        /// <summary>
        /// Start is hidden and closing blocked before Create_Session runs, so a second click cannot
        /// start another checkout; its failure paths set canExit true again.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            Display_Msg("");
            Utilities.licensedUser = false;

            lblStart.Visible = false;
            btnStart.Visible = false;
            canExit = false;

            // Create_Session is async void, so this returns at its first await and the form stays
            // responsive.
            Create_Session();
        }

        private void CloseForm_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Hover effects shared by picture-box buttons. The cast means they can only be attached to
        /// PictureBox controls.
        /// </summary>
        private void button_MouseHover(object sender, EventArgs e)
        {
            PictureBox btn = (PictureBox)sender;
            btn.BorderStyle = BorderStyle.Fixed3D;
        }

        private void button_MouseLeave(object sender, EventArgs e)
        {
            PictureBox btn = (PictureBox)sender;
            btn.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// Each failure stage shows a red message and sets canExit true. Success leaves canExit
        /// false until the browser reaches a success or cancel redirect.
        /// </summary>
        private async void Create_Session()
        {
            Display_Msg("Checking Stripe's system status...");
            // Pumps the message loop so the status text paints before the health request starts.
            Application.DoEvents();

            bool isHealthy = await CheckApiHealth();
            if (!isHealthy)
            {
                LogThis.Debug("CheckApiHealth is not healthy.");
                Display_Msg("Stripe Checkout is not available. Please try again later.", "Red");
                canExit = true;
                return;
            }

            // Request body holding the product name, the license type chosen by the caller and the
            // installation serial from Licensing, serialised as JSON with those three property
            // names.
            var payload = new { product = "VideoScaler", licenseType = licenseTypeToBuy, serial = Licensing.Get_InstallationSerialNumber() };
            var json = JsonSerializer.Serialize(payload);
            var content = new StringContent(json, Encoding.UTF8, "application/json");

            // A network error or a response body that is not JSON ends the checkout as a refused
            // one does, instead of escaping this async void method.
            try
            {
                var response = await ApiClient.Instance.PostAsync("create-checkout-session", content);

                if (!response.IsSuccessStatusCode)
                {
                    // The error body is only logged; the user sees a generic message.
                    string error = await response.Content.ReadAsStringAsync();

                    LogThis.Error(
                        $"Failed to start checkout. " +
                        $"HTTP {(int)response.StatusCode} ({response.StatusCode}). " +
                        $"Response: {error}");

                    Display_Msg("Unable to start checkout. Please try again later.", "Red");
                    canExit = true;
                    return;
                }

                string result = await response.Content.ReadAsStringAsync();
                Console.WriteLine($"Status: {response.StatusCode}");
                Console.WriteLine(result);
                var checkout = JsonSerializer.Deserialize<CheckoutResponse>(result,new JsonSerializerOptions{PropertyNameCaseInsensitive = true});
                // A null result (a literal null body) or a blank URL stops here instead of
                // navigating.
                if (checkout == null || string.IsNullOrWhiteSpace(checkout.SessionUrl))
                {
                    LogThis.Error("Checkout response is invalid or the session URL is missing.");
                    Display_Msg("Unable to start checkout. Please try again later.", "Red");
                    canExit = true;
                    return;
                }
                // Stored before navigating so that the success redirect can be matched against it.
                sessionId = checkout.SessionId;

                OpenUrl(checkout.SessionUrl);
            }
            catch (Exception ex)
            {
                LogThis.Error("Failed to start checkout.", ex);
                Display_Msg("Unable to start checkout. Please try again later.", "Red");
                canExit = true;
                return;
            }

            Display_Msg("Navigating to Stripe's Payment System.");
            // The notice stays for two seconds, then clears. canExit is still false here because
            // the checkout is now pending in the browser.
            await Task.Delay(2000);
            Display_Msg("");
        }

        /// <summary>
        /// Returns true only when GET health answers with a success code and JSON shaped like
        /// {"status":"ok","stripe":{"mode":...,"configured":true}}, with a mode that suits the
        /// build: "TEST" when Utilities.debugMode is set, otherwise "LIVE". Missing keys, invalid
        /// JSON or any exception give false.
        /// </summary>
        private async Task<bool> CheckApiHealth()
        {
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Get, "health");
                var response = await ApiClient.Instance.SendAsync(request);
                if (!response.IsSuccessStatusCode) return false;
                var json = await response.Content.ReadAsStringAsync();
                JsonElement health;
                try
                {
                    health = JsonSerializer.Deserialize<JsonElement>(json);
                }
                catch
                {
                    LogThis.Debug("Invalid json response from server.");
                    return false;
                }

                // status, stripe and stripe.mode must all be present. GetString below throws if
                // either value is a number, object or array, and the outer catch turns that into
                // false.
                if (!health.TryGetProperty("status", out var statusProp) || 
                    !health.TryGetProperty("stripe", out var stripeProp) ||
                     !stripeProp.TryGetProperty("mode", out var modeProp))
                {
                    LogThis.Debug("Health api return unexpected response.");
                    return false;
                }
                string status = statusProp.GetString();
                string mode = modeProp.GetString();

                if (!stripeProp.TryGetProperty("configured", out var configuredProp))
                {
                    LogThis.Debug("Stripe configuration is missing.");
                    return false;
                }
                // GetBoolean throws for non-boolean JSON such as a quoted "true"; the outer catch
                // turns that into false.
                bool configured = configuredProp.GetBoolean();

                if (!configured)
                {
                    LogThis.Debug("Stripe is not configured on server.");
                    return false;
                }

                // A debug build talking to a LIVE backend fails here, as does a release build
                // talking to a TEST one, so a build and a backend in different modes never reach
                // checkout.
                if (Utilities.debugMode && mode != "TEST")
                {
                    LogThis.Debug("⚠ App is in DEBUG mode but API is not in TEST mode. Aborting checkout.");
                    return false;
                }
                else if (!Utilities.debugMode && mode != "LIVE")
                {
                    LogThis.Debug("⚠ App is in LIVE mode but API is not in LIVE mode. Aborting checkout.");
                    return false;
                }

                LogThis.Debug($"debugMode: {Utilities.debugMode.ToString()} | Health OK | Mode: {mode} | Configured: {configured}");
                // Appends the two modes to the window title each time the check gets this far.
                this.Text = this.Text + "    debugMode: " + Utilities.debugMode.ToString() + " | ApiMode: " + mode;

                // status is checked last, so a backend whose status is not "ok" still has its mode
                // appended to the title before false is returned.
                return status == "ok";
            }
            catch (Exception ex)
            {
                LogThis.Debug($"Health check failed: " +ex.Message);
                Display_Msg("Unable to reach web server.", "Red");
                return false;
            }
        }

        /// <summary>
        /// Posts {"serialNumber":...} to order/{sessionId}/serial-number. Returns false on a
        /// non-success code or any exception; the caller only logs a false result, so the license
        /// stays active.
        /// </summary>
        private async Task<bool> UpdateOrderSerialNumber(string sessionId, string serialNumber)
        {
            try
            {
                var payload = new { serialNumber = serialNumber };
                var json = JsonSerializer.Serialize(payload);

                var content = new StringContent(
                    json,
                    System.Text.Encoding.UTF8,
                    "application/json");

                var response = await ApiClient.Instance.PostAsync(
                    $"order/{sessionId}/serial-number",
                    content
                );

                if (!response.IsSuccessStatusCode)
                {
                    var error = await response.Content.ReadAsStringAsync();

                    LogThis.Debug(
                        $"Unable to update order serial number. " +
                        $"Status: {(int)response.StatusCode}, " +
                        $"Response: {error}"
                    );

                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                LogThis.Debug(
                    $"Exception updating order serial number: {ex.Message}"
                );
                return false;
            }
        }

        /// <summary>
        /// Returns null for a blank id, a non-success code, a body that fails to deserialise, or a
        /// literal null body. Exceptions from GetAsync are not caught here and reach the caller's
        /// try.
        /// </summary>
        private async Task<OrderResponse?> GetOrder(string sessionId)
        {
            if (string.IsNullOrWhiteSpace(sessionId))
                return null;

            var response = await ApiClient.Instance.GetAsync($"verify/{sessionId}");

            var json = await response.Content.ReadAsStringAsync();

            Console.WriteLine($"Status: {response.StatusCode}");
            Console.WriteLine(json);

            if (!response.IsSuccessStatusCode)
                return null;

            try
            {
                return JsonSerializer.Deserialize<OrderResponse>(json,new JsonSerializerOptions {PropertyNameCaseInsensitive = true});
            }
            catch (Exception ex)
            {
                Console.WriteLine("Deserialize error: " + ex.Message);
                return null;
            }
        }
    
        /// <summary>
        /// Setting Source starts a navigation, which raises NavigationStarting for the checkout
        /// page and for every page after it.
        /// </summary>
        void OpenUrl(string url)
        {
            wvBrowser.Source = new Uri(url);
        }

        /// <summary>
        /// Returns null when the query has no session_id. new Uri throws on a malformed string, and
        /// the caller's catch handles that.
        /// </summary>
        string GetSessionIdFromUri(string uri)
        {
            var  uriSource = new Uri(uri);
            var queryString = System.Web.HttpUtility.ParseQueryString(uriSource.Query);
            return queryString["session_id"];
        }

        private async void wvBrowser_NavigationStarting(object? sender, CoreWebView2NavigationStartingEventArgs e)
        {
            string uri = e.Uri;
            Console.WriteLine("NAV: " + uri);
            if (uri.StartsWith("videoscaler://payment-success"))
            {
                e.Cancel = true;

                Display_Msg("Payment confirmed. Retrieving license...");

                try
                {
                    var checkoutSessionId = GetSessionIdFromUri(uri);

                    // The redirect must carry exactly the session id this form created. A null
                    // stored id (no checkout started) or a different id stops here, so a redirect
                    // alone cannot lead to license creation.
                    if (string.IsNullOrWhiteSpace(sessionId) ||
                        !string.Equals(checkoutSessionId, sessionId, StringComparison.Ordinal))
                    {
                        LogThis.Warn("Checkout session in the redirect does not match the session started by this form.");
                        Display_Msg("Unable to verify payment.", "Red");
                        canExit = true;
                        return;
                    }

                    var order = await GetOrder(checkoutSessionId);

                    // Payment counts only when the verify endpoint reports status "success" for
                    // that session.
                    if (order == null || order.Status != "success")
                    {
                        LogThis.Warn("Payment could not be verified.");
                        Display_Msg("Unable to verify payment.", "Red");
                        canExit = true;
                        return;
                    }

                    // Type names that differ only in letter case match; any other difference ends
                    // here without creating a license.
                    if (!string.Equals(
                        order.LicenseType,
                        licenseTypeToBuy,
                        StringComparison.OrdinalIgnoreCase))
                    {
                        LogThis.Error(
                            $"License type mismatch. Selected: '{licenseTypeToBuy}', " +
                            $"order: '{order.LicenseType}'.");

                        Display_Msg(
                            "The purchased license type could not be confirmed. Please contact support.",
                            "Red");

                        canExit = true;
                        return;
                    }

                    // The license is built from the type, email and name on the verified order; an
                    // empty or blank serial counts as failure.
                    string serialNumber = await Licensing.Create_License(
                        order.LicenseType,
                        order.Email,
                        order.Name);

                    if (string.IsNullOrWhiteSpace(serialNumber))
                    {
                        LogThis.Error("Payment was verified, but license creation failed.");

                        Display_Msg(
                            "An error occurred while confirming payment or creating the license. Please contact support before trying again.",
                            "Red");
                        canExit = true;
                        return;
                    }

                    // Failing to record the serial on the order is logged but does not undo the
                    // license.
                    var orderUpdated = await UpdateOrderSerialNumber(checkoutSessionId, serialNumber);

                    if (!orderUpdated)
                    {
                        LogThis.Error("License created, but the order serial number could not be updated.");
                    }

                    // The only place in this form where licensedUser becomes true.
                    Utilities.licensedUser = true;
                    canExit = true;

                    Display_Msg("Your license is active. You can close this window.");
                }
                catch (Exception ex)
                {
                    LogThis.Error("Error confirming payment or creating the purchased license.", ex);

                    Display_Msg(
                        "An error occurred while confirming payment or creating the license. Please contact support before trying again.",
                        "Red");
                    canExit = true;
                }

                return;
            }
            
            if (uri.Contains("/success"))   return;
            
            if (uri.Contains("/cancel"))
            {
                return;
            }
            
            // On the cancelled redirect, the navigation is blocked, the cancellation is reported
            // and closing is allowed. Any other URI falls through and loads.
            if (uri.StartsWith("videoscaler://payment-cancelled"))
            {
                e.Cancel = true;
                Display_Msg("Payment was cancelled.", "Red");
                canExit = true;
                return;
            }            
        }

        /// <summary>
        /// Only the exact string "Red" gives a red background; null or any other value resets it to
        /// transparent. The text is always white.
        /// </summary>
        private void Display_Msg(string msg, string? colour = null)
        {
            switch (colour)
            {
                case "Red":
                    lblStatus.BackColor = Color.Red;
                    break;
                default:
                    lblStatus.BackColor = Color.Transparent;
                    break;
            }
            lblStatus.ForeColor = Color.White;
            lblStatus.Text = msg;
        }

    }
}
