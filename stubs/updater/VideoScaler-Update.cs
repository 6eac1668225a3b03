// Stand-in for the maker's updater, VideoScaler-Update.exe (see README): the update-server stand-in
// (stubs/api_server.py) serves it, and the program downloads and starts it when a newer version is
// announced. It installs nothing: it says that it was started, and with which arguments, on
// standard output and, when VIDEOSCALER_STANDIN_LOG names a file, there.
// Built with mono's mcs beside the program (src/VideoScaler.csproj), so Mono can start it.
using System;
using System.IO;

internal static class Updater
{
    private static void Main(string[] args)
    {
        string line = "VideoScaler-Update started with " + args.Length + " arguments: " + string.Join(" ", args);
        Console.WriteLine(line);
        string log = Environment.GetEnvironmentVariable("VIDEOSCALER_STANDIN_LOG");
        if (!string.IsNullOrEmpty(log))
            File.AppendAllText(log, line + Environment.NewLine);
    }
}
