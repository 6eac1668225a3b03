using System.Xml.Serialization;
using System;

namespace VideoScaler
{
    /// <summary>
    /// Stored as a &lt;Settings&gt; element. Any element missing from the file keeps the default
    /// set below.
    /// </summary>
    [XmlRoot("Settings")]
    public class AppSettings
    {
        public string Version { get; set; } = "1.5";
        public int MaxFileSize { get; set; } = 850;      //in MB
        public string SourceFolder { get; set; } = "";
        public string ToConvertFolder { get; set; } = "";
        public string ConvertedFolder { get; set; } = "";

        /// <summary>
        /// Wildcard patterns separated by a comma and a space.
        /// </summary>
        public string FileExtensions { get; set; } = "*.avi, *.mkv, *.mp4, *.wmv";

        //Handbrake settings
        public string PresetName { get; set; } = "H.264 MKV 720p30";
        public int Width { get; set; } = 720;     // If 0, height must be set.
        public int Height { get; set; } = 405;     // If 0, width must be set.
        public int AudioBitrate { get; set; } = 96;
        public double Quality { get; set; } = 23.0;
        public int BatchSize { get; set; } = 1;
        public string LogLevel { get; set; } = "Info";     //Info or Debug
    
        public int Threads { get; set; } = 1;      // number of cpu cores to use

        /// <summary>
        /// The default is taken from Utilities when the object is created. A value in the file
        /// replaces it.
        /// </summary>
        public string MrPath { get; set; } = Utilities.MovieRenamerPath;

        public bool EnableNotifications { get; set; } = false;
    }

}
