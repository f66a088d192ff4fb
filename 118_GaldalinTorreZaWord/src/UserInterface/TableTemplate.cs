/*
 * Presents a dialog for choosing a table template and applying it. On Load the drop-down is bound
 * to the business object's template list. Each selection change shows that template's default
 * column and row template names, and OK applies the selected template and closes. The combo box
 * index is handed straight to the business object, so the bound list and the business object's
 * indexing must stay in the same order. Every handler runs inside a FunctionTimer block, logs any
 * exception through GaldalinTrace and rethrows it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Model;
using Galdalin.TorreZa.Word.BusinessLogic;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.Helper.Messages;
using Galdalin.TorreZa.Word.UserInterface;


namespace Galdalin.TorreZa.Word.UserInterface
{
    /// <summary>
    ///Summary description for TableTemplate.
    /// </summary>
    public class TableTemplate : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label TableTemplateLabel;
        private System.Windows.Forms.ComboBox TableTemplatelist;
        private System.Windows.Forms.Label ColumnTemplateLabel;
        private System.Windows.Forms.Label RowTemplateLabel;
        private System.Windows.Forms.Label ColumnTemplateOutputLabel;
        private System.Windows.Forms.Label RowTemplateOutputLabel;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Button Cancel;

        //Local Variables
        private Galdalin.TorreZa.Word.BusinessLogic.TableTemplate m_TableTemplateBM;


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not when this is
			// reached from the finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.TableTemplateLabel = new System.Windows.Forms.Label();
            this.TableTemplatelist = new System.Windows.Forms.ComboBox();
            this.ColumnTemplateLabel = new System.Windows.Forms.Label();
            this.RowTemplateLabel = new System.Windows.Forms.Label();
            this.ColumnTemplateOutputLabel = new System.Windows.Forms.Label();
            this.RowTemplateOutputLabel = new System.Windows.Forms.Label();
            this.OK = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // TableTemplateLabel
            // 
            this.TableTemplateLabel.AutoSize = true;
            this.TableTemplateLabel.Location = new System.Drawing.Point(12, 22);
            this.TableTemplateLabel.Name = "TableTemplateLabel";
            this.TableTemplateLabel.Size = new System.Drawing.Size(90, 13);
            this.TableTemplateLabel.TabIndex = 0;
            this.TableTemplateLabel.Text = "Table Template : ";
            // 
            // TableTemplatelist
            // 
            this.TableTemplatelist.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TableTemplatelist.FormattingEnabled = true;
            this.TableTemplatelist.Location = new System.Drawing.Point(128, 19);
            this.TableTemplatelist.Name = "TableTemplatelist";
            this.TableTemplatelist.Size = new System.Drawing.Size(338, 21);
            this.TableTemplatelist.TabIndex = 1;
            this.TableTemplatelist.SelectedIndexChanged += new System.EventHandler(this.TableTemplatelist_SelectedIndexChanged);
            // 
            // ColumnTemplateLabel
            // 
            this.ColumnTemplateLabel.AutoSize = true;
            this.ColumnTemplateLabel.Location = new System.Drawing.Point(12, 53);
            this.ColumnTemplateLabel.Name = "ColumnTemplateLabel";
            this.ColumnTemplateLabel.Size = new System.Drawing.Size(98, 13);
            this.ColumnTemplateLabel.TabIndex = 2;
            this.ColumnTemplateLabel.Text = "Column Template : ";
            // 
            // RowTemplateLabel
            // 
            this.RowTemplateLabel.AutoSize = true;
            this.RowTemplateLabel.Location = new System.Drawing.Point(12, 82);
            this.RowTemplateLabel.Name = "RowTemplateLabel";
            this.RowTemplateLabel.Size = new System.Drawing.Size(85, 13);
            this.RowTemplateLabel.TabIndex = 3;
            this.RowTemplateLabel.Text = "Row Template : ";
            // 
            // ColumnTemplateOutputLabel
            // 
            this.ColumnTemplateOutputLabel.Location = new System.Drawing.Point(125, 53);
            this.ColumnTemplateOutputLabel.Name = "ColumnTemplateOutputLabel";
            this.ColumnTemplateOutputLabel.Size = new System.Drawing.Size(338, 13);
            this.ColumnTemplateOutputLabel.TabIndex = 4;
            // 
            // RowTemplateOutputLabel
            // 
            this.RowTemplateOutputLabel.Location = new System.Drawing.Point(125, 82);
            this.RowTemplateOutputLabel.Name = "RowTemplateOutputLabel";
            this.RowTemplateOutputLabel.Size = new System.Drawing.Size(338, 13);
            this.RowTemplateOutputLabel.TabIndex = 5;
            // 
            // OK
            // 
            this.OK.Location = new System.Drawing.Point(312, 107);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(75, 23);
            this.OK.TabIndex = 6;
            this.OK.Text = "&OK";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(391, 107);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 7;
            this.Cancel.Text = "Ca&ncel";
            this.Cancel.UseVisualStyleBackColor = true;
            // 
            // TableTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(482, 141);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.RowTemplateOutputLabel);
            this.Controls.Add(this.ColumnTemplateOutputLabel);
            this.Controls.Add(this.RowTemplateLabel);
            this.Controls.Add(this.ColumnTemplateLabel);
            this.Controls.Add(this.TableTemplatelist);
            this.Controls.Add(this.TableTemplateLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TableTemplate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TableTemplate";
            this.Load += new System.EventHandler(this.TableTemplate_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion

		public TableTemplate()
		{
            using (FunctionTimer ft = new FunctionTimer())
            {

                try
                {
                    //
                    // Required for Windows Form Designer support
                    //
                    InitializeComponent();
                    // Created after InitializeComponent and before the form loads, since the Load
                    // and selection handlers read it.
                    m_TableTemplateBM = new Galdalin.TorreZa.Word.BusinessLogic.TableTemplate();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // A bare throw keeps the original stack trace after the exception has been
                    // logged.
                    throw;
                }
            }
		}

        private void TableTemplate_Load(object sender, EventArgs e)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {

                try
                {
                    // Binding a non-empty list selects its first item, so SelectedIndexChanged can
                    // fill the two output labels before the user touches the combo box.
                    TableTemplatelist.DataSource = m_TableTemplateBM.arrGetTableTemplatesComboDataSource;
                    // With no templates, the dialog reports the error and closes itself while it
                    // is still loading.
                    if (m_TableTemplateBM.arrGetTableTemplatesComboDataSource.Count == 0)
                    {
                        WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_TableTemplate_NotExist);
                        Close();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        private void TableTemplatelist_SelectedIndexChanged(object sender, EventArgs e)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {

                try
                {
                    // The template is fetched by the current index once for each label, so both
                    // labels show names from the same template.
                    ColumnTemplateOutputLabel.Text = m_TableTemplateBM.GetSelectedTaxoTableTemplate
                        (TableTemplatelist.SelectedIndex).DefaultColumnTemplate.Name.ToString();

                    RowTemplateOutputLabel.Text = m_TableTemplateBM.GetSelectedTaxoTableTemplate
                        (TableTemplatelist.SelectedIndex).DefaultRowTemplate.Name.ToString();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        private void OK_Click(object sender, EventArgs e)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {

                try
                {
                    // SelectedIndex is -1 when nothing is selected; in that case nothing is
                    // applied, but the dialog still closes.
                    if (TableTemplatelist.SelectedIndex != -1)
                    {
                        m_TableTemplateBM.ApplyTableTemplate(TableTemplatelist.SelectedIndex);
                    }
                    Close();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

    }
}
