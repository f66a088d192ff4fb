namespace Galdalin.TorreZa.Word.UserInterface
{
    partial class WorkpaperProperties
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkpaperProperties));
            this.m_cmbWPSource = new System.Windows.Forms.ComboBox();
            this.m_cmbTitleHelp = new System.Windows.Forms.ComboBox();
            this.m_lblTitleHelp = new System.Windows.Forms.Label();
            this.m_chklEngType = new System.Windows.Forms.CheckedListBox();
            this.m_chklIndType = new System.Windows.Forms.CheckedListBox();
            this.m_lblWPSource = new System.Windows.Forms.Label();
            this.m_lblEngType = new System.Windows.Forms.Label();
            this.m_txtWPDescription = new System.Windows.Forms.TextBox();
            this.m_lblIndType = new System.Windows.Forms.Label();
            this.m_lblWPDesc = new System.Windows.Forms.Label();
            this.m_lblWPType = new System.Windows.Forms.Label();
            this.m_cmbWPType = new System.Windows.Forms.ComboBox();
            this.m_picTitleHelp = new System.Windows.Forms.PictureBox();
            this.m_lblWorkpaperTypeValue = new System.Windows.Forms.Label();
            this.m_lblWorkpaperDescriptionValue = new System.Windows.Forms.Label();
            this.m_lblIndustryTypeValue = new System.Windows.Forms.Label();
            this.m_lblEngagementTypeValue = new System.Windows.Forms.Label();
            this.panelScrollableArea = new System.Windows.Forms.Panel();
            this.m_panKnowledgeCoachTag = new System.Windows.Forms.Panel();
            this.m_lblKnowledgeCoachTags = new System.Windows.Forms.Label();
            this.m_lblKnowledgeCoachTag_PrimaryWorkpaper = new System.Windows.Forms.Label();
            this.m_txtPrimaryKnowledgeCoachWorkpaper = new System.Windows.Forms.TextBox();
            this.m_txtKnowledgeCoachTag = new System.Windows.Forms.TextBox();
            this.m_btnKnowledgeCoachTagAdd = new System.Windows.Forms.Button();
            this.m_btnKnowledgeCoachTagDelete = new System.Windows.Forms.Button();
            this.m_lbKnowledgeCoachTags = new System.Windows.Forms.ListBox();
            this.panTemplateVersion = new System.Windows.Forms.Panel();
            this.lblDisplayWorkpaperTemplateVersion = new System.Windows.Forms.Label();
            this.lblDisplayLatestTemplateVersion = new System.Windows.Forms.Label();
            this.lblWorkpaperTemplateVersion = new System.Windows.Forms.Label();
            this.lblLatestTemplateVersion = new System.Windows.Forms.Label();
            this.lblTemplateVersion = new System.Windows.Forms.Label();
            this.m_PaneCake.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTitleHelp)).BeginInit();
            this.panelScrollableArea.SuspendLayout();
            this.m_panKnowledgeCoachTag.SuspendLayout();
            this.panTemplateVersion.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_PaneCake
            // 
            this.m_PaneCake.Controls.Add(this.panelScrollableArea);
            this.m_PaneCake.Controls.Add(this.m_picTitleHelp);
            this.m_PaneCake.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PaneCake.Size = new System.Drawing.Size(258, 692);
            this.m_PaneCake.Text = "Workpaper Properties";
            // 
            // m_cmbWPSource
            // 
            this.m_cmbWPSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbWPSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbWPSource.FormattingEnabled = true;
            this.m_cmbWPSource.Location = new System.Drawing.Point(6, 332);
            this.m_cmbWPSource.MaxLength = 25;
            this.m_cmbWPSource.Name = "m_cmbWPSource";
            this.m_cmbWPSource.Size = new System.Drawing.Size(240, 22);
            this.m_cmbWPSource.TabIndex = 46;
            this.m_cmbWPSource.Tag = "";
            this.m_cmbWPSource.SelectionChangeCommitted += new System.EventHandler(this.Something_Changed);
            // 
            // m_cmbTitleHelp
            // 
            this.m_cmbTitleHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbTitleHelp.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.m_cmbTitleHelp.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.m_cmbTitleHelp.FormattingEnabled = true;
            this.m_cmbTitleHelp.Location = new System.Drawing.Point(6, 379);
            this.m_cmbTitleHelp.MaxLength = 25;
            this.m_cmbTitleHelp.Name = "m_cmbTitleHelp";
            this.m_cmbTitleHelp.Size = new System.Drawing.Size(240, 22);
            this.m_cmbTitleHelp.TabIndex = 48;
            this.m_cmbTitleHelp.Tag = "";
            this.m_cmbTitleHelp.SelectionChangeCommitted += new System.EventHandler(this.Something_Changed);
            // 
            // m_lblTitleHelp
            // 
            this.m_lblTitleHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblTitleHelp.AutoEllipsis = true;
            this.m_lblTitleHelp.BackColor = System.Drawing.Color.Transparent;
            this.m_lblTitleHelp.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblTitleHelp.Location = new System.Drawing.Point(3, 361);
            this.m_lblTitleHelp.Name = "m_lblTitleHelp";
            this.m_lblTitleHelp.Size = new System.Drawing.Size(243, 15);
            this.m_lblTitleHelp.TabIndex = 47;
            this.m_lblTitleHelp.Text = "Title help";
            // 
            // m_chklEngType
            // 
            this.m_chklEngType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_chklEngType.CheckOnClick = true;
            this.m_chklEngType.FormattingEnabled = true;
            this.m_chklEngType.HorizontalScrollbar = true;
            this.m_chklEngType.Location = new System.Drawing.Point(6, 240);
            this.m_chklEngType.Name = "m_chklEngType";
            this.m_chklEngType.ScrollAlwaysVisible = true;
            this.m_chklEngType.Size = new System.Drawing.Size(240, 55);
            this.m_chklEngType.TabIndex = 44;
            this.m_chklEngType.SelectedValueChanged += new System.EventHandler(this.Something_Changed);
            // 
            // m_chklIndType
            // 
            this.m_chklIndType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_chklIndType.CheckOnClick = true;
            this.m_chklIndType.FormattingEnabled = true;
            this.m_chklIndType.HorizontalScrollbar = true;
            this.m_chklIndType.Location = new System.Drawing.Point(6, 145);
            this.m_chklIndType.Name = "m_chklIndType";
            this.m_chklIndType.ScrollAlwaysVisible = true;
            this.m_chklIndType.Size = new System.Drawing.Size(240, 55);
            this.m_chklIndType.TabIndex = 42;
            this.m_chklIndType.SelectedValueChanged += new System.EventHandler(this.Something_Changed);
            // 
            // m_lblWPSource
            // 
            this.m_lblWPSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblWPSource.AutoEllipsis = true;
            this.m_lblWPSource.BackColor = System.Drawing.Color.Transparent;
            this.m_lblWPSource.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblWPSource.Location = new System.Drawing.Point(2, 312);
            this.m_lblWPSource.Name = "m_lblWPSource";
            this.m_lblWPSource.Size = new System.Drawing.Size(243, 17);
            this.m_lblWPSource.TabIndex = 45;
            this.m_lblWPSource.Text = "Workpaper source";
            // 
            // m_lblEngType
            // 
            this.m_lblEngType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblEngType.AutoEllipsis = true;
            this.m_lblEngType.BackColor = System.Drawing.Color.Transparent;
            this.m_lblEngType.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblEngType.Location = new System.Drawing.Point(3, 220);
            this.m_lblEngType.Name = "m_lblEngType";
            this.m_lblEngType.Size = new System.Drawing.Size(243, 17);
            this.m_lblEngType.TabIndex = 43;
            this.m_lblEngType.Text = "Engagement type";
            // 
            // m_txtWPDescription
            // 
            this.m_txtWPDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtWPDescription.BackColor = System.Drawing.Color.White;
            this.m_txtWPDescription.ForeColor = System.Drawing.Color.Black;
            this.m_txtWPDescription.Location = new System.Drawing.Point(6, 76);
            this.m_txtWPDescription.MaxLength = 255;
            this.m_txtWPDescription.Multiline = true;
            this.m_txtWPDescription.Name = "m_txtWPDescription";
            this.m_txtWPDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_txtWPDescription.Size = new System.Drawing.Size(240, 45);
            this.m_txtWPDescription.TabIndex = 40;
            this.m_txtWPDescription.Validated += new System.EventHandler(this.Something_Changed);
            // 
            // m_lblIndType
            // 
            this.m_lblIndType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblIndType.AutoEllipsis = true;
            this.m_lblIndType.BackColor = System.Drawing.Color.Transparent;
            this.m_lblIndType.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblIndType.Location = new System.Drawing.Point(3, 125);
            this.m_lblIndType.Name = "m_lblIndType";
            this.m_lblIndType.Size = new System.Drawing.Size(243, 17);
            this.m_lblIndType.TabIndex = 41;
            this.m_lblIndType.Text = "Industry type";
            // 
            // m_lblWPDesc
            // 
            this.m_lblWPDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblWPDesc.AutoEllipsis = true;
            this.m_lblWPDesc.BackColor = System.Drawing.Color.Transparent;
            this.m_lblWPDesc.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblWPDesc.Location = new System.Drawing.Point(3, 56);
            this.m_lblWPDesc.Name = "m_lblWPDesc";
            this.m_lblWPDesc.Size = new System.Drawing.Size(243, 17);
            this.m_lblWPDesc.TabIndex = 39;
            this.m_lblWPDesc.Text = "Workpaper description";
            // 
            // m_lblWPType
            // 
            this.m_lblWPType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblWPType.AutoEllipsis = true;
            this.m_lblWPType.BackColor = System.Drawing.Color.Transparent;
            this.m_lblWPType.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblWPType.Location = new System.Drawing.Point(3, 10);
            this.m_lblWPType.Name = "m_lblWPType";
            this.m_lblWPType.Size = new System.Drawing.Size(243, 17);
            this.m_lblWPType.TabIndex = 37;
            this.m_lblWPType.Text = "Workpaper type";
            // 
            // m_cmbWPType
            // 
            this.m_cmbWPType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbWPType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbWPType.FormattingEnabled = true;
            this.m_cmbWPType.Location = new System.Drawing.Point(6, 30);
            this.m_cmbWPType.MaxLength = 25;
            this.m_cmbWPType.Name = "m_cmbWPType";
            this.m_cmbWPType.Size = new System.Drawing.Size(240, 22);
            this.m_cmbWPType.TabIndex = 38;
            this.m_cmbWPType.Tag = "";
            this.m_cmbWPType.SelectionChangeCommitted += new System.EventHandler(this.Something_Changed);
            // 
            // m_picTitleHelp
            // 
            this.m_picTitleHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_picTitleHelp.BackColor = System.Drawing.Color.Transparent;
            this.m_picTitleHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_picTitleHelp.Image = ((System.Drawing.Image)(resources.GetObject("m_picTitleHelp.Image")));
            this.m_picTitleHelp.Location = new System.Drawing.Point(238, 4);
            this.m_picTitleHelp.Name = "m_picTitleHelp";
            this.m_picTitleHelp.Size = new System.Drawing.Size(16, 16);
            this.m_picTitleHelp.TabIndex = 49;
            this.m_picTitleHelp.TabStop = false;
            this.m_picTitleHelp.Click += new System.EventHandler(this.picTitleHelp_Click);
            this.m_picTitleHelp.MouseHover += new System.EventHandler(this.picTitleHelp_MouseHover);
            // 
            // m_lblWorkpaperTypeValue
            // 
            this.m_lblWorkpaperTypeValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblWorkpaperTypeValue.BackColor = System.Drawing.Color.Transparent;
            this.m_lblWorkpaperTypeValue.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblWorkpaperTypeValue.Location = new System.Drawing.Point(3, 12);
            this.m_lblWorkpaperTypeValue.Name = "m_lblWorkpaperTypeValue";
            this.m_lblWorkpaperTypeValue.Size = new System.Drawing.Size(243, 15);
            this.m_lblWorkpaperTypeValue.TabIndex = 50;
            // 
            // m_lblWorkpaperDescriptionValue
            // 
            this.m_lblWorkpaperDescriptionValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblWorkpaperDescriptionValue.BackColor = System.Drawing.Color.Transparent;
            this.m_lblWorkpaperDescriptionValue.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblWorkpaperDescriptionValue.Location = new System.Drawing.Point(3, 12);
            this.m_lblWorkpaperDescriptionValue.Name = "m_lblWorkpaperDescriptionValue";
            this.m_lblWorkpaperDescriptionValue.Size = new System.Drawing.Size(243, 15);
            this.m_lblWorkpaperDescriptionValue.TabIndex = 50;
            // 
            // m_lblIndustryTypeValue
            // 
            this.m_lblIndustryTypeValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblIndustryTypeValue.BackColor = System.Drawing.Color.Transparent;
            this.m_lblIndustryTypeValue.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblIndustryTypeValue.Location = new System.Drawing.Point(3, 12);
            this.m_lblIndustryTypeValue.Name = "m_lblIndustryTypeValue";
            this.m_lblIndustryTypeValue.Size = new System.Drawing.Size(243, 15);
            this.m_lblIndustryTypeValue.TabIndex = 50;
            // 
            // m_lblEngagementTypeValue
            // 
            this.m_lblEngagementTypeValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblEngagementTypeValue.BackColor = System.Drawing.Color.Transparent;
            this.m_lblEngagementTypeValue.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblEngagementTypeValue.Location = new System.Drawing.Point(3, 12);
            this.m_lblEngagementTypeValue.Name = "m_lblEngagementTypeValue";
            this.m_lblEngagementTypeValue.Size = new System.Drawing.Size(243, 15);
            this.m_lblEngagementTypeValue.TabIndex = 50;
            // 
            // panelScrollableArea
            // 
            this.panelScrollableArea.AutoScroll = true;
            this.panelScrollableArea.Controls.Add(this.m_panKnowledgeCoachTag);
            this.panelScrollableArea.Controls.Add(this.panTemplateVersion);
            this.panelScrollableArea.Controls.Add(this.m_lblWPType);
            this.panelScrollableArea.Controls.Add(this.m_cmbWPType);
            this.panelScrollableArea.Controls.Add(this.m_lblWorkpaperTypeValue);
            this.panelScrollableArea.Controls.Add(this.m_lblWPDesc);
            this.panelScrollableArea.Controls.Add(this.m_lblWorkpaperDescriptionValue);
            this.panelScrollableArea.Controls.Add(this.m_lblIndType);
            this.panelScrollableArea.Controls.Add(this.m_lblIndustryTypeValue);
            this.panelScrollableArea.Controls.Add(this.m_txtWPDescription);
            this.panelScrollableArea.Controls.Add(this.m_lblEngagementTypeValue);
            this.panelScrollableArea.Controls.Add(this.m_lblEngType);
            this.panelScrollableArea.Controls.Add(this.m_lblWPSource);
            this.panelScrollableArea.Controls.Add(this.m_cmbWPSource);
            this.panelScrollableArea.Controls.Add(this.m_chklIndType);
            this.panelScrollableArea.Controls.Add(this.m_cmbTitleHelp);
            this.panelScrollableArea.Controls.Add(this.m_chklEngType);
            this.panelScrollableArea.Controls.Add(this.m_lblTitleHelp);
            this.panelScrollableArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelScrollableArea.Location = new System.Drawing.Point(0, 31);
            this.panelScrollableArea.Name = "panelScrollableArea";
            this.panelScrollableArea.Size = new System.Drawing.Size(258, 661);
            this.panelScrollableArea.TabIndex = 51;
            // 
            // m_panKnowledgeCoachTag
            // 
            this.m_panKnowledgeCoachTag.Controls.Add(this.m_lblKnowledgeCoachTags);
            this.m_panKnowledgeCoachTag.Controls.Add(this.m_lblKnowledgeCoachTag_PrimaryWorkpaper);
            this.m_panKnowledgeCoachTag.Controls.Add(this.m_txtPrimaryKnowledgeCoachWorkpaper);
            this.m_panKnowledgeCoachTag.Controls.Add(this.m_txtKnowledgeCoachTag);
            this.m_panKnowledgeCoachTag.Controls.Add(this.m_btnKnowledgeCoachTagAdd);
            this.m_panKnowledgeCoachTag.Controls.Add(this.m_btnKnowledgeCoachTagDelete);
            this.m_panKnowledgeCoachTag.Controls.Add(this.m_lbKnowledgeCoachTags);
            this.m_panKnowledgeCoachTag.Location = new System.Drawing.Point(3, 407);
            this.m_panKnowledgeCoachTag.Name = "m_panKnowledgeCoachTag";
            this.m_panKnowledgeCoachTag.Size = new System.Drawing.Size(251, 251);
            this.m_panKnowledgeCoachTag.TabIndex = 47;
            // 
            // m_lblKnowledgeCoachTags
            // 
            this.m_lblKnowledgeCoachTags.AutoSize = true;
            this.m_lblKnowledgeCoachTags.Location = new System.Drawing.Point(0, 0);
            this.m_lblKnowledgeCoachTags.Name = "m_lblKnowledgeCoachTags";
            this.m_lblKnowledgeCoachTags.Size = new System.Drawing.Size(135, 14);
            this.m_lblKnowledgeCoachTags.TabIndex = 6;
            this.m_lblKnowledgeCoachTags.Text = "Knowledge Coach Tags";
            // 
            // m_lblKnowledgeCoachTag_PrimaryWorkpaper
            // 
            this.m_lblKnowledgeCoachTag_PrimaryWorkpaper.AutoSize = true;
            this.m_lblKnowledgeCoachTag_PrimaryWorkpaper.Location = new System.Drawing.Point(0, 192);
            this.m_lblKnowledgeCoachTag_PrimaryWorkpaper.Name = "m_lblKnowledgeCoachTag_PrimaryWorkpaper";
            this.m_lblKnowledgeCoachTag_PrimaryWorkpaper.Size = new System.Drawing.Size(212, 14);
            this.m_lblKnowledgeCoachTag_PrimaryWorkpaper.TabIndex = 5;
            this.m_lblKnowledgeCoachTag_PrimaryWorkpaper.Text = "Primary Knowledge Coach Workpaper";
            // 
            // m_txtPrimaryKnowledgeCoachWorkpaper
            // 
            this.m_txtPrimaryKnowledgeCoachWorkpaper.Location = new System.Drawing.Point(3, 209);
            this.m_txtPrimaryKnowledgeCoachWorkpaper.Name = "m_txtPrimaryKnowledgeCoachWorkpaper";
            this.m_txtPrimaryKnowledgeCoachWorkpaper.Size = new System.Drawing.Size(239, 22);
            this.m_txtPrimaryKnowledgeCoachWorkpaper.TabIndex = 4;
            this.m_txtPrimaryKnowledgeCoachWorkpaper.Validated += new System.EventHandler(this.Something_Changed);
            // 
            // m_txtKnowledgeCoachTag
            // 
            this.m_txtKnowledgeCoachTag.Location = new System.Drawing.Point(4, 123);
            this.m_txtKnowledgeCoachTag.Name = "m_txtKnowledgeCoachTag";
            this.m_txtKnowledgeCoachTag.Size = new System.Drawing.Size(238, 22);
            this.m_txtKnowledgeCoachTag.TabIndex = 3;
            this.m_txtKnowledgeCoachTag.Validated += new System.EventHandler(this.m_txtKnowledgeCoachTag_Validated);
            // 
            // m_btnKnowledgeCoachTagAdd
            // 
            this.m_btnKnowledgeCoachTagAdd.Location = new System.Drawing.Point(4, 151);
            this.m_btnKnowledgeCoachTagAdd.Name = "m_btnKnowledgeCoachTagAdd";
            this.m_btnKnowledgeCoachTagAdd.Size = new System.Drawing.Size(237, 23);
            this.m_btnKnowledgeCoachTagAdd.TabIndex = 2;
            this.m_btnKnowledgeCoachTagAdd.Text = "Add Knowledge Coach Tag";
            this.m_btnKnowledgeCoachTagAdd.UseVisualStyleBackColor = true;
            this.m_btnKnowledgeCoachTagAdd.Click += new System.EventHandler(this.m_btnKnowledgeCoachTagAdd_Click);
            // 
            // m_btnKnowledgeCoachTagDelete
            // 
            this.m_btnKnowledgeCoachTagDelete.Location = new System.Drawing.Point(4, 94);
            this.m_btnKnowledgeCoachTagDelete.Name = "m_btnKnowledgeCoachTagDelete";
            this.m_btnKnowledgeCoachTagDelete.Size = new System.Drawing.Size(238, 23);
            this.m_btnKnowledgeCoachTagDelete.TabIndex = 1;
            this.m_btnKnowledgeCoachTagDelete.Text = "Delete Knowledge Coach Tag";
            this.m_btnKnowledgeCoachTagDelete.UseVisualStyleBackColor = true;
            this.m_btnKnowledgeCoachTagDelete.Click += new System.EventHandler(this.m_btnKnowledgeCoachTagDelete_Click);
            // 
            // m_lbKnowledgeCoachTags
            // 
            this.m_lbKnowledgeCoachTags.FormattingEnabled = true;
            this.m_lbKnowledgeCoachTags.ItemHeight = 14;
            this.m_lbKnowledgeCoachTags.Location = new System.Drawing.Point(2, 14);
            this.m_lbKnowledgeCoachTags.Name = "m_lbKnowledgeCoachTags";
            this.m_lbKnowledgeCoachTags.Size = new System.Drawing.Size(239, 74);
            this.m_lbKnowledgeCoachTags.TabIndex = 0;
            this.m_lbKnowledgeCoachTags.SelectedIndexChanged += new System.EventHandler(this.m_lbKnowledgeCoachTags_SelectedIndexChanged);
            // 
            // panTemplateVersion
            // 
            this.panTemplateVersion.BackColor = System.Drawing.Color.Transparent;
            this.panTemplateVersion.Controls.Add(this.lblDisplayWorkpaperTemplateVersion);
            this.panTemplateVersion.Controls.Add(this.lblDisplayLatestTemplateVersion);
            this.panTemplateVersion.Controls.Add(this.lblWorkpaperTemplateVersion);
            this.panTemplateVersion.Controls.Add(this.lblLatestTemplateVersion);
            this.panTemplateVersion.Controls.Add(this.lblTemplateVersion);
            this.panTemplateVersion.Location = new System.Drawing.Point(3, 407);
            this.panTemplateVersion.Name = "panTemplateVersion";
            this.panTemplateVersion.Size = new System.Drawing.Size(251, 243);
            this.panTemplateVersion.TabIndex = 51;
            this.panTemplateVersion.Visible = false;
            // 
            // lblDisplayWorkpaperTemplateVersion
            // 
            this.lblDisplayWorkpaperTemplateVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDisplayWorkpaperTemplateVersion.AutoEllipsis = true;
            this.lblDisplayWorkpaperTemplateVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblDisplayWorkpaperTemplateVersion.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDisplayWorkpaperTemplateVersion.Location = new System.Drawing.Point(11, 160);
            this.lblDisplayWorkpaperTemplateVersion.Name = "lblDisplayWorkpaperTemplateVersion";
            this.lblDisplayWorkpaperTemplateVersion.Size = new System.Drawing.Size(231, 74);
            this.lblDisplayWorkpaperTemplateVersion.TabIndex = 46;
            this.lblDisplayWorkpaperTemplateVersion.Text = "Workpaper TemplateVersion";
            // 
            // lblDisplayLatestTemplateVersion
            // 
            this.lblDisplayLatestTemplateVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDisplayLatestTemplateVersion.AutoEllipsis = true;
            this.lblDisplayLatestTemplateVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblDisplayLatestTemplateVersion.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDisplayLatestTemplateVersion.Location = new System.Drawing.Point(11, 53);
            this.lblDisplayLatestTemplateVersion.Name = "lblDisplayLatestTemplateVersion";
            this.lblDisplayLatestTemplateVersion.Size = new System.Drawing.Size(231, 76);
            this.lblDisplayLatestTemplateVersion.TabIndex = 46;
            this.lblDisplayLatestTemplateVersion.Text = "Latest Template Version";
            // 
            // lblWorkpaperTemplateVersion
            // 
            this.lblWorkpaperTemplateVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblWorkpaperTemplateVersion.AutoEllipsis = true;
            this.lblWorkpaperTemplateVersion.AutoSize = true;
            this.lblWorkpaperTemplateVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblWorkpaperTemplateVersion.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWorkpaperTemplateVersion.Location = new System.Drawing.Point(11, 138);
            this.lblWorkpaperTemplateVersion.Name = "lblWorkpaperTemplateVersion";
            this.lblWorkpaperTemplateVersion.Size = new System.Drawing.Size(172, 13);
            this.lblWorkpaperTemplateVersion.TabIndex = 46;
            this.lblWorkpaperTemplateVersion.Text = "Workpaper Template Version";
            // 
            // lblLatestTemplateVersion
            // 
            this.lblLatestTemplateVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLatestTemplateVersion.AutoEllipsis = true;
            this.lblLatestTemplateVersion.AutoSize = true;
            this.lblLatestTemplateVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblLatestTemplateVersion.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLatestTemplateVersion.Location = new System.Drawing.Point(11, 31);
            this.lblLatestTemplateVersion.Name = "lblLatestTemplateVersion";
            this.lblLatestTemplateVersion.Size = new System.Drawing.Size(145, 13);
            this.lblLatestTemplateVersion.TabIndex = 46;
            this.lblLatestTemplateVersion.Text = "Latest Template Version";
            // 
            // lblTemplateVersion
            // 
            this.lblTemplateVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTemplateVersion.AutoEllipsis = true;
            this.lblTemplateVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblTemplateVersion.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTemplateVersion.Location = new System.Drawing.Point(1, 9);
            this.lblTemplateVersion.Name = "lblTemplateVersion";
            this.lblTemplateVersion.Size = new System.Drawing.Size(241, 17);
            this.lblTemplateVersion.TabIndex = 46;
            this.lblTemplateVersion.Text = "Template Version";
            // 
            // WorkpaperProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScroll = false;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "WorkpaperProperties";
            this.Size = new System.Drawing.Size(258, 692);
            this.m_PaneCake.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_picTitleHelp)).EndInit();
            this.panelScrollableArea.ResumeLayout(false);
            this.panelScrollableArea.PerformLayout();
            this.m_panKnowledgeCoachTag.ResumeLayout(false);
            this.m_panKnowledgeCoachTag.PerformLayout();
            this.panTemplateVersion.ResumeLayout(false);
            this.panTemplateVersion.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox m_cmbWPSource;
        private System.Windows.Forms.ComboBox m_cmbTitleHelp;
        private System.Windows.Forms.Label m_lblTitleHelp;
        private System.Windows.Forms.CheckedListBox m_chklEngType;
        private System.Windows.Forms.CheckedListBox m_chklIndType;
        private System.Windows.Forms.Label m_lblWPSource;
        private System.Windows.Forms.Label m_lblEngType;
        private System.Windows.Forms.TextBox m_txtWPDescription;
        private System.Windows.Forms.Label m_lblIndType;
        private System.Windows.Forms.Label m_lblWPDesc;
        private System.Windows.Forms.Label m_lblWPType;
        private System.Windows.Forms.ComboBox m_cmbWPType;
        private System.Windows.Forms.PictureBox m_picTitleHelp;
        private System.Windows.Forms.Label m_lblWorkpaperTypeValue;
        private System.Windows.Forms.Label m_lblWorkpaperDescriptionValue;
        private System.Windows.Forms.Label m_lblIndustryTypeValue;
        private System.Windows.Forms.Label m_lblEngagementTypeValue;
        private System.Windows.Forms.Panel panelScrollableArea;
        private System.Windows.Forms.Panel panTemplateVersion;
        private System.Windows.Forms.Label lblLatestTemplateVersion;
        private System.Windows.Forms.Label lblTemplateVersion;
        private System.Windows.Forms.Label lblDisplayLatestTemplateVersion;
        private System.Windows.Forms.Label lblWorkpaperTemplateVersion;
        private System.Windows.Forms.Label lblDisplayWorkpaperTemplateVersion;
        private System.Windows.Forms.Panel m_panKnowledgeCoachTag;
        private System.Windows.Forms.Label m_lblKnowledgeCoachTag_PrimaryWorkpaper;
        private System.Windows.Forms.TextBox m_txtPrimaryKnowledgeCoachWorkpaper;
        private System.Windows.Forms.TextBox m_txtKnowledgeCoachTag;
        private System.Windows.Forms.Button m_btnKnowledgeCoachTagAdd;
        private System.Windows.Forms.Button m_btnKnowledgeCoachTagDelete;
        private System.Windows.Forms.ListBox m_lbKnowledgeCoachTags;
        private System.Windows.Forms.Label m_lblKnowledgeCoachTags;
    }
}
