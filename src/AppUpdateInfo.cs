/*
 * Holds update details as strings; all default to empty except MinVersion, which stays null unless
 * set.
 */
using System;

namespace VideoScaler
{
    public class AppUpdateInfo
    {
        public string Project { get; set; } = "";
        public string Version { get; set; } = "";
        public string BaseUrl { get; set; } = "";
        public string? MinVersion { get; set; }
    }
}
