/*
 * Dialog that lets the user add one custom answer for a table cell and saves it. The caller passes
 * the binder, workpaper, table, row and cell ids to the constructor and must then set OptionList,
 * whose setter pulls out the options already marked as customized. Pressing Add checks the text
 * against every option, adds a new customized OptionData to that subset, and sends the whole
 * subset, serialized, to ClientServices.SetCustomAnswerList. Add and Cancel both raise
 * OnOkClicked, with true and false respectively, before closing.
 */
using System;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Services;

namespace Galdalin.KnowledgeCoach.ControlLibrary
{
    public partial class CustomAnswer : Form
    {
        #region private members
        /// <summary>
        /// Copied from the constructor; btnOK_Click passes the binder, workpaper, table, row and
        /// cell ids to SetCustomAnswerList to say where the list is stored.
        /// </summary>
        string m_BinderId;
        string m_TitleId;
        string m_WorkpaperInstanceId;
        string m_TableId;
        string m_RowId;
        string m_CellId;
        #endregion

        #region Properties
        public string OtherDescription { get; set; }
        public Keys SelectedKey { get; set; }
        /// <summary>
        /// New Custom Added in this form
        /// </summary>
        OptionDataList m_CustomOptionList { get; set; }
        OptionDataList m_OptionList { get; set; }
        public OptionData CustomData { get; set; }
        public OptionDataList OptionList
        {
            get
            {
                return m_OptionList;
            }
            set
            {
                m_OptionList = value;
                // The customized subset is computed here, so options added to the list after
                // assignment are not seen by Add.
                m_CustomOptionList = GetCustomDataList();
            }
        }
        #endregion

        public CustomAnswer(string otherDesc, string binderId, string titleId, string workpaperInstanceId, string tableId, string rowId, string cellId)
        {
            InitializeComponent();
            SetControlText();
            this.TopMost = true;
            Deactivate += new EventHandler(CustomAnswer_Deactivate);
            this.txtCustomValue.Text = OtherDescription = otherDesc;
            m_BinderId = binderId;
            m_TitleId = titleId;
            m_WorkpaperInstanceId = workpaperInstanceId;
            m_TableId = tableId;
            m_RowId = rowId;
            m_CellId = cellId;
            // Runs after the text is set, so even if TextChanged enabled Add, it starts disabled
            // when otherDesc is not blank and is enabled again by the next non-blank edit.
            btnOK.Enabled = false;
        }

        private void SetControlText()
        {
            this.lblOther.Text = ResourceHelper.GetString("Cntl_Custom_Value");
            btnOK.Text = ResourceHelper.GetString("Cntl_Add_Text");
            btnCancel.Text = ResourceHelper.GetString("Cntl_Cancel_Text");
            this.Text = ResourceHelper.GetString("Cntl_Add_Custom_Value");
        }

        void CustomAnswer_Deactivate(object sender, EventArgs e)
        {
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (ValidateUserInput())
                {
                    // GetCustomDataList yields null if OptionList was never set, so a fresh list
                    // is started.
                    if (m_CustomOptionList == null)
                    {
                        m_CustomOptionList = new OptionDataList();
                    }
                    CustomData = new OptionData(txtCustomValue.Text);
                    CustomData.IsCustomized = true;
                    // Null here means no custom entry has this text yet, so the new option is
                    // appended.
                    if (m_CustomOptionList[CustomData.Text] == null)
                    {
                        m_CustomOptionList.Add(CustomData);
                    }
                    else
                    {
                        m_CustomOptionList[CustomData.Text].Text = CustomData.Text;
                    }

                    // The whole customized subset is serialized and stored, so earlier custom
                    // answers are sent again along with the new one.
                    ClientServices.SetCustomAnswerList(m_BinderId, m_WorkpaperInstanceId, m_TableId, m_RowId, m_CellId,
                                                                       m_CustomOptionList.SerializeCustomList().ToString());
                    if (OnOkClicked != null)
                    {
                        OnOkClicked(true);
                    }
                    this.Close();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Keeps the same OptionData objects whose IsCustomized is true. A null m_OptionList makes
        /// the foreach throw; that is traced and null is returned.
        /// </summary>
        private OptionDataList GetCustomDataList()
        {
            try
            {
                OptionDataList customOptionDataList = new OptionDataList();
                foreach (OptionData item in m_OptionList)
                {
                    if (item.IsCustomized)
                    {
                        customOptionDataList.Add(item);
                    }
                }
                return customOptionDataList;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Rejects blank text and text equal to any existing option, ignoring case and outer
        /// spaces, so ' yes ' clashes with 'Yes'. It shows a message and puts focus back in the
        /// box; any exception, such as a null OptionList, is traced and counts as invalid.
        /// </summary>
        private bool ValidateUserInput()
        {
            try
            {
                if (txtCustomValue.Text.Trim() == string.Empty)
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_Custom_Empty_Value"));
                    txtCustomValue.Focus();
                    return false;
                }
                foreach (OptionData item in OptionList)
                {
                    if (item.Text.Trim().ToUpper() == txtCustomValue.Text.Trim().ToUpper())
                    {
                        MessageBox.Show(string.Format(ResourceHelper.GetString("Msg_Custom_Exists"), 
                            txtCustomValue.Text),ResourceHelper.GetMessageCaption());
                        txtCustomValue.SelectAll();
                        txtCustomValue.Focus();
                        return false;
                    }
                }

                return true;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            return false;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Set before closing so a caller using ShowDialog sees Cancel.
                this.DialogResult = DialogResult.Cancel;
                if (OnOkClicked != null)
                {
                    OnOkClicked(false);
                }
                this.Close();
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        private void txtComment_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Whitespace-only text counts as empty, matching the first check in
                // ValidateUserInput.
                if (txtCustomValue.Text.Trim() == string.Empty)
                {
                    btnOK.Enabled = false;
                }
                else
                {
                    btnOK.Enabled = true;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Raised with true after a value is saved and false on Cancel; closing the window any
        /// other way raises nothing.
        /// </summary>
        public event OkClicked OnOkClicked;
    }
}
