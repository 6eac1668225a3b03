using System;
using System.Reflection;
using System.Windows.Forms;
using log4net;

namespace VideoScaler
{
    /// <summary>
    /// The application's context: the ResizerForm is its main form and the program ends when that
    /// form closes. Run sends any mail queued while offline, shows the splash screen until the main
    /// form has been shown, then runs the message loop.
    /// </summary>
    public class ApplicationController : ApplicationContext
    {
        private static readonly ILog LogThis = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ApplicationController(ResizerForm mainForm) : base(mainForm)
        {
        }

        public void Run(string[] args)
        {
            LogThis.Debug("Command line: " + string.Join(" ", args));

            try
            {
                Utilities.Send_Queued_Mail();
            }
            catch (Exception ex)
            {
                LogThis.Error("Unable to send the queued mail: " + ex.Message);
            }

            var splash = new SplashScreen();
            splash.Show();
            splash.Refresh();
            MainForm.Shown += (s, e) => splash.Close();

            Application.Run(this);
        }
    }
}
