/*
 * Acts as the COM-visible callback object for the Word ribbon. The host calls GetPressed,
 * GetEnabled, GetImage and GetVisible to learn each control's state, ExecuteMethod to run a custom
 * button by its handler name, and ExecuteCommand to intercept built-in Word commands and report
 * whether to cancel them. Most handlers check a licence through Factory.GetLicenceCheck(), forward
 * the work to Globals.WorkPaperDocument, and catch and log exceptions instead of letting them
 * reach the host. Ribbon state is usually read fresh from the document on each query, except the
 * diagnostics toggle, which lives in bOpenDiagnosticsPanePressed. When document state changes, the
 * Invalidate methods ask the host through CommunicateOfficeToRibbon to query chosen controls
 * again.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonControls;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.ComInterfaces;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using stdole;

namespace Galdalin.KnowledgeCoach.Word
{
    //main interface for manipulating any changes wrt ribbon
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class KCRibbon : StandardOleMarshalObject, ICommunicateRibbonToOffice
    {
        // groups
        private const string PSLBUTTONID = "grpKC";
        /// <summary>
        /// These ribbon control IDs are matched by exact, case-sensitive string comparison against
        /// the ribbonID the callbacks receive, so each must equal the id the ribbon gives its
        /// control. A control whose id matches none of them takes the default branch of each
        /// switch: enabled, not pressed and without an image.
        /// </summary>
        private const string WEBHELP = "btnWebHelp";
        private const string INSERTROW = "btnInsertRow";
        private const string VIEWPROGRAMSTEPLIBRARY = "mnuProgramStepLibrary";
        private const string PSLBTNID = "btnPSL";
        private const string PSLMODIFY = "mnuPSLModify";
        private const string ADDNEWCUSTOMSTEP = "btnNewCustomStep";
        private const string ADDNEWCUSTOMSUBSTEP = "btnNewCustomSubStep";
        private const string REMOVESTEP = "btnRemoveStep";
        private const string FINDSTEP = "btnFindStep";
        private const string RISKSUMMARY = "btnRiskSummary";
        private const string ADDRISKS = "mnuAddRisks";
        private const string ADDFINANCIALRISKBTNID = "btnAddFinancialRisk";
        private const string ADDASSERTIONRISKBTNID = "btnAddSpecificRisk";
        private const string ADDMAJORPROGRAMRISKBTNID = "btnAddMajorProgramLevelRisk";
        private const string ADDCOMPLIANCEREQUIREMENTRISKBTNID = "btnAddComplianceRequirementRisk";
        private const string EDITRISKBTNID = "btnEditRisk";
        private const string DELETERISKBTNID = "btnDeleteRisk";
        private const string FINDDIAGNOSTICS = "btnFindDiagnostic";
        private const string DELETEDIAGNOSTICS = "btnDeleteDiagnostics";
        private const string OPENDIAGNOSTICPANE = "btnOpenDiagnostics";
        private const string SIGNOFFWPBTNID = "btnSignOff";
        private const string VIEWROLLFORWARDSETTINGS = "mnuViewRollForwardSettings";
        private const string VIEWRESETFRSETTINGS = "chkResetResponse";
        private const string VIEWKEEPFRSETTINGS = "chkKeepResponse";
        private const string NA = "btnNA";
        private const string DELETESIGNOFF = "btnDeleteSignOff";
        private const string RESETANSWER = "btnResetAnswer";
        private const string TIPS = "btnTips";
        private const string ANSWEREFFECTS = "btnAnswerEffects";
        private const string VIEWUPDATES = "btnViewUpdates";
        private const string GUIDANCE = "btnGuidance";
        private const string ARM = "btnARM";
        private const string INTELLICONNECT = "btnIC";
        private const string CUSTOMIZATIONREVIEW = "btnCustomizationReview";
        private const string ROWS = "mnuRows";
        private const string INSERTROWABOVE = "btnInsertRowAbove";
        private const string INSERTROWBELOW = "btnInsertRowBelow";
        private const string DELETEROWS = "btnDeleteRows";
        private const string RIBBONRESOURCEFILENAME = "Galdalin.KnowledgeCoach.Word.KCRibbon.xml";
        private const string REFRESHWP = "btnRefreshWorkpaper";
        private const string MNUREFRESHWP = "mnuRefreshWorkpaper";
        private const string PASTEMENU = "PasteMenu";
        private const string PAUSEAUTOREFRESH = "chkPauseAutoRefresh";
        private const string MANUALREFRESH = "btnManualRefresh";
        private const string MNUPAUSEAUTOREFRESH = "mnuPauseAutoRefresh";

        //store the value for m_GuidanceProcess here.
        public Process m_GuidanceProcess;

        //store the value for m_ARMProcess here.
        public Process m_ARMProcess;

        //this close and open pane button control methods.
        bool isEnabled;

        /// <summary>
        /// Holds the pressed state of the diagnostics toggle. btnOpenDiagnostics_Click writes it,
        /// and GetPressed returns it for OPENDIAGNOSTICPANE, because the document is not asked for
        /// that state.
        /// </summary>
        public bool bOpenDiagnosticsPanePressed;

        /// <summary>
        /// The channel used to tell the host that ribbon controls need refreshing. Most Invalidate
        /// methods test it for null before use, but btnOpenDiagnostics_Click calls it directly, and
        /// an exception raised there is caught and logged by that handler.
        /// </summary>
        public ICommunicateOfficeToRibbon CommunicateOfficeToRibbon;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="communicateOfficeToRibbon"></param>
        public KCRibbon(ICommunicateOfficeToRibbon communicateOfficeToRibbon)
        {
            // The communicator is stored as given and is not checked here. A null value makes the
            // Invalidate methods do nothing.
            CommunicateOfficeToRibbon = communicateOfficeToRibbon;
        }

        /// <summary>
        /// Get the status of toggle buttons.
        /// </summary>
        /// <param name="ribbonID"></param>
        /// <returns></returns>
        public bool GetPressed(string ribbonID)
        {
            // Returns the state of a toggle control. Every path that is not listed, every null
            // table view state and every exception ends in the false at the bottom, so the toggle
            // shows as unpressed.
            try
            {
                TableRFSettingsViewState viewRFSettings;
                switch (ribbonID)
                {
                    case VIEWKEEPFRSETTINGS:
                    case VIEWRESETFRSETTINGS:
                        // The keep and reset check boxes share one lookup of the selected table's
                        // roll-forward view state. Each one then returns its own flag from that
                        // state.
                        viewRFSettings = Globals.WorkPaperDocument.GetSelectedTableRFViewState();
                        // With no table selected, the state is null and break falls through to
                        // return false, so both check boxes show as cleared. The cast to object
                        // forces a plain reference comparison, even if an == operator is
                        // overloaded for the type.
                        if ((object)viewRFSettings == null)
                            break;
                        if (ribbonID == VIEWKEEPFRSETTINGS)
                        {
                            return viewRFSettings.IsShowingKeepSettings;
                        }
                        else
                        {
                            return viewRFSettings.IsShowingResetSettings;
                        }

                    case OPENDIAGNOSTICPANE:
                        // The diagnostics toggle reflects the last isPressed value received by
                        // btnOpenDiagnostics_Click, not whether the pane is actually open.
                        return bOpenDiagnosticsPanePressed;

                    case RISKSUMMARY:
                        // If any of the toggle state changes, this ribbon get called by excel tool kit.
                        return Globals.WorkPaperDocument.IsRiskPaneVisible();
                    case PAUSEAUTOREFRESH:
                    case MNUPAUSEAUTOREFRESH:
                        // The pause controls show as pressed when automatic refresh is off.
                        // Example: AutomaticRefresh true gives false, so the pause button shows as
                        // released.
                        return !Globals.WorkPaperDocument.AutomaticRefresh;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        public void RePurposeTabInsertVisibility(ref bool visible)
        {
            // Asks the document whether inserting is allowed and writes the answer into the
            // by-reference flag. The caller decides what that flag means for the Insert tab.
            try
            {
                // The result is traced before returning. If AllowInsert throws, visible keeps the
                // value the caller passed in.
                visible = Globals.WorkPaperDocument.AllowInsert();
                GaldalinTrace.WriteLine("visible=" + visible.ToString());
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void RePurposePasteEnabled(ref bool bDoCancel)
        {
            // Lets the document handle paste-like commands. The caller's flag becomes the value
            // that PateUnFormattedText returns, so true cancels Word's own command when called
            // through ExecuteCommand.
            try
            {
                bDoCancel = Globals.WorkPaperDocument.PateUnFormattedText();
                GaldalinTrace.WriteLine("cancel=" + bDoCancel.ToString());
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Used to maintain enable or disable state of the ribbon.
        /// </summary>
        /// <param name="ribbonID"></param>
        /// <returns></returns>
        public virtual bool GetEnabled(string ribbonID)
        {
            try
            {
                // Controls start as enabled and only the IDs below are narrowed. Any ribbon ID not
                // listed, including every built-in Word control not named here, stays enabled.
                bool enable = true;
                // Trim lets an ID with stray spaces still match. A null ribbonID throws here, is
                // caught below, and disables the control.
                switch (ribbonID.Trim())
                {
                    case EDITRISKBTNID:
                        // Edit and Delete Risk are enabled only while a risk row is selected.
                        // InvalidateRiskButtons makes the host re-query them when the selection
                        // changes.
                        enable = Globals.WorkPaperDocument.IsRiskRowSelected();
                        break;
                    case GUIDANCE:
                        // Guidance, View Updates and ARM are enabled according to separate licence
                        // modules. These calls pass no second argument, unlike the click handlers,
                        // which pass true as the second argument to the same check.
                        enable = Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KCSeries8wkgwrefsmaterial);
                        break;
                    case PASTEMENU:
                        // Enables the paste menu only when the document allows pasting at the
                        // current location.
                        enable = Globals.WorkPaperDocument.PasteAllowed();
                        break;
                    case VIEWUPDATES:
                        enable = Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KnowledgeCoachSeries2xcpcontentupdates);
                        break;
                    case ARM:
                        enable = Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KnowledgeCoach8accountingresearchmanagerenabled);
                        break;
                    case VIEWPROGRAMSTEPLIBRARY:
                        // The Program Step Library menu follows the document's rule for showing
                        // the program step pane.
                        enable = Globals.WorkPaperDocument.IsShowProgramStepPane();
                        break;
                    case FINDDIAGNOSTICS:
                        // Find Diagnostic is enabled only when the selection is on a diagnostic
                        // cell. InvalidateDiagnosticsButtons triggers the re-query when the
                        // selection changes.
                        enable = Globals.WorkPaperDocument.IsDiagnosticCell();
                        break;
                    case DELETERISKBTNID:
                        enable = Globals.WorkPaperDocument.IsRiskRowSelected();
                        break;
                    #region Disable insert ribbon buttons

                    // Each built-in Word insert control in this region is enabled or disabled as
                    // one group by GetEnabledForWordObjectInserts, so one document rule decides
                    // them all. To cover another insert control, add its built-in id here with the
                    // same call.
                    case "ReviewNewComment":
                        enable = Globals.WorkPaperDocument.GetEnabledForWordObjectInserts();
                        break;
                    case "TableInsertGallery":
                        enable = Globals.WorkPaperDocument.GetEnabledForWordObjectInserts();
                        break;
                    case "ChartInsert":
                        enable = Globals.WorkPaperDocument.GetEnabledForWordObjectInserts();
                        break;
                    case "PictureInsertFromFile":
                        enable = Globals.WorkPaperDocument.GetEnabledForWordObjectInserts();
                        break;
                    case "ClipArtInsert":
                        enable = Globals.WorkPaperDocument.GetEnabledForWordObjectInserts();
                        break;
                    case "SmartArtInsert":
                        enable = Globals.WorkPaperDocument.GetEnabledForWordObjectInserts();
                        break;
                    case "ShapesInsertGallery":
                        enable = Globals.WorkPaperDocument.GetEnabledForWordObjectInserts();
                        break;
                    case "TextBoxInsertGallery":
                        enable = Globals.WorkPaperDocument.GetEnabledForWordObjectInserts();
                        break;
                    case "QuickPartsInsertGallery":
                        enable = Globals.WorkPaperDocument.GetEnabledForWordObjectInserts();
                        break;
                    case "DateAndTimeInsert":
                        enable = Globals.WorkPaperDocument.GetEnabledForWordObjectInserts();
                        break;
                    case "WordArtInsertGalleryClassic":
                        enable = Globals.WorkPaperDocument.GetEnabledForWordObjectInserts();
                        break;
                    case "SignatureLineInsertMenu":
                        enable = Globals.WorkPaperDocument.GetEnabledForWordObjectInserts();
                        break;
                    case "OleObjectInsertMenu":
                        enable = Globals.WorkPaperDocument.GetEnabledForWordObjectInserts();
                        break;
                    case "ClipArtInsertDialog":
                        enable = Globals.WorkPaperDocument.GetEnabledForWordObjectInserts();
                        break;
                    case "ScreenshotInsertGallery":
                        enable = Globals.WorkPaperDocument.GetEnabledForWordObjectInserts();
                        break;
                    case "WordArtInsertDialogClassic":
                        enable = Globals.WorkPaperDocument.GetEnabledForWordObjectInserts();
                        break;

                        #endregion
                }
                return enable;
            }
            catch (Exception ex)
            {
                // Any failure, including a failing document call, disables the control rather than
                // leaving it clickable.
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        /// <summary>
        /// Used to update the image control state.
        /// </summary>
        /// <param name="ribbonID"></param>
        /// <returns></returns>
        public virtual IPictureDisp GetImage(string ribbonID)
        {
            try
            {
                // Maps a control ID to an image resource name and converts the loaded image to the
                // IPictureDisp form the host expects. Unknown IDs and missing resources both
                // return null, and the host then shows no custom image.
                Image bitmap = null;
                IPictureDisp ipd = null;

                switch (ribbonID)
                {
                    #region risk summary

                    // The 32-suffixed names are used for the large group buttons and the
                    // 16-suffixed names for small menu items. Several IDs share one image where
                    // they stand for the same action.
                    case RISKSUMMARY:
                        bitmap = ResourceHelper.GetImage("risk_summary_32");
                        break;
                    case ADDRISKS:
                        bitmap = ResourceHelper.GetImage("add_risk_32");
                        break;
                    case ADDFINANCIALRISKBTNID:
                        bitmap = ResourceHelper.GetImage("financial_statement_level_risk");
                        break;
                    case ADDASSERTIONRISKBTNID:
                        bitmap = ResourceHelper.GetImage("specific_risk");
                        break;
                    case ADDMAJORPROGRAMRISKBTNID:
                        bitmap = ResourceHelper.GetImage("major_risk");
                        break;
                    case ADDCOMPLIANCEREQUIREMENTRISKBTNID:
                        bitmap = ResourceHelper.GetImage("compliance_risk");
                        break;
                    case EDITRISKBTNID:
                        bitmap = ResourceHelper.GetImage("edit_risk_16");
                        break;
                    case DELETERISKBTNID:
                        bitmap = ResourceHelper.GetImage("delete_risk_16");
                        break;

                    #endregion

                    case VIEWPROGRAMSTEPLIBRARY:
                    // The Program Step Library menu and the PSL button use the same image.
                    case PSLBTNID:
                        bitmap = ResourceHelper.GetImage("program_step_library_32");
                        break;

                    case PSLMODIFY:
                    // Modify, add-step and add-substep all use the custom-step image.
                    case ADDNEWCUSTOMSTEP:
                    case ADDNEWCUSTOMSUBSTEP:
                        bitmap = ResourceHelper.GetImage("new_custom_step_16");
                        break;
                    case REMOVESTEP:
                        bitmap = ResourceHelper.GetImage("remove_step_enabled");
                        break;
                    case FINDSTEP:
                        bitmap = ResourceHelper.GetImage("locate_in_step_library_16");
                        break;

                    #region diagnostics

                    case OPENDIAGNOSTICPANE:
                        bitmap = ResourceHelper.GetImage("Diagnostics_32");
                        break;
                    case FINDDIAGNOSTICS:
                        bitmap = ResourceHelper.GetImage("find_diagnostic_16");
                        break;
                    case DELETEDIAGNOSTICS:
                        bitmap = ResourceHelper.GetImage("delete_diagnostic");
                        break;

                    #endregion

                    #region Signoff

                    case SIGNOFFWPBTNID:
                        bitmap = ResourceHelper.GetImage("sign_off_32_enabled");
                        break;
                    case VIEWROLLFORWARDSETTINGS:
                        bitmap = ResourceHelper.GetImage("Roll_Forward_Settings");
                        break;

                    case NA:
                        bitmap = ResourceHelper.GetImage("mark_as_NA");
                        break;
                    case DELETESIGNOFF:
                        bitmap = ResourceHelper.GetImage("delete_signoff_enabled");
                        break;
                    case RESETANSWER:
                        bitmap = ResourceHelper.GetImage("reset_answer_enabled");
                        break;

                    #endregion

                    #region Tools

                    case TIPS:
                        bitmap = ResourceHelper.GetImage("tips_32_enabled");
                        break;
                    case ANSWEREFFECTS:
                        bitmap = ResourceHelper.GetImage("Effect_of_Answers_Latest");
                        break;
                    case VIEWUPDATES:
                        bitmap = ResourceHelper.GetImage("View_updates_32");
                        break;
                    case GUIDANCE:
                        bitmap = ResourceHelper.GetImage("kc_guidance_16");
                        break;
                    case ARM:
                        bitmap = ResourceHelper.GetImage("arm_16_enabled");
                        break;
                    case INTELLICONNECT:
                        bitmap = ResourceHelper.GetImage("IntelliConnect_16");
                        break;
                    case CUSTOMIZATIONREVIEW:
                        bitmap = ResourceHelper.GetImage("Customization_Review");
                        break;
                    

                    #endregion

                    #region Rows

                    case ROWS:
                        bitmap = ResourceHelper.GetImage("rows_32");
                        break;
                    case INSERTROWABOVE:
                        bitmap = ResourceHelper.GetImage("insert_rows_above");
                        break;
                    case INSERTROWBELOW:
                        bitmap = ResourceHelper.GetImage("insert_rows_below");
                        break;
                    case DELETEROWS:
                        bitmap = ResourceHelper.GetImage("delete_row_16");
                        break;

                    #endregion

                    #region Refresh Workpaper

                    case REFRESHWP:
                    // The refresh button and its menu entry use the same image. The two pause
                    // controls below use different sizes of the pause image.
                    case MNUREFRESHWP:
                        bitmap = ResourceHelper.GetImage("refresh_kc_data_16");
                        break;

                    #endregion

                    case PAUSEAUTOREFRESH:
                        bitmap = ResourceHelper.GetImage("pause_refresh_32");
                        break;

                    case MNUPAUSEAUTOREFRESH:
                        bitmap = ResourceHelper.GetImage("pause_refresh_16");
                        break;
                    case WEBHELP:
                        bitmap = ResourceHelper.GetImage("Help_16");
                        break;
                }

                // A null bitmap means the ID was not mapped or the resource was not found, and ipd
                // stays null.
                if (bitmap != null)
                {
                    // ARM, Web Help and IntelliConnect are converted with the second argument
                    // true, and every other mapped control with false. To add a control that needs
                    // the same conversion as these three, extend this condition.
                    if (ribbonID == ARM || ribbonID == WEBHELP || ribbonID == INTELLICONNECT)
                    {
                        ipd = PictureConverter.ImageToPictureDisp(bitmap, true);
                    }
                    else
                    {
                        ipd = PictureConverter.ImageToPictureDisp(bitmap, false);
                    }
                }

                return ipd;
            }
            catch (Exception ex)
            {
                // Errors while loading or converting are logged and reported as no image, so the
                // ribbon still renders.
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        public void RePurposeTableRowsInsertAboveWord(ref bool cancel)
        {
           
            // Takes over Word's insert-row-above command for workpaper tables. The timer is
            // labelled with the incoming cancel value.
            using (FunctionTimer timer = new FunctionTimer((cancel).ToString()))
            {
                try
                {
                    // If the licence check fails, the method returns with cancel untouched.
                    // Through ExecuteCommand that value is false, so the caller is not asked to
                    // cancel.
                    if (
                        !Factory.GetLicenceCheck().IsLicenceAvailable(
                            KCLicenceCheckModule.KnowledgeCoach8insertordeleterowsonworkpapers, true))
                    {
                        return;
                    }

                    // InsertRow(true) inserts above and InsertRow(false) inserts below. Cancel is
                    // set only after the document has done the insert, so an exception in
                    // InsertRow leaves cancel false.
                    Globals.WorkPaperDocument.InsertRow(true);
                    cancel = true;
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        public void RePurposeTableRowsDelete(ref bool cancel)
        {
            // Takes over Word's row-delete command. It follows the same pattern as the insert
            // handlers: a licence check, then the document's DeletRow, then cancel set to true
            // only once the delete returns.
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KnowledgeCoach8insertordeleterowsonworkpapers, true))
                    {
                        return;
                    }
                    Globals.WorkPaperDocument.DeletRow();
                    cancel = true;
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        public void RePurposeTableColumnsDelete(ref bool cancel)
        {
            // Only the timer runs here. The cancel flag is never changed, so whatever value the
            // caller passed stays in effect.
            using (new FunctionTimer())
            {
            }
        }

        public void RePurposeFileSave(ref bool cancel)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Flushes the content control being edited into the document store before
                    // validation, so the checks and the save both see the latest entry.
                    Globals.WorkPaperDocument.EnsureEnteredContentControlSavedToBDS(true);
                    // Validation decides the outcome: on success the document's own SaveDocument
                    // runs and cancel stays as passed in, and on failure cancel is set to true. An
                    // exception is only logged, leaving cancel unchanged.
                    if (Globals.WorkPaperDocument.BeforeSaveValidations())
                        Globals.WorkPaperDocument.SaveDocument();
                    else
                        cancel = true;

                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        public void RePurposeFileSaveAs(ref bool cancel)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The document's SaveAsDocument result becomes the cancel flag directly.
                    cancel = Globals.WorkPaperDocument.SaveAsDocument();
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        /// <summary>
        /// The body is empty, so the cancel flag the caller passed in stays unchanged.
        /// </summary>
        public void RePurposeCellsDelete(ref bool cancel)
        {
        }

        public void RePurposeTableRowsInsertBelowWord(ref bool cancel)
        {
            // Same as RePurposeTableRowsInsertBelowWord's counterpart for above, but without a
            // FunctionTimer: a licence check, InsertRow(false) for below, then cancel.
            try
            {
              
                if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KnowledgeCoach8insertordeleterowsonworkpapers, true))
                {
                    return;
                }

                Globals.WorkPaperDocument.InsertRow(false);
                cancel = true;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        public void RepurposeTableColumnInsert(ref bool cancel)
        {
            try
            {
                // Word can insert columns freely unless a bookmark in the selection has a name
                // starting with "TD_". In that case the user sees a message and the column insert
                // is cancelled.
                if (Globals.WorkPaperDocument.Application.Selection.Bookmarks != null &&
                    Globals.WorkPaperDocument.Application.Selection.Bookmarks.Count > 0)
                {
                    // OfType<Bookmark>() turns the COM collection into a typed sequence for LINQ,
                    // and FirstOrDefault stops at the first matching bookmark.
                    if (
                        Globals.WorkPaperDocument.Application.Selection.Bookmarks.OfType<Bookmark>().
                            FirstOrDefault(pred => pred.Name.StartsWith("TD_")) != null)
                    {
                        MessageBox.Show(ResourceHelper.GetString("Msg_ColumnInsertValidationMessage"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK);
                        cancel = true;
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        public void RePurposeTableCellNext(ref bool cancel)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The checks guard the one-based COM indexers below: each collection must
                    // exist and hold at least one item before Cells[1] and Tables[1] are read.
                    if (Globals.WorkPaperDocument.Application.Selection.Range != null &&
                        Globals.WorkPaperDocument.Application.Selection.Range.Tables != null && Globals.WorkPaperDocument.Application.Selection.Range.Tables.Count > 0 &&
                        Globals.WorkPaperDocument.Application.Selection.Range.Cells != null && Globals.WorkPaperDocument.Application.Selection.Range.Cells.Count > 0)
                    {
                       
                        // Only the first cell of the selection is considered, along with the first
                        // table in the range.
                        var columnIndex = Globals.WorkPaperDocument.Application.Selection.Range.Cells[1].
                            ColumnIndex;
                        var rowIndex = Globals.WorkPaperDocument.Application.Selection.Range.Cells[1].
                            RowIndex;
                        var objTable =
                            Globals.WorkPaperDocument.Application.Selection.Range.Tables[1];
                        // Tab is taken over only from the last cell of the table. Example: in a
                        // 3-row, 4-column table with the cursor at row 3, column 4, both counts
                        // match, CheckAndSelectNextTableCell runs and cancel becomes true. From
                        // row 2, column 4, Word's normal Tab runs.
                        if (objTable.Rows.Count == rowIndex && objTable.Columns.Count == columnIndex)
                        {
                            CheckAndSelectNextTableCell(objTable);
                            cancel = true;
                        }
                    }
                    // CellTabbed is set on every Tab press, whether or not the command was
                    // cancelled, so the document can tell that this selection change came from
                    // tabbing.
                    Globals.WorkPaperDocument.GlobalVariables.CellTabbed = true;
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    // Any COM failure while reading the selection lets Word's normal Tab behaviour
                    // proceed.
                    cancel = false;
                }
            }
        }

        public void RePurposeTableCellPrevious(ref bool cancel)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Shift+Tab is never cancelled. It only records CellTabbed, as forward Tab
                    // does.
                    Globals.WorkPaperDocument.GlobalVariables.CellTabbed = true;
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    cancel = false;
                }
            }
        }

        public void RePurposeCellsInsertDialog(ref bool cancel)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Word's insert-cells dialog is always blocked: the user sees an explanation,
                    // and the command is cancelled.
                    MessageBox.Show(ResourceHelper.GetString("Msg_KCTableCell"),
                                    ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK);
                    cancel = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnPSL_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The licence check gates opening the Program Step Library pane. When it
                    // fails, nothing is shown by this handler.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KCProgramStepLibrary, true))
                    {
                        return;
                    }
                    Globals.WorkPaperDocument.PSPaneHelper.ShowCustomTaskPane();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnCustomizationReview_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Customization review opens the roll-forward dialog with true as its
                    // argument.
                    Globals.WorkPaperDocument.InitializeRollforwardDialog(true);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Opens the risk summary by inserting a summary risk.
        /// </summary>
        /// <param name="isPressed"></param>
        public void btnRiskSummary_Click(bool isPressed)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The isPressed argument is not consulted. Whenever the licence check passes,
                    // a SUMMARY risk is added through AddRisk, and the toggle's displayed state
                    // then comes from GetPressed via IsRiskPaneVisible. An exception that AddRisk
                    // rethrows is logged again here.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KCSeries29armlicenseavailable, true))
                    {
                        return;
                    }
                    AddRisk(RiskType.SUMMARY);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnRefreshWorkpaper_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // A manual refresh calls RefreshWorkpaper with true for both of its arguments.
                    Globals.WorkPaperDocument.RefreshWorkpaper(true, true);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void chkPauseAutoRefresh_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Warns only when automatic refresh is about to be paused and the per-user
                    // "PauseRefreshMessage" value is "1". A missing value defaults to "1", so a
                    // new user sees the warning.
                    if (Globals.WorkPaperDocument.AutomaticRefresh &&
                        RegistryHelper.GetStringSafely(RegKeys.HKCU_WM, "PauseRefreshMessage", "1").Equals("1"))
                    {
                        bool show = false;
                        // MessageBoxWithMoreInfo reports through show whether the user asked not
                        // to see this warning again.
                        MessageBoxWithMoreInfo.Show(ResourceHelper.GetString("Msg_PauseRefresh1"),
                                                    ResourceHelper.GetString("Msg_PauseRefresh2") +
                                                    Environment.NewLine + Environment.NewLine +
                                                    ResourceHelper.GetString("Msg_PauseRefresh3"),
                                                    ref show);
                        // This will write the message type to current user registry files
                        if (show) // For current user.
                        {
                            // When show is true the stored value becomes "0", because show ? 0 : 1
                            // yields 0, and the condition above then fails on later pauses. When
                            // show is false nothing is written, so the warning stays on.
                            RegistryHelper.SetStringSafely(RegKeys.HKCU_WM, "PauseRefreshMessage",
                                                           ((show) ? 0 : 1).ToString());
                        }
                    }
                    // The flag is toggled first, and the new value then picks the action: turning
                    // refresh off suspends it and turning it on resumes it. Example:
                    // AutomaticRefresh true becomes false, so SuspendRefresh runs.
                    Globals.WorkPaperDocument.AutomaticRefresh = !Globals.WorkPaperDocument.AutomaticRefresh;
                    if (!Globals.WorkPaperDocument.AutomaticRefresh)
                    {
                        Globals.WorkPaperDocument.SuspendRefresh();
                    }
                    else
                    {
                        Globals.WorkPaperDocument.ResumeRefresh();
                    }
                    // Invalidates the whole ribbon so both pause controls and anything else that
                    // depends on the refresh state are queried again through GetPressed.
                    invalidateRibbon();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnAddFinancialRisk_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Adding a risk passes three guards in order: the licence, a valid title for
                    // the risk type, and the user's editor right to add to the named list. Any
                    // failing guard stops the handler silently, since each guard is expected to
                    // inform the user itself.
                    if ( !Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KCSeries29amrenabled, true) )
                    {
                        return;
                    }
                    if (!Globals.WorkPaperDocument.CheckForValidTitle(RiskType.PSIZE))
                        return;

                    // Financial-statement and assertion risks also need the editor-right check.
                    // The major-program and compliance handlers below go straight from the title
                    // check to AddRisk.
                    if (!Globals.WorkPaperDocument.IsUserHasCurrentEditorRightForKBA502("add", "PRIMARYMAJORCONTAINERLIST"))
                        return;

                    AddRisk(RiskType.PSIZE);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnAddMajorProgramLevelRisk_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KCSeries29amrenabled, true))
                    {
                        return;
                    }

                    // Only the licence and the title check for MAJORPROGRAM guard this insert.
                    if (!Globals.WorkPaperDocument.CheckForValidTitle(RiskType.MAJORPROGRAM))
                        return;

                    AddRisk(RiskType.MAJORPROGRAM);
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
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KCSeries29amrenabled, true))
                    {
                        return;
                    }
                    // Only the licence and the title check for COMPLIANCEREQUIREMENT guard this
                    // insert.
                    if (!Globals.WorkPaperDocument.CheckForValidTitle(RiskType.COMPLIANCEREQUIREMENT))
                        return;

                    AddRisk(RiskType.COMPLIANCEREQUIREMENT);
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
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KCSeries29amrenabled, true))
                    {
                        return;
                    }

                    // Like the financial risk handler, this one checks both the title and the
                    // editor right before adding an ASSERTION risk.
                    if (!Globals.WorkPaperDocument.CheckForValidTitle(RiskType.ASSERTION))
                        return;

                    if (!Globals.WorkPaperDocument.IsUserHasCurrentEditorRightForKBA502("add", "PRIMARYMAJORCONTAINERLIST"))
                        return;

                    AddRisk(RiskType.ASSERTION);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnEditRisk_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                   // Edit and delete use the same licence module as risk insertion. Which risk is
                   // affected is decided by the document from the current selection.
                   if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KCSeries29amrenabled, true))
                    {
                        return;
                    }
                    Globals.WorkPaperDocument.EditRisk();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnDeleteRisk_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                   if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KCSeries29amrenabled, true))
                    {
                        return;
                    }
                    Globals.WorkPaperDocument.DeleteRisk();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnInsertRowBelow_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The ribbon's own row buttons do the same work as the repurposed Word
                    // commands, but there is no cancel flag, since no built-in command is being
                    // replaced.
                    if (
                        !Factory.GetLicenceCheck().IsLicenceAvailable(
                            KCLicenceCheckModule.KnowledgeCoach8insertordeleterowsonworkpapers, true))
                    {
                        return;
                    }

                    Globals.WorkPaperDocument.InsertRow(false);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnInsertRowAbove_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (
                        !Factory.GetLicenceCheck().IsLicenceAvailable(
                            KCLicenceCheckModule.KnowledgeCoach8insertordeleterowsonworkpapers, true))
                    {
                        return;
                    }

                    Globals.WorkPaperDocument.InsertRow(true);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnDeleteRows_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KnowledgeCoach8insertordeleterowsonworkpapers, true))
                    {
                        return;
                    }

                    Globals.WorkPaperDocument.DeletRow();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnNewCustomStep_Click(string ribbonID)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The ribbon ID is passed on unchanged, so the document decides from that ID
                    // whether to add a step or a substep. The modify, new-step and new-substep
                    // controls can all share this handler.
                    Globals.WorkPaperDocument.ExecuteAuditProgramsAction(ribbonID);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnOpenDiagnostics_Click(string ribbonID, bool isPressed)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // If the licence check fails, the toggle state is not recorded and the control
                    // is not invalidated, so the ribbon keeps its previous pressed state.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KnowledgeCoach8diagnostic, true))
                    {
                        return;
                    }

                    // The pane is shown first, then the pressed flag is stored, and only then is
                    // the control invalidated. The host's next GetPressed query therefore reads
                    // the new value.
                    Globals.WorkPaperDocument.ShowDiagnosticsPane();

                    bOpenDiagnosticsPanePressed = isPressed;
                    CommunicateOfficeToRibbon.InvalidateControl(ribbonID);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnDeleteDiagnostics_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Deletion needs both the add-or-no-diagnostics licence and the user's
                    // permission to delete diagnostics. A missing permission is silent here, while
                    // the licence check takes true as its second argument.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KnowledgeCoach8addornodiagnostics, true))
                    {
                        return;
                    }
                    if (Factory.GetLicenceCheck().CanUserDeleteDiagnostics())
                    {
                        Globals.WorkPaperDocument.DeleteDiagnosticInPane();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void chkKeep_Click(bool bchecked)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The check box state is passed through to the document, which applies it to
                    // the selected table's view. GetPressed then reads it back through
                    // GetSelectedTableRFViewState.
                    Globals.WorkPaperDocument.SetKeepViewResponses(bchecked);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void chkReset_Click(bool bchecked)
        {
            using (new FunctionTimer())
            {
                try
                {
                    Globals.WorkPaperDocument.SetResetViewResponses(bchecked);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnSignOff_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Sign-off has no licence gate here. The document's SignOff decides what is
                    // signed from the current selection.
                    Globals.WorkPaperDocument.SignOff();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnDeleteSignOff_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The customization licence is checked only when a program-step sign-off is
                    // selected. For other sign-offs the && short-circuits and RemoveSignOff runs
                    // with no licence call.
                    if (Globals.WorkPaperDocument.IsPSSignOffSelected() && !Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KCprogramstepcustomization, true))
                    {
                        return;
                    }
                    Globals.WorkPaperDocument.RemoveSignOff();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnNA_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The same rule as deleting a sign-off, but with the applicability-of-step
                    // licence: only a selected program-step sign-off needs it before MarkNA.
                    if (Globals.WorkPaperDocument.IsPSSignOffSelected() && !Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KCApplicabilityofStep, true))
                    {
                        return;
                    }
                    Globals.WorkPaperDocument.MarkNA();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnViewUpdates_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // View Updates first toggles the tips pane and then asks the document for the
                    // content update information, so that information is shown in the pane just
                    // toggled.
                    Globals.WorkPaperDocument.ShowHideTipsPane();
                    Globals.WorkPaperDocument.GetContentUpdateInfoExpression();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnFindDiagnostic_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KnowledgeCoach8locatediagnostics, true))
                    {
                        return;
                    }
                    Globals.WorkPaperDocument.LocateDiagnosticsInGrid();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnAnswerEffects_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KnowledgeCoach8displayofeffects, true))
                    {
                        return;
                    }
                    // Answer effects are shown through the document's expression lookup after a
                    // licence check.
                    Globals.WorkPaperDocument.GetAnswerEffectInfoExpression();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnTips_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KnowledgeCoach8displayoftips, true))
                    {
                        return;
                    }
                    // The same ShowHideTipsPane call as View Updates, but guarded by the tips
                    // licence and without loading update information.
                    Globals.WorkPaperDocument.ShowHideTipsPane();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnARM_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // When the WordLibrary table-information registry setting is on, this button
                    // shows information for the selected table instead of starting the research
                    // site. In that case the licence check below is skipped.
                    if (BusinessLogic.WordLibrary.IsTableInfoReg())
                    {
                        BaseTableTemplate m_SelectedTable = Globals.WorkPaperDocument.GetSelectedTableTemplate();
                        // The TableInformation constructor receives the selected table template
                        // and the title, binder and workpaper instance IDs.
                        new TableInformation(m_SelectedTable, Globals.WorkPaperDocument.m_TitleID, Globals.WorkPaperDocument.m_BinderID,
                            Globals.WorkPaperDocument.m_WorkpaperInstanceId);
                    }
                    else
                    {
                        if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KnowledgeCoach8accountingresearchmanagerenabled, true))
                        {
                            return;
                        }

                        // Only one browser window is kept through m_ARMProcess. A still-running
                        // earlier window is asked to close, with up to 10000 ms, that is 10
                        // seconds, allowed for it to exit before a new one starts.
                        if (m_ARMProcess != null && !m_ARMProcess.HasExited)
                        {
                            m_ARMProcess.CloseMainWindow();
                            m_ARMProcess.WaitForExit(10000);
                        }
                        // The object initializer sets StartInfo's file name and address argument
                        // before Start is called, and the new Process replaces the reference to
                        // the old one.
                        m_ARMProcess = new Process
                        {
                            StartInfo =
                            {
                                FileName =
                                    "iexplore.exe",
                                Arguments =
                                    "http://research.example/index.html"
                            }
                        };
                        m_ARMProcess.Start();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        public void btnIC_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KnowledgeCoach8accountingresearchmanagerenabled, true))
                    {
                        return;
                    }

                    // This handler shares m_ARMProcess with btnARM_Click, so opening
                    // IntelliConnect closes a research window that ARM opened, and the reverse. It
                    // is gated by the same accounting research manager licence.
                    if (m_ARMProcess != null && !m_ARMProcess.HasExited)
                    {
                        m_ARMProcess.CloseMainWindow();
                        m_ARMProcess.WaitForExit(10000);
                    }
                    m_ARMProcess = new Process
                    {
                        StartInfo =
                        {
                            FileName =
                                "iexplore.exe",
                            Arguments =
                                "http://connect-portal.example"
                        }
                    };
                    m_ARMProcess.Start();

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnGuidance_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // When the machine-wide "KCAutomaticRefresh" value is true, this button
                    // toggles automatic refresh through chkPauseAutoRefresh_Click instead of
                    // opening guidance. A missing or unreadable value counts as false.
                    if (RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, "KCAutomaticRefresh", false))
                    {
                        chkPauseAutoRefresh_Click();
                    }
                    else
                    {
                        // The previous guidance window is closed first, with a 10-second wait, so
                        // repeated clicks do not pile up windows.
                        if (m_GuidanceProcess != null && !m_GuidanceProcess.HasExited)
                        {
                            m_GuidanceProcess.CloseMainWindow();
                            m_GuidanceProcess.WaitForExit(10000);
                        }
                        // Process.Start with a file name can return null when no new process is
                        // started, such as when an existing one handles the file. The null check
                        // above covers the next click.
                        m_GuidanceProcess = Process.Start(ContentLibrary.ContentLibrary.GetTitleHelpFile(Globals.WorkPaperDocument.Path, Globals.WorkPaperDocument.m_TitleID));
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnResetAnswer_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Unlike most handlers, this one tests the licence in positive form and calls
                    // ResetAnswer only when it passes.
                    if (Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KnowledgeCoach8deleteanswer, true))
                    {
                        Globals.WorkPaperDocument.ResetAnswer();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnWebHelp_Click()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The help file path is built from the application path. Example: "C:\App"
                    // becomes "C:\App\KC HelpFiles\KnowledgeCoach.htm".
                    HelpManager.NavigateToURL(Path.Combine(CommonFunctions.GetAppPath() + "\\KC HelpFiles\\", "KnowledgeCoach.htm"));
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
            
        
        /// <summary>
        /// Inserts a risk of the given type into the workpaper.
        /// </summary>
        /// <param name="riskType"></param>
        public void AddRisk(RiskType riskType)
        {
            // The risk type is used as the timer label. Insertion is skipped when no workpaper
            // document is set, and the object cast keeps that test a reference comparison.
            using (new FunctionTimer(riskType.ToString()))
            {
                try
                {
                    if ( (object)Globals.WorkPaperDocument != null)
                    {
                        Globals.WorkPaperDocument.InsertRisk(riskType);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Unlike the other methods, this one logs and then rethrows, so a failed
                    // insert reaches the calling click handler, which logs the exception a second
                    // time.
                    throw;
                }
            }
        }

        public void InvalidateViewRFSettings()
        {
            try
            {
                // Invalidating the roll-forward menu and both check boxes together keeps their
                // state in step after the selected table's view changes. With no communicator,
                // nothing happens.
                if ((object)CommunicateOfficeToRibbon != null)
                {
                    CommunicateOfficeToRibbon.InvalidateControl(VIEWROLLFORWARDSETTINGS);
                    CommunicateOfficeToRibbon.InvalidateControl(VIEWKEEPFRSETTINGS);
                    CommunicateOfficeToRibbon.InvalidateControl(VIEWRESETFRSETTINGS);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void InvalidateRiskButtons()
        {
            try
            {
                if ((object)CommunicateOfficeToRibbon != null)
                {
                    // Both risk buttons depend on IsRiskRowSelected in GetEnabled, so both are
                    // refreshed when the selection moves.
                    CommunicateOfficeToRibbon.InvalidateControl(EDITRISKBTNID);
                    CommunicateOfficeToRibbon.InvalidateControl(DELETERISKBTNID);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Used to invalidate delete risk button enable state.
        /// </summary>
        /// <param name="isEnabled"></param>
        public void InvalidateDeleteRiskButton(bool isEnabled)
        {
            try
            {
                if ((object)CommunicateOfficeToRibbon != null)
                {
                    // The flag is stored only when a communicator exists, together with the
                    // invalidation of the delete-risk button.
                    this.isEnabled = isEnabled;
                    CommunicateOfficeToRibbon.InvalidateControl(DELETERISKBTNID);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// used to invalidate insert and paste button
        /// </summary>
        public void InvalidateInsertAndPaste()
        {
            try
            {
                if ((object)CommunicateOfficeToRibbon != null)
                {
                    // "TabInsert" and "Paste" are built-in control IDs, invalidated so that their
                    // insert and paste state is queried again.
                    CommunicateOfficeToRibbon.InvalidateControl("TabInsert");
                    CommunicateOfficeToRibbon.InvalidateControl("Paste");
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Invalidates diagnostics related buttons
        /// </summary>
        public void InvalidateDiagnosticsButtons()
        {
            try
            {
                if ((object)CommunicateOfficeToRibbon != null)
                {
                    // Find Diagnostic and Reset Answer are refreshed together when the selection
                    // changes.
                    CommunicateOfficeToRibbon.InvalidateControl(FINDDIAGNOSTICS);
                    CommunicateOfficeToRibbon.InvalidateControl(RESETANSWER);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Add NA and Sign Up button if PS signOff is selected
        /// </summary>
        public void InvalidateSignOffAndNAForPS()
        {
            try
            {
                if ((object)CommunicateOfficeToRibbon != null)
                {
                    // The sign-off, N/A and delete-sign-off buttons are refreshed together, since
                    // the N/A and delete handlers depend on whether a program-step sign-off is
                    // selected.
                    CommunicateOfficeToRibbon.InvalidateControl(SIGNOFFWPBTNID);
                    CommunicateOfficeToRibbon.InvalidateControl(NA);
                    CommunicateOfficeToRibbon.InvalidateControl(DELETESIGNOFF);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Defect 20964: if selected table viewStateChanges, refresh the RF buttons.
        /// </summary>
        public void invalidateRibbon()
        {
            // Unlike the targeted methods, this one invalidates every control and has no try
            // block, so a failure from the host reaches the caller. chkPauseAutoRefresh_Click is
            // one caller, and it catches that failure.
            if ((object)CommunicateOfficeToRibbon != null)
            {
                CommunicateOfficeToRibbon.Invalidate();
            }
        }

        public void ExecuteMethod(string methodName, string ribbonID, string sArg1, string sArg2)
        {
            using (new FunctionTimer(methodName))
            {
                // Receives sArg1 as a string and parses it with GetBoolSafely, defaulting to
                // false, for the toggle and check-box handlers. Example: an unparsable "x" gives
                // false.
                bool bStatus = false;
                try
                {
                    // The content control being edited is saved before every dispatch, even for a
                    // name that matches no case, so each handler sees the latest entry.
                    Globals.WorkPaperDocument.EnsureEnteredContentControlSavedToBDS(true);
                    // Trim and ToUpper make the name match case-insensitively. Example: "
                    // btnTips_Click " becomes "BTNTIPS_CLICK" and runs btnTips_Click. A null
                    // methodName throws here and is logged.
                    switch (methodName.Trim().ToUpper())
                    {
                        case "BTNREFRESHWORKPAPER_CLICK":
                            btnRefreshWorkpaper_Click();
                            break;

                        case "CHKPAUSEAUTOREFRESH_CLICK":
                            chkPauseAutoRefresh_Click();
                            break;
                        case "BTNWEBHELP_CLICK":
                            btnWebHelp_Click();
                            break;
                        #region Right Ribbon Button

                        case "BTNRISKSUMMARY_CLICK":
                            bStatus = CommonFunctions.GetBoolSafely(sArg1, false);
                            btnRiskSummary_Click(bStatus);
                            break;

                        case "BTNADDFINANCIALRISK_CLICK":
                            btnAddFinancialRisk_Click();
                            break;

                        case "BTNADDSPECIFICRISK_CLICK":
                            btnAddSpecificRisk_Click();
                            break;

                        case "BTNADDMAJORPROGRAMLEVELRISK_CLICK":
                            btnAddMajorProgramLevelRisk_Click();
                            break;

                        case "BTNADDCOMPLIANCEREQUIREMENTRISK_CLICK":
                            btnAddComplianceRequirementRisk_Click();
                            break;

                        case "BTNEDITRISK_CLICK":
                            btnEditRisk_Click();
                            break;

                        case "BTNDELETERISK_CLICK":
                            btnDeleteRisk_Click();
                            break;
                        case "BTNPSL_CLICK":
                            btnPSL_Click();
                            break;

                        case "BTNNEWCUSTOMSTEP_CLICK":
                            // The ribbon ID is passed on so that one handler can serve several
                            // custom-step controls.
                            btnNewCustomStep_Click(ribbonID);
                            break;

                        case "BTNOPENDIAGNOSTICS_CLICK":
                            bStatus = CommonFunctions.GetBoolSafely(sArg1, false);
                            // The diagnostics toggle needs both the control ID, for invalidation,
                            // and the parsed pressed state.
                            btnOpenDiagnostics_Click(ribbonID, bStatus);
                            break;

                        case "BTNFINDDIAGNOSTIC_CLICK":
                            btnFindDiagnostic_Click();
                            break;

                        case "BTNDELETEDIAGNOSTICS_CLICK":
                            btnDeleteDiagnostics_Click();
                            break;

                        case "BTNSIGNOFF_CLICK":
                            btnSignOff_Click();
                            break;

                        case "CHKKEEP_CLICK":
                            bStatus = CommonFunctions.GetBoolSafely(sArg1, false);
                            chkKeep_Click(bStatus);
                            break;

                        case "CHKRESET_CLICK":
                            bStatus = CommonFunctions.GetBoolSafely(sArg1, false);
                            chkReset_Click(bStatus);
                            break;

                        case "BTNNA_CLICK":
                            btnNA_Click();
                            break;

                        case "BTNDELETESIGNOFF_CLICK":
                            btnDeleteSignOff_Click();
                            break;

                        case "BTNRESETANSWER_CLICK":
                            btnResetAnswer_Click();
                            break;

                        case "BTNTIPS_CLICK":
                            btnTips_Click();
                            break;

                        case "BTNANSWEREFFECTS_CLICK":
                            btnAnswerEffects_Click();
                            break;

                        case "BTNVIEWUPDATES_CLICK":
                            btnViewUpdates_Click();
                            break;

                        case "BTNGUIDANCE_CLICK":
                            btnGuidance_Click();
                            break;

                        case "BTNARM_CLICK":
                            btnARM_Click();
                            break;
                        case "BTNIC_CLICK":
                            btnIC_Click();
                            break;
                        case "BTNCUSTOMIZATIONREVIEW_CLICK":
                            btnCustomizationReview_Click();
                            break;

                        case "BTNINSERTROWABOVE_CLICK":
                            btnInsertRowAbove_Click();
                            break;

                        case "BTNINSERTROWBELOW_CLICK":
                            btnInsertRowBelow_Click();
                            break;
                        case "BTNDELETEROWS_CLICK":
                            btnDeleteRows_Click();
                            break;

                            #endregion
                    }
                }
                catch (Exception ex)
                {
                    // Most handlers already catch their own exceptions, so this catch mainly
                    // covers the save step, a null name, and errors that AddRisk rethrows through
                    // the risk summary handler.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public override object InitializeLifetimeService()
        {
            // A null lifetime lease means the remoting layer never expires this
            // marshal-by-reference object, so the host's reference stays valid for as long as it
            // is held.
            return null;
        }

        public void ExecuteCommand(string commandID, out bool bCancel)
        {
            using (new FunctionTimer(commandID))
            {
                // cancel starts false, so a command ID that matches no case is not cancelled. The
                // finally block copies cancel into bCancel on every path, including exceptions, so
                // the out parameter is always assigned.
                bool cancel = false;
                try
                {
                    // Command IDs are trimmed and upper-cased before matching, so Word's built-in
                    // IDs match whatever their case.
                    switch (commandID.Trim().ToUpper())
                    {
                        case "TABLEROWSINSERTABOVEWORD":
                            RePurposeTableRowsInsertAboveWord(ref cancel);
                            break;

                        case "PASTE":
                            // Paste, nested-table paste, split cells, split table, draw table and
                            // eraser all go through RePurposePasteEnabled, so the document's
                            // PateUnFormattedText result decides whether each is cancelled.
                            RePurposePasteEnabled(ref cancel);
                            break;

                        case "PASTEASNESTEDTABLE":
                            RePurposePasteEnabled(ref cancel);
                            break;

                        case "SPLITCELLS":
                            RePurposePasteEnabled(ref cancel);
                            break;

                        case "TABLESPLITTABLE":
                            RePurposePasteEnabled(ref cancel);
                            break;

                        case "TABLEDRAWTABLE":
                            RePurposePasteEnabled(ref cancel);
                            break;

                        case "TABLEERASER":
                            RePurposePasteEnabled(ref cancel);
                            break;

                        case "TABINSERT":
                            // TabInsert passes the cancel flag in as the visible argument, so the
                            // AllowInsert result becomes the cancel value returned for this
                            // command.
                            RePurposeTabInsertVisibility(ref cancel);
                            break;

                        case "TABLEROWSINSERTBELOWWORD":
                            RePurposeTableRowsInsertBelowWord(ref cancel);
                            break;

                        case "TABLEROWSDELETE":
                            RePurposeTableRowsDelete(ref cancel);
                            break;
                        case "CELLSDELETE":
                            RePurposeCellsDelete(ref cancel);
                            break;
                        case "TABLECOLUMNSDELETE":
                            RePurposeTableColumnsDelete(ref cancel);
                            break;

                        case "TABLECELLNEXT":
                            RePurposeTableCellNext(ref cancel);
                            break;
                        case "TABLECELLPREVIOUS":
                            RePurposeTableCellPrevious(ref cancel);
                            break;

                        case "FILESAVE":
                            RePurposeFileSave(ref cancel);
                            break;

                        case "FILESAVEAS":
                            RePurposeFileSaveAs(ref cancel);
                            break;

                        case "CELLSINSERTDIALOG":
                            RePurposeCellsInsertDialog(ref cancel);
                            break;

                        case "UNDO":
                            // Undo and redo are always blocked after showing a message.
                            MessageBox.Show(ResourceHelper.GetString("Msg_KCUndo"));
                            cancel = true;
                            break;

                        case "REDO":
                            MessageBox.Show(ResourceHelper.GetString("Msg_KCRedo"));
                            cancel = true;
                            break;

                        case "TABLECOLUMNSINSERTLEFT":
                            // Column insert to the left and to the right share one check, which
                            // blocks only when the selection holds a "TD_" bookmark.
                            RepurposeTableColumnInsert(ref cancel);
                            break;
                        case "TABLECOLUMNSINSERTRIGHT":
                            RepurposeTableColumnInsert(ref cancel);
                            break;
                       
                        case "PICTUREINSERTFROMFILE":
                            MessageBox.Show("Do Nothing");
                            cancel = true;
                            break;

                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // A failure while handling any command cancels it, so Word's own version does
                    // not run after a partial custom action.
                    cancel = true;
                }
                finally
                {
                    bCancel = cancel;
                }
            }
        }

        public bool GetVisible(string ribbonID)
        {
            // Every group stays visible unless listed here. The illustrations group follows the
            // same rule as the disabled insert buttons in GetEnabled.
            bool visible = true;
            
            try
            {
                switch (ribbonID.Trim())
                {
                    case "GroupInsertIllustrations":
                        visible = Globals.WorkPaperDocument.GetEnabledForWordObjectInserts();
                        break;
                }
                return visible;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // On an exception this returns visible as it stood at that moment. That is true
                // unless the document call had already changed it, which it cannot have done
                // before throwing, so the group stays shown.
                return visible;
            }
        }
    }
}
