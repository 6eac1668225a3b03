// Stand-in: Microsoft.Web.WebView2 (WinForms control and Core), whose browser runtime does not exist
// here. Setting Source navigates: NavigationStarting is raised, and unless a handler cancels it an
// http(s) address is fetched; a redirect is followed as a new navigation (raising
// NavigationStarting again) and any other page is shown as plain text inside the control.
using System;
using System.ComponentModel;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.Core
{
    public enum CoreWebView2PermissionState { Default, Allow, Deny }

    public class CoreWebView2EnvironmentOptions
    {
        // There is no browser process here to take the arguments.
        public CoreWebView2EnvironmentOptions(string additionalBrowserArguments = null, string language = null,
            string targetCompatibleBrowserVersion = null, bool allowSingleSignOnUsingOSPrimaryAccount = false)
        {
        }
    }

    public class CoreWebView2Environment
    {
        public static Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder = null,
            string userDataFolder = null, CoreWebView2EnvironmentOptions options = null) =>
            Task.FromResult(new CoreWebView2Environment());
    }

    public class CoreWebView2PermissionRequestedEventArgs : EventArgs
    {
        public CoreWebView2PermissionState State { get; set; }
        public bool Handled { get; set; }
    }

    public class CoreWebView2NavigationStartingEventArgs : EventArgs
    {
        public CoreWebView2NavigationStartingEventArgs(string uri) => Uri = uri;

        public string Uri { get; }
        public bool Cancel { get; set; }
    }

    public class CoreWebView2CreationProperties { }

    public class CoreWebView2
    {
        // No page here runs script or asks for a device, so these are kept and never used.
        public event EventHandler<CoreWebView2PermissionRequestedEventArgs> PermissionRequested;

        public Task<string> AddScriptToExecuteOnDocumentCreatedAsync(string javaScript) =>
            Task.FromResult(Guid.NewGuid().ToString());
    }
}

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control, ISupportInitialize
    {
        private static readonly HttpClient Http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        private readonly TextBox _page = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };
        private Uri _source;

        public WebView2()
        {
            Controls.Add(_page);
        }

        public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;

        public CoreWebView2 CoreWebView2 { get; private set; }
        public bool AllowExternalDrop { get; set; }
        public CoreWebView2CreationProperties CreationProperties { get; set; }
        public Color DefaultBackgroundColor { get; set; }
        public double ZoomFactor { get; set; }

        public Uri Source
        {
            get => _source;
            set
            {
                _source = value;
                Navigate(value);
            }
        }

        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
        {
            CoreWebView2 ??= new CoreWebView2();
            return Task.CompletedTask;
        }

        private async void Navigate(Uri uri)
        {
            var args = new CoreWebView2NavigationStartingEventArgs(uri.AbsoluteUri);
            NavigationStarting?.Invoke(this, args);
            if (args.Cancel || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                return;

            try
            {
                using HttpResponseMessage response = await Http.GetAsync(uri);
                int status = (int)response.StatusCode;
                if (status >= 300 && status < 400 && response.Headers.Location != null)
                {
                    Source = new Uri(uri, response.Headers.Location);
                    return;
                }
                _page.Text = await response.Content.ReadAsStringAsync();
            }
            catch (HttpRequestException ex)
            {
                _page.Text = "This page cannot be reached: " + uri + Environment.NewLine + ex.Message;
            }
        }

        public void BeginInit() { }

        public void EndInit() { }
    }
}
