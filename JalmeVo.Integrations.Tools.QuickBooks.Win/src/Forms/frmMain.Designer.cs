namespace JalmeVo.Integrations.Tools.QuickBooks.Win.Forms
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.tabPages = new System.Windows.Forms.TabControl();
            this.tabWelcome = new System.Windows.Forms.TabPage();
            this.lblUnlock = new System.Windows.Forms.Label();
            this.btnBegin = new System.Windows.Forms.Button();
            this.lblMainWelcome = new System.Windows.Forms.Label();
            this.imgJalmeVoLogo = new System.Windows.Forms.PictureBox();
            this.tabSync = new System.Windows.Forms.TabPage();
            this.btnOpenSyncItemsDeposits = new System.Windows.Forms.Button();
            this.btnOpenSyncItemsJournalEntries = new System.Windows.Forms.Button();
            this.btnOpenSyncItemsPayments = new System.Windows.Forms.Button();
            this.btnOpenSyncItemsCreditMemos = new System.Windows.Forms.Button();
            this.btnOpenSyncItemsInvoices = new System.Windows.Forms.Button();
            this.btnOpenSyncItemsCustomers = new System.Windows.Forms.Button();
            this.tabSetupMappings = new System.Windows.Forms.TabPage();
            this.btnOpenGetItemsPayments = new System.Windows.Forms.Button();
            this.btnOpenGetItemsAdjustments = new System.Windows.Forms.Button();
            this.btnOpenGetItemsDeposits = new System.Windows.Forms.Button();
            this.btnOpenGetItemsCreditMemos = new System.Windows.Forms.Button();
            this.btnOpenGetItemsInvoices = new System.Windows.Forms.Button();
            this.btnOpenGetItemsCustomers = new System.Windows.Forms.Button();
            this.tabSettings = new System.Windows.Forms.TabPage();
            this.btnOpenGetItemsAccountingClasses = new System.Windows.Forms.Button();
            this.btnOpenGetItemsAccountingItems = new System.Windows.Forms.Button();
            this.btnAccountMapping = new System.Windows.Forms.Button();
            this.btnBringAccountingClassesToJalmeVo = new System.Windows.Forms.Button();
            this.btnBringAccountingItemsToJalmeVo = new System.Windows.Forms.Button();
            this.btnOpenSettings = new System.Windows.Forms.Button();
            this.lblShowDebug = new System.Windows.Forms.Label();
            this.tabPages.SuspendLayout();
            this.tabWelcome.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgJalmeVoLogo)).BeginInit();
            this.tabSync.SuspendLayout();
            this.tabSetupMappings.SuspendLayout();
            this.tabSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPages
            // 
            this.tabPages.Controls.Add(this.tabWelcome);
            this.tabPages.Controls.Add(this.tabSync);
            this.tabPages.Controls.Add(this.tabSetupMappings);
            this.tabPages.Controls.Add(this.tabSettings);
            this.tabPages.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPages.ItemSize = new System.Drawing.Size(57, 30);
            this.tabPages.Location = new System.Drawing.Point(12, 12);
            this.tabPages.Name = "tabPages";
            this.tabPages.Padding = new System.Drawing.Point(10, 3);
            this.tabPages.SelectedIndex = 0;
            this.tabPages.Size = new System.Drawing.Size(582, 297);
            this.tabPages.TabIndex = 0;
            // 
            // tabWelcome
            // 
            this.tabWelcome.Controls.Add(this.lblShowDebug);
            this.tabWelcome.Controls.Add(this.lblUnlock);
            this.tabWelcome.Controls.Add(this.btnBegin);
            this.tabWelcome.Controls.Add(this.lblMainWelcome);
            this.tabWelcome.Controls.Add(this.imgJalmeVoLogo);
            this.tabWelcome.Location = new System.Drawing.Point(4, 34);
            this.tabWelcome.Name = "tabWelcome";
            this.tabWelcome.Padding = new System.Windows.Forms.Padding(3);
            this.tabWelcome.Size = new System.Drawing.Size(574, 259);
            this.tabWelcome.TabIndex = 4;
            this.tabWelcome.Text = "Welcome";
            this.tabWelcome.UseVisualStyleBackColor = true;
            // 
            // lblUnlock
            // 
            this.lblUnlock.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUnlock.ForeColor = System.Drawing.Color.Transparent;
            this.lblUnlock.Location = new System.Drawing.Point(498, 114);
            this.lblUnlock.Name = "lblUnlock";
            this.lblUnlock.Size = new System.Drawing.Size(23, 18);
            this.lblUnlock.TabIndex = 12;
            this.lblUnlock.Text = "   ";
            this.lblUnlock.Click += new System.EventHandler(this.lblUnlock_Click);
            // 
            // btnBegin
            // 
            this.btnBegin.BackColor = System.Drawing.Color.LightSkyBlue;
            this.btnBegin.Location = new System.Drawing.Point(441, 205);
            this.btnBegin.Name = "btnBegin";
            this.btnBegin.Size = new System.Drawing.Size(111, 48);
            this.btnBegin.TabIndex = 0;
            this.btnBegin.Text = "Begin...";
            this.btnBegin.UseVisualStyleBackColor = false;
            this.btnBegin.Click += new System.EventHandler(this.btnBegin_Click);
            // 
            // lblMainWelcome
            // 
            this.lblMainWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMainWelcome.Location = new System.Drawing.Point(6, 202);
            this.lblMainWelcome.Name = "lblMainWelcome";
            this.lblMainWelcome.Size = new System.Drawing.Size(429, 52);
            this.lblMainWelcome.TabIndex = 10;
            // 
            // imgJalmeVoLogo
            // 
            this.imgJalmeVoLogo.Image = global::JalmeVo.Integrations.Tools.QuickBooks.Win.Properties.Resources.JalmeVo_logo_white_600px;
            this.imgJalmeVoLogo.Location = new System.Drawing.Point(6, 6);
            this.imgJalmeVoLogo.Name = "imgJalmeVoLogo";
            this.imgJalmeVoLogo.Size = new System.Drawing.Size(546, 193);
            this.imgJalmeVoLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgJalmeVoLogo.TabIndex = 9;
            this.imgJalmeVoLogo.TabStop = false;
            // 
            // tabSync
            // 
            this.tabSync.Controls.Add(this.btnOpenSyncItemsDeposits);
            this.tabSync.Controls.Add(this.btnOpenSyncItemsJournalEntries);
            this.tabSync.Controls.Add(this.btnOpenSyncItemsPayments);
            this.tabSync.Controls.Add(this.btnOpenSyncItemsCreditMemos);
            this.tabSync.Controls.Add(this.btnOpenSyncItemsInvoices);
            this.tabSync.Controls.Add(this.btnOpenSyncItemsCustomers);
            this.tabSync.Location = new System.Drawing.Point(4, 34);
            this.tabSync.Name = "tabSync";
            this.tabSync.Padding = new System.Windows.Forms.Padding(3);
            this.tabSync.Size = new System.Drawing.Size(574, 259);
            this.tabSync.TabIndex = 0;
            this.tabSync.Text = "Let's Sync JalmeVo to QuickBooks!";
            this.tabSync.UseVisualStyleBackColor = true;
            // 
            // btnOpenSyncItemsDeposits
            // 
            this.btnOpenSyncItemsDeposits.Location = new System.Drawing.Point(300, 175);
            this.btnOpenSyncItemsDeposits.Name = "btnOpenSyncItemsDeposits";
            this.btnOpenSyncItemsDeposits.Size = new System.Drawing.Size(240, 60);
            this.btnOpenSyncItemsDeposits.TabIndex = 60;
            this.btnOpenSyncItemsDeposits.Text = "Sync Deposits";
            this.btnOpenSyncItemsDeposits.UseVisualStyleBackColor = true;
            this.btnOpenSyncItemsDeposits.Click += new System.EventHandler(this.btnOpenSyncItemsDeposits_Click);
            // 
            // btnOpenSyncItemsJournalEntries
            // 
            this.btnOpenSyncItemsJournalEntries.Location = new System.Drawing.Point(300, 100);
            this.btnOpenSyncItemsJournalEntries.Name = "btnOpenSyncItemsJournalEntries";
            this.btnOpenSyncItemsJournalEntries.Size = new System.Drawing.Size(240, 60);
            this.btnOpenSyncItemsJournalEntries.TabIndex = 50;
            this.btnOpenSyncItemsJournalEntries.Text = "Sync Adjustments (JEs)";
            this.btnOpenSyncItemsJournalEntries.UseVisualStyleBackColor = true;
            this.btnOpenSyncItemsJournalEntries.Click += new System.EventHandler(this.btnOpenSyncItemsJournalEntries_Click);
            // 
            // btnOpenSyncItemsPayments
            // 
            this.btnOpenSyncItemsPayments.Location = new System.Drawing.Point(300, 25);
            this.btnOpenSyncItemsPayments.Name = "btnOpenSyncItemsPayments";
            this.btnOpenSyncItemsPayments.Size = new System.Drawing.Size(240, 60);
            this.btnOpenSyncItemsPayments.TabIndex = 40;
            this.btnOpenSyncItemsPayments.Text = "Sync Payments";
            this.btnOpenSyncItemsPayments.UseVisualStyleBackColor = true;
            this.btnOpenSyncItemsPayments.Click += new System.EventHandler(this.btnOpenSyncItemsPayments_Click);
            // 
            // btnOpenSyncItemsCreditMemos
            // 
            this.btnOpenSyncItemsCreditMemos.Location = new System.Drawing.Point(25, 175);
            this.btnOpenSyncItemsCreditMemos.Name = "btnOpenSyncItemsCreditMemos";
            this.btnOpenSyncItemsCreditMemos.Size = new System.Drawing.Size(240, 60);
            this.btnOpenSyncItemsCreditMemos.TabIndex = 30;
            this.btnOpenSyncItemsCreditMemos.Text = "Sync Credit Memos";
            this.btnOpenSyncItemsCreditMemos.UseVisualStyleBackColor = true;
            this.btnOpenSyncItemsCreditMemos.Click += new System.EventHandler(this.btnOpenSyncItemsCreditMemos_Click);
            // 
            // btnOpenSyncItemsInvoices
            // 
            this.btnOpenSyncItemsInvoices.Location = new System.Drawing.Point(25, 100);
            this.btnOpenSyncItemsInvoices.Name = "btnOpenSyncItemsInvoices";
            this.btnOpenSyncItemsInvoices.Size = new System.Drawing.Size(240, 60);
            this.btnOpenSyncItemsInvoices.TabIndex = 20;
            this.btnOpenSyncItemsInvoices.Text = "Sync Invoices";
            this.btnOpenSyncItemsInvoices.UseVisualStyleBackColor = true;
            this.btnOpenSyncItemsInvoices.Click += new System.EventHandler(this.btnOpenSyncItemsInvoices_Click);
            // 
            // btnOpenSyncItemsCustomers
            // 
            this.btnOpenSyncItemsCustomers.Location = new System.Drawing.Point(25, 25);
            this.btnOpenSyncItemsCustomers.Name = "btnOpenSyncItemsCustomers";
            this.btnOpenSyncItemsCustomers.Size = new System.Drawing.Size(240, 60);
            this.btnOpenSyncItemsCustomers.TabIndex = 10;
            this.btnOpenSyncItemsCustomers.Text = "Sync Customers (Families)";
            this.btnOpenSyncItemsCustomers.UseVisualStyleBackColor = true;
            this.btnOpenSyncItemsCustomers.Click += new System.EventHandler(this.btnOpenSyncItemsCustomers_Click);
            // 
            // tabSetupMappings
            // 
            this.tabSetupMappings.Controls.Add(this.btnOpenGetItemsPayments);
            this.tabSetupMappings.Controls.Add(this.btnOpenGetItemsAdjustments);
            this.tabSetupMappings.Controls.Add(this.btnOpenGetItemsDeposits);
            this.tabSetupMappings.Controls.Add(this.btnOpenGetItemsCreditMemos);
            this.tabSetupMappings.Controls.Add(this.btnOpenGetItemsInvoices);
            this.tabSetupMappings.Controls.Add(this.btnOpenGetItemsCustomers);
            this.tabSetupMappings.Location = new System.Drawing.Point(4, 34);
            this.tabSetupMappings.Name = "tabSetupMappings";
            this.tabSetupMappings.Padding = new System.Windows.Forms.Padding(3);
            this.tabSetupMappings.Size = new System.Drawing.Size(574, 259);
            this.tabSetupMappings.TabIndex = 2;
            this.tabSetupMappings.Text = "Map Existing Data";
            this.tabSetupMappings.UseVisualStyleBackColor = true;
            // 
            // btnOpenGetItemsPayments
            // 
            this.btnOpenGetItemsPayments.Location = new System.Drawing.Point(300, 25);
            this.btnOpenGetItemsPayments.Name = "btnOpenGetItemsPayments";
            this.btnOpenGetItemsPayments.Size = new System.Drawing.Size(240, 60);
            this.btnOpenGetItemsPayments.TabIndex = 40;
            this.btnOpenGetItemsPayments.Text = "Map Payments";
            this.btnOpenGetItemsPayments.UseVisualStyleBackColor = true;
            this.btnOpenGetItemsPayments.Click += new System.EventHandler(this.btnOpenGetItemsPayments_Click);
            // 
            // btnOpenGetItemsAdjustments
            // 
            this.btnOpenGetItemsAdjustments.Location = new System.Drawing.Point(300, 100);
            this.btnOpenGetItemsAdjustments.Name = "btnOpenGetItemsAdjustments";
            this.btnOpenGetItemsAdjustments.Size = new System.Drawing.Size(240, 60);
            this.btnOpenGetItemsAdjustments.TabIndex = 50;
            this.btnOpenGetItemsAdjustments.Text = "Map Adjustments (JEs)";
            this.btnOpenGetItemsAdjustments.UseVisualStyleBackColor = true;
            this.btnOpenGetItemsAdjustments.Click += new System.EventHandler(this.btnOpenGetItemsAdjustments_Click);
            // 
            // btnOpenGetItemsDeposits
            // 
            this.btnOpenGetItemsDeposits.Location = new System.Drawing.Point(300, 175);
            this.btnOpenGetItemsDeposits.Name = "btnOpenGetItemsDeposits";
            this.btnOpenGetItemsDeposits.Size = new System.Drawing.Size(240, 60);
            this.btnOpenGetItemsDeposits.TabIndex = 60;
            this.btnOpenGetItemsDeposits.Text = "Map Deposits";
            this.btnOpenGetItemsDeposits.UseVisualStyleBackColor = true;
            this.btnOpenGetItemsDeposits.Click += new System.EventHandler(this.btnOpenGetItemsDeposits_Click);
            // 
            // btnOpenGetItemsCreditMemos
            // 
            this.btnOpenGetItemsCreditMemos.Location = new System.Drawing.Point(25, 175);
            this.btnOpenGetItemsCreditMemos.Name = "btnOpenGetItemsCreditMemos";
            this.btnOpenGetItemsCreditMemos.Size = new System.Drawing.Size(240, 60);
            this.btnOpenGetItemsCreditMemos.TabIndex = 30;
            this.btnOpenGetItemsCreditMemos.Text = "Map Credit Memos";
            this.btnOpenGetItemsCreditMemos.UseVisualStyleBackColor = true;
            this.btnOpenGetItemsCreditMemos.Click += new System.EventHandler(this.btnOpenMapItemsCreditMemos_Click);
            // 
            // btnOpenGetItemsInvoices
            // 
            this.btnOpenGetItemsInvoices.Location = new System.Drawing.Point(25, 100);
            this.btnOpenGetItemsInvoices.Name = "btnOpenGetItemsInvoices";
            this.btnOpenGetItemsInvoices.Size = new System.Drawing.Size(240, 60);
            this.btnOpenGetItemsInvoices.TabIndex = 20;
            this.btnOpenGetItemsInvoices.Text = "Map Invoices";
            this.btnOpenGetItemsInvoices.UseVisualStyleBackColor = true;
            this.btnOpenGetItemsInvoices.Click += new System.EventHandler(this.btnOpenMapItemsInvoices_Click);
            // 
            // btnOpenGetItemsCustomers
            // 
            this.btnOpenGetItemsCustomers.Location = new System.Drawing.Point(25, 25);
            this.btnOpenGetItemsCustomers.Name = "btnOpenGetItemsCustomers";
            this.btnOpenGetItemsCustomers.Size = new System.Drawing.Size(240, 60);
            this.btnOpenGetItemsCustomers.TabIndex = 10;
            this.btnOpenGetItemsCustomers.Text = "Map Customers (Families)";
            this.btnOpenGetItemsCustomers.UseVisualStyleBackColor = true;
            this.btnOpenGetItemsCustomers.Click += new System.EventHandler(this.btnOpenMapItemsCustomers_Click);
            // 
            // tabSettings
            // 
            this.tabSettings.Controls.Add(this.btnOpenGetItemsAccountingClasses);
            this.tabSettings.Controls.Add(this.btnOpenGetItemsAccountingItems);
            this.tabSettings.Controls.Add(this.btnAccountMapping);
            this.tabSettings.Controls.Add(this.btnBringAccountingClassesToJalmeVo);
            this.tabSettings.Controls.Add(this.btnBringAccountingItemsToJalmeVo);
            this.tabSettings.Controls.Add(this.btnOpenSettings);
            this.tabSettings.Location = new System.Drawing.Point(4, 34);
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tabSettings.Size = new System.Drawing.Size(574, 259);
            this.tabSettings.TabIndex = 3;
            this.tabSettings.Text = "Settings";
            this.tabSettings.UseVisualStyleBackColor = true;
            // 
            // btnOpenGetItemsAccountingClasses
            // 
            this.btnOpenGetItemsAccountingClasses.Location = new System.Drawing.Point(300, 100);
            this.btnOpenGetItemsAccountingClasses.Name = "btnOpenGetItemsAccountingClasses";
            this.btnOpenGetItemsAccountingClasses.Size = new System.Drawing.Size(240, 60);
            this.btnOpenGetItemsAccountingClasses.TabIndex = 50;
            this.btnOpenGetItemsAccountingClasses.Text = "Map Existing Accounting Classes";
            this.btnOpenGetItemsAccountingClasses.UseVisualStyleBackColor = true;
            this.btnOpenGetItemsAccountingClasses.Click += new System.EventHandler(this.btnOpenMapItemsAccountingClasses_Click);
            // 
            // btnOpenGetItemsAccountingItems
            // 
            this.btnOpenGetItemsAccountingItems.Location = new System.Drawing.Point(300, 25);
            this.btnOpenGetItemsAccountingItems.Name = "btnOpenGetItemsAccountingItems";
            this.btnOpenGetItemsAccountingItems.Size = new System.Drawing.Size(240, 60);
            this.btnOpenGetItemsAccountingItems.TabIndex = 40;
            this.btnOpenGetItemsAccountingItems.Text = "Map Existing Accounting Items";
            this.btnOpenGetItemsAccountingItems.UseVisualStyleBackColor = true;
            this.btnOpenGetItemsAccountingItems.Click += new System.EventHandler(this.btnOpenMapItemsAccountingItems_Click);
            // 
            // btnAccountMapping
            // 
            this.btnAccountMapping.BackColor = System.Drawing.SystemColors.Control;
            this.btnAccountMapping.Location = new System.Drawing.Point(25, 175);
            this.btnAccountMapping.Name = "btnAccountMapping";
            this.btnAccountMapping.Size = new System.Drawing.Size(240, 60);
            this.btnAccountMapping.TabIndex = 30;
            this.btnAccountMapping.Text = "Map Misc. Accounts";
            this.btnAccountMapping.UseVisualStyleBackColor = false;
            this.btnAccountMapping.Click += new System.EventHandler(this.btnAccountMapping_Click);
            // 
            // btnBringAccountingClassesToJalmeVo
            // 
            this.btnBringAccountingClassesToJalmeVo.Location = new System.Drawing.Point(25, 100);
            this.btnBringAccountingClassesToJalmeVo.Name = "btnBringAccountingClassesToJalmeVo";
            this.btnBringAccountingClassesToJalmeVo.Size = new System.Drawing.Size(240, 60);
            this.btnBringAccountingClassesToJalmeVo.TabIndex = 20;
            this.btnBringAccountingClassesToJalmeVo.Text = "Send QB Accounting Classes to JalmeVo";
            this.btnBringAccountingClassesToJalmeVo.UseVisualStyleBackColor = true;
            this.btnBringAccountingClassesToJalmeVo.Click += new System.EventHandler(this.btnSendQbAccountingClassesToJalmeVo_Click);
            // 
            // btnBringAccountingItemsToJalmeVo
            // 
            this.btnBringAccountingItemsToJalmeVo.Location = new System.Drawing.Point(25, 25);
            this.btnBringAccountingItemsToJalmeVo.Name = "btnBringAccountingItemsToJalmeVo";
            this.btnBringAccountingItemsToJalmeVo.Size = new System.Drawing.Size(240, 60);
            this.btnBringAccountingItemsToJalmeVo.TabIndex = 10;
            this.btnBringAccountingItemsToJalmeVo.Text = "Send QB Accounting Items to JalmeVo";
            this.btnBringAccountingItemsToJalmeVo.UseVisualStyleBackColor = true;
            this.btnBringAccountingItemsToJalmeVo.Click += new System.EventHandler(this.btnSendQbAccountingItemsToJalmeVo_Click);
            // 
            // btnOpenSettings
            // 
            this.btnOpenSettings.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.btnOpenSettings.Location = new System.Drawing.Point(300, 175);
            this.btnOpenSettings.Name = "btnOpenSettings";
            this.btnOpenSettings.Size = new System.Drawing.Size(240, 60);
            this.btnOpenSettings.TabIndex = 60;
            this.btnOpenSettings.Text = "Settings";
            this.btnOpenSettings.UseVisualStyleBackColor = false;
            this.btnOpenSettings.Click += new System.EventHandler(this.btnOpenSettings_Click);
            // 
            // lblShowDebug
            // 
            this.lblShowDebug.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblShowDebug.ForeColor = System.Drawing.Color.Transparent;
            this.lblShowDebug.Location = new System.Drawing.Point(501, 73);
            this.lblShowDebug.Name = "lblShowDebug";
            this.lblShowDebug.Size = new System.Drawing.Size(20, 15);
            this.lblShowDebug.TabIndex = 13;
            this.lblShowDebug.Text = "   ";
            this.lblShowDebug.Click += new System.EventHandler(this.lblShowDebug_Click);
            // 
            // frmMain
            // 
            this.AccessibleName = "";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(604, 323);
            this.Controls.Add(this.tabPages);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMain";
            this.Text = "JalmeVo - QuickBooks Windows Sync Tool";
            this.tabPages.ResumeLayout(false);
            this.tabWelcome.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgJalmeVoLogo)).EndInit();
            this.tabSync.ResumeLayout(false);
            this.tabSetupMappings.ResumeLayout(false);
            this.tabSettings.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabPages;
        private System.Windows.Forms.TabPage tabSync;
        private System.Windows.Forms.Button btnOpenSyncItemsCustomers;
        private System.Windows.Forms.TabPage tabSetupMappings;
        private System.Windows.Forms.Button btnOpenGetItemsCreditMemos;
        private System.Windows.Forms.Button btnOpenGetItemsInvoices;
        private System.Windows.Forms.Button btnOpenGetItemsCustomers;
        private System.Windows.Forms.TabPage tabSettings;
        private System.Windows.Forms.Button btnOpenSettings;
        private System.Windows.Forms.TabPage tabWelcome;
        private System.Windows.Forms.PictureBox imgJalmeVoLogo;
        private System.Windows.Forms.Button btnBegin;
        private System.Windows.Forms.Label lblMainWelcome;
        private System.Windows.Forms.Button btnBringAccountingClassesToJalmeVo;
        private System.Windows.Forms.Button btnBringAccountingItemsToJalmeVo;
        private System.Windows.Forms.Button btnOpenSyncItemsDeposits;
        private System.Windows.Forms.Button btnOpenSyncItemsJournalEntries;
        private System.Windows.Forms.Button btnOpenSyncItemsPayments;
        private System.Windows.Forms.Button btnOpenSyncItemsCreditMemos;
        private System.Windows.Forms.Button btnOpenSyncItemsInvoices;
        private System.Windows.Forms.Button btnAccountMapping;
        private System.Windows.Forms.Label lblUnlock;
        private System.Windows.Forms.Button btnOpenGetItemsPayments;
        private System.Windows.Forms.Button btnOpenGetItemsAdjustments;
        private System.Windows.Forms.Button btnOpenGetItemsDeposits;
        private System.Windows.Forms.Button btnOpenGetItemsAccountingClasses;
        private System.Windows.Forms.Button btnOpenGetItemsAccountingItems;
        private System.Windows.Forms.Label lblShowDebug;
    }
}
