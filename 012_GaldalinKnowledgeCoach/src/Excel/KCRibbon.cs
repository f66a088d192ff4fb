using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.ComInterfaces;

using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.VstoFacade;
using ContentLibLib = Galdalin.KnowledgeCoach.ContentLibrary.ContentLibrary;

namespace Galdalin.KnowledgeCoach.Excel
{
    /// <summary>
    /// COM Visible class to communicate between COMAddInRibbon 
    /// and VSTO Addin / Excel Application.
    /// 
    /// This class is used to act as bridge between excel application 
    /// and the Ribion Class of COMAddIn.
    /// 
    /// Whenever toggle button call X<TEXT>_PRESSED event, the event is 
    /// handled in the Ribbon class of the COMAddInRibon comming method calls 
    /// in that method frames here to respective methods.
    /// </summary>
	[ComVisible(true),
	 ClassInterface(ClassInterfaceType.None)]
    public class KCRibbon : StandardOleMarshalObject, ICommunicateRibbonToOffice
	{
        #region "Constants"

        /// <summary>
        /// Id of risk summary button
        /// </summary>
        private const string RISKSUMMARY = "btnRiskSummary";

        /// <summary>
        /// Id of Add Risk Menu
        /// </summary>
        private const string ADDRISKS = "mnuAddRisks";

        /// <summary>
        /// Id of Add Financial Risk button
        /// </summary>
        private const string ADDFINANCIALRISK = "btnAddFinancialRisk";

        /// <summary>
        /// Id of Add specific risk button
        /// </summary>
        private const string ADDSPECIFICRISK = "btnAddSpecificRisk";

        /// <summary>
        /// Id of Add Major program level risk button
        /// </summary>
        private const string ADDMAJORPROGRAMLEVELRISK = "btnAddMajorProgramLevelRisk";

        /// <summary>
        /// Id of Add compliance requirement risk button
        /// </summary>
        private const string ADDCOMPLIANCEREQUIREMENTRISK = "btnAddComplianceRequirementRisk";

        /// <summary>
        /// Id of Answer Effects button
        /// </summary>
        private const string ANSWEREFFECTS = "btnAnswerEffects";
        
        /// <summary>
        /// Id of View Updates button
        /// </summary>
        private const string VIEWUPDATES = "btnViewUpdates";

        /// <summary>
        /// Id of Guidance button
        /// </summary>
        private const string GUIDANCE = "btnGuidance";

        /// <summary>
        /// Id of Answer Review Module button
        /// </summary>
        private const string ARM = "btnARM";

        /// <summary>
        /// Id of Intelliconnect button
        /// </summary>
        private const string IC = "btnIC";

        #endregion

        #region "Fields"

        /// <summary>
        /// Process to launch the Guidance file.
        /// </summary>
        public Process m_GuidanceProcess;

        /// <summary>
        /// Process to launch the ARM link
        /// </summary>
        public Process m_ARMProcess; 

        /// <summary>
        /// Getter and Setter property used to get and set the Application Instance.
        /// </summary>
        public ICommunicateOfficeToRibbon CommunicateOfficeToRibbon;

        #endregion
        #region "Properties"

        /// <summary>
        /// Getter and Setter property used to get and set the Excel Instance.
        /// </summary>
        public FacadeExcel Excel { get; set; }

        #endregion

        #region "Constructors"

        /// <summary>
        /// Initialization of the Excel Ribbon
        /// </summary>
        /// <param name="communicateOfficeToRibbon"></param>
        public KCRibbon(ICommunicateOfficeToRibbon communicateOfficeToRibbon)
		{
			// Keeps the caller's channel object. Excel is not set here and has to be assigned
			// before any handler that uses it runs.
			using (new FunctionTimer())
			{
				CommunicateOfficeToRibbon = communicateOfficeToRibbon;
			}
		}

        #endregion
        #region "Methods"

        #region "Button On Click Methods"
        /// <summary>
        /// Method Called when the Add Financial Statement Level Risk Button is Pressed. 
        /// </summary>
        public void btnAddFinancialRisk_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Every add-risk button checks the same KC174 licence module first. The true
                    // argument is passed to the licence check unchanged.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KC174Module, true))
                    {
                        return;
                    }

                    // The title check runs before the editor-rights check, so a wrong-title
                    // message is shown even to a user without editor rights.
                    if (!CheckForValidTitle(RiskType.FinancialStatementLevelRisk))
                    {
                        return;
                    }

                    // Financial and specific risks also need editor rights on
                    // "PRIMARYMAJORCONTAINERLIST"; major program and compliance risks below skip
                    // this check.
                    if (!Excel.IsUserHasCurrentEditorRightForKBA502("PRIMARYMAJORCONTAINERLIST"))
                    {
                        return;
                    }

