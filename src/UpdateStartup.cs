/*
 * Checks a remote version.json for a newer build of the running executable and, if one is found,
 * downloads an updater and launches it. CheckAndHandleUpdates builds the version URL, compares the
 * published version with the file version, and checks the updater's name and host. It then shows a
 * status form while EnsureUpdater saves the updater into the app data folder, and StartUpdate runs
 * that saved file with arguments. Each failure logs a warning and returns false, so the caller can
 * carry on normally.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace VideoScaler
{
    internal static class UpdateStartup
    {
        private static readonly log4net.ILog LogThis =
        log4net.LogManager.GetLogger(
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns true only when the updater process was started. It returns false when the app is
        /// already up to date, and on any fetch, parse, validation, download or launch failure.
        /// </summary>
        public static async Task<bool> CheckAndHandleUpdates()
        {
            /* ---------- Determine URL & version ---------- */
            string exePath = System.Windows.Forms.Application.ExecutablePath;
            // The exe name picks the folder on the server, so Foo.exe reads base +
            // "Foo/version.json". No slash is added after the setting, so the setting must end
            // with one.
            string appName = Path.GetFileNameWithoutExtension(exePath);

            string versionUrl =
                $"{Utilities.Get_EmailSetting("UpdateBaseUrl")}{appName}/version.json";
            LogThis.Debug("Version URL: " + versionUrl);

            // FileVersion is null when the executable has no version resource, which the check
            // below handles.
            string currentVersion = FileVersionInfo
                                      .GetVersionInfo(exePath).FileVersion;

            if (string.IsNullOrWhiteSpace(currentVersion) ||
                currentVersion == "1.0.0.0")
            {
                currentVersion = "0.0.0.0"; // always offer update for null/default
            }

            // This 10-second timeout covers only the version.json request. EnsureUpdater creates
            // its own client with the default timeout.
            using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

            /* ---------- Fetch version.json ---------- */
            string json;
            try
            {
                json = await client.GetStringAsync(versionUrl);
            }
            catch (Exception ex)
            {
                LogThis.Warn("Error getting version.json " + ex.Message);
                return false;                     // network / server error
            }

            AppUpdateInfo? update;
            try
            {
                // Case-insensitive matching lets a key such as "project" bind to Project. A JSON
                // body of null gives a null result, which the check below rejects.
                update = JsonSerializer.Deserialize<AppUpdateInfo>(
                             json,
                             new JsonSerializerOptions
                             { PropertyNameCaseInsensitive = true });
            }
            catch (Exception ex)
            {
                LogThis.Warn("Failed to parse version.json: " + ex.Message);
                return false;
            }

            // Version.TryParse needs two to four numeric parts, so "2.1" passes and "2" fails.
            if (update is null ||
                string.IsNullOrWhiteSpace(update.Project) ||
                !Version.TryParse(update.Version, out Version latest) ||
                string.IsNullOrWhiteSpace(update.BaseUrl))
            {
                LogThis.Warn("Update check failed: invalid version.json.");
                return false;
            }

            /* ---------- check version ---------- */
            var current = new Version(currentVersion);
            LogThis.Debug($"Current Version: {current}");
            LogThis.Debug($"Latest Version: {latest}");

            // Versions compare part by part, so 1.2.10 is newer than 1.2.9.
            if (latest <= current)
            {
                LogThis.Debug("Application is up to date.");
                return false;
            }

            /* ---------- updater ---------- */
            string updaterName = update.Project + "-Update.exe";
            // Rejects any name with a directory part or invalid character. For example, a project
            // of "..\x" would change the result of GetFileName. This keeps the saved file inside
            // appDataPath when it is combined with that path later.
            if (updaterName != Path.GetFileName(updaterName) ||
                updaterName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                LogThis.Warn("Update check failed: invalid project name in version.json.");
                return false;
            }
            // EscapeDataString encodes spaces and other reserved characters in the name. The
            // authority comparison below includes scheme and port as well as host.
            string updaterUrl = update.BaseUrl + "/" + Uri.EscapeDataString(updaterName);
            // The updater is run once downloaded, so it comes only from the update server that
            // answered, never from another address that version.json names.
            if (!Uri.TryCreate(updaterUrl, UriKind.Absolute, out Uri updaterUri) ||
                updaterUri.GetLeftPart(UriPartial.Authority) != new Uri(versionUrl).GetLeftPart(UriPartial.Authority))
            {
                LogThis.Warn("Update check failed: the updater is not on the update server.");
                return false;
            }

            // The using block disposes the form on every return inside it, including the early
            // false.
            using (var form = new StartupUpdaterForm())
            {
                form.Show();
                // Handles pending window messages so the new form paints before the download
                // starts.
                System.Windows.Forms.Application.DoEvents();

                form.SetStatus("Downloading installer...Please wait.");

                // ConfigureAwait(true) resumes on the UI context, so SetStatus runs on the thread
                // that owns the form.
                bool updaterReady = await EnsureUpdater(updaterUrl, updaterName)
                                            .ConfigureAwait(true);

                if (!updaterReady)
                {
                    LogThis.Warn("Updater could not be downloaded.");
                    return false;      // continue normally
                }

                form.SetStatus("Launching installer...");
                // Leaves the launch status on screen for half a second before the handoff.
                await Task.Delay(500);

                /* ---------- Ensure license key ---------- */
                var licenseData = Cryptography.Get_LicenseData();
                // The key is the first entry, but only when the list has at least three entries.
                // Otherwise it is empty, and the update still goes ahead.
                string licenseKey =
                    licenseData is { Count: >= 3 } ? licenseData[0] : string.Empty;

                if (string.IsNullOrWhiteSpace(licenseKey))
                {
                    LogThis.Warn("Unable to retrieve license key. Version reporting will be unavailable.");
                }

                /* ---------- hand off to updater ---------- */
                return StartUpdate(updaterName, update.Project, licenseKey);
            }
        }

        private static async Task<bool> EnsureUpdater(
                                 string updaterUrl,
                                 string updaterName)
        {
            string localPath =
                Path.Combine(Utilities.appDataPath, updaterName);

            try
            {
                // FileMode.Create below overwrites any updater saved by an earlier run.
                using var client  = new HttpClient();
                using HttpResponseMessage resp =
                    await client.GetAsync(updaterUrl,
                                          HttpCompletionOption.ResponseHeadersRead);

                // A non-success status throws here, and the catch turns it into a false result.
                resp.EnsureSuccessStatusCode();

                using Stream inStream = 
                              await resp.Content.ReadAsStreamAsync();
                await using FileStream file =
                              new FileStream(localPath,
                                             FileMode.Create,
                                             FileAccess.Write,
                                             FileShare.None,
                                             bufferSize: 81920,
                                             useAsync: true);
                // ResponseHeadersRead lets the body stream to disk in 80 KB chunks instead of
                // being buffered whole in memory.
                await inStream.CopyToAsync(file);
            }
            catch (Exception ex)
            {
                LogThis.Warn("Updater download failed:\n"
                                 + ex.Message + "\n" + localPath);
                return false;
            }

            return true;
        }

        private static bool StartUpdate(string updaterName,
                                string product,
				string licenseKey)
        {
            try
            {
                string fullPath = Path.Combine(Utilities.appDataPath, updaterName);
                // Checks that the file exists again before launching it.
                if (!File.Exists(fullPath))
                {
                    LogThis.Warn("Updater not found: " + fullPath);
                    return false;
                }

                var psi = new ProcessStartInfo
                {
                    FileName = fullPath,

                    // inherits users privileges
                    UseShellExecute = true,

                    WorkingDirectory = Path.GetDirectoryName(fullPath)
                };

                string appDir = Utilities.appDataPath;
                // ArgumentList quotes each entry, so a data path with spaces reaches the updater
                // as one argument. The order is the mode flag, the data folder, the project, then
                // the key.
                psi.ArgumentList.Add("SELFUPDATE");
                psi.ArgumentList.Add(appDir);
                psi.ArgumentList.Add(product);
                // An empty string keeps the key in fourth position even when no key is available.
                psi.ArgumentList.Add(licenseKey ?? string.Empty);

                // Logs only whether a key is present, never the key itself.
                LogThis.Debug($"Starting updater for {product}. " +
                      $"License key supplied: {!string.IsNullOrWhiteSpace(licenseKey)}");

                // Returns true once Process.Start completes without throwing.
                Process.Start(psi);
                return true;
            }
            catch (Exception ex)
            {
                LogThis.Warn("Update failed to start:\n" + ex.Message);
                return false;
            }
        }
    }
}
