namespace JalmeVo.Integrations.Tools.QuickBooks.Win.Forms
{
    partial class frmLoading
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ProgressBar prgProgressBar;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.Label lblAction;
        private System.Windows.Forms.PictureBox imgSyncLogo;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLoading));
            this.prgProgressBar = new System.Windows.Forms.ProgressBar();
            this.lblProgress = new System.Windows.Forms.Label();
            this.lblAction = new System.Windows.Forms.Label();
            this.imgSyncLogo = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.imgSyncLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // prgProgressBar
            // 
            this.prgProgressBar.Location = new System.Drawing.Point(50, 300);
            this.prgProgressBar.Name = "prgProgressBar";
            this.prgProgressBar.Size = new System.Drawing.Size(500, 25);
            this.prgProgressBar.Step = 1;
            this.prgProgressBar.TabIndex = 0;
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProgress.Location = new System.Drawing.Point(45, 233);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(158, 29);
            this.lblProgress.TabIndex = 3;
            this.lblProgress.Text = "Progress: 0%";
            this.lblProgress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblAction
            // 
            this.lblAction.AutoSize = true;
            this.lblAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAction.Location = new System.Drawing.Point(46, 269);
            this.lblAction.Name = "lblAction";
            this.lblAction.Size = new System.Drawing.Size(69, 18);
            this.lblAction.TabIndex = 4;
            this.lblAction.Text = "Actions...";
            this.lblAction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imgSyncLogo
            // 
            this.imgSyncLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.imgSyncLogo.Image = global::JalmeVo.Integrations.Tools.QuickBooks.Win.Properties.Resources.JalmeVo_logo_white_600px;
            this.imgSyncLogo.Location = new System.Drawing.Point(79, 43);
            this.imgSyncLogo.Name = "imgSyncLogo";
            this.imgSyncLogo.Size = new System.Drawing.Size(441, 170);
            this.imgSyncLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imgSyncLogo.TabIndex = 5;
            this.imgSyncLogo.TabStop = false;
            // 
            // frmLoading
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(606, 361);
            this.Controls.Add(this.imgSyncLogo);
            this.Controls.Add(this.lblAction);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.prgProgressBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLoading";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Loading JalmeVo Sync Tool...";
            this.Shown += new System.EventHandler(this.frmLoading_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.imgSyncLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
