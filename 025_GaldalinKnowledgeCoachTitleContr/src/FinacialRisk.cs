/*
 * Provides a user control for entering or editing a risk record (name, description, planned
 * response, Significant and Fraud types, and the workpaper it was identified in) and sending it
 * back through ClientServices. SetRiskDetailData copies a RiskDetail into the controls and fills
 * empty text fields with a grey placeholder. GetRiskDetailData copies the controls back and turns
 * placeholders into empty strings, and the RiskDetailData property runs these two on get and set.
 * Every text or check change reruns RequiredFieldValidation(false), which sets
 * isAllRequiredFieldsContainsValue, and that flag drives the Save button. The parameterless
 * constructor creates no controls, so the members here rely on the IInfoToRiskPane constructor
 * having run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Galdalin.CommonControls;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.PersistentBDS;
using Galdalin.KnowledgeCoach.Services;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    public partial class FinacialRisk : System.Windows.Forms.UserControl, IRiskUserControl
    {
        /// <summary>
        /// Win32 message codes for key-down and system key-down (a key pressed with Alt held).
        /// ProcessCmdKey only reacts to its shortcuts when the message is one of these two.
        /// </summary>
        private const int WM_KEYDOWN = 0x100;
        private const int WM_SYSKEYDOWN = 0x104;

        /// <summary>
        /// Host pane that supplies the binder ID, working title ID, workpaper instance IDs, binder
        /// type and risk type. Loading, validation and saving all read from it.
        /// </summary>
        private IInfoToRiskPane m_InfoToRiskPane;
        /// <summary>
        /// The risk being shown. GetRiskDetailData writes the controls into it, SetRiskDetailData
        /// reads it into the controls, and ResetRiskDetail replaces it with a new empty RiskDetail.
        /// </summary>
        private RiskDetail m_RiskDetailData;
        private List<AuditAreaData> selectedAuditArea;
        /// <summary>
        /// True when the control shows an existing risk. It changes the Significant default, the
        /// Save button's starting state, whether the name box is enabled, how IsValueChanged
        /// compares values, and whether Save checks rights on the linked audit program.
        /// </summary>
        private bool m_EditMode = false;
        private OptionDataList optionList = new OptionDataList();
        private OptionDataList relevantAssertionsList = new OptionDataList();
        /// <summary>
        /// Name as last loaded from a risk with a non-blank name. In edit mode Save passes it to
        /// the linked-audit-program editor check, because the text box may already hold a renamed
        /// value. Loading a risk with a blank name does not clear it.
        /// </summary>
        private string m_OldRiskName = string.Empty;
        /// <summary>
        /// Binder workpaper whose instance ID matches the pane's working workpaper.
        /// PopulateWorkpaperList sets it when it rebuilds the combo, and it is the default
        /// workpaper selection.
        /// </summary>
        private BaseWorkpaperDefinition m_OwnerWorkpaperDefinition = null;
        /// <summary>
        /// Result of the last RequiredFieldValidation run. It is false while the name or
        /// description is empty or the placeholder, or while neither type box is checked, and the
        /// Save button is enabled from it.
        /// </summary>
        private bool isAllRequiredFieldsContainsValue = false;

        #region Events

        /// <summary>
        /// Raised with the current edit-mode flag after a successful save and with false after
        /// cancel.
        /// </summary>
        public event EnableDisableRiskDeleteButton OnEnableDisableRiskDeleteButton;
        /// <summary>
        /// Raised after a risk has been saved and the form reset.
        /// </summary>
        public event Galdalin.KnowledgeCoach.Interface.RiskAdded OnRiskAdded;

        #endregion

        /// <summary>
        /// Builds no child controls, because only the other constructor calls InitializeComponent.
        /// </summary>
        public FinacialRisk()
        {

        }

        /// <summary>
        /// Order matters here. Controls are built before the extra name handlers are attached and
        /// captions are localized, and m_InfoToRiskPane is set before SetRiskDetailData, which
        /// reads RiskType and the binder IDs from it. Loading a fresh RiskDetail with edit mode off
        /// shows placeholders and checks Significant.
        /// </summary>
        public FinacialRisk(IInfoToRiskPane infoToRiskPane)
        {
            using (new FunctionTimer())
            {
                try
                {
                    InitializeComponent();
                    // txtName gets these handlers on top of the shared designer ones, so every
                    // name edit runs both txtBox_TextChanged and then txtName_TextChanged.
                    this.txtName.KeyPress += new KeyPressEventHandler(txtName_KeyPress);
                    this.txtName.TextChanged += new EventHandler(txtName_TextChanged);
                    SetControlText();
                    m_InfoToRiskPane = infoToRiskPane;
                    m_EditMode = false;
                    m_RiskDetailData = new RiskDetail();
                    SetRiskDetailData();
                    // SetRiskDetailData has just set btnSave from IsEditMode, and this line
                    // overrides that with the validation flag. The TextChanged events raised while
                    // the placeholders were filled have already run
                    // RequiredFieldValidation(false), so for a new risk the flag is false and Save
                    // starts disabled.
                    this.btnSave.Enabled = this.isAllRequiredFieldsContainsValue;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Replaces the designer captions with resource strings. The three leading spaces on the
        /// label captions leave room for the image the designer places at the top-left of those
        /// labels.
        /// </summary>
        private void SetControlText()
        {
            this.lblWorkpaper.Text = ResourceHelper.GetString("Cntl_WP_Identified");
            this.lblPlannedResponse.Text = ResourceHelper.GetString("Cntl_Planned_Over_Res");
            // The check box captions, trimmed and with '&' removed, are the strings stored in
            // RiskDetail.Types. Changing these resources therefore changes which stored risks
            // match each box.
            this.chkFraudRisk.Text = ResourceHelper.GetString("Cntl_Fraud");
            this.chkSignificantRisk.Text = ResourceHelper.GetString("Cntl_Significant");
            this.lblTypeOfRisk.Text = "   " + ResourceHelper.GetString("Cntl_RiskType");
            this.lblRiskDescription.Text = "   " + ResourceHelper.GetString("Cntl_RiskDesc");
            this.lblRiskName.Text = "   " + ResourceHelper.GetString("Cntl_RiskName");
            this.btnCancel.Text = ResourceHelper.GetString("Cntl_Cancel");
            this.btnSave.Text = ResourceHelper.GetString("Cntl_Save_Text");
        }

        #region IRiskUserControl members

        /// <summary>
        /// Setting this does not reload the controls. Set it before assigning RiskDetailData so
        /// that SetRiskDetailData applies the edit-mode rules.
        /// </summary>
        public bool IsEditMode
        {
            get
            {
                return m_EditMode;
            }
            set
            {
                m_EditMode = value;
            }
        }

        /// <summary>
        /// Exceptions are logged and swallowed so that the text and check handlers calling this are
        /// not interrupted.
        /// </summary>
        private void EnableDisableSaveButton(bool isEnabled)
        {
            try
            {
                this.btnSave.Enabled = isEnabled;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// The getter first copies the current control values into m_RiskDetailData, so reading the
        /// property always yields the edited values. The setter stores the object and loads it into
        /// the controls. btnSave_Click reads it several times, and each read copies the controls
        /// again.
        /// </summary>
        public RiskDetail RiskDetailData
        {
            get
            {
                GetRiskDetailData();
                return m_RiskDetailData;
            }
            set
            {
                m_RiskDetailData = value;
                SetRiskDetailData();
            }
        }

        /// <summary>
        /// Placeholder text counts as empty. A field whose trimmed text equals the DefaultText
        /// resource is stored as an empty string; otherwise the untrimmed text is stored. With no
        /// risk held, the method returns and changes nothing.
        /// </summary>
        public void GetRiskDetailData()
        {
            try
            {
                if (m_RiskDetailData == null)
                {
                    return;
                }
                m_RiskDetailData.Name = txtName.Text.Trim() == ResourceHelper.GetString("DefaultText") ? String.Empty : txtName.Text;
                m_RiskDetailData.Description = txtDescription.Text.Trim() == ResourceHelper.GetString("DefaultText") ? String.Empty : txtDescription.Text;
                // The risk level always comes from the host pane, not from any control.
                m_RiskDetailData.RiskLevelType = m_InfoToRiskPane.RiskType;
                m_RiskDetailData.PlannedResponse = txtPlannedResponse.Text.Trim() == ResourceHelper.GetString("DefaultText") ? String.Empty : txtPlannedResponse.Text;
                // Types is rebuilt from scratch, so unchecking a box removes its entry. Each
                // checked box adds its caption with '&' mnemonics removed; for example, a caption
                // "Signifi&cant" is stored as "Significant".
                m_RiskDetailData.Types.Clear();
                if (chkSignificantRisk.Checked)
                {
                    m_RiskDetailData.Types.Add(chkSignificantRisk.Text.Trim().Replace("&", ""));
                }
                if (chkFraudRisk.Checked)
                {
                    m_RiskDetailData.Types.Add(chkFraudRisk.Text.Trim().Replace("&", ""));
                }
                // With nothing selected, the previous workpaper fields stay as they were. The
                // instance ID, reference tag, binding key and container list are all copied so
                // that SetRiskDetailData can find the same entry again.
                if (cmbWorkpaper.SelectedItem != null)
                {
                    BaseWorkpaperDefinition wpDefination = cmbWorkpaper.SelectedItem as BaseWorkpaperDefinition;
                    if (wpDefination != null)
                    {
                        m_RiskDetailData.WorkpaperIdentifedID = wpDefination.InstanceID.ToString();
                        m_RiskDetailData.WorkpaperInfoForRiskIdentified.WorkpaperReferenceTag = wpDefination.ReferenceTag;
                        m_RiskDetailData.WorkpaperInfoForRiskIdentified.DataBindingInfo.DataBindingKey = wpDefination.DataBindingInfo.DataBindingKey;
                        m_RiskDetailData.WorkpaperInfoForRiskIdentified.DataBindingInfo.MajorContainerList = wpDefination.DataBindingInfo.MajorContainerList;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads m_RiskDetailData into the controls. Null or blank text fields show the DefaultText
        /// placeholder in dark grey so that GetRiskDetailData can recognise and drop it later. The
        /// workpaper combo is refreshed and then matched to the risk, and the Save button and name
        /// box are set from edit mode.
        /// </summary>
        public void SetRiskDetailData()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (m_RiskDetailData == null)
                    {
                        return;
                    }
                    // Overwrites the risk's level with the pane's current risk type before
                    // display.
                    m_RiskDetailData.RiskLevelType = m_InfoToRiskPane.RiskType;

                    if (m_RiskDetailData.Name == null || m_RiskDetailData.Name.Trim() == string.Empty)
                    {
                        txtName.Text = ResourceHelper.GetString("DefaultText");
                        txtName.ForeColor = Color.DarkGray;
                    }
                    else
                    {
                        txtName.Text = m_RiskDetailData.Name;
                        // Only a non-blank loaded name is remembered for the linked-program check
                        // in Save.
                        m_OldRiskName = txtName.Text;
                        txtName.ForeColor = Color.Black;
                    }
                    if (m_RiskDetailData.Description == null || m_RiskDetailData.Description.Trim() == string.Empty)
                    {
                        txtDescription.Text = ResourceHelper.GetString("DefaultText");
                        txtDescription.ForeColor = Color.DarkGray;
                    }
                    else
                    {
                        txtDescription.Text = m_RiskDetailData.Description;
                        txtDescription.ForeColor = Color.Black;
                    }
                    if (m_RiskDetailData.PlannedResponse == null || m_RiskDetailData.PlannedResponse.Trim() == string.Empty)
                    {
                        txtPlannedResponse.Text = ResourceHelper.GetString("DefaultText");
                        txtPlannedResponse.ForeColor = Color.DarkGray;
                    }
                    else
                    {
                        txtPlannedResponse.Text = m_RiskDetailData.PlannedResponse;
                        txtPlannedResponse.ForeColor = Color.Black;
                    }
                    // A new risk (edit mode off) always starts with Significant checked. In edit
                    // mode, each box shows whether its caption is present in Types.
                    chkSignificantRisk.Checked = IsEditMode ? m_RiskDetailData.Types.Contains(chkSignificantRisk.Text.Trim().Replace("&", "")) : true;
                    chkFraudRisk.Checked = m_RiskDetailData.Types.Contains(chkFraudRisk.Text.Trim().Replace("&", ""));
                    // The combo is filled before matching because the loop below indexes
                    // cmbWorkpaper.Items.
                    PopulateWorkpaperList();
                    // An edited risk with no stored workpaper gets index 0, which is the first
                    // item in the combo's sorted order.
                    if (string.IsNullOrEmpty(m_RiskDetailData.WorkpaperIdentifedID) && IsEditMode)
                    {
                        cmbWorkpaper.SelectedIndex = 0;
                    }
                    else
                    {
                        // Matching uses the first rule that applies. A stored data binding key
                        // means a match on reference tag, binding key and container list. Failing
                        // that, a stored instance ID is compared with each item's InstanceID. With
                        // neither stored, the owner workpaper is chosen. If the chosen rule finds
                        // no match, the selection left by PopulateWorkpaperList stays.
                        for (int i = 0; i < cmbWorkpaper.Items.Count; i++)
                        {
                            BaseWorkpaperDefinition wpDefination = cmbWorkpaper.Items[i] as BaseWorkpaperDefinition;

                            if (!string.IsNullOrEmpty(m_RiskDetailData.WorkpaperInfoForRiskIdentified.DataBindingInfo.DataBindingKey))
                            {
                                if (!m_RiskDetailData.WorkpaperInfoForRiskIdentified.IsEqual(wpDefination.ReferenceTag, wpDefination.DataBindingInfo.DataBindingKey, wpDefination.DataBindingInfo.MajorContainerList))
                                {
                                    continue;
                                }
                                else
                                {
                                    cmbWorkpaper.SelectedIndex = i;
                                    break;
                                }
                            }
                            else if (!string.IsNullOrEmpty(m_RiskDetailData.WorkpaperIdentifedID))
                            {
                                if (!m_RiskDetailData.WorkpaperIdentifedID.IsStringEqual(wpDefination.InstanceID.ToString()))
                                {
                                    continue;
                                }
                                else
                                {
                                    cmbWorkpaper.SelectedIndex = i;
                                    break;
                                }
                            }
                            else if (m_OwnerWorkpaperDefinition != null && wpDefination.InstanceID == m_OwnerWorkpaperDefinition.InstanceID)
                            {
                                cmbWorkpaper.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    // Save starts enabled only in edit mode. For a new risk, it waits until the
                    // text and check handlers report that all required fields are filled.
                    this.btnSave.Enabled = IsEditMode;
                    // The name box is disabled only for an edited risk whose name equals the
                    // DefaultRisk resource. A new risk, or any other edited risk, keeps the name
                    // editable.
                    txtName.Enabled = !IsEditMode || !(txtName.Text == ResourceHelper.GetString("DefaultRisk"));
                    // Focusing the name box fires its Enter handler, which clears the placeholder
                    // if the control can take focus.
                    this.txtName.Focus();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Rebuilds the workpaper combo from the binder's workpapers. It keeps only those of the
        /// working title whose short definition exists in the content library and is not obsolete.
        /// Display names come from the binder's workpaper info XML and fall back to the instance ID
        /// string. After rebuilding, it reselects the earlier selection, or else the owner
        /// workpaper, or else the first item.
        /// </summary>
        private void PopulateWorkpaperList()
        {
            using (new FunctionTimer())
            {
                try
                {
                    BinderServices binderServices = new BinderServices();
                    // Workpaper definitions come from DataStorage, while display names come from
                    // the XML returned by BinderServices. The two are joined on instance ID.
                    BaseWorkpaperDefinitionList workpaperListInBinder = DataStorage.GetWorkpapersForBinder(new BinderInfo(m_InfoToRiskPane.BinderID, string.Empty, string.Empty, string.Empty));
                    string xmlWorkpaperInfo = binderServices.GetAllWorkpaperInfoInBinder(m_InfoToRiskPane.BinderID);
                    WorkpaperInformationList workpaperInformationList = new WorkpaperInformationList();

                    // Returns early when the binder's workpaper count equals the combo item count,
                    // so the list is not rebuilt and the current selection is kept.
                    // Because this runs on every drop-down, the count comparison is the only thing
                    // that stops a rebuild.
                    if (workpaperListInBinder != null && workpaperListInBinder.Count == cmbWorkpaper.Items.Count)
                    {
                        return;
                    }
                    if (!string.IsNullOrEmpty(xmlWorkpaperInfo))
                    {
                        workpaperInformationList.DeSerialize(xmlWorkpaperInfo);
                    }
                    // A null or empty binder list leaves both the combo and
                    // m_OwnerWorkpaperDefinition unchanged.
                    if (workpaperListInBinder != null && workpaperListInBinder.Count > 0)
                    {
                        // The selection is captured before Clear, because clearing the items drops
                        // it.
                        BaseWorkpaperDefinition selectedWorkpaper = cmbWorkpaper.SelectedItem as BaseWorkpaperDefinition;
                        cmbWorkpaper.Items.Clear();
                        foreach (BaseWorkpaperDefinition wp in workpaperListInBinder)
                        {
                            BaseWorkpaperDefinition workpaperDefination = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(wp.ReferenceTag, wp.TitleID);
                            if (workpaperDefination == null || workpaperDefination.IsObsoleteInNewerVersion)
                            {
                                continue;
                            }
                            else if (wp.TitleID.Trim().ToUpper() == m_InfoToRiskPane.WorkingTitleID.Trim().ToUpper())
                            {
                                WorkpaperInformation workpaper = workpaperInformationList.GetWorkpaperByInstanceID(wp.InstanceID.ToString());

                                // For example, an instance with no entry in the XML is shown under
                                // its GUID string.
                                wp.WorkpaperName = workpaper != null ? workpaper.WorkpaperName : wp.InstanceID.ToString();
                                cmbWorkpaper.Items.Add(wp);
                            }
                        }
                        // WorkingWorkpaperInstanceID is parsed as a Guid. A value that is not a
                        // GUID throws, and the exception is logged and rethrown.
                        m_OwnerWorkpaperDefinition = workpaperListInBinder.SearchBasedOnInstanceId(new Guid(m_InfoToRiskPane.WorkingWorkpaperInstanceID));
                        // For each item the branches are tried in order: the earlier selection,
                        // then the owner workpaper. With neither available, index 0 is set on
                        // every pass, so the loop ends on 0. If the earlier selection is no longer
                        // listed, nothing is selected.
                        for (int i = 0; i < cmbWorkpaper.Items.Count; i++)
                        {
                            if (selectedWorkpaper != null)
                            {
                                if (((BaseWorkpaperDefinition)cmbWorkpaper.Items[i]).InstanceID == selectedWorkpaper.InstanceID)
                                {
                                    cmbWorkpaper.SelectedIndex = i;
                                    break;
                                }
                            }
                            else if (m_OwnerWorkpaperDefinition != null)
                            {
                                if (((BaseWorkpaperDefinition)cmbWorkpaper.Items[i]).InstanceID == m_OwnerWorkpaperDefinition.InstanceID)
                                {
                                    cmbWorkpaper.SelectedIndex = i;
                                    break;
                                }
                            }
                            else
                            {
                                cmbWorkpaper.SelectedIndex = 0;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Replaces the literal "(Custom)" with attachName in parentheses; for example, "Cash
        /// (Custom)" with "Audit" becomes "Cash (Audit)". A name that contains "Custom" without the
        /// parentheses comes back unchanged.
        /// </summary>
        private string GetNewName(string name, string attachName)
        {
            try
            {
                if (name.Contains("Custom"))
                {
                    name = name.Replace("(Custom)", "(" + attachName + ")");
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            return name;
        }

        /// <summary>
        /// Puts the form back into a new-risk state: placeholders in dark grey, Significant
        /// checked, Fraud unchecked, owner workpaper preselected and edit mode off. ResetRiskDetail
        /// then assigns a new RiskDetail through the property, which reloads the controls through
        /// SetRiskDetailData. Errors are logged and not rethrown.
        /// </summary>
        public void ResetUI()
        {
            try
            {
                txtName.Text = ResourceHelper.GetString("DefaultText");
                txtName.ForeColor = Color.DarkGray;
                txtName.Enabled = true;
                txtDescription.Text = ResourceHelper.GetString("DefaultText");
                txtDescription.ForeColor = Color.DarkGray;
                chkFraudRisk.Checked = false;
                chkSignificantRisk.Checked = true;
                cmbWorkpaper.Text = ResourceHelper.GetString("DefaultAuditText");
                txtPlannedResponse.Text = ResourceHelper.GetString("DefaultText");
                txtPlannedResponse.ForeColor = Color.DarkGray;
                // Clears the selection before the owner workpaper is looked up. If the owner is
                // not in the list, nothing stays selected.
                cmbWorkpaper.SelectedIndex = -1;
                // The button and the flag are both cleared by one chained assignment.
                this.btnSave.Enabled = this.isAllRequiredFieldsContainsValue = false;
                if (m_OwnerWorkpaperDefinition != null)
                {
                    for (int i = 0; i < cmbWorkpaper.Items.Count; i++)
                    {
                        if (((BaseWorkpaperDefinition)cmbWorkpaper.Items[i]).InstanceID == m_OwnerWorkpaperDefinition.InstanceID)
                        {
                            cmbWorkpaper.SelectedIndex = i;
                            break;
                        }
                    }
                }
                // Edit mode must be off before ResetRiskDetail runs, so that SetRiskDetailData
                // treats the new risk as new and checks Significant.
                m_EditMode = false;
                if (selectedAuditArea != null)
                {
                    selectedAuditArea.Clear();
                }
                ResetRiskDetail();
                this.txtName.Focus();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Assigns through the property rather than the field, so the controls are reloaded as
        /// well.
        /// </summary>
        private void ResetRiskDetail()
        {
            try
            {
                RiskDetailData = new RiskDetail();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// With ShowMessage true, it stops at the first failing rule, shows a message, focuses the
        /// offending control and returns false. With ShowMessage false, it shows nothing and always
        /// returns true, recording the result only in isAllRequiredFieldsContainsValue. The rules
        /// are: name neither empty nor the placeholder, name not a duplicate, description neither
        /// empty nor the placeholder, and at least one type checked.
        /// </summary>
        private bool RequiredFieldValidation(bool ShowMessage)
        {
            using (new FunctionTimer(ShowMessage.ToString()))
            {
                try
                {
                    // Starts by assuming success, then clears the flag for each rule that fails in
                    // silent mode.
                    isAllRequiredFieldsContainsValue = true;
                    if (txtName.Text.Trim() == ResourceHelper.GetString("DefaultText") ||
                    txtName.Text.Trim() == string.Empty)
                    {
                        if (ShowMessage)
                        {
                            System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_Input_Empty"),
                            ResourceHelper.GetMessageCaption());
                            txtName.Focus();
                            return false;
                        }
                        else
                        {
                            isAllRequiredFieldsContainsValue = false;
                        }
                    }
                    // The binder, title, current risk Id and name go to ClientServices on every
                    // run, including each keystroke through the change handlers. In silent mode a
                    // duplicate name does not clear the flag, so Save can be enabled and still
                    // refuse with a message.
                    if (ClientServices.IsDuplicateRiskName(m_InfoToRiskPane.BinderID, m_InfoToRiskPane.WorkingTitleID, m_RiskDetailData.Id, txtName.Text))
                    {
                        if (ShowMessage)
                        {
                            System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_Duplicate_Risk_Name"),
                                ResourceHelper.GetMessageCaption());
                            txtName.Focus();
                            return false;
                        }
                    }
                    if (txtDescription.Text.Trim() == ResourceHelper.GetString("DefaultText") ||
                        txtDescription.Text.Trim() == string.Empty)
                    {
                        if (ShowMessage)
                        {
                            System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_Input_Empty"),
                                ResourceHelper.GetMessageCaption());
                            txtDescription.Focus();
                            return false;
                        }
                        else
                        {
                            isAllRequiredFieldsContainsValue = false;
                        }
                    }
                    if (!chkFraudRisk.Checked && !chkSignificantRisk.Checked)
                    {
                        if (ShowMessage)
                        {
                            System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_Input_Empty"),
                                ResourceHelper.GetMessageCaption());
                            this.chkSignificantRisk.Focus();
                            return false;
                        }
                        else
                        {
                            isAllRequiredFieldsContainsValue = false;
                        }
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Reports whether the user has entered anything worth keeping. For a new risk, that means
        /// any non-empty text that is not the placeholder, Fraud checked, Significant unchecked, or
        /// a selected workpaper other than the owner. For an edited risk, it means text that
        /// differs from the loaded value and is not the placeholder, or a stored type that is now
        /// unchecked. A type newly checked in edit mode is not counted.
        /// </summary>
        public bool IsValueChanged()
        {
            try
            {
                if (!IsEditMode)
                {
                    // && binds tighter than ||, so each line is a single field test. For example,
                    // a name of "Cash" makes the condition true immediately.
                    if (!txtName.Text.Equals(ResourceHelper.GetString("DefaultText")) && !txtName.Text.Equals(string.Empty) ||
                        !txtDescription.Text.Equals(ResourceHelper.GetString("DefaultText")) && !txtDescription.Text.Equals(string.Empty) ||
                        !txtPlannedResponse.Text.Equals(ResourceHelper.GetString("DefaultText")) && !txtPlannedResponse.Text.Equals(string.Empty) ||
                        (chkFraudRisk.Checked || !chkSignificantRisk.Checked))
                    {
                        return true;
                    }
                    if (cmbWorkpaper.SelectedIndex != -1 &&
                        ((BaseWorkpaperDefinition)cmbWorkpaper.Items[cmbWorkpaper.SelectedIndex]).InstanceID != m_OwnerWorkpaperDefinition.InstanceID)
                    {
                        return true;
                    }
                }
                else
                {
                    if (m_RiskDetailData != null)
                    {
                        // A field showing the placeholder is ignored, so clearing a loaded field
                        // back to the placeholder does not count as a change.
                        if (!txtName.Text.Equals(m_RiskDetailData.Name) && !txtName.Text.Equals(ResourceHelper.GetString("DefaultText")) ||
                        !txtDescription.Text.Equals(m_RiskDetailData.Description) && !txtDescription.Text.Equals(ResourceHelper.GetString("DefaultText")) ||
                        !txtPlannedResponse.Text.Equals(m_RiskDetailData.PlannedResponse) && !txtPlannedResponse.Text.Equals(ResourceHelper.GetString("DefaultText")))
                        {
                            return true;
                        }
                        if ((m_RiskDetailData.Types.Contains(chkFraudRisk.Text.Trim().Replace("&", "")) && !chkFraudRisk.Checked) ||
                            (m_RiskDetailData.Types.Contains(chkSignificantRisk.Text.Trim().Replace("&", "")) && !chkSignificantRisk.Checked))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Enables or disables the Cancel and Save buttons together.
        /// </summary>
        private void ResetSaveCloseEnabledStatus(bool isEnabled)
        {
            try
            {
                btnCancel.Enabled = isEnabled;
                btnSave.Enabled = isEnabled;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        /// <summary>
        /// On key-down only, Escape clicks Cancel and Alt+N clicks Save. The key is still passed on
        /// to the base handler afterwards, so it is not consumed here.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
                {
                    if (keyData == Keys.Escape)
                    {
                        btnCancel.PerformClick();
                    }
                    else if (keyData == (Keys.Alt | Keys.N))
                    {
                        btnSave.PerformClick();
                    }
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Runs each gate in order and returns at the first one that fails, silently or with a
        /// message. The gates are: licence, risk type allowed for the binder type, KBA502 present,
        /// current editor right, risk workpaper state, and, in edit mode, editor right on the
        /// linked audit program under the old name. Only after all of them are the required fields
        /// checked with messages and the serialized risk sent to ClientServices.RefreshRisk.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.WorkingTitle, true))
                    {
                        return;
                    }
                    switch (m_InfoToRiskPane.BinderType)
                    {
                        case BinderType.FinancialAudit:
                            // A FinancialAudit binder rejects Synthesis and AssertionIssue risks
                            // here, and a PCAOBObjective binder rejects SpecificRisk and Financial
                            // ones. Other binder types pass through. Each read of RiskDetailData
                            // copies the controls into the risk first.
                            if (RiskDetailData.RiskLevelType == RiskType.Synthesis || RiskDetailData.RiskLevelType == RiskType.AssertionIssue)
                            {
                                return;
                            }
                            break;
                        case BinderType.PCAOBObjective:
                            if (RiskDetailData.RiskLevelType == RiskType.SpecificRisk || RiskDetailData.RiskLevelType == RiskType.Financial)
                            {
                                return;
                            }
                            break;
                    }

                    //Binder should contain KBA502.
                    BinderServices objBinderServices = new BinderServices();
                    if (objBinderServices.IsBinderContainsKBA502(m_InfoToRiskPane.BinderID, m_InfoToRiskPane.WorkingTitleID,
                        "PRIMARYMAJORCONTAINERLIST") == false)
                    {
                        System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_RiskKBA502NA"),
                            ResourceHelper.GetMessageCaption(), System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Stop);
                        return;
                    }

                    // When the risk's source data names a workpaper instance, the editor right is
                    // checked on that workpaper. Otherwise it is checked on the KBA502 workpaper
                    // for the primary major container list.
                    FlowInfo flowInfo = RiskDetailData.GetSourceData();

                    if (flowInfo != null && !string.IsNullOrEmpty(flowInfo.WorkpaperInstanceID))
                    {
                        if (!BinderServices.IsUserHasCurrentEditorRight(m_InfoToRiskPane.BinderID, flowInfo.WorkpaperInstanceID))
                        {
                            string strWorkpaperIndexAndName = objBinderServices.GetIndexAndNameOfWorkpaper(this.m_InfoToRiskPane.BinderID, flowInfo.WorkpaperInstanceID);
                            System.Windows.Forms.MessageBox.Show("You must be the current editor of workpaper " + strWorkpaperIndexAndName + " in order to add a risk.",
                                    ResourceHelper.GetMessageCaption(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                            return;
                        }
                    }
                    else if (!objBinderServices.IsUserHasCurrentEditorRightForKBA502(this.m_InfoToRiskPane.BinderID, m_InfoToRiskPane.WorkingTitleID,
                    "PRIMARYMAJORCONTAINERLIST"))
                    {
                        string strWorkpaperIndexAndName = objBinderServices.GetIndexAndNameOfKBA502(this.m_InfoToRiskPane.BinderID, m_InfoToRiskPane.WorkingTitleID,
                            "PRIMARYMAJORCONTAINERLIST");
                        System.Windows.Forms.MessageBox.Show("You must be the current editor of workpaper " + strWorkpaperIndexAndName + " in order to add a risk.",
                                ResourceHelper.GetMessageCaption(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                        return;
                    }

                    // When this state check fails, the method returns without showing a message of
                    // its own.
                    if (!BinderServices.IsRiskWorkpaperStateForEditing(this.m_InfoToRiskPane.BinderID, m_InfoToRiskPane.WorkingTitleID,
                                "PRIMARYMAJORCONTAINERLIST", true))
                    {
                        return;
                    }

                    // Uses m_OldRiskName, the name as loaded, because the text box may hold a
                    // renamed value.
                    if (this.m_EditMode && !BinderServices.IsUserHasCurrentEditorRightForLinkedRiskAuditProgram(this.m_InfoToRiskPane.BinderID,
                        this.m_InfoToRiskPane.WorkingTitleID, m_OldRiskName, true))
                    {
                        return;
                    }

                    if (RequiredFieldValidation(true))
                    {
                        // RiskDetailData is read again here, so the serialized risk holds the
                        // current control values.
                        ClientServices.RefreshRisk(m_InfoToRiskPane.BinderID, m_InfoToRiskPane.WorkingTitleID, m_InfoToRiskPane.WorkpaperInstanceID,
                            RiskDetailData.Serialize());
                        // ResetUI already calls ResetRiskDetail, so a new RiskDetail is assigned
                        // twice. ResetUI also turns edit mode off, so the event below then
                        // receives false.
                        ResetUI();
                        ResetRiskDetail();
                        this.BringToFront();
                        if (OnEnableDisableRiskDeleteButton != null)
                        {
                            OnEnableDisableRiskDeleteButton(this.m_EditMode);
                        }
                        if (OnRiskAdded != null)
                        {
                            OnRiskAdded();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the checks or service calls is logged and not rethrown.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// In edit mode with changes, the stored risk is fetched again by Id and reloaded through
        /// the property, which discards the edits. If the fetch returns nothing, the controls keep
        /// the edits. Outside edit mode, or with no changes, the form is reset to a new risk. In
        /// every case the delete button is then told to disable.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (IsEditMode && IsValueChanged())
                    {
                        string serializedRiskDetail = ClientServices.GetRiskDetail(m_InfoToRiskPane.WorkingTitleID, m_InfoToRiskPane.BinderID,
                        null, null, this.m_RiskDetailData.Id);
                        if (!string.IsNullOrEmpty(serializedRiskDetail))
                        {
                            // The new object is deserialized first and then assigned through the
                            // property, so that SetRiskDetailData redisplays it.
                            this.m_RiskDetailData = new RiskDetail();
                            this.m_RiskDetailData.Deserialize(serializedRiskDetail, true);
                            this.RiskDetailData = this.m_RiskDetailData;
                        }
                    }
                    else
                    {
                        this.ResetUI();
                        // ResetUI has already loaded a new RiskDetail. This line replaces it with
                        // another empty one without reloading the controls.
                        this.m_RiskDetailData = new RiskDetail();
                    }

                    if (OnEnableDisableRiskDeleteButton != null)
                    {
                        OnEnableDisableRiskDeleteButton(false);
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                }
            }
        }

        /// <summary>
        /// Clears the grey placeholder when a text box gains focus, so the user starts typing in
        /// black in an empty box.
        /// </summary>
        private void Text_Enter(object sender, EventArgs e)
        {
            try
            {
                if (((TextBox)sender).Text.Trim() == ResourceHelper.GetString("DefaultText"))
                {
                    ((TextBox)sender).Text = string.Empty;
                    ((TextBox)sender).ForeColor = Color.Black;
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Restores the placeholder in dark grey when a text box loses focus holding only
        /// whitespace or nothing. GetRiskDetailData and the validators then treat that text as
        /// empty.
        /// </summary>
        private void txtBox_LostFocus(object sender, EventArgs e)
        {
            try
            {
                if (((TextBox)sender).Text.Trim() == string.Empty)
                {
                    ((TextBox)sender).Text = ResourceHelper.GetString("DefaultText");
                    ((TextBox)sender).ForeColor = Color.DarkGray;
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Opens the help topic for the pane's risk type. Any risk type other than SpecificRisk or
        /// Financial opens nothing.
        /// </summary>
        private void picHelp_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_InfoToRiskPane.RiskType == RiskType.SpecificRisk)
                {
                    HelpManager.DisplayHelp("ADD_SPECIFIC_RISK");
                }
                else if (m_InfoToRiskPane.RiskType == RiskType.Financial)
                {
                    HelpManager.DisplayHelp("ADD_FINANCIAL_STATEMENT_LEVEL_RISK");
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Refreshes the list each time it opens. Errors are logged so that the drop-down still
        /// opens.
        /// </summary>
        private void cmbWorkpaper_DropDown(object sender, EventArgs e)
        {
            using (new FunctionTimer())
            {
                try
                {
                    PopulateWorkpaperList();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Shared by all three text boxes. If the user is typing in a focused box that still holds
        /// the placeholder, the box is cleared and its text turned black. Changes made by code to
        /// an unfocused box skip this step, so placeholders set by SetRiskDetailData or ResetUI
        /// remain. The required fields are then checked silently and the Save button follows the
        /// result.
        /// </summary>
        private void txtBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (((TextBox)sender).Focused)
                {
                    if (((TextBox)sender).Text == ResourceHelper.GetString("DefaultText"))
                    {
                        ((TextBox)sender).Clear();
                    }
                    ((TextBox)sender).ForeColor = Color.Black;
                }
                RequiredFieldValidation(false);
                EnableDisableSaveButton(this.isAllRequiredFieldsContainsValue);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Re-checks the required fields whenever Significant or Fraud changes; for example,
        /// unchecking both disables Save.
        /// </summary>
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                RequiredFieldValidation(false);
                EnableDisableSaveButton(this.isAllRequiredFieldsContainsValue);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void InsertRiskDetail_Resize(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Drops any typed character listed in CommonFunctions.InvalidInputChar before it reaches
        /// the name box. Pasted text is cleaned by txtName_TextChanged instead.
        /// </summary>
        private void txtName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (CommonFunctions.InvalidInputChar.Contains(e.KeyChar))
                e.Handled = true;
        }

        /// <summary>
        /// Runs after txtBox_TextChanged, because that handler was attached first in
        /// InitializeComponent. It writes the cleaned text back to Text, so when an invalid
        /// character is removed, both handlers run again on the cleaned text.
        /// </summary>
        private void txtName_TextChanged(object sender, EventArgs e)
        {
            // This local variable hides the txtName field; here it holds the box's text, not the
            // control.
            string txtName = ((TextBox)sender).Text;
            if (((TextBox)sender).Focused)
            {
                if (txtName == ResourceHelper.GetString("DefaultText"))
                {
                    ((TextBox)sender).Clear();
                    // Keeps the local copy in step with the cleared box, so the write-back below
                    // does not restore the placeholder.
                    txtName = string.Empty;
                }
                ((TextBox)sender).ForeColor = Color.Black;
            }
            ((TextBox)sender).Text = CommonFunctions.RemoveInvalidInputChar(txtName);
            RequiredFieldValidation(false);
            EnableDisableSaveButton(this.isAllRequiredFieldsContainsValue);
        }
    }
}
