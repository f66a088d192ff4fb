using System;

namespace Galdalin.TorreZa.Word.UserInterface
{
    public class TableProperties: BaseControl
    {
        #region Designer code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        ///<summary>
        ///    Releases the unmanaged resources used by the System.Windows.Forms.Control and optionally releases the managed resources. 
        /// </summary>

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
                components.Dispose();

            base.Dispose( disposing );
        }

        /// <summary>
        /// This method is used by the Windows Designer.
        /// It can be modified using Code Editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableProperties));
            this.m_imageList = new System.Windows.Forms.ImageList(this.components);
            this.m_picTableTemplate = new System.Windows.Forms.PictureBox();
            this.m_picColumnTemplate = new System.Windows.Forms.PictureBox();
            this.m_cmbTableType = new System.Windows.Forms.ComboBox();
            this.m_btnAutoTag = new System.Windows.Forms.Button();
            this.m_cmbTableAppliesTo = new System.Windows.Forms.ComboBox();
            this.panelTablePropScrollableArea = new System.Windows.Forms.Panel();
            this.m_txtKnowledgeCoachTag = new System.Windows.Forms.TextBox();
            this.m_lblKnowledgeCoachTag = new System.Windows.Forms.Label();
            System.Windows.Forms.Label m_lblTableType;
            System.Windows.Forms.Label m_lblTableAppliesTo;
            System.Windows.Forms.Label m_lblApplyTableTemplate;
            System.Windows.Forms.Label m_lblApplyColumnTemplate;
            m_lblTableType = new System.Windows.Forms.Label();
            m_lblTableAppliesTo = new System.Windows.Forms.Label();
            m_lblApplyTableTemplate = new System.Windows.Forms.Label();
            m_lblApplyColumnTemplate = new System.Windows.Forms.Label();
            this.m_PaneCake.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTableTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picColumnTemplate)).BeginInit();
            this.panelTablePropScrollableArea.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_imageList
            // 
            this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
            this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imageList.Images.SetKeyName(0, "TableTemplate.bmp");
            // 
            // m_PaneCake
            // 
            this.m_PaneCake.Controls.Add(this.panelTablePropScrollableArea);
            this.m_PaneCake.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_PaneCake.Size = new System.Drawing.Size(256, 241);
            this.m_PaneCake.Text = "Table Properties";
            // 
            // m_lblTableType
            // 
            m_lblTableType.AutoSize = true;
            m_lblTableType.BackColor = System.Drawing.Color.Transparent;
            m_lblTableType.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_lblTableType.Location = new System.Drawing.Point(3, 0);
            m_lblTableType.Name = "m_lblTableType";
            m_lblTableType.Size = new System.Drawing.Size(66, 14);
            m_lblTableType.TabIndex = 93;
            m_lblTableType.Text = "Table type";
            // 
            // m_lblTableAppliesTo
            // 
            m_lblTableAppliesTo.AutoSize = true;
            m_lblTableAppliesTo.BackColor = System.Drawing.Color.Transparent;
            m_lblTableAppliesTo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_lblTableAppliesTo.Location = new System.Drawing.Point(3, 55);
            m_lblTableAppliesTo.Name = "m_lblTableAppliesTo";
            m_lblTableAppliesTo.Size = new System.Drawing.Size(97, 14);
            m_lblTableAppliesTo.TabIndex = 94;
            m_lblTableAppliesTo.Text = "Table applies to:";
            // 
            // m_lblApplyTableTemplate
            // 
            m_lblApplyTableTemplate.AutoSize = true;
            m_lblApplyTableTemplate.BackColor = System.Drawing.Color.Transparent;
            m_lblApplyTableTemplate.Enabled = false;
            m_lblApplyTableTemplate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_lblApplyTableTemplate.Location = new System.Drawing.Point(3, 110);
            m_lblApplyTableTemplate.Name = "m_lblApplyTableTemplate";
            m_lblApplyTableTemplate.Size = new System.Drawing.Size(121, 14);
            m_lblApplyTableTemplate.TabIndex = 95;
            m_lblApplyTableTemplate.Text = "Apply table template";
            m_lblApplyTableTemplate.Visible = false;
            // 
            // m_lblApplyColumnTemplate
            // 
            m_lblApplyColumnTemplate.AutoSize = true;
            m_lblApplyColumnTemplate.BackColor = System.Drawing.Color.Transparent;
            m_lblApplyColumnTemplate.Enabled = false;
            m_lblApplyColumnTemplate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_lblApplyColumnTemplate.Location = new System.Drawing.Point(3, 137);
            m_lblApplyColumnTemplate.Name = "m_lblApplyColumnTemplate";
            m_lblApplyColumnTemplate.Size = new System.Drawing.Size(133, 14);
            m_lblApplyColumnTemplate.TabIndex = 96;
            m_lblApplyColumnTemplate.Text = "Apply column template";
            m_lblApplyColumnTemplate.Visible = false;
            // 
            // m_picTableTemplate
            // 
            this.m_picTableTemplate.Enabled = false;
            this.m_picTableTemplate.Image = ((System.Drawing.Image)(resources.GetObject("m_picTableTemplate.Image")));
            this.m_picTableTemplate.Location = new System.Drawing.Point(147, 110);
            this.m_picTableTemplate.Name = "m_picTableTemplate";
            this.m_picTableTemplate.Size = new System.Drawing.Size(16, 16);
            this.m_picTableTemplate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_picTableTemplate.TabIndex = 97;
            this.m_picTableTemplate.TabStop = false;
            this.m_picTableTemplate.Visible = false;
            // 
            // m_picColumnTemplate
            // 
            this.m_picColumnTemplate.Enabled = false;
            this.m_picColumnTemplate.Image = ((System.Drawing.Image)(resources.GetObject("m_picColumnTemplate.Image")));
            this.m_picColumnTemplate.Location = new System.Drawing.Point(147, 138);
            this.m_picColumnTemplate.Name = "m_picColumnTemplate";
            this.m_picColumnTemplate.Size = new System.Drawing.Size(16, 16);
            this.m_picColumnTemplate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_picColumnTemplate.TabIndex = 89;
            this.m_picColumnTemplate.TabStop = false;
            this.m_picColumnTemplate.Visible = false;
            // 
            // m_cmbTableType
            // 
            this.m_cmbTableType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbTableType.Enabled = false;
            this.m_cmbTableType.FormattingEnabled = true;
            this.m_cmbTableType.Location = new System.Drawing.Point(6, 20);
            this.m_cmbTableType.MaxLength = 25;
            this.m_cmbTableType.Name = "m_cmbTableType";
            this.m_cmbTableType.Size = new System.Drawing.Size(158, 22);
            this.m_cmbTableType.TabIndex = 90;
            this.m_cmbTableType.Tag = "TableType";
            this.m_cmbTableType.SelectionChangeCommitted += new System.EventHandler(this.TableTypelist_SelectionChangeCommitted);
            // 
            // m_btnAutoTag
            // 
            this.m_btnAutoTag.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.m_btnAutoTag.Enabled = false;
            this.m_btnAutoTag.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_btnAutoTag.Location = new System.Drawing.Point(170, 18);
            this.m_btnAutoTag.Name = "m_btnAutoTag";
            this.m_btnAutoTag.Size = new System.Drawing.Size(75, 24);
            this.m_btnAutoTag.TabIndex = 92;
            this.m_btnAutoTag.Text = "A&uto Tag";
            this.m_btnAutoTag.UseVisualStyleBackColor = false;
            this.m_btnAutoTag.Visible = false;
            // 
            // m_cmbTableAppliesTo
            // 
            this.m_cmbTableAppliesTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbTableAppliesTo.Enabled = false;
            this.m_cmbTableAppliesTo.FormattingEnabled = true;
            this.m_cmbTableAppliesTo.Location = new System.Drawing.Point(6, 75);
            this.m_cmbTableAppliesTo.MaxLength = 25;
            this.m_cmbTableAppliesTo.Name = "m_cmbTableAppliesTo";
            this.m_cmbTableAppliesTo.Size = new System.Drawing.Size(158, 22);
            this.m_cmbTableAppliesTo.TabIndex = 91;
            this.m_cmbTableAppliesTo.Tag = "TableAppliesTo";
            this.m_cmbTableAppliesTo.SelectionChangeCommitted += new System.EventHandler(this.TableAppliesToList_SelectionChangeCommitted);
            // 
            // panelTablePropScrollableArea
            // 
            this.panelTablePropScrollableArea.AutoScroll = true;
            this.panelTablePropScrollableArea.Controls.Add(this.m_txtKnowledgeCoachTag);
            this.panelTablePropScrollableArea.Controls.Add(this.m_lblKnowledgeCoachTag);
            this.panelTablePropScrollableArea.Controls.Add(this.m_btnAutoTag);
            this.panelTablePropScrollableArea.Controls.Add(m_lblTableType);
            this.panelTablePropScrollableArea.Controls.Add(this.m_picTableTemplate);
            this.panelTablePropScrollableArea.Controls.Add(this.m_cmbTableAppliesTo);
            this.panelTablePropScrollableArea.Controls.Add(this.m_picColumnTemplate);
            this.panelTablePropScrollableArea.Controls.Add(m_lblTableAppliesTo);
            this.panelTablePropScrollableArea.Controls.Add(m_lblApplyColumnTemplate);
            this.panelTablePropScrollableArea.Controls.Add(m_lblApplyTableTemplate);
            this.panelTablePropScrollableArea.Controls.Add(this.m_cmbTableType);
            this.panelTablePropScrollableArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTablePropScrollableArea.Location = new System.Drawing.Point(0, 31);
            this.panelTablePropScrollableArea.Name = "panelTablePropScrollableArea";
            this.panelTablePropScrollableArea.Size = new System.Drawing.Size(256, 210);
            this.panelTablePropScrollableArea.TabIndex = 98;
            // 
            // m_txtKnowledgeCoachTag
            // 
            this.m_txtKnowledgeCoachTag.Location = new System.Drawing.Point(6, 181);
            this.m_txtKnowledgeCoachTag.Name = "m_txtKnowledgeCoachTag";
            this.m_txtKnowledgeCoachTag.Size = new System.Drawing.Size(158, 22);
            this.m_txtKnowledgeCoachTag.TabIndex = 99;
            this.m_txtKnowledgeCoachTag.TextChanged += new System.EventHandler(this.KnowledgeCoachTable_TextChanged);
            // 
            // m_lblKnowledgeCoachTag
            // 
            this.m_lblKnowledgeCoachTag.AutoSize = true;
            this.m_lblKnowledgeCoachTag.Location = new System.Drawing.Point(3, 164);
            this.m_lblKnowledgeCoachTag.Name = "m_lblKnowledgeCoachTag";
            this.m_lblKnowledgeCoachTag.Size = new System.Drawing.Size(130, 14);
            this.m_lblKnowledgeCoachTag.TabIndex = 98;
            this.m_lblKnowledgeCoachTag.Text = "Knowledge Coach Tag";
            // 
            // TableProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScroll = false;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "TableProperties";
            this.Size = new System.Drawing.Size(256, 241);
            this.m_PaneCake.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_picTableTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picColumnTemplate)).EndInit();
            this.panelTablePropScrollableArea.ResumeLayout(false);
            this.panelTablePropScrollableArea.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.ImageList m_imageList;
        private System.Windows.Forms.PictureBox m_picTableTemplate;
        private System.Windows.Forms.PictureBox m_picColumnTemplate;
        private System.Windows.Forms.ComboBox m_cmbTableType;
        private System.Windows.Forms.Button m_btnAutoTag;
        private System.Windows.Forms.ComboBox m_cmbTableAppliesTo;
        private System.Windows.Forms.Panel panelTablePropScrollableArea;
        private System.Windows.Forms.Label m_lblKnowledgeCoachTag;
        private System.Windows.Forms.TextBox m_txtKnowledgeCoachTag;
        private BusinessLogic.TableProperties m_TablePropertiesBL;

        #region Private Methods

        /// <summary>
        /// Constructor.
        /// </summary>
        public TableProperties()
        {
            try
            {
                this.m_PreferredHeight = 200;

                // Required for Windows.Forms Class Composition Designer support 
                this.InitializeComponent();
                m_TablePropertiesBL = new BusinessLogic.TableProperties();
            }
            catch (Exception ex)
            {
                CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Initialize all the controls.
        /// </summary>
        protected override void InitializeControl()
        {
            try
            {
                base.InitializeControl();

                m_cmbTableType.Enabled = false;
                m_cmbTableAppliesTo.Enabled = false;
                m_txtKnowledgeCoachTag.Enabled = false;

                m_cmbTableType.SelectedIndex = -1;
                m_cmbTableAppliesTo.SelectedIndex = -1;
                m_txtKnowledgeCoachTag.Text = "";

                BusinessLogic.SelectionSnapshot selectionSnapshot =
                    new BusinessLogic.SelectionSnapshot();

                m_TablePropertiesBL.Initialize(selectionSnapshot);

                m_cmbTableType.DataSource = m_TablePropertiesBL.TableTypeList;
                m_cmbTableType.SelectedIndex = m_cmbTableType.FindStringExact(
                                            m_TablePropertiesBL.TableType);

                m_cmbTableAppliesTo.DataSource = m_TablePropertiesBL.TableAppliesToList;
                m_cmbTableAppliesTo.SelectedIndex = m_cmbTableAppliesTo.FindStringExact(
                                            m_TablePropertiesBL.TableAppliesTo);

                m_txtKnowledgeCoachTag.Text = m_TablePropertiesBL.KnowledgeCoachTag;

                if (selectionSnapshot.STTableSelectionType == 
                    BusinessLogic.TableSelectionType.SingleTableEntire ||
                    selectionSnapshot.UntaggedTableSelectionType == 
                    BusinessLogic.TableSelectionType.SingleTableEntire)
                {
                    m_cmbTableType.Enabled = true;
                    m_txtKnowledgeCoachTag.Enabled = true;
                    m_cmbTableAppliesTo.Enabled = (m_cmbTableType.SelectedIndex != -1);
                }

                ChangesExist = DoChangesExist();
            }
            catch (Exception ex)
            {
                CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Save the changes done.
        /// </summary>
        public override void Apply()
        {
            using (CommonLibrary.Tracing.FunctionTimer timer = new CommonLibrary.Tracing.FunctionTimer())
            {
                try
                {
                    // An untagged table takes no tag until a table type is chosen.
                    if (m_cmbTableType.SelectedValue == null && m_TablePropertiesBL.TableType == String.Empty)
                    {
                        Common.WordMessageBox.ShowError(Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_ManualTagging_SelectTableType);
                        return;
                    }

                    using (TorreZa.Word.Common.WordScreenUpdating doDisableWhileNoTempSettings = 
                        new TorreZa.Word.Common.WordScreenUpdating(
                            Common.TempSetting.OffNow_RestoreWhenDisposed))
                    {
                        m_TablePropertiesBL.SaveTableProperties(
                            m_cmbTableType.SelectedValue != null
                                ? m_cmbTableType.SelectedValue.ToString() : m_TablePropertiesBL.TableType,
                            m_cmbTableAppliesTo.SelectedValue != null
                                ? m_cmbTableAppliesTo.SelectedValue.ToString() : m_TablePropertiesBL.TableAppliesTo, 
                            m_txtKnowledgeCoachTag.Text);

                        this.InitializeControl();
                        this.Focus();
                    }
                }
                catch (Exception ex)
                {
                    CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    Common.WordMessageBox.ShowError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Verify for any change in the data
        /// </summary>
        /// <returns></returns>
        private bool DoChangesExist()
        {
            using (CommonLibrary.Tracing.FunctionTimer timer = new CommonLibrary.Tracing.FunctionTimer())
            {
                try
                {
                    if (m_cmbTableType.Enabled)
                    {
                        if (m_cmbTableType != null && m_cmbTableType.SelectedValue != null
                            && m_cmbTableType.SelectedValue.ToString() != m_TablePropertiesBL.TableType)
                            return true;

                        if (m_cmbTableAppliesTo != null && m_cmbTableAppliesTo.SelectedValue != null
                            && m_cmbTableAppliesTo.SelectedValue.ToString() != m_TablePropertiesBL.TableAppliesTo)
                            return true;

                        if (m_txtKnowledgeCoachTag != null 
                            && m_txtKnowledgeCoachTag.Text != m_TablePropertiesBL.KnowledgeCoachTag)
                            return true;
                    }

                    return false;
                }
                catch (Exception ex)
                {
                    CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        #endregion

        #region Event Handlers

        private void TableTypelist_SelectionChangeCommitted(object sender, EventArgs e)
        {
            using (CommonLibrary.Tracing.FunctionTimer timer = new CommonLibrary.Tracing.FunctionTimer())
            {
                try
                {
                    //enable 'Table Applies to' list if 'Table Type' value is changed
                    if (m_cmbTableType.SelectedIndex != -1)
                    {
                        m_cmbTableAppliesTo.Enabled = true;

                        //default 'Table Applies to' to 'Both Modules' if nothing is selected yet
                        if (m_cmbTableAppliesTo.SelectedIndex == -1)
                            m_cmbTableAppliesTo.SelectedIndex =
                                m_cmbTableAppliesTo.FindStringExact("Both Modules");
                    }

                    ChangesExist = DoChangesExist();
                }
                catch (Exception ex)
                {
                    CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    Common.WordMessageBox.ShowError(ex.Message);
                }
            }
        }

        private void TableAppliesToList_SelectionChangeCommitted(object sender, EventArgs e)
        {
            using (CommonLibrary.Tracing.FunctionTimer timer = new CommonLibrary.Tracing.FunctionTimer())
            {
                try
                {
                    ChangesExist = DoChangesExist();
                }
                catch (Exception ex)
                {
                    CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    Common.WordMessageBox.ShowError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Verify if the data has been changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KnowledgeCoachTable_TextChanged(object sender, EventArgs e)
        {
            using (CommonLibrary.Tracing.FunctionTimer timer = new CommonLibrary.Tracing.FunctionTimer())
            {
                try
                {
                    ChangesExist = DoChangesExist();
                }
                catch (Exception ex)
                {
                    CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    Common.WordMessageBox.ShowError(ex.Message);
                }
            }
        }
        #endregion
    }
}
