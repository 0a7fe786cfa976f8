namespace JalmeVo.Integrations.Tools.QuickBooks.Win.Forms
{
    partial class frmSyncItems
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

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSyncItems));
            this.dgvBigItems = new System.Windows.Forms.DataGridView();
            this.txtParentID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RowSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.AccountTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MappingParentTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MappingExternalTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MappingStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnDetails = new System.Windows.Forms.DataGridViewButtonColumn();
            this.AllowSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.MappingExternalValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MappingParentTitleFull = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OriginalMappingExternalValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MappingParentSystemClassID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MappingExternalKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FamilyAccountTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnSyncItemsToQuickBooks = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.chkIncludeSynched = new System.Windows.Forms.CheckBox();
            this.btnSelectNone = new System.Windows.Forms.Button();
            this.btnRefreshList = new System.Windows.Forms.Button();
            this.chkUpdateQbCustomerName = new System.Windows.Forms.CheckBox();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnClearSearch = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBigItems)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvBigItems
            // 
            this.dgvBigItems.AllowUserToAddRows = false;
            this.dgvBigItems.AllowUserToDeleteRows = false;
            this.dgvBigItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvBigItems.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvBigItems.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvBigItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBigItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.txtParentID,
            this.RowSelected,
            this.AccountTitle,
            this.MappingParentTitle,
            this.MappingExternalTitle,
            this.MappingStatus,
            this.btnDetails,
            this.AllowSelected,
            this.MappingExternalValue,
            this.MappingParentTitleFull,
            this.OriginalMappingExternalValue,
            this.MappingParentSystemClassID,
            this.MappingExternalKey,
            this.FamilyAccountTitle});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvBigItems.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvBigItems.Location = new System.Drawing.Point(12, 12);
            this.dgvBigItems.Name = "dgvBigItems";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvBigItems.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvBigItems.Size = new System.Drawing.Size(910, 548);
            this.dgvBigItems.TabIndex = 0;
            this.dgvBigItems.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBigItems_CellContentClick);
            this.dgvBigItems.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBigItems_CellDoubleClick);
            // 
            // txtParentID
            // 
            this.txtParentID.DataPropertyName = "MappingParentID";
            this.txtParentID.HeaderText = "ParentID";
            this.txtParentID.Name = "txtParentID";
            this.txtParentID.Visible = false;
            // 
            // RowSelected
            // 
            this.RowSelected.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.RowSelected.DataPropertyName = "RowSelected";
            this.RowSelected.FalseValue = "false";
            this.RowSelected.HeaderText = "Sync";
            this.RowSelected.Name = "RowSelected";
            this.RowSelected.TrueValue = "true";
            this.RowSelected.Width = 37;
            // 
            // AccountTitle
            // 
            this.AccountTitle.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.AccountTitle.DataPropertyName = "AccountTitle";
            this.AccountTitle.FillWeight = 30F;
            this.AccountTitle.HeaderText = "Family/Customer";
            this.AccountTitle.Name = "AccountTitle";
            this.AccountTitle.ReadOnly = true;
            // 
            // MappingParentTitle
            // 
            this.MappingParentTitle.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.MappingParentTitle.DataPropertyName = "MappingParentTitle";
            this.MappingParentTitle.FillWeight = 30F;
            this.MappingParentTitle.HeaderText = "JalmeVo Title";
            this.MappingParentTitle.Name = "MappingParentTitle";
            this.MappingParentTitle.ReadOnly = true;
            // 
            // MappingExternalTitle
            // 
            this.MappingExternalTitle.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.MappingExternalTitle.DataPropertyName = "MappingExternalTitle";
            this.MappingExternalTitle.FillWeight = 30F;
            this.MappingExternalTitle.HeaderText = "QuickBooks Title";
            this.MappingExternalTitle.Name = "MappingExternalTitle";
            // 
            // MappingStatus
            // 
            this.MappingStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.MappingStatus.DataPropertyName = "MappingStatus";
            this.MappingStatus.FillWeight = 30F;
            this.MappingStatus.HeaderText = "MappingStatus";
            this.MappingStatus.Name = "MappingStatus";
            this.MappingStatus.ReadOnly = true;
            // 
            // btnDetails
            // 
            this.btnDetails.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.btnDetails.DataPropertyName = "ShowDetails";
            this.btnDetails.HeaderText = "Show Details";
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.btnDetails.Text = "View Details";
            this.btnDetails.ToolTipText = "Click to view details on this row";
            this.btnDetails.Width = 75;
            // 
            // AllowSelected
            // 
            this.AllowSelected.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.AllowSelected.DataPropertyName = "AllowSelected";
            this.AllowSelected.HeaderText = "AllowSelected";
            this.AllowSelected.Name = "AllowSelected";
            this.AllowSelected.ReadOnly = true;
            this.AllowSelected.Width = 20;
            // 
            // MappingExternalValue
            // 
            this.MappingExternalValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.MappingExternalValue.DataPropertyName = "MappingExternalValue";
            this.MappingExternalValue.FillWeight = 30F;
            this.MappingExternalValue.HeaderText = "MappingExternalValue";
            this.MappingExternalValue.Name = "MappingExternalValue";
            this.MappingExternalValue.ReadOnly = true;
            // 
            // MappingParentTitleFull
            // 
            this.MappingParentTitleFull.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.MappingParentTitleFull.DataPropertyName = "MappingParentTitleFull";
            this.MappingParentTitleFull.FillWeight = 30F;
            this.MappingParentTitleFull.HeaderText = "MappingParentTitleFull";
            this.MappingParentTitleFull.Name = "MappingParentTitleFull";
            this.MappingParentTitleFull.ReadOnly = true;
            // 
            // OriginalMappingExternalValue
            // 
            this.OriginalMappingExternalValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.OriginalMappingExternalValue.DataPropertyName = "OriginalMappingExternalValue";
            this.OriginalMappingExternalValue.FillWeight = 20F;
            this.OriginalMappingExternalValue.HeaderText = "OriginalMappingExternalValue";
            this.OriginalMappingExternalValue.Name = "OriginalMappingExternalValue";
            this.OriginalMappingExternalValue.ReadOnly = true;
            this.OriginalMappingExternalValue.Visible = false;
            // 
            // MappingParentSystemClassID
            // 
            this.MappingParentSystemClassID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.MappingParentSystemClassID.DataPropertyName = "MappingParentSystemClassID";
            this.MappingParentSystemClassID.FillWeight = 30F;
            this.MappingParentSystemClassID.HeaderText = "MappingParentSystemClassID";
            this.MappingParentSystemClassID.Name = "MappingParentSystemClassID";
            this.MappingParentSystemClassID.Visible = false;
            this.MappingParentSystemClassID.Width = 20;
            // 
            // MappingExternalKey
            // 
            this.MappingExternalKey.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.MappingExternalKey.DataPropertyName = "MappingExternalKey";
            this.MappingExternalKey.FillWeight = 20F;
            this.MappingExternalKey.HeaderText = "MappingExternalKey";
            this.MappingExternalKey.Name = "MappingExternalKey";
            this.MappingExternalKey.Visible = false;
            // 
            // FamilyAccountTitle
            // 
            this.FamilyAccountTitle.DataPropertyName = "FamilyAccountTitle";
            this.FamilyAccountTitle.HeaderText = "FamilyAccountTitle";
            this.FamilyAccountTitle.Name = "FamilyAccountTitle";
            this.FamilyAccountTitle.ReadOnly = true;
            this.FamilyAccountTitle.Visible = false;
            // 
            // btnSyncItemsToQuickBooks
            // 
            this.btnSyncItemsToQuickBooks.AllowDrop = true;
            this.btnSyncItemsToQuickBooks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSyncItemsToQuickBooks.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.btnSyncItemsToQuickBooks.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSyncItemsToQuickBooks.Location = new System.Drawing.Point(662, 567);
            this.btnSyncItemsToQuickBooks.Name = "btnSyncItemsToQuickBooks";
            this.btnSyncItemsToQuickBooks.Size = new System.Drawing.Size(260, 40);
            this.btnSyncItemsToQuickBooks.TabIndex = 5;
            this.btnSyncItemsToQuickBooks.Text = "Sync Selected Items to QuickBooks";
            this.btnSyncItemsToQuickBooks.UseVisualStyleBackColor = false;
            this.btnSyncItemsToQuickBooks.Click += new System.EventHandler(this.btnSyncItemsToQuickBooks_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSelectAll.Location = new System.Drawing.Point(12, 576);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(75, 23);
            this.btnSelectAll.TabIndex = 0;
            this.btnSelectAll.Text = "Select All";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // chkIncludeSynched
            // 
            this.chkIncludeSynched.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkIncludeSynched.AutoSize = true;
            this.chkIncludeSynched.Location = new System.Drawing.Point(254, 579);
            this.chkIncludeSynched.Name = "chkIncludeSynched";
            this.chkIncludeSynched.Size = new System.Drawing.Size(106, 17);
            this.chkIncludeSynched.TabIndex = 3;
            this.chkIncludeSynched.Text = "Include Synched";
            this.chkIncludeSynched.UseVisualStyleBackColor = true;
            this.chkIncludeSynched.CheckedChanged += new System.EventHandler(this.chkIncludeSynched_CheckedChanged);
            // 
            // btnSelectNone
            // 
            this.btnSelectNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSelectNone.Location = new System.Drawing.Point(93, 576);
            this.btnSelectNone.Name = "btnSelectNone";
            this.btnSelectNone.Size = new System.Drawing.Size(75, 23);
            this.btnSelectNone.TabIndex = 1;
            this.btnSelectNone.Text = "Select None";
            this.btnSelectNone.UseVisualStyleBackColor = true;
            this.btnSelectNone.Click += new System.EventHandler(this.btnSelectNone_Click);
            // 
            // btnRefreshList
            // 
            this.btnRefreshList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRefreshList.Location = new System.Drawing.Point(174, 576);
            this.btnRefreshList.Name = "btnRefreshList";
            this.btnRefreshList.Size = new System.Drawing.Size(75, 23);
            this.btnRefreshList.TabIndex = 2;
            this.btnRefreshList.Text = "Refresh List";
            this.btnRefreshList.UseVisualStyleBackColor = true;
            this.btnRefreshList.Click += new System.EventHandler(this.btnRefreshList_Click);
            // 
            // chkUpdateQbCustomerName
            // 
            this.chkUpdateQbCustomerName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkUpdateQbCustomerName.AutoSize = true;
            this.chkUpdateQbCustomerName.Location = new System.Drawing.Point(362, 579);
            this.chkUpdateQbCustomerName.Name = "chkUpdateQbCustomerName";
            this.chkUpdateQbCustomerName.Size = new System.Drawing.Size(110, 17);
            this.chkUpdateQbCustomerName.TabIndex = 6;
            this.chkUpdateQbCustomerName.Text = "Update QB Name";
            this.chkUpdateQbCustomerName.UseVisualStyleBackColor = true;
            this.chkUpdateQbCustomerName.Visible = false;
            this.chkUpdateQbCustomerName.CheckedChanged += new System.EventHandler(this.chkUpdateQbCustomerName_CheckedChanged);
            // 
            // txtSearch
            // 
            this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtSearch.Location = new System.Drawing.Point(478, 578);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(122, 20);
            this.txtSearch.TabIndex = 0;
            this.txtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyDown);
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSearch.Location = new System.Drawing.Point(602, 576);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(24, 23);
            this.btnSearch.TabIndex = 8;
            this.btnSearch.Text = "🔍";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnClearSearch
            // 
            this.btnClearSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClearSearch.Location = new System.Drawing.Point(629, 576);
            this.btnClearSearch.Name = "btnClearSearch";
            this.btnClearSearch.Size = new System.Drawing.Size(24, 23);
            this.btnClearSearch.TabIndex = 9;
            this.btnClearSearch.Text = "✖\uFE0F";
            this.btnClearSearch.UseVisualStyleBackColor = true;
            this.btnClearSearch.Click += new System.EventHandler(this.btnClearSearch_Click);
            // 
            // frmSyncItems
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(934, 611);
            this.Controls.Add(this.btnClearSearch);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.chkUpdateQbCustomerName);
            this.Controls.Add(this.btnRefreshList);
            this.Controls.Add(this.btnSelectNone);
            this.Controls.Add(this.chkIncludeSynched);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.btnSyncItemsToQuickBooks);
            this.Controls.Add(this.dgvBigItems);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSyncItems";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TBD";
            this.Load += new System.EventHandler(this.SyncItems_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvBigItems)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView dgvBigItems;
        private System.Windows.Forms.Button btnSyncItemsToQuickBooks;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.CheckBox chkIncludeSynched;
        private System.Windows.Forms.Button btnSelectNone;
        private System.Windows.Forms.Button btnRefreshList;
        private System.Windows.Forms.CheckBox chkUpdateQbCustomerName;
        private System.Windows.Forms.DataGridViewTextBoxColumn txtParentID;
        private System.Windows.Forms.DataGridViewCheckBoxColumn RowSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn AccountTitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn MappingParentTitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn MappingExternalTitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn MappingStatus;
        private System.Windows.Forms.DataGridViewButtonColumn btnDetails;
        private System.Windows.Forms.DataGridViewCheckBoxColumn AllowSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn MappingExternalValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn MappingParentTitleFull;
        private System.Windows.Forms.DataGridViewTextBoxColumn OriginalMappingExternalValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn MappingParentSystemClassID;
        private System.Windows.Forms.DataGridViewTextBoxColumn MappingExternalKey;
        private System.Windows.Forms.DataGridViewTextBoxColumn FamilyAccountTitle;
        private System.Windows.Forms.TextBox txtSearch;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnClearSearch;
    }
}
