/*
 * Lets the user pick a row template and inserts one row of it into a workpaper table through
 * ClientServices. Before showing the dialog, the caller fills in the ids, the table, the candidate
 * templates, the preselected template, the anchor row and the side to insert on. On load the
 * candidates fill a drop-down, and OK is enabled only while one is selected. For an ExcelLike
 * table whose preselected template reads TEXT, another of the table's rows is offered instead. OK
 * inserts the row and closes with DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Services;

namespace Galdalin.KnowledgeCoach.ControlLibrary.InsertRow
{

    public class InsertRowDialog : Form
    {

        public string m_TitleID;
        /// <summary>
        /// m_binderID and m_wpInstanceID are passed as the binder and workpaper instance ids to
        /// ClientServices.InsertRow.
        /// </summary>
        public string m_binderID;
        public string m_wpInstanceID;
        public string m_AuditIDInPane;
       
        // Variable used for passing along Table ID and RowTmpl ID
        public BaseTableTemplate SelectedTable { get; set; }
        /// <summary>
        /// Candidate templates shown in the drop-down; PopulateRowTemplates may clear it and leave
        /// a single replacement template.
        /// </summary>
        public System.Collections.Generic.List<BaseTableTemplateRowTemplate> RowTemplateList { get; set; }
        /// <summary>
        /// Template to preselect. If it is not in RowTemplateList, nothing ends up selected and OK
        /// stays disabled.
        /// </summary>
        public BaseTableTemplateRowTemplate RowTemplate { get; set; }
        public string SelectedRowTemplateID { get; set; }
        public string SelectedRowID { get; set; }
        public int NumOfRows { get; set; }
        public bool InsertBefore { get; set; }

        public InsertRowDialog()
        {
            try
            {
                InitializeComponent();
                SetControlText();
            }
            catch (Exception ex)
            {                
                throw ex;
            }
        }

        private void SetControlText()
        {
            label1.Text = ResourceHelper.GetString("Cntl_Insert_KCRow_Text");
            lblLinkLabel.Text = ResourceHelper.GetString("Cntl_Type_KCRow_Text");
            btnCancel.Text = ResourceHelper.GetString("Cntl_Cancel");
            btnOK.Text = ResourceHelper.GetString("Cntl_OK");
            this.Text = ResourceHelper.GetString("Cntl_Insert_KCRow_Caption");
        }

        
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {                
                throw ex;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {

            BaseTableTemplateRowTemplate cmbRow = null;
            try
            {
                NumOfRows = 1;

                // The cast holds because only RowTemplateList entries are added to the combo, and
                // OK is disabled while nothing is selected.
                cmbRow = (BaseTableTemplateRowTemplate)cmbRowTemplate.SelectedItem;
                
                SelectedRowTemplateID = cmbRow.ID;

                if (cmbRow.RowList != null &&  cmbRow.RowList.Count > 0)
                {
                    // Inserts NumOfRows rows of the chosen template beside SelectedRowID, in the
                    // table named by its ElementId; InsertBefore chooses the side.
                    ClientServices.InsertRow(m_binderID, m_wpInstanceID, SelectedTable.ElementId.ToString(),
                                           SelectedRowID, NumOfRows, cmbRow.ID, InsertBefore);
                }

                else
                {
                    ClientServices.InsertRow(m_binderID, m_wpInstanceID, SelectedTable.ElementId.ToString(),
                                             SelectedRowID, NumOfRows, cmbRow.ID, InsertBefore);
                }                

              

                Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        private void InsertRowUI_Load(object sender, EventArgs e)
        {
            try
            {
                PopulateRowTemplates();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// populate all available rows for the selected table type
        /// </summary>
        private void PopulateRowTemplates()
        {
            try
            {
                // The && chain stops at the first false test, so RowTemplate is read only for a
                // non-null ExcelLike table, and the loop runs only when that table has rows.
                if (SelectedTable != null && SelectedTable.Type == TemplateTableType.ExcelLike && 
                    RowTemplate.ToString().Trim().ToUpper() == "TEXT" &&
                    SelectedTable.Rows != null && SelectedTable.Rows.Count > 0)
                {
                    foreach (BaseTableTemplateRowTemplate firstRow in SelectedTable.Rows)
                    {
                        // Takes the first row whose ID differs from the preselected one and whose
                        // text is not TABLEHEADER. For rows TableHeader, Text (same ID) and
                        // Amount, Amount becomes the only candidate.
                        if (!RowTemplate.ID.IsStringEqual(firstRow.ID) && firstRow.ToString().ToUpper().Trim() != "TABLEHEADER")
                        {
                            RowTemplate = firstRow;
                            RowTemplateList.Clear();
                            RowTemplateList.Add(firstRow);
                            break;
                        }
                    }
                }

                foreach (BaseTableTemplateRowTemplate row in RowTemplateList)
                {
                    cmbRowTemplate.Items.Add(row);
                }
                // IndexOf gives -1 when RowTemplate is not among the items, which leaves no
                // selection and disables OK below.
                cmbRowTemplate.SelectedIndex = cmbRowTemplate.Items.IndexOf(RowTemplate);

                if(cmbRowTemplate.SelectedItem == null)
                {
                    btnOK.Enabled = false;
                }
                else
                {
                    btnOK.Enabled = true;
                }
               
            }
            catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void lblLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

        }

        private void picImage_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the help topic for inserting a row; failures are traced and rethrown.
                HelpManager.DisplayHelp("INSERT_KC_ROW");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        private void cmbRowTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbRowTemplate.SelectedItem == null)
                {
                    btnOK.Enabled = false;
                }

                else
                {
                    btnOK.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private LinkLabel lblLinkLabel;
        public ComboBox cmbRowTemplate;
        private PictureBox picImage;
        private Panel pnlBtns;
        private Button btnCancel;
        private Button btnOK;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The DropDownList style lets the user pick only listed templates, and the OK and Cancel
        /// buttons carry the DialogResult the dialog returns.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbRowTemplate = new ComboBox();
            this.label1 = new Label();
            this.lblLinkLabel = new LinkLabel();
            this.picImage = new PictureBox();
            this.pnlBtns = new Panel();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
            this.pnlBtns.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbRowTemplate
            // 
            this.cmbRowTemplate.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmbRowTemplate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbRowTemplate.FormattingEnabled = true;
            this.cmbRowTemplate.Location = new System.Drawing.Point(12, 58);
            this.cmbRowTemplate.Name = "cmbRowTemplate";
            this.cmbRowTemplate.Size = new System.Drawing.Size(308, 21);
            this.cmbRowTemplate.TabIndex = 0;
            this.cmbRowTemplate.SelectedIndexChanged += new EventHandler(this.cmbRowTemplate_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(202, 15);
            this.label1.TabIndex = 10;
            this.label1.Text = "Insert a &new Knowledge Coach row:";
            // 
            // lblLinkLabel
            // 
            this.lblLinkLabel.AutoSize = true;
            this.lblLinkLabel.Location = new System.Drawing.Point(11, 87);
            this.lblLinkLabel.Name = "lblLinkLabel";
            this.lblLinkLabel.Size = new System.Drawing.Size(149, 13);
            this.lblLinkLabel.TabIndex = 1;
            this.lblLinkLabel.TabStop = true;
            this.lblLinkLabel.Text = "What type of row can I insert?";
            this.lblLinkLabel.Visible = false;
            this.lblLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lblLinkLabel_LinkClicked);
            // 
            // picImage
            // 
            this.picImage.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.picImage.Image = ResourceHelper.GetImage("ps_help");
            this.picImage.Location = new System.Drawing.Point(314, 3);
            this.picImage.Name = "picImage";
            this.picImage.Size = new System.Drawing.Size(18, 17);
            this.picImage.TabIndex = 11;
            this.picImage.TabStop = false;
            this.picImage.Click += new EventHandler(this.picImage_Click);
            // 
            // pnlBtns
            // 
            this.pnlBtns.Controls.Add(this.btnCancel);
            this.pnlBtns.Controls.Add(this.btnOK);
            this.pnlBtns.Dock = DockStyle.Bottom;
            this.pnlBtns.Location = new System.Drawing.Point(0, 103);
            this.pnlBtns.Name = "pnlBtns";
            this.pnlBtns.Size = new System.Drawing.Size(334, 46);
            this.pnlBtns.TabIndex = 12;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(261, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(59, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(196, 12);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(59, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Tag = " ";
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // InsertRowDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 149);
            this.Controls.Add(this.pnlBtns);
            this.Controls.Add(this.picImage);
            this.Controls.Add(this.lblLinkLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbRowTemplate);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InsertRowDialog";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Insert Knowledge Coach Row";
            this.Load += new EventHandler(this.InsertRowUI_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
            this.pnlBtns.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer
    }
}
