using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using log4net;

namespace VideoScaler
{
    /// <summary>
    /// Owns one settings file and the AppSettings read from it. After each successful load or save
    /// it copies the folder and notification values into the static Utilities fields.
    /// </summary>
    public class SettingsManager
    {
        /// <summary>
        /// The path to the settings file.
        /// </summary>
        private readonly string _settingsPath;
        
        /// <summary>
        /// The log4net logger.
        /// </summary>
        private static readonly ILog LogThis = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// The current settings.
        /// </summary>
        public AppSettings Settings { get; private set; }

        /// <summary>
        /// Constructs a new SettingsManager with the specified settings file path.
        /// </summary>
        /// <param name="settingsPath"></param>
        public SettingsManager(string settingsPath)
        {
            // Nothing is read from disk here. Settings keeps its defaults until Load succeeds, so
            // it can be read even when no file exists.
            _settingsPath = settingsPath;
            Settings = new AppSettings(); // start with defaults
        }

        /// <summary>
        /// Loads settings from the XML file.
        /// </summary>
        /// <returns></returns>
        public bool Load()
        {
            // Returns false and never throws for a missing or unreadable file. In both cases
            // Settings keeps its previous value and Utilities is not touched.
            try
            {
                LogThis.Info($"Loading settings from {_settingsPath}");
                if (!File.Exists(_settingsPath))
                {
                    LogThis.Warn($"Settings file not found: {_settingsPath}");
                    return false;
                }
                
                var serializer = new XmlSerializer(typeof(AppSettings));
                using (var fs = new FileStream(_settingsPath, FileMode.Open, FileAccess.Read))
                {
                    // Settings is replaced only if deserialization completes; a parse error
                    // reaches the catch before this assignment.
                    Settings = (AppSettings)serializer.Deserialize(fs);
                }
                
                LogThis.Info("Settings loaded successfully.");

                // Runs only after a complete read, so Utilities never picks up values from a
                // failed load.
                ApplySettingsToUtilities();

                return true;
            }
            catch (Exception ex)
            {
                LogThis.Error($"Error loading settings file {_settingsPath}", ex);
                return false;
            }
        }

        /// <summary>
        /// Applies the loaded settings to the Utilities class.
        /// </summary>
        private void ApplySettingsToUtilities()
        {
            Utilities.sourceFolder = Settings.SourceFolder;
            Utilities.toConvertFolder = Settings.ToConvertFolder;
            Utilities.convertedFolder = Settings.ConvertedFolder;
            Utilities.enableNotifications = Settings.EnableNotifications;
        }
        
        /// <summary>
        /// Saves the current settings to the XML file.
        /// </summary>
        /// <exception cref="Exception"></exception>
        public void Save()
        {
            try
            {
                // Saving to temp file first to avoid a corrupted save if the process fails.
                var tempPath = _settingsPath + ".tmp";
                var serializer = new XmlSerializer(typeof(AppSettings));
                using (var fs = new FileStream(tempPath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    serializer.Serialize(fs, Settings);
                    fs.Flush(true);  // make sure it is written to disk
                }
                
                // Replace original file.
                if (File.Exists(_settingsPath))
                {
                    // Swaps the new file in over the old one. The null argument means no backup
                    // copy is kept.
                    File.Replace(tempPath, _settingsPath, null);
                }
                else
                {
                    // File.Replace needs an existing destination, so the first save moves the temp
                    // file into place instead.
                    File.Move(tempPath, _settingsPath);
                }

                // Utilities is updated only once the file is in place. A failed save leaves the
                // previous values active and rethrows to the caller.
                ApplySettingsToUtilities();

                LogThis.Info($"Settings saved successfully to {_settingsPath}");
            }
            catch (Exception ex)
            {
                LogThis.Error($"Error saving settings file {_settingsPath}", ex);
                throw;// rethrow to let the caller know it failed
            }
        }
    }        
}
