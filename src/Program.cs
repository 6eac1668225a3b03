/*
 * Sets up WinForms rendering and DPI handling and makes sure the app-data folder exists. It then
 * starts logging there and passes the command-line arguments to an ApplicationController built
 * around a ResizerForm.
 */
using log4net;
using System.Reflection;

namespace VideoScaler
{
    internal static class Program
    {
        private static readonly ILog LogThis = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        [STAThread]
        private static void Main()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // Per-monitor V2 lets windows rescale when moved between monitors of differing
                // DPI, and it must be set before any window is created.
                Application.SetHighDpiMode(HighDpiMode.PerMonitorV2);

                if (!Directory.Exists(Utilities.appDataPath))
                {
                    _ = Directory.CreateDirectory(Utilities.appDataPath);
                }
                Utilities.Load_Debug_Date();

                // The folder is created before the log path points into it and logging starts, so
                // the log file has somewhere to go.
                Utilities.logFilePath = Utilities.appDataPath + "\\";

                Utilities.InitializeLogging();
                LogThis.Info("*********************** Application Start ***********************");

                // Build and run the application controller
                var context = new ApplicationController(new ResizerForm());
                context.Run(Environment.GetCommandLineArgs());
            }
            catch (Exception ex)
            {
                // Any exception from startup or from the running application ends here as a
                // message box, and then Main returns.
                MessageBox.Show("Fatal startup error:\n\n" + ex.Message, "VideoScaler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

    }
}
