/*
 * Acts as the COM-visible callback object behind a Word ribbon. Office asks it by ribbon ID
 * whether a control is pressed, enabled or visible and which image it shows, and it forwards
 * clicks and repurposed built-in Word commands to the FacadeWord held in Word. Button clicks
 * arrive through ExecuteMethod, which matches the upper-cased handler name and calls the matching
 * _Click method. Built-in commands arrive through ExecuteCommand, which calls a RePurpose method
 * and reports through bCancel whether the command is cancelled. Most handlers first ask the
 * licence check from Factory for one module and return quietly when it is refused, then make a
 * single facade call. State changes go back to Office by invalidating controls through
 * CommunicateOfficeToRibbon, which makes Office call the getters again; Word must be assigned
 * before any callback runs, since nearly every path dereferences it.
 */
using System;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Word;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary;
using System.IO;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Window = Microsoft.Office.Interop.Word.Window;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;
using System.Diagnostics;
using Galdalin.KnowledgeCoach.VstoFacade;

namespace Galdalin.KnowledgeCoach.Word
{
    // Class for the TS Ribbon
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class KCRibbon : StandardOleMarshalObject,
                             Galdalin.CommonLibrary.ComInterfaces.ICommunicateRibbonToOffice
    {
        // ids on the ribbon
        private const string PSLBUTTONID = "grpKC";
        /// <summary>
        /// Control IDs that the switch statements below compare against the incoming ribbonID
        /// exactly; GetPressed and GetImage match the raw string while GetEnabled trims it first,
        /// so changing a value here changes which control each callback reacts to.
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
        /// <summary>
        /// The keep and reset check boxes are answered together in GetPressed from the same
        /// roll-forward view state of the selected table.
        /// </summary>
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
        /// <summary>
        /// Menu ID that only GetImage uses here; the row insert and delete actions behind it have
        /// their own IDs below.
        /// </summary>
        private const string ROWS = "mnuRows";
        private const string INSERTROWABOVE = "btnInsertRowAbove";
        private const string INSERTROWBELOW = "btnInsertRowBelow";
        private const string DELETEROWS = "btnDeleteRows";
        private const string RIBBONRESOURCEFILENAME = "Galdalin.KnowledgeCoach.Word.KCRibbon.xml";
        private const string REFRESHWP = "btnRefreshWorkpaper";
        private const string MNUREFRESHWP = "mnuRefreshWorkpaper";
        /// <summary>
        /// GetEnabled answers this ID from PasteAllowed, separately from the repurposed PASTE
        /// command that ExecuteCommand handles.
        /// </summary>
        private const string PASTEMENU = "PasteMenu";
        /// <summary>
        /// Both pause controls, the large check box and the menu entry, report pressed when
        /// automatic refresh is off; GetImage gives them a 32 and a 16 image respectively.
        /// </summary>
        private const string PAUSEAUTOREFRESH = "chkPauseAutoRefresh";
        private const string MANUALREFRESH = "btnManualRefresh";
        private const string MNUPAUSEAUTOREFRESH = "mnuPauseAutoRefresh";
        // Ribbon UI for Word
        // Facade class
        public FacadeWord Word { get; set; }
        /// <summary>
        /// Process started by btnGuidance_Click; a later click closes its main window if it is
        /// still running before another one starts.
        /// </summary>
        public Process m_GuidanceProcess = null;
        public Process m_ARMProcess = null;
        /// <summary>
        /// Written by InvalidateDeleteRiskButton, and only when CommunicateOfficeToRibbon is
        /// non-null.
        /// </summary>
        private bool isEnabled;
        /// <summary>
        /// Pressed state of the diagnostics toggle, as last reported by btnOpenDiagnostics_Click;
        /// GetPressed returns it as stored instead of asking the pane itself.
        /// </summary>
        public bool bOpenDiagnosticsPanePressed;
        /// <summary>
        /// Channel used to ask Office to query controls again; the Invalidate helpers skip their
        /// work when it is null.
        /// </summary>
        public Galdalin.CommonLibrary.ComInterfaces.ICommunicateOfficeToRibbon CommunicateOfficeToRibbon;

        // Constructor
        public KCRibbon(Galdalin.CommonLibrary.ComInterfaces.ICommunicateOfficeToRibbon communicateOfficeToRibbon)
            : base()
        {
            // Only the Office channel is set here; the Word facade is assigned afterwards through
            // its property, and the callbacks depend on that.
            this.CommunicateOfficeToRibbon = communicateOfficeToRibbon;
        }
        //this method is invoked by the Ribbon to know state of button (values: Word).
        public Boolean GetPressed(String ribbonID)
        {
            // An ID not handled below, a null view state, or any exception all give false, so the
            // control shows unpressed.
            try
            {
                TableRFSettingsViewState viewState;
                switch (ribbonID)
                {
                    case VIEWKEEPFRSETTINGS:
                    case VIEWRESETFRSETTINGS:
                        // Both roll-forward check boxes read the one view state of the selected
                        // table; when there is none, the break falls to the final return false and
                        // neither box is checked.
                        viewState = Word.GetSelectedTableRFViewState();
                        if (viewState != null)
                        {
                            if (ribbonID == VIEWKEEPFRSETTINGS)
                            {
                                return viewState.IsShowingKeepSettings;
                            }
                            else
                            {
                                return viewState.IsShowingResetSettings;
                            }
                        }
                        break;
                    case OPENDIAGNOSTICPANE:
                        // Returns the stored flag, so the toggle reflects the last click rather
                        // than the pane's current visibility.
                        return bOpenDiagnosticsPanePressed;
                    case RISKSUMMARY:
                        // Unlike the diagnostics toggle, the risk summary asks the facade whether
                        // the pane is visible, so the state stays right however the pane was
                        // closed.
                        return Word.IsRiskPaneVisible();
                    case PAUSEAUTOREFRESH:
                    case MNUPAUSEAUTOREFRESH:
                        // Pressed means paused, so the value is negated: AutomaticRefresh true
                        // gives false (unpressed), and false gives true.
                        return !Word.AutomaticRefresh;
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
            try
            {
                // The facade's answer is written straight into the ref flag; ExecuteCommand passes
                // its cancel flag here for TABINSERT, so this value becomes bCancel for that
                // command.
                visible = this.Word.AllowInsert();
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("visible=" + visible.ToString());
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void RePurposePasteEnabled(ref bool bDoCancel)
        {
            try
            {
                // ExecuteCommand routes paste and five table-structure commands here, and whatever
                // PateUnFormattedText returns becomes their cancel flag; if it throws, the flag
                // keeps the false that ExecuteCommand passed in.
                bDoCancel = this.Word.PateUnFormattedText();
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteLine("cancel=" + bDoCancel.ToString());
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public virtual bool GetEnabled(string ribbonID)
        {
            try
            {
                // Controls not listed in the switch stay enabled by default; an exception turns
                // the answer into false, disabling the control.
                var retValue = true;

                // The ID is trimmed before matching, which GetPressed and GetImage do not do.
                switch (ribbonID.Trim())
                {
                    // Edit and delete risk both depend on a risk row being selected, so they are
                    // enabled and disabled together whenever the selection changes and the
                    // controls are invalidated.
                    case EDITRISKBTNID:
                        retValue = this.Word.IsRiskRowSelected();
                        break;
                    case GUIDANCE:
                        // Licence-gated buttons pass only the module here, while the click
                        // handlers pass true as a second argument for the same kind of check.
                        retValue = Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA800_800Help);
                        break;
                    case PASTEMENU:
                        retValue = this.Word.PasteAllowed();
                        break;
                    case VIEWUPDATES:
                        retValue = Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA802_ContentUpdateDrawer);
                        break;
                    case ARM:
                        retValue = Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.CCHCAMPAIGNNAME);
                        break;

                    case VIEWPROGRAMSTEPLIBRARY:
                        retValue = this.Word.IsShowProgramStepPane();
                        break;
                    case FINDDIAGNOSTICS:
                        retValue = this.Word.IsDiagnosticCell();
                        break;
                    case DELETERISKBTNID:
                        retValue = this.Word.IsRiskRowSelected();
                        break;
                    // This ID and the ones below it are built-in Word insert controls, not IDs
                    // from the constants; each takes the same GetEnabledForWordObjectInserts
                    // answer, so they all switch on or off together.
                    case "ReviewNewComment":
                        retValue = this.Word.GetEnabledForWordObjectInserts();
                        break;
                    case "TableInsertGallery":
                        retValue = this.Word.GetEnabledForWordObjectInserts();
                        break;
                    case "ChartInsert":
                        retValue = this.Word.GetEnabledForWordObjectInserts();
                        break;
                    case "PictureInsertFromFile":
                        retValue = this.Word.GetEnabledForWordObjectInserts();
                        break;
                    case "ClipArtInsert":
                        retValue = this.Word.GetEnabledForWordObjectInserts();
                        break;
                    case "SmartArtInsert":
                        retValue = this.Word.GetEnabledForWordObjectInserts();
                        break;
                    case "ShapesInsertGallery":
                        retValue = this.Word.GetEnabledForWordObjectInserts();
                        break;
                    case "TextBoxInsertGallery":
                        retValue = this.Word.GetEnabledForWordObjectInserts();
                        break;
                    case "QuickPartsInsertGallery":
                        retValue = this.Word.GetEnabledForWordObjectInserts();
                        break;
                    case "DateAndTimeInsert":
                        retValue = this.Word.GetEnabledForWordObjectInserts();
                        break;
                    case "WordArtInsertGalleryClassic":
                        retValue = this.Word.GetEnabledForWordObjectInserts();
                        break;
                    case "SignatureLineInsertMenu":
                        retValue = this.Word.GetEnabledForWordObjectInserts();
                        break;
                    case "OleObjectInsertMenu":
                        retValue = this.Word.GetEnabledForWordObjectInserts();
                        break;
                    case "ClipArtInsertDialog":
                        retValue = this.Word.GetEnabledForWordObjectInserts();
                        break;
                    case "ScreenshotInsertGallery":
                        retValue = this.Word.GetEnabledForWordObjectInserts();
                        break;
                    case "WordArtInsertDialogClassic":
                        retValue = this.Word.GetEnabledForWordObjectInserts();
                        break;
                }
                return retValue;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        public virtual stdole.IPictureDisp GetImage(string ribbonID)
        {
            try
            {
                // Maps each ribbon ID to a named resource image; an ID with no case leaves image
                // null and the method returns null.
                System.Drawing.Image image = null;
                stdole.IPictureDisp retVal = null;

                switch (ribbonID)
                {
                    case RISKSUMMARY: image = ResourceHelper.GetImage("risk_summary_32"); break;
                    case ADDRISKS: image = ResourceHelper.GetImage("add_risk_32"); break;
                    case ADDFINANCIALRISKBTNID: image = ResourceHelper.GetImage("financial_statement_level_risk"); break;
                    case ADDASSERTIONRISKBTNID: image = ResourceHelper.GetImage("specific_risk"); break;
                    case ADDMAJORPROGRAMRISKBTNID: image = ResourceHelper.GetImage("major_risk"); break;
                    case ADDCOMPLIANCEREQUIREMENTRISKBTNID: image = ResourceHelper.GetImage("compliance_risk"); break;
                    case EDITRISKBTNID: image = ResourceHelper.GetImage("edit_risk_16"); break;
                    case DELETERISKBTNID: image = ResourceHelper.GetImage("delete_risk_16"); break;
                    // Stacked case labels let several IDs share one image, for example PSLBTNID
                    // and VIEWPROGRAMSTEPLIBRARY both get program_step_library_32.
                    case PSLBTNID: case VIEWPROGRAMSTEPLIBRARY: image = ResourceHelper.GetImage("program_step_library_32"); break;
                    case ADDNEWCUSTOMSTEP: case PSLMODIFY: case ADDNEWCUSTOMSUBSTEP: image = ResourceHelper.GetImage("new_custom_step_16"); break;
                    case REMOVESTEP: image = ResourceHelper.GetImage("remove_step_enabled"); break;
                    case FINDSTEP: image = ResourceHelper.GetImage("locate_in_step_library_16"); break;
                    case OPENDIAGNOSTICPANE: image = ResourceHelper.GetImage("Diagnostics_32"); break;
                    case FINDDIAGNOSTICS: image = ResourceHelper.GetImage("find_diagnostic_16"); break;
                    case DELETEDIAGNOSTICS: image = ResourceHelper.GetImage("delete_diagnostic"); break;
                    case SIGNOFFWPBTNID: image = ResourceHelper.GetImage("sign_off_32_enabled"); break;
                    case VIEWROLLFORWARDSETTINGS: image = ResourceHelper.GetImage("Roll_Forward_Settings"); break;
                    case NA: image = ResourceHelper.GetImage("mark_as_NA"); break;
                    case DELETESIGNOFF: image = ResourceHelper.GetImage("delete_signoff_enabled"); break;
                    case RESETANSWER: image = ResourceHelper.GetImage("reset_answer_enabled"); break;
                    case TIPS: image = ResourceHelper.GetImage("tips_32_enabled"); break;
                    case ANSWEREFFECTS: image = ResourceHelper.GetImage("Effect_of_Answers_Latest"); break;
                    case VIEWUPDATES: image = ResourceHelper.GetImage("View_updates_32"); break;
                    case GUIDANCE: image = ResourceHelper.GetImage("kc_guidance_16"); break;
                    case ARM: image = ResourceHelper.GetImage("arm_16_enabled"); break;
                    case INTELLICONNECT: image = ResourceHelper.GetImage("IntelliConnect_16"); break;
                    case CUSTOMIZATIONREVIEW: image = ResourceHelper.GetImage("Customization_Review"); break;
                    case ROWS: image = ResourceHelper.GetImage("rows_32"); break;
                    case INSERTROWABOVE: image = ResourceHelper.GetImage("insert_rows_above"); break;
                    case INSERTROWBELOW: image = ResourceHelper.GetImage("insert_rows_below"); break;
                    case DELETEROWS: image = ResourceHelper.GetImage("delete_row_16"); break;
                    case REFRESHWP: case MNUREFRESHWP: image = ResourceHelper.GetImage("refresh_kc_data_16"); break;
                    case PAUSEAUTOREFRESH : image = ResourceHelper.GetImage("pause_refresh_32"); break;
                    case MNUPAUSEAUTOREFRESH: image = ResourceHelper.GetImage("pause_refresh_16"); break;
                    case WEBHELP: image = ResourceHelper.GetImage("Help_16"); break;
                }

                // Conversion happens only when a case produced an image; otherwise retVal stays
                // null.
                if (image != null)
                {
                    // Only the ARM, WEBHELP and INTELLICONNECT images pass true as the second
                    // argument of ImageToPictureDisp; every other image passes false.
                    if (ribbonID == ARM || ribbonID == WEBHELP || ribbonID == INTELLICONNECT)
                    {
                        retVal = VstoUtils.ImageToPictureDisp(image, true);
                    }
                    else retVal = VstoUtils.ImageToPictureDisp(image, false);
                }

                return retVal;
            }
            catch (Exception ex)
            {
                // An exception while loading or converting is traced and the method still returns
                // null.
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }



        public void RePurposeTableRowsInsertAboveWord(ref bool cancel)
        {
            // Replaces Word's own insert-row-above. cancel is set only after InsertRow returns, so
            // a refused licence or a caught exception leaves cancel as it was passed in.
            using (var ft = new FunctionTimer(cancel.ToString()))
            {
                try
                {
                    // The true argument is passed on each licence check made from a command or
                    // click handler in this class.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA502_27KBA_Edit_Modify, true))
                    {
                        return;
                    }

                    // true asks the facade to insert above the current row; the below variants
                    // pass false.
                    this.Word.InsertRow(true);
                    cancel = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }

        }
        public void RePurposeTableRowsDelete(ref bool cancel)
        {
            // Same pattern as the insert above: a licence check, then the facade's row delete,
            // with cancel set only on success.
            using (var ft = new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA502_27KBA_Edit_Modify, true))
                    {
                        return;
                    }

                    this.Word.DeletRow();
                    cancel = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }

        }
        public void RePurposeTableColumnsDelete(ref bool cancel)
        {
            // Changes nothing, so cancel keeps the value ExecuteCommand passed in.
            using (var ft = new FunctionTimer())
            {
            }
        }
        public void RePurposeFileSave(ref bool cancel)
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // The content control being edited is committed before validation, so
                    // BeforeSaveValidations checks the latest entry.
                    this.Word.EnsureEnteredContentControlSavedToBDS(true);

                    // Only a failed validation sets cancel; on the SaveDocument path cancel keeps
                    // the value it was passed.
                    if (this.Word.BeforeSaveValidations())
                        this.Word.SaveDocument();
                    else
                        cancel = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }

        }

        public void RePurposeFileSaveAs(ref bool cancel)
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // The cancel flag is whatever SaveAsDocument returns; an exception leaves it
                    // unchanged.
                    cancel = this.Word.SaveAsDocument();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }

        }

        
        /// <summary>
        /// Has an empty body, so cancel keeps the value ExecuteCommand passed in.
        /// </summary>
        public void RePurposeCellsDelete(ref bool cancel)
        {

        }

        public void RePurposeTableRowsInsertBelowWord(ref bool cancel)
        {
            try
            {
                // Same flow as the insert above, without the FunctionTimer, and with false so the
                // facade inserts below.
                if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA502_27KBA_Edit_Modify, true))
                {
                    return;
                }

                this.Word.InsertRow(false);
                cancel = true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }
        /// <summary>
        /// Disable Column insert when the selection holds a detailed testing bookmark.
        /// Bug 97516 - Disable Insert Columns and Detailed Testing settings should work on Word as well.
        /// </summary>
        /// <param name="cancel"></param>
        public void RepurposeTableColumnInsert(ref bool cancel)
        {
            
            try
            {
                // Both column-insert commands come here. The count check comes first, so a
                // selection without bookmarks never enumerates the collection and leaves cancel
                // untouched.
                if (Word.WorkPaperDocument.Application.Selection.Bookmarks != null && Word.WorkPaperDocument.Application.Selection.Bookmarks.Count > 0)
                {
                    // OfType yields only Bookmark objects, and StartsWith is case-sensitive, so
                    // only names beginning with upper-case TD_ block the insert.
                    var bookmark = Word.WorkPaperDocument.Application.Selection.Bookmarks.OfType<Microsoft.Office.Interop.Word.Bookmark>()
                        .FirstOrDefault(pred => pred.Name.StartsWith("TD_"));
                    if (bookmark != null)
                    {
                        System.Windows.Forms.MessageBox.Show(
                            ResourceHelper.GetString("Msg_ColumnInsertValidationMessage"),
                            ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK);
                        // A match shows the resource message and cancels the column insert; with
                        // no match cancel keeps its incoming value.
                        cancel = true;
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void RePurposeTableCellNext(ref bool cancel)
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // Each guard avoids indexing an empty collection, since the Cells[1] and
                    // Tables[1] lookups below would fail without at least one member.
                    if (Word.WorkPaperDocument.Application.Selection.Range != null &&
                        Word.WorkPaperDocument.Application.Selection.Range.Tables != null &&
                        Word.WorkPaperDocument.Application.Selection.Range.Tables.Count > 0 &&
                        Word.WorkPaperDocument.Application.Selection.Range.Cells != null &&
                        Word.WorkPaperDocument.Application.Selection.Range.Cells.Count > 0)
                    {
                        // COM collections are 1-based, so Cells[1] is the first cell of the
                        // selection; its row and column locate where the next-cell command starts.
                        int colIndex = Word.WorkPaperDocument.Application.Selection.Range.Cells[1].ColumnIndex;
                        int rowIndex = Word.WorkPaperDocument.Application.Selection.Range.Cells[1].RowIndex;

                        Microsoft.Office.Interop.Word.Table table = Word.WorkPaperDocument.Application.Selection.Range.Tables[1];
                        
                         // Intercepts only at the table's last cell, where Word's own next-cell
                         // command would add a new row. Example: in a 5-row, 3-column table, a
                         // selection at row 5, column 3 matches; row 5, column 2 does not, and
                         // Word's command runs.
                         if (table.Rows.Count == rowIndex && table.Columns.Count == colIndex)
                        {
                            // CheckAndSelectNextTableCell picks the next cell, and cancel is set
                            // so Word's own command does not also run.
                            this.CheckAndSelectNextTableCell(table);
                            cancel = true;
                        }
                        
                        
                    }
                    // CellTabbed is set after every next-cell press that gets this far, whether or
                    // not it was intercepted.
                    this.Word.GlobalVariables.CellTabbed = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // On failure cancel is forced back to false, which also undoes a cancel set
                    // just above if the flag assignment throws.
                    cancel = false;
                }
            }
        }

        public void RePurposeTableCellPrevious(ref bool cancel)
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // The previous-cell command is never intercepted; only the CellTabbed flag is
                    // set.
                    this.Word.GlobalVariables.CellTabbed = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    cancel = false;
                }
            }

        }

        public void RePurposeCellsInsertDialog(ref bool cancel)
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // Every insert-cells dialog request shows the resource message and is
                    // cancelled.
                    System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_KCTableCell"),
                        ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK);
                    cancel = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #region ribbon handlers

        public void btnPSL_Click()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // Opens the program step library task pane only for the KBA504_26KBA_Programs
                    // licence.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA504_26KBA_Programs, true))
                    {
                        return;
                    }
                    Word.PSPaneHelper.ShowCustomTaskPane();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnCustomizationReview_Click()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // true is passed to the roll-forward dialog, and no licence check precedes it.
                    Word.InitializeRollforwardDialog(true);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnRiskSummary_Click(bool isPressed)
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // The risk summary goes through AddRisk with KBRiskSummary after a licence
                    // check; unlike the other AddRisk paths, no title or editor-right check runs
                    // first.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA509_27KBA_Risk_Manager, true))
                    {
                        return;
                    }
                    AddRisk(RiskType.KBRiskSummary);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnRefreshWorkpaper_Click()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // Refreshes the workpaper through the facade, passing true for both arguments,
                    // with no licence check.
                    this.Word.RefreshWorkpaper(true, true);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void chkPauseAutoRefresh_Click()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {           
                    // The warning shows only when pausing (automatic refresh currently on) and the
                    // PauseRefreshMessage value under HKCU_WM reads "1", with "1" passed as the
                    // default.
                    if(this.Word.AutomaticRefresh && RegistryHelper.GetStringSafely(RegKeys.HKCU_WM, "PauseRefreshMessage", "1")=="1")
                    {
                        bool value = false;
                        MessageBoxWithMoreInfo.Show(ResourceHelper.GetString("Msg_PauseRefresh1"),
                            ResourceHelper.GetString("Msg_PauseRefresh2") + Environment.NewLine + Environment.NewLine + ResourceHelper.GetString("Msg_PauseRefresh3"),
                            out value);
                        // Only when the out value comes back true is the setting rewritten; inside
                        // this branch (!value) ? 1 : 0 evaluates to 0, so "0" is stored and later
                        // pauses skip the message.
                        if(value)
                        {
                            RegistryHelper.SetStringSafely(RegKeys.HKCU_WM, "PauseRefreshMessage", ((!value) ? 1 : 0).ToString());
                        }
                    }

                    // The flag is toggled first and then the matching suspend or resume is called,
                    // so the facade's refresh state follows the new value.
                    this.Word.AutomaticRefresh = !(this.Word.AutomaticRefresh);
                    if(!this.Word.AutomaticRefresh)
                    {
                        this.Word.SuspendRefresh();
                    }
                    else
                    {
                        this.Word.ResumeRefresh();
                    }
                    // The whole ribbon is invalidated, so GetPressed is asked again for both pause
                    // controls, which share the one flag.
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
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // Checks run in a fixed order: licence, a valid title for the risk type, then
                    // the editor right; the first failure returns before AddRisk.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA508_AddingRisks, true))
                    {
                        return;
                    }

                    if (this.Word.CheckForValidTitle(RiskType.KBFinancialStatement) == false)
                    {
                        return;
                    }

                    // Financial statement and specific risks also need the editor right for "add"
                    // on "PRIMARYMAJORCONTAINERLIST"; major program and compliance requirement
                    // risks skip this check.
                    if (!this.Word.IsUserHasCurrentEditorRightForKBA502("add", "PRIMARYMAJORCONTAINERLIST"))
                    {
                        return;
                    }

                    AddRisk(RiskType.KBFinancialStatement);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnAddMajorProgramLevelRisk_Click()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // Same flow as the financial path, using KBMajorProgram and without the
                    // editor-right check.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA508_AddingRisks, true))
                    {
                        return;
                    }

                    if (this.Word.CheckForValidTitle(RiskType.KBMajorProgram) == false)
                    {
                        return;
                    }

                    AddRisk(RiskType.KBMajorProgram);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnAddComplianceRequirementRisk_Click()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // Same flow as the major program path, with KBComplianceRequirement.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA508_AddingRisks, true))
                    {
                        return;
                    }

                    if (this.Word.CheckForValidTitle(RiskType.KBComplianceRequirement) == false)
                    {
                        return;
                    }

                    AddRisk(RiskType.KBComplianceRequirement);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnAddSpecificRisk_Click()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    
                    // Same three checks as the financial path, in the same order, ending in
                    // AddRisk with KBSpecific.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA508_AddingRisks, true))
                    {
                        return;
                    }

                    if (this.Word.CheckForValidTitle(RiskType.KBSpecific) == false)
                    {
                        return;
                    }

                    if (!this.Word.IsUserHasCurrentEditorRightForKBA502("add", "PRIMARYMAJORCONTAINERLIST"))
                    {
                        return;
                    }

                    AddRisk(RiskType.KBSpecific);

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        public void btnEditRisk_Click()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // Editing a risk is gated by the same KBA508_AddingRisks module as adding one.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA508_AddingRisks, true))
                    {
                        return;
                    }
                    this.Word.EditRisk();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }

        }

        public void btnDeleteRisk_Click()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // Deleting a risk uses the KBA508_AddingRisks module too; GetEnabled already
                    // greys the button unless a risk row is selected.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA508_AddingRisks, true))
                    {
                        return;
                    }
                    this.Word.DeleteRisk();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }

        }

        public void btnInsertRowBelow_Click()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // Ribbon version of the insert below: same licence module as the repurposed
                    // command, but there is no cancel flag to set.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA502_27KBA_Edit_Modify, true))
                    {
                        return;
                    }
                    this.Word.InsertRow(false);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnInsertRowAbove_Click()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // Ribbon version of the insert above, passing true to InsertRow.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA502_27KBA_Edit_Modify, true))
                    {
                        return;
                    }
                    this.Word.InsertRow(true);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnDeleteRows_Click()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // Ribbon version of the row delete; it shares the KBA502_27KBA_Edit_Modify
                    // gate with the repurposed TABLEROWSDELETE.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA502_27KBA_Edit_Modify, true))
                    {
                        return;
                    }

                    this.Word.DeletRow();


                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnNewCustomStep_Click(String ribbonID)
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // The caller's ribbonID is passed to ExecuteAuditProgramsAction unchanged, and
                    // no licence check runs here.
                    this.Word.ExecuteAuditProgramsAction(ribbonID);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        public void btnOpenDiagnostics_Click(String ribbonID, bool isPressed)
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // A refused licence returns before the pressed flag is stored, so the flag
                    // keeps its previous value.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA507_25_Diagnostics, true))
                    {
                        return;
                    }
                    Word.ShowDiagnosticsPane();
                    bOpenDiagnosticsPanePressed = isPressed;
                    // The flag is stored after the pane is shown, and then only the clicked
                    // control is invalidated, so Office calls GetPressed for it and gets the new
                    // flag.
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
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // Two gates: the licence module first, then CanUserDeleteDiagnostics; a
                    // refusal from the second does nothing.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA506_26KBA_Diagnostics, true))
                    {
                        return;
                    }
                    if (Factory.GetLicenceCheck().CanUserDeleteDiagnostics())
                    {
                        Word.DeleteDiagnosticInPane();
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
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // The checked state is passed to the facade as is; GetPressed later reads it
                    // back through the selected table's view state.
                    this.Word.SetKeepViewResponses(bchecked);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        public void chkReset_Click(bool bchecked)
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // Mirror of chkKeep_Click for the reset setting.
                    this.Word.SetResetViewResponses(bchecked);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnSignOff_Click()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // Signs off through the facade with no licence check in this handler.
                    this.Word.SignOff();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnDeleteSignOff_Click()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // The program-step sign-off licence is checked only when IsPSSignOffSelected
                    // is true; any other selected sign-off is removed without a licence check.
                    if (this.Word.IsPSSignOffSelected())
                    {
                        if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA514_ProgramStepSignoff, true))
                        {
                            return;
                        }
                    }
                    this.Word.RemoveSignOff();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnNA_Click()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // Same rule as sign-off removal, using the KBA512_ProgramStepNA module when a
                    // program-step sign-off is selected.
                    if (this.Word.IsPSSignOffSelected())
                    {
                        if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA512_ProgramStepNA, true))
                        {
                            return;
                        }
                    }
                    this.Word.MarkNA();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnViewUpdates_Click()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // Toggles the tips pane and then asks for the content-update information; this
                    // handler checks no licence, while GetEnabled gates the button on
                    // KBA802_ContentUpdateDrawer.
                    this.Word.ShowHideTipsPane();
                    this.Word.GetContentUpdateInfoExpression();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnFindDiagnostic_Click()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // Locating a diagnostic in the grid needs the KBA506_25_Diagnostics licence;
                    // GetEnabled also requires a diagnostic cell to be selected.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA506_25_Diagnostics, true))
                    {
                        return;
                    }
                    Word.LocateDiagnosticsInGrid();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnAnswerEffects_Click()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // Effects of answers is shown only with the KBA500_EffectsOfAnswers licence.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA500_EffectsOfAnswers, true))
                    {
                        return;
                    }
                    this.Word.GetAnswerEffectInfoExpression();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnTips_Click()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // The tips pane toggles only with the KBA501_27KBA_Npane licence, whereas
                    // btnViewUpdates_Click toggles the same pane without it.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA501_27KBA_Npane, true))
                    {
                        return;
                    }
                    this.Word.ShowHideTipsPane();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnARM_Click()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // When IsTableInfoReg is true, a TableInformation is built for the selected
                    // table template with the title, binder and workpaper instance IDs, and the
                    // method returns before the licence check and the web address.
                    if (WordLibrary.IsTableInfoReg())
                    {
                        TableInformation frmObject = new TableInformation(Word.GetSelectedTableTemplate(), Word.m_TitleID, Word.m_BinderID, Word.m_WorkpaperInstanceId);
                        return;
                    }

                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.CCHCAMPAIGNNAME, true))
                    {
                        return;
                    }

                    // Opens a web address through the shell, once the CCHCAMPAIGNNAME module is
                    // available.
                    Process.Start(@"https://research.example");

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnIC_Click()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // Same module and shell start as the ARM button, but with a different address
                    // and without the IsTableInfoReg branch.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.CCHCAMPAIGNNAME, true))
                    {
                        return;
                    }

                    Process.Start(@"https://library.example");

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void btnGuidance_Click()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // When KCAutomaticRefresh under HKLM_WM reads true (false is passed as the
                    // default), this button runs the pause-refresh toggle instead of opening
                    // guidance.
                    if (RegistryHelper.GetBoolSafely(Galdalin.CommonLibrary.RegKeys.HKLM_WM, "KCAutomaticRefresh", false))
                    {
                        this.chkPauseAutoRefresh_Click();
                    }
                    else
                    {
                        // Only a guidance process that is still running is asked to close, and it
                        // gets up to 10000 ms (ten seconds) to exit before the new one is started.
                        if (!((m_GuidanceProcess == null) || m_GuidanceProcess.HasExited))
                        {
                            // a previous one exists and may need to be terminated
                            m_GuidanceProcess.CloseMainWindow();
                            m_GuidanceProcess.WaitForExit(10000);
                        }
                        // The help file comes from the document's folder path and the title ID,
                        // and the started process is kept for the next click.
                        this.m_GuidanceProcess = Process.Start(Galdalin.KnowledgeCoach.ContentLibrary.ContentLibrary.GetTitleHelpFile(this.Word.WorkPaperDocument.Path, this.Word.m_TitleID));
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
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // The answer is reset only with the KBA505_EditingResponses licence.
                    if (Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.KBA505_EditingResponses, true))
                    {
                        this.Word.ResetAnswer();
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
            using (var ft = new FunctionTimer())
            {
                try
                {
                    string exePath;

                    // The help page is looked up in a KC HelpFiles folder under the application
                    // path and handed to HelpManager, with no licence check.
                    exePath = CommonFunctions.GetAppPath() + "\\KC HelpFiles\\";
                    string exeFileName = Path.Combine(exePath, "KnowledgeCoach.htm");
                    HelpManager.NavigateToURL(exeFileName);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #endregion

        #region utility methods

        public void AddRisk(RiskType riskType)
        {
            using (var ft = new FunctionTimer(riskType.ToString()))
            {
                try
                {
                    // A null facade makes this a silent no-op.
                    if (Word != null)
                    {
                        Word.InsertRisk(riskType);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is traced and rethrown, so the calling click handler's own
                    // catch traces it a second time.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        #endregion

        #region IRibbonExtensibility Members

        public void InvalidateViewRFSettings()
        {
            //get previous rollforward settings
            try
            {
                // Makes Office query the roll-forward menu and both of its check boxes again, for
                // example after the table selection changes.
                if (CommunicateOfficeToRibbon != null)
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
                // Edit and delete risk are invalidated together because GetEnabled answers both
                // from IsRiskRowSelected.
                if (CommunicateOfficeToRibbon != null)
                {
                    CommunicateOfficeToRibbon.InvalidateControl(EDITRISKBTNID);
                    CommunicateOfficeToRibbon.InvalidateControl(DELETERISKBTNID);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        public void InvalidateDeleteRiskButton(bool isEnabled)
        {
            try
            {
                if (CommunicateOfficeToRibbon != null)
                {
                    // The flag is stored only inside the null check, so without a channel it keeps
                    // its old value.
                    this.isEnabled = isEnabled;
                    CommunicateOfficeToRibbon.InvalidateControl(DELETERISKBTNID);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void InvalidateInsertAndPaste()
        {
            try
            {
                if (CommunicateOfficeToRibbon != null)
                {
                    // Built-in Word IDs, not constants of this class; Office queries them again
                    // after invalidation.
                    CommunicateOfficeToRibbon.InvalidateControl("TabInsert");
                    CommunicateOfficeToRibbon.InvalidateControl("Paste");
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void InvalidateDiagnosticsButtons()
        {
            try
            {
                if (CommunicateOfficeToRibbon != null)
                {
                    // Invalidates find-diagnostic and reset-answer, so Office calls their
                    // callbacks again.
                    CommunicateOfficeToRibbon.InvalidateControl(FINDDIAGNOSTICS);
                    CommunicateOfficeToRibbon.InvalidateControl(RESETANSWER);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void InvalidateSignOffAndNAForPS()
        {
            try
            {
                if (CommunicateOfficeToRibbon != null)
                {
                    // Invalidates sign-off, NA and delete-sign-off together; the NA and
                    // delete-sign-off handlers depend on IsPSSignOffSelected.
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

        public void invalidateRibbon()
        {
            // Invalidates every control at once; there is no try/catch here, so a failure reaches
            // the caller, which in chkPauseAutoRefresh_Click is its own catch.
            if (CommunicateOfficeToRibbon != null)
            {
                CommunicateOfficeToRibbon.Invalidate();
            }
        }

        public void ExecuteMethod(string methodName, string ribbonID, string sArg1, string sArg2)
        {
            using (var ft = new FunctionTimer(methodName))
            {
                try
                {
                    var bTmpValue = false;

                    // The content control being edited is committed before any dispatch, even when
                    // methodName matches no handler.
                    this.Word.EnsureEnteredContentControlSavedToBDS(true);

                    // Matching uses the trimmed, upper-cased name, so "btnTips_Click" and "
                    // BTNTIPS_CLICK " both reach btnTips_Click; unknown names fall through and do
                    // nothing.
                    switch (methodName.Trim().ToUpper())
                    {
                        case "BTNREFRESHWORKPAPER_CLICK": btnRefreshWorkpaper_Click(); break;
                        case "CHKPAUSEAUTOREFRESH_CLICK": chkPauseAutoRefresh_Click(); break;
                        case "BTNWEBHELP_CLICK": btnWebHelp_Click(); break;
                        case "BTNRISKSUMMARY_CLICK":
                            // Toggle handlers take their state from sArg1 through GetBoolSafely;
                            // none of the cases in this switch reads sArg2.
                            bTmpValue = CommonFunctions.GetBoolSafely(sArg1);
                            btnRiskSummary_Click(bTmpValue);
                            break;
                        case "BTNADDFINANCIALRISK_CLICK": btnAddFinancialRisk_Click(); break;
                        case "BTNADDSPECIFICRISK_CLICK": btnAddSpecificRisk_Click(); break;
                        case "BTNADDMAJORPROGRAMLEVELRISK_CLICK": btnAddMajorProgramLevelRisk_Click(); break;
                        case "BTNADDCOMPLIANCEREQUIREMENTRISK_CLICK": btnAddComplianceRequirementRisk_Click(); break;
                        case "BTNEDITRISK_CLICK": btnEditRisk_Click(); break;
                        case "BTNDELETERISK_CLICK": btnDeleteRisk_Click(); break;
                        case "BTNPSL_CLICK": btnPSL_Click(); break;
                        // ribbonID is passed on only for the custom-step and diagnostics handlers;
                        // the others ignore it.
                        case "BTNNEWCUSTOMSTEP_CLICK": btnNewCustomStep_Click(ribbonID); break;
                        case "BTNOPENDIAGNOSTICS_CLICK":
                            bTmpValue = CommonFunctions.GetBoolSafely(sArg1);
                            btnOpenDiagnostics_Click(ribbonID, bTmpValue);
                            break;
                        case "BTNFINDDIAGNOSTIC_CLICK": btnFindDiagnostic_Click(); break;
                        case "BTNDELETEDIAGNOSTICS_CLICK": btnDeleteDiagnostics_Click(); break;
                        case "BTNSIGNOFF_CLICK": btnSignOff_Click(); break;
                        case "CHKKEEP_CLICK":
                            bTmpValue = CommonFunctions.GetBoolSafely(sArg1);
                            chkKeep_Click(bTmpValue);
                            break;
                        case "CHKRESET_CLICK":
                            bTmpValue = CommonFunctions.GetBoolSafely(sArg1);
                            chkReset_Click(bTmpValue);
                            break;
                        case "BTNNA_CLICK": btnNA_Click(); break;
                        case "BTNDELETESIGNOFF_CLICK": btnDeleteSignOff_Click(); break;
                        case "BTNRESETANSWER_CLICK": btnResetAnswer_Click(); break;
                        case "BTNTIPS_CLICK": btnTips_Click(); break;
                        case "BTNANSWEREFFECTS_CLICK": btnAnswerEffects_Click(); break;
                        case "BTNVIEWUPDATES_CLICK": btnViewUpdates_Click(); break;
                        case "BTNGUIDANCE_CLICK": btnGuidance_Click(); break;
                        case "BTNARM_CLICK": btnARM_Click(); break;
                        case "BTNIC_CLICK": btnIC_Click(); break;
                        case "BTNCUSTOMIZATIONREVIEW_CLICK": btnCustomizationReview_Click(); break;
                        case "BTNINSERTROWABOVE_CLICK": btnInsertRowAbove_Click(); break;
                        case "BTNINSERTROWBELOW_CLICK": btnInsertRowBelow_Click(); break;
                        case "BTNDELETEROWS_CLICK": btnDeleteRows_Click(); break;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #endregion

        public override object InitializeLifetimeService()
        {
            // Returning null gives this remoting object an infinite lifetime lease, so it is not
            // disconnected when a lease would otherwise time out.
            return null;
        }

        #region ICommunicateRibbonToOffice Members

        public void ExecuteCommand(string commandID, out bool bCancel)
        {
            using (var ftw = new FunctionTimer(commandID))
            {
                // Starts as "do not cancel"; a command that is not in the switch leaves it false.
                var currentCancel = false;
                try
                {


                    switch (commandID.Trim().ToUpper())
                    {
                        case "TABLEROWSINSERTABOVEWORD": RePurposeTableRowsInsertAboveWord(ref currentCancel); break;
                        // Paste and the five table-structure commands that follow all take
                        // RePurposePasteEnabled's answer as their cancel flag.
                        case "PASTE": RePurposePasteEnabled(ref currentCancel); break;
                        case "PASTEASNESTEDTABLE": RePurposePasteEnabled(ref currentCancel); break;
                        case "SPLITCELLS": RePurposePasteEnabled(ref currentCancel); break;
                        case "TABLESPLITTABLE": RePurposePasteEnabled(ref currentCancel); break;
                        case "TABLEDRAWTABLE": RePurposePasteEnabled(ref currentCancel); break;
                        case "TABLEERASER": RePurposePasteEnabled(ref currentCancel); break;
                        // TABINSERT passes the cancel flag into RePurposeTabInsertVisibility,
                        // which writes AllowInsert's result into it.
                        case "TABINSERT": RePurposeTabInsertVisibility(ref currentCancel); break;
                        case "TABLEROWSINSERTBELOWWORD": RePurposeTableRowsInsertBelowWord(ref currentCancel); break;
                        case "TABLEROWSDELETE": RePurposeTableRowsDelete(ref currentCancel); break;
                        case "CELLSDELETE": RePurposeCellsDelete(ref currentCancel); break;
                        case "TABLECOLUMNSDELETE": RePurposeTableColumnsDelete(ref currentCancel); break;
                        case "TABLECELLNEXT": RePurposeTableCellNext(ref currentCancel); break;
                        case "TABLECELLPREVIOUS": RePurposeTableCellPrevious(ref currentCancel); break;
                        case "FILESAVE": RePurposeFileSave(ref currentCancel); break;
                        case "FILESAVEAS": RePurposeFileSaveAs(ref currentCancel); break;
                        case "CELLSINSERTDIALOG":
                            RePurposeCellsInsertDialog(ref currentCancel);
                            break;
                        // Undo and Redo are always cancelled after a resource message, whatever
                        // the document state.
                        case "UNDO":
                            System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_KCUndo"));
                            currentCancel = true;
                            break;
                        case "REDO":
                            System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_KCRedo"));
                            currentCancel = true;
                            break;
                        // Both directions of column insert share one check for TD_ bookmarks in
                        // the selection.
                        case "TABLECOLUMNSINSERTLEFT": RepurposeTableColumnInsert(ref currentCancel); break;
                        case "TABLECOLUMNSINSERTRIGHT": RepurposeTableColumnInsert(ref currentCancel); break;
                        // Picture insert from a file is always cancelled after a plain message
                        // box.
                        case "PICTUREINSERTFROMFILE":
                            System.Windows.Forms.MessageBox.Show("Do Nothing");
                            currentCancel = true;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // An exception that escapes a handler cancels the command, though most
                    // handlers catch their own exceptions and leave their flag as it was.
                    currentCancel = true;
                }
                finally
                {
                    // Assigning in finally sets the out parameter on every path, including after
                    // an exception.
                    bCancel = currentCancel;
                }
            }
        }

        public bool GetVisible(string ribbonID)
        {
            // Visible unless a case below says otherwise; only GroupInsertIllustrations depends on
            // the facade.
            bool isVisible = true;
            try
            {
                switch (ribbonID.Trim())
                {
                    case "GroupInsertIllustrations":
                        isVisible = this.Word.GetEnabledForWordObjectInserts();
                        break;
                }
                return isVisible;
            }
            catch (Exception ex)
            {
                // An exception, including one from a null ribbonID at Trim, keeps the default
                // true, so the group stays visible; GetEnabled instead returns false on failure.
                GaldalinTrace.WriteException(ex);
            }
            return isVisible;
        }

        #endregion
    }

}
