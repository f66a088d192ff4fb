namespace Galdalin.TrialBalance.Reports.UI.Tabs
{
    partial class FormatColumnsControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gbxAvailableColumns = new System.Windows.Forms.GroupBox();
            this.dtgvColumnSetup = new System.Windows.Forms.DataGridView();
            this.cbxView = new System.Windows.Forms.ComboBox();
            this.gbxShowOrder = new System.Windows.Forms.GroupBox();
            this.dtgvColumnOrder = new System.Windows.Forms.DataGridView();
            this.btnVarDelete = new System.Windows.Forms.Button();
            this.btnVarDNew = new System.Windows.Forms.Button();
            this.btnVarPNew = new System.Windows.Forms.Button();
            this.gbxVarProperties = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txbxVarPThreshold = new System.Windows.Forms.TextBox();
            this.txbxVarDThreshold = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ckbxVarAbsolute = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbxVarColumn2 = new System.Windows.Forms.ComboBox();
            this.cbxVarColumn1 = new System.Windows.Forms.ComboBox();
            this.btnAddAll = new System.Windows.Forms.Button();
            this.btnAddOne = new System.Windows.Forms.Button();
            this.btnRemoveOne = new System.Windows.Forms.Button();
            this.btnRemoveAll = new System.Windows.Forms.Button();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.gbxAvailableColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtgvColumnSetup)).BeginInit();
            this.gbxShowOrder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtgvColumnOrder)).BeginInit();
            this.gbxVarProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxAvailableColumns
            // 
            this.gbxAvailableColumns.Controls.Add(this.dtgvColumnSetup);
            this.gbxAvailableColumns.Controls.Add(this.cbxView);
            this.gbxAvailableColumns.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.gbxAvailableColumns.Location = new System.Drawing.Point(10, 12);
            this.gbxAvailableColumns.Name = "gbxAvailableColumns";
            this.gbxAvailableColumns.Size = new System.Drawing.Size(244, 308);
            this.gbxAvailableColumns.TabIndex = 1;
            this.gbxAvailableColumns.TabStop = false;
            this.gbxAvailableColumns.Text = "&Available columns in this period";
            // 
            // dtgvColumnSetup
            // 
            this.dtgvColumnSetup.AllowUserToResizeColumns = false;
            this.dtgvColumnSetup.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.dtgvColumnSetup.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dtgvColumnSetup.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dtgvColumnSetup.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.dtgvColumnSetup.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtgvColumnSetup.Location = new System.Drawing.Point(0, 56);
            this.dtgvColumnSetup.Name = "dtgvColumnSetup";
            this.dtgvColumnSetup.ReadOnly = true;
            this.dtgvColumnSetup.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dtgvColumnSetup.Size = new System.Drawing.Size(243, 248);
            this.dtgvColumnSetup.TabIndex = 3;
            this.dtgvColumnSetup.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtgvColumnSetup_CellClick);
            // 
            // cbxView
            // 
            this.cbxView.BackColor = System.Drawing.SystemColors.Window;
            this.cbxView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxView.FormattingEnabled = true;
            this.cbxView.Location = new System.Drawing.Point(10, 22);
            this.cbxView.Name = "cbxView";
            this.cbxView.Size = new System.Drawing.Size(224, 23);
            this.cbxView.TabIndex = 2;
            this.cbxView.SelectedIndexChanged += new System.EventHandler(this.cbxView_SelectedIndexChanged);
            // 
            // gbxShowOrder
            // 
            this.gbxShowOrder.Controls.Add(this.dtgvColumnOrder);
            this.gbxShowOrder.Controls.Add(this.btnVarDelete);
            this.gbxShowOrder.Controls.Add(this.btnVarDNew);
            this.gbxShowOrder.Controls.Add(this.btnVarPNew);
            this.gbxShowOrder.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.gbxShowOrder.Location = new System.Drawing.Point(308, 12);
            this.gbxShowOrder.Name = "gbxShowOrder";
            this.gbxShowOrder.Size = new System.Drawing.Size(410, 308);
            this.gbxShowOrder.TabIndex = 8;
            this.gbxShowOrder.TabStop = false;
            this.gbxShowOrder.Text = "Show these columns in this order";
            // 
            // dtgvColumnOrder
            // 
            this.dtgvColumnOrder.AllowUserToAddRows = false;
            this.dtgvColumnOrder.AllowUserToResizeColumns = false;
            this.dtgvColumnOrder.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.dtgvColumnOrder.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dtgvColumnOrder.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dtgvColumnOrder.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.dtgvColumnOrder.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtgvColumnOrder.Location = new System.Drawing.Point(0, 68);
            this.dtgvColumnOrder.MultiSelect = false;
            this.dtgvColumnOrder.Name = "dtgvColumnOrder";
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.dtgvColumnOrder.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dtgvColumnOrder.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dtgvColumnOrder.Size = new System.Drawing.Size(409, 236);
            this.dtgvColumnOrder.TabIndex = 11;
            this.dtgvColumnOrder.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtgvColumnOrder_CellClick);
            this.dtgvColumnOrder.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtgvColumnOrder_CellEndEdit);
            this.dtgvColumnOrder.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtgvColumnOrder_CellEnter);
            // 
            // btnVarDelete
            // 
            this.btnVarDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnVarDelete.FlatAppearance.BorderSize = 0;
            this.btnVarDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVarDelete.Image = global::Galdalin.TrialBalance.Reports.UI.Properties.Resources.delete_red_16;
            this.btnVarDelete.Location = new System.Drawing.Point(203, 35);
            this.btnVarDelete.Name = "btnVarDelete";
            this.btnVarDelete.Size = new System.Drawing.Size(112, 27);
            this.btnVarDelete.TabIndex = 10;
            this.btnVarDelete.Text = "&Delete Var";
            this.btnVarDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnVarDelete.UseVisualStyleBackColor = true;
            this.btnVarDelete.Click += new System.EventHandler(this.btnDeleteVar_Click);
            // 
            // btnVarDNew
            // 
            this.btnVarDNew.FlatAppearance.BorderSize = 0;
            this.btnVarDNew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVarDNew.Image = global::Galdalin.TrialBalance.Reports.UI.Properties.Resources.new_d_var;
            this.btnVarDNew.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnVarDNew.Location = new System.Drawing.Point(106, 35);
            this.btnVarDNew.Name = "btnVarDNew";
            this.btnVarDNew.Size = new System.Drawing.Size(100, 27);
            this.btnVarDNew.TabIndex = 9;
            this.btnVarDNew.Text = "New $ &Var";
            this.btnVarDNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnVarDNew.UseVisualStyleBackColor = true;
            this.btnVarDNew.Click += new System.EventHandler(this.btnNewDVar_Click);
            // 
            // btnVarPNew
            // 
            this.btnVarPNew.FlatAppearance.BorderSize = 0;
            this.btnVarPNew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVarPNew.Image = global::Galdalin.TrialBalance.Reports.UI.Properties.Resources.new_p_var;
            this.btnVarPNew.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnVarPNew.Location = new System.Drawing.Point(6, 35);
            this.btnVarPNew.Name = "btnVarPNew";
            this.btnVarPNew.Size = new System.Drawing.Size(100, 27);
            this.btnVarPNew.TabIndex = 8;
            this.btnVarPNew.Text = "&New % Var";
            this.btnVarPNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnVarPNew.UseVisualStyleBackColor = true;
            this.btnVarPNew.Click += new System.EventHandler(this.btnNewPVar_Click);
            // 
            // gbxVarProperties
            // 
            this.gbxVarProperties.Controls.Add(this.label3);
            this.gbxVarProperties.Controls.Add(this.txbxVarPThreshold);
            this.gbxVarProperties.Controls.Add(this.txbxVarDThreshold);
            this.gbxVarProperties.Controls.Add(this.label2);
            this.gbxVarProperties.Controls.Add(this.ckbxVarAbsolute);
            this.gbxVarProperties.Controls.Add(this.label1);
            this.gbxVarProperties.Controls.Add(this.cbxVarColumn2);
            this.gbxVarProperties.Controls.Add(this.cbxVarColumn1);
            this.gbxVarProperties.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.gbxVarProperties.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.gbxVarProperties.Location = new System.Drawing.Point(10, 338);
            this.gbxVarProperties.Name = "gbxVarProperties";
            this.gbxVarProperties.Size = new System.Drawing.Size(708, 131);
            this.gbxVarProperties.TabIndex = 16;
            this.gbxVarProperties.TabStop = false;
            this.gbxVarProperties.Text = "Variance properties";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(363, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 15);
            this.label3.TabIndex = 17;
            this.label3.Text = "% variance &threshold:";
            // 
            // txbxVarPThreshold
            // 
            this.txbxVarPThreshold.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txbxVarPThreshold.Location = new System.Drawing.Point(363, 97);
            this.txbxVarPThreshold.Name = "txbxVarPThreshold";
            this.txbxVarPThreshold.Size = new System.Drawing.Size(291, 23);
            this.txbxVarPThreshold.TabIndex = 18;
            this.txbxVarPThreshold.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txbxVarPThreshold_KeyDown);
            this.txbxVarPThreshold.Leave += new System.EventHandler(this.txbxVarPThreshold_Leave);
            this.txbxVarPThreshold.Validating += new System.ComponentModel.CancelEventHandler(this.txbxVarPThreshold_Validating);
            // 
            // txbxVarDThreshold
            // 
            this.txbxVarDThreshold.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txbxVarDThreshold.Location = new System.Drawing.Point(10, 97);
            this.txbxVarDThreshold.Name = "txbxVarDThreshold";
            this.txbxVarDThreshold.Size = new System.Drawing.Size(291, 23);
            this.txbxVarDThreshold.TabIndex = 16;
            this.txbxVarDThreshold.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txbxVarDThreshold_KeyDown);
            this.txbxVarDThreshold.Leave += new System.EventHandler(this.txbxVarDThreshold_Leave);
            this.txbxVarDThreshold.Validating += new System.ComponentModel.CancelEventHandler(this.txbxVarDThreshold_Validating);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Location = new System.Drawing.Point(10, 76);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(116, 15);
            this.label2.TabIndex = 15;
            this.label2.Text = "$ variance thre&shold:";
            // 
            // ckbxVarAbsolute
            // 
            this.ckbxVarAbsolute.AutoSize = true;
            this.ckbxVarAbsolute.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.ckbxVarAbsolute.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ckbxVarAbsolute.Location = new System.Drawing.Point(10, 53);
            this.ckbxVarAbsolute.Name = "ckbxVarAbsolute";
            this.ckbxVarAbsolute.Size = new System.Drawing.Size(129, 19);
            this.ckbxVarAbsolute.TabIndex = 14;
            this.ckbxVarAbsolute.Text = "A&bsolute difference";
            this.ckbxVarAbsolute.UseVisualStyleBackColor = true;
            this.ckbxVarAbsolute.CheckedChanged += new System.EventHandler(this.ckbxVarAbsolute_CheckedChanged);
            this.ckbxVarAbsolute.CheckStateChanged += new System.EventHandler(this.ckbxAbsolute_CheckStateChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(318, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(27, 15);
            this.label1.TabIndex = 5;
            this.label1.Text = "and";
            // 
            // cbxVarColumn2
            // 
            this.cbxVarColumn2.BackColor = System.Drawing.SystemColors.Window;
            this.cbxVarColumn2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxVarColumn2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.cbxVarColumn2.FormattingEnabled = true;
            this.cbxVarColumn2.Location = new System.Drawing.Point(363, 20);
            this.cbxVarColumn2.Name = "cbxVarColumn2";
            this.cbxVarColumn2.Size = new System.Drawing.Size(291, 23);
            this.cbxVarColumn2.TabIndex = 13;
            this.cbxVarColumn2.SelectedValueChanged += new System.EventHandler(this.cbxVarColumn_SelectedValueChanged);
            // 
            // cbxVarColumn1
            // 
            this.cbxVarColumn1.BackColor = System.Drawing.SystemColors.Window;
            this.cbxVarColumn1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxVarColumn1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.cbxVarColumn1.FormattingEnabled = true;
            this.cbxVarColumn1.Location = new System.Drawing.Point(10, 20);
            this.cbxVarColumn1.Name = "cbxVarColumn1";
            this.cbxVarColumn1.Size = new System.Drawing.Size(291, 23);
            this.cbxVarColumn1.TabIndex = 12;
            this.cbxVarColumn1.SelectedValueChanged += new System.EventHandler(this.cbxVarColumn_SelectedValueChanged);
            // 
            // btnAddAll
            // 
            this.btnAddAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.btnAddAll.Location = new System.Drawing.Point(266, 98);
            this.btnAddAll.Name = "btnAddAll";
            this.btnAddAll.Size = new System.Drawing.Size(30, 30);
            this.btnAddAll.TabIndex = 4;
            this.btnAddAll.Text = ">>";
            this.btnAddAll.UseVisualStyleBackColor = true;
            this.btnAddAll.Click += new System.EventHandler(this.btnAddAll_Click);
            // 
            // btnAddOne
            // 
            this.btnAddOne.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.btnAddOne.Location = new System.Drawing.Point(266, 140);
            this.btnAddOne.Name = "btnAddOne";
            this.btnAddOne.Size = new System.Drawing.Size(30, 30);
            this.btnAddOne.TabIndex = 5;
            this.btnAddOne.Text = ">";
            this.btnAddOne.UseVisualStyleBackColor = true;
            this.btnAddOne.Click += new System.EventHandler(this.btnAddOne_Click);
            // 
            // btnRemoveOne
            // 
            this.btnRemoveOne.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.btnRemoveOne.Location = new System.Drawing.Point(266, 181);
            this.btnRemoveOne.Name = "btnRemoveOne";
            this.btnRemoveOne.Size = new System.Drawing.Size(30, 30);
            this.btnRemoveOne.TabIndex = 6;
            this.btnRemoveOne.Text = "<";
            this.btnRemoveOne.UseVisualStyleBackColor = true;
            this.btnRemoveOne.Click += new System.EventHandler(this.btnRemoveOne_Click);
            // 
            // btnRemoveAll
            // 
            this.btnRemoveAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.btnRemoveAll.Location = new System.Drawing.Point(266, 223);
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.Size = new System.Drawing.Size(30, 30);
            this.btnRemoveAll.TabIndex = 7;
            this.btnRemoveAll.Text = "<<";
            this.btnRemoveAll.UseVisualStyleBackColor = true;
            this.btnRemoveAll.Click += new System.EventHandler(this.btnRemoveAll_Click);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.BackgroundImage = global::Galdalin.TrialBalance.Reports.UI.Properties.Resources.down_24;
            this.btnMoveDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnMoveDown.FlatAppearance.BorderSize = 0;
            this.btnMoveDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMoveDown.Location = new System.Drawing.Point(724, 181);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(24, 24);
            this.btnMoveDown.TabIndex = 91;
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.BackgroundImage = global::Galdalin.TrialBalance.Reports.UI.Properties.Resources.up_24;
            this.btnMoveUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnMoveUp.FlatAppearance.BorderSize = 0;
            this.btnMoveUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMoveUp.Location = new System.Drawing.Point(724, 145);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(24, 24);
            this.btnMoveUp.TabIndex = 90;
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // FormatColumnsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.btnRemoveAll);
            this.Controls.Add(this.btnRemoveOne);
            this.Controls.Add(this.btnAddOne);
            this.Controls.Add(this.btnAddAll);
            this.Controls.Add(this.btnMoveDown);
            this.Controls.Add(this.btnMoveUp);
            this.Controls.Add(this.gbxVarProperties);
            this.Controls.Add(this.gbxShowOrder);
            this.Controls.Add(this.gbxAvailableColumns);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.Name = "FormatColumnsControl";
            this.Size = new System.Drawing.Size(760, 475);
            this.Load += new System.EventHandler(this.FormatColumnsControl_Load);
            this.gbxAvailableColumns.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtgvColumnSetup)).EndInit();
            this.gbxShowOrder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtgvColumnOrder)).EndInit();
            this.gbxVarProperties.ResumeLayout(false);
            this.gbxVarProperties.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbxAvailableColumns;
        private System.Windows.Forms.GroupBox gbxShowOrder;
        private System.Windows.Forms.GroupBox gbxVarProperties;
        private System.Windows.Forms.DataGridView dtgvColumnSetup;
        private System.Windows.Forms.Button btnVarDelete;
        private System.Windows.Forms.Button btnVarDNew;
        private System.Windows.Forms.Button btnVarPNew;
        private System.Windows.Forms.Button btnMoveUp;
        private System.Windows.Forms.Button btnMoveDown;
        private System.Windows.Forms.DataGridView dtgvColumnOrder;
        private System.Windows.Forms.CheckBox ckbxVarAbsolute;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbxVarColumn2;
        private System.Windows.Forms.ComboBox cbxVarColumn1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txbxVarPThreshold;
        private System.Windows.Forms.TextBox txbxVarDThreshold;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnAddAll;
        private System.Windows.Forms.Button btnAddOne;
        private System.Windows.Forms.Button btnRemoveOne;
        private System.Windows.Forms.Button btnRemoveAll;
        public System.Windows.Forms.ComboBox cbxView;
    }
}
