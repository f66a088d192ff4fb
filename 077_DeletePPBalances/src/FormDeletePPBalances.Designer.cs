namespace DeletePPBalances
{
    partial class FormDeletePPBalances
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDeletePPBalances));
            this.labelInformation = new System.Windows.Forms.Label();
            this.labelSelectLogin = new System.Windows.Forms.Label();
            this.labelSelectClient = new System.Windows.Forms.Label();
            this.labelSelectBinder = new System.Windows.Forms.Label();
            this.labelFullLogin = new System.Windows.Forms.Label();
            this.labelFullClient = new System.Windows.Forms.Label();
            this.labelFullBinder = new System.Windows.Forms.Label();
            this.labelFullPeriod = new System.Windows.Forms.Label();
            this.labelFullTB = new System.Windows.Forms.Label();
            this.labelSelectTB = new System.Windows.Forms.Label();
            this.textBoxLogin = new System.Windows.Forms.TextBox();
            this.textBoxClient = new System.Windows.Forms.TextBox();
            this.textBoxBinder = new System.Windows.Forms.TextBox();
            this.textBoxPeriod = new System.Windows.Forms.TextBox();
            this.textBoxTB = new System.Windows.Forms.TextBox();
            this.comboBoxLogin = new System.Windows.Forms.ComboBox();
            this.comboBoxClient = new System.Windows.Forms.ComboBox();
            this.comboBoxBinder = new System.Windows.Forms.ComboBox();
            this.comboBoxTB = new System.Windows.Forms.ComboBox();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.comboBoxClientGUID = new System.Windows.Forms.ComboBox();
            this.comboBoxBinderGUID = new System.Windows.Forms.ComboBox();
            this.textBoxLocalbin = new System.Windows.Forms.TextBox();
            this.textBoxTBbinID = new System.Windows.Forms.TextBox();
            this.textBoxTBbinTbGUID = new System.Windows.Forms.TextBox();
            this.textBoxLFRguid = new System.Windows.Forms.TextBox();
            this.comboBoxLocalbinTbGUID = new System.Windows.Forms.ComboBox();
            this.textBoxTBbinGUID = new System.Windows.Forms.TextBox();
            this.helpProviderInstruction = new System.Windows.Forms.HelpProvider();
            this.listViewSelection = new System.Windows.Forms.ListView();
            this.columnHeaderPeriod = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderType = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderBalances = new System.Windows.Forms.ColumnHeader();
            this.buttonDisplay = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxSelected = new System.Windows.Forms.TextBox();
            this.textBoxInvalid = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelInformation
            // 
            this.labelInformation.AutoSize = true;
            this.labelInformation.Location = new System.Drawing.Point(12, 10);
            this.labelInformation.Name = "labelInformation";
            this.labelInformation.Size = new System.Drawing.Size(0, 14);
            this.labelInformation.TabIndex = 0;
            // 
            // labelSelectLogin
            // 
            this.labelSelectLogin.AutoSize = true;
            this.labelSelectLogin.Location = new System.Drawing.Point(17, 34);
            this.labelSelectLogin.Name = "labelSelectLogin";
            this.labelSelectLogin.Size = new System.Drawing.Size(36, 14);
            this.labelSelectLogin.TabIndex = 1;
            this.labelSelectLogin.Text = "&Login:";
            // 
            // labelSelectClient
            // 
            this.labelSelectClient.AutoSize = true;
            this.labelSelectClient.Location = new System.Drawing.Point(17, 64);
            this.labelSelectClient.Name = "labelSelectClient";
            this.labelSelectClient.Size = new System.Drawing.Size(36, 14);
            this.labelSelectClient.TabIndex = 5;
            this.labelSelectClient.Text = "&Client:";
            // 
            // labelSelectBinder
            // 
            this.labelSelectBinder.AutoSize = true;
            this.labelSelectBinder.Location = new System.Drawing.Point(12, 93);
            this.labelSelectBinder.Name = "labelSelectBinder";
            this.labelSelectBinder.Size = new System.Drawing.Size(41, 14);
            this.labelSelectBinder.TabIndex = 9;
            this.labelSelectBinder.Text = "&Binder:";
            // 
            // labelFullLogin
            // 
            this.labelFullLogin.AutoSize = true;
            this.labelFullLogin.Location = new System.Drawing.Point(336, 34);
            this.labelFullLogin.Name = "labelFullLogin";
            this.labelFullLogin.Size = new System.Drawing.Size(78, 14);
            this.labelFullLogin.TabIndex = 3;
            this.labelFullLogin.Text = "Full Name [Init]:";
            // 
            // labelFullClient
            // 
            this.labelFullClient.AutoSize = true;
            this.labelFullClient.Location = new System.Drawing.Point(358, 63);
            this.labelFullClient.Name = "labelFullClient";
            this.labelFullClient.Size = new System.Drawing.Size(56, 14);
            this.labelFullClient.TabIndex = 7;
            this.labelFullClient.Text = "ID - Name:";
            // 
            // labelFullBinder
            // 
            this.labelFullBinder.AutoSize = true;
            this.labelFullBinder.Location = new System.Drawing.Point(358, 93);
            this.labelFullBinder.Name = "labelFullBinder";
            this.labelFullBinder.Size = new System.Drawing.Size(56, 14);
            this.labelFullBinder.TabIndex = 11;
            this.labelFullBinder.Text = "ID - Name:";
            // 
            // labelFullPeriod
            // 
            this.labelFullPeriod.AutoSize = true;
            this.labelFullPeriod.Location = new System.Drawing.Point(340, 121);
            this.labelFullPeriod.Name = "labelFullPeriod";
            this.labelFullPeriod.Size = new System.Drawing.Size(74, 14);
            this.labelFullPeriod.TabIndex = 21;
            this.labelFullPeriod.Text = "Period - Year:";
            // 
            // labelFullTB
            // 
            this.labelFullTB.AutoSize = true;
            this.labelFullTB.Location = new System.Drawing.Point(358, 149);
            this.labelFullTB.Name = "labelFullTB";
            this.labelFullTB.Size = new System.Drawing.Size(56, 14);
            this.labelFullTB.TabIndex = 25;
            this.labelFullTB.Text = "ID - Name:";
            // 
            // labelSelectTB
            // 
            this.labelSelectTB.AutoSize = true;
            this.labelSelectTB.Location = new System.Drawing.Point(30, 149);
            this.labelSelectTB.Name = "labelSelectTB";
            this.labelSelectTB.Size = new System.Drawing.Size(23, 14);
            this.labelSelectTB.TabIndex = 23;
            this.labelSelectTB.Text = "&TB:";
            // 
            // textBoxLogin
            // 
            this.textBoxLogin.Location = new System.Drawing.Point(420, 31);
            this.textBoxLogin.Name = "textBoxLogin";
            this.textBoxLogin.ReadOnly = true;
            this.textBoxLogin.Size = new System.Drawing.Size(202, 20);
            this.textBoxLogin.TabIndex = 4;
            this.textBoxLogin.TabStop = false;
            this.textBoxLogin.TextChanged += new System.EventHandler(this.textBoxLogin_TextChanged);
            // 
            // textBoxClient
            // 
            this.textBoxClient.Location = new System.Drawing.Point(420, 61);
            this.textBoxClient.Name = "textBoxClient";
            this.textBoxClient.ReadOnly = true;
            this.textBoxClient.Size = new System.Drawing.Size(202, 20);
            this.textBoxClient.TabIndex = 8;
            this.textBoxClient.TabStop = false;
            // 
            // textBoxBinder
            // 
            this.textBoxBinder.Location = new System.Drawing.Point(420, 89);
            this.textBoxBinder.Name = "textBoxBinder";
            this.textBoxBinder.ReadOnly = true;
            this.textBoxBinder.Size = new System.Drawing.Size(202, 20);
            this.textBoxBinder.TabIndex = 12;
            this.textBoxBinder.TabStop = false;
            this.textBoxBinder.TextChanged += new System.EventHandler(this.textBoxBinder_TextChanged);
            // 
            // textBoxPeriod
            // 
            this.textBoxPeriod.Location = new System.Drawing.Point(420, 118);
            this.textBoxPeriod.Name = "textBoxPeriod";
            this.textBoxPeriod.ReadOnly = true;
            this.textBoxPeriod.Size = new System.Drawing.Size(202, 20);
            this.textBoxPeriod.TabIndex = 22;
            this.textBoxPeriod.TabStop = false;
            // 
            // textBoxTB
            // 
            this.textBoxTB.Location = new System.Drawing.Point(420, 146);
            this.textBoxTB.Name = "textBoxTB";
            this.textBoxTB.ReadOnly = true;
            this.textBoxTB.Size = new System.Drawing.Size(202, 20);
            this.textBoxTB.TabIndex = 26;
            this.textBoxTB.TabStop = false;
            // 
            // comboBoxLogin
            // 
            this.comboBoxLogin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLogin.FormattingEnabled = true;
            this.comboBoxLogin.Location = new System.Drawing.Point(59, 31);
            this.comboBoxLogin.Name = "comboBoxLogin";
            this.comboBoxLogin.Size = new System.Drawing.Size(271, 22);
            this.comboBoxLogin.TabIndex = 2;
            this.comboBoxLogin.SelectedIndexChanged += new System.EventHandler(this.comboBoxLogin_SelectedIndexChanged);
            this.comboBoxLogin.Enter += new System.EventHandler(this.comboBoxLogin_Enter);
            // 
            // comboBoxClient
            // 
            this.comboBoxClient.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxClient.Enabled = false;
            this.comboBoxClient.FormattingEnabled = true;
            this.comboBoxClient.Location = new System.Drawing.Point(59, 60);
            this.comboBoxClient.Name = "comboBoxClient";
            this.comboBoxClient.Size = new System.Drawing.Size(271, 22);
            this.comboBoxClient.TabIndex = 6;
            this.comboBoxClient.SelectedIndexChanged += new System.EventHandler(this.comboBoxClient_SelectedIndexChanged);
            this.comboBoxClient.Enter += new System.EventHandler(this.comboBoxClient_Enter);
            // 
            // comboBoxBinder
            // 
            this.comboBoxBinder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBinder.Enabled = false;
            this.comboBoxBinder.FormattingEnabled = true;
            this.comboBoxBinder.Location = new System.Drawing.Point(59, 89);
            this.comboBoxBinder.Name = "comboBoxBinder";
            this.comboBoxBinder.Size = new System.Drawing.Size(271, 22);
            this.comboBoxBinder.TabIndex = 10;
            this.comboBoxBinder.SelectedIndexChanged += new System.EventHandler(this.comboBoxBinder_SelectedIndexChanged);
            this.comboBoxBinder.Enter += new System.EventHandler(this.comboBoxBinder_Enter);
            // 
            // comboBoxTB
            // 
            this.comboBoxTB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTB.Enabled = false;
            this.comboBoxTB.FormattingEnabled = true;
            this.comboBoxTB.Location = new System.Drawing.Point(59, 146);
            this.comboBoxTB.Name = "comboBoxTB";
            this.comboBoxTB.Size = new System.Drawing.Size(271, 22);
            this.comboBoxTB.TabIndex = 24;
            this.comboBoxTB.SelectedIndexChanged += new System.EventHandler(this.comboBoxTB_SelectedIndexChanged);
            this.comboBoxTB.Enter += new System.EventHandler(this.comboBoxTB_Enter);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Enabled = false;
            this.buttonDelete.Location = new System.Drawing.Point(239, 371);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonDelete.TabIndex = 31;
            this.buttonDelete.Text = "D&elete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(320, 371);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(75, 23);
            this.buttonReset.TabIndex = 32;
            this.buttonReset.Text = "&Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(401, 371);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 33;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // comboBoxClientGUID
            // 
            this.comboBoxClientGUID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.comboBoxClientGUID.Enabled = false;
            this.comboBoxClientGUID.FormattingEnabled = true;
            this.comboBoxClientGUID.Location = new System.Drawing.Point(132, 118);
            this.comboBoxClientGUID.Name = "comboBoxClientGUID";
            this.comboBoxClientGUID.Size = new System.Drawing.Size(40, 21);
            this.comboBoxClientGUID.TabIndex = 16;
            this.comboBoxClientGUID.TabStop = false;
            this.comboBoxClientGUID.Visible = false;
            this.comboBoxClientGUID.SelectedIndexChanged += new System.EventHandler(this.comboBoxClientGUID_SelectedIndexChanged);
            // 
            // comboBoxBinderGUID
            // 
            this.comboBoxBinderGUID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.comboBoxBinderGUID.Enabled = false;
            this.comboBoxBinderGUID.FormattingEnabled = true;
            this.comboBoxBinderGUID.Location = new System.Drawing.Point(172, 118);
            this.comboBoxBinderGUID.Name = "comboBoxBinderGUID";
            this.comboBoxBinderGUID.Size = new System.Drawing.Size(40, 21);
            this.comboBoxBinderGUID.TabIndex = 17;
            this.comboBoxBinderGUID.TabStop = false;
            this.comboBoxBinderGUID.Visible = false;
            this.comboBoxBinderGUID.SelectedIndexChanged += new System.EventHandler(this.comboBoxBinderGUID_SelectedIndexChanged);
            // 
            // textBoxLocalbin
            // 
            this.textBoxLocalbin.Enabled = false;
            this.textBoxLocalbin.Location = new System.Drawing.Point(52, 118);
            this.textBoxLocalbin.Name = "textBoxLocalbin";
            this.textBoxLocalbin.ReadOnly = true;
            this.textBoxLocalbin.Size = new System.Drawing.Size(40, 20);
            this.textBoxLocalbin.TabIndex = 14;
            this.textBoxLocalbin.TabStop = false;
            this.textBoxLocalbin.Visible = false;
            // 
            // textBoxTBbinID
            // 
            this.textBoxTBbinID.Enabled = false;
            this.textBoxTBbinID.Location = new System.Drawing.Point(92, 118);
            this.textBoxTBbinID.Name = "textBoxTBbinID";
            this.textBoxTBbinID.ReadOnly = true;
            this.textBoxTBbinID.Size = new System.Drawing.Size(40, 20);
            this.textBoxTBbinID.TabIndex = 15;
            this.textBoxTBbinID.TabStop = false;
            this.textBoxTBbinID.Visible = false;
            this.textBoxTBbinID.TextChanged += new System.EventHandler(this.textBoxTBbinID_TextChanged);
            // 
            // textBoxTBbinTbGUID
            // 
            this.textBoxTBbinTbGUID.Enabled = false;
            this.textBoxTBbinTbGUID.Location = new System.Drawing.Point(252, 118);
            this.textBoxTBbinTbGUID.Name = "textBoxTBbinTbGUID";
            this.textBoxTBbinTbGUID.ReadOnly = true;
            this.textBoxTBbinTbGUID.Size = new System.Drawing.Size(40, 20);
            this.textBoxTBbinTbGUID.TabIndex = 19;
            this.textBoxTBbinTbGUID.TabStop = false;
            this.textBoxTBbinTbGUID.Visible = false;
            this.textBoxTBbinTbGUID.TextChanged += new System.EventHandler(this.textBoxTBbinTbGUID_TextChanged);
            // 
            // textBoxLFRguid
            // 
            this.textBoxLFRguid.Enabled = false;
            this.textBoxLFRguid.Location = new System.Drawing.Point(12, 118);
            this.textBoxLFRguid.Name = "textBoxLFRguid";
            this.textBoxLFRguid.ReadOnly = true;
            this.textBoxLFRguid.Size = new System.Drawing.Size(40, 20);
            this.textBoxLFRguid.TabIndex = 13;
            this.textBoxLFRguid.TabStop = false;
            this.textBoxLFRguid.Visible = false;
            // 
            // comboBoxLocalbinTbGUID
            // 
            this.comboBoxLocalbinTbGUID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.comboBoxLocalbinTbGUID.Enabled = false;
            this.comboBoxLocalbinTbGUID.FormattingEnabled = true;
            this.comboBoxLocalbinTbGUID.Location = new System.Drawing.Point(212, 118);
            this.comboBoxLocalbinTbGUID.Name = "comboBoxLocalbinTbGUID";
            this.comboBoxLocalbinTbGUID.Size = new System.Drawing.Size(40, 21);
            this.comboBoxLocalbinTbGUID.TabIndex = 18;
            this.comboBoxLocalbinTbGUID.TabStop = false;
            this.comboBoxLocalbinTbGUID.Visible = false;
            this.comboBoxLocalbinTbGUID.SelectedIndexChanged += new System.EventHandler(this.comboBoxLocalbinTbGUID_SelectedIndexChanged);
            // 
            // textBoxTBbinGUID
            // 
            this.textBoxTBbinGUID.Enabled = false;
            this.textBoxTBbinGUID.Location = new System.Drawing.Point(292, 118);
            this.textBoxTBbinGUID.Name = "textBoxTBbinGUID";
            this.textBoxTBbinGUID.ReadOnly = true;
            this.textBoxTBbinGUID.Size = new System.Drawing.Size(40, 20);
            this.textBoxTBbinGUID.TabIndex = 20;
            this.textBoxTBbinGUID.TabStop = false;
            this.textBoxTBbinGUID.Visible = false;
            // 
            // helpProviderInstruction
            // 
            this.helpProviderInstruction.HelpNamespace = "http://support.example/answerdoc.aspx?id=sw28371";
            // 
            // listViewSelection
            // 
            this.listViewSelection.AllowColumnReorder = true;
            this.listViewSelection.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderPeriod,
            this.columnHeaderType,
            this.columnHeaderBalances});
            this.listViewSelection.Enabled = false;
            this.listViewSelection.FullRowSelect = true;
            this.listViewSelection.GridLines = true;
            this.listViewSelection.HideSelection = false;
            this.listViewSelection.Location = new System.Drawing.Point(12, 174);
            this.listViewSelection.Name = "listViewSelection";
            this.listViewSelection.Size = new System.Drawing.Size(610, 191);
            this.listViewSelection.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewSelection.TabIndex = 27;
            this.listViewSelection.UseCompatibleStateImageBehavior = false;
            this.listViewSelection.View = System.Windows.Forms.View.Details;
            this.listViewSelection.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewSelection_ColumnClick);
            this.listViewSelection.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewSelection_ItemSelectionChanged);
            // 
            // columnHeaderPeriod
            // 
            this.columnHeaderPeriod.Text = "Period ▲";
            // 
            // columnHeaderType
            // 
            this.columnHeaderType.Text = "Balance Abbreviations";
            this.columnHeaderType.Width = 408;
            // 
            // columnHeaderBalances
            // 
            this.columnHeaderBalances.Text = "Balance Totals";
            this.columnHeaderBalances.Width = 137;
            // 
            // buttonDisplay
            // 
            this.buttonDisplay.Enabled = false;
            this.buttonDisplay.Location = new System.Drawing.Point(158, 371);
            this.buttonDisplay.Name = "buttonDisplay";
            this.buttonDisplay.Size = new System.Drawing.Size(75, 23);
            this.buttonDisplay.TabIndex = 30;
            this.buttonDisplay.Text = "&Display";
            this.buttonDisplay.UseVisualStyleBackColor = true;
            this.buttonDisplay.Click += new System.EventHandler(this.buttonDisplay_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(497, 375);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 14);
            this.label1.TabIndex = 34;
            this.label1.Text = "Selected:";
            // 
            // textBoxSelected
            // 
            this.textBoxSelected.Location = new System.Drawing.Point(555, 372);
            this.textBoxSelected.Name = "textBoxSelected";
            this.textBoxSelected.ReadOnly = true;
            this.textBoxSelected.Size = new System.Drawing.Size(67, 20);
            this.textBoxSelected.TabIndex = 35;
            this.textBoxSelected.TabStop = false;
            this.textBoxSelected.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxInvalid
            // 
            this.textBoxInvalid.Location = new System.Drawing.Point(59, 372);
            this.textBoxInvalid.Name = "textBoxInvalid";
            this.textBoxInvalid.ReadOnly = true;
            this.textBoxInvalid.Size = new System.Drawing.Size(67, 20);
            this.textBoxInvalid.TabIndex = 29;
            this.textBoxInvalid.TabStop = false;
            this.textBoxInvalid.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 375);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 14);
            this.label2.TabIndex = 28;
            this.label2.Text = "Invalid:";
            // 
            // FormDeletePPBalances
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(634, 406);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxInvalid);
            this.Controls.Add(this.textBoxSelected);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonDisplay);
            this.Controls.Add(this.listViewSelection);
            this.Controls.Add(this.textBoxTBbinGUID);
            this.Controls.Add(this.comboBoxLocalbinTbGUID);
            this.Controls.Add(this.textBoxLFRguid);
            this.Controls.Add(this.textBoxTBbinTbGUID);
            this.Controls.Add(this.textBoxTBbinID);
            this.Controls.Add(this.textBoxLocalbin);
            this.Controls.Add(this.comboBoxBinderGUID);
            this.Controls.Add(this.comboBoxClientGUID);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.comboBoxTB);
            this.Controls.Add(this.comboBoxBinder);
            this.Controls.Add(this.comboBoxClient);
            this.Controls.Add(this.comboBoxLogin);
            this.Controls.Add(this.textBoxTB);
            this.Controls.Add(this.textBoxPeriod);
            this.Controls.Add(this.textBoxBinder);
            this.Controls.Add(this.textBoxClient);
            this.Controls.Add(this.textBoxLogin);
            this.Controls.Add(this.labelSelectTB);
            this.Controls.Add(this.labelFullTB);
            this.Controls.Add(this.labelFullPeriod);
            this.Controls.Add(this.labelFullBinder);
            this.Controls.Add(this.labelFullClient);
            this.Controls.Add(this.labelFullLogin);
            this.Controls.Add(this.labelSelectBinder);
            this.Controls.Add(this.labelSelectClient);
            this.Controls.Add(this.labelSelectLogin);
            this.Controls.Add(this.labelInformation);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpProviderInstruction.SetHelpKeyword(this, "F1");
            this.MaximizeBox = false;
            this.Name = "FormDeletePPBalances";
            this.helpProviderInstruction.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Delete Prior Period Balances Utility - SyvaLor fx Engagement";
            this.Load += new System.EventHandler(this.FormDeletePPBalances_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelInformation;
        private System.Windows.Forms.Label labelSelectLogin;
        private System.Windows.Forms.Label labelSelectClient;
        private System.Windows.Forms.Label labelSelectBinder;
        private System.Windows.Forms.Label labelFullLogin;
        private System.Windows.Forms.Label labelFullClient;
        private System.Windows.Forms.Label labelFullBinder;
        private System.Windows.Forms.Label labelFullPeriod;
        private System.Windows.Forms.Label labelFullTB;
        private System.Windows.Forms.Label labelSelectTB;
        private System.Windows.Forms.TextBox textBoxLogin;
        private System.Windows.Forms.TextBox textBoxClient;
        private System.Windows.Forms.TextBox textBoxBinder;
        private System.Windows.Forms.TextBox textBoxPeriod;
        private System.Windows.Forms.TextBox textBoxTB;
        private System.Windows.Forms.ComboBox comboBoxLogin;
        private System.Windows.Forms.ComboBox comboBoxClient;
        private System.Windows.Forms.ComboBox comboBoxBinder;
        private System.Windows.Forms.ComboBox comboBoxTB;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ComboBox comboBoxClientGUID;
        private System.Windows.Forms.ComboBox comboBoxBinderGUID;
        private System.Windows.Forms.TextBox textBoxLocalbin;
        private System.Windows.Forms.TextBox textBoxTBbinID;
        private System.Windows.Forms.TextBox textBoxTBbinTbGUID;
        private System.Windows.Forms.TextBox textBoxLFRguid;
        private System.Windows.Forms.ComboBox comboBoxLocalbinTbGUID;
        private System.Windows.Forms.TextBox textBoxTBbinGUID;
        private System.Windows.Forms.HelpProvider helpProviderInstruction;
        private System.Windows.Forms.ListView listViewSelection;
        private System.Windows.Forms.ColumnHeader columnHeaderPeriod;
        private System.Windows.Forms.ColumnHeader columnHeaderType;
        private System.Windows.Forms.ColumnHeader columnHeaderBalances;
        private System.Windows.Forms.Button buttonDisplay;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxSelected;
        private System.Windows.Forms.TextBox textBoxInvalid;
        private System.Windows.Forms.Label label2;
    }
}
