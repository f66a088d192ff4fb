/*
 * A Word task-pane control that shows and edits the type and Knowledge Coach tag of the selected
 * table column or row. InitializeControl resets and disables the inputs, then loads a
 * business-logic object from a snapshot of the current selection. It binds that object's type
 * lists to the two combo boxes and enables only the inputs that fit the selection. Each edit
 * recomputes ChangesExist through DoChangesExist, which compares the inputs against the loaded
 * values. Apply saves through the business-logic object and then reinitializes, so the loaded
 * values and the change flag reflect what was saved.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Word;
using Microsoft.Office.Tools.Word.Extensions;

using Galdalin.TorreZa.Word.BusinessLogic;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.DataAccess;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Word.UserInterface
{
    public class ColumnRowProperties : BaseControl
    {
        #region designer

        /// <summary>
        /// Disposes the designer container's components only when called from Dispose rather than a
        /// finalizer, then lets the base class release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label m_lblColumnType;
            System.Windows.Forms.Label m_lblApplyRowTemplate;
            System.Windows.Forms.Label m_lblRowType;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColumnRowProperties));
            this.m_imageList = new System.Windows.Forms.ImageList(this.components);
            this.m_picRowTemplate = new System.Windows.Forms.PictureBox();
            this.m_cmbColumnType = new System.Windows.Forms.ComboBox();
            this.m_cmbRowType = new System.Windows.Forms.ComboBox();
            this.m_txtKnowledgeCoachTag = new System.Windows.Forms.TextBox();
            this.m_lblKnowledgeCoachTag = new System.Windows.Forms.Label();
            m_lblColumnType = new System.Windows.Forms.Label();
            m_lblApplyRowTemplate = new System.Windows.Forms.Label();
            m_lblRowType = new System.Windows.Forms.Label();
            this.m_PaneCake.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_picRowTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // Pane cake
            // 
            this.m_PaneCake.Controls.Add(this.m_txtKnowledgeCoachTag);
            this.m_PaneCake.Controls.Add(this.m_lblKnowledgeCoachTag);
            this.m_PaneCake.Controls.Add(this.m_picRowTemplate);
            this.m_PaneCake.Controls.Add(m_lblColumnType);
            this.m_PaneCake.Controls.Add(this.m_cmbColumnType);
            this.m_PaneCake.Controls.Add(m_lblApplyRowTemplate);
            this.m_PaneCake.Controls.Add(m_lblRowType);
            this.m_PaneCake.Controls.Add(this.m_cmbRowType);
            this.m_PaneCake.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PaneCake.Size = new System.Drawing.Size(265, 226);
            this.m_PaneCake.Text = "Column Row Properties";
            // 
            // m_lblColumnType
            // 
            m_lblColumnType.AutoSize = true;
            m_lblColumnType.BackColor = System.Drawing.Color.Transparent;
            m_lblColumnType.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_lblColumnType.Location = new System.Drawing.Point(6, 31);
            m_lblColumnType.Name = "m_lblColumnType";
            m_lblColumnType.Size = new System.Drawing.Size(76, 14);
            m_lblColumnType.TabIndex = 88;
            m_lblColumnType.Text = "Column type";
            // 
            // m_lblApplyRowTemplate
            // 
            m_lblApplyRowTemplate.AutoSize = true;
            m_lblApplyRowTemplate.BackColor = System.Drawing.Color.Transparent;
            m_lblApplyRowTemplate.Enabled = false;
            m_lblApplyRowTemplate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_lblApplyRowTemplate.Location = new System.Drawing.Point(6, 141);
            m_lblApplyRowTemplate.Name = "m_lblApplyRowTemplate";
            m_lblApplyRowTemplate.Size = new System.Drawing.Size(115, 14);
            m_lblApplyRowTemplate.TabIndex = 90;
            m_lblApplyRowTemplate.Text = "Apply row template";
            m_lblApplyRowTemplate.Visible = false;
            // 
            // m_lblRowType
            // 
            m_lblRowType.AutoSize = true;
            m_lblRowType.BackColor = System.Drawing.Color.Transparent;
            m_lblRowType.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_lblRowType.Location = new System.Drawing.Point(6, 86);
            m_lblRowType.Name = "m_lblRowType";
            m_lblRowType.Size = new System.Drawing.Size(60, 14);
            m_lblRowType.TabIndex = 89;
            m_lblRowType.Text = "Row type";
            // 
            // m_imageList
            // 
            this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
            this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imageList.Images.SetKeyName(0, "TableTemplate.bmp");
            // 
            // m_picRowTemplate
            // 
            this.m_picRowTemplate.Enabled = false;
            this.m_picRowTemplate.Image = ((System.Drawing.Image)(resources.GetObject("m_picRowTemplate.Image")));
            this.m_picRowTemplate.Location = new System.Drawing.Point(147, 141);
            this.m_picRowTemplate.Name = "m_picRowTemplate";
            this.m_picRowTemplate.Size = new System.Drawing.Size(16, 16);
            this.m_picRowTemplate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_picRowTemplate.TabIndex = 91;
            this.m_picRowTemplate.TabStop = false;
            this.m_picRowTemplate.Visible = false;
            // 
            // m_cmbColumnType
            // 
            this.m_cmbColumnType.DropDownHeight = 300;
            this.m_cmbColumnType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbColumnType.Enabled = false;
            this.m_cmbColumnType.FormattingEnabled = true;
            this.m_cmbColumnType.IntegralHeight = false;
            this.m_cmbColumnType.Location = new System.Drawing.Point(6, 51);
            this.m_cmbColumnType.MaxLength = 25;
            this.m_cmbColumnType.Name = "m_cmbColumnType";
            this.m_cmbColumnType.Size = new System.Drawing.Size(158, 22);
            this.m_cmbColumnType.TabIndex = 86;
            this.m_cmbColumnType.Tag = "TableType";
            this.m_cmbColumnType.SelectionChangeCommitted += new System.EventHandler(this.ColumnTypelist_SelectionChangeCommitted);
            // 
            // m_cmbRowType
            // 
            this.m_cmbRowType.DropDownHeight = 300;
            this.m_cmbRowType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbRowType.Enabled = false;
            this.m_cmbRowType.FormattingEnabled = true;
            this.m_cmbRowType.IntegralHeight = false;
            this.m_cmbRowType.Items.AddRange(new object[] {
            "List of available column types for selected Table Type"});
            this.m_cmbRowType.Location = new System.Drawing.Point(6, 106);
            this.m_cmbRowType.MaxLength = 25;
            this.m_cmbRowType.Name = "m_cmbRowType";
            this.m_cmbRowType.Size = new System.Drawing.Size(158, 22);
            this.m_cmbRowType.TabIndex = 87;
            this.m_cmbRowType.Tag = "ColumnType";
            this.m_cmbRowType.SelectionChangeCommitted += new System.EventHandler(this.RowTypelist_SelectionChangeCommitted);
            // 
            // m_txtKnowledgeCoachTag
            // 
            this.m_txtKnowledgeCoachTag.Location = new System.Drawing.Point(6, 185);
            this.m_txtKnowledgeCoachTag.Name = "m_txtKnowledgeCoachTag";
            this.m_txtKnowledgeCoachTag.Size = new System.Drawing.Size(158, 22);
            this.m_txtKnowledgeCoachTag.TabIndex = 101;
            this.m_txtKnowledgeCoachTag.TextChanged += new System.EventHandler(this.KnowledgeCoachTag_TextChanged);
            // 
            // m_lblKnowledgeCoachTag
            // 
            this.m_lblKnowledgeCoachTag.AutoSize = true;
            this.m_lblKnowledgeCoachTag.Location = new System.Drawing.Point(6, 168);
            this.m_lblKnowledgeCoachTag.Name = "m_lblKnowledgeCoachTag";
            this.m_lblKnowledgeCoachTag.Size = new System.Drawing.Size(130, 14);
            this.m_lblKnowledgeCoachTag.TabIndex = 100;
            this.m_lblKnowledgeCoachTag.Text = "Knowledge Coach Tag";
            // 
            // ColumnRowProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "ColumnRowProperties";
            this.Size = new System.Drawing.Size(265, 226);
            this.m_PaneCake.ResumeLayout(false);
            this.m_PaneCake.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_picRowTemplate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region class members

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList m_imageList;
        private System.Windows.Forms.PictureBox m_picRowTemplate;
        private System.Windows.Forms.ComboBox m_cmbColumnType;
        private System.Windows.Forms.ComboBox m_cmbRowType;
        private System.Windows.Forms.TextBox m_txtKnowledgeCoachTag;
        private System.Windows.Forms.Label m_lblKnowledgeCoachTag;
        /// <summary>
        /// Holds the values loaded from the selection; InitializeControl refills it, DoChangesExist
        /// compares the inputs against it and Apply saves through it.
        /// </summary>
        private Galdalin.TorreZa.Word.BusinessLogic.ColumnRowProperties m_columnrowProperties;

        #endregion

        #region constructor

        public ColumnRowProperties()
        {
            using (FunctionTimer functiontimer = new FunctionTimer(5u))
            {
                try
                {
                    m_PreferredHeight = 170;
                    InitializeComponent();
                    // The business-logic object starts empty here and is filled from the selection
                    // only in InitializeControl.
                    m_columnrowProperties = new Galdalin.TorreZa.Word.BusinessLogic.ColumnRowProperties();
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        #endregion

        #region public instance methods

        protected override void InitializeControl()
        {
            using (FunctionTimer functiontimer = new FunctionTimer(5u))
            {
                try
                {
                    base.InitializeControl();

                    // Clearing selections, tag text and enabled states first means a selection
                    // that fits none of the branches below leaves every input empty and disabled.
                    this.m_cmbColumnType.SelectedIndex = -1;
                    this.m_cmbRowType.SelectedIndex = -1;
                    this.m_txtKnowledgeCoachTag.Text = "";

                    m_cmbColumnType.Enabled = false;
                    m_cmbRowType.Enabled = false;
                    this.m_txtKnowledgeCoachTag.Enabled = false;

                    // This snapshot of the current Word selection drives both the loaded values
                    // and which inputs get enabled.
                    SelectionSnapshot snapshot = new SelectionSnapshot();
                    m_columnrowProperties.Initialize(snapshot);

                    m_cmbColumnType.DataSource = m_columnrowProperties.ColumnTypeList;
                    // FindStringExact returns -1 when the loaded name is not in the bound list,
                    // which leaves the combo with no selection.
                    m_cmbColumnType.SelectedIndex = m_cmbColumnType.FindStringExact(m_columnrowProperties.ColumnTypeName);

                    m_cmbRowType.DataSource = m_columnrowProperties.RowTypeList;
                    m_cmbRowType.SelectedIndex = m_cmbRowType.FindStringExact(m_columnrowProperties.RowTypeName);

                    // Inputs are enabled only for a selection inside a tagged table; entire-row
                    // selections are checked before column selections, so at most one combo is
                    // ever enabled.
                    if (snapshot.OverviewSelectionType == OverviewSelectionType.InsideTable && snapshot.HasTaggedTable)
                    {
                        if (snapshot.STRowSelectionType == RowSelectionType.SingleRowEntire ||
                            snapshot.STRowSelectionType == RowSelectionType.MultiRowsEntire)
                        {
                            // The row-type combo stays disabled when its list holds nothing but
                            // Mixed, since there is no other choice to offer.
                            if (m_columnrowProperties.RowTypeList.Count != 1 ||
                                (RowType)m_columnrowProperties.RowTypeList[0] != RowType.Mixed)
                            {
                                m_cmbRowType.Enabled = true;
                            }
                            // The tag box is editable only for a single entire row; for several
                            // rows it stays empty and disabled.
                            if (snapshot.STRowSelectionType == RowSelectionType.SingleRowEntire)
                            {
                                this.m_txtKnowledgeCoachTag.Enabled = true;
                                this.m_txtKnowledgeCoachTag.Text = m_columnrowProperties.RowKnowledgeCoachTag;
                            }
                        }
                        else if (snapshot.STColumnSelectionType == ColumnSelectionType.SingleColumnEntire ||
                            snapshot.STColumnSelectionType == ColumnSelectionType.SingleColumnPartial)
                        {
                            // Entire and partial single-column selections both enable the column
                            // type and the column's tag.
                            m_cmbColumnType.Enabled = true;
                            this.m_txtKnowledgeCoachTag.Enabled = true;
                            this.m_txtKnowledgeCoachTag.Text = m_columnrowProperties.ColumnKnowledgeCoachTag;
                        }
                    }
                    // Setting the tag text above may already have raised TextChanged; this call
                    // sets the flag once every input holds its final state, so it normally reads
                    // false right after loading.
                    ChangesExist = DoChangesExist();
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        public override void Apply()
        {
            using (FunctionTimer functiontimer = new FunctionTimer())
            {
                try
                {
                    // Word screen updating stays off while saving and reinitializing, and is
                    // restored when the using block disposes the setting.
                    using (new WordScreenUpdating(TempSetting.OffNow_RestoreWhenDisposed))
                    {
                        // The column path is tested first, but InitializeControl never enables
                        // both combos, so the path taken follows the selection.
                        if (m_cmbColumnType.Enabled == true)
                        {
                            // A null SelectedValue, as when no item is selected, falls back to the
                            // loaded column type name, so only the tag changes.
                            m_columnrowProperties.SaveColumnProperties(m_cmbColumnType.SelectedValue != null ? m_cmbColumnType.SelectedValue.ToString() : m_columnrowProperties.ColumnTypeName, this.m_txtKnowledgeCoachTag.Text);
                        }
                        else if (m_cmbRowType.Enabled == true)
                        {
                            m_columnrowProperties.SaveRowProperties(m_cmbRowType.SelectedValue.ToString(), this.m_txtKnowledgeCoachTag.Text);
                        }
                        // Reloading from the selection refreshes the lists, the enabled inputs and
                        // the change flag from the saved values.
                        this.InitializeControl();
                        this.Focus();
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    // Errors are shown to the user here instead of being rethrown.
                    WordMessageBox.ShowError(e.Message);
                }
            }
        }

        /// <summary>
        /// Returns true when an enabled input differs from the loaded values; e.g. with loaded
        /// column type A and tag T, choosing B or typing T2 gives true, while restoring A and T
        /// gives false.
        /// </summary>
        private bool DoChangesExist()
        {
            using (FunctionTimer functiontimer = new FunctionTimer())
            {
                try
                {
                    if (m_cmbColumnType.Enabled == true)
                    {
                        // Compared by displayed text, so a column combo showing Mixed reports no
                        // change at once, even if the tag was edited.
                        if (this.m_cmbColumnType.Text == ColumnType.Mixed.ToString())
                            return false;

                        // A null SelectedValue is not treated as a type change.
                        if (m_cmbColumnType.SelectedValue != null && m_cmbColumnType.SelectedValue.ToString() != m_columnrowProperties.ColumnTypeName)
                            return true;
                        if (this.m_txtKnowledgeCoachTag.Text != m_columnrowProperties.ColumnKnowledgeCoachTag)
                            return true;
                    }
                    // This is not an else, but InitializeControl enables at most one combo, so
                    // only one of the two blocks ever runs its checks.
                    if (m_cmbRowType.Enabled == true)
                    {

                        if (this.m_cmbRowType.Text == RowType.Mixed.ToString())
                            return false;
                        
                        if (m_cmbRowType.SelectedValue != null && m_cmbRowType.SelectedValue.ToString() != m_columnrowProperties.RowTypeName)
                            return true;
                        // The row tag counts only while its box is enabled, which happens only for
                        // a single entire row.
                        if (this.m_txtKnowledgeCoachTag.Enabled && this.m_txtKnowledgeCoachTag.Text != m_columnrowProperties.RowKnowledgeCoachTag)
                            return true;
                    }
                    return false;
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Recomputes the change flag after the user commits a new column type, showing any error
        /// instead of letting it leave the UI event.
        /// </summary>
        private void ColumnTypelist_SelectionChangeCommitted(object sender, EventArgs e)
        {
            using (FunctionTimer functiontimer = new FunctionTimer())
            {
                try
                {
                    ChangesExist = DoChangesExist();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    WordMessageBox.ShowError(ex.Message);
                }                
            }
        }

        /// <summary>
        /// Same as the column handler, for a committed row-type choice.
        /// </summary>
        private void RowTypelist_SelectionChangeCommitted(object sender, EventArgs e)
        {
            using (FunctionTimer functiontimer = new FunctionTimer())
            {
                try
                {
                    ChangesExist = DoChangesExist();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    WordMessageBox.ShowError(ex.Message);
                }                
            }            
        }   

        /// <summary>
        /// Also fires when InitializeControl sets the tag text, so the flag is recomputed during
        /// loading as well as on typing.
        /// </summary>
        private void KnowledgeCoachTag_TextChanged(object sender, EventArgs e)
        {
            using (FunctionTimer functiontimer = new FunctionTimer())
            {
                try
                {
                    ChangesExist = DoChangesExist();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    WordMessageBox.ShowError(ex.Message);
                }
            }
        }

        #endregion

    }
}
