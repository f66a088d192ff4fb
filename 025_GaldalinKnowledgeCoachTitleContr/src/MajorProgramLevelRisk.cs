/*
 * Hosts a form for entering or editing a risk tied to one or more major programs, moving values
 * between the on-screen fields and the MajorProgramComReqRiskDetail held in m_RiskDetailData.
 * SetRiskDetailData pushes the detail into the controls and fills the major-program checklist and
 * workpaper combo from services, while GetRiskDetailData reads the controls back into the same
 * object; the RiskDetailData property routes through these two. Empty text boxes show a gray
 * DefaultText placeholder, which reads and validation treat as empty. Edits re-run
 * RequiredFieldValidation(false) to toggle Save, and Save validates with messages, checks
 * per-program editing rights, sends the serialized detail to ClientServices, resets the form and
 * raises OnRiskAdded.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.PersistentBDS;
using Galdalin.KnowledgeCoach.Services;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    public partial class MajorProgramLevelRisk : UserControl, IRiskUserControl
    {
        /// <summary>
        /// Detail object the form reads from and writes into; the RiskDetailData setter,
        /// ResetRiskDetail and Cancel replace it, and while it is null GetRiskDetailData and
        /// SetRiskDetailData return without touching anything.
        /// </summary>
        private MajorProgramComReqRiskDetail m_RiskDetailData;
        /// <summary>
        /// Definition whose instance ID matches the pane's WorkingWorkpaperInstanceID, found by
        /// PopulateWorkpaperList; it stays null until that runs and is the default combo selection
        /// in SetRiskDetailData and ResetUI.
        /// </summary>
        private BaseWorkpaperDefinition m_OwnerWorkpaperDefinition;
        /// <summary>
        /// When true, SetRiskDetailData takes the risk types from the detail instead of defaulting
        /// to Significant, IsValueChanged compares against the stored detail, and Save runs the
        /// linked audit program rights check; ResetUI sets it back to false.
        /// </summary>
        private bool m_EditMode = false;
        /// <summary>
        /// Set only when a detail with a non-blank name is loaded, so in edit mode Save checks
        /// rights against the name the risk had before any rename.
        /// </summary>
        private string m_OldRiskName = string.Empty;
        /// <summary>
        /// Supplies the binder ID, title ID, workpaper instance IDs and risk type used by the
        /// service calls in this control.
        /// </summary>
        private IInfoToRiskPane m_InfoToRiskPane;
        private int majorProgramCount = 0;

        /// <summary>
        /// Raised after a successful save, once the form has been cleared for the next risk.
        /// </summary>
        public event RiskAdded OnRiskAdded;
        public event EnableDisableRiskDeleteButton OnEnableDisableRiskDeleteButton;

        /// <summary>
        /// Constructor
        /// </summary>
        public MajorProgramLevelRisk(IInfoToRiskPane infoToRiskPane)
        {
            try
            {
                InitializeComponent();
                txtName.KeyPress += new KeyPressEventHandler(txtName_KeyPress);
                txtName.TextChanged += new EventHandler(txtName_TextChanged);
                // Captions are replaced before the detail is loaded because SetRiskDetailData and
                // GetRiskDetailData match risk types against the check box texts.
                SetControlText();
                // Must be assigned before SetRiskDetailData, which reads the risk type, binder ID
                // and title IDs from it.
                m_InfoToRiskPane = infoToRiskPane;
                // Loading an empty detail fills the lists and puts the form in its new-risk state:
                // placeholders, Significant checked, owner workpaper selected.
                m_RiskDetailData = new MajorProgramComReqRiskDetail();
                SetRiskDetailData();
            }
            catch (Exception ex)
            {
                // A failure here is only traced, so the control is still created, possibly with
                // partly loaded lists.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Get the localization text for controls on this user control
        /// </summary>
        private void SetControlText()
        {            
            lblWorkpaper.Text = ResourceHelper.GetString("Cntl_WP_Identified");
            lblPlannedResponse.Text = ResourceHelper.GetString("Cntl_Planned_Over_Res");
            chkFraudRisk.Text = ResourceHelper.GetString("Cntl_Fraud");
            chkSignificantRisk.Text = ResourceHelper.GetString("Cntl_Significant");
            // The three leading spaces leave room for the asterisk image drawn at the top left of
            // each required-field label.
            lblTypeOfRisk.Text = "   " + ResourceHelper.GetString("Cntl_RiskType"); //it is not easier to localize staff in an easier way(by setting label position manually) 
            lblRiskDescription.Text = "   " + ResourceHelper.GetString("Cntl_RiskDesc"); //it is not easier to localize staff in an easier way(by setting label position manually)
            lblRiskName.Text = "   " + ResourceHelper.GetString("Cntl_RiskName");//it is not easier to localize staff in an easier way(by setting label position manually)
            lblMajorProgram.Text = "   " + ResourceHelper.GetString("Cntl_MajorProgram");
            btnCancel.Text = ResourceHelper.GetString("Cntl_Cancel");
            btnSave.Text = ResourceHelper.GetString("Cntl_Save_Text");
            // SetRiskDetailData later overwrites this with the DefaultAuditText placeholder, which
            // is the value the checklist handlers compare against.
            txtMajorProgram.Text = ResourceHelper.GetString("Const_ChooseAllThatApply");
            lblMajorProgram.Text = "   " + ResourceHelper.GetString("Cntl_MajorProgram");
        }

        #region IRiskUserControl Members

        /// <summary>
        /// The property to get and set the risk detail data
        /// </summary>
        public RiskDetail RiskDetailData
        {
            get
            {
                // Reading the property first copies the current field values into the detail, so
                // callers get what the form shows rather than what was last assigned.
                GetRiskDetailData();
                return m_RiskDetailData;
            }
            set
            {
                // A RiskDetail of another type becomes null through the as cast, after which
                // SetRiskDetailData leaves the controls unchanged.
                m_RiskDetailData = value as MajorProgramComReqRiskDetail;
                SetRiskDetailData();
            }
        }

        /// <summary>
        /// The property to get and set the edit mode
        /// </summary>
        public bool IsEditMode
        {
            get
            {
                return m_EditMode;
            }
            // Set this before assigning RiskDetailData when editing, since SetRiskDetailData reads
            // it to choose the risk type and workpaper defaults.
            set
            {
                m_EditMode = value;
            }
        }
        #endregion
      
        /// <summary>
        /// Collect the risk detail data, including the checked
        /// major programs, from the fields on UI
        /// </summary>
        public void GetRiskDetailData()
        {
            try
            {
                if (m_RiskDetailData == null)
                    return;

                // The association list is emptied and rebuilt from the checked items, so a program
                // unchecked in the UI drops out of the detail.
                if (m_RiskDetailData.MajorProgramRiskAssociationList != null && m_RiskDetailData.MajorProgramRiskAssociationList.Count > 0)
                {
                    m_RiskDetailData.MajorProgramRiskAssociationList.Clear();
                }

                foreach (MajorProgramRiskAssociation major in lstMajorProgram.CheckedItems)
                {
                    // A program is added only when the key lookup returns null, so each key is
                    // added once.
                    if (m_RiskDetailData.MajorProgramRiskAssociationList[major.Key] == null)
                    {
                        m_RiskDetailData.MajorProgramRiskAssociationList.Add(major);
                    }
                }


                // A field still showing the DefaultText placeholder is stored as an empty string;
                // otherwise the untrimmed text is stored.
                m_RiskDetailData.Name = txtName.Text.Trim() == ResourceHelper.GetString("DefaultText") ? string.Empty : txtName.Text;
                m_RiskDetailData.Description = txtDescription.Text.Trim() == ResourceHelper.GetString("DefaultText") ? string.Empty : txtDescription.Text;
                // The risk level comes from the pane, not from any control.
                m_RiskDetailData.RiskLevelType = m_InfoToRiskPane.RiskType;

                // Types is rebuilt from the two boxes using their captions without the access-key
                // ampersand, e.g. a caption "F&raud" is stored as "Fraud".
                m_RiskDetailData.Types.Clear();

                if (chkSignificantRisk.Checked)
                    m_RiskDetailData.Types.Add(chkSignificantRisk.Text.Trim().Replace("&", ""));
                if (chkFraudRisk.Checked)
                    m_RiskDetailData.Types.Add(chkFraudRisk.Text.Trim().Replace("&", ""));

                m_RiskDetailData.PlannedResponse = txtPlannedResponse.Text.Trim() == ResourceHelper.GetString("DefaultText") ? string.Empty : txtPlannedResponse.Text;

                // add workpaper to identified in
                if (cmbWorkpaper.SelectedItem != null)
                {
                    // With no workpaper selected, the detail keeps whatever workpaper ID and
                    // binding info it already had.
                    BaseWorkpaperDefinition wpDef = cmbWorkpaper.SelectedItem as BaseWorkpaperDefinition;

                    if (wpDef != null)
                    {
                        // Both the instance ID and the reference tag with binding info are copied,
                        // because SetRiskDetailData can match a workpaper by either.
                        m_RiskDetailData.WorkpaperIdentifedID = wpDef.InstanceID.ToString();
                        m_RiskDetailData.WorkpaperInfoForRiskIdentified.WorkpaperReferenceTag = wpDef.ReferenceTag;
                        m_RiskDetailData.WorkpaperInfoForRiskIdentified.DataBindingInfo.DataBindingKey = wpDef.DataBindingInfo.DataBindingKey;
                        m_RiskDetailData.WorkpaperInfoForRiskIdentified.DataBindingInfo.MajorContainerList = wpDef.DataBindingInfo.MajorContainerList;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Iterate through the risk detail list and populate to corresponding fields on UI.
        /// </summary>
        public void SetRiskDetailData()
        {
            // The timer is disposed on every exit path, including the early return for a null
            // detail.
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    if (m_RiskDetailData == null)
                        return;

                    // The pane's risk type is written into the detail on load as well as in
                    // GetRiskDetailData.
                    m_RiskDetailData.RiskLevelType = m_InfoToRiskPane.RiskType;

                    // A blank name shows the gray placeholder and leaves m_OldRiskName at its
                    // previous value; only a real name updates it.
                    if (m_RiskDetailData.Name == null || m_RiskDetailData.Name.Trim() == string.Empty)
                    {
                        txtName.Text = ResourceHelper.GetString("DefaultText");
                        txtName.ForeColor = Color.DarkGray;
                    }
                    else
                    {
                        txtName.Text = m_RiskDetailData.Name;
                        m_OldRiskName = txtName.Text;
                        txtName.ForeColor = Color.Black;
                    }

                    // Description and planned response follow the same placeholder rule as the
                    // name.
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

                    // The summary box starts from the placeholder; PopulateMajorProgram and the
                    // ItemCheck handler then replace it with names of checked programs.
                    txtMajorProgram.Text = ResourceHelper.GetString("DefaultAuditText");
                    txtMajorProgram.ForeColor = Color.DarkGray;

                    // Programs already checked in the list before this call stay checked through
                    // the reload, and the detail's own associations are checked on top of them.
                    PopulateMajorProgram();

                    if (m_RiskDetailData.MajorProgramRiskAssociationList != null && m_RiskDetailData.MajorProgramRiskAssociationList.Count > 0)
                    {
                        foreach (MajorProgramRiskAssociation mpAssociation in m_RiskDetailData.MajorProgramRiskAssociationList)
                        {
                            for (int count = 0; count < lstMajorProgram.Items.Count; ++count)
                            {
                                // Matching compares the item's string form with the association
                                // name, trimmed and case-insensitive, e.g. "Grants " in the list
                                // matches "grants" in the detail; every matching item is checked.
                                if (Convert.ToString(lstMajorProgram.Items[count]).Trim().ToUpper() == mpAssociation.Name.Trim().ToUpper())
                                {
                                    // The ItemCheck handler, reattached by PopulateMajorProgram,
                                    // adds each newly checked name to the summary box.
                                    lstMajorProgram.SetItemCheckState(count, CheckState.Checked);
                                }
                            }
                        }
                    }

                    // Set default risk type to "Significant Risk"
                    chkSignificantRisk.Checked = IsEditMode ? m_RiskDetailData.Types.Contains(chkSignificantRisk.Text.Trim().Replace("&", "")) : true;
                    // Fraud follows the stored Types in both modes, whereas the Significant line
                    // above is forced on for a new risk.
                    chkFraudRisk.Checked = m_RiskDetailData.Types.Contains(chkFraudRisk.Text.Trim().Replace("&", ""));

                    // The combo is loaded here so the selection logic below works on the refreshed
                    // items.
                    PopulateWorkpaperList();

                    // Three cases: edit mode with no stored workpaper selects index 0, the first
                    // entry of the sorted combo; a stored ID selects the matching item; otherwise
                    // the owner workpaper is selected.
                    if (string.IsNullOrEmpty(m_RiskDetailData.WorkpaperIdentifedID) && IsEditMode)
                    {
                        cmbWorkpaper.SelectedIndex = 0; //if edit mode and no workpaper is selected, then reset to current wp
                    }
                    else if (!string.IsNullOrEmpty(m_RiskDetailData.WorkpaperIdentifedID))
                    {
                        for (int index = 0; index < cmbWorkpaper.Items.Count; index++)
                        {
                            BaseWorkpaperDefinition wpDef = cmbWorkpaper.Items[index] as BaseWorkpaperDefinition;

                            // Either the instance ID or the reference tag with binding key and
                            // container list identifies the stored workpaper; the first matching
                            // item wins.
                            if (wpDef.InstanceID.ToString().Trim().ToUpper() == m_RiskDetailData.WorkpaperIdentifedID ||
                                 m_RiskDetailData.WorkpaperInfoForRiskIdentified.IsEqual(wpDef.ReferenceTag, wpDef.DataBindingInfo.DataBindingKey, wpDef.DataBindingInfo.MajorContainerList))
                            {
                                cmbWorkpaper.SelectedIndex = index;
                                break;
                            }
                        }
                    }
                    else //select current workpaper from dropdown
                    {
                        // A new risk with no stored workpaper gets the owner workpaper, if
                        // PopulateWorkpaperList found it among the listed items.
                        for (int index = 0; index < cmbWorkpaper.Items.Count; index++)
                        {
                            BaseWorkpaperDefinition workpaperDef = cmbWorkpaper.Items[index] as BaseWorkpaperDefinition;

                            if (m_OwnerWorkpaperDefinition != null && workpaperDef.InstanceID == m_OwnerWorkpaperDefinition.InstanceID)
                            {
                                cmbWorkpaper.SelectedIndex = index;
                                break;
                            }
                        }
                    }

                    // Validation without messages only toggles Save, e.g. a freshly loaded empty
                    // detail leaves Save disabled because the name is blank.
                    RequiredFieldValidation(false);

                    // In edit mode a risk whose name equals the DefaultRisk resource has its name
                    // and major programs locked; a new risk keeps both enabled.
                    txtName.Enabled = !IsEditMode || txtName.Text != ResourceHelper.GetString("DefaultRisk");
                    lstMajorProgram.Enabled = txtName.Enabled;

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // The exception is traced and rethrown, so the property setter's caller sees
                    // it, while the constructor traces it again.
                    throw;
                }
            }
        }

        /// <summary>
        /// Populate the major program list, keeping
        /// the checked major programs checked
        /// </summary>
        private void PopulateMajorProgram()
        {
            try
            {
                MajorProgramListData majorProgramList = new MajorProgramListData();
                MajorProgramListData existingMajorPrgList = new MajorProgramListData();
                StringBuilder majorPrgString = new StringBuilder();

                // The full program set for the binder and title is fetched and deserialized on
                // each call, including every expand or collapse click.
                majorProgramList.DeSerialize(ClientServices.GetAllMajorProgramDetails(m_InfoToRiskPane.BinderID, m_InfoToRiskPane.WorkingTitleID));

                // Checked items are gathered before Items is cleared, since clearing loses their
                // check state; each has its compliance requirement list cleared as it is copied.
                foreach (MajorProgramRiskAssociation mp in lstMajorProgram.CheckedItems)
                {
                    mp.ComplianceRequirementList.Clear();
                    existingMajorPrgList.Add(mp);
                }

                lstMajorProgram.Items.Clear();
                if (majorProgramList.Count > 0)
                {
                    // ItemCheck is detached during the reload so the handler cannot alter the
                    // summary text; the text is built in majorPrgString instead.
                    lstMajorProgram.ItemCheck -= new ItemCheckEventHandler(lstMajorProgram_ItemCheck);

                    foreach (MajorProgramRiskAssociation mpAccount in majorProgramList)
                    {
                        // Items whose key was checked before are re-added checked; with separator
                        // s, kept programs A and B build "AsBs", trimmed below to "AsB".
                        if (existingMajorPrgList[mpAccount.Key] != null)
                        {
                            lstMajorProgram.Items.Add(mpAccount, true);
                            majorPrgString.Append(mpAccount.Name + Constants.FloatieSeparator.ToString());
                        }
                        else
                        {
                            lstMajorProgram.Items.Add(mpAccount);
                        }
                    }

                    lstMajorProgram.ItemCheck += new ItemCheckEventHandler(lstMajorProgram_ItemCheck);
                }
                else
                {
                    // With no programs returned, the list stays empty and the summary shows the
                    // DefaultAuditText placeholder.
                    lstMajorProgram.Items.Clear();
                    txtMajorProgram.Text = ResourceHelper.GetString("DefaultAuditText");
                    txtMajorProgram.ForeColor = Color.DarkGray;
                }

                // When no previously checked program is in the new list, the summary text is left
                // as it was.
                if (!string.IsNullOrEmpty(majorPrgString.ToString()))
                {
                    txtMajorProgram.Text = majorPrgString.ToString().TrimEnd(Constants.FloatieSeparator);
                    txtMajorProgram.ForeColor = Color.Black;
                }
            }
            catch (Exception ex)
            {
                // Failures are traced only, leaving the list as far as it had been rebuilt.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Populate the list of workpapers with binder
        /// </summary>
        private void PopulateWorkpaperList()
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // Two sources are combined: the binder's workpaper definitions from
                    // DataStorage, and a serialized info list from BinderServices that supplies
                    // display names.
                    BinderServices binderServices = new BinderServices();
                    BaseWorkpaperDefinitionList binderWorkpapers = DataStorage.GetWorkpapersForBinder(new BinderInfo(m_InfoToRiskPane.BinderID, string.Empty, string.Empty, string.Empty));
                    string strWorkpaperInfoList = binderServices.GetAllWorkpaperInfoInBinder(m_InfoToRiskPane.BinderID);
                    WorkpaperInformationList workpaperInfoList = new WorkpaperInformationList();

                    // The reload is skipped when the combo holds as many items as the binder has
                    // workpapers.
                    if (binderWorkpapers != null && binderWorkpapers.Count == cmbWorkpaper.Items.Count)
                    {
                        // The combo holds only workpapers of the working title, so the counts
                        // match when every binder workpaper belongs to it;
                        // m_OwnerWorkpaperDefinition then keeps its value from the earlier load.
                        return;
                    }

                    // An empty info string leaves the list empty, so each workpaper below is named
                    // by its instance ID.
                    if (!string.IsNullOrEmpty(strWorkpaperInfoList))
                        workpaperInfoList.DeSerialize(strWorkpaperInfoList);

                    // Add all workpapers to the combobox
                    if (binderWorkpapers != null && binderWorkpapers.Count > 0)
                    {
                        // The selection is read before the items are reloaded. Any item it finds
                        // is reselected by instance ID below.
                        BaseWorkpaperDefinition curSelectedWorkpaper = cmbWorkpaper.Items.Count > 0 ? cmbWorkpaper.SelectedItem as BaseWorkpaperDefinition : null;
                        // clear items, otherwise will have duplicates each time this method is called
                        cmbWorkpaper.Items.Clear();

                        foreach (BaseWorkpaperDefinition wpDef in binderWorkpapers)
                        {
                            // Only workpapers of the working title are listed, with title IDs
                            // compared trimmed and case-insensitive.
                            if (wpDef.TitleID.Trim().ToUpper() == m_InfoToRiskPane.WorkingTitleID.Trim().ToUpper())
                            {
                                WorkpaperInformation workpaperInfo = workpaperInfoList.GetWorkpaperByInstanceID(wpDef.InstanceID.ToString());

                                // The definition object itself is renamed before it is added,
                                // falling back to the instance ID text when no info entry exists.
                                wpDef.WorkpaperName = workpaperInfo == null ? wpDef.InstanceID.ToString() : workpaperInfo.WorkpaperName;
                                cmbWorkpaper.Items.Add(wpDef);
                            }
                        }                        
                        
                        // The owner is searched among all binder workpapers, not only the listed
                        // ones; a malformed instance ID makes new Guid throw, which the catch
                        // below traces and rethrows.
                        m_OwnerWorkpaperDefinition = binderWorkpapers.SearchBasedOnInstanceId(new Guid(m_InfoToRiskPane.WorkingWorkpaperInstanceID));

                        // Selection order: the item selected before the reload, else the owner
                        // workpaper, else the first item; if the earlier selection is no longer
                        // listed, nothing is selected.
                        for (int count = 0; count < cmbWorkpaper.Items.Count; count++)
                        {
                            if (curSelectedWorkpaper != null)
                            {
                                if (((BaseWorkpaperDefinition)cmbWorkpaper.Items[count]).InstanceID == curSelectedWorkpaper.InstanceID)
                                {
                                    cmbWorkpaper.SelectedIndex = count;
                                    break;
                                }
                            }
                            else if (m_OwnerWorkpaperDefinition != null)
                            {
                                if (((BaseWorkpaperDefinition)cmbWorkpaper.Items[count]).InstanceID == m_OwnerWorkpaperDefinition.InstanceID)
                                {
                                    cmbWorkpaper.SelectedIndex = count;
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
        ///  Reset risk detail
        /// </summary>
        private void ResetRiskDetail()
        {
            try
            {
                // Assigning through the property runs SetRiskDetailData, which reloads the lists
                // and placeholders for the new empty detail.
                this.RiskDetailData = new MajorProgramComReqRiskDetail();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reset user controls
        /// </summary>
        public void ResetUI()
        {
            try
            {
                // Fields are reset by hand first; ResetRiskDetail then loads an empty detail over
                // them, applying the same placeholders again.
                txtMajorProgram.Text = ResourceHelper.GetString("DefaultAuditText");

                // Unchecking every item matters because PopulateMajorProgram keeps checked
                // programs checked, so without this the old programs would carry over into the new
                // risk.
                for (int i = 0; i < lstMajorProgram.Items.Count; ++i)
                {
                    lstMajorProgram.SetItemCheckState(i, CheckState.Unchecked);
                }

                txtName.Text = ResourceHelper.GetString("DefaultText");
                txtName.ForeColor = Color.DarkGray;
                txtName.Enabled = true;
                txtDescription.Text = ResourceHelper.GetString("DefaultText");
                txtDescription.ForeColor = Color.DarkGray;
                chkFraudRisk.Checked = false;
                // Significant is the default type for a new risk, matching SetRiskDetailData
                // outside edit mode.
                chkSignificantRisk.Checked = true;
                cmbWorkpaper.Text = ResourceHelper.GetString("DefaultAuditText");
                txtPlannedResponse.Text = ResourceHelper.GetString("DefaultText");
                txtPlannedResponse.ForeColor = Color.DarkGray;
                cmbWorkpaper.SelectedIndex = -1;
                // Edit mode is cleared before ResetRiskDetail so that SetRiskDetailData applies
                // the new-risk defaults.
                m_EditMode = false;

                // Set default workpaper to workpaper that launched binder
                if (m_OwnerWorkpaperDefinition != null)
                {
                    for (int index = 0; index < cmbWorkpaper.Items.Count; index++)
                    {
                        BaseWorkpaperDefinition wpDef = cmbWorkpaper.Items[index] as BaseWorkpaperDefinition;

                        if (wpDef.InstanceID == m_OwnerWorkpaperDefinition.InstanceID)
                        {
                            cmbWorkpaper.SelectedIndex = index;
                            break;
                        }
                    }
                }

                ResetRiskDetail();
                ResetMajorProgram();
                txtMajorProgram.Focus();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Reset Major Program
        /// </summary>
        private void ResetMajorProgram()
        {
            try
            {
                // Only hides the checklist; its items and check states are kept.
                if (lstMajorProgram.Visible)
                {
                    lstMajorProgram.Visible = false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Handles the selected index changed event of checked list box     
        /// </summary>
        private void lstMajorProgram_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Revalidates on selection changes too, so Save tracks clicks in the list.
                RequiredFieldValidation(false);              
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Check if the required fields are empty.
        /// </summary>
        private bool RequiredFieldValidation(bool ShowMessage)
        {
            // With ShowMessage false, every rule is checked and only Save's enabled state changes;
            // with true, the first failing rule shows a message, focuses its control and returns
            // false without touching Save.
            using (FunctionTimer timer = new FunctionTimer(ShowMessage.ToString()))
            {
                try
                {
                    bool isAllRequiredFieldFilled = true;

                    // Name and description count as empty when the trimmed text is blank or equals
                    // the DefaultText placeholder.
                    if (txtName.Text.Trim() == ResourceHelper.GetString("DefaultText") || txtName.Text.Trim() == string.Empty)
                    {
                        if (ShowMessage)
                        {
                            MessageBox.Show(ResourceHelper.GetString("Msg_Input_Empty"), ResourceHelper.GetMessageCaption());
                            txtName.Focus();
                            return false;
                        }
                        isAllRequiredFieldFilled = false;
                    }

                    // Check duplicate control risk name.
                    if (ClientServices.IsDuplicateRiskName(m_InfoToRiskPane.BinderID, m_InfoToRiskPane.WorkingTitleID, m_RiskDetailData.Id, txtName.Text))
                    {
                        // The duplicate-name service call runs on each validation, including every
                        // name change, but it affects the outcome only when messages are shown.
                        if (ShowMessage)
                        {

                            MessageBox.Show(ResourceHelper.GetString("Msg_Duplicate_Risk_Name"), ResourceHelper.GetMessageCaption());
                            txtName.Focus();
                            return false;
                        }
                    }

                    if (txtDescription.Text.Trim() == ResourceHelper.GetString("DefaultText") || txtDescription.Text.Trim() == string.Empty)
                    {
                        if (ShowMessage)
                        {
                            MessageBox.Show(ResourceHelper.GetString("Msg_Input_Empty"), ResourceHelper.GetMessageCaption());
                            txtDescription.Focus();
                            return false;
                        }
                        isAllRequiredFieldFilled = false;
                    }                    

                    // At least one risk type must be checked.
                    if (!chkFraudRisk.Checked && !chkSignificantRisk.Checked)
                    {
                        if (ShowMessage)
                        {
                            MessageBox.Show(ResourceHelper.GetString("Msg_Input_Empty"), ResourceHelper.GetMessageCaption());
                            chkSignificantRisk.Focus();
                            return false;
                        }
                        isAllRequiredFieldFilled = false;
                    }

                    // Test Major Program checkbox is selected.
                    if (lstMajorProgram.CheckedItems.Count <= 0)
                    {
                        // The summary box takes focus because the checklist is not a tab stop and
                        // may be hidden.
                        if (ShowMessage)
                        {
                            MessageBox.Show(ResourceHelper.GetString("Msg_Input_Empty"), ResourceHelper.GetMessageCaption());
                            txtMajorProgram.Focus();
                            return false;
                        }
                        isAllRequiredFieldFilled = false;
                    }

                    // Reaching here means no message was shown, so true does not mean all fields
                    // are filled; message-mode callers rely on the earlier false returns.
                    EnableDisableSaveButton(isAllRequiredFieldFilled);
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
        /// Enable or disable the save button.
        /// </summary>
        private void EnableDisableSaveButton(bool isEnabled)
        {
            try
            {
                btnSave.Enabled = isEnabled;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Check if the value has been changed.
        /// </summary>
        public bool IsValueChanged()
        {
            try
            {
                // For a new risk, a text field that differs from its placeholder and is not empty,
                // a type other than the Significant default, or a workpaper other than the owner
                // counts as a change.
                if (!IsEditMode)
                {
                    if (!txtName.Text.Equals(ResourceHelper.GetString("DefaultText")) && !txtName.Text.Equals(string.Empty) ||
                        !txtDescription.Text.Equals(ResourceHelper.GetString("DefaultText")) && !txtDescription.Text.Equals(string.Empty) ||
                        !txtPlannedResponse.Text.Equals(ResourceHelper.GetString("DefaultText")) && !txtPlannedResponse.Text.Equals(string.Empty) ||
                        !txtMajorProgram.Text.Equals(ResourceHelper.GetString("DefaultAuditText")) && !txtMajorProgram.Text.Equals(string.Empty))
                    {
                        return true;
                    }

                    // Fraud checked or Significant unchecked departs from the new-risk defaults
                    // that ResetUI sets.
                    if (chkFraudRisk.Checked || !chkSignificantRisk.Checked)
                    {
                        return true;
                    }

                    if (cmbWorkpaper.SelectedIndex != -1)
                    {
                        // The owner workpaper is the default selection, so only a different
                        // instance counts.
                        BaseWorkpaperDefinition wpDef = cmbWorkpaper.Items[cmbWorkpaper.SelectedIndex] as BaseWorkpaperDefinition;

                        if (wpDef.InstanceID != m_OwnerWorkpaperDefinition.InstanceID)
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    // In edit mode, text fields are compared with the loaded detail, and a field
                    // showing the placeholder is not counted.
                    if (m_RiskDetailData != null)
                    {
                        string strMajorPrgName = string.Empty;

                        if (!txtName.Text.Equals(m_RiskDetailData.Name) && !txtName.Text.Equals(ResourceHelper.GetString("DefaultText")) ||
                            !txtDescription.Text.Equals(m_RiskDetailData.Description) && !txtDescription.Text.Equals(ResourceHelper.GetString("DefaultText")) ||
                            !txtPlannedResponse.Text.Equals(m_RiskDetailData.PlannedResponse) && !txtPlannedResponse.Text.Equals(ResourceHelper.GetString("DefaultText")))
                        {
                            return true;
                        }

                        // A type stored in the detail whose box is now unchecked counts as a
                        // change.
                        if ((m_RiskDetailData.Types.Contains(chkFraudRisk.Text.Trim().Replace("&", "")) && !chkFraudRisk.Checked) ||
                            (m_RiskDetailData.Types.Contains(chkSignificantRisk.Text.Trim().Replace("&", "")) && !chkSignificantRisk.Checked))
                        {
                            return true;
                        }

                        // Stored program names found in the list are joined in the detail's order
                        // and compared with the summary; e.g. stored A and B give "AsB" with
                        // separator s, so a summary of only "A" counts as a change.
                        if (m_RiskDetailData.MajorProgramRiskAssociationList != null && m_RiskDetailData.MajorProgramRiskAssociationList.Count > 0)
                        {
                            foreach (MajorProgramRiskAssociation mpAssociation in m_RiskDetailData.MajorProgramRiskAssociationList)
                            {
                                for (int count = 0; count < lstMajorProgram.Items.Count; ++count)
                                {
                                    if (Convert.ToString(lstMajorProgram.Items[count]).Trim().ToUpper() == mpAssociation.Name.Trim().ToUpper())
                                    {
                                        strMajorPrgName = strMajorPrgName + mpAssociation.Name + Constants.FloatieSeparator.ToString();
                                    }
                                }
                            }

                            if (txtMajorProgram.Text != strMajorPrgName.TrimEnd(Constants.FloatieSeparator) && !txtMajorProgram.Text.Equals(ResourceHelper.GetString("DefaultAuditText")))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // False means nothing differed or an exception was traced.
            return false;
        }

        /// <summary>
        /// Resize the Custom Control User Panel
        /// </summary>
        private void MajorProgramLevelRisk_Resize(object sender, EventArgs e)
        {
            try
            {
                // Keeps the scrolling field panel filling the space above the docked save panel,
                // e.g. a height of 479 minus the 38-pixel save panel gives 441.
                this.pnlContainer.Height = this.Height - this.pnlSave.Height;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// If the textbox is null, reset the Default text.
        /// </summary>
        private void txtBox_LostFocus(object sender, EventArgs e)
        {
            try
            {
                // Whitespace-only text becomes the gray placeholder, which GetRiskDetailData later
                // stores as empty.
                if (((TextBox)sender).Text.Trim() == string.Empty)
                {
                    ((TextBox)sender).Text = ResourceHelper.GetString("DefaultText");
                    ((TextBox)sender).ForeColor = Color.DarkGray;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// If text equals Default text, clear the control.
        /// </summary>
        private void Text_Enter(object sender, EventArgs e)
        {
            try
            {
                // Entering a box that shows the placeholder clears it and turns the text black;
                // real text is left in place.
                if (((TextBox)sender).Text.Trim() == ResourceHelper.GetString("DefaultText"))
                {
                    ((TextBox)sender).Text = string.Empty;
                    ((TextBox)sender).ForeColor = Color.Black;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This method is used to show or hide the major program list.
        /// </summary>
        private void btnExpandCollapse_Click(object sender, EventArgs e)
        {
            try
            {                
                // The list is refreshed from the service on each toggle, keeping checked programs
                // checked, before its visibility flips; the summary box is wired to this handler
                // too.
                PopulateMajorProgram();

                lstMajorProgram.Visible = !lstMajorProgram.Visible;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Save the control risk.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                BinderServices binderServices = new BinderServices();

                // Reading RiskDetailData copies the form into the detail first, so the loop sees
                // the programs checked right now.
                MajorProgramListData majorProgramList = ((MajorProgramComReqRiskDetail)RiskDetailData).MajorProgramRiskAssociationList;
                string errMsgKBA502 = string.Empty;

                // For each program, a missing KBA502 or a failed workpaper state check stops the
                // save at once, while missing editor rights are collected so all affected
                // workpapers appear in one message.
                foreach (MajorProgramRiskAssociation major in majorProgramList)
                {
                    if (!binderServices.IsBinderContainsKBA502(m_InfoToRiskPane.BinderID, m_InfoToRiskPane.WorkingTitleID, major.Key))
                    {
                        MessageBox.Show(ResourceHelper.GetString("Msg_RiskKBA502NA"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    if (!BinderServices.IsRiskWorkpaperStateForEditing(m_InfoToRiskPane.BinderID, m_InfoToRiskPane.WorkingTitleID, major.Key, true))
                    {
                        return;
                    }
                    if (!binderServices.IsUserHasCurrentEditorRightForKBA502(m_InfoToRiskPane.BinderID, m_InfoToRiskPane.WorkingTitleID, major.Key))
                    {
                        string kBA502Info = binderServices.GetIndexAndNameOfKBA502(m_InfoToRiskPane.BinderID, m_InfoToRiskPane.WorkingTitleID, major.Key);
                        errMsgKBA502 = errMsgKBA502 + kBA502Info + Environment.NewLine;
                    }
                }
                if (!string.IsNullOrEmpty(errMsgKBA502))
                {
                    MessageBox.Show("You cannot modify risks because you are not the current editor for the " +
                        "following summary of risk assessment workpapers. Become the current editor before " +
                        "adding or editing a risk." + Environment.NewLine +
                        errMsgKBA502, "ProSystem fx Knowledge Coach",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // In edit mode the linked audit program rights check uses m_OldRiskName, the name
                // the risk was loaded with.
                if (m_EditMode)
                {
                    if (!BinderServices.IsUserHasCurrentEditorRightForLinkedRiskAuditProgram(m_InfoToRiskPane.BinderID, m_InfoToRiskPane.WorkingTitleID, m_OldRiskName, true))
                    {
                        return;
                    }
                }
                
                // Field validation with messages runs only after the rights checks pass; on
                // failure nothing is saved and the input stays on the form.
                if (RequiredFieldValidation(true))
                {
                    // RiskDetailData is read again here, copying the form once more before it is
                    // serialized and sent.
                    ClientServices.RefreshRiskDetail(m_InfoToRiskPane.BinderID, m_InfoToRiskPane.WorkingTitleID, m_InfoToRiskPane.WorkpaperInstanceID, RiskDetailData.Serialize());

                    ResetUI();
                    ResetRiskDetail();
                    ResetMajorProgram();
                    this.BringToFront();
                    // Listeners are notified only after the form has been cleared for the next
                    // risk.
                    if (OnRiskAdded != null)
                        OnRiskAdded();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// If checked list box is visible, when other controls are clicked and get focus, hide it.
        /// </summary>
        private void control_Click(object sender, EventArgs e)
        {
            try
            {
                // Clicking any other field or panel collapses the drop-down checklist.
                ResetMajorProgram();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Reset the current tab.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                ResetUI();
                // The detail is replaced directly rather than through the setter, so the controls
                // are not reloaded again after ResetUI.
                m_RiskDetailData = new MajorProgramComReqRiskDetail();

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Update the major program text when a major
        /// program is checked or unchecked
        /// </summary>
        private void lstMajorProgram_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            try
            {
                // ItemCheck fires before CheckedItems reflects the new state, which is why
                // checking appends one name while unchecking rebuilds from CheckedItems, skipping
                // the item at e.Index.
                if (e.NewValue == CheckState.Checked)
                {
                    // If the summary still shows the placeholder, the name replaces it; otherwise
                    // it is appended after the separator, e.g. "A" becomes "AsB" with separator s.
                    if (txtMajorProgram.Text.Trim() != ResourceHelper.GetString("DefaultAuditText"))
                    {
                        txtMajorProgram.Text = txtMajorProgram.Text + Constants.FloatieSeparator.ToString() + ((MajorProgramRiskAssociation)lstMajorProgram.Items[e.Index]).Name;
                    }
                    else
                    {
                        txtMajorProgram.Text = ((MajorProgramRiskAssociation)lstMajorProgram.Items[e.Index]).Name;
                    }

                    txtMajorProgram.ForeColor = Color.Black;
                }
                else if (e.NewValue == CheckState.Unchecked)
                {
                    StringBuilder majorPrgString = new StringBuilder();

                    foreach (MajorProgramRiskAssociation major in lstMajorProgram.CheckedItems)
                    {
                        // Items are matched by trimmed, case-insensitive key, so every checked
                        // item sharing the unchecked item's key is left out.
                        if (major.Key.Trim().ToUpper() == ((MajorProgramRiskAssociation)lstMajorProgram.Items[e.Index]).Key.Trim().ToUpper())
                        {
                            continue;
                        }
                        majorPrgString.Append(major.Name + Constants.FloatieSeparator.ToString());
                    }
                    if (!string.IsNullOrEmpty(majorPrgString.ToString()))
                    {
                        txtMajorProgram.Text = majorPrgString.ToString().TrimEnd(Constants.FloatieSeparator);
                        txtMajorProgram.ForeColor = Color.Black;
                    }
                    else
                    {
                        // With nothing left checked the gray placeholder returns, which
                        // RequiredFieldValidation and IsValueChanged treat as no selection.
                        txtMajorProgram.Text = ResourceHelper.GetString("DefaultAuditText");
                        txtMajorProgram.ForeColor = Color.DarkGray;
                    }
                }

                RequiredFieldValidation(false);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This method is used to restrict invalid input of risk name
        /// </summary>
        private void txtName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Characters listed in InvalidInputChar are dropped as they are typed; pasted text is
            // cleaned in txtName_TextChanged.
            if (CommonFunctions.InvalidInputChar.Contains(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// This method is used to remove invalid input character from a risk name
        /// </summary>
        private void txtName_TextChanged(object sender, EventArgs e)
        {
            // When the focused box still holds the placeholder, both the box and this local copy
            // are emptied, so the placeholder is not written back below.
            string textInput = (sender as TextBox).Text;
            // Only a focused box is treated as user typing; a placeholder written by code while
            // the box is unfocused keeps its gray color.
            if ((sender as TextBox).Focused)
            {
                if (textInput == ResourceHelper.GetString("DefaultText"))
                {
                    (sender as TextBox).Clear();
                    textInput = string.Empty;
                }
                (sender as TextBox).ForeColor = Color.Black;
            }
            (sender as TextBox).Text = CommonFunctions.RemoveInvalidInputChar(textInput);
            // Revalidation runs on every change, including the placeholder writes made by
            // SetRiskDetailData and ResetUI.
            RequiredFieldValidation(false);
        }

        /// <summary>
        /// Mirrors the name handler without character filtering: a focused box showing the
        /// placeholder is cleared and turned black, then Save is revalidated.
        /// </summary>
        private void txtDescription_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (((TextBox)sender).Focused)
                {
                    if (((TextBox)sender).Text == ResourceHelper.GetString("DefaultText"))
                    {
                        ((TextBox)sender).Clear();
                    }
                    (sender as TextBox).ForeColor = Color.Black;
                }
                RequiredFieldValidation(false);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Shared by both risk-type boxes, so unchecking both disables Save.
        /// </summary>
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                RequiredFieldValidation(false);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
