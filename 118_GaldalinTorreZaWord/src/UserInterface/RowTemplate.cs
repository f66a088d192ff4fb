/*
 * Dialog that lets the user pick a row template and applies it through a business-logic object of
 * the same name. The constructor builds the controls and creates that object, and on Load the
 * object's combo data source is bound to the list with no item preselected. OK passes the chosen
 * index, not the name, to ApplyRowTemplate and then closes the form. With nothing chosen, OK does
 * nothing and the form stays open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
//
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word.UserInterface;
using Microsoft.Office.Interop.Word;

namespace Galdalin.TorreZa.Word.UserInterface
{
	/// <summary>
	/// Form for Row Template
	/// </summary>
	public class RowTemplate : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox cmbRowTemplatelist;
		private System.Windows.Forms.Button Cancel;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Label RowTemplateLabel;
        /// <summary>
        /// Supplies the combo items and applies the chosen template; it is created in the
        /// constructor, so it exists before Load binds the list.
        /// </summary>
        private Galdalin.TorreZa.Word.BusinessLogic.RowTemplate m_RowTemplateBM;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbRowTemplatelist = new System.Windows.Forms.ComboBox();
            this.Cancel = new System.Windows.Forms.Button();
            this.OK = new System.Windows.Forms.Button();
            this.RowTemplateLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cmbRowTemplatelist
            // 
            this.cmbRowTemplatelist.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRowTemplatelist.FormattingEnabled = true;
            this.cmbRowTemplatelist.Location = new System.Drawing.Point(128, 22);
            this.cmbRowTemplatelist.Name = "cmbRowTemplatelist";
            this.cmbRowTemplatelist.Size = new System.Drawing.Size(338, 21);
            this.cmbRowTemplatelist.TabIndex = 16;
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(391, 63);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 15;
            this.Cancel.Text = "Ca&ncel";
            this.Cancel.UseVisualStyleBackColor = true;
            // 
            // OK
            // 
            this.OK.Location = new System.Drawing.Point(312, 63);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(75, 23);
            this.OK.TabIndex = 14;
            this.OK.Text = "&OK";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // RowTemplateLabel
            // 
            this.RowTemplateLabel.AutoSize = true;
            this.RowTemplateLabel.Location = new System.Drawing.Point(12, 22);
            this.RowTemplateLabel.Name = "RowTemplateLabel";
            this.RowTemplateLabel.Size = new System.Drawing.Size(85, 13);
            this.RowTemplateLabel.TabIndex = 13;
            this.RowTemplateLabel.Text = "Row Template : ";
            // 
            // RowTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(482, 101);
            this.Controls.Add(this.cmbRowTemplatelist);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.RowTemplateLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RowTemplate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "RowTemplate";
            this.Load += new System.EventHandler(this.RowTemplate_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
		/// RowTemplate Form Constructor
		/// </summary>
		public RowTemplate()
		{
            InitializeComponent();
            m_RowTemplateBM = new Galdalin.TorreZa.Word.BusinessLogic.RowTemplate();
		}

        #region Events
        
        #region RowTemplate_Load
        /// <summary>
        /// Event handler for Row Template Load Event
        /// Fills the Row Template Combobox Content
        /// </summary>
        private void RowTemplate_Load(object sender, System.EventArgs e)
        {
            using (Galdalin.CommonLibrary.Tracing.FunctionTimer timer = 
                new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
                    this.cmbRowTemplatelist.DataSource = 
                        m_RowTemplateBM.arrGetRowTemplatesComboDataSource;

                    // Clears the selection that binding makes, so the user must choose before OK
                    // does anything.
                    cmbRowTemplatelist.SelectedIndex = -1;
                }
				catch(Exception ex)
				{
                    GaldalinTrace.WriteException(ex);
					throw;
				}
			}
        }
        #endregion
        
        #region OK_Click
        /// <summary>
        /// Event Handler for Row Template OK Click event
        /// Fetches the template assigned to the selected document and 
        /// applies the Row Templata properties to the selected table
        /// </summary>
        private void OK_Click(object sender, System.EventArgs e)
        {
            using (Galdalin.CommonLibrary.Tracing.FunctionTimer timer =
                new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
                    //Get the Selected RowTemplate
                    if (cmbRowTemplatelist.SelectedIndex != -1)
                    {
                        // The index is passed as it stands, so the combo's item order must match
                        // the order the business object uses to find the template.
                        m_RowTemplateBM.ApplyRowTemplate(cmbRowTemplatelist.SelectedIndex);
                        this.Close();
                    }
                }
				catch(Exception ex)
				{
                    GaldalinTrace.WriteException(ex);
					// Unlike the column template dialog, errors here are rethrown after tracing
					// and are not shown in a message box.
					throw;
				}
			}
        }
        #endregion
        
        #endregion
    }
}
