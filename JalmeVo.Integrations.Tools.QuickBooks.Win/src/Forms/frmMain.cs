/*
 * The main window: four tabs of buttons, and each button opens a modal dialog for one kind of
 * record. The kind is passed to frmMapItems, frmSyncItems or frmSetupItems as a string;
 * frmSettings and frmAccountMapping take no argument. The constructor loads shared Global data
 * before any button can be clicked. Two flags in Global.bsSyncSettings are shared state: Unlocked
 * decides whether most sync dialogs will open, and both flags are flipped by the blank-looking
 * labels on the Welcome tab.
 */
using System;
using System.Windows.Forms;
using JalmeVo.Integrations.Tools.QuickBooks.Win.Code;

namespace JalmeVo.Integrations.Tools.QuickBooks.Win.Forms
{
    public partial class frmMain : Form
    {
        public frmMain()
        {
            // This must run first, because it creates lblMainWelcome and sets the designer title
            // that the lines below change.
            InitializeComponent();

            // The shared Global data is loaded once, when the main form is built, so the dialogs
            // opened later from this form's buttons find it already in memory.
            Global.qbXmlVersion.Load();
            Global.bsAccountMappings.Load();
            // The caption becomes the designer title followed by " (v", the version from
            // Helper.GetAppVersion(), and ")".
            Text = Text = Text + " (v" + Helper.GetAppVersion() + ")";
            lblMainWelcome.Text = Properties.Resources.MainWelcome;
        }

        private static void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
        }

        #region Setup View

        #region Button Clicks

        /// <summary>
        /// open frmMapItems for Accounting Items
        /// </summary>
        private void btnOpenMapItemsAccountingItems_Click(object sender, EventArgs e)
        {
            // The string tells frmMapItems which kind of record to map. ShowDialog blocks until
            // the dialog closes, and every handler below works the same way.
            var f = new frmMapItems("AccountingItems");
            f.ShowDialog();
        }

        /// <summary>
        /// open frmMapItems for Accounting Classes
        /// </summary>
        private void btnOpenMapItemsAccountingClasses_Click(object sender, EventArgs e)
        {
            var f = new frmMapItems("AccountingClasses");
            f.ShowDialog();
        }

        /// <summary>
        /// open frmMapItems for Customers
        /// </summary>
        private void btnOpenMapItemsCustomers_Click(object sender, EventArgs e)
        {
            var f = new frmMapItems("Customers");
            f.ShowDialog();
        }

        /// <summary>
        /// open frmMapItems for Invoices
        /// </summary>
        private void btnOpenMapItemsInvoices_Click(object sender, EventArgs e)
        {
            var f = new frmMapItems("Invoices");
            f.ShowDialog();
        }

        /// <summary>
        /// open frmMapItems for Credit Memos
        /// </summary>
        private void btnOpenMapItemsCreditMemos_Click(object sender, EventArgs e)
        {
            var f = new frmMapItems("CreditMemos");
            f.ShowDialog();
        }

        /// <summary>
        /// open frmMapItems for Payments
        /// </summary>
        private void btnOpenGetItemsPayments_Click(object sender, EventArgs e)
        {
            var f = new frmMapItems("Payments");
            f.ShowDialog();
        }

        /// <summary>
        /// open frmMapItems for Adjustments
        /// </summary>
        private void btnOpenGetItemsAdjustments_Click(object sender, EventArgs e)
        {
            var f = new frmMapItems("Adjustments");
            f.ShowDialog();
        }

        /// <summary>
        /// open frmMapItems for Deposits
        /// </summary>
        private void btnOpenGetItemsDeposits_Click(object sender, EventArgs e)
        {
            var f = new frmMapItems("Deposits");
            f.ShowDialog();
        }
        #endregion
        #endregion

        #region Sync View

        /// <summary>
        /// open frmSyncItems for Customers
        /// </summary>
        private void btnOpenSyncItemsCustomers_Click(object sender, EventArgs e)
        {
            // Customers is the only sync dialog that opens without the unlock check used by the
            // other sync handlers.
            var f = new frmSyncItems("Customers");
            f.ShowDialog();
        }
        #endregion
        #region Settings View

