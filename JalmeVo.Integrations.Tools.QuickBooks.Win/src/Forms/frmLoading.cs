/*
 * Splash form that runs startup checks on the UI thread when it is first shown, advancing a
 * progress bar and status text between stages. It loads settings, checks the version, then
 * validates the stored settings and the QuickBooks connection through Helper. If both pass it
 * hides itself and opens frmMain modally, otherwise frmSettings; closing that form closes this
 * one. Any exception is reported with the stage number held in currentStep.
 */
using System;
using JalmeVo.Integrations.Tools.QuickBooks.Win.Code;
using JalmeVo.Integrations.Tools.QuickBooks.Win.Properties;
using Helper = JalmeVo.Integrations.Tools.QuickBooks.Win.Code.Helper;
using System.Diagnostics;
using System.Windows.Forms;

namespace JalmeVo.Integrations.Tools.QuickBooks.Win.Forms
{
    public partial class frmLoading : Form
    {
        /// <summary>
        /// Set before each UpdateScreen call (5, 20, 30, 40, 60, 95, 100) so the catch block can
        /// name the stage that failed.
        /// </summary>
        public int currentStep { get; set; }

        public bool enableSleep { get; set; }

        public frmLoading()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Work runs here rather than in the constructor so the form is already on screen; the
        /// DoEvents calls let it repaint between blocking steps.
        /// </summary>
        private void frmLoading_Shown(object sender, EventArgs e)
        {
            try
            {
                //No pauses while debugging
                enableSleep = !Debugger.IsAttached;

                //Apply logo
                imgSyncLogo.Image = Resources.JalmeVo_logo_white_600px;
                Application.DoEvents();

                // Cleared by either failed validation, which routes startup to frmSettings instead
                // of frmMain.
                bool nextScreen = true;

                currentStep = 5;
                UpdateScreen(currentStep, "Loading up user settings...");
                GoToSleep(1000);

                currentStep = 20;
                UpdateScreen(currentStep, "Checking for latest version...");
                Helper.CheckLatestVersion();
                GoToSleep(1500);

                //Validate settings
                currentStep = 30;
                UpdateScreen(currentStep, "Validating user settings...");
                bool bsValid = Helper.ValidateBsSettings(Global.bsSyncSettings, true, true);

                if (!bsValid)
                {
                    //Flag if settings aren't verified already
                    Global.bsSyncSettings.BsVerified = false;
                    nextScreen = false;
                }

                //Connecting to QuickBooks
                currentStep = 40;
                UpdateScreen(currentStep, "Connecting to QuickBooks (be patient, this can take a minute)...");
                // When this check fails, the step-60 stage is skipped and progress jumps from 40
                // straight to 95.
                bool qbNetAppIdSettings = Helper.ValidateQbSettings(Global.qbSyncSettings, Global.qbObjSearch, true, true);

                if (!qbNetAppIdSettings)
                {
                    nextScreen = false;
                }
                
                else
                {
                    currentStep = 60;
                    UpdateScreen(currentStep, "Finalizing connection to QuickBooks...");
                    GoToSleep(1500);
                }

                if (nextScreen)
                {
                    currentStep = 95;
                    UpdateScreen(currentStep, "Loading main program...");
                    frmMain oFrmMain = new frmMain();
                    // ShowDialog below blocks until frmMain closes; this handler then closes the
                    // hidden splash form as well.
                    oFrmMain.Closed += (s, args) => this.Close();

                    currentStep = 100;
                    UpdateScreen(currentStep, "Done! Launching JalmeVo QuickBooks Sync...");
                    GoToSleep(1500);
                    
                    Hide();
                    oFrmMain.ShowDialog();
                }

                else
                {
                    currentStep = 95;
                    UpdateScreen(currentStep, "Loading settings...");
                    frmSettings oFrmSettings = new frmSettings();
                    oFrmSettings.Closed += (s, args) => this.Close();

                    currentStep = 100;
                    UpdateScreen(currentStep, "Done! Launching JalmeVo settings...");
                    GoToSleep(1500);

                    Hide();
                    oFrmSettings.ShowDialog();
                }
            }

            catch (Exception ex)
            {
                // The title uses the last recorded stage, e.g. an exception during the QuickBooks
                // check reports step 40.
                MessageBox.Show(ex.Message.ToString(), string.Format("An error occurred on step {0}", currentStep));
            }
        }

        /// <summary>
        /// Pause length is in milliseconds and is skipped entirely when a debugger is attached.
        /// </summary>
        private void GoToSleep(int SleepFor)
        {
            if (enableSleep)
            {
                System.Threading.Thread.Sleep(SleepFor);
            }
        }

        /// <summary>
        /// With the bar's default range of 0 to 100, CurrentStep must be 1 to 100, since the bar is
        /// also set to CurrentStep - 1. For 5, the bar ends at 4 while the label shows "Progress:
        /// 5%".
        /// </summary>
        public void UpdateScreen(int CurrentStep, string ActionText)
        {
            //Step 1: Update progress bar and text
            prgProgressBar.Value = CurrentStep;
            //Stepping back by one makes the bar redraw immediately
            prgProgressBar.Value = CurrentStep - 1;
            lblProgress.Text = String.Format("Progress: {0}%", CurrentStep);

            //Step 2: Update action text
            lblAction.Text = ActionText;

            //Allow processing of events to update screen
            Application.DoEvents();
        }
    }
}
