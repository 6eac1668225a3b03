/*
 * Replaces each selected video with its converted version on a background worker per row, while
 * keeping the original file recoverable if the move fails. Start_Worker queues a row index,
 * Worker_DoWork runs off the UI thread and sends ReplaceProgress records that
 * Worker_ProgressChanged applies to the shared Utilities.VideoFiles list, and
 * Worker_RunWorkerCompleted removes the worker from the shared Utilities.bgws list. Only the last
 * worker to finish updates the form, either re-enabling Replace after an error or emptying the
 * staging folders and moving on to the next batch.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
namespace VideoScaler
{
    public class ReplaceFiles
    {

        /// <summary>
        /// Progress message from the worker thread; a null Checked or Status means that property of
        /// the row is left as it is.
        /// </summary>
        private sealed class ReplaceProgress
        {
            public int Row { get; init; }
            public bool? Checked { get; init; }
            public string? Status { get; init; }
        }

        private static readonly log4net.ILog LogThis = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private ResizerForm _form;
        private SettingsManager _settingsManager;
        /// <summary>
        /// Overwritten on every Start_Worker call, so it only refers to the most recent worker;
        /// each running worker is tracked in Utilities.bgws.
        /// </summary>
        private BackgroundWorker Worker;
        public ReplaceFiles(ResizerForm form, SettingsManager settingsManager)
        {
            _form = form;
            _settingsManager = settingsManager;
        }
        /// <summary>
        /// Carries the row index into DoWork through RunWorkerAsync's argument.
        /// </summary>
        private sealed class ReplaceContext { public int Row { get; init; } }
        public void Start_Worker(int row)
        {
            LogThis.Debug("Entering Start_Worker");
            Worker = new BackgroundWorker() { WorkerReportsProgress = true };
            Worker.DoWork += Worker_DoWork;
            Worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            Worker.ProgressChanged += Worker_ProgressChanged;
            // The worker is registered before it starts, so the completion handler can tell from
            // an empty list that this batch is finished.
            Utilities.bgws.Add(Worker);
            LogThis.Debug("Background worker added to bgws.  Count is: " + Utilities.bgws.Count.ToString());

            
            Worker.RunWorkerAsync(new ReplaceContext { Row = row });

        }
        private void Worker_DoWork(object? sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            var ctx = (ReplaceContext)e.Argument!; 
            LogThis.Debug("Entering DoWork");
            string? filePath = null, toConvertFolder = null, convertedFolder = null, dest = null, source = null, backupPath = null;
            convertedFolder = Utilities.convertedFolder;
            toConvertFolder = Utilities.toConvertFolder;
            // ctx.Row must be a valid index into Utilities.VideoFiles.
            string fileName = Utilities.VideoFiles[ctx.Row].Filename;
            // For example, "clip.avi" with fileExtension ".mp4" gives "clip.mp4", taken from the
            // converted folder and placed in the row's source folder.
            string convertedName = Path.GetFileNameWithoutExtension(fileName) + Utilities.fileExtension;
            string originalPath = Utilities.VideoFiles[ctx.Row].FullPath;

            source = Path.Combine(convertedFolder, convertedName);
            dest = Path.Combine(Utilities.VideoFiles[ctx.Row].SourceFolder, convertedName);
            
            try
            {
                if (!File.Exists(source))
                {
                    throw new FileNotFoundException("Converted file does not exist.", source);
                }

                // The original is renamed rather than deleted, because dest can equal originalPath
                // when the extension does not change, and the .bak copy allows a restore.
                if (File.Exists(originalPath))
                {
                    backupPath = originalPath + ".bak";
                    // Removes a stale backup left from an earlier run so the rename has a free
                    // target.
                    if (File.Exists(backupPath)) File.Delete(backupPath);
                    LogThis.Debug("Temporarily renaming original file: " + originalPath + " -> " + backupPath);
                    string bakMoveResult = Utilities.MoveFile(originalPath, backupPath);
                    // Utilities.MoveFile results are compared with "0", which this code treats as
                    // success; any other string is treated as an error message.
                    if (bakMoveResult != "0")
                    {
                        throw new IOException("Failed to temporarily rename original file: " + originalPath);
                    }
                    LogThis.Info("Original file temporarily renamed: " + backupPath);
                }

                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                string moveResult = Utilities.MoveFile(source, dest);
                stopwatch.Stop();
                string elapsedTime = Utilities.FormatElapsedTime(stopwatch.Elapsed);
                LogThis.Info("Elapsed time for move: " + elapsedTime);

                if (moveResult != "0")
                {
                    LogThis.Error("File.Move error: " + dest + " " + moveResult);
                    // Restores only when the backup exists and nothing has taken the original name
                    // back.
                    if (backupPath != null && File.Exists(backupPath) && !File.Exists(originalPath))
                    {
                        string restoreResult = Utilities.MoveFile(backupPath, originalPath);
                        if (restoreResult == "0")
                            LogThis.Info("Original file restored: " + originalPath);
                        else
                            LogThis.Error("Failed to restore original file: " + originalPath + " " + restoreResult);
                    }
                    worker.ReportProgress(100, new ReplaceProgress { Row = ctx.Row, Status = "Error: " + moveResult });
                    // The throw sends control to the catch block, which reports again, so the
                    // row's final status holds this exception's message. Its restore check is
                    // skipped when the restore above succeeded, because the original path exists
                    // again.
                    throw new IOException("Failed to move converted file into place: " + dest);
                }

                LogThis.Info("File moved from: " + source + " to: " + dest);
                // The backup is deleted only after the converted file is in place.
                if (backupPath != null && File.Exists(backupPath))
                {
                    File.Delete(backupPath);
                    LogThis.Debug("Original backup deleted: " + backupPath);
                }
                // The "Replaced in " prefix is what ProgressChanged uses to tell success from
                // failure. Checked = false unselects the row.
                worker.ReportProgress(100, new ReplaceProgress { Row = ctx.Row, Checked = false, Status = "Replaced in " + Utilities.VideoFiles[ctx.Row].SourceFolder + "." });
                filePath = Path.Combine(toConvertFolder, fileName);
                // Removes the staged input copy for this row.
                if (File.Exists(filePath)) File.Delete(filePath);
                LogThis.Debug("Deleted file in ToConvert folder: " + filePath);
            }
            catch (Exception ex)
            {
                LogThis.Error("Exception has occurred during file replacement: " + ex.Message, ex);
                worker.ReportProgress(100, new ReplaceProgress { Row = ctx.Row, Status = "Error: " + ex.Message });
                if (backupPath != null && File.Exists(backupPath) && !File.Exists(originalPath))
                {
                    string restoreResult = Utilities.MoveFile(backupPath, originalPath);
                    if (restoreResult == "0")
                        LogThis.Info("Original file restored after replacement failure: " + originalPath);
                    else
                        LogThis.Error("CRITICAL: Unable to restore original file: " + originalPath + " - " + restoreResult);
                }
                // Rethrowing makes the exception reach RunWorkerCompleted as e.Error.
                throw;
            }
        }
        /// <summary>
        /// BackgroundWorker raises this through the synchronization context captured by
        /// RunWorkerAsync, so row updates happen on the UI thread when the worker is started from
        /// it.
        /// </summary>
        private void Worker_ProgressChanged(object? sender, ProgressChangedEventArgs e)
        {
            var data = (ReplaceProgress)e.UserState!;

            if (data.Checked is not null)
                Utilities.VideoFiles[data.Row].Checked = data.Checked.Value;

            if (data.Status is not null)
            {
                Utilities.VideoFiles[data.Row].Status = data.Status;
                // Every status without this prefix is logged as a failed replacement.
                if (data.Status.StartsWith("Replaced in "))
                {
                    Utilities.VideoFiles[data.Row].Replaced = true;
                    LogThis.Info(Utilities.VideoFiles[data.Row].Filename + " has been replaced in " + Utilities.VideoFiles[data.Row].SourceFolder);
                }
                else
                    LogThis.Error(Utilities.VideoFiles[data.Row].Filename + " replacement failed. File remains in " + Utilities.convertedFolder + ".");
            }


        }
        private void Worker_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            LogThis.Debug("Entering RunWorkerCompleted");
            BackgroundWorker worker = (BackgroundWorker)sender;

            // Exceptions in the completion logic are logged here and not rethrown.
            try
            {
            Utilities.bgws.Remove(worker);
            worker.Dispose();
            if (e.Error != null)
            {
                LogThis.Error("Thread has encountered an error: " + e.Error.Message);
            }

            // Only the last worker to finish does the final form update.
            if (Utilities.bgws.Count == 0)
            {
                // Checks every row in VideoFiles, not only this batch, for an "Error:" status.
                bool hasError = Utilities.VideoFiles.Any(v => v.Status != null && v.Status.StartsWith("Error:"));

                if (hasError)
                {
                    // On failure the staging folders are left as they are, so clicking Replace can
                    // retry with the same converted files.
                    Utilities._resizeInProgress = false;

                    _form.buttonReplace.Enabled = true;
                    _form.buttonBack2.Enabled = true;
                    _form.btnSettings.Enabled = true;
                    Utilities.videosReplaced = false;

                    LogThis.Error("Replacement failed. Temporary files have NOT been deleted.");
                    _form.Display_Msg("File replacement failed because one or more files are in use. Stop seeding the affected file(s), then click Replace to retry.", "Red");
                    return;
                }

                Utilities._resizeInProgress = false;
                _form.btnRenamer.Enabled = true;
                LogThis.Debug($"btnRenamer state at top of RunWorkerCompleted: {_form.btnRenamer.Enabled}");

                

                // success path
                Utilities.videosReplaced = true;
                Utilities.PlaySound(Utilities.soundEnabled, "Replace");
                // Staging folders are emptied only when no row reports an error.
                EmptyFolder(Utilities.toConvertFolder!);
                EmptyFolder(Utilities.convertedFolder!);

                

                // The return value decides both the message and which step box becomes active.
                bool hasMoreBatches = _form.SelectNextBatch();
               
                _form.btnRenamer.Enabled = true;
                _form.btnSettings.Enabled = true;
                _form.Display_Msg(
                    hasMoreBatches ? "Completed replacing files. Ready for next batch." : "All videos have been processed.",null);
                _form.SetActiveBox(hasMoreBatches ? "Step2" : "Step1");
                LogThis.Info("Selected files have been returned to their original folder locations.");
                LogThis.Debug($"btnRenamer state at bottom of RunWorkerCompleted: {_form.btnRenamer.Enabled}");
            }
            }
            catch (Exception ex)
            {
                LogThis.Error("Error when completing replacement worker: " + ex.Message);
            }
        }
        /// <summary>
        /// Deletes only the files directly inside the folder and leaves subfolders alone. A file
        /// that cannot be deleted is logged and skipped, so the remaining files are still deleted.
        /// </summary>
        private void EmptyFolder(string folderPath)
        {
            if (string.IsNullOrWhiteSpace(folderPath) || !Directory.Exists(folderPath)) return;
            foreach (var file in Directory.GetFiles(folderPath))
            {
                try { File.Delete(file); }
                catch (Exception ex) { LogThis.Error($"Failed to delete file '{file}': {ex.Message}"); }
            }
        }
    }
}
