namespace JalmeVo.Integrations.Tools.QuickBooks.Win.Forms
{
    partial class frmMapItems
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMapItems));
            this.dgvBigItems = new System.Windows.Forms.DataGridView();
            this.txtParentID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AccountTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FamilyAccountTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RowSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.AllowSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.txtParentTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtTitleFull = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ddlExternalValue = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.txtStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MappingExternalTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnDetails = new System.Windows.Forms.DataGridViewButtonColumn();
            this.MappingExternalKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParentSystemClassID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OriginalExternalValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnSaveMappings = new System.Windows.Forms.Button();
            this.btnAutoSet = new System.Windows.Forms.Button();
            this.cmbMatchLevel = new System.Windows.Forms.ComboBox();
            this.lblSelectMatchLevel = new System.Windows.Forms.Label();
            this.btnClearSearch = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.txtSearch = new System.Windows.Forms.TextBox();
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
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvBigItems.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvBigItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBigItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.txtParentID,
            this.AccountTitle,
            this.FamilyAccountTitle,
            this.RowSelected,
            this.AllowSelected,
            this.txtParentTitle,
            this.txtTitleFull,
            this.ddlExternalValue,
            this.txtStatus,
            this.MappingExternalTitle,
            this.btnDetails,
            this.MappingExternalKey,
            this.ParentSystemClassID,
            this.OriginalExternalValue});
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvBigItems.DefaultCellStyle = dataGridViewCellStyle4;
            this.dgvBigItems.Location = new System.Drawing.Point(12, 12);
            this.dgvBigItems.Name = "dgvBigItems";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvBigItems.RowHeadersDefaultCellStyle = dataGridViewCellStyle5;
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
            // AccountTitle
            // 
            this.AccountTitle.DataPropertyName = "AccountTitle";
            this.AccountTitle.HeaderText = "AccountTitle";
            this.AccountTitle.Name = "AccountTitle";
            this.AccountTitle.ReadOnly = true;
            this.AccountTitle.Visible = false;
            // 
            // FamilyAccountTitle
            // 
            this.FamilyAccountTitle.DataPropertyName = "FamilyAccountTitle";
            this.FamilyAccountTitle.HeaderText = "FamilyAccountTitle";
            this.FamilyAccountTitle.Name = "FamilyAccountTitle";
            this.FamilyAccountTitle.ReadOnly = true;
            this.FamilyAccountTitle.Visible = false;
            // 
            // RowSelected
            // 
            this.RowSelected.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.RowSelected.DataPropertyName = "RowSelected";
            this.RowSelected.FalseValue = "false";
            this.RowSelected.HeaderText = "Ignore";
            this.RowSelected.Name = "RowSelected";
            this.RowSelected.TrueValue = "true";
            this.RowSelected.Visible = false;
            // 
            // AllowSelected
            // 
            this.AllowSelected.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
            this.AllowSelected.DataPropertyName = "AllowSelected";
            this.AllowSelected.HeaderText = "AllowSelected";
            this.AllowSelected.Name = "AllowSelected";
            this.AllowSelected.ReadOnly = true;
            this.AllowSelected.Visible = false;
            // 
            // txtParentTitle
            // 
            this.txtParentTitle.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.txtParentTitle.DataPropertyName = "MappingParentTitle";
            this.txtParentTitle.HeaderText = "JalmeVo Title";
            this.txtParentTitle.Name = "txtParentTitle";
            this.txtParentTitle.ReadOnly = true;
            // 
            // txtTitleFull
            // 
            this.txtTitleFull.DataPropertyName = "MappingParentTitleFull";
            this.txtTitleFull.HeaderText = "JalmeVo Title (Full)";
            this.txtTitleFull.Name = "txtTitleFull";
            this.txtTitleFull.ReadOnly = true;
            this.txtTitleFull.Visible = false;
            // 
            // ddlExternalValue
            // 
            this.ddlExternalValue.AutoComplete = false;
            this.ddlExternalValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ddlExternalValue.DataPropertyName = "MappingExternalValue";
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            this.ddlExternalValue.DefaultCellStyle = dataGridViewCellStyle1;
            this.ddlExternalValue.HeaderText = "QuickBooks Title";
            this.ddlExternalValue.MaxDropDownItems = 12;
            this.ddlExternalValue.Name = "ddlExternalValue";
            this.ddlExternalValue.ToolTipText = "Select the item from QuickBooks";
            // 
            // txtStatus
            // 
            this.txtStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.txtStatus.DataPropertyName = "MappingStatus";
            this.txtStatus.HeaderText = "Status";
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.ReadOnly = true;
            // 
            // MappingExternalTitle
            // 
            this.MappingExternalTitle.DataPropertyName = "MappingExternalTitle";
            this.MappingExternalTitle.HeaderText = "MappingExternalTitle";
            this.MappingExternalTitle.Name = "MappingExternalTitle";
            this.MappingExternalTitle.Visible = false;
            // 
            // btnDetails
            // 
            this.btnDetails.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.btnDetails.DataPropertyName = "ShowDetails";
            this.btnDetails.HeaderText = "Set/Show Details";
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.btnDetails.Text = "View Details";
            this.btnDetails.ToolTipText = "Click to view details on this row";
            this.btnDetails.Width = 86;
            // 
            // MappingExternalKey
            // 
            this.MappingExternalKey.DataPropertyName = "MappingExternalKey";
            this.MappingExternalKey.HeaderText = "MappingExternalKey";
            this.MappingExternalKey.Name = "MappingExternalKey";
            this.MappingExternalKey.Visible = false;
            // 
            // ParentSystemClassID
            // 
            this.ParentSystemClassID.DataPropertyName = "MappingParentSystemClassID";
            this.ParentSystemClassID.HeaderText = "ParentSystemClassID";
            this.ParentSystemClassID.Name = "ParentSystemClassID";
            this.ParentSystemClassID.Visible = false;
            // 
            // OriginalExternalValue
            // 
            this.OriginalExternalValue.DataPropertyName = "OriginalMappingExternalValue";
            this.OriginalExternalValue.HeaderText = "OriginalExternalValue";
            this.OriginalExternalValue.Name = "OriginalExternalValue";
            this.OriginalExternalValue.Visible = false;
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
            this.btnSaveMappings.Text = "Save Changes to JalmeVo";
            this.btnSaveMappings.UseVisualStyleBackColor = false;
            this.btnSaveMappings.Click += new System.EventHandler(this.btnSaveMappings_Click);
            // 
            // btnAutoSet
            // 
            this.btnAutoSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAutoSet.Location = new System.Drawing.Point(12, 575);
            this.btnAutoSet.Name = "btnAutoSet";
            this.btnAutoSet.Size = new System.Drawing.Size(75, 23);
            this.btnAutoSet.TabIndex = 2;
            this.btnAutoSet.Text = "Auto Set All";
            this.btnAutoSet.UseVisualStyleBackColor = true;
            this.btnAutoSet.Click += new System.EventHandler(this.btnAutoSet_Click);
            // 
            // cmbMatchLevel
            // 
            this.cmbMatchLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmbMatchLevel.FormattingEnabled = true;
            this.cmbMatchLevel.Location = new System.Drawing.Point(209, 577);
            this.cmbMatchLevel.Name = "cmbMatchLevel";
            this.cmbMatchLevel.Size = new System.Drawing.Size(195, 21);
            this.cmbMatchLevel.TabIndex = 3;
            this.cmbMatchLevel.Visible = false;
            // 
            // lblSelectMatchLevel
            // 
            this.lblSelectMatchLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblSelectMatchLevel.AutoSize = true;
            this.lblSelectMatchLevel.Location = new System.Drawing.Point(104, 580);
            this.lblSelectMatchLevel.Name = "lblSelectMatchLevel";
            this.lblSelectMatchLevel.Size = new System.Drawing.Size(102, 13);
            this.lblSelectMatchLevel.TabIndex = 4;
            this.lblSelectMatchLevel.Text = "Select Match Level:";
            this.lblSelectMatchLevel.Visible = false;
            // 
            // btnClearSearch
            // 
            this.btnClearSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClearSearch.Location = new System.Drawing.Point(629, 575);
            this.btnClearSearch.Name = "btnClearSearch";
            this.btnClearSearch.Size = new System.Drawing.Size(24, 23);
            this.btnClearSearch.TabIndex = 12;
            this.btnClearSearch.Text = "✖️";
            this.btnClearSearch.UseVisualStyleBackColor = true;
            this.btnClearSearch.Click += new System.EventHandler(this.btnClearSearch_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSearch.Location = new System.Drawing.Point(601, 575);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(24, 23);
            this.btnSearch.TabIndex = 11;
            this.btnSearch.Text = "🔍";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // txtSearch
            // 
            this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtSearch.Location = new System.Drawing.Point(475, 577);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(122, 20);
            this.txtSearch.TabIndex = 10;
            this.txtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyDown);
            // 
            // frmMapItems
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(934, 611);
            this.Controls.Add(this.btnClearSearch);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.lblSelectMatchLevel);
            this.Controls.Add(this.cmbMatchLevel);
            this.Controls.Add(this.btnAutoSet);
            this.Controls.Add(this.btnSaveMappings);
            this.Controls.Add(this.dgvBigItems);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMapItems";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TBD";
            this.Load += new System.EventHandler(this.MapItems_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvBigItems)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvBigItems;
        private System.Windows.Forms.Button btnSaveMappings;
        private System.Windows.Forms.Button btnAutoSet;
        private System.Windows.Forms.ComboBox cmbMatchLevel;
        private System.Windows.Forms.Label lblSelectMatchLevel;
        private System.Windows.Forms.DataGridViewTextBoxColumn txtParentID;
        private System.Windows.Forms.DataGridViewTextBoxColumn AccountTitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn FamilyAccountTitle;
        private System.Windows.Forms.DataGridViewCheckBoxColumn RowSelected;
        private System.Windows.Forms.DataGridViewCheckBoxColumn AllowSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn txtParentTitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn txtTitleFull;
        private System.Windows.Forms.DataGridViewComboBoxColumn ddlExternalValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn txtStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn MappingExternalTitle;
        private System.Windows.Forms.DataGridViewButtonColumn btnDetails;
        private System.Windows.Forms.DataGridViewTextBoxColumn MappingExternalKey;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParentSystemClassID;
        private System.Windows.Forms.DataGridViewTextBoxColumn OriginalExternalValue;
        private System.Windows.Forms.Button btnClearSearch;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.TextBox txtSearch;
    }
}
