/*
 * Shows the options dialog used when pasting Knowledge Coach workpapers and exposes the user's
 * choices through two public properties. The constructor builds the controls, replaces their
 * designer text with localized strings, creates a fresh DataRetentionSettings, stores the title
 * and binder IDs, and sets up the licence from the passed XML. On Load the relative-workpaper
 * warning is built from the title's version data, and controls are disabled for users lacking the
 * sign-off or response rights. OK copies the control states into the properties and closes with
 * DialogResult.OK; Cancel or the Escape key closes with DialogResult.Cancel.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;

using Galdalin.KnowledgeCoach.ContentLibrary;

namespace Galdalin.KnowledgeCoach.Services
{
    public partial class PasteWorkpaper : Form
    {
        #region Properties
        /// <summary>
        /// Roll forward settings
        /// </summary>
        public bool UseRollForwardSettings
        {
            // Starts false from the constructor and is changed only by OK, to whether the
            // roll-forward option was checked.
            get;
            set;
        }

        /// <summary>
        /// Created anew by the constructor, so it is not null after construction; OK writes
        /// RFRetainData only for Keep all or Reset all, otherwise it keeps the value the new
        /// instance started with.
        /// </summary>
        public DataRetentionSettings RFSettings
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Used by Load, the help link and the licence setup to look up data by title; the binder
        /// path is used only by the help link.
        /// </summary>
        private string m_TitleId = string.Empty;
        private string m_BinderPath = string.Empty;

        #region Constructor
        public PasteWorkpaper(string titleID, string binderPath, string licenceXML)
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it overwrites the texts of the controls
            // created there.
            SetControlText();
            this.RFSettings = new DataRetentionSettings();
            this.UseRollForwardSettings = false;
            m_TitleId = titleID;
            m_BinderPath = binderPath;
            // Runs last so the title ID is already stored, and before Load queries the user
            // rights; a bad licence XML is only traced and the form is still built.
            SetupLicence(licenceXML);
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Set controls text for localization
        /// </summary>
        private void SetControlText()
        {
            cmdOK.Text = ResourceHelper.GetString("Cntl_OK");
            cmdCancel.Text = ResourceHelper.GetString("Cntl_Cancel");
            lblwarning.Text = ResourceHelper.GetString("Cntl_CopyWP_Options");
            chkKeepPsSignOff.Text = ResourceHelper.GetString("Cntl_Keep_PS_SignOff");
            lblImportantwarning.Text = ResourceHelper.GetString("Cntl_Importantwarning_Text");
            lblrestofmessage.Text = ResourceHelper.GetString("Cntl_Restofmessage_Text");
            linkLabel1.Text = ResourceHelper.GetString("Cntl_Eff_PasteWP_Text");
            label1.Text = ResourceHelper.GetString("Cntl_Responses_Text");
            optRFsettings.Text = ResourceHelper.GetString("Cntl_ResponseRF_Text");
            optKeepAll.Text = ResourceHelper.GetString("Cntl_Keep_Response_Text");
            optResetAll.Text = ResourceHelper.GetString("Cntl_Reset_Response_Text");
            btnHelp.Text = ResourceHelper.GetString("Cntl_Help");
            lblRelativeWorkpaperWarning2.Text = ResourceHelper.GetString("Cntl_RelativeWorkpaperWarning2_Text");
            this.Text = ResourceHelper.GetString("Cntl_PasteWP_Options_Text"); 
        }
        #endregion

        #region Event Handlers

        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The three radio buttons share one container and are mutually exclusive; with the
                // roll-forward option checked neither branch below runs.
                UseRollForwardSettings = optRFsettings.Checked;
                RFSettings.KeepSignOff = chkKeepPsSignOff.Checked;

                if (optKeepAll.Checked)
                {
                    RFSettings.RFRetainData = RFRetainData.RetainAllData;
                }

                if (optResetAll.Checked)
                {
                    RFSettings.RFRetainData = RFRetainData.ResetResponses;
                }

                // An exception before this point is only traced, so the dialog stays open and the
                // properties may be partly updated.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                HelpManager.DisplayHelp("PASTE_WORKPAPER_OPTIONS_KC");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Show effect of paste workpaper
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The path comes from the binder and title stored by the constructor; any failure,
                // such as a missing file, is traced and nothing is shown to the user.
                System.Diagnostics.Process.Start(ContentLibrary.ContentLibrary.GetTitleHelpFile(this.m_BinderPath, this.m_TitleId));                
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Setup license
        /// </summary>
        private void SetupLicence(string licenceXML)
        {
            try
            {
                KCLicense ilicense = new KCLicense();
                ilicense.Deserialize(licenceXML);

                ILicenceCheck licCheck = Factory.GetLicenceCheck();
                licCheck.SetupLicence(ilicense, this.m_TitleId);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        private void PasteWorkpaper_Load(object sender, EventArgs e)
        {
            try
            {
                // Example: with version data the label reads warning part 1, the year, the name,
                // then warning part 2, separated by spaces; without version data a third fixed
                // string is used.
                BaseTitleVersionData tVerData = ContentLibrary.ContentLibrary.GetTitleVersion(this.m_TitleId);
                if (tVerData != null)
                {
                    lblRelativeWorkpaperWarning2.Text = ResourceHelper.GetString("Cntl_RelativeWPWarning1_Text") + " " + tVerData.Year + " " + tVerData.Name + " " + ResourceHelper.GetString("Cntl_RelativeWPWarning2_Text") ;
                }
                else
                {
                lblRelativeWorkpaperWarning2.Text = ResourceHelper.GetString("Cntl_RelativeWPWarning3_Text");
                }

                chkKeepPsSignOff.Focus();

                //Licensing - Options to not allow users to keep sign off or Responses on pasting workpapers
                if (!Factory.GetLicenceCheck().CheckUserRight(UserRights.ChangeSignOff))
                {
                    chkKeepPsSignOff.Enabled = false;
                }
                
                // Disabling keeps each radio button's checked state, so with ChangeResponse denied
                // the designer default of the roll-forward option still reaches OK.
                if (!Factory.GetLicenceCheck().CheckUserRight(UserRights.ChangeResponse))
                {
                    optKeepAll.Enabled = false;
                    optResetAll.Enabled = false;
                    optRFsettings.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                // A failure here skips the remaining steps, so later rights checks may not run and
                // their controls stay enabled.
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
