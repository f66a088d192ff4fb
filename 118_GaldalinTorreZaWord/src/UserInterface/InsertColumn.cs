/*
 * Dialog that lists the column types available for a table and returns the one picked. A
 * constructor loads the types from the data access layer using the table bookmark of a selection
 * snapshot and the document's workpaper mode, keeping OK disabled until an item is selected. After
 * the form closes the caller reads SelectedColumnType: the chosen value after OK, or an empty
 * string after Cancel or closing without OK.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Helper = Galdalin.TorreZa.Word.Helper;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Word.BusinessLogic;

namespace Galdalin.TorreZa.Word.UserInterface
{
    public class InsertColumn : Form
    {
        #region Private Variables

        /// <summary>
        /// Stays empty unless OK is clicked, which is how a caller tells a pick from a cancel.
        /// </summary>
        private string m_strSelectedColumnType = string.Empty;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox ColumnTypeList;
        private System.Windows.Forms.Label TableTemplateLabel;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Button OK;

        #endregion Private Variables

        #region Public Variables

        public string SelectedColumnType
        {
            get { return m_strSelectedColumnType; }
        }

        #endregion Public Variables

        /// <summary>
        /// Builds its own new SelectionSnapshot instead of taking one from the caller; otherwise
        /// the same as the other constructor.
        /// </summary>
        public InsertColumn()
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                try
                {
                    InitializeComponent();

                    // OK starts disabled; the SelectedIndexChanged handler enables it once binding
                    // or the user leaves an item selected.
                    OK.Enabled = false;

                    LoadColumnTypes(new SelectionSnapshot());
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    throw;
                }
            }
        }

        public InsertColumn(SelectionSnapshot snap)
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                try
                {
                    InitializeComponent();

                    OK.Enabled = false;

                    LoadColumnTypes(snap);
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    throw;
                }
            }
        }

        private void LoadColumnTypes(SelectionSnapshot snap)
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                try
                {
                    // Clearing the data source first resets the list before the new types are
                    // bound.
                    ColumnTypeList.DataSource = null;

                    // The table bookmark must be a GUID string, or new Guid throws
                    // FormatException, which is traced and rethrown out of the constructor.
                    ArrayList availableColumnTypes = Globals.ThisDocument.KTDataAccess.GetAvailableColumnTypes(new Guid(snap.TableLevelBookmark), Globals.ThisDocument.KTWorkpaperMode);

                    ColumnTypeList.DataSource = availableColumnTypes;
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    throw;
                }
            }
        }

        private void OK_Click(object sender, EventArgs e)
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                try
                {
                    // No ValueMember is set, so SelectedValue is the list item itself and its
                    // ToString result is what the caller gets.
                    m_strSelectedColumnType = ColumnTypeList.SelectedValue.ToString();

                    this.Close();
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    throw;
                }
            }
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                try
                {
                    m_strSelectedColumnType = string.Empty;

                    this.Close();
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    throw;
                }
            }
        }

        private void ColumnTypeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // An index of -1 means nothing is selected, as with an empty list, and keeps OK
                // disabled.
                OK.Enabled = (ColumnTypeList.SelectedIndex != -1);
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                throw;
            }
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The column list is a drop-down that takes no typed text, with a 300-pixel drop-down
        /// height; neither button is set as the form's AcceptButton or CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.ColumnTypeList = new System.Windows.Forms.ComboBox();
            this.TableTemplateLabel = new System.Windows.Forms.Label();
            this.Cancel = new System.Windows.Forms.Button();
            this.OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ColumnTypeList
            // 
            this.ColumnTypeList.DropDownHeight = 300;
            this.ColumnTypeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColumnTypeList.FormattingEnabled = true;
            this.ColumnTypeList.IntegralHeight = false;
            this.ColumnTypeList.Location = new System.Drawing.Point(190, 20);
            this.ColumnTypeList.Name = "ColumnTypeList";
            this.ColumnTypeList.Size = new System.Drawing.Size(278, 21);
            this.ColumnTypeList.TabIndex = 1;
            this.ColumnTypeList.SelectedIndexChanged += new System.EventHandler(this.ColumnTypeList_SelectedIndexChanged);
            // 
            // TableTemplateLabel
            // 
            this.TableTemplateLabel.AutoSize = true;
            this.TableTemplateLabel.Location = new System.Drawing.Point(14, 23);
            this.TableTemplateLabel.Name = "TableTemplateLabel";
            this.TableTemplateLabel.Size = new System.Drawing.Size(170, 13);
            this.TableTemplateLabel.TabIndex = 0;
            this.TableTemplateLabel.Text = "Select TorreZa Column Type : ";
            // 
            // Cancel
            // 
            this.Cancel.Location = new System.Drawing.Point(393, 61);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 3;
            this.Cancel.Text = "Ca&ncel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // OK
            // 
            this.OK.Location = new System.Drawing.Point(314, 61);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(75, 23);
            this.OK.TabIndex = 2;
            this.OK.Text = "&OK";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // InsertColumn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(482, 102);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.ColumnTypeList);
            this.Controls.Add(this.TableTemplateLabel);
            this.Name = "InsertColumn";
            this.Text = "Insert TorreZa Column";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code
    }
}