                    Excel.AddRisk(RiskType.FinancialStatementLevelRisk);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// btnAddSpecificRisk_Click
        /// </summary>
        public void btnAddSpecificRisk_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KC174Module, true))
                    {
                        return;
                    }

                    if (!CheckForValidTitle(RiskType.SpecificRisk))
                    {
                        return;
                    }

                     if (!Excel.IsUserHasCurrentEditorRightForKBA502("PRIMARYMAJORCONTAINERLIST"))
                    {
                        return;
                    }                   

                    Excel.AddRisk(RiskType.SpecificRisk);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Method Called when the Add Major Program Level Risk Button is Pressed. 
        /// </summary>
        public void btnAddMajorProgramLevelRisk_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KC174Module, true))
                    {
                        return;
                    }

                    // Single Audit risks are gated only by licence and title type.
                    if (!CheckForValidTitle(RiskType.MajorProgramLevelRisk))
                    {
                        return;
                    }

                    Excel.AddRisk(RiskType.MajorProgramLevelRisk);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Method Called when the Add Compliance Requirement Risk Button is Pressed. 
        /// </summary>
        public void btnAddComplianceRequirementRisk_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KC174Module, true))
                    {
                        return;
                    }

                    if (!CheckForValidTitle(RiskType.ComplianceRequirementRisk))
                    {
                        return;
                    }

                    Excel.AddRisk(RiskType.ComplianceRequirementRisk);
                }
                catch(Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Method Called when the Risk Summary Button is Pressed. 
        /// </summary>
        public void btnRiskSummary_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KC299Module, true))
                    {
                        return;
                    }

                    Excel.ShowRiskSummary();
                    // Marks the workbook as changed after the summary is shown, so Excel will
                    // offer to save it.
                    Excel.ThisWorkbook.Saved = false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Method Called when the Answer Effects Button is Pressed. 
        /// </summary>
        public void btnAnswerEffects_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.ViewContextModule, true))
                    {
                        return;
                    }

                    // The string key chooses which tip dialog opens; ViewUpdates below uses the
                    // same method with another key.
                    Excel.ShowTipDialog("ViewAnswerEffects");
                }
                catch(Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        
        /// <summary>
        /// Method Called when the View Updates Button is Pressed. 
        /// </summary>
        public void btnViewUpdates_Click()
        {
           using (new FunctionTimer())
           {
            try
            {
                if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KC268Module, true))
                {
                    return;
                }

                Excel.ShowTipDialog("ViewUpdates");
            }
            catch(Exception ex)
            {
                    GaldalinTrace.WriteException(ex);
                }
           }
        }

        /// <summary>
        /// Method Called when the KC Answer review module button is clicked.
        /// </summary>
        public void btnARM_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // No licence check is done here, unlike the other buttons; any failure to
                    // start the browser is only logged.
                    Process.Start("https://review.vendor.example");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Method Called when the KC IntelliConnect button is clicked.
        /// </summary>
        public void btnIC_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    Process.Start("https://research.vendor.example");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Method Called when the Guidance Button is Pressed. 
        /// </summary>
        public void btnGuidance_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KC268Module, true))
                    {
                        return;
                    }

                    // Only one guidance window is kept. A running one is asked to close and is
                    // given up to 10,000 ms (10 s) to exit before the new one starts, even if it
                    // has not exited by then.
                    if ((m_GuidanceProcess != null) && (!m_GuidanceProcess.HasExited))
                    {
                        m_GuidanceProcess.CloseMainWindow();
                        m_GuidanceProcess.WaitForExit(10000);
                    }

                    // The help file path comes from the workbook folder and m_titleID. The new
                    // process replaces the tracked one.
                    m_GuidanceProcess = Process.Start(
                                                      ContentLibLib.GetTitleHelpFile(
                                                                                    Excel.ThisWorkbook.Path, 
                                                                                    Excel.m_titleID));
                }
                catch(Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #endregion

        #region "Methods called from Ribbon class of the COM Addin as part of Ribbon callbacks"

        /// <summary>
        /// Execute a custom action
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="ribbonID"></param>
        /// <param name="sArg1"></param>
        /// <param name="sArg2"></param>
        public void ExecuteMethod(string methodName, string ribbonID, string sArg1, string sArg2)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Method names are compared after trimming and upper-casing, so "riskSummary "
                    // still dispatches. Unknown names are ignored, and a null name throws and is
                    // logged.
                    switch (methodName.Trim().ToUpper())
                    {
                        case "RISKSUMMARY":
                            {
                                btnRiskSummary_Click();
                                break;
                            }
                        case "ADDFINANCIALRISK":
                            {
                                btnAddFinancialRisk_Click();
                                break;
                            }
                        case "ADDSPECIFICRISK":
                            {
                                btnAddSpecificRisk_Click();
                                break;
                            }
                        case "ADDMAJORPROGRAMLEVELRISK":
                            {
                                btnAddMajorProgramLevelRisk_Click();
                                break;
                            }
                        case "ADDCOMPLIANCEREQUIREMENTRISK":
                            {
                                btnAddComplianceRequirementRisk_Click();
                                break;
                            }
                        case "ANSWEREFFECTS":
                            {
                                btnAnswerEffects_Click();
                                break;
                            }
                        case "VIEWUPDATES":
                            {
                                btnViewUpdates_Click();
                                break;
                            }
                        case "GUIDANCE":
                            {
                                btnGuidance_Click();
                                break;
                            }
                        case "ARM":
                            {
                                btnARM_Click();
                                break;
                            }
                        case "IC":
                            {
                                btnIC_Click();
                                break;
                            }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the press status of the respective button
        /// </summary>
        /// <param name="ribbonID"></param>
        /// <returns></returns>
        public bool GetPressed(string ribbonID)
        {
            // No control is ever shown as pressed.
            return false;
        }

        /// <summary>
        /// Returns the icon image of a respecive button.
        /// </summary>
        /// <param name="ribbonID">Controlid in the ribbon</param>
        /// <returns>Reference to a picture object</returns>
        //http://technet.microsoft.com/en-us/library/cc313079.aspx
        public stdole.IPictureDisp GetImage(string ribbonID)
        {
            try
            {
                System.Drawing.Image image = null;
                stdole.IPictureDisp pictureDisp = null;
                // Matched against the control ids, not the method names used by ExecuteMethod.
                // Unknown ids leave image null, and null is returned.
                switch (ribbonID)
                {
                    case RISKSUMMARY:
                        {
                            image = ResourceHelper.GetImage(Galdalin.KnowledgeCoach.Interface.General.LargeRiskSummary);
                            break;
                        }
                    case ADDRISKS:
                        {
                            image = ResourceHelper.GetImage(Galdalin.KnowledgeCoach.Interface.General.LargeAddRisk);
                            break;
                        }
                    case ADDFINANCIALRISK:
                        {
                            image = ResourceHelper.GetImage(Galdalin.KnowledgeCoach.Interface.General.FinancialStatementLevelRisk);
                            break;
                        }
                    case ADDSPECIFICRISK:
                        {
                            image = ResourceHelper.GetImage(Galdalin.KnowledgeCoach.Interface.General.SpecificRisk);
                            break;
                        }
                    case ADDMAJORPROGRAMLEVELRISK:
                        {
                            image = ResourceHelper.GetImage(Galdalin.KnowledgeCoach.Interface.General.MajorRisk);
                            break;
                        }
                    case ADDCOMPLIANCEREQUIREMENTRISK:
                        {
                            image = ResourceHelper.GetImage(Galdalin.KnowledgeCoach.Interface.General.ComplianceRisk);
                            break;
                        }
                    case ANSWEREFFECTS:
                        {
                            image = ResourceHelper.GetImage(Galdalin.KnowledgeCoach.Interface.General.EffectsOfAnswers);
                            break;
                        }
                    case VIEWUPDATES:
                        {
                            image = ResourceHelper.GetImage(Galdalin.KnowledgeCoach.Interface.General.LargeViewUpdates);
                            break;
                        }
                    case GUIDANCE:
                        {
                            image = ResourceHelper.GetImage(Galdalin.KnowledgeCoach.Interface.General.LargeGuidance);
                            break;
                        }
                    case ARM:
                        {
                            image = ResourceHelper.GetImage(Galdalin.KnowledgeCoach.Interface.General.LargeArm);
                            break;
                        }
                    case IC:
                        {
                            image = ResourceHelper.GetImage(Galdalin.KnowledgeCoach.Interface.General.LargeIc);
                            break;
                        }
                }

                if (image != null)
                {
                    //retrive icon 
                    if(ribbonID == ARM)
                    {
                        pictureDisp = VstoUtils.ImageToPictureDisp(image, true);
                    }
                    else
                    {
                        pictureDisp = VstoUtils.ImageToPictureDisp(image, false);
                    }
                }

                return pictureDisp;
            }
            catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Unlike the click handlers, image errors are logged and then rethrown to the
                // ribbon caller.
                throw;
            }
        }

        /// <summary>
        /// Enables the respective ribbon button
        /// </summary>
        /// <param name="ribbonID"></param>
        /// <returns></returns>
        public bool GetEnabled(string ribbonID)
        {
            // Always false for every id.
            return false;
        }

        /// <summary>
        /// Returns the support for an object to provide its own lifetime service policy.
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            // Returning null gives this object an infinite remoting lease, so it is not collected
            // while the ribbon still holds it.
            return null;
        }

        /// <summary>
        /// Executes a standard cancellable excel command respectively.
        /// </summary>
        /// <param name="commandID">Command ID</param>
        /// <param name="bCancel">Cancellation Flag</param>
        public void ExecuteCommand(string commandID, out bool bCancel)
        {
            using (new FunctionTimer(commandID))
            {
                bool cancel = false;
                try
                {
                    // Only save and save-as are intercepted; every other command runs normally.
                    switch (commandID.Trim().ToUpper())
                    {
                        case "FILESAVE":
                            {
                                RePurposeFileSave(ref cancel);
                                break;
                            }
                        case "FILESAVEAS":
                            {
                                RePurposeFileSaveAs(ref cancel);
                                break;
                            }
                        default:
                            {
                                cancel = false;
                                break;
                            }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // An error while handling the command cancels the built-in command.
                    cancel = true;
                }
                finally
                {
                    // The out parameter is assigned in finally, so it is set on every path that
                    // returns.
                    bCancel = cancel;
                }
            }
        }

        /// <summary>
        /// Returns the corresponding visible status of the button.
        /// </summary>
        /// <param name="ribbonID">Control ID of the button</param>
        /// <returns>Indicates whether  the button is visible</returns>
        public bool GetVisible(string ribbonID)
        {
            return true;
        }

        /// <summary>
        /// To Check for the title to be valid for the risk 
        /// </summary>
        /// <param name="riskType"></param>
        /// <returns></returns>
        private bool CheckForValidTitle(RiskType riskType)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // When no title data has been loaded, every risk type passes this check.
                    if (Excel.m_TitleData != null)
                    {
                        switch (riskType)
                        {
                            case RiskType.SpecificRisk:
                            case RiskType.FinancialStatementLevelRisk:
                                if (Excel.m_TitleData.Type != TitleType.FinancialStatementTitle)
                                {
                                    System.Windows.Forms.MessageBox.Show(
                                        "You can not add the selected risk from this workpaper." + Environment.NewLine +
                                        "Single Audit risks must be added from Single Audit workpapers and Financial Statement Audit risks must be added from Financial Statement workpapers. Go to the desired workpaper and try again.",
                                        "ProSystem fx Knowledge Coach",
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Information);
                                    return false;
                                }

                                break;
                            case RiskType.MajorProgramLevelRisk:
                            case RiskType.ComplianceRequirementRisk:
                                if (Excel.m_TitleData.Type != TitleType.SingleAuditTitle)
                                {
                                    System.Windows.Forms.MessageBox.Show(
                                        "You can not add the selected risk from this workpaper." + Environment.NewLine +
                                        "Single Audit risks must be added from Single Audit workpapers and Financial Statement Audit risks must be added from Financial Statement workpapers. Go to the desired workpaper and try again.",
                                        "ProSystem fx Knowledge Coach",
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Information);
                                    return false;
                                }

                                break;
                        }
                    }
                    
                    // Risk types not listed in the switch always pass.
                    return true;
                }
                catch(Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // A failure here blocks adding the risk.
                    return false;
                }
            }
        }

        #region "C_C++, Excel methods"

        /// <summary>
        /// Handles the built-in save command; cancels it when the save validations fail.
        /// </summary>
        /// <param name="cancel"></param>
        public void RePurposeFileSave(ref bool cancel)
        {
            using (new FunctionTimer())
            {
                try 
                {
                    //Check for the Validations to save
                    if (Excel.BeforeSaveValidations())
                    {
                        // After this custom save, cancel stays false, so the built-in save still
                        // runs as well.
                        Excel.SaveDocument();
                    }
                    else 
                    {
                        // Failed validation stops the built-in save.
                        cancel = true;
                    }
                }
                catch (Exception exc) 
                {
                    GaldalinTrace.WriteException(exc);
                }
            }
        }

        /// <summary>
        /// Handles the built-in save as command.
        /// </summary>
        /// <param name="cancel"></param>
        public void RePurposeFileSaveAs(ref bool cancel)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The return value of SaveAsDocument becomes the cancel flag directly. If it
                    // throws, the exception is logged and cancel keeps the value passed in.
                    cancel = Excel.SaveAsDocument();
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }
            }
        }

        #endregion

        #endregion

        #endregion
	}
}
