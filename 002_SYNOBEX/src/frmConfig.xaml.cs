/*
 * Settings page that mirrors the shared App.Settings store into its controls and writes each
 * change straight back. The constructor loads the e-mail address, a preview of the message the
 * main page would send, and the two check boxes, then calls both click handlers once so the
 * labels, the stored flags and the phone's idle-detection mode all match the boxes. E-mail edits,
 * chooser results, check box clicks and the reset button each write their keys at once. The store
 * itself is saved when the app closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using System.Text;
using Microsoft.Phone.Shell;

namespace SYNOBEX
{
    public partial class frmConfig : PhoneApplicationPage
    {
        public frmConfig()
        {
            InitializeComponent();

            populaEmail();

            populaEmailPreview();

            lblMSG.Text = "";

            bool bResult;

            // bResult is true when the stored flag is null or false, so the box ends up checked
            // only for a stored true.
            bResult = ((App.Settings["LOCATION"] == null) || ((bool)App.Settings["LOCATION"] == false));

            if (!bResult)
                chkLocation.IsChecked = true;
            else
                chkLocation.IsChecked = false;

            // Same test for background running; App writes true here on first launch, so a fresh
            // install shows this box checked.
            bResult = ((App.Settings["BACKGROUND"] == null) || ((bool)App.Settings["BACKGROUND"] == false));

            if (!bResult)
                chkBackground.IsChecked = true;
            else
                chkBackground.IsChecked = false;

            // Neither handler reads its arguments, so passing null is fine; this applies the
            // loaded states to idle detection and the location labels and writes the flags back
            // unchanged.
            chkBackground_Click(null, null);
            chkLocation_Click(null, null);

        }

        void populaEmail()
        {
            try
            {
                // The count check skips the read on an empty store and leaves the box blank.
                if (App.Settings.Count > 0)
                    txtEmail.Text = (string)App.Settings["EMAIL"];
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        void populaEmailPreview()
        {
            try
            {
                // Uses the same builder as the main page's send button, so the preview is exactly
                // the body that would be mailed from the latest fix in App.gps.
                txtEmailPreview.Text = frmMain.aux_MontaMsgEmail();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnCfg_EmailChoose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The chooser runs outside the page; its result arrives later in email_Completed.
                EmailAddressChooserTask task = new EmailAddressChooserTask();
                task.Completed += new EventHandler<EmailResult>(email_Completed);
                task.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void email_Completed(object sender, EmailResult e)
        {
            try
            {
                // A cancelled pick leaves both the box and the setting alone. Setting
                // txtEmail.Text also raises txtEmail_TextChanged, which stores the same value a
                // second time.
                if (e.TaskResult == TaskResult.OK)
                {
                    txtEmail.Text = e.Email;
                    App.Settings["EMAIL"] = txtEmail.Text;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        private void txtEmail_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Stored on every keystroke, so the setting can hold a half-typed address; the
                // check happens only when sending.
                App.Settings["EMAIL"] = txtEmail.Text;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Only tests that '@' and '.' appear somewhere, in any order: "a.b@c" passes, while
        /// "user@host" fails. A failure shows a message box first, so callers get false after the
        /// user has already been told.
        /// </summary>
        public static bool validaEmail(string Email)
        {
            bool isEmail = false;

            if (Email.Contains("@") && Email.Contains("."))
            {
                isEmail = true;
            }
            else
                MessageBox.Show(string.Format("Email [{0}] Inválido!", Email));

            return isEmail;
        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            // These are the same five defaults App writes on first launch. A VEL_MAX of "0" means
            // the next nonzero speed reading becomes the new maximum.
            App.Settings["KMH_MPH"] = "KMH";
            App.Settings["VEL_MAX"] = "0";
            App.Settings["EMAIL"] = "";
            App.Settings["BACKGROUND"] = true;
            App.Settings["LOCATION"] = false;
            // Setting the boxes from code does not raise Click, so the handlers are called by hand
            // to apply idle detection and the labels.
            chkBackground.IsChecked = true;
            chkLocation.IsChecked = false;
            chkBackground_Click(null, null);
            chkLocation_Click(null, null);

            frmMain _frmMain = new frmMain();
            _frmMain.txtVelMax.Text = "0";
        }

        /// <summary>
        /// These texts are shown in lblLicenca by chkLocation_Click to match the location box.
        /// </summary>
        string sLocationOn = "Application can now access you current location.";
        string sLocationOff = "Application can't access you current location.";

        private void chkBackground_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool; the cast assumes a two-state box.
            bool b = (bool)chkBackground.IsChecked;
            EnableBackGround(b);
            App.Settings["BACKGROUND"] = b;
        }

        private void chkLocation_Click(object sender, RoutedEventArgs e)
        {

            // Comparing with true makes an unset (null) state count as off.
            if (chkLocation.IsChecked == true)
            {
                lblOnOff.Text = "On";
                lblLicenca.Text = sLocationOn;
                App.Settings["LOCATION"] = true;
            }
            else
            {
                lblOnOff.Text = "Off";
                lblLicenca.Text = sLocationOff;
                App.Settings["LOCATION"] = false;
            }
        }

        private void linkPrivacy_Click(object sender, RoutedEventArgs e)
        {
            var str = new StringBuilder();
            str.AppendLine("This software use your location to locate your device automatically.");
            str.AppendLine("This software not collect any data while you are using this service.");
            str.AppendLine("You can always turn this feature off in Settings.");
            MessageBox.Show(str.ToString());
        }

        /// <summary>
        /// Disabling idle detection lets the app keep running while the screen is locked. Any
        /// exception thrown while setting the mode is swallowed, and the mode stays as it was.
        /// </summary>
        public void EnableBackGround(bool bEnable)
        {
            try
            {
                if (!bEnable)
                {
                    PhoneApplicationService.Current.ApplicationIdleDetectionMode = IdleDetectionMode.Enabled;
                }
                else
                {
                    PhoneApplicationService.Current.ApplicationIdleDetectionMode = IdleDetectionMode.Disabled;
                }
            }
            catch
            {
            }
        }
    }
}
