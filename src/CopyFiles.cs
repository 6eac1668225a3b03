using System.ComponentModel;
using System.Linq;
using System.Reflection;
using log4net;

namespace VideoScaler
{
    /// <summary>
    /// Step 2: copies or moves one checked video into the pre-conversion folder on a
    /// BackgroundWorker kept in Utilities.bgws. The last worker to finish moves the wizard on to
    /// Step 3, or re-enables Step 2 when a file could not be copied or moved.
    /// </summary>
    public class CopyFiles
    {
        private static readonly ILog LogThis = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const string ReadyStatus = "File is ready to be scaled.";

        private readonly ResizerForm _form;
        private readonly SettingsManager _settingsManager;

        public CopyFiles(ResizerForm form, SettingsManager settingsManager)
        {
            _form = form;
            _settingsManager = settingsManager;
        }

        public void Start_Worker(int row, string source, string dest)
        {
            LogThis.Debug("Entering Start_Worker");
            bool copy = Utilities.isCopyMode;
            var worker = new BackgroundWorker();
            // Both helpers answer "0" (done), "1" (already in the folder) or "-1" (failed).
            worker.DoWork += (s, e) => e.Result = copy ? Utilities.CopyFile(source, dest) : Utilities.MoveFile(source, dest);
            worker.RunWorkerCompleted += (s, e) => Worker_RunWorkerCompleted(worker, e, row, copy);
            Utilities.bgws.Add(worker);
            worker.RunWorkerAsync();
        }

        private void Worker_RunWorkerCompleted(BackgroundWorker worker, RunWorkerCompletedEventArgs e, int row, bool copy)
        {
            Utilities.bgws.Remove(worker);
            worker.Dispose();

            string result = e.Error == null ? (string)e.Result : "-1";
            VideoFile video = Utilities.VideoFiles[row];
            video.Status = result == "-1"
                ? (copy ? "Copy failed." : "Move failed.")
                : ReadyStatus;
            LogThis.Info($"{video.Filename}: {video.Status}");

            if (Utilities.bgws.Count > 0)
                return;

            if (Utilities.VideoFiles.Any(v => v.Checked && v.Status != ReadyStatus))
            {
                _form.Display_Msg(copy ? "One or more videos could not be copied." : "One or more videos could not be moved.", "Red");
                _form.videoList.Columns["Checked"].ReadOnly = false;
                _form.buttonCopy.Enabled = true;
                _form.buttonBack.Enabled = true;
                _form.cbCopyMode.Enabled = true;
                return;
            }

            Utilities.PlaySound(Utilities.soundEnabled, "Copy");
            _form.SetActiveBox("Step3");
            _form.buttonResize.Enabled = true;
            _form.buttonReplace.Enabled = false;
            _form.buttonResizeCancel.Enabled = false;
            _form.Display_Msg(copy ? "Videos were copied and are ready to be scaled." : "Videos were moved and are ready to be scaled.");
        }
    }
}
