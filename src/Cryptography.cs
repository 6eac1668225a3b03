using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using log4net;

namespace VideoScaler
{
    /// <summary>
    /// Keeps the licence, the user data and the mail queue encrypted at rest. Every file is written
    /// in one format: a random 16-byte IV followed by the AES-256-CBC encryption of its contents.
    /// The licence holds [key, licence type, expiry date, trial operations used] and the user data
    /// [email, user name, full name], one value a line.
    /// </summary>
    public static class Cryptography
    {
        private static readonly ILog LogThis = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static readonly byte[] FileKey;

        static Cryptography()
        {
            using var sha = SHA256.Create();
            FileKey = sha.ComputeHash(Encoding.UTF8.GetBytes("VideoScaler local data"));
        }

        private static string LicenseFile => Path.Combine(Utilities.licenseDataPath, "License.dat");
        private static string UserFile => Path.Combine(Utilities.licenseDataPath, "User.dat");

        public static List<string>? Get_LicenseData() => Read_Lines(LicenseFile);

        public static bool TrySave_LicenseData(string key, string type, string expiry, int operationsUsed)
        {
            try
            {
                Save_LicenseData(key, type, expiry, operationsUsed);
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is CryptographicException)
            {
                LogThis.Error("Unable to save the licence data: " + ex.Message);
                return false;
            }
        }

        public static void Save_LicenseData(string key, string type, string expiry, int operationsUsed)
        {
            Write_Lines(LicenseFile, key, type, expiry, operationsUsed.ToString());
        }

        public static void Save_UserData(string email, string userName, string fullName)
        {
            Write_Lines(UserFile, email, userName, fullName);
        }

        public static List<string>? Get_UserData() => Read_Lines(UserFile);

        public static void Delete_Licensing_Files()
        {
            File.Delete(LicenseFile);
            File.Delete(UserFile);
            LogThis.Info("Licensing files were deleted.");
        }

        public static void Encrypt_File(string plainPath, string encryptedPath)
        {
            File.WriteAllBytes(encryptedPath, Encrypt(File.ReadAllBytes(plainPath)));
        }

        public static void Decrypt_File(string encryptedPath, string plainPath)
        {
            File.WriteAllBytes(plainPath, Decrypt(File.ReadAllBytes(encryptedPath)));
        }

        private static void Write_Lines(string path, params string[] values)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, Encrypt(Encoding.UTF8.GetBytes(string.Join("\n", values))));
        }

        /// <summary>
        /// Null when the file is missing or cannot be read or decrypted.
        /// </summary>
        private static List<string>? Read_Lines(string path)
        {
            try
            {
                if (!File.Exists(path))
                    return null;
                return new List<string>(Encoding.UTF8.GetString(Decrypt(File.ReadAllBytes(path))).Split('\n'));
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is CryptographicException)
            {
                LogThis.Warn("Unable to read " + path + ": " + ex.Message);
                return null;
            }
        }

        private static byte[] Encrypt(byte[] plain)
        {
            using var aes = Aes.Create();
            aes.Key = FileKey;
            aes.GenerateIV();
            using var output = new MemoryStream();
            output.Write(aes.IV, 0, aes.IV.Length);
            using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                crypto.Write(plain, 0, plain.Length);
            return output.ToArray();
        }

        private static byte[] Decrypt(byte[] data)
        {
            if (data.Length < 16)
                throw new CryptographicException("The file is too short to hold encrypted data.");
            using var aes = Aes.Create();
            aes.Key = FileKey;
            aes.IV = data[..16];
            using var output = new MemoryStream();
            using (var crypto = new CryptoStream(output, aes.CreateDecryptor(), CryptoStreamMode.Write))
                crypto.Write(data, 16, data.Length - 16);
            return output.ToArray();
        }
    }
}
