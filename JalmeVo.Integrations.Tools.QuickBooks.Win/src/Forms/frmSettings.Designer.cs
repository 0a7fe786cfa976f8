namespace JalmeVo.Integrations.Tools.QuickBooks.Win.Forms
{
    partial class frmSettings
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
            this.lblSettingsText = new System.Windows.Forms.Label();
            this.grpJalmeVo = new System.Windows.Forms.GroupBox();
            this.grpQuickBooks = new System.Windows.Forms.GroupBox();
            this.lblBsHost = new System.Windows.Forms.Label();
            this.txtBsHost = new System.Windows.Forms.TextBox();
            this.lblBsUsername = new System.Windows.Forms.Label();
            this.txtBsUsername = new System.Windows.Forms.TextBox();
            this.lblBsPassword = new System.Windows.Forms.Label();
            this.txtBsPassword = new System.Windows.Forms.TextBox();
            this.lblBsAuthorization = new System.Windows.Forms.Label();
            this.txtBsAuthorization = new System.Windows.Forms.TextBox();
            this.btnBsSave = new System.Windows.Forms.Button();
            this.btnBsDisplay = new System.Windows.Forms.Button();
            this.lblQbHost = new System.Windows.Forms.Label();
            this.txtQbHost = new System.Windows.Forms.TextBox();
            this.lblQbUsername = new System.Windows.Forms.Label();
            this.txtQbUsername = new System.Windows.Forms.TextBox();
            this.lblQbPassword = new System.Windows.Forms.Label();
            this.txtQbPassword = new System.Windows.Forms.TextBox();
            this.lblQbFilePath = new System.Windows.Forms.Label();
            this.txtQbFilePath = new System.Windows.Forms.TextBox();
            this.btnQbBrowse = new System.Windows.Forms.Button();
            this.btnQbSave = new System.Windows.Forms.Button();
            this.btnQbDisplay = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.grpJalmeVo.SuspendLayout();
            this.grpQuickBooks.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSettingsText
            // 
            this.lblSettingsText.Location = new System.Drawing.Point(12, 9);
            this.lblSettingsText.Name = "lblSettingsText";
            this.lblSettingsText.Size = new System.Drawing.Size(440, 60);
            this.lblSettingsText.Text = "Settings";
            // 
            // lblBsHost
            // 
            this.lblBsHost.AutoSize = true;
            this.lblBsHost.Location = new System.Drawing.Point(10, 28);
            this.lblBsHost.Name = "lblBsHost";
            this.lblBsHost.Text = "Host:";
            // 
            // txtBsHost
            // 
            this.txtBsHost.Location = new System.Drawing.Point(130, 25);
            this.txtBsHost.Name = "txtBsHost";
            this.txtBsHost.Size = new System.Drawing.Size(300, 20);
            this.txtBsHost.TabIndex = 0;
            // 
            // lblBsUsername
            // 
            this.lblBsUsername.AutoSize = true;
            this.lblBsUsername.Location = new System.Drawing.Point(10, 56);
            this.lblBsUsername.Name = "lblBsUsername";
            this.lblBsUsername.Text = "Username:";
            // 
            // txtBsUsername
            // 
            this.txtBsUsername.Location = new System.Drawing.Point(130, 53);
            this.txtBsUsername.Name = "txtBsUsername";
            this.txtBsUsername.Size = new System.Drawing.Size(300, 20);
            this.txtBsUsername.TabIndex = 1;
            // 
            // lblBsPassword
            // 
            this.lblBsPassword.AutoSize = true;
            this.lblBsPassword.Location = new System.Drawing.Point(10, 84);
            this.lblBsPassword.Name = "lblBsPassword";
            this.lblBsPassword.Text = "Password:";
            // 
            // txtBsPassword
            // 
            this.txtBsPassword.Location = new System.Drawing.Point(130, 81);
            this.txtBsPassword.Name = "txtBsPassword";
            this.txtBsPassword.Size = new System.Drawing.Size(300, 20);
            this.txtBsPassword.TabIndex = 2;
            this.txtBsPassword.PasswordChar = '*';
            // 
            // lblBsAuthorization
            // 
            this.lblBsAuthorization.AutoSize = true;
            this.lblBsAuthorization.Location = new System.Drawing.Point(10, 112);
            this.lblBsAuthorization.Name = "lblBsAuthorization";
            this.lblBsAuthorization.Text = "Authorization:";
            // 
            // txtBsAuthorization
            // 
            this.txtBsAuthorization.Location = new System.Drawing.Point(130, 109);
            this.txtBsAuthorization.Name = "txtBsAuthorization";
            this.txtBsAuthorization.Size = new System.Drawing.Size(300, 20);
            this.txtBsAuthorization.TabIndex = 3;
            // 
            // btnBsSave
            // 
            this.btnBsSave.Location = new System.Drawing.Point(130, 137);
            this.btnBsSave.Name = "btnBsSave";
            this.btnBsSave.Size = new System.Drawing.Size(110, 25);
            this.btnBsSave.TabIndex = 4;
            this.btnBsSave.Text = "Validate && Save";
            this.btnBsSave.UseVisualStyleBackColor = true;
            this.btnBsSave.Click += new System.EventHandler(this.btnBsSave_Click);
            // 
            // btnBsDisplay
            // 
            this.btnBsDisplay.Location = new System.Drawing.Point(250, 137);
            this.btnBsDisplay.Name = "btnBsDisplay";
            this.btnBsDisplay.Size = new System.Drawing.Size(110, 25);
            this.btnBsDisplay.TabIndex = 5;
            this.btnBsDisplay.Text = "Show Saved";
            this.btnBsDisplay.UseVisualStyleBackColor = true;
            this.btnBsDisplay.Click += new System.EventHandler(this.btnBsDisplay_Click);
            // 
            // lblQbHost
            // 
            this.lblQbHost.AutoSize = true;
            this.lblQbHost.Location = new System.Drawing.Point(10, 28);
            this.lblQbHost.Name = "lblQbHost";
            this.lblQbHost.Text = "Remote Connector Url:";
            // 
            // txtQbHost
            // 
            this.txtQbHost.Location = new System.Drawing.Point(130, 25);
            this.txtQbHost.Name = "txtQbHost";
            this.txtQbHost.Size = new System.Drawing.Size(300, 20);
            this.txtQbHost.TabIndex = 6;
            // 
            // lblQbUsername
            // 
            this.lblQbUsername.AutoSize = true;
            this.lblQbUsername.Location = new System.Drawing.Point(10, 56);
            this.lblQbUsername.Name = "lblQbUsername";
            this.lblQbUsername.Text = "User:";
            // 
            // txtQbUsername
            // 
            this.txtQbUsername.Location = new System.Drawing.Point(130, 53);
            this.txtQbUsername.Name = "txtQbUsername";
            this.txtQbUsername.Size = new System.Drawing.Size(300, 20);
            this.txtQbUsername.TabIndex = 7;
            // 
            // lblQbPassword
            // 
            this.lblQbPassword.AutoSize = true;
            this.lblQbPassword.Location = new System.Drawing.Point(10, 84);
            this.lblQbPassword.Name = "lblQbPassword";
            this.lblQbPassword.Text = "Password:";
            // 
            // txtQbPassword
            // 
            this.txtQbPassword.Location = new System.Drawing.Point(130, 81);
            this.txtQbPassword.Name = "txtQbPassword";
            this.txtQbPassword.Size = new System.Drawing.Size(300, 20);
            this.txtQbPassword.TabIndex = 8;
            this.txtQbPassword.PasswordChar = '*';
            // 
            // lblQbFilePath
            // 
            this.lblQbFilePath.AutoSize = true;
            this.lblQbFilePath.Location = new System.Drawing.Point(10, 112);
            this.lblQbFilePath.Name = "lblQbFilePath";
            this.lblQbFilePath.Text = "Company File:";
            // 
            // txtQbFilePath
            // 
            this.txtQbFilePath.Location = new System.Drawing.Point(130, 109);
            this.txtQbFilePath.Name = "txtQbFilePath";
            this.txtQbFilePath.Size = new System.Drawing.Size(230, 20);
            this.txtQbFilePath.TabIndex = 9;
            // 
            // btnQbBrowse
            // 
            this.btnQbBrowse.Location = new System.Drawing.Point(365, 109);
            this.btnQbBrowse.Name = "btnQbBrowse";
            this.btnQbBrowse.Size = new System.Drawing.Size(65, 25);
            this.btnQbBrowse.TabIndex = 10;
            this.btnQbBrowse.Text = "Browse...";
            this.btnQbBrowse.UseVisualStyleBackColor = true;
            this.btnQbBrowse.Click += new System.EventHandler(this.btnQbBrowse_Click);
            // 
            // btnQbSave
            // 
            this.btnQbSave.Location = new System.Drawing.Point(130, 137);
            this.btnQbSave.Name = "btnQbSave";
            this.btnQbSave.Size = new System.Drawing.Size(110, 25);
            this.btnQbSave.TabIndex = 11;
            this.btnQbSave.Text = "Validate && Save";
            this.btnQbSave.UseVisualStyleBackColor = true;
            this.btnQbSave.Click += new System.EventHandler(this.btnQbSave_Click);
            // 
            // btnQbDisplay
            // 
            this.btnQbDisplay.Location = new System.Drawing.Point(250, 137);
            this.btnQbDisplay.Name = "btnQbDisplay";
            this.btnQbDisplay.Size = new System.Drawing.Size(110, 25);
            this.btnQbDisplay.TabIndex = 12;
            this.btnQbDisplay.Text = "Show Saved";
            this.btnQbDisplay.UseVisualStyleBackColor = true;
            this.btnQbDisplay.Click += new System.EventHandler(this.btnQbDisplay_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(352, 439);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 25);
            this.btnClose.TabIndex = 13;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // grpJalmeVo
            // 
            this.grpJalmeVo.Controls.Add(this.lblBsHost);
            this.grpJalmeVo.Controls.Add(this.txtBsHost);
            this.grpJalmeVo.Controls.Add(this.lblBsUsername);
            this.grpJalmeVo.Controls.Add(this.txtBsUsername);
            this.grpJalmeVo.Controls.Add(this.lblBsPassword);
            this.grpJalmeVo.Controls.Add(this.txtBsPassword);
            this.grpJalmeVo.Controls.Add(this.lblBsAuthorization);
            this.grpJalmeVo.Controls.Add(this.txtBsAuthorization);
            this.grpJalmeVo.Controls.Add(this.btnBsSave);
            this.grpJalmeVo.Controls.Add(this.btnBsDisplay);
            this.grpJalmeVo.Location = new System.Drawing.Point(12, 75);
            this.grpJalmeVo.Name = "grpJalmeVo";
            this.grpJalmeVo.Size = new System.Drawing.Size(440, 172);
            this.grpJalmeVo.TabStop = false;
            this.grpJalmeVo.Text = "JalmeVo";
            // 
            // grpQuickBooks
            // 
            this.grpQuickBooks.Controls.Add(this.lblQbHost);
            this.grpQuickBooks.Controls.Add(this.txtQbHost);
            this.grpQuickBooks.Controls.Add(this.lblQbUsername);
            this.grpQuickBooks.Controls.Add(this.txtQbUsername);
            this.grpQuickBooks.Controls.Add(this.lblQbPassword);
            this.grpQuickBooks.Controls.Add(this.txtQbPassword);
            this.grpQuickBooks.Controls.Add(this.lblQbFilePath);
            this.grpQuickBooks.Controls.Add(this.txtQbFilePath);
            this.grpQuickBooks.Controls.Add(this.btnQbBrowse);
            this.grpQuickBooks.Controls.Add(this.btnQbSave);
            this.grpQuickBooks.Controls.Add(this.btnQbDisplay);
            this.grpQuickBooks.Location = new System.Drawing.Point(12, 257);
            this.grpQuickBooks.Name = "grpQuickBooks";
            this.grpQuickBooks.Size = new System.Drawing.Size(440, 172);
            this.grpQuickBooks.TabStop = false;
            this.grpQuickBooks.Text = "QuickBooks";
            // 
            // frmSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(464, 474);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.grpQuickBooks);
            this.Controls.Add(this.grpJalmeVo);
            this.Controls.Add(this.lblSettingsText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "JalmeVo QuickBooks Sync Settings";
            this.grpJalmeVo.ResumeLayout(false);
            this.grpJalmeVo.PerformLayout();
            this.grpQuickBooks.ResumeLayout(false);
            this.grpQuickBooks.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblSettingsText;
        private System.Windows.Forms.GroupBox grpJalmeVo;
        private System.Windows.Forms.GroupBox grpQuickBooks;
        private System.Windows.Forms.Label lblBsHost;
        private System.Windows.Forms.TextBox txtBsHost;
        private System.Windows.Forms.Label lblBsUsername;
        private System.Windows.Forms.TextBox txtBsUsername;
        private System.Windows.Forms.Label lblBsPassword;
        private System.Windows.Forms.TextBox txtBsPassword;
        private System.Windows.Forms.Label lblBsAuthorization;
        private System.Windows.Forms.TextBox txtBsAuthorization;
        private System.Windows.Forms.Button btnBsSave;
        private System.Windows.Forms.Button btnBsDisplay;
        private System.Windows.Forms.Label lblQbHost;
        private System.Windows.Forms.TextBox txtQbHost;
        private System.Windows.Forms.Label lblQbUsername;
        private System.Windows.Forms.TextBox txtQbUsername;
        private System.Windows.Forms.Label lblQbPassword;
        private System.Windows.Forms.TextBox txtQbPassword;
        private System.Windows.Forms.Label lblQbFilePath;
        private System.Windows.Forms.TextBox txtQbFilePath;
        private System.Windows.Forms.Button btnQbBrowse;
        private System.Windows.Forms.Button btnQbSave;
        private System.Windows.Forms.Button btnQbDisplay;
        private System.Windows.Forms.Button btnClose;
    }
}