        /// <summary>
        /// open frmSettings
        /// </summary>
        private void btnOpenSettings_Click(object sender, EventArgs e)
        {
            var f = new frmSettings();
            f.ShowDialog();
        }

        #region Button Clicks

        private void btnBegin_Click(object sender, EventArgs e)
        {
            // The tab is found by its Name "tabSync", not by a fixed index. The tab order can
            // change safely, but the name must still match the designer.
            tabPages.SelectedIndex = tabPages.TabPages.IndexOf(tabPages.TabPages["tabSync"]);
        }

        private void btnSendQbAccountingItemsToJalmeVo_Click(object sender, EventArgs e)
        {
            // The text of this button is "Send QB Accounting Items to JalmeVo", and it opens
            // frmSetupItems rather than the frmMapItems mapping dialog.
            var f = new frmSetupItems("AccountingItems");
            f.ShowDialog();
        }

        private void btnSendQbAccountingClassesToJalmeVo_Click(object sender, EventArgs e)
        {
            var f = new frmSetupItems("AccountingClasses");
            f.ShowDialog();
        }
        #endregion
        #endregion

        private void btnOpenSyncItemsInvoices_Click(object sender, EventArgs e)
        {
            // The dialog opens only when a debugger is attached or Unlocked is true. Otherwise a
            // message is shown and nothing opens. The next four handlers repeat this check word
            // for word.
            if (!System.Diagnostics.Debugger.IsAttached && !Global.bsSyncSettings.Unlocked)
            {
                ShowComingSoon();
                return;
            }
            
            var f = new frmSyncItems("Invoices");
            f.ShowDialog();
        }
        private void btnOpenSyncItemsCreditMemos_Click(object sender, EventArgs e)
        {
            if (!System.Diagnostics.Debugger.IsAttached && !Global.bsSyncSettings.Unlocked)
            {
                ShowComingSoon();
                return;
            }
            var f = new frmSyncItems("CreditMemos");
            f.ShowDialog();
        }
        private void btnOpenSyncItemsPayments_Click(object sender, EventArgs e)
        {
            if (!System.Diagnostics.Debugger.IsAttached && !Global.bsSyncSettings.Unlocked)
            {
                ShowComingSoon();
                return;
            }
            var f = new frmSyncItems("Payments");
            f.ShowDialog();
        }
        private void btnOpenSyncItemsJournalEntries_Click(object sender, EventArgs e)
        {
            if (!System.Diagnostics.Debugger.IsAttached && !Global.bsSyncSettings.Unlocked)
            {
                ShowComingSoon();
                return;
            }
            var f = new frmSyncItems("JournalEntries");
            f.ShowDialog();
        }
        private void btnOpenSyncItemsDeposits_Click(object sender, EventArgs e)
        {
            if (!System.Diagnostics.Debugger.IsAttached && !Global.bsSyncSettings.Unlocked)
            {
                ShowComingSoon();
                return;
            }
            var f = new frmSyncItems("Deposits");
            f.ShowDialog();
        }

        private void ShowComingSoon()
        {
            // Only a message box is shown here; no flag or setting changes.
            MessageBox.Show("This functionality is ready, but please run with JalmeVo for now.", "Contact support@vendor.example / 555-0100 for help");
        }

        private void btnAccountMapping_Click(object sender, EventArgs e)
        {
            var f = new frmAccountMapping();
            f.ShowDialog();
        }

        private void lblUnlock_Click(object sender, EventArgs e)
        {
            // Each click flips the flag, so a second click undoes the first. The designer gives
            // this label transparent text made of spaces, so it looks blank.
            Global.bsSyncSettings.Unlocked = !Global.bsSyncSettings.Unlocked;
        }

        private void lblShowDebug_Click(object sender, EventArgs e)
        {
            // This toggles ShowDebug the same way, from the second blank label on the Welcome tab.
            Global.bsSyncSettings.ShowDebug = !Global.bsSyncSettings.ShowDebug;
        }
    }
}
