namespace JalmeVo.Integrations.Tools.QuickBooks.Win.Forms
{
    partial class frmDisplayDetails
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
            this.lblTitle = new System.Windows.Forms.Label();
            this.wbJalmeVo = new System.Windows.Forms.WebBrowser();
            this.wbQuickBooks = new System.Windows.Forms.WebBrowser();
            this.chkShowAll = new System.Windows.Forms.CheckBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(70, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Details";
            // 
            // wbJalmeVo
            // 
            this.wbJalmeVo.Location = new System.Drawing.Point(12, 45);
            this.wbJalmeVo.Name = "wbJalmeVo";
            this.wbJalmeVo.Size = new System.Drawing.Size(380, 400);
            this.wbJalmeVo.TabIndex = 1;
            // 
            // wbQuickBooks
            // 
            this.wbQuickBooks.Location = new System.Drawing.Point(404, 45);
            this.wbQuickBooks.Name = "wbQuickBooks";
            this.wbQuickBooks.Size = new System.Drawing.Size(380, 400);
            this.wbQuickBooks.TabIndex = 2;
            // 
            // chkShowAll
            // 
            this.chkShowAll.AutoSize = true;
            this.chkShowAll.Location = new System.Drawing.Point(12, 458);
            this.chkShowAll.Name = "chkShowAll";
            this.chkShowAll.Size = new System.Drawing.Size(104, 17);
            this.chkShowAll.TabIndex = 3;
            this.chkShowAll.Text = "Show all details";
            this.chkShowAll.UseVisualStyleBackColor = true;
            this.chkShowAll.CheckedChanged += new System.EventHandler(this.chkShowAll_CheckedChanged);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(684, 453);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 25);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmDisplayDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(796, 490);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.chkShowAll);
            this.Controls.Add(this.wbQuickBooks);
            this.Controls.Add(this.wbJalmeVo);
            this.Controls.Add(this.lblTitle);
            this.Name = "frmDisplayDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Details";
            this.Load += new System.EventHandler(this.frmDisplayDetails_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.WebBrowser wbJalmeVo;
        private System.Windows.Forms.WebBrowser wbQuickBooks;
        private System.Windows.Forms.CheckBox chkShowAll;
        private System.Windows.Forms.Button btnClose;
    }
}
