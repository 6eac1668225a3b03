/*
 * Runs one HandBrake conversion per video row on a BackgroundWorker and reflects its progress and
 * outcome in the shared Utilities.VideoFiles list and the form's buttons. Start_Worker builds a
 * ResizeContext for the row, registers the worker in Utilities.bgws and starts it. Worker_DoWork
 * runs the external process with redirected output, turns its "Encoding:" lines into
 * ResizeProgress reports and keeps the process id in Utilities.PIDs while it runs.
 * Worker_RunWorkerCompleted judges the result, moves the source back on failure or records history
 * on success, and settles the whole batch once bgws is empty.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using log4net;

namespace VideoScaler;
public class Resize
{
    #region Instance fields and properties

    private ResizerForm _form;
    private readonly SettingsManager _settingsManager;
    /// <summary>
    /// Logger named after the declaring type, found by reflection on the current method.
    /// </summary>
    private static readonly ILog LogThis =
        LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()!.DeclaringType!);

    #endregion

    #region Constructor 

    public Resize(ResizerForm form, SettingsManager settingsManager)
    {
        _form = form;
        _settingsManager = settingsManager;
    }

    #endregion

    #region Class methods

    /// <summary>
    /// Starts an asynchronous conversion for the entry at index row of Utilities.VideoFiles.
    /// Renamer and Replace stay disabled until a completion handler turns them back on. Each call
    /// creates its own worker and context, so several rows can convert at once.
    /// </summary>
    public void Start_Worker(string exeLine, string parms, int row, string HBpresetName)
    {
        _form.btnRenamer.Enabled = false;
        _form.buttonReplace.Enabled = false;

        var video = Utilities.VideoFiles[row];
        var context = new ResizeContext
        {
            ExeLine = exeLine,
            Parameters = parms,
            Row = row,
            SourceFile = Path.Combine(Utilities.toConvertFolder, video.Filename),
            OriginalFile = video.FullPath,
            OutputFile = Path.Combine(Utilities.convertedFolder,
                Path.GetFileNameWithoutExtension(video.Filename) + Utilities.fileExtension),
            PresetName = HBpresetName
        };

        var worker = new BackgroundWorker();
        worker.WorkerReportsProgress = true;
        worker.WorkerSupportsCancellation = true;
        worker.DoWork += Worker_DoWork;
        // The lambda captures context because RunWorkerCompletedEventArgs.Result throws when the
        // run was cancelled or faulted, yet the failure paths still need the file paths.
        worker.RunWorkerCompleted += (s, e) => Worker_RunWorkerCompleted(s, e, context);
        worker.ProgressChanged += Worker_ProgressChanged;

        // Added before RunWorkerAsync so that this worker's own completion handler finds and
        // removes it.
        Utilities.bgws.Add(worker);
        worker.RunWorkerAsync(context);
    }

    /// <summary>
    /// Runs on a thread-pool thread. An exception thrown here reaches Worker_RunWorkerCompleted as
    /// e.Error, after the finally block has run.
    /// </summary>
    private void Worker_DoWork(object? sender, DoWorkEventArgs e)
    {
        var Worker = (BackgroundWorker)sender!;
        var context = (ResizeContext)e.Argument!;
        var errorMessages = new ConcurrentQueue<string>();
        var Proc = new Process();
        var processTimer = new Stopwatch();
        int workerPid = 0;

        try
        {
            LogThis.Debug("Entering DoWork");
            double newFileSize = 0;
            double estimatedSize = 0;

            LogThis.Info($"HandBrake command line: {context.ExeLine} {context.Parameters}");

            Proc.StartInfo.FileName = context.ExeLine;
            Proc.StartInfo.Arguments = context.Parameters;
            Proc.StartInfo.UseShellExecute = false;
            Proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            Proc.StartInfo.CreateNoWindow = true;
            Proc.StartInfo.RedirectStandardOutput = true;
            Proc.StartInfo.RedirectStandardError = true;

            // Raised on a separate thread for each stdout line. It writes the captured size locals
            // and reports progress at a fixed 50 percent.
            Proc.OutputDataReceived += (s, f) =>
            {
                if (!string.IsNullOrEmpty(f.Data))
                {
                    if (f.Data.StartsWith("Encoding:"))
                    {
                        var status = "Scaling video: ";
                        // Skips the first comma and the space after it. For "Encoding: task 1 of
                        // 1, 45.30 % (ETA 00:05:12)" the status becomes "Scaling video: 45.30 %
                        // (ETA 00:05:12)". With no comma IndexOf gives -1, so pos is 1 and only
                        // the first character is dropped.
                        var pos = f.Data.IndexOf(",") + 2;
                        var len = f.Data.Length - pos;

                        status = status + f.Data.Substring(pos, len);
                        newFileSize = Utilities.Get_FileSize(context.OutputFile);
                        estimatedSize = Utilities.Get_EstimatedFileSize(status, newFileSize);
                        // "###0" rounds to whole megabytes, so 12.6 is shown as "13 MB".
                        Worker.ReportProgress(50, new ResizeProgress
                        {
                            Row = context.Row,
                            Size = newFileSize.ToString("###0") + " MB",
                            EstimatedSize = estimatedSize.ToString("###0") + " MB",
                            Status = status
                        });
                    }
                }
            };

            // Stderr lines are only gathered. They go into the result and are logged only when the
            // conversion is judged failed.
            Proc.ErrorDataReceived += (s, f) =>
            {
                if (!string.IsNullOrWhiteSpace(f.Data))
                {
                    errorMessages.Enqueue(f.Data);
                }
            };
            // Started before Process.Start, so the elapsed time includes process startup.
            processTimer.Start();
            if (!Proc.Start())
                throw new InvalidOperationException("HandBrake could not be started.");

            // workerPid stays 0 unless Start succeeded, so the finally block removes only an id
            // that was added.
            workerPid = Proc.Id;
            Utilities.PIDs.Add(Proc.Id);
            LogThis.Info($"Process added to list: {Proc.Id}");

            Proc.BeginOutputReadLine();
            Proc.BeginErrorReadLine();
            // The parameterless WaitForExit also waits for the redirected streams to reach end of
            // file, so errorMessages is complete before it is joined below.
            Proc.WaitForExit();

            processTimer.Stop();

            // Checked only after the process has exited, so a cancel request is seen once
            // HandBrake has stopped. A cancelled run returns no Result.
            if (e.Cancel || Worker.CancellationPending)
            {
                LogThis.Debug($"Scale operation cancelled for: {context.SourceFile}");
                Worker.ReportProgress(100, new ResizeProgress
                {
                    Row = context.Row,
                    Status = "Cancelled"
                });
                e.Cancel = true;
                return;
            }

            var ElapsedTime = Utilities.FormatElapsedTime(processTimer.Elapsed);
            var exitCode = Proc.ExitCode;
            LogThis.Info($"HandBrake exit code for {context.SourceFile}: {exitCode}");
            LogThis.Info($"Elapsed time for conversion of {context.SourceFile}: {ElapsedTime}");
            // The queue is joined in arrival order, one stderr line per text line.
            e.Result = new ResizeResult
            {
                Row = context.Row,
                OutputFile = context.OutputFile,
                PresetName = context.PresetName,
                ElapsedTime = ElapsedTime,
                ExitCode = exitCode,
                ErrorOutput = string.Join(Environment.NewLine, errorMessages)
            };
        }
        finally
        {
            if (workerPid != 0)
            {
                // Runs on every exit path, including exceptions and cancellation, so PIDs holds
                // only running conversions.
                Utilities.PIDs.Remove(workerPid);
                LogThis.Info($"Process removed from list: {workerPid}");
            }
            Proc.Dispose();
        }
    }

    /// <summary>
    /// Null fields are skipped, so the cancel report changes only Status and leaves the size
    /// columns as they were.
    /// </summary>
    private void Worker_ProgressChanged(object? sender, ProgressChangedEventArgs e)
    {
        var progress = (ResizeProgress)e.UserState!;
        if (progress.Size != null)
            Utilities.VideoFiles[progress.Row].CurrentSize = progress.Size;
        if (progress.EstimatedSize != null)
            Utilities.VideoFiles[progress.Row].FinalSize = progress.EstimatedSize;
        if (progress.Status != null)
            Utilities.VideoFiles[progress.Row].Status = progress.Status;
    }

    /// <summary>
    /// Deals with one of three outcomes (cancelled, exception, or normal exit), then runs the batch
    /// wrap-up when this was the last worker.
    /// </summary>
    private void Worker_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e, ResizeContext context)
    {
        LogThis.Debug("Entering RunWorkerCompleted");
        BackgroundWorker Worker = (BackgroundWorker)sender!;

        try
        {
            // A failed removal is logged but does not stop the status updates.
            Utilities.bgws.Remove(Worker);
        }
        catch (Exception ex)
        {
            LogThis.Error($"Error when removing from bgws list: {ex.Message}");
        }
        Worker.Dispose();
        var row = context.Row;

        if (e.Cancelled)
        {
            LogThis.Debug("Scale operation has been cancelled.");
            Utilities.videosResized = false;
            Utilities.VideoFiles[row].Status = "Cancelled";
            // Deletes the converted output of every row in the list, not just this one. The source
            // file is not moved back on cancel.
            Delete_Cancelled();

            _form.btnSettings.Enabled = true;
            _form.buttonBack2.Enabled = true;
            _form.buttonResize.Enabled = true;
            _form.buttonResizeCancel.Enabled = false;
            _form.buttonReplace.Enabled = false;
            _form.btnRenamer.Enabled = true;
        }
        else if (e.Error != null)
        {
            LogThis.Error($"Resize thread has encountered an error: {e.Error.Message}");
            Utilities.VideoFiles[row].Checked = false;
            Utilities.VideoFiles[row].Status = "Failed conversion";
            Utilities.videosResized = false;
            // The restore outcome replaces the "Failed conversion" text, and the row is left with
            // a status that starts with "Conversion failed".
            Utilities.VideoFiles[row].Status = Restore_Failed_Source(context)
                ? "Conversion failed - original video recovered"
                : "Conversion failed - unable to recover original video";
        }
        else
        {
            ResizeResult result = (ResizeResult)e.Result!;
            var fileSize = Utilities.Get_FileSize(result.OutputFile);
            // A run counts as failed on a nonzero exit code, or on an output size of zero or less,
            // for example a missing file.
            bool conversionFailed = result.ExitCode != 0 || fileSize <= 0;

            if (conversionFailed)
            {
                LogThis.Error(
                    $"Conversion failed for: {result.OutputFile}. HandBrake exit code: {result.ExitCode}. Output size: {fileSize} MB");
                if (!string.IsNullOrWhiteSpace(result.ErrorOutput))
                {
                    LogThis.Error($"HandBrake error output:{Environment.NewLine}{result.ErrorOutput}");
                }
                // Clears the length column, because the output cannot be trusted.
                Utilities.VideoFiles[row].VideoLength = "00:00:00";

                Utilities.VideoFiles[row].Checked = false;
                Utilities.VideoFiles[row].Status = "Failed conversion";
                Utilities.VideoFiles[row].Status = Restore_Failed_Source(context)
                    ? "Conversion failed - original video recovered"
                    : "Conversion failed - unable to recover original video";
            }
            else
            {
                // "0.##" keeps up to two decimals, so 12.345 becomes "12.35 MB". CurrentSize and
                // FinalSize both get this real size.
                var outputModify = fileSize.ToString("0.##") + " MB";
                Utilities.VideoFiles[row].CurrentSize = outputModify;
                Utilities.VideoFiles[row].FinalSize = outputModify;
                var length = Utilities.Get_VideoLength(result.OutputFile);
                Utilities.VideoFiles[row].VideoLength = length;

                // Get_VideoLength signals an unreadable or missing output with these two strings.
                // A zero exit code and a nonzero size are not enough to mark success.
                if (length == "Failed" || length == "No File")
                {
                    Utilities.VideoFiles[row].Checked = false;
                    Utilities.VideoFiles[row].Status = "Failed conversion";
                    LogThis.Error($"Unable to read converted video: {result.OutputFile}");
                    Utilities.VideoFiles[row].Status = Restore_Failed_Source(context)
                        ? "Conversion failed - original video recovered"
                        : "Conversion failed - unable to recover original video";
                }
                else
                {
                    // The "Converted in:" prefix is what the notification loop below looks for.
                    Utilities.VideoFiles[row].Status = $"Converted in: {result.ElapsedTime}.";
                    Utilities.VideoFiles[row].Processed = true;
                    // Counted only for conversions whose output could be read.
                    Licensing.RecordTrialOperation();
                    _form.Set_Window_Title();
                    LogThis.Info($"{result.OutputFile} has been scaled.");

                    // Handle history
                    var history = new Utilities.conversionHistory
                    {
                        conversionDate = DateTime.Now,
                        fileName = result.OutputFile,
                        originalSize = Utilities.VideoFiles[row].OriginalSize,
                        newSize = outputModify,
                        timeToConvert = result.ElapsedTime,
                        handbrakeProfile = result.PresetName
                    };

                    // Save the conversion history
                    Utilities.Save_History(history);
                }
            }
        }

        // Only the last worker to finish runs this block, unless it was cancelled. Overall success
        // is worked out from the row statuses, because a restored failure leaves a "Conversion
        // failed" status behind.
        if (Utilities.bgws.Count == 0 && !e.Cancelled)
        {
            // All BGWorkers have finished 
            bool failedConversions =
                Utilities.VideoFiles.Any(video => video.Status.StartsWith("Conversion failed"));
            // Every failure path leaves a status that begins with "Conversion failed", so this
            // check catches all of them across every row. "Cancelled" rows do not count.
            Utilities.videosResized = !failedConversions;

            if (!failedConversions)
            {
                Utilities.PlaySound(Utilities.soundEnabled, "Resize");
                LogThis.Info("All selected files have been scaled.");
            }
            else
            {
                LogThis.Error("Scaling completed with one or more failed conversions.");
            }

            // Replace is enabled even when some conversions failed. Resize stays off until
            // something outside this class turns it back on.
            _form.buttonResize.Enabled = false;
            _form.buttonResizeCancel.Enabled = false;
            _form.buttonBack2.Enabled = true;
            _form.buttonReplace.Enabled = true;

            // Notifications
            if (Utilities.enableNotifications)
            {
                LogThis.Debug($"Utilities.enableNotifications: {Utilities.enableNotifications}");
                foreach (var item in Utilities.VideoFiles)
                {
                    // Only rows that reached the success status get a notification.
                    if (!item.Status.StartsWith("Converted in:"))
                    {
                        continue;
                    }
                    Utilities.Send_Notification("Video Scaling completed", item.Filename, item.OriginalSize,
                        item.FinalSize);
                }
            }
        }
    }

    /// <summary>
    /// Deletes files from 'Converted' Folder
    /// </summary>
    private void Delete_Cancelled()
    {
        // Builds the same output path as Start_Worker for each video and deletes the file only if
        // it exists.
        foreach (var video in Utilities.VideoFiles)
        {
            var deleteFile = Path.Combine(Utilities.convertedFolder,
                Path.GetFileNameWithoutExtension(video.Filename) + Utilities.fileExtension);

            LogThis.Debug($"File to be deleted: {deleteFile}");
            if (File.Exists(deleteFile)) File.Delete(deleteFile);
        }
    }

    /// <summary>
    /// Moves the working copy back from the to-convert folder. It returns false if that copy is
    /// missing. If the original location already has a file, it deletes the copy instead and
    /// returns true. Any IO exception is logged and gives false. The failed output in the converted
    /// folder is not touched here.
    /// </summary>
    private bool Restore_Failed_Source(ResizeContext context)
    {
        var source = context.SourceFile;
        var original = context.OriginalFile;

        try
        {
            if (!File.Exists(source))
            {
                LogThis.Warn($"Cannot restore failed video because it is missing from To Convert: {source}");
                return false;
            }

            if (File.Exists(original))
            {
                File.Delete(source);
                LogThis.Info($"Original video already exists. Deleted working copy: {source}");
                return true;
            }

            File.Move(source, original);
            LogThis.Info($"Restored failed video to original folder: {original}");
            return true;
        }
        catch (Exception ex)
        {
            LogThis.Error($"Unable to restore failed video: {source}. {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Immutable inputs for one row. They are passed to DoWork as the argument and captured by the
    /// completion lambda.
    /// </summary>
    private sealed class ResizeContext
    {
        public required string ExeLine { get; init; }
        public required string Parameters { get; init; }
        public required int Row { get; init; }
        public required string SourceFile { get; init; }
        public required string OriginalFile { get; init; }
        public required string OutputFile { get; init; }
        public required string PresetName { get; init; }
    }

    /// <summary>
    /// Built only when DoWork finishes without cancellation or exception.
    /// </summary>
    private sealed class ResizeResult
    {
        public required int Row { get; init; }
        public required string OutputFile { get; init; }
        public required string PresetName { get; init; }
        public required string ElapsedTime { get; init; }
        public required int ExitCode { get; init; }
        public string? ErrorOutput { get; init; }
    }

    /// <summary>
    /// Carries partial row updates to the handler. Fields left null mean "no change".
    /// </summary>
    private sealed class ResizeProgress
    {
        public required int Row { get; init; }
        public string? Size { get; init; }
        public string? EstimatedSize { get; init; }
        public string? Status { get; init; }
    }

    #endregion
}
