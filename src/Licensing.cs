using System;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.Http.Json;
using System.Reflection;
using System.Reflection.Emit;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using log4net;
using Microsoft.Toolkit.Uwp.Notifications;
using Microsoft.Win32;
using static VideoScaler.Cryptography;
using VideoScaler.Properties;
using static System.IO.FileAttributes;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Net.Http.Headers;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using System.Drawing.Text;

namespace VideoScaler
{
    public static class Licensing
    {
        private static readonly ILog LogThis = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType);

        public static bool TrialAlreadyUsed { get; private set; }

        public static bool TrialRegistrationUnavailable { get; private set; }

        public static void License_Check()
        {
            // This check runs before any licence data is read. Environment.Exit ends the process,
            // so nothing below runs after a backward date change.
            if (Utilities.IsSystemDateManipulated())
            {
                MessageBox.Show(
                    "A backward system date change has been detected.\n\n" +
                    "Please restore your computer's correct date and restart the application.",
                    "System Date Change Detected",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                Environment.Exit(0);
            }

            // Get any saved license data first.
            List<string>? licenseData = Get_LicenseData();

            // No saved licence data exists. No licence has been saved yet.
            if (licenseData == null || licenseData.Count < 3)
            {
                // Fewer than three entries means there is no key, type and expiry to check. The
                // state is reset to an unstarted trial rather than treated as an error.
                Utilities.licenseStatus = "New";
                Utilities.licenseType = "Trial";
                Utilities.licenseExpiryDate = string.Empty;
                return;
            }

            // Check if the saved licence key is valid.
            if (!Check_Key(licenseData[0], out bool isLegacyKey))
            {
                LogThis.Warn("Saved license key is invalid.");

                // The licensing files are deleted only for accounts IsDeveloperAccount accepts.
                // For every other account the files stay and the state just falls back to a new
                // trial.
                if (IsDeveloperAccount())
                    Delete_Licensing_Files();

                Utilities.licenseStatus = "New";
                Utilities.licenseType = "Trial";
                Utilities.licenseExpiryDate = string.Empty;
                return;
            }

            // Check the saved expiry date.
            if (!DateTime.TryParse(licenseData[2], out var licenseExpiryDate))
            {
                LogThis.Error("Saved license expiry date is invalid.");

                Utilities.licenseStatus = "New";
                Utilities.licenseType = "Trial";
                Utilities.licenseExpiryDate = string.Empty;
                return;
            }

            // Legacy V1 licence detected.
            // Rewrite the licence file using the current V2 key format.
            if (isLegacyKey)
            {
                // The migrated key is rebuilt from the current disk serial and user SID. Type and
                // expiry are carried over as the stored strings.
                string serialNumber = Get_SerialNumber();
                string userSid = Get_UserSid();
                string v2Key = GenerateV2Key(serialNumber, userSid);

                // TryParse leaves the count at 0 when the fourth entry is missing or does not
                // parse, so the migrated record always holds a valid number.
                int trialOperationsUsed = 0;
                if (licenseData.Count > 3)
                    int.TryParse(licenseData[3], out trialOperationsUsed);

                bool migrated = Cryptography.TrySave_LicenseData(
                    v2Key,
                    licenseData[1],
                    licenseData[2],
                    trialOperationsUsed);

                // A failed migration is only logged. The V1 key already passed Check_Key, so the
                // licence stays usable, and the migration runs again on the next check because the
                // saved key is still V1.
                if (migrated)
                {
                    LogThis.Info("V1 licence successfully migrated to V2.");
                }
                else
                {
                    LogThis.Warn("V1 licence migration failed. Continuing with the existing licence.");
                }
            }

            // Status is derived from the parsed expiry, but type and expiry are published exactly
            // as the stored strings.
            Utilities.licenseStatus = Utilities.IsLicenseExpired(licenseExpiryDate) ? "Expired" : "Active";
            Utilities.licenseType = licenseData[1];
            Utilities.licenseExpiryDate = licenseData[2];

            LogThis.Info(
                $"Licence check completed. Status={Utilities.licenseStatus}, " +
                $"Type={Utilities.licenseType}, Expiry={Utilities.licenseExpiryDate}");
        }

        public static async Task<string> Create_License(
            string licenseType,
            string email,
            string fullName)
        {
            // The flags are reset on entry so values from an earlier call cannot carry over. After
            // an empty result they describe only this call.
            TrialAlreadyUsed = false;
            TrialRegistrationUnavailable = false;
            Utilities.trialGranted = false;

            try
            {
                // -------------------------------------------------------------
                // Get hardware and installation information
                // -------------------------------------------------------------

                string serialNumber = Get_SerialNumber();

                if (string.IsNullOrWhiteSpace(serialNumber))
                {
                    LogThis.Error("Unable to retrieve the hardware serial number.");
                    return string.Empty;
                }

                // Generate a v2 licence key that is tied to:
                //
                // 1. The physical hard disk serial number
                // 2. The Windows user account
                //
                // If either value changes, existing V2 licence keys will become invalid.
                string savedKey = GenerateV2Key(serialNumber, Get_UserSid());

                // Use today's date as the starting point for license expiration calculations.
                DateTime today = Utilities.Get_Today().Date;

                // Get the current username for user-data storage and validation.
                string userName = Utilities.UserName;
                // -------------------------------------------------------------
                // Work out the expiry date and whether the license has expired.
                // -------------------------------------------------------------

                DateTime expiryDate;

                // Developer accounts get a lifetime license.
                if (IsDeveloperAccount())
                {
                    // Developer accounts skip the licence-type switch and become Lifetime.
                    // Save_Licensed_User_Data then takes the non-trial path, with no server
                    // registration.
                    expiryDate = DateTime.Parse("31-Dec-2525");
                    Utilities.licenseStatus = "Active";
                    Utilities.licenseType = "Lifetime";
                }
                else
                {
                    // Normal customer licensing.
                    // Trial = 7 days
                    // Year 1 and Annual = 365 days
                    switch (licenseType)
                    {
                        case "Trial":
                            Utilities.licenseStatus = "Active";
                            Utilities.licenseType = "Trial";
                            // Trial expiry is 7 days after today's date. Year 1 and Annual both
                            // add 365 days.
                            expiryDate = today.AddDays(7);
                            break;

                        case "Year 1":
                            Utilities.licenseStatus = "Active";
                            Utilities.licenseType = "Year 1";
                            expiryDate = today.AddDays(365);
                            break;

                        case "Annual":
                            Utilities.licenseStatus = "Active";
                            Utilities.licenseType = "Annual";
                            expiryDate = today.AddDays(365);
                            break;

                        default:
                            LogThis.Error($"Unsupported license type: '{licenseType}'.");
                            return string.Empty;
                    }
                }

                // Store the expiry date in the same dd-MMM-yyyy format used elsewhere
                // in the app. Keeping one consistent format avoids parsing problems.
                string expiry = expiryDate.ToString("dd-MMM-yyyy");
                Utilities.licenseExpiryDate = expiry;
                // -------------------------------------------------------------
                // Save licence data.
                // -------------------------------------------------------------

                await Save_Licensed_User_Data(savedKey, Utilities.licenseType, expiry, userName, email, fullName);
                
                // For a new trial, Save_Licensed_User_Data registers the trial with the server.
                // trialGranted is set from the server response, not before the save/register call.
                // Return the licence key only if the trial was actually granted.
                if (Utilities.licenseType == "Trial" && !Utilities.trialGranted)
                {
                    LogThis.Warn("Trial license was not granted.");
                    return string.Empty;
                }

                // The saved files are read back and compared field by field. A non-empty return
                // means the save actually persisted what was computed, not just that no exception
                // occurred.
                List<string>? licenseData = Cryptography.Get_LicenseData();
                List<string>? userData = Cryptography.Get_UserData();

                // Expiry is compared as a date after TryParse, not as text. "dd-MMM-yyyy" uses
                // current-culture month names, and TryParse reads with that same culture.
                if (licenseData == null ||
                    licenseData.Count < 3 ||
                    licenseData[0] != savedKey ||
                    licenseData[1] != Utilities.licenseType ||
                    !DateTime.TryParse(licenseData[2], out var savedExpiry) ||
                    savedExpiry.Date != expiryDate.Date)
                {
                    LogThis.Error("Saved license data could not be verified.");
                    return string.Empty;
                }

                // The user record must hold the current user name at index 1, which is the field
                // Check_Key later compares.
                if (userData == null ||
                    userData.Count < 2 ||
                    userData[1] != userName)
                {
                    LogThis.Error("Saved user data could not be verified.");
                    return string.Empty;
                }

                return savedKey;
            }
            catch (Exception ex)
            {
                // Catch and log any unexpected error.
                LogThis.Error("Create_License failed.", ex);

                // Make sure the app does not continue in a licensed state if something failed.
                Utilities.licensedUser = false;

                return string.Empty;
            }
        }


        // This function is called by the License_Check function above.
        private static bool Check_Key(string savedKey, out bool isLegacyKey)
        {
            isLegacyKey = false;

            if (string.IsNullOrWhiteSpace(savedKey))
                return false;

            try
            {
                // Read the saved username from user data.
                List<string>? userData = Cryptography.Get_UserData();

                if (userData is not { Count: >= 2 } || string.IsNullOrWhiteSpace(userData[1]))
                {
                    LogThis.Info("User data is missing or incomplete.");
                    Utilities.licensedUser = false;
                    return false;
                }

                string savedUserName = userData[1];

                // Get the hardware serial number.
                string serialNumber = Get_SerialNumber();

                if (string.IsNullOrWhiteSpace(serialNumber))
                {
                    LogThis.Warn("Unable to retrieve the hardware serial number.");
                    Utilities.licensedUser = false;
                    return false;
                }

                // Preferred method:
                // Licence key is tied to both:
                // 1. The physical hard disk serial number
                // 2. The Windows user account
                string userSid = Get_UserSid();
                string v2Key = GenerateV2Key(serialNumber, userSid);

                // First try modern V2 validation.
                if (ValidateKey(savedKey, v2Key))
                {
                    Utilities.licensedUser = savedUserName == Utilities.UserName;
                    return Utilities.licensedUser;
                }

                // If that fails, try the older V1 format.
                // This lets customers who upgrade keep using their existing key,
                // while new keys generated by this version use the more secure V2 format.
                string legacyKey = GenerateKey(serialNumber);

                if (ValidateKey(savedKey, legacyKey))
                {
                    isLegacyKey = true;
                    Utilities.licensedUser = savedUserName == Utilities.UserName;
                    return Utilities.licensedUser;
                }

                // Neither V2 nor V1 key matched.
                Utilities.licensedUser = false;
                return false;
            }
            catch (Exception ex)
            {
                LogThis.Error("Exception validating license key.", ex);

                Utilities.licensedUser = false;
                return false;
            }
        }

        /// <summary>
        /// This overload checks only the V1 key, with the same user-name rule, and does not report
        /// whether the key was legacy.
        /// </summary>
        private static bool Check_Key(string savedKey)
        {
            if (string.IsNullOrWhiteSpace(savedKey))
                return false;

            try
            {
                // Read the saved username from user data.
                List<string>? userData = Cryptography.Get_UserData();
                if (userData is not { Count: >= 2 } || string.IsNullOrWhiteSpace(userData[1]))
                {
                    LogThis.Info("User data is missing or incomplete.");
                    Utilities.licensedUser = false;
                    return false;
                }
                string savedUserName = userData[1];
                // Get the hardware serial number.
                string serialNumber = Get_SerialNumber();
                if (string.IsNullOrWhiteSpace(serialNumber))
                {
                    LogThis.Warn("Unable to retrieve the hardware serial number.");
                    Utilities.licensedUser = false;
                    return false;
                }

                // Generate the expected key
                string expectedKey = GenerateKey(serialNumber);

                // The saved key must match the generated key, and the username must match the current Windows user.
                Utilities.licensedUser = ValidateKey(savedKey, expectedKey) &&
                                         savedUserName == Utilities.UserName;

                return Utilities.licensedUser;
            }
            catch (Exception ex)
            {
                LogThis.Error("Exception validating license key.", ex);
                Utilities.licensedUser = false;
                return false;
            }
        }


        // This function is called by Create_License function above.
        private static async Task Save_Licensed_User_Data(
            string savedKey,
            string licenseType,
            string licenseExpiryDate,
            string userName,
            string email,
            string fullName)
        {
            string appName = "VideoScaler";
            string machineName = Environment.MachineName;
            
            if (licenseType == "Trial")
            {
                TrialAlreadyUsed = false;
                TrialRegistrationUnavailable = false;
                Utilities.trialGranted = false;

                // Nothing is written locally until the server answers. If the server cannot be
                // reached, no trial data is saved at all.
                TrialRegistrationStatus status = await RegisterTrialCopy(
                    appName,
                    savedKey,
                    DateTime.Parse(licenseExpiryDate),
                    userName,
                    machineName);

                LogThis.Debug($"Trial registration status = {status}");

                switch (status)
                {
                    case TrialRegistrationStatus.Granted:
                        
                        // The trial copy was granted. Save the trial licence locally.
                        if (!Cryptography.TrySave_LicenseData(
                                savedKey,
                                licenseType,
                                licenseExpiryDate,
                                0))
                        {
                            LogThis.Error("Unable to save the granted trial licence.");
                            break;
                        }

                        Cryptography.Save_UserData(email, userName, fullName);
                        Utilities.trialGranted = true;

                        LogThis.Debug("Trial granted and saved.");
                        break;

                    case TrialRegistrationStatus.TrialAlreadyUsed:

                        TrialAlreadyUsed = true;

                        LogThis.Info("Trial registration denied: trial already used.");
                        break;

                    case TrialRegistrationStatus.UnableToContactServer:

                        TrialRegistrationUnavailable = true;

                        LogThis.Info("Unable to contact the server for trial registration.");
                        break;
                }

                return;
            }
            
            // For non-trial licences, save the local licence and user data immediately.
            if (!Cryptography.TrySave_LicenseData(
            savedKey,
            licenseType,
            licenseExpiryDate,
            0))
            {
                LogThis.Error("Unable to save the paid licence.");
                return;
            }

            // User data is written only after the licence data saved successfully.
            Cryptography.Save_UserData(email, userName, fullName);
        }

        /// <summary>
        /// Case-insensitive deserialization fills Granted from a "granted" property in any casing.
        /// </summary>
        private class TrialCopyResponse
        {
            /// <summary>
            /// True if this machine/user is allowed to run the trial.
            /// False if a trial has already been registered for this Windows user/product.
            /// </summary>
            public bool Granted { get; set; }
        }

        private enum TrialRegistrationStatus
        {
            Granted,
            TrialAlreadyUsed,
            UnableToContactServer
        }

        // Returns the first disk drive serial number combined with a fixed salt.
        private static string Get_SerialNumber()
        {
            string? serial = null;
            // Drives are visited in the order WMI returns them, and the first with a non-null
            // serial is used. A different first drive produces a different key.
            var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");
            foreach (ManagementObject queryObj in searcher.Get())
            {
                if (queryObj["SerialNumber"] != null)
                {
                    serial = queryObj["SerialNumber"].ToString().Trim();
                    // The serial is trimmed before the salt is appended, so surrounding whitespace
                    // in the WMI value does not affect the key.
                    return serial + "SERIAL_SALT_PLACEHOLDER";
                }
            }
            // Empty means no drive reported a serial. Create_License and Check_Key treat that as
            // failure.
            return string.Empty;
        }

        // This function generates a 20-character key from the serial number and the user SID.
        private static string GenerateV2Key(string serialNumber, string userSid)
        {
            /*
             * V2 Licence Key
             * -----------------------------------
             * The licence key is tied to:
             *
             * 1. Physical storage serial number
             * 2. Windows user account (SID)
             * 3. Embedded licensing secret
             *
             * If these change -> licence becomes invalid.
             */
            string secret = "V2_KEY_SECRET_PLACEHOLDER";

            string payload =
                $"{serialNumber}|{userSid}|{secret}";

            using var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret));
            byte[] hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(payload));
            // HMAC-SHA256 gives 32 bytes, which is 64 upper-case hex characters. Only the first 20
            // are kept and split into four groups of five, giving a 23-character key shaped like
            // "0A1B2-C3D4E-5F6A7-B8C9D".
            string rawKey = Convert.ToHexString(hash).Substring(0, 20);

            return string.Join("-",
                Enumerable.Range(0, 4)
                .Select(i => rawKey.Substring(i * 5, 5)));
        }

        // Generates the legacy V1 20-character key from the serial number only.
        private static string GenerateKey(string serialNumber)
        {
            string lic_key;
            string key = "V1_KEY_SECRET_PLACEHOLDER";
            string data = serialNumber + "|" + key;

            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
            {
                var computedHash = hmac.ComputeHash(Encoding.UTF8.GetBytes(data));
                // This produces the same shape as the V2 key: the dashes from BitConverter are
                // stripped, then the first 20 hex characters are grouped 5-5-5-5. A saved key's
                // format therefore cannot tell V1 from V2. Only recomputing both keys tells them
                // apart.
                var rawKey = BitConverter.ToString(computedHash).Replace("-", "").Substring(0, 20);
                lic_key = $"{rawKey.Substring(0, 5)}-{rawKey.Substring(5, 5)}-{rawKey.Substring(10, 5)}-{rawKey.Substring(15, 5)}";
            }
            return lic_key;
        }

        // The saved license key has to be the same as the generated key, so compare them as a "final check".
        // This function returns either true or false.
        // NOTE:
        // The expected key is generated from data already available on this machine:
        // hard drive serial number + user SID.
        //
        // This prevents the saved licence file from being copied to another machine/user,
        // but it does NOT fully prevent manual inspection or tampering because the comparison
        // still happens inside the application.
        private static bool ValidateKey(string savedKey, string expectedKey)
        {
            // Case is ignored, so a key saved or typed in lower-case hex still matches the
            // upper-case key that both generators produce.
            return string.Equals(
                savedKey,
                expectedKey,
                StringComparison.OrdinalIgnoreCase);
        }

        private static async Task<TrialRegistrationStatus> RegisterTrialCopy(
            string product,
            string serialNumber,
            DateTime expiryDate,
            string userName,
            string machineName)
        {
            try
            {
                // The licence key is sent as serial_number. The expiry goes out as yyyy-MM-dd,
                // whatever the local dd-MMM-yyyy format is.
                var payload = new
                {
                    product = product,
                    version = Utilities.appVersion,
                    serial_number = serialNumber,
                    expiry_date = expiryDate.ToString("yyyy-MM-dd"),
                    user_name = userName,
                    machine_name = machineName
                };

                string json = JsonSerializer.Serialize(payload);

                using StringContent content = new(
                    json,
                    Encoding.UTF8,
                    "application/json");

                HttpResponseMessage response =
                    await ApiClient.Instance.PostAsync(
                        "trial-copy",
                        content);

                // A non-success status, a body of JSON null, or an exception (including
                // unparseable JSON) all map to UnableToContactServer. Only a parsed response with
                // Granted false means the trial was already used.
                if (!response.IsSuccessStatusCode)
                {
                    string error =
                        await response.Content.ReadAsStringAsync();

                    LogThis.Debug(
                        $"Unable to register trial copy. " +
                        $"Status: {(int)response.StatusCode}, " +
                        $"Response: {error}");

                    return TrialRegistrationStatus.UnableToContactServer;
                }

                string result =
                    await response.Content.ReadAsStringAsync();

                TrialCopyResponse? trialResponse =
                    JsonSerializer.Deserialize<TrialCopyResponse>(
                        result,
                        new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = true
                        });

                if (trialResponse is null)
                {
                    LogThis.Info(
                        "Trial API returned an empty response.");

                    return TrialRegistrationStatus.UnableToContactServer;
                }

                LogThis.Info(
                    $"Trial copy registration result: " +
                    $"Granted = {trialResponse.Granted}");

                // A response whose JSON lacks the granted property leaves Granted false. That
                // response is reported as TrialAlreadyUsed, not as a contact failure.
                return trialResponse.Granted
                    ? TrialRegistrationStatus.Granted
                    : TrialRegistrationStatus.TrialAlreadyUsed;
            }
            catch (Exception ex)
            {
                LogThis.Error(
                    "Exception registering trial copy.",
                    ex);

                return TrialRegistrationStatus.UnableToContactServer;
            }
        }


        /// <summary>
        /// Paid licence types have no operation limit, but only while active. Any status other than
        /// "Active" refuses every request.
        /// </summary>
        public static bool TrialOperationAllowed(int requestedOperations)
        {
            // Non-active licences are not allowed any operations.
            if (Utilities.licenseStatus != "Active")
                return false;

            // Not a trial, no operation limit.
            if (Utilities.licenseType != "Trial")
                return true;

            // Unknown/invalid operation count. Fail safe.
            if (requestedOperations <= 0)
                return false;

            // A missing or non-numeric count reads as 0 here.
            int used = Get_TrialOperationsUsed();

            // Already at or beyond the allocation.
            if (used >= 10)
                return false;

            // A trial allows ten operations in total. With 7 used, a request for 3 is allowed (3
            // <= 10 - 7) and a request for 4 is refused.
            return requestedOperations <= 10 - used;
        }

        public static int Get_TrialOperationsUsed()
        {
            List<string>? keyData = Get_LicenseData();

            if (keyData == null || keyData.Count < 4)
                return 0;

            // Returns 0 when the licence data has no fourth entry or it does not parse, so such a
            // record behaves as an unused trial.
            return int.TryParse(keyData[3], out int used)
                ? used
                : 0;
        }

        // Records one trial operation in the saved licence data.
        public static void RecordTrialOperation()
        {
            LogThis.Debug("Entering RecordTrialOperation.");

            if (Utilities.licenseType != "Trial")
            {
                LogThis.Debug("RecordTrialOperation exiting - license is not Trial.");
                return;
            }

            List<string>? keyData = Get_LicenseData();
            LogThis.Debug($"RecordTrialOperation: keyData count = {keyData?.Count ?? 0}");

            // A record with only three entries is left untouched. Its count is never raised and
            // TrialOperationAllowed keeps reading it as 0.
            if (keyData == null || keyData.Count < 4)
            {
                LogThis.Debug("RecordTrialOperation exiting - invalid license data.");
                return;
            }

            if (!int.TryParse(keyData[3], out int used))
                used = 0;

            LogThis.Debug($"Trial operations before increment: {used}");

            used++;
            LogThis.Debug($"Trial operations after increment: {used}");


            // The whole record is rewritten with the same key, type and expiry, so only the
            // counter changes. Each call adds exactly one.
            Save_LicenseData(keyData[0], keyData[1], keyData[2], used);

            LogThis.Debug("Exiting RecordTrialOperation.");
        }

        public static string Get_InstallationSerialNumber()
        {
            string serialNumber = Get_SerialNumber();
            string userSid = Get_UserSid();

            return GenerateV2Key(serialNumber, userSid);
        }

        private static string Get_UserSid()
        {
            using WindowsIdentity identity = WindowsIdentity.GetCurrent();

            // identity.User can be null. The exception thrown here is caught in Check_Key and
            // Create_License, which then report failure.
            string? sid = identity.User?.Value;

            if (sid is null)
            {
                throw new InvalidOperationException(
                    "Unable to obtain the current Windows user's SID.");
            }

            return sid;
        }

        private static bool IsDeveloperAccount()
        {
            // Returns false whenever IsDebugMode is true. Otherwise the current Windows user name
            // is matched case-insensitively against two fixed names.
            if (Utilities.IsDebugMode())
                return false;

            // In RELEASE builds, the actual Windows account decides.
            return
                Environment.UserName.Equals("devuser1", StringComparison.OrdinalIgnoreCase) ||
                Environment.UserName.Equals("devuser2", StringComparison.OrdinalIgnoreCase);
        }
    }
}
