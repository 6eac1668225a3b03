using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;

namespace VideoScaler
{
    /// <summary>
    /// Step 1: searches the source folder and its subfolders on a BackgroundWorker for videos larger
    /// than the MaxFileSize setting, skipping blocked, locked and excepted files, and loads what it
    /// found into the grid on the form's thread.
    /// </summary>
    public class FindLargeFiles
    {
        private static readonly ILog LogThis = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly ResizerForm _form;
        private readonly SettingsManager _settingsManager;
        private BackgroundWorker _worker;

        public FindLargeFiles(ResizerForm form, SettingsManager settingsManager)
        {
            _form = form;
            _settingsManager = settingsManager;
        }

        public void Start_Worker()
        {
            LogThis.Debug("Entering Start_Worker");
            _worker = new BackgroundWorker { WorkerSupportsCancellation = true };
            _worker.DoWork += Worker_DoWork;
            _worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            _worker.RunWorkerAsync();
        }

        public void Cancel()
        {
            LogThis.Info("Search cancel requested.");
            Utilities.searchCancelled = true;
            _worker?.CancelAsync();
        }

        private void Worker_DoWork(object? sender, DoWorkEventArgs e)
        {
            var worker = (BackgroundWorker)sender!;
            AppSettings settings = _settingsManager.Settings;
            double minBytes = Utilities.Convert_MB_To_Bytes(settings.MaxFileSize);

            Utilities.foundFiles.Clear();
            // Patterns are separated by a comma and a space, e.g. "*.avi, *.mkv".
            foreach (string pattern in settings.FileExtensions.Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries))
            {
                foreach (string path in Directory.EnumerateFiles(Utilities.sourceFolder, pattern.Trim(), SearchOption.AllDirectories))
                {
                    if (worker.CancellationPending || Utilities.searchCancelled)
                    {
                        e.Cancel = true;
                        return;
                    }

                    var fi = new FileInfo(path);
                    if (fi.Length <= minBytes || Utilities.IsBlockedFile(fi.FullName) ||
                        Utilities.IsLocked(fi.FullName) || Utilities.exceptions.Contains(fi.FullName))
                    {
                        continue;
                    }

                    Utilities.foundFiles.Add(new VideoFile
                    {
                        Checked = false,
                        SourceFolder = fi.DirectoryName,
                        Filename = fi.Name,
                        OriginalSize = $"{Utilities.Convert_Bytes_To_MB(fi.Length):####} MB",
                        CurrentSize = "",
                        FinalSize = "",
                        VideoLength = Utilities.Get_VideoLength(fi.FullName),
                        Status = ""
                    });
                }
            }
        }

        private void Worker_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            _worker.Dispose();
            _form.buttonFind.Enabled = true;
            _form.buttonFindCancel.Enabled = false;

            if (e.Cancelled)
            {
                LogThis.Info("Search was cancelled.");
                _form.Display_Msg("Search was cancelled.");
                return;
            }
            if (e.Error != null)
            {
                LogThis.Error("Search failed: " + e.Error.Message);
                _form.SetActiveBox("Step1");
                _form.Display_Msg("Search failed: " + e.Error.Message, "Red");
                return;
            }

            int maxFileSize = _settingsManager.Settings.MaxFileSize;
            Utilities.VideoFiles.ReplaceAll(Utilities.foundFiles);
            int n = Math.Min(Utilities.VideoFiles.Count, _settingsManager.Settings.BatchSize);
            foreach (VideoFile video in Utilities.VideoFiles.Take(n))
                video.Checked = true;

            Utilities.PlaySound(Utilities.soundEnabled, "Find");
            LogThis.Info($"Large videos found: {Utilities.VideoFiles.Count}.");

            if (Utilities.VideoFiles.Count > 0)
            {
                _form.SetActiveBox("Step2");
                _form.buttonCopy.Enabled = true;
                _form.buttonBack.Enabled = true;
                _form.Display_Msg($"Videos larger than {maxFileSize} MB found: {Utilities.VideoFiles.Count}.  First {n} are selected.");
            }
            else
            {
                _form.SetActiveBox("Step1");
                _form.Display_Msg($"No videos larger than {maxFileSize} MB were found.");
            }
        }
    }
}
