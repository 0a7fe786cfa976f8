namespace JalmeVo.Integrations.Tools.QuickBooks.Win.Forms
{
    partial class frmAccountMapping
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.AR_ACCOUNT_ACCOUNTS_RECEIVABLE = new System.Windows.Forms.ComboBox();
            this.lblARInvoices = new System.Windows.Forms.Label();
            this.lblTermsOverride = new System.Windows.Forms.Label();
            this.TERMS_OVERRIDE = new System.Windows.Forms.ComboBox();
            this.lbld = new System.Windows.Forms.Label();
            this.OCA_ACCOUNT_PAYMENTS_ECHECK = new System.Windows.Forms.ComboBox();
            this.btnAutoSetInvoice = new System.Windows.Forms.Button();
            this.btnAutoSetPaymentECheck = new System.Windows.Forms.Button();
            this.btnCreatePaymentECheck = new System.Windows.Forms.Button();
            this.grpOtherCurrentAssets = new System.Windows.Forms.GroupBox();
            this.btnAutoSetHoldingCreditCard = new System.Windows.Forms.Button();
            this.btnCreateHoldingCreditCard = new System.Windows.Forms.Button();
            this.btnAutoSetHoldingECheck = new System.Windows.Forms.Button();
            this.btnCreateHoldingECheck = new System.Windows.Forms.Button();
            this.btnAutoSetPaymentOther = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.OCA_ACCOUNT_HOLDING_CREDIT_CARD = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.OCA_ACCOUNT_HOLDING_ECHECK = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.OCA_ACCOUNT_PAYMENTS_OTHER = new System.Windows.Forms.ComboBox();
            this.btnAutoSetPaymentCreditCard = new System.Windows.Forms.Button();
            this.btnCreatePaymentCreditCard = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.OCA_ACCOUNT_PAYMENTS_CREDIT_CARD = new System.Windows.Forms.ComboBox();
            this.btnAutoSetDefaultTerms = new System.Windows.Forms.Button();
            this.btnCreateDefaultTerms = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.DEFAULT_BANK_ACCOUNT = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.UNKNOWN_CUSTOMER = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.JALMEVO_PAYMENT_METHOD = new System.Windows.Forms.ComboBox();
            this.btnAutoSetDefaultCustomer = new System.Windows.Forms.Button();
            this.btnCreateUnknownCustomer = new System.Windows.Forms.Button();
            this.btnAutoSetJalmeVoPaymentMethod = new System.Windows.Forms.Button();
            this.btnCreateJalmeVoPaymentMethod = new System.Windows.Forms.Button();
            this.termsHelp = new System.Windows.Forms.Label();
            this.grpOtherCurrentAssets.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(315, 434);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(166, 39);
            this.btnCancel.TabIndex = 1000;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSave.Location = new System.Drawing.Point(487, 434);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(166, 39);
            this.btnSave.TabIndex = 999;
            this.btnSave.Text = "&Save and Close";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // AR_ACCOUNT_ACCOUNTS_RECEIVABLE
            // 
            this.AR_ACCOUNT_ACCOUNTS_RECEIVABLE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.AR_ACCOUNT_ACCOUNTS_RECEIVABLE.FormattingEnabled = true;
            this.AR_ACCOUNT_ACCOUNTS_RECEIVABLE.Location = new System.Drawing.Point(217, 55);
            this.AR_ACCOUNT_ACCOUNTS_RECEIVABLE.Name = "AR_ACCOUNT_ACCOUNTS_RECEIVABLE";
            this.AR_ACCOUNT_ACCOUNTS_RECEIVABLE.Size = new System.Drawing.Size(410, 21);
            this.AR_ACCOUNT_ACCOUNTS_RECEIVABLE.TabIndex = 0;
            // 
            // lblARInvoices
            // 
            this.lblARInvoices.AutoSize = true;
            this.lblARInvoices.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblARInvoices.Location = new System.Drawing.Point(20, 56);
            this.lblARInvoices.Name = "lblARInvoices";
            this.lblARInvoices.Size = new System.Drawing.Size(156, 15);
            this.lblARInvoices.TabIndex = 19;
            this.lblARInvoices.Text = "AR Account for Invoices";
            // 
            // lblTermsOverride
            // 
            this.lblTermsOverride.AutoSize = true;
            this.lblTermsOverride.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTermsOverride.Location = new System.Drawing.Point(20, 314);
            this.lblTermsOverride.Name = "lblTermsOverride";
            this.lblTermsOverride.Size = new System.Drawing.Size(105, 15);
            this.lblTermsOverride.TabIndex = 21;
            this.lblTermsOverride.Text = "Terms Override";
            // 
            // TERMS_OVERRIDE
            // 
            this.TERMS_OVERRIDE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.TERMS_OVERRIDE.FormattingEnabled = true;
            this.TERMS_OVERRIDE.Location = new System.Drawing.Point(217, 313);
            this.TERMS_OVERRIDE.Name = "TERMS_OVERRIDE";
            this.TERMS_OVERRIDE.Size = new System.Drawing.Size(374, 21);
            this.TERMS_OVERRIDE.TabIndex = 100;
            // 
            // lbld
            // 
            this.lbld.AutoSize = true;
            this.lbld.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbld.Location = new System.Drawing.Point(20, 104);
            this.lbld.Name = "lbld";
            this.lbld.Size = new System.Drawing.Size(130, 15);
            this.lbld.TabIndex = 23;
            this.lbld.Text = "Payments (eCheck)";
            // 
            // OCA_ACCOUNT_PAYMENTS_ECHECK
            // 
            this.OCA_ACCOUNT_PAYMENTS_ECHECK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.OCA_ACCOUNT_PAYMENTS_ECHECK.FormattingEnabled = true;
            this.OCA_ACCOUNT_PAYMENTS_ECHECK.Location = new System.Drawing.Point(217, 103);
            this.OCA_ACCOUNT_PAYMENTS_ECHECK.Name = "OCA_ACCOUNT_PAYMENTS_ECHECK";
            this.OCA_ACCOUNT_PAYMENTS_ECHECK.Size = new System.Drawing.Size(374, 21);
            this.OCA_ACCOUNT_PAYMENTS_ECHECK.TabIndex = 10;
            // 
            // btnAutoSetInvoice
            // 
            this.btnAutoSetInvoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAutoSetInvoice.Location = new System.Drawing.Point(633, 53);
            this.btnAutoSetInvoice.Name = "btnAutoSetInvoice";
            this.btnAutoSetInvoice.Size = new System.Drawing.Size(30, 23);
            this.btnAutoSetInvoice.TabIndex = 2;
            this.btnAutoSetInvoice.Text = "🔍";
            this.btnAutoSetInvoice.UseVisualStyleBackColor = true;
            this.btnAutoSetInvoice.Click += new System.EventHandler(this.btnAutoSetInvoice_Click);
            // 
            // btnAutoSetPaymentECheck
            // 
            this.btnAutoSetPaymentECheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAutoSetPaymentECheck.Location = new System.Drawing.Point(621, 19);
            this.btnAutoSetPaymentECheck.Name = "btnAutoSetPaymentECheck";
            this.btnAutoSetPaymentECheck.Size = new System.Drawing.Size(30, 23);
            this.btnAutoSetPaymentECheck.TabIndex = 12;
            this.btnAutoSetPaymentECheck.Text = "🔍";
            this.btnAutoSetPaymentECheck.UseVisualStyleBackColor = true;
            this.btnAutoSetPaymentECheck.Click += new System.EventHandler(this.btnAutoSetPaymentECheck_Click);
            // 
            // btnCreatePaymentECheck
            // 
            this.btnCreatePaymentECheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreatePaymentECheck.Location = new System.Drawing.Point(585, 19);
            this.btnCreatePaymentECheck.Name = "btnCreatePaymentECheck";
            this.btnCreatePaymentECheck.Size = new System.Drawing.Size(30, 23);
            this.btnCreatePaymentECheck.TabIndex = 11;
            this.btnCreatePaymentECheck.Text = "🔨";
            this.btnCreatePaymentECheck.UseVisualStyleBackColor = true;
            this.btnCreatePaymentECheck.Click += new System.EventHandler(this.btnCreatePaymentECheck_Click);
            // 
            // grpOtherCurrentAssets
            // 
            this.grpOtherCurrentAssets.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpOtherCurrentAssets.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.grpOtherCurrentAssets.Controls.Add(this.btnAutoSetHoldingCreditCard);
            this.grpOtherCurrentAssets.Controls.Add(this.btnCreateHoldingCreditCard);
            this.grpOtherCurrentAssets.Controls.Add(this.btnAutoSetHoldingECheck);
            this.grpOtherCurrentAssets.Controls.Add(this.btnCreateHoldingECheck);
            this.grpOtherCurrentAssets.Controls.Add(this.btnAutoSetPaymentOther);
            this.grpOtherCurrentAssets.Controls.Add(this.label4);
            this.grpOtherCurrentAssets.Controls.Add(this.OCA_ACCOUNT_HOLDING_CREDIT_CARD);
            this.grpOtherCurrentAssets.Controls.Add(this.label3);
            this.grpOtherCurrentAssets.Controls.Add(this.OCA_ACCOUNT_HOLDING_ECHECK);
            this.grpOtherCurrentAssets.Controls.Add(this.label2);
            this.grpOtherCurrentAssets.Controls.Add(this.OCA_ACCOUNT_PAYMENTS_OTHER);
            this.grpOtherCurrentAssets.Controls.Add(this.btnAutoSetPaymentCreditCard);
            this.grpOtherCurrentAssets.Controls.Add(this.btnCreatePaymentCreditCard);
            this.grpOtherCurrentAssets.Controls.Add(this.label1);
            this.grpOtherCurrentAssets.Controls.Add(this.btnCreatePaymentECheck);
            this.grpOtherCurrentAssets.Controls.Add(this.OCA_ACCOUNT_PAYMENTS_CREDIT_CARD);
            this.grpOtherCurrentAssets.Controls.Add(this.btnAutoSetPaymentECheck);
            this.grpOtherCurrentAssets.Location = new System.Drawing.Point(12, 82);
            this.grpOtherCurrentAssets.Name = "grpOtherCurrentAssets";
            this.grpOtherCurrentAssets.Size = new System.Drawing.Size(660, 191);
            this.grpOtherCurrentAssets.TabIndex = 24;
            this.grpOtherCurrentAssets.TabStop = false;
            this.grpOtherCurrentAssets.Text = "Other Current Assets";
            // 
            // btnAutoSetHoldingCreditCard
            // 
            this.btnAutoSetHoldingCreditCard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAutoSetHoldingCreditCard.Location = new System.Drawing.Point(621, 115);
            this.btnAutoSetHoldingCreditCard.Name = "btnAutoSetHoldingCreditCard";
            this.btnAutoSetHoldingCreditCard.Size = new System.Drawing.Size(30, 23);
            this.btnAutoSetHoldingCreditCard.TabIndex = 42;
            this.btnAutoSetHoldingCreditCard.Text = "🔍";
            this.btnAutoSetHoldingCreditCard.UseVisualStyleBackColor = true;
            this.btnAutoSetHoldingCreditCard.Click += new System.EventHandler(this.btnAutoSetHoldingCreditCard_Click);
            // 
            // btnCreateHoldingCreditCard
            // 
            this.btnCreateHoldingCreditCard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreateHoldingCreditCard.Location = new System.Drawing.Point(585, 115);
            this.btnCreateHoldingCreditCard.Name = "btnCreateHoldingCreditCard";
            this.btnCreateHoldingCreditCard.Size = new System.Drawing.Size(30, 23);
            this.btnCreateHoldingCreditCard.TabIndex = 41;
            this.btnCreateHoldingCreditCard.Text = "🔨";
            this.btnCreateHoldingCreditCard.UseVisualStyleBackColor = true;
            this.btnCreateHoldingCreditCard.Click += new System.EventHandler(this.btnCreateHoldingCreditCard_Click);
            // 
            // btnAutoSetHoldingECheck
            // 
            this.btnAutoSetHoldingECheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAutoSetHoldingECheck.Location = new System.Drawing.Point(621, 48);
            this.btnAutoSetHoldingECheck.Name = "btnAutoSetHoldingECheck";
            this.btnAutoSetHoldingECheck.Size = new System.Drawing.Size(30, 23);
            this.btnAutoSetHoldingECheck.TabIndex = 22;
            this.btnAutoSetHoldingECheck.Text = "🔍";
            this.btnAutoSetHoldingECheck.UseVisualStyleBackColor = true;
            this.btnAutoSetHoldingECheck.Click += new System.EventHandler(this.btnAutoSetHoldingECheck_Click);
            // 
            // btnCreateHoldingECheck
            // 
            this.btnCreateHoldingECheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreateHoldingECheck.Location = new System.Drawing.Point(585, 48);
            this.btnCreateHoldingECheck.Name = "btnCreateHoldingECheck";
            this.btnCreateHoldingECheck.Size = new System.Drawing.Size(30, 23);
            this.btnCreateHoldingECheck.TabIndex = 21;
            this.btnCreateHoldingECheck.Text = "🔨";
            this.btnCreateHoldingECheck.UseVisualStyleBackColor = true;
            this.btnCreateHoldingECheck.Click += new System.EventHandler(this.btnCreateHoldingECheck_Click);
            // 
            // btnAutoSetPaymentOther
            // 
            this.btnAutoSetPaymentOther.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAutoSetPaymentOther.Location = new System.Drawing.Point(621, 158);
            this.btnAutoSetPaymentOther.Name = "btnAutoSetPaymentOther";
            this.btnAutoSetPaymentOther.Size = new System.Drawing.Size(30, 23);
            this.btnAutoSetPaymentOther.TabIndex = 52;
            this.btnAutoSetPaymentOther.Text = "🔍";
            this.btnAutoSetPaymentOther.UseVisualStyleBackColor = true;
            this.btnAutoSetPaymentOther.Click += new System.EventHandler(this.btnAutoSetPaymentOther_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(8, 118);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(143, 15);
            this.label4.TabIndex = 34;
            this.label4.Text = "Holding (Credit Card)";
            // 
            // OCA_ACCOUNT_HOLDING_CREDIT_CARD
            // 
            this.OCA_ACCOUNT_HOLDING_CREDIT_CARD.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.OCA_ACCOUNT_HOLDING_CREDIT_CARD.FormattingEnabled = true;
            this.OCA_ACCOUNT_HOLDING_CREDIT_CARD.Location = new System.Drawing.Point(205, 117);
            this.OCA_ACCOUNT_HOLDING_CREDIT_CARD.Name = "OCA_ACCOUNT_HOLDING_CREDIT_CARD";
            this.OCA_ACCOUNT_HOLDING_CREDIT_CARD.Size = new System.Drawing.Size(374, 21);
            this.OCA_ACCOUNT_HOLDING_CREDIT_CARD.TabIndex = 40;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(8, 51);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(118, 15);
            this.label3.TabIndex = 32;
            this.label3.Text = "Holding (eCheck)";
            // 
            // OCA_ACCOUNT_HOLDING_ECHECK
            // 
            this.OCA_ACCOUNT_HOLDING_ECHECK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.OCA_ACCOUNT_HOLDING_ECHECK.FormattingEnabled = true;
            this.OCA_ACCOUNT_HOLDING_ECHECK.Location = new System.Drawing.Point(205, 50);
            this.OCA_ACCOUNT_HOLDING_ECHECK.Name = "OCA_ACCOUNT_HOLDING_ECHECK";
            this.OCA_ACCOUNT_HOLDING_ECHECK.Size = new System.Drawing.Size(374, 21);
            this.OCA_ACCOUNT_HOLDING_ECHECK.TabIndex = 20;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(8, 161);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(118, 15);
            this.label2.TabIndex = 30;
            this.label2.Text = "Payments (Other)";
            // 
            // OCA_ACCOUNT_PAYMENTS_OTHER
            // 
            this.OCA_ACCOUNT_PAYMENTS_OTHER.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.OCA_ACCOUNT_PAYMENTS_OTHER.FormattingEnabled = true;
            this.OCA_ACCOUNT_PAYMENTS_OTHER.Location = new System.Drawing.Point(205, 160);
            this.OCA_ACCOUNT_PAYMENTS_OTHER.Name = "OCA_ACCOUNT_PAYMENTS_OTHER";
            this.OCA_ACCOUNT_PAYMENTS_OTHER.Size = new System.Drawing.Size(410, 21);
            this.OCA_ACCOUNT_PAYMENTS_OTHER.TabIndex = 50;
            // 
            // btnAutoSetPaymentCreditCard
            // 
            this.btnAutoSetPaymentCreditCard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAutoSetPaymentCreditCard.Location = new System.Drawing.Point(621, 88);
            this.btnAutoSetPaymentCreditCard.Name = "btnAutoSetPaymentCreditCard";
            this.btnAutoSetPaymentCreditCard.Size = new System.Drawing.Size(30, 23);
            this.btnAutoSetPaymentCreditCard.TabIndex = 32;
            this.btnAutoSetPaymentCreditCard.Text = "🔍";
            this.btnAutoSetPaymentCreditCard.UseVisualStyleBackColor = true;
            this.btnAutoSetPaymentCreditCard.Click += new System.EventHandler(this.btnAutoSetPaymentCreditCard_Click);
            // 
            // btnCreatePaymentCreditCard
            // 
            this.btnCreatePaymentCreditCard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreatePaymentCreditCard.Location = new System.Drawing.Point(585, 88);
            this.btnCreatePaymentCreditCard.Name = "btnCreatePaymentCreditCard";
            this.btnCreatePaymentCreditCard.Size = new System.Drawing.Size(30, 23);
            this.btnCreatePaymentCreditCard.TabIndex = 31;
            this.btnCreatePaymentCreditCard.Text = "🔨";
            this.btnCreatePaymentCreditCard.UseVisualStyleBackColor = true;
            this.btnCreatePaymentCreditCard.Click += new System.EventHandler(this.btnCreatePaymentCreditCard_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 90);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(155, 15);
            this.label1.TabIndex = 28;
            this.label1.Text = "Payments (Credit Card)";
            // 
            // OCA_ACCOUNT_PAYMENTS_CREDIT_CARD
            // 
            this.OCA_ACCOUNT_PAYMENTS_CREDIT_CARD.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.OCA_ACCOUNT_PAYMENTS_CREDIT_CARD.FormattingEnabled = true;
            this.OCA_ACCOUNT_PAYMENTS_CREDIT_CARD.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.OCA_ACCOUNT_PAYMENTS_CREDIT_CARD.Location = new System.Drawing.Point(205, 89);
            this.OCA_ACCOUNT_PAYMENTS_CREDIT_CARD.Name = "OCA_ACCOUNT_PAYMENTS_CREDIT_CARD";
            this.OCA_ACCOUNT_PAYMENTS_CREDIT_CARD.Size = new System.Drawing.Size(374, 21);
            this.OCA_ACCOUNT_PAYMENTS_CREDIT_CARD.TabIndex = 30;
            // 
            // btnAutoSetDefaultTerms
            // 
            this.btnAutoSetDefaultTerms.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAutoSetDefaultTerms.Location = new System.Drawing.Point(633, 311);
            this.btnAutoSetDefaultTerms.Name = "btnAutoSetDefaultTerms";
            this.btnAutoSetDefaultTerms.Size = new System.Drawing.Size(30, 23);
            this.btnAutoSetDefaultTerms.TabIndex = 102;
            this.btnAutoSetDefaultTerms.Text = "🔍";
            this.btnAutoSetDefaultTerms.UseVisualStyleBackColor = true;
            this.btnAutoSetDefaultTerms.Click += new System.EventHandler(this.btnAutoSetDefaultTerms_Click);
            // 
            // btnCreateDefaultTerms
            // 
            this.btnCreateDefaultTerms.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreateDefaultTerms.Location = new System.Drawing.Point(597, 311);
            this.btnCreateDefaultTerms.Name = "btnCreateDefaultTerms";
            this.btnCreateDefaultTerms.Size = new System.Drawing.Size(30, 23);
            this.btnCreateDefaultTerms.TabIndex = 101;
            this.btnCreateDefaultTerms.Text = "🔨";
            this.btnCreateDefaultTerms.UseVisualStyleBackColor = true;
            this.btnCreateDefaultTerms.Click += new System.EventHandler(this.btnCreateDefaultTerms_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(20, 287);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(143, 15);
            this.label6.TabIndex = 48;
            this.label6.Text = "Default Bank Account";
            // 
            // DEFAULT_BANK_ACCOUNT
            // 
            this.DEFAULT_BANK_ACCOUNT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.DEFAULT_BANK_ACCOUNT.FormattingEnabled = true;
            this.DEFAULT_BANK_ACCOUNT.Location = new System.Drawing.Point(217, 286);
            this.DEFAULT_BANK_ACCOUNT.Name = "DEFAULT_BANK_ACCOUNT";
            this.DEFAULT_BANK_ACCOUNT.Size = new System.Drawing.Size(446, 21);
            this.DEFAULT_BANK_ACCOUNT.TabIndex = 70;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(20, 341);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(131, 15);
            this.label7.TabIndex = 50;
            this.label7.Text = "Unknown Customer";
            // 
            // UNKNOWN_CUSTOMER
            // 
            this.UNKNOWN_CUSTOMER.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.UNKNOWN_CUSTOMER.FormattingEnabled = true;
            this.UNKNOWN_CUSTOMER.Location = new System.Drawing.Point(217, 340);
            this.UNKNOWN_CUSTOMER.Name = "UNKNOWN_CUSTOMER";
            this.UNKNOWN_CUSTOMER.Size = new System.Drawing.Size(374, 21);
            this.UNKNOWN_CUSTOMER.TabIndex = 110;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(20, 370);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(161, 15);
            this.label8.TabIndex = 52;
            this.label8.Text = "JalmeVo Payment Method";
            // 
            // JALMEVO_PAYMENT_METHOD
            // 
            this.JALMEVO_PAYMENT_METHOD.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.JALMEVO_PAYMENT_METHOD.FormattingEnabled = true;
            this.JALMEVO_PAYMENT_METHOD.Location = new System.Drawing.Point(217, 369);
            this.JALMEVO_PAYMENT_METHOD.Name = "JALMEVO_PAYMENT_METHOD";
            this.JALMEVO_PAYMENT_METHOD.Size = new System.Drawing.Size(374, 21);
            this.JALMEVO_PAYMENT_METHOD.TabIndex = 120;
            // 
            // btnAutoSetDefaultCustomer
            // 
            this.btnAutoSetDefaultCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAutoSetDefaultCustomer.Location = new System.Drawing.Point(633, 338);
            this.btnAutoSetDefaultCustomer.Name = "btnAutoSetDefaultCustomer";
            this.btnAutoSetDefaultCustomer.Size = new System.Drawing.Size(30, 23);
            this.btnAutoSetDefaultCustomer.TabIndex = 112;
            this.btnAutoSetDefaultCustomer.Text = "🔍";
            this.btnAutoSetDefaultCustomer.UseVisualStyleBackColor = true;
            this.btnAutoSetDefaultCustomer.Click += new System.EventHandler(this.btnAutoSetDefaultCustomer_Click);
            // 
            // btnCreateUnknownCustomer
            // 
            this.btnCreateUnknownCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreateUnknownCustomer.Location = new System.Drawing.Point(597, 338);
            this.btnCreateUnknownCustomer.Name = "btnCreateUnknownCustomer";
            this.btnCreateUnknownCustomer.Size = new System.Drawing.Size(30, 23);
            this.btnCreateUnknownCustomer.TabIndex = 111;
            this.btnCreateUnknownCustomer.Text = "🔨";
            this.btnCreateUnknownCustomer.UseVisualStyleBackColor = true;
            this.btnCreateUnknownCustomer.Click += new System.EventHandler(this.btnCreateUnknownCustomer_Click);
            // 
            // btnAutoSetJalmeVoPaymentMethod
            // 
            this.btnAutoSetJalmeVoPaymentMethod.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAutoSetJalmeVoPaymentMethod.Location = new System.Drawing.Point(633, 367);
            this.btnAutoSetJalmeVoPaymentMethod.Name = "btnAutoSetJalmeVoPaymentMethod";
            this.btnAutoSetJalmeVoPaymentMethod.Size = new System.Drawing.Size(30, 23);
            this.btnAutoSetJalmeVoPaymentMethod.TabIndex = 122;
            this.btnAutoSetJalmeVoPaymentMethod.Text = "🔍";
            this.btnAutoSetJalmeVoPaymentMethod.UseVisualStyleBackColor = true;
            this.btnAutoSetJalmeVoPaymentMethod.Click += new System.EventHandler(this.btnAutoSetJalmeVoPaymentMethod_Click);
            // 
            // btnCreateJalmeVoPaymentMethod
            // 
            this.btnCreateJalmeVoPaymentMethod.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreateJalmeVoPaymentMethod.Location = new System.Drawing.Point(597, 367);
            this.btnCreateJalmeVoPaymentMethod.Name = "btnCreateJalmeVoPaymentMethod";
            this.btnCreateJalmeVoPaymentMethod.Size = new System.Drawing.Size(30, 23);
            this.btnCreateJalmeVoPaymentMethod.TabIndex = 121;
            this.btnCreateJalmeVoPaymentMethod.Text = "🔨";
            this.btnCreateJalmeVoPaymentMethod.UseVisualStyleBackColor = true;
            this.btnCreateJalmeVoPaymentMethod.Click += new System.EventHandler(this.btnCreateJalmeVoPaymentMethod_Click);
            // 
            // termsHelp
            // 
            this.termsHelp.AutoSize = true;
            this.termsHelp.Location = new System.Drawing.Point(131, 316);
            this.termsHelp.Name = "termsHelp";
            this.termsHelp.Size = new System.Drawing.Size(16, 13);
            this.termsHelp.TabIndex = 1001;
            this.termsHelp.Text = "❔";
            this.termsHelp.Click += new System.EventHandler(this.termsHelp_Click);
            // 
            // frmAccountMapping
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 485);
            this.Controls.Add(this.termsHelp);
            this.Controls.Add(this.btnAutoSetJalmeVoPaymentMethod);
            this.Controls.Add(this.btnCreateJalmeVoPaymentMethod);
            this.Controls.Add(this.btnAutoSetDefaultCustomer);
            this.Controls.Add(this.btnCreateUnknownCustomer);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.JALMEVO_PAYMENT_METHOD);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.UNKNOWN_CUSTOMER);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.DEFAULT_BANK_ACCOUNT);
            this.Controls.Add(this.btnAutoSetDefaultTerms);
            this.Controls.Add(this.btnCreateDefaultTerms);
            this.Controls.Add(this.btnAutoSetInvoice);
            this.Controls.Add(this.lbld);
            this.Controls.Add(this.OCA_ACCOUNT_PAYMENTS_ECHECK);
            this.Controls.Add(this.lblTermsOverride);
            this.Controls.Add(this.TERMS_OVERRIDE);
            this.Controls.Add(this.lblARInvoices);
            this.Controls.Add(this.AR_ACCOUNT_ACCOUNTS_RECEIVABLE);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.grpOtherCurrentAssets);
            this.Name = "frmAccountMapping";
            this.Text = "Misc. Account Mapping";
            this.grpOtherCurrentAssets.ResumeLayout(false);
            this.grpOtherCurrentAssets.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.ComboBox AR_ACCOUNT_ACCOUNTS_RECEIVABLE;
        private System.Windows.Forms.Label lblARInvoices;
        private System.Windows.Forms.Label lblTermsOverride;
        private System.Windows.Forms.ComboBox TERMS_OVERRIDE;
        private System.Windows.Forms.Label lbld;
        private System.Windows.Forms.ComboBox OCA_ACCOUNT_PAYMENTS_ECHECK;
        private System.Windows.Forms.Button btnAutoSetInvoice;
        private System.Windows.Forms.Button btnAutoSetPaymentECheck;
        private System.Windows.Forms.Button btnCreatePaymentECheck;
        private System.Windows.Forms.GroupBox grpOtherCurrentAssets;
        private System.Windows.Forms.Button btnAutoSetPaymentCreditCard;
        private System.Windows.Forms.Button btnCreatePaymentCreditCard;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox OCA_ACCOUNT_PAYMENTS_CREDIT_CARD;
        private System.Windows.Forms.Button btnAutoSetHoldingCreditCard;
        private System.Windows.Forms.Button btnCreateHoldingCreditCard;
        private System.Windows.Forms.Button btnAutoSetHoldingECheck;
        private System.Windows.Forms.Button btnCreateHoldingECheck;
        private System.Windows.Forms.Button btnAutoSetPaymentOther;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox OCA_ACCOUNT_HOLDING_CREDIT_CARD;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox OCA_ACCOUNT_HOLDING_ECHECK;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox OCA_ACCOUNT_PAYMENTS_OTHER;
        private System.Windows.Forms.Button btnAutoSetDefaultTerms;
        private System.Windows.Forms.Button btnCreateDefaultTerms;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox DEFAULT_BANK_ACCOUNT;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox UNKNOWN_CUSTOMER;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox JALMEVO_PAYMENT_METHOD;
        private System.Windows.Forms.Button btnAutoSetDefaultCustomer;
        private System.Windows.Forms.Button btnCreateUnknownCustomer;
        private System.Windows.Forms.Button btnAutoSetJalmeVoPaymentMethod;
        private System.Windows.Forms.Button btnCreateJalmeVoPaymentMethod;
        private System.Windows.Forms.Label termsHelp;
    }
}
