/*
 * Fills and runs the about dialog. On load it tints the title bar through the desktop window
 * manager when Utilities.win11 is set, and writes fixed help text into the read-only commentary
 * box. It shows the email and name from Cryptography.Get_UserData, and the license key with its
 * remaining days from Cryptography.Get_LicenseData. After the form is shown, ChildFormSizing
 * resizes it and the size and DPI are logged again. Each link label opens a web page in the
 * default handler.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using System.Management;
using System.Reflection;
using System.Runtime.Versioning;

namespace VideoScaler
{
    public partial class About : Form
    {
        /// <summary>
        /// Window attribute id passed to DwmSetWindowAttribute for the caption color; it is used
        /// only on the Windows 11 path of the load handler.
        /// </summary>
        private const int DWMWA_CAPTION_COLOR = 35;

        /// <summary>
        /// The logger is named after the declaring type, so entries from this form carry the About
        /// class name.
        /// </summary>
        private static readonly log4net.ILog LogThis = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        [DllImport("dwmapi.dll", PreserveSig = true)]
        public static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int attrValue, int attrSize);

        public About()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs after Load, once the form is visible. base.OnShown raises the Shown event first,
        /// then ChildFormSizing adjusts the size, so the log that follows records the size after
        /// sizing, for comparison with the log at the end of Load.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ChildFormSizing.SizeChildForm(this, ChildFormSizing.ChildFormType.About);
            // Scale divides by 96, the DPI at 100 percent; at 144 DPI this logs Scale=1.50.
            LogThis.Debug($"FORM AFTER SIZING: {GetType().Name}, " +
               $"ClientSize={ClientSize.Width}x{ClientSize.Height}, " +
               $"DPI={DeviceDpi}, Scale={DeviceDpi / 96.0:F2}");
        }

        private  void tsAbout_Load(object sender, EventArgs e)
        {
            if (Utilities.win11)
            {
                int titleColorRef = 0xB48246;       //steel blue (COLORREF is BGR)

                // Marshal.SizeOf passes the 4-byte size of the int, matching the ref int the
                // native call reads.
                DwmSetWindowAttribute(Handle, DWMWA_CAPTION_COLOR, ref titleColorRef, Marshal.SizeOf(titleColorRef));
            }


            // These two bytes are decoded as UTF-8 rather than written as a literal, and the
            // resulting text is placed before the closing line of the commentary.
            byte[] utf8Bytes = new byte[] { 0xC2, 0xA9 };
            var copyright = Encoding.UTF8.GetString(utf8Bytes, 0, utf8Bytes.Length);   // copyright symbol ©

            // The first assignment replaces any designer text and each later += appends. A
            // multiline TextBox needs CRLF pairs to break lines, so two pairs leave a blank line
            // between paragraphs.
            tbCommentary.Text = "VideoScaler was built to scale video files to a smaller size without greatly sacrificing quality, using a wizard format.\r\n\r\n";
            tbCommentary.Text += "HandbrakeCLI is used by this application and the app exposes the Handbrake parameters that have the most ";
            tbCommentary.Text += "impact on size and quality of the converted videos.  HandbrakeCLI is installed by this app - you do not need ";
            tbCommentary.Text += "HandBrake installed, but you can install the Handbrake GUI without impacting VideoScaler.\r\n\r\n";
            tbCommentary.Text += "The app is designed as a 3-step wizard to make it easy to use.\r\n\r\n";
            tbCommentary.Text += "Step 1:  click 'Find' and it will find videos larger that the Large Video Size (in settings).  ";
            tbCommentary.Text += "Files will be selected based on the value of Batch Size, which you can override in the Settings.\r\n\r\n";
            tbCommentary.Text += "Step 2:  You can either Copy or Move the selected files to working folder (pre-Conversion) or return to ";
            tbCommentary.Text += "previous step using the 1st Back button.\r\n\r\n";
            tbCommentary.Text += "Step 3:  Click on 'Scale' to begin the scaling operation.  ";
            tbCommentary.Text += "You may cancel the scaling operation using the Cancel button.  You can also return to the previous ";
            tbCommentary.Text += "step using the 2nd Back button.  Once the scaling is complete, click on Replace to move the converted video ";
            tbCommentary.Text += "back to the source folder.\r\n\r\n";
            tbCommentary.Text += "You can repeat Steps 1-3 until all files in the target folder have been scaled and replaced.\r\n\r\n";
            tbCommentary.Text += "Tuning:  Adjust the batch size and/or the number of threads used by Handbrake, but watch the CPU ";
            tbCommentary.Text += "and RAM utilization and adjust batch size and thread count so the app runs without maxing out your PC.\r\n\r\n";
            tbCommentary.Text += $"{copyright}" + " Maplewood Software Corp. - April 2021\r\n\r\n";

            // Fields are read by index: 0 fills the email label and 2 the name label. On a null or
            // empty result both labels keep their designer placeholder text.
            var userData = Cryptography.Get_UserData();

            if (userData != null && userData.Count > 0)
            {

                lblEmail.Text = userData[0];
                lblUserName.Text = userData[2];
            }



            // Index 2 holds the expiration date text, parsed by DateTime.Parse under the current
            // culture, and index 0 holds the key shown in the label. A null or empty result leaves
            // the placeholder key text.
            var licData = Cryptography.Get_LicenseData();
            if (licData != null && licData.Count > 0)
            {
                var expirationDate = licData[2];
                var daysLeftInLicense = Utilities.Days_LeftInLicense(DateTime.Parse(expirationDate));

                var n = "";
                // More than 1 gives the plural, exactly 1 the singular, and 0 or less counts as
                // expired. For example, 30 gives "License expires in: 30 days", and N0 groups
                // thousands, so 1234 shows as 1,234 under an English culture.
                switch (daysLeftInLicense)
                {
                    case var x when x > 1:
                        n = $"License expires in: {daysLeftInLicense.ToString("N0")} days";
                        break;
                    case 1:
                        n = $"License expires in: {daysLeftInLicense.ToString("N0")} day";
                        break;
                    default:
                        n = "License is expired";
                        break;
                }

                // Two spaces separate the key from the parenthesized status, e.g. KEY  (License is
                // expired).
                lblLicenseKey.Text = $"{licData[0]}  ({n})";
            }
        
            // Logged before OnShown resizes the form, so it records the designer-driven size for
            // comparison.
            LogThis.Debug($"FORM: {GetType().Name}, " +
                   $"ClientSize={ClientSize.Width}x{ClientSize.Height}, " +
                   $"DPI={DeviceDpi}, Scale={DeviceDpi / 96.0:F2}");
        }



        private void LinkIcons8_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

            // UseShellExecute must be true for a URL to open in the default browser, because .NET
            // Core and later default it to false and would try to run the URL as an executable.
            Process.Start(new ProcessStartInfo { FileName = "http://icons8.com", UseShellExecute = true });

        }

        private void linkPrivacy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

            // Same shell launch as the icons link, here for the privacy page.
            Process.Start(new ProcessStartInfo { FileName = "https://web.maplewood.example/home/PrivacyPolicy.html", UseShellExecute = true });


        }

        private void linkTerms_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same shell launch, here for the terms page.
            Process.Start(new ProcessStartInfo { FileName = "https://web.maplewood.example/home/TermsAndConditions.html", UseShellExecute = true });
        }
    }
}
