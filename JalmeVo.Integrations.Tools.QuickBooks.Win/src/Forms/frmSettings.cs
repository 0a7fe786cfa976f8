/*
 * Lets the user edit both connection settings and the QuickBooks company-file path. The
 * constructor copies Global's current settings into the text boxes. Each save button builds a new
 * settings object from its own side's boxes, passes it to the matching Helper check and hands the
 * check's result to that object's Save, so saving one side never touches the other side's boxes.
 * The display buttons show Global's stored settings rather than the boxes, and browsing fills the
 * path only when Helper.CheckQbFile accepts the chosen file.
 */
using System;
using System.Windows.Forms;
using JalmeVo.Integrations.Tools.QuickBooks.Win.Code;
using JalmeVo.Integrations.Tools.QuickBooks.Win.Properties;

namespace JalmeVo.Integrations.Tools.QuickBooks.Win.Forms
{
    /// <summary>
    /// Edits the JalmeVo and QuickBooks connection settings. Each side is checked first and saved
    /// only when the check passes; saving reloads the shared settings in Global.
    /// </summary>
    public partial class frmSettings : Form
    {
        public frmSettings()
        {
            InitializeComponent();

            Icon = Resources.JalmeVo_Icon;
            lblSettingsText.Text = Resources.SettingsText;

            // Reads Global.bsSyncSettings and Global.qbSyncSettings, so both must already be set
            // when the form is built.
            txtBsHost.Text = Global.bsSyncSettings.BsHost;
            txtBsUsername.Text = Global.bsSyncSettings.BsUsername;
            txtBsPassword.Text = Global.bsSyncSettings.BsPassword;
            txtBsAuthorization.Text = Global.bsSyncSettings.BsAuthorization;

            txtQbHost.Text = Global.qbSyncSettings.QbHost;
            txtQbUsername.Text = Global.qbSyncSettings.QbUsername;
            txtQbPassword.Text = Global.qbSyncSettings.QbPassword;
            txtQbFilePath.Text = Global.qbSyncSettings.QbFilePath;
        }

        private void btnBsSave_Click(object sender, EventArgs e)
        {
            // Only the host is trimmed; spaces around the username, password or authorization are
            // kept exactly as typed.
            var settings = new BsSyncSettings
            {
                BsHost = txtBsHost.Text.Trim(),
                BsUsername = txtBsUsername.Text,
                BsPassword = txtBsPassword.Text,
                BsAuthorization = txtBsAuthorization.Text
            };
            // The check may replace the authorization with the one built from the username and
            // password, which Save then finds matching.
            settings.Save(Helper.ValidateBsSettings(settings, false));
            // Copied back after Save so the box shows the authorization the object ended with, not
            // what was typed.
            txtBsAuthorization.Text = settings.BsAuthorization;
        }

        private void btnQbSave_Click(object sender, EventArgs e)
        {
            var settings = new QbSyncSettings
            {
                QbHost = txtQbHost.Text.Trim(),
                QbUsername = txtQbUsername.Text,
                QbPassword = txtQbPassword.Text,
                QbFilePath = txtQbFilePath.Text
            };
            // The QuickBooks check also receives Global.qbObjSearch, and unlike the other save
            // nothing is written back to the boxes.
            settings.Save(Helper.ValidateQbSettings(settings, Global.qbObjSearch, false));
        }

        private void btnQbBrowse_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Title = "Select the QuickBooks company file";
                // CheckQbFile is called only after the user clicks OK; a file it rejects leaves
                // the path box unchanged.
                if (dialog.ShowDialog() == DialogResult.OK && Helper.CheckQbFile(dialog.FileName))
                {
                    txtQbFilePath.Text = dialog.FileName;
                }
            }
        }

        private void btnBsDisplay_Click(object sender, EventArgs e)
        {
            // Shows the stored settings, so edits in the boxes that have not been saved do not
            // appear.
            Global.bsSyncSettings.Display();
        }

        private void btnQbDisplay_Click(object sender, EventArgs e)
        {
            Global.qbSyncSettings.Display();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
