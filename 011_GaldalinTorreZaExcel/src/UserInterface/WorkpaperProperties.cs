/*
 * Lets a user view or edit a workpaper's type, description, industry types, engagement types,
 * source and title help, using one BusinessLogic.WorkpaperProperties object as the stored
 * baseline. The constructor chooses a layout by mode. In TemplateManager mode, it loads template
 * versions and swaps the editors for read-only labels. In WorkpaperEditor mode, InitializeControl
 * fills the editors from the business object while m_bInitializing mutes the change handler. After
 * that, Something_Changed recomputes ChangesExist by comparing each control with the stored value.
 * Apply validates, saves and then calls InitializeControl again so the controls match what was
 * stored. Multi-select values are kept as one string joined with '|'.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Excel.BusinessLogic;
using Galdalin.TorreZa.Excel.Common;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Excel.Helper.Messages;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using System.IO;
using Galdalin.Engagement;
using Galdalin.Engagement.DataAccess;
using System.Drawing;

namespace Galdalin.TorreZa.Excel.UserInterface
{
    //*********************************************************
    // Contains source properties for a workpaper.
    //*********************************************************
    public partial class WorkpaperProperties : BaseControl
    {
        //Separator used between multiple selected values
        private const char PropertySeparator = '|';

        //Business logic for the workpaper properties
        private BusinessLogic.WorkpaperProperties m_WorkpaperPropertiesBL;

        //True while the controls are being filled
        private bool m_bInitializing;

        //*********************************************************
        // Class constructors
        //*********************************************************
        #region Public Constructors
        public WorkpaperProperties()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                //Set PreferredHeight
                m_PreferredHeight = 430;

                //this call is required by the Windows.Forms Designer
                InitializeComponent();

                //Make transparent background for HELP images
                Bitmap bmp;

                // The designer loads this image from resources. Its magenta pixels are made
                // transparent so the icon blends with the pane background.
                bmp = (Bitmap)m_picTitleHelp.Image;
                bmp.MakeTransparent(Color.Magenta);   //make transparent
                this.m_picTitleHelp.Image = bmp;       //assign
                
                // Created once and shared by every method here: its values are what DoChangesExist
                // compares against and what Apply writes through.
                m_WorkpaperPropertiesBL = new BusinessLogic.WorkpaperProperties();
                // RefreshTemplateVersion must run before UseModeUI, because UseModeUI copies
                // LatestTemplateVersion and WorkpaperTemplateVersion from the business object into
                // labels. The Resize handler is attached only in this mode.
                if (Globals.ThisWorkbook.KTWorkpaperMode == WorkpaperMode.TemplateManager)
                {
                    RefreshTemplateVersion();
                    UseModeUI();
                    this.Resize += new System.EventHandler(this.WorkpaperProperties_Resize);
                }
                else
                {
                    // An invalid-data error is shown only for a workbook that already has a path.
                    // Any exception is traced and not rethrown, so the control is still built.
                    try
                    {
                        //If the worksheet is new we will not check for valid data
                        if (!m_WorkpaperPropertiesBL.IsValid() && !Globals.ThisWorkbook.IsPathless)
                        {
                            //Invalid Title help info
                            ExcelMessageBox.ShowError(Galdalin_TorreZa_Excel_MessageResources.Msg_WorkpaperProperties_InvalidValues);
                        }

                        //Add width to DropDownList for display whole Data
                        m_cmbTitleHelp.DropDownWidth = GetDropDownWidth(m_cmbTitleHelp);
                    }
                    catch (Exception ex)
                    {
                        //send to trace function
                        GaldalinTrace.WriteException(ex);
                    }
                }
            }
        }
        #endregion

        #region Public Properties

        //Get Industry Type name
        private string IndustryType
        {
            get
            {
                // Joins the checked industry names with '|' and no trailing separator. For
                // example, checked "Retail" and "Banking" give "Retail|Banking". With nothing
                // checked the result is "", which IsValid rejects.
                System.Text.StringBuilder names = new System.Text.StringBuilder();
                

                // CheckedItems come in list order, so the joined string follows the list's order,
                // not the order the user clicked.
                for (int index = 0; index < m_chklIndType.CheckedItems.Count; index++)
                {
                    if (index > 0) { names.Append(PropertySeparator); }  //separator index
                    names.Append(m_chklIndType.CheckedItems[index].ToString());
                }
                return names.ToString();
            }
        }

        //Get Engagement Type name
        private string EngagementType
        {
            get
            {
                // Built the same way as IndustryType; for example, one checked item gives just
                // that name with no separator.
                System.Text.StringBuilder names = new System.Text.StringBuilder();

                for (int index = 0; index < m_chklEngType.CheckedItems.Count; index++)
                {
                    if (index > 0) { names.Append(PropertySeparator); }  //separator index
                    names.Append(m_chklEngType.CheckedItems[index].ToString());
                }
                return names.ToString();
            }
        }
        #endregion Public Properties

        #region Public Methods
        //Initializes the control within the Ribbon.
        protected override void InitializeControl()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    int itemIndex;  //Index of the Industry or Engagement element

                    // Setting DataSource, SelectedIndex and check states raises the change events
                    // wired in the designer. This flag makes Something_Changed ignore them until
                    // filling is done.
                    m_bInitializing = true;
                    // In any other mode, nothing is filled and DoChangesExist returns false, so
                    // ChangesExist ends up false.
                    if (Globals.ThisWorkbook.KTWorkpaperMode == WorkpaperMode.WorkpaperEditor)
                    {
                        base.InitializeControl();

                        //----------WP Type---------------
                        m_cmbWPType.SelectedIndex = -1;
                        // The selection is cleared before binding the list, then set by exact text
                        // match against the stored value.
                        m_cmbWPType.DataSource = m_WorkpaperPropertiesBL.WorkpaperTypeList;
                        // FindStringExact returns -1 when the stored type is not in the list. That
                        // leaves no selection, which IsValid later reports as incomplete.
                        m_cmbWPType.SelectedIndex = m_cmbWPType.FindStringExact(m_WorkpaperPropertiesBL.WorkpaperType);

                        //----------WP Description--------
                        m_txtWPDescription.Text = m_WorkpaperPropertiesBL.WorkpaperDescription;

                        //----------Industry Type---------
                        m_chklIndType.Items.Clear();
                        // Items are cleared first, so calling this again after Apply rebuilds the
                        // list instead of appending duplicates.
                        foreach (string item in m_WorkpaperPropertiesBL.IndustryTypeList)
                        {
                            //Find & Add Items to Checked List
                            m_chklIndType.Items.Add(item);
                        }
                        //Check the stored values separated by '|'
                        foreach (string itemIndustry in m_WorkpaperPropertiesBL.IndustryType.Split(PropertySeparator))
                        {
                            //String to CheckListBox
                            itemIndex = m_chklIndType.Items.IndexOf(itemIndustry);
                            // The stored string is split on '|'. Each part that matches a list
                            // item is checked, and parts not in the list are skipped silently. For
                            // example, "Retail|Banking" with only "Retail" listed checks one item.
                            if (itemIndex != -1)
                            {
                                //Selected the IndNames
                                m_chklIndType.SetItemChecked(itemIndex, true);
                            }
                        }

                        //---------Engagement Type---------
                        m_chklEngType.Items.Clear();
                        foreach (string item in m_WorkpaperPropertiesBL.EngagementTypeList)
                        {
                            //Find & Add Items to Checked List
                            m_chklEngType.Items.Add(item);
                        }
                        //Check the stored values separated by '|'
                        foreach (string itemEngagement in m_WorkpaperPropertiesBL.EngagementType.Split(PropertySeparator))
                        {
                            //String to CheckListBox
                            itemIndex = m_chklEngType.Items.IndexOf(itemEngagement);
                            // Same matching as for industry types: unknown stored engagement names
                            // leave nothing checked for them.
                            if (itemIndex != -1)
                            {
                                //Selected the EngNames
                                m_chklEngType.SetItemChecked(itemIndex, true);
                            }
                        }

                        //---------WP Source----------
                        m_cmbWPSource.SelectedIndex = -1;
                        // Same bind-then-select pattern as the workpaper type combo; an unmatched
                        // stored source leaves SelectedIndex at -1.
                        m_cmbWPSource.DataSource = m_WorkpaperPropertiesBL.WorkpaperSourceList;
                        m_cmbWPSource.SelectedIndex = m_cmbWPSource.FindStringExact(m_WorkpaperPropertiesBL.WorkpaperSource);

                        //---------Title help ------------
                        m_cmbTitleHelp.SelectedIndex = -1;
                        m_cmbTitleHelp.DataSource = m_WorkpaperPropertiesBL.TitleHelpList;
                        // The title help combo is not a DropDownList, so only an exact list match
                        // gives it a selected item here.
                        m_cmbTitleHelp.SelectedIndex = m_cmbTitleHelp.FindStringExact(m_WorkpaperPropertiesBL.TitleHelp);
                    }
                    m_bInitializing = false;
                    // Right after loading, this is normally false. It comes out true when a stored
                    // value could not be matched. For example, a stored type missing from the list
                    // leaves the combo Text as "", which differs from the stored type.
                    ChangesExist = DoChangesExist();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);  
                    // Traced and rethrown so the caller sees that filling failed.
                    throw;
                }
            }
        }

        //method to perfom the post back operation
        public override void Apply()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    // IsValid shows its own message and focuses the offending control, so nothing
                    // is saved when it fails. Because IsValid requires a title help selection,
                    // SelectedItem is not null in the save call.
                    if (IsValid())
                    {
                        //Save data to WPProperties.
                        m_WorkpaperPropertiesBL.SaveWorkpaperProperties(m_cmbWPType.Text, m_txtWPDescription.Text, IndustryType, EngagementType, m_cmbWPSource.Text, m_cmbTitleHelp.SelectedItem.ToString());

                        // Reloads the controls from the business object after saving, which also
                        // recomputes ChangesExist from the new baseline.
                        InitializeControl();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Unlike InitializeControl, errors here are shown to the user and not
                    // rethrown.
                    ExcelMessageBox.ShowError(ex.Message);
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Reports whether any editor differs from the value last loaded into the business object;
        /// used after filling and on every user change.
        /// </summary>
        private bool DoChangesExist()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.ThisWorkbook.KTWorkpaperMode == WorkpaperMode.WorkpaperEditor)
                    {
                        // Industry and engagement types are compared as whole joined strings.
                        // Title help goes through Convert.ToString, so a null SelectedItem
                        // compares as "" instead of throwing.
                        return (m_cmbWPType.Text != m_WorkpaperPropertiesBL.WorkpaperType ||
                            m_txtWPDescription.Text != m_WorkpaperPropertiesBL.WorkpaperDescription ||
                            IndustryType != m_WorkpaperPropertiesBL.IndustryType ||
                            EngagementType != m_WorkpaperPropertiesBL.EngagementType ||
                            m_cmbWPSource.Text != m_WorkpaperPropertiesBL.WorkpaperSource ||
                            Convert.ToString(m_cmbTitleHelp.SelectedItem) != m_WorkpaperPropertiesBL.TitleHelp);
                    }
                    // Outside WorkpaperEditor mode there are no editable values, so there are
                    // never pending changes.
                    return (false);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        //Validate all the info in the workpaper.
        private bool IsValid()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {

                    //if Workpaper type is empty it is not valid
                    if (m_cmbWPType.SelectedIndex == -1)
                    {
                        // Checks run in screen order and stop at the first failure, so the user
                        // gets one message, with focus on that field.
                        ExcelMessageBox.ShowError(Galdalin_TorreZa_Excel_MessageResources.Msg_WorkpaperProperties_CompleteAll);
                        m_cmbWPType.Focus();
                        return false;
                    }

                    //if Workpaper description is empty it is not valid
                    if (m_txtWPDescription.Text.Trim() == string.Empty)
                    {
                        // Because of the Trim, whitespace-only text counts as empty; Apply still
                        // saves the text untrimmed.
                        ExcelMessageBox.ShowError(Galdalin_TorreZa_Excel_MessageResources.Msg_WorkpaperProperties_CompleteAll);
                        m_txtWPDescription.Focus();
                        return false;
                    }

                    //if IndType name is empty it is not valid
                    if (IndustryType == "")
                    {
                        // An empty joined string means no industry item is checked.
                        ExcelMessageBox.ShowError(Galdalin_TorreZa_Excel_MessageResources.Msg_WorkpaperProperties_CompleteAll);
                        m_chklIndType.Focus();
                        return false;
                    }

                    //if EngType name is empty it is not valid
                    if (EngagementType == "")
                    {
                        ExcelMessageBox.ShowError(Galdalin_TorreZa_Excel_MessageResources.Msg_WorkpaperProperties_CompleteAll);
                        m_chklEngType.Focus();
                        return false;
                    }

                    //if Workpaper Source is empty it is not valid
                    if (m_cmbWPSource.SelectedIndex == -1)
                    {
                        ExcelMessageBox.ShowError(Galdalin_TorreZa_Excel_MessageResources.Msg_WorkpaperProperties_CompleteAll);
                        m_cmbWPSource.Focus();
                        return false;
                    }

                    //if Title help is empty it is not valid
                    if (m_cmbTitleHelp.SelectedIndex == -1)
                    {
                        // Title help is the only check with its own message; the others share the
                        // complete-all message.
                        ExcelMessageBox.ShowError(Galdalin_TorreZa_Excel_MessageResources.Msg_WorkpaperProperties_InvalidTitleHelp);
                        m_cmbTitleHelp.Focus();
                        return false;
                    }

                    // Reached only when every field has a value.
                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        //Shows the properties as read-only labels
        private void UseModeUI()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    //Displayed this control in expanded mode -- no collapse header
                    m_PaneCake.HeaderRequired = true;
                    // In this read-only layout the pane header is shown and cannot be collapsed.
                    m_PaneCake.HeaderNonCollapsible = true;

                    //Changed the font type on WPProperties groups
                    m_lblWPType.Font = new Font(m_lblWPType.Font, FontStyle.Bold);
                    m_lblWPDesc.Font = new Font(m_lblWPDesc.Font, FontStyle.Bold);
                    m_lblIndType.Font = new Font(m_lblIndType.Font, FontStyle.Bold);
                    m_lblEngType.Font = new Font(m_lblEngType.Font, FontStyle.Bold);

                    // Each editor is replaced by a value label at the editor's position, and the
                    // editor is hidden.
                    m_lblWorkpaperTypeValue.Location = m_cmbWPType.Location;
                    m_lblWorkpaperTypeValue.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
                    m_lblWorkpaperTypeValue.Text = m_WorkpaperPropertiesBL.WorkpaperType;
                    m_cmbWPType.Visible = false;

                    m_lblWorkpaperDescriptionValue.Location = m_txtWPDescription.Location;
                    m_lblWorkpaperDescriptionValue.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
                    m_lblWorkpaperDescriptionValue.Text = m_WorkpaperPropertiesBL.WorkpaperDescription;
                    m_txtWPDescription.Visible = false;

                    //add new labels for the checklist controls
                    m_lblIndustryTypeValue.Location = m_chklIndType.Location;
                    m_lblIndustryTypeValue.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
                    // Each '|' becomes a newline so every stored type shows on its own line; for
                    // example, "Retail|Banking" becomes two lines.
                    m_lblIndustryTypeValue.Text = m_WorkpaperPropertiesBL.IndustryType.Replace(PropertySeparator, '\n');
                    m_chklIndType.Visible = false;

                    m_lblEngagementTypeValue.Location = m_chklEngType.Location;
                    m_lblEngagementTypeValue.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
                    m_lblEngagementTypeValue.Text = m_WorkpaperPropertiesBL.EngagementType.Replace(PropertySeparator, '\n');
                    m_chklEngType.Visible = false;

                    panTemplateVersion.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
                    // These values come from RefreshTemplateVersion, which the constructor calls
                    // first.
                    lblDisplayLatestTemplateVersion.Text = m_WorkpaperPropertiesBL.LatestTemplateVersion;
                    lblDisplayWorkpaperTemplateVersion.Text = m_WorkpaperPropertiesBL.WorkpaperTemplateVersion;

                    // Source and title help get no read-only label; they are simply hidden.
                    m_cmbWPSource.Visible = false;
                    m_lblWPSource.Visible = false;
                    m_lblTitleHelp.Visible = false;
                    m_cmbTitleHelp.Visible = false;

                    //WPType
                    m_lblWorkpaperTypeValue.Height = Convert.ToInt32((m_lblWorkpaperTypeValue.CreateGraphics().MeasureString(m_lblWorkpaperTypeValue.Text, m_lblWorkpaperTypeValue.Font, m_lblWorkpaperTypeValue.Width)).Height);

                    //WPDesc
                    m_lblWorkpaperDescriptionValue.Height = Convert.ToInt32((m_lblWorkpaperDescriptionValue.CreateGraphics().MeasureString(m_lblWorkpaperDescriptionValue.Text, m_lblWorkpaperDescriptionValue.Font, m_lblWorkpaperDescriptionValue.Width)).Height);

                    //IndType
                    m_lblIndustryTypeValue.Height = Convert.ToInt32((m_lblIndustryTypeValue.CreateGraphics().MeasureString(m_lblIndustryTypeValue.Text, m_lblIndustryTypeValue.Font, m_lblIndustryTypeValue.Width)).Height);

                    //EngType
                    m_lblEngagementTypeValue.Height = Convert.ToInt32((m_lblEngagementTypeValue.CreateGraphics().MeasureString(m_lblEngagementTypeValue.Text, m_lblEngagementTypeValue.Font, m_lblEngagementTypeValue.Width)).Height);

                    // The heights measured above drive this stacking. Each value label sits
                    // directly under its heading, and the next heading sits 10 pixels below that
                    // value. For example, with the heading at Top 10 and Height 17 the value
                    // starts at 27; a value 15 high puts the description heading at 27+15+10=52.
                    m_lblWorkpaperTypeValue.Top = m_lblWPType.Top + m_lblWPType.Height;
                    m_lblWPDesc.Top = m_lblWorkpaperTypeValue.Top + m_lblWorkpaperTypeValue.Height + 10;
                    m_lblWorkpaperDescriptionValue.Top = m_lblWPDesc.Top + m_lblWPDesc.Height;
                    m_lblIndType.Top = m_lblWorkpaperDescriptionValue.Top + m_lblWorkpaperDescriptionValue.Height + 10;
                    m_lblIndustryTypeValue.Top = m_lblIndType.Top + m_lblIndType.Height;
                    m_lblEngType.Top = m_lblIndustryTypeValue.Top + m_lblIndustryTypeValue.Height + 10;
                    m_lblEngagementTypeValue.Top = m_lblEngType.Top + m_lblEngType.Height;

                    // The version panel starts 10 pixels below the last value. Inside it, the
                    // workpaper version heading and its value are stacked under the latest version
                    // text.
                    panTemplateVersion.Top = m_lblEngagementTypeValue.Bottom + 10;
                    lblWorkpaperTemplateVersion.Top = lblDisplayLatestTemplateVersion.Bottom + 10;
                    lblDisplayWorkpaperTemplateVersion.Top = lblWorkpaperTemplateVersion.Bottom + 10;
                    // With the designer sizes, the latest display label ends at 53+76=129. The
                    // workpaper heading then sits at 139 and ends at 152, and its value sits at
                    // 162 and ends at 236. The panel height becomes 9+236+10=255.
                    panTemplateVersion.Height = lblTemplateVersion.Top + lblDisplayWorkpaperTemplateVersion.Bottom + 10;
                    panTemplateVersion.Visible = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        //Changed method
        void Something_Changed(object sender, EventArgs e)
        {
            try
            {
                // This handler is wired to the combos' committed selections, the checked lists'
                // selection changes and the description's Validated event. A description edit
                // therefore counts only once focus leaves the box. Errors are traced and not
                // rethrown.
                if (!m_bInitializing)
                {
                    using (FunctionTimer functiontimer = new FunctionTimer())
                    {
                        ChangesExist = DoChangesExist();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        //To open the HTML help for the workpaper properties
        private void picTitleHelp_Click(object sender, EventArgs e)
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    //we will display the help file from the aplication
                    string helpFile = System.IO.Path.Combine(Globals.ThisWorkbook.ApplicationPath, HelpFileManager.m_strWMHelpFile);
                    // The help file is looked up under the workbook's application path, and the
                    // workpaper properties topic is opened.
                    HelpFileManager helpManager = new HelpFileManager(helpFile);
                    helpManager.ShowHTMLHelp(Convert.ToInt32(HelpFileManager.KT_HH_HelpTopic.KT_HH_PAGE_TITLEWPProperties), 0);
                }
                catch (Exception ex)
                {
                    //send to trace
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        //Mouse over the HELP images located on the right site
        private void picTitleHelp_MouseHover(object sender, EventArgs e)
        {
            try
            {
                //Display the tooltip
                System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
                // A new ToolTip is created on every hover and attached to the hovered picture box
                // with the text "Help".
                toolTip.SetToolTip(sender as System.Windows.Forms.PictureBox, "Help");
                toolTip.Active = true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion Private Methods

        #region Control member events
        /// <summary>
        /// Attached only in TemplateManager mode, to keep the pane the same size as this control.
        /// </summary>
        private void WorkpaperProperties_Resize(object sender, EventArgs e)
        {
            try
            {
                //Resize
                m_PaneCake.Size = this.Size;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region TemplateManager private methods
        private void RefreshTemplateVersion()
        {
            try
            {
                // Both versions are looked up for the current workbook's full name, using three
                // metadata values from the workpaper data access instance.
                DBAccessMgr prAppMgr = new DBAccessMgr();

                m_WorkpaperPropertiesBL.LatestTemplateVersion = prAppMgr.DiscoverLatestTemplate(Globals.ThisWorkbook.FullName, Galdalin.TorreZa.DataAccess.WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.STTitleLicenseGUID, Galdalin.TorreZa.DataAccess.WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.STWPTemplateGUID, Galdalin.TorreZa.DataAccess.WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.STTitleReleaseDate);

                m_WorkpaperPropertiesBL.WorkpaperTemplateVersion = prAppMgr.DiscoverTemplate(Globals.ThisWorkbook.FullName, Galdalin.TorreZa.DataAccess.WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.STTitleLicenseGUID, Galdalin.TorreZa.DataAccess.WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.STWPTemplateGUID, Galdalin.TorreZa.DataAccess.WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.STTitleReleaseDate);

            }
            catch (Exception ex)
            {
                // Failures are traced and swallowed, so UseModeUI still runs with whatever version
                // values the business object already held.
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
    }
}
