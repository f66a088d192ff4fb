/*
 * Shows a fixed-size, top-most dialog for renaming a custom audit area. The caller sets
 * AuditAreaData, may prefill AuditAreaName, subscribes to OnItemRename and shows the form. OK
 * rejects a name that is empty or longer than 256 characters, then asks the subscriber to accept
 * it. A false answer shows a duplicate-name message and keeps the dialog open; a true answer
 * writes the name into AuditAreaData and closes with DialogResult.OK. Cancel closes through its
 * own DialogResult without raising the event.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;
using Galdalin.KnowledgeCoach.Interface;
  
namespace Galdalin.KnowledgeCoach.ControlLibrary
{
    public delegate void ItemAdded(AuditAreaDataList auditAreaDataList);

    /// <summary>
    /// Returning false tells the rename dialog the name was refused, which it reports as a
    /// duplicate; returning true lets it apply the name.
    /// </summary>
    public delegate bool ItemRename(string listName, AuditAreaData auditAreaData);

    /// <summary>
    /// Dialog to rename a custom audit area. 
    /// </summary>
    public class RenameItemUI : Form
    {      
        #region Private Members        
        /// <summary>
        /// Item being renamed. Its Name is overwritten only after the subscriber accepts the new
        /// name, so it must be set before OK is clicked.
        /// </summary>
        private AuditAreaData m_AuditAreaData;
        #endregion Private Members        
        #region Public Members
        /// <summary>
        /// Event will fire when the audit area is to be renamed.
        /// </summary>
        public event ItemRename OnItemRename;

        /// <summary>
        /// Get or Set AuditArea Name.
        /// </summary>
        public string AuditAreaName
        {
            // Reads and writes the text box directly, so a value set before the dialog is shown
            // prefills the field.
            get { return txtAuditAreaName.Text; }
            set { txtAuditAreaName.Text = value; }
        }

        public AuditAreaData AuditAreaData
        {
            get { return m_AuditAreaData; }
            set { m_AuditAreaData = value; }
        }
        #endregion Public Member
        
        #region Constructor

        public RenameItemUI()
        {
            InitializeComponent(); 
            // Runs after InitializeComponent so the controls exist and the resource strings
            // replace the designer's default captions.
            SetControlText();  
        }

        #endregion Constructor
        
        #region Private Methods

        private void SetControlText()
        {
            btnCancel.Text = ResourceHelper.GetString("Cntl_Cancel");            
            btnOk.Text = ResourceHelper.GetString("Cntl_OK");
            this.Text = ResourceHelper.GetString("Cntl_Rename_AA_Text");
        }

        /// <summary>
        /// Click event of ok button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtAuditAreaName.Text))
            {
                MessageBox.Show(ResourceHelper.GetString("Msg_Empty_CustomAuditAreaName"), ResourceHelper.GetString("Msg_ErrorCaption"), MessageBoxButtons.OK);
            }
            else if (txtAuditAreaName.Text.Length > 256)
            {
                MessageBox.Show(ResourceHelper.GetString("Msg_MaxChar_CustomAuditAreaName"), ResourceHelper.GetString("Msg_ErrorCaption"), MessageBoxButtons.OK);
            }
            else
            {
                // With no subscriber, OK neither renames nor closes; only the focus returns to the
                // text box.
                if (OnItemRename != null)
                {
                    if(!OnItemRename(txtAuditAreaName.Text, m_AuditAreaData))
                    {                        
                        MessageBox.Show(ResourceHelper.GetString("Msg_Duplicate_AuditAreaName"), 
                            ResourceHelper.GetString("Msg_ErrorCaption"), MessageBoxButtons.OK);
                    }
                    else
                    {
                        AuditAreaName = txtAuditAreaName.Text;
                        m_AuditAreaData.Name = txtAuditAreaName.Text;
                        // Setting DialogResult makes ShowDialog return OK to the caller.
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }                                    
                }
            }
            txtAuditAreaName.Focus();
        }
        #endregion Private Methods

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private TextBox txtAuditAreaName;
        private Button btnOk;
        private Button btnCancel;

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
            this.txtAuditAreaName = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // txtAuditAreaName
            // 
            this.txtAuditAreaName.Location = new System.Drawing.Point(8, 28);
            this.txtAuditAreaName.Name = "txtAuditAreaName";
            this.txtAuditAreaName.Size = new System.Drawing.Size(408, 20);
            this.txtAuditAreaName.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(265, 65);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(346, 65);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // RenameItemUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(428, 97);
            this.Controls.Add(this.txtAuditAreaName);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RenameItemUI";
            this.TopMost = true;
            this.ShowInTaskbar = false;
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Rename Custom Audit Area";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer
    }
}
