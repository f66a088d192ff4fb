/*
 * Connects a custom Excel ribbon to workbook actions. Office calls the ribbon interface methods:
 * ExecuteMethod turns a method name into one of the click handlers, GetImage supplies button
 * pictures, and ExecuteCommand takes over the built-in Save and Save As commands. Most handlers
 * first ask the licence check and, for risks, CheckForValidTitle before calling into
 * Globals.ThisWorkbook. Two Process fields keep the browser and help windows opened earlier, so a
 * later click closes the old window before opening a new one. Exceptions are traced instead of
 * reaching Office, except in GetImage and ImageToPictureDisp, which rethrow.
 */
namespace Galdalin.KnowledgeCoach.Excel
{
    using System;
    using System.Windows.Forms;
    using Microsoft.Office.Interop.Excel;
    using Microsoft.VisualStudio.Tools.Applications.Runtime;
    using System.Runtime.InteropServices;
    using System.Diagnostics;
    using Galdalin.CommonLibrary.ComInterfaces;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.KnowledgeCoach.Interface;
    using Galdalin.KnowledgeCoach.ContentLibrary;
    using System.Drawing;
   
    /// <summary>
    /// Exposed to COM with no class interface, so callers reach it only through
    /// ICommunicateRibbonToOffice; StandardOleMarshalObject marshals calls to the thread that owns
    /// the object.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class KCRibbon : StandardOleMarshalObject, ICommunicateRibbonToOffice
    {
        /// <summary>
        /// Ribbon control IDs that GetImage compares exactly and case-sensitively; ExecuteMethod
        /// matches a different set of upper-case names.
        /// </summary>
        private const string RISKSUMMARY = "btnRiskSummary";
        private const string ADDRISKS = "mnuAddRisks";
        private const string ADDFINANCIALRISK = "btnAddFinancialRisk";
        private const string ADDSPECIFICRISK = "btnAddSpecificRisk";
        private const string ADDMAJORPROGRAMLEVELRISK = "btnAddMajorProgramLevelRisk";
        private const string ADDCOMPLIANCEREQUIREMENTRISK = "btnAddComplianceRequirementRisk";
        private const string ANSWEREFFECTS = "btnAnswerEffects";
        private const string VIEWUPDATES = "btnViewUpdates";
        private const string GUIDANCE = "btnGuidance";
        private const string ARM = "btnARM";
        private const string IC = "btnIC";
        /// <summary>
        /// Browser or help processes from earlier clicks, kept so the next click can close their
        /// windows first; btnIC_Click writes to m_ARMProcess as well.
        /// </summary>
        public Process m_GuidanceProcess;
        public Process m_ARMProcess;

        /// <summary>
        /// Interface for the opposite direction, from Office to the ribbon; it is only stored here.
        /// </summary>
        public ICommunicateOfficeToRibbon CommunicateOfficeToRibbon;

        public KCRibbon(ICommunicateOfficeToRibbon communicateOfficeToRibbon)
        {
            using (new FunctionTimer())
            {
                this.CommunicateOfficeToRibbon = communicateOfficeToRibbon;
            }
        }

        #region ICommunicateRibbonToOffice
        /// <summary>
        /// Adds a financial statement risk after three checks, each of which ends the click
        /// silently when it fails: an available licence, a workpaper of the right title type, and
        /// the editor right for the container list.
        /// </summary>
        public void btnAddFinancialRisk_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Checks are in order from cheapest to most specific; a failing licence check
                    // stops the click before any workbook state is read.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.AddRisks, true))
                    {
                        return;
                    }
                    if (!CheckForValidTitle(RiskType.FinancialStatement))
                    {
                        return;
                    }
                     // Only the two financial-audit handlers check this editor right; the Single
                     // Audit handlers go straight from the title check to AddRisk.
                     if (!Globals.ThisWorkbook.IsUserHasCurrentEditorRightForKBA502("PRIMARYMAJORCONTAINERLIST"))
                     {
                         return;
                    }
                    Globals.ThisWorkbook.AddRisk(RiskType.FinancialStatement);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnAddSpecificRisk_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.AddRisks, true))
                    {
                        return;
                    }
                    if (!CheckForValidTitle(RiskType.SpecificLevel))
                    {
                        return;
                    }
                    if (!Globals.ThisWorkbook.IsUserHasCurrentEditorRightForKBA502("PRIMARYMAJORCONTAINERLIST"))
                    {
                        return;
                    }
                    Globals.ThisWorkbook.AddRisk(RiskType.SpecificLevel);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Same as the financial handler, but with a Single Audit risk type and without the
        /// editor-right check.
        /// </summary>
        public void btnAddMajorProgramLevelRisk_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.AddRisks, true))
                    {
                        return;
                    }
                    if (!CheckForValidTitle(RiskType.MajorProgramLevel))
                    {
                        return;
                    }
                    Globals.ThisWorkbook.AddRisk(RiskType.MajorProgramLevel);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnAddComplianceRequirementRisk_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.AddRisks, true))
                    {
                        return;
                    }
                    if (!CheckForValidTitle(RiskType.ComplianceRequirements))
                    {
                        return;
                    }
                    Globals.ThisWorkbook.AddRisk(RiskType.ComplianceRequirements);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Shows the risk summary when that licence is available.
        /// </summary>
        public void btnRiskSummary_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.RiskSummary, true))
                    {
                        return;
                    }
                    Globals.ThisWorkbook.ShowRiskSummary();
                    // Clearing Saved marks the workbook as changed, so Excel asks to save it when
                    // it is closed.
                    Globals.ThisWorkbook.Saved = false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Opens the tip dialog under the key "ViewAnswerEffects"; this handler needs its own
        /// licence module and does not use Core.
        /// </summary>
        public void btnAnswerEffects_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.AnswerEffects, true))
                    {
                        return;
                    }
                    Globals.ThisWorkbook.ShowTipDialog("ViewAnswerEffects");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Needs only the Core licence; it opens the tip dialog under the key "ViewUpdates".
        /// </summary>
        public void btnViewUpdates_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.Core, true))
                    {
                        return;
                    }
                    Globals.ThisWorkbook.ShowTipDialog("ViewUpdates");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Has no licence check. It asks any browser still running from an earlier click to close,
        /// then always starts a new one with a fixed address.
        /// </summary>
        public void btnARM_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // HasExited is read only when a process exists; a null field means nothing was
                    // started before.
                    if (m_ARMProcess != null && !m_ARMProcess.HasExited)
                    {
                        m_ARMProcess.CloseMainWindow();
                        // Waits at most 10 seconds; the new process is started whether or not the
                        // old one has exited by then.
                        m_ARMProcess.WaitForExit(10000);
                    }

                    m_ARMProcess = new Process();
                    m_ARMProcess.StartInfo.FileName = "iexplore.exe";
                    m_ARMProcess.StartInfo.Arguments = "http://research-manager.example";
                    m_ARMProcess.Start();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Matches btnARM_Click except for the address; because both use m_ARMProcess, a click on
        /// either button closes a window opened by the other.
        /// </summary>
        public void btnIC_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (m_ARMProcess != null && !m_ARMProcess.HasExited)
                    {
                        m_ARMProcess.CloseMainWindow();
                        m_ARMProcess.WaitForExit(10000);
                    }
                    m_ARMProcess = new Process();
                    m_ARMProcess.StartInfo.FileName = "iexplore.exe";
                    m_ARMProcess.StartInfo.Arguments = "http://research-library.example";
                    m_ARMProcess.Start();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Opens the help file for the current title in the program registered for it, after a Core
        /// licence check.
        /// </summary>
        public void btnGuidance_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.Core, true))
                    {
                        return;
                    }
                    if (m_GuidanceProcess != null && !m_GuidanceProcess.HasExited)
                    {
                        m_GuidanceProcess.CloseMainWindow();
                        m_GuidanceProcess.WaitForExit(10000);
                    }
                    // The help file path comes from the workbook folder and title ID;
                    // Process.Start with a file name uses the shell, so the file's associated
                    // program opens it.
                    m_GuidanceProcess = Process.Start(ContentLibrary.GetTitleHelpFile(Globals.ThisWorkbook.Path, Globals.ThisWorkbook.m_titleID));
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Dispatches a named action from Office. The name is trimmed and upper-cased, so "
        /// riskSummary " matches "RISKSUMMARY"; names that match no case are ignored.
        /// </summary>
        public void ExecuteMethod(string methodName, string ribbonID, string sArg1, string sArg2)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // A null methodName throws here; the exception is caught below and traced, so
                    // nothing runs.
                    switch (methodName.Trim().ToUpper())
                    {
                        case "RISKSUMMARY":
                            btnRiskSummary_Click();
                            break;
                        case "ADDFINANCIALRISK":
                            btnAddFinancialRisk_Click();
                            break;
                        case "ADDSPECIFICRISK":
                            btnAddSpecificRisk_Click();
                            break;
                        case "ADDMAJORPROGRAMLEVELRISK":
                            btnAddMajorProgramLevelRisk_Click();
                            break;
                        case "ADDCOMPLIANCEREQUIREMENTRISK":
                            btnAddComplianceRequirementRisk_Click();
                            break;
                        case "ANSWEREFFECTS":
                            btnAnswerEffects_Click();
                            break;
                        case "VIEWUPDATES":
                            btnViewUpdates_Click();
                            break;
                        case "GUIDANCE":
                            btnGuidance_Click();
                            break;
                        case "ARM":
                            btnARM_Click();
                            break;
                        case "IC":
                            btnIC_Click();
                            break;
                        // The ADDRISKS menu has no case, so a menu name reaches this branch and
                        // nothing happens.
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Reports that no toggle control is pressed.
        /// </summary>
        public bool GetPressed(string ribbonID)
        {
            return false;
        }

        /// <summary>
        /// Looks up the picture for a ribbon control. Matching is exact and case-sensitive against
        /// the btn or mnu IDs; an unknown ID returns null, so Office shows no picture.
        /// </summary>
        public stdole.IPictureDisp GetImage(string ribbonID)
        {
            try
            {
                System.Drawing.Image bitmap = null;
                stdole.IPictureDisp ipdPicture = null;
                switch (ribbonID)
                {
                    case RISKSUMMARY:
                        bitmap = ResourceHelper.GetImage("risk_summary_32");
                        break;
                    case ADDRISKS:
                        bitmap = ResourceHelper.GetImage("add_risk_32");
                        break;
                    case ADDFINANCIALRISK:
                        bitmap = ResourceHelper.GetImage("financial_statement_level_risk");
                        break;
                    case ADDSPECIFICRISK:
                        bitmap = ResourceHelper.GetImage("specific_risk");
                        break;
                    case ADDMAJORPROGRAMLEVELRISK:
                        bitmap = ResourceHelper.GetImage("major_risk");
                        break;
                    case ADDCOMPLIANCEREQUIREMENTRISK:
                        bitmap = ResourceHelper.GetImage("compliance_risk");
                        break;
                    case ANSWEREFFECTS:
                        bitmap = ResourceHelper.GetImage("Effect_of_Answers");
                        break;
                    case VIEWUPDATES:
                        bitmap = ResourceHelper.GetImage("View_updates_32");
                        break;
                    case GUIDANCE:
                        bitmap = ResourceHelper.GetImage("kc_guidance_32_enabled");
                        break;
                    case ARM:
                        bitmap = ResourceHelper.GetImage("ARM_32");
                        break;
                    case IC:
                        bitmap = ResourceHelper.GetImage("IntelliConnect_32");
                        break;
                    default:
                        break;
                }
                if (bitmap != null)
                {
                    // Only the ARM picture has its background made transparent; every other image
                    // is converted unchanged.
                    if (ribbonID == ARM)
                    {
                        ipdPicture = PictureConverter.ImageToPictureDisp(bitmap, true);
                    }
                    else
                    {
                        ipdPicture = PictureConverter.ImageToPictureDisp(bitmap, false);
                    }
                }
                return ipdPicture;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                // Unlike the click handlers, this callback rethrows after tracing, so Office
                // receives the error.
                throw;
            }
        }

        public bool GetEnabled(string ribbonID)
        {
            return false;
        }

        /// <summary>
        /// A null lease means the remoting runtime never expires this object, so Office can keep
        /// calling it for the whole session.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Handles built-in Office commands. bCancel tells Office whether to stop its own handling:
        /// false lets it go on, true stops it.
        /// </summary>
        public void ExecuteCommand(string commandID, out bool bCancel)
        {
            bool cancel = false;
            using (FunctionTimer functionTimer = new FunctionTimer(commandID))
            {
                try
                {
                    // Command IDs are compared without regard to case or surrounding spaces; every
                    // other command keeps cancel false.
                    switch (commandID.Trim().ToUpper())
                    {
                        case "FILESAVE":
                            RePurposeFileSave(ref cancel);
                            break;
                        case "FILESAVEAS":
                            RePurposeFileSaveAs(ref cancel);
                            break;
                        default:
                            cancel = false;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // An error in dispatching cancels the built-in command, so Excel does not go
                    // on with a save this code failed to handle.
                    GaldalinTrace.WriteException(ex);
                    cancel = true;
                }
                finally
                {
                    // Setting the out value in finally means it is assigned on every path,
                    // including the catch.
                    bCancel = cancel;
                }
            }
        }



        public bool GetVisible(string ribbonID)
        {
            return true;
        }

        #region private methods

        /// <summary>
        /// Checks whether the selected risk type may be added from the current workpaper.
        /// </summary>
        /// <param name="riskType">Risk type.</param>
        /// <returns><c>true</c> if the risk may be added, otherwise <c>false</c>.</returns>
        private bool CheckForValidTitle(RiskType riskType)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // With no title data loaded, no title rule is checked and every risk type is
                    // allowed.
                    if (Globals.ThisWorkbook.m_TitleData != null)
                    {
                        switch (riskType)
                        {
                            // Financial statement and specific-level risks require an FSAudit
                            // title; for example, a Single title with FinancialStatement shows the
                            // message and returns false.
                            case RiskType.SpecificLevel:
                            case RiskType.FinancialStatement:
                                if (Globals.ThisWorkbook.m_TitleData.Type != TitleType.FSAudit)
                                {
                                    ShowInvalidTitleMessage();
                                    return false;
                                }
                                break;
                            // Single Audit risk types require a Single title.
                            case RiskType.MajorProgramLevel:
                            case RiskType.ComplianceRequirements:
                                if (Globals.ThisWorkbook.m_TitleData.Type != TitleType.Single)
                                {
                                    ShowInvalidTitleMessage();
                                    return false;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    // Also reached for any other risk type, which no rule restricts.
                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // If reading the title data fails, the risk is refused instead of allowed.
                    return false;
                }
            }
        }

        /// <summary>
        /// Shows a modal information box that explains which workpaper each kind of risk belongs
        /// to; callers then return false.
        /// </summary>
        private static void ShowInvalidTitleMessage()
        {
            MessageBox.Show(
                "You can not add the selected risk from this workpaper." + Environment.NewLine + "Single Audit risks must be added from Single Audit workpapers and Financial Statement Audit risks must be added from Financial Statement workpapers. Go to the desired workpaper and try again.",
                "ProSystem fx Knowledge Coach",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

        /// <summary>
        /// When File->Save is clicked on Excel ribbon
        /// </summary>
        /// <param name="cancel">Determines if the File->Save event should be cancelled.</param>
        public void RePurposeFileSave(ref bool cancel)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // When validation passes, the workbook's own save runs and cancel keeps the
                    // caller's value (false from ExecuteCommand).
                    if (Globals.ThisWorkbook.BeforeSaveValidations())
                    {
                        Globals.ThisWorkbook.SaveDocument();
                    }
                    else
                    {
                        // Failed validation cancels Excel's built-in save.
                        cancel = true;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions stop here, so cancel keeps its value and the catch in
                    // ExecuteCommand is never reached.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void RePurposeFileSaveAs(ref bool cancel)
        {
            using (new FunctionTimer())
            {
                try
                {
                    {
                        // SaveAsDocument's return value becomes the cancel flag directly: true
                        // stops Excel's own Save As.
                        cancel = Globals.ThisWorkbook.SaveAsDocument();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Derives from AxHost only to reach its protected static GetIPictureDispFromPicture; the
    /// private constructor keeps it from being created.
    /// </summary>
    class PictureConverter : AxHost
    {
        /// <summary>
        /// AxHost needs a CLSID string; an empty one is enough because no instance is ever made.
        /// </summary>
        private PictureConverter()
            : base(string.Empty)
        {
        }

        /// <summary>
        /// Turns a System.Drawing image into the OLE picture object that ribbon image callbacks
        /// return; errors are traced and rethrown.
        /// </summary>
        public static stdole.IPictureDisp ImageToPictureDisp(System.Drawing.Image image, bool doMaketransparent)
        {
            try
            {
                if (doMaketransparent)
                {
                    // Works on a copy so the image passed in is left unchanged by MakeTransparent.
                    System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(image);
                    // The top-left pixel's colour becomes transparent everywhere; if that pixel is
                    // white, all white pixels in the picture turn transparent.
                    bmp.MakeTransparent(bmp.GetPixel(0, 0));

                    return (stdole.IPictureDisp)GetIPictureDispFromPicture(bmp);
                }
                else
                {
                    return (stdole.IPictureDisp)GetIPictureDispFromPicture(image);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }
    }
}
