namespace JalmeVo.Integrations.Tools.QuickBooks.Win.Forms
{
    partial class frmSetupItems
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
            System.Windows.Forms.DataGridViewCellStyle columnHeadersStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeadersStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle lineItemTypeStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSetupItems));
            this.dgvQbItems = new System.Windows.Forms.DataGridView();
            this.btnSaveMappings = new System.Windows.Forms.Button();
            this.ddlDefaultInvoiceLineItemType = new System.Windows.Forms.ComboBox();
            this.btnSetSelectedToDefault = new System.Windows.Forms.Button();
            this.chkIncludeDescriptions = new System.Windows.Forms.CheckBox();
            this.chkIncludeSynched = new System.Windows.Forms.CheckBox();
            this.txtQbExternalValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RowSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.AllowSync = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.txtQbExternalTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.QbExternalTitleFull = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ddlBsInvoiceLineItemType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.txtQbExternalDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SyncStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvQbItems)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvQbItems
            // 
            this.dgvQbItems.AllowUserToAddRows = false;
            this.dgvQbItems.AllowUserToDeleteRows = false;
            this.dgvQbItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvQbItems.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            columnHeadersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            columnHeadersStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeadersStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            columnHeadersStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnHeadersStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvQbItems.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.dgvQbItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvQbItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.txtQbExternalValue,
            this.RowSelected,
            this.AllowSync,
            this.txtQbExternalTitle,
            this.QbExternalTitleFull,
            this.ddlBsInvoiceLineItemType,
            this.txtQbExternalDescription,
            this.SyncStatus});
            defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            defaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvQbItems.DefaultCellStyle = defaultCellStyle;
            this.dgvQbItems.Location = new System.Drawing.Point(12, 12);
            this.dgvQbItems.Name = "dgvQbItems";
            rowHeadersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            rowHeadersStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeadersStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rowHeadersStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeadersStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeadersStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeadersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvQbItems.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.dgvQbItems.Size = new System.Drawing.Size(910, 548);
            this.dgvQbItems.TabIndex = 0;
            this.dgvQbItems.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvQbItems_CellContentClick);
            // 
            // btnSaveMappings
            // 
            this.btnSaveMappings.AllowDrop = true;
            this.btnSaveMappings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveMappings.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.btnSaveMappings.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSaveMappings.Location = new System.Drawing.Point(662, 566);
            this.btnSaveMappings.Name = "btnSaveMappings";
            this.btnSaveMappings.Size = new System.Drawing.Size(260, 40);
            this.btnSaveMappings.TabIndex = 1;
            this.btnSaveMappings.Text = "Add Selected QB Items to JalmeVo";
            this.btnSaveMappings.UseVisualStyleBackColor = false;
            this.btnSaveMappings.Click += new System.EventHandler(this.btnAddQbSelectedItemsToJalmeVo_Click);
            // 
            // ddlDefaultInvoiceLineItemType
            // 
            this.ddlDefaultInvoiceLineItemType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ddlDefaultInvoiceLineItemType.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.ddlDefaultInvoiceLineItemType.FormattingEnabled = true;
            this.ddlDefaultInvoiceLineItemType.Location = new System.Drawing.Point(183, 577);
            this.ddlDefaultInvoiceLineItemType.Name = "ddlDefaultInvoiceLineItemType";
            this.ddlDefaultInvoiceLineItemType.Size = new System.Drawing.Size(198, 21);
            this.ddlDefaultInvoiceLineItemType.TabIndex = 2;
            // 
            // btnSetSelectedToDefault
            // 
            this.btnSetSelectedToDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSetSelectedToDefault.Location = new System.Drawing.Point(12, 575);
            this.btnSetSelectedToDefault.Name = "btnSetSelectedToDefault";
            this.btnSetSelectedToDefault.Size = new System.Drawing.Size(164, 23);
            this.btnSetSelectedToDefault.TabIndex = 3;
            this.btnSetSelectedToDefault.Text = "Set Newly Selected Items to:";
            this.btnSetSelectedToDefault.UseVisualStyleBackColor = true;
            this.btnSetSelectedToDefault.Click += new System.EventHandler(this.btnSetSelectedToDefault_Click);
            // 
            // chkIncludeDescriptions
            // 
            this.chkIncludeDescriptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkIncludeDescriptions.AutoSize = true;
            this.chkIncludeDescriptions.Checked = true;
            this.chkIncludeDescriptions.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIncludeDescriptions.Location = new System.Drawing.Point(387, 579);
            this.chkIncludeDescriptions.Name = "chkIncludeDescriptions";
            this.chkIncludeDescriptions.Size = new System.Drawing.Size(160, 17);
            this.chkIncludeDescriptions.TabIndex = 4;
            this.chkIncludeDescriptions.Text = "Include Descriptions in Sync";
            this.chkIncludeDescriptions.UseVisualStyleBackColor = true;
            this.chkIncludeDescriptions.CheckedChanged += new System.EventHandler(this.chkIncludeDescriptions_CheckedChanged);
            // 
            // chkIncludeSynched
            // 
            this.chkIncludeSynched.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkIncludeSynched.AutoSize = true;
            this.chkIncludeSynched.Checked = true;
            this.chkIncludeSynched.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIncludeSynched.Location = new System.Drawing.Point(550, 579);
            this.chkIncludeSynched.Name = "chkIncludeSynched";
            this.chkIncludeSynched.Size = new System.Drawing.Size(106, 17);
            this.chkIncludeSynched.TabIndex = 5;
            this.chkIncludeSynched.Text = "Include Synched";
            this.chkIncludeSynched.UseVisualStyleBackColor = true;
            this.chkIncludeSynched.CheckedChanged += new System.EventHandler(this.chkIncludeSynched_CheckedChanged);
            // 
            // txtQbExternalValue
            // 
            this.txtQbExternalValue.DataPropertyName = "QbExternalValue";
            this.txtQbExternalValue.HeaderText = "QbExternalValue";
            this.txtQbExternalValue.Name = "txtQbExternalValue";
            this.txtQbExternalValue.Visible = false;
            // 
            // RowSelected
            // 
            this.RowSelected.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.RowSelected.DataPropertyName = "RowSelected";
            this.RowSelected.FalseValue = "false";
            this.RowSelected.HeaderText = "Add";
            this.RowSelected.Name = "RowSelected";
            this.RowSelected.TrueValue = "true";
            this.RowSelected.Width = 32;
            // 
            // AllowSync
            // 
            this.AllowSync.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
            this.AllowSync.DataPropertyName = "AllowSync";
            this.AllowSync.FalseValue = "false";
            this.AllowSync.HeaderText = "AllowSync";
            this.AllowSync.Name = "AllowSync";
            this.AllowSync.ReadOnly = true;
            this.AllowSync.TrueValue = "true";
            this.AllowSync.Visible = false;
            this.AllowSync.Width = 5;
            // 
            // txtQbExternalTitle
            // 
            this.txtQbExternalTitle.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.txtQbExternalTitle.DataPropertyName = "QbExternalTitle";
            this.txtQbExternalTitle.HeaderText = "QuickBooks Title";
            this.txtQbExternalTitle.Name = "txtQbExternalTitle";
            this.txtQbExternalTitle.ReadOnly = true;
            this.txtQbExternalTitle.Visible = false;
            this.txtQbExternalTitle.Width = 113;
            // 
            // QbExternalTitleFull
            // 
            this.QbExternalTitleFull.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.QbExternalTitleFull.DataPropertyName = "QbExternalTitleFull";
            this.QbExternalTitleFull.HeaderText = "QuickBooks Title (Full)";
            this.QbExternalTitleFull.Name = "QbExternalTitleFull";
            this.QbExternalTitleFull.ReadOnly = true;
            // 
            // ddlBsInvoiceLineItemType
            // 
            this.ddlBsInvoiceLineItemType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ddlBsInvoiceLineItemType.DataPropertyName = "BsInvoiceLineItemType";
            lineItemTypeStyle.BackColor = System.Drawing.Color.White;
            lineItemTypeStyle.ForeColor = System.Drawing.Color.Black;
            this.ddlBsInvoiceLineItemType.DefaultCellStyle = lineItemTypeStyle;
            this.ddlBsInvoiceLineItemType.HeaderText = "JalmeVo Line Item Type";
            this.ddlBsInvoiceLineItemType.MaxDropDownItems = 12;
            this.ddlBsInvoiceLineItemType.Name = "ddlBsInvoiceLineItemType";
            this.ddlBsInvoiceLineItemType.ToolTipText = "Select the line item type from JalmeVo";
            // 
            // txtQbExternalDescription
            // 
            this.txtQbExternalDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.txtQbExternalDescription.DataPropertyName = "QbExternalDescription";
            this.txtQbExternalDescription.HeaderText = "Qb Description (editable)";
            this.txtQbExternalDescription.Name = "txtQbExternalDescription";
            // 
            // SyncStatus
            // 
            this.SyncStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.SyncStatus.DataPropertyName = "SyncStatus";
            this.SyncStatus.HeaderText = "SyncStatus";
            this.SyncStatus.Name = "SyncStatus";
            this.SyncStatus.ReadOnly = true;
            this.SyncStatus.Width = 86;
            // 
            // frmSetupItems
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(934, 611);
            this.Controls.Add(this.chkIncludeSynched);
            this.Controls.Add(this.chkIncludeDescriptions);
            this.Controls.Add(this.btnSetSelectedToDefault);
            this.Controls.Add(this.ddlDefaultInvoiceLineItemType);
            this.Controls.Add(this.btnSaveMappings);
            this.Controls.Add(this.dgvQbItems);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSetupItems";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TBD";
            this.Load += new System.EventHandler(this.MapItems_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvQbItems)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView dgvQbItems;
        private System.Windows.Forms.Button btnSaveMappings;
        private System.Windows.Forms.DataGridViewComboBoxColumn ddlBsObjectID;
        private System.Windows.Forms.ComboBox ddlDefaultInvoiceLineItemType;
        private System.Windows.Forms.Button btnSetSelectedToDefault;
        private System.Windows.Forms.CheckBox chkIncludeDescriptions;
        private System.Windows.Forms.CheckBox chkIncludeSynched;
        private System.Windows.Forms.DataGridViewTextBoxColumn txtQbExternalValue;
        private System.Windows.Forms.DataGridViewCheckBoxColumn RowSelected;
        private System.Windows.Forms.DataGridViewCheckBoxColumn AllowSync;
        private System.Windows.Forms.DataGridViewTextBoxColumn txtQbExternalTitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn QbExternalTitleFull;
        private System.Windows.Forms.DataGridViewComboBoxColumn ddlBsInvoiceLineItemType;
        private System.Windows.Forms.DataGridViewTextBoxColumn txtQbExternalDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn SyncStatus;
    }
}
