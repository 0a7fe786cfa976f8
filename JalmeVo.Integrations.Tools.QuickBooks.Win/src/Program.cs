/*
 * Checks for a newer version and loads both sync settings, then runs a settings form if either
 * host is empty, or otherwise a main or loading form. Once that form closes, it closes any
 * QuickBooks connection left in Global and ends the process.
 */
using System;
using System.Windows.Forms;
using JalmeVo.Integrations.Tools.QuickBooks.Win.Code;
using JalmeVo.Integrations.Tools.QuickBooks.Win.Forms;

namespace JalmeVo.Integrations.Tools.QuickBooks.Win
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Helper.CheckLatestVersion();

            Global.bsSyncSettings.Load();
            Global.qbSyncSettings.Load();

            // Both Load calls must run first, because this check reads the hosts they fill in.
            if (Global.bsSyncSettings.BsHost == "" || Global.qbSyncSettings.QbHost == "")
            {
                MessageBox.Show("You must complete all of your settings", "Incomplete Settings");
                Application.Run(new frmSettings());
            }
            else
            {
                // When a debugger is attached, the loading form is skipped and the main form opens
                // directly.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    Application.Run(new frmMain());
                }
                else
                {
                    Application.Run(new frmLoading());
                }
            }

            //Close remaining QB connection
            if (Global.qbObjSearch != null)
            {
                try
                {
                    // A failure here is shown to the user instead of being thrown, so the process
                    // still reaches the exit below.
                    Global.qbObjSearch.CloseQBConnection();
                } catch (nsoftware.InQB.InQBException ex)
                {
                    MessageBox.Show(ex.Message);
                }
                   
            }

            Environment.Exit(0);
            Application.Exit();

        }
    }
}
