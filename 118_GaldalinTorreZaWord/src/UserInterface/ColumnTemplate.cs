/*
 * Dialog that lists the column templates matching a Word workpaper table and gives back the column
 * types of the one the user picks. The constructor stores the table and fills the drop-down list
 * at once. It keeps only templates whose column-type count equals the table's column count and
 * whose exclusion list lacks the table's type. OK stays disabled until the user commits a choice.
 * The OK handler then looks the chosen name up in the cached template list and exposes that
 * template's column types through ColumnTypes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
//
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word;
using Galdalin.TorreZa.Word.Common;

namespace Galdalin.TorreZa.Word.UserInterface
{
	/// <summary>
	/// Winform Control for selecting the Tempalte to be applied to the selected table
	/// </summary>
	public class ColumnTemplate : System.Windows.Forms.Form
	{
		private string m_selectedColumnTempalte = String.Empty;
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button OK;
        private System.Windows.Forms.Label ColumnTemplateLabel;
        private System.Windows.Forms.ComboBox ColumnTemplatelist;
        private System.Windows.Forms.Button Cancel;
		/// <summary>
		/// The table whose column count and type decide which templates are offered; set once in
		/// the constructor.
		/// </summary>
		private Galdalin.TorreZa.DataAccess.WorkpaperTable m_SelectedWorkpaperTable;
		/// <summary>
		/// Full template list from the data layer, kept so OK_Click can map the chosen name back to
		/// its template object.
		/// </summary>
		private ArrayList columnTemplate;
		/// <summary>
		/// Null until OK is clicked with a matching name; then the chosen template's
		/// TaxonomyColumnTypes list.
		/// </summary>
		private ArrayList m_ColumnTypes;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.OK = new System.Windows.Forms.Button();
            this.ColumnTemplateLabel = new System.Windows.Forms.Label();
            this.ColumnTemplatelist = new System.Windows.Forms.ComboBox();
            this.Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // OK
            // 
            this.OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.OK.Enabled = false;
            this.OK.Location = new System.Drawing.Point(311, 60);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(75, 23);
            this.OK.TabIndex = 10;
            this.OK.Text = "&OK";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // ColumnTemplateLabel
            // 
            this.ColumnTemplateLabel.AutoSize = true;
            this.ColumnTemplateLabel.Location = new System.Drawing.Point(11, 19);
            this.ColumnTemplateLabel.Name = "ColumnTemplateLabel";
            this.ColumnTemplateLabel.Size = new System.Drawing.Size(98, 13);
            this.ColumnTemplateLabel.TabIndex = 8;
            this.ColumnTemplateLabel.Text = "Column Template : ";
            // 
            // ColumnTemplatelist
            // 
            this.ColumnTemplatelist.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColumnTemplatelist.FormattingEnabled = true;
            this.ColumnTemplatelist.Location = new System.Drawing.Point(127, 19);
            this.ColumnTemplatelist.Name = "ColumnTemplatelist";
            this.ColumnTemplatelist.Size = new System.Drawing.Size(338, 21);
            this.ColumnTemplatelist.TabIndex = 12;
            this.ColumnTemplatelist.SelectionChangeCommitted += new System.EventHandler(this.ColumnTemplatelist_SelectionChangeCommitted);
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(395, 60);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 13;
            this.Cancel.Text = "Ca&ncel";
            this.Cancel.UseVisualStyleBackColor = true;
            // 
            // ColumnTemplate
            // 
            this.AcceptButton = this.OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(479, 106);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.ColumnTemplatelist);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.ColumnTemplateLabel);
            this.Name = "ColumnTemplate";
            this.Text = "ColumnTemplate";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Properties

		/// <summary>
		/// Getter Property for Selected Column Template
		/// </summary>
		public string SelectedColumnTempalte
		{
			get{return this.m_selectedColumnTempalte;}
		}

		/// <summary>
		/// Manipulate the column types selected by the user
		/// </summary>
		public ArrayList ColumnTypes
		{
			get
			{
				return this.m_ColumnTypes;
			}
		}

        #endregion
        
        #region Constructor
		/// <summary>
		/// Column Template Constructor
		/// </summary>
		/// <param name="wpTable"></param>
		public ColumnTemplate(WorkpaperTable wpTable)
		{
            using (Galdalin.CommonLibrary.Tracing.FunctionTimer timer =
                new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
                    // Controls must exist before FillColumnTemplate binds the list, and the table
                    // must be stored first because the filter reads it.
                    InitializeComponent();
					m_SelectedWorkpaperTable = wpTable;
					FillColumnTemplate();
				}
				catch(Exception ex)
				{
                    GaldalinTrace.WriteException(ex);
					throw;
				}
			}
        }
        #endregion
        
        #region Functions

        /// <summary>
        /// Fills the Column Template List
        /// </summary>
        private void FillColumnTemplate()
        {
            using (Galdalin.CommonLibrary.Tracing.FunctionTimer timer =
                new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
                    //Clear the Columntemplate List
                    ColumnTemplatelist.DataSource = null;
                                        
                    columnTemplate = Globals.ThisDocument.KTDataAccess.GetAllColumnTemplates();
					ArrayList columndataSource = new ArrayList();
					ArrayList excludeTableTmps=null;
					bool containsTableType=false;
                    // Example: for a 3-column table of type X, a template with 3 column types and
                    // no exclusions is listed, one with 3 types that excludes X is skipped, and
                    // one with 4 types is skipped whatever it excludes.
                    foreach (TaxonomyColumnTemplate tmp in columnTemplate)
					{
						excludeTableTmps = tmp.ExcludeTableTypes.Clone() as ArrayList;
						containsTableType=false;
						if(tmp.TaxonomyColumnTypes.Count == this.m_SelectedWorkpaperTable.Columns.Count)
						{
							foreach(object excludeTableTmpsType in excludeTableTmps)
							{
								containsTableType=false;
								// Types are compared through ToString, so an exclusion entry
								// matches when its text equals the text of the table's type.
								if(excludeTableTmpsType.ToString().Equals(this.m_SelectedWorkpaperTable.Type.ToString()))
								{
									containsTableType=true;
									break;
								}
								else
									containsTableType=false;
							}

							if(!containsTableType)
								columndataSource.Add(tmp.Name);
						}
					}
                    this.ColumnTemplatelist.DataSource = columndataSource;

                    // Clears the selection that binding makes, so nothing is chosen and OK stays
                    // disabled until the user commits a choice.
                    ColumnTemplatelist.SelectedIndex = -1;
				}
				catch(Exception ex)
				{
                    GaldalinTrace.WriteException(ex);
					throw;
				}
			}
        }

        #endregion
        
        #region Events
        /// <summary>
        /// Event Handler for OK Button Clikc event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OK_Click(object sender, System.EventArgs e)
        {
            using (Galdalin.CommonLibrary.Tracing.FunctionTimer timer =
                new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					// Names are matched as text; if two templates share a name, the last one in
					// the list wins.
					foreach(TaxonomyColumnTemplate tmp in columnTemplate)
					{
						if(tmp.Name.Equals(ColumnTemplatelist.SelectedValue.ToString()))
						{
							this.m_ColumnTypes = tmp.TaxonomyColumnTypes;
						}
					}
					
					// The designer gives this button a Cancel result; assigning OK here replaces
					// it, so the caller can tell a confirmed choice from a cancel.
					DialogResult = DialogResult.OK;
				}
				catch(Exception ex)
				{
                    GaldalinTrace.WriteException(ex);
                    // Errors are reported to the user here instead of being rethrown.
                    WordMessageBox.ShowError(ex.Message);
                }
			}
		}

		/// <summary>
		/// Event Handler for Column Template Selection change
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ColumnTemplatelist_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
            using (Galdalin.CommonLibrary.Tracing.FunctionTimer timer =
                new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
                    // SelectionChangeCommitted fires only on a choice made by the user, not on the
                    // reset to -1 in code, so OK follows what the user actually picked.
                    OK.Enabled = (ColumnTemplatelist.SelectedIndex == -1) 
                        ? false 
                        : true;
				}
				catch(Exception ex)
				{
                    GaldalinTrace.WriteException(ex);
                    WordMessageBox.ShowError(ex.Message);
				}
			}
        }

        #endregion
	}
}
