// Stand-in: the .NET 8 members that the program calls and that Mono's .NET Framework 4.8 lacks,
// supplied as extension members (and one static property for the bare name DeviceDpi) that do
// their work on Mono.
global using static VideoScaler.Compat.Net8Compat;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace System.Windows.Forms
{
    public enum HighDpiMode { DpiUnaware, SystemAware, PerMonitor, PerMonitorV2, DpiUnawareGdiScaled }
}

namespace VideoScaler.Compat
{
    public static class Net8Compat
    {
        /// <summary>The DPI the forms are drawn at: Mono gives every form the screen's DPI.</summary>
        public static int DeviceDpi
        {
            get
            {
                using var g = Graphics.FromHwnd(IntPtr.Zero);
                return (int)Math.Round(g.DpiX);
            }
        }

        extension(Application)
        {
            /// <summary>Mono has no per-monitor DPI awareness to set.</summary>
            public static bool SetHighDpiMode(HighDpiMode mode) => false;
        }

        extension(Convert)
        {
            public static string ToHexString(byte[] bytes) => BitConverter.ToString(bytes).Replace("-", "");
        }

        extension(FolderBrowserDialog dialog)
        {
            /// <summary>Mono's dialog always shows the description above the tree.</summary>
            public bool UseDescriptionForTitle { get => true; set { } }

            /// <summary>The dialog opens at SelectedPath, so that is the starting folder.</summary>
            public string InitialDirectory { get => dialog.SelectedPath; set => dialog.SelectedPath = value; }
        }

        /// <summary>Ends the process, and with entireProcessTree its descendants first (from /proc).</summary>
        public static void Kill(this Process process, bool entireProcessTree)
        {
            if (entireProcessTree)
                foreach (var child in ChildIds(process.Id))
                    try { Process.GetProcessById(child).Kill(true); } catch (ArgumentException) { }
            process.Kill();
        }

        private static int[] ChildIds(int parent) =>
            Directory.GetDirectories("/proc")
                .Select(d => Path.GetFileName(d))
                .Where(n => n.All(char.IsDigit))
                .Where(n =>
                {
                    try
                    {
                        // /proc/<pid>/stat: "pid (name) state ppid ..."; the name may hold spaces.
                        var stat = File.ReadAllText($"/proc/{n}/stat");
                        return stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1] == parent.ToString();
                    }
                    catch (IOException) { return false; }
                })
                .Select(int.Parse)
                .ToArray();
    }
}
