/*
 * Shows a pop-up answer form (the floatie) over an editable table cell in a Word workpaper and
 * writes the chosen answer back into that cell's content control. DisplayFloatie(ContentControl)
 * marks previously chosen options and checks the licence, then the two-argument overload works out
 * a position, builds a fresh FloatieUI and shows it inside the current window. When the form
 * reports back, floatieUI_OnUpdateCellDataFromFlotie unlocks the cell, calls ProcessFloatieAnswer
 * to write or confirm the answer, then moves focus to the next field. These steps share the
 * floatieUI field, m_CellData and the GlobalVariables flags FloatieDisplaying,
 * ProcessKeyboardShortcut and IsFloatieWarningMsgShowing. The other methods check title type
 * against risk type, find the selected table template, fetch drill-down tokens, add rolled-forward
 * comments and open tips.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Word.Extensions;
using Microsoft.Win32;
using Galdalin.CommonControls.Helpers;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Galdalin.KnowledgeCoach.Word.ControlLibrary;
using Galdalin.KnowledgeCoach.Word.DocumentLibrary;
using Galdalin.KnowledgeCoach.Word.Extensions;
using Galdalin.KnowledgeCoach.Word.UI.CustomForms;
using Microsoft.Office.Tools;

namespace Galdalin.KnowledgeCoach.Word
{
    public sealed partial class WorkPaperDocument : Microsoft.Office.Tools.Word.DocumentBase, IRefreshableWorkpaper, IWorkpaper, IWorkpaperUI, IWorkPaperData
    {
        #region methods

        #region private methods
        /// <summary>
        /// Does nothing unless cellData is non-null and IsEditable is true. The screen point is
        /// found through up to three fallbacks, each tried only if the one before throws. Any
        /// exception that escapes resets FloatieDisplaying and is rethrown to the caller.
        /// </summary>
        private void DisplayFloatie(CellData cellData, ContentControl contentCtrl)
        {
            try
            {
                // GetPoint fills these through out parameters; the last fallback sets only the X
                // and Y values.
                int actualX = 0;
                int actualY = 0;
                int iWidth = 0;
                int iHeight = 0;

                // These IDs, taken from the control's tag and its enclosing row and table, are
                // handed to the user control so the form knows which cell it edits.
                string cellDataId = WordLibrary.GetCellDataIdFromCellControlTagName(contentCtrl.Tag);
                string selectedRowId = WordLibrary.GetSelectedElementId(contentCtrl, UIElementType.Row);
                string selectedTableId = WordLibrary.GetSelectedElementId(contentCtrl, UIElementType.Table);

                Microsoft.Office.Interop.Word.Range rng = WordLibrary.CreateRange(Document, contentCtrl.Range.Start, contentCtrl.Range.Start);
                if (cellData != null && cellData.IsEditable == true)
                {
                    try
                    {
                        // If the selection lies inside the control, the point is measured at the
                        // selection so the form opens near the caret; otherwise the whole control
                        // range is measured.
                        if (ActiveWindow.Selection.Range.InRange(contentCtrl.Range))
                            ActiveWindow.GetPoint(out actualX, out actualY, out iWidth, out iHeight, ActiveWindow.Selection.Range);
                        else
                            ActiveWindow.GetPoint(out actualX, out actualY, out iWidth, out iHeight, contentCtrl.Range);
                        GaldalinTrace.WriteLine("Call 1 => Left : " + actualX.ToString() + ", Top : " + actualY.ToString());
                    }
                    catch (System.Exception exc)
                    {
                        GaldalinTrace.WriteException(exc);
                        rng = WordLibrary.CreateRange(Document, contentCtrl.Range.End, contentCtrl.Range.End);
                        try
                        {
                            // The second attempt measures a collapsed range at the control's
                            // midpoint, using integer division. For example, Start 100 and End 131
                            // give diff 15, so the point is taken at 115.
                            int diff = (contentCtrl.Range.End - contentCtrl.Range.Start) / 2;
                            rng = WordLibrary.CreateRange(Document, contentCtrl.Range.Start + diff, contentCtrl.Range.Start + diff);
                            Globals.WorkPaperDocument.ActiveWindow.GetPoint(out actualX, out actualY, out iWidth, out iHeight, rng);
                            GaldalinTrace.WriteLine("Call 2 => Left : " + actualX.ToString() + ", Top : " + actualY.ToString());

                        }
                        catch (System.Exception ex)
                        {

                            GaldalinTrace.WriteException(ex);
                           
                            // As a last resort the mouse cursor position is used, which
                            // GetCursorPos reports in screen coordinates.
                            Point cur = new Point();
                            GetCursorPos(ref cur);
                            actualX =  cur.X ;
                            actualY =  cur.Y ;
                            GaldalinTrace.WriteLine("Call 3 => Left : " + actualX.ToString() + ", Top : " + actualY.ToString());
                        }
                    }
                    // Any earlier form that has not been disposed is closed and disposed first, so
                    // only one floatie lives at a time in floatieUI.
                    FloatieUserControl floatieUserControl = new FloatieUserControl(this);
                    if (floatieUI != null && floatieUI.IsDisposed == false)
                    {
                        floatieUI.Close();
                        floatieUI.Dispose();
                    }
                    // The update handler acts only while this flag is true. This method's catch
                    // block and the handler's finally block both set it back to false.
                    Globals.WorkPaperDocument.GlobalVariables.FloatieDisplaying = true;
                    floatieUI = new FloatieUI();

                    // These handlers receive the form's answer and its last selected item type.
                    floatieUI.OnUpdateCellDataFromFlotie += new UpdateCellDataFromFlotie(floatieUI_OnUpdateCellDataFromFlotie);
                    floatieUI.OnUpdateSelectedFlotieItem += new UpdateSelectedFlotieItem(floatieUI_OnUpdateSelectedFlotieItem);
                    // Maps the cell type to the option control kind: multiselect gives check
                    // boxes, textfreeform gives a text box, and singleselect or any other type
                    // gives radio buttons.
                    switch (cellData.CellType)
                    {
                        case TemplateCellType.multiselect:
                            floatieUserControl.OptionControlType = ControlType.CheckBox;
                            break;
                        case TemplateCellType.singleselect:
                            floatieUserControl.OptionControlType = ControlType.RadioButton;
                            break;
                        case TemplateCellType.textfreeform:
                            floatieUserControl.OptionControlType = ControlType.TextBox;
                            break;
                        default:
                            floatieUserControl.OptionControlType = ControlType.RadioButton;
                            break;
                    }
                    // Placeholder text containing one of the two prompt strings is passed on
                    // unchanged. Other non-blank text is read through GetValueFromTextRange. Null
                    // or whitespace-only text becomes an empty string.
                    string selectedText = string.Empty;
                    if (contentCtrl.Range.Text != null)
                    {
                        if (contentCtrl.Range.Text.IsStringContains("Choose all that apply") ||
                                contentCtrl.Range.Text.IsStringContains("Choose an item"))
                        {
                            selectedText = contentCtrl.Range.Text;
                        }
                        else
                            if (contentCtrl.Range.Text.Trim().Length > 0)
                            {
                                selectedText = WordLibrary.GetValueFromTextRange(contentCtrl);
                            }
                        else
                        {
                            selectedText = "";
                        }
                    }
                    else
                    {
                        selectedText = "";
                    }

                    floatieUserControl.ParentFlotieControl = floatieUI;
                    floatieUserControl.RecommendedAnswer = cellData.RecommendedAnswer;
                    floatieUserControl.WorkpaperInstanceId = Globals.WorkPaperDocument.WorkpaperInstanceId;
                    floatieUserControl.BinderId = Globals.WorkPaperDocument.BinderId;
                    floatieUserControl.TitleId = Globals.WorkPaperDocument.TitleId;
                    floatieUserControl.TableId = selectedTableId;
                    floatieUserControl.RowId = selectedRowId;
                    floatieUserControl.CellId = cellDataId;
                    floatieUserControl.OptionList = cellData.ListData;
                    // AddControl receives the current text together with the cell's default texts
                    // and its reset text.
                    floatieUI.AddControl(floatieUserControl, selectedText, cellData.DefaultText, cellData.DefaultText2, cellData.DefaultTextForReset);
                    // Runs only when the DiagnosticGrid control exists and can take focus. The
                    // Word window rectangle is converted to screen coordinates, and if its top
                    // lies above the form's bottom edge, the form is lifted by its own height. For
                    // example, actualY 500, Height 200 and ret.Top 300 give 300 < 700, so actualY
                    // becomes 300.
                    if (ActionsPane.Controls.ContainsKey("DiagnosticGrid") &&
                        ActionsPane.Controls["DiagnosticGrid"].CanFocus)
                    {
                        var WindowLocation = new System.Drawing.Rectangle
                                        {
                                            X = Globals.WorkPaperDocument.ActiveWindow.Left,
                                            Y = Globals.WorkPaperDocument.ActiveWindow.Top,
                                            Width = Globals.WorkPaperDocument.ActiveWindow.Width,
                                            Height = Globals.WorkPaperDocument.ActiveWindow.Height
                                        };
                        var ret = DiagnosticPaneController.RectangleToScreen(WindowLocation);
                        if (ret.Top < (actualY + floatieUI.Height))
                            actualY -= floatieUI.Height;
                    }

                    // These screen coordinates are set first and then read back below to work out
                    // the position relative to the parent window.
                    floatieUI.Left = actualX;
                    floatieUI.Top = actualY;

                    // The update handler casts ReferenceObject back to ContentControl, so it must
                    // be set before the form can report an answer.
                    floatieUI.ReferenceObject = contentCtrl;
                    floatieUI.CellDataId = WordLibrary.GetCellDataIdFromCellControlTagName(contentCtrl.Tag);

                    // With a window handle the form is re-parented into that window, so its
                    // Location must be relative to the window. Without a handle it stays at the
                    // screen position set above.
                    IntPtr hWnd = GetCurrentWindowHandle();

                    if (hWnd != IntPtr.Zero)
                    {
                        System.Drawing.Rectangle WindowRect;
                        WindowRect = new System.Drawing.Rectangle();
                        GetWindowRect(hWnd, ref WindowRect);

                        // Converts the top edge from screen coordinates to window coordinates.
                        int y = floatieUI.Top - WindowRect.Top;

                        // If the right edge plus the window's left offset passes the window's
                        // right edge, x is pulled left by the overflow and by twice the window
                        // left. For example, Left 900, Width 300 and a window from 100 to 1100
                        // give 1300 > 1100, widthToRemove 100 and actualX 900 − 100 − 200 = 600.
                        // Otherwise Left 500 simply becomes 400.
                        int floatieRect = floatieUI.Left + floatieUI.Width;
                        if (floatieRect + WindowRect.Left > WindowRect.Right)
                        {
                            int widthToRemove = floatieRect - WindowRect.Right;
                            actualX = actualX - widthToRemove - (WindowRect.Left * 2);
                        }
                        else
                        {
                            actualX -= WindowRect.Left;
                        }
                        // Logs the figures used in the horizontal placement, for diagnosing where
                        // the form lands.
                        GaldalinTrace.WriteLine(" * * * * * * * * * * *  * * * * * * * * * * * *  * * * *");
                        GaldalinTrace.WriteLine("    Floatie Left    :   " + floatieUI.Left.ToString());
                        GaldalinTrace.WriteLine("    Floatie Width   :   " + floatieUI.Width.ToString());
                        GaldalinTrace.WriteLine("    Floatie Right   :   " + (floatieUI.Left + floatieUI.Width).ToString());
                        GaldalinTrace.WriteLine("    Window Left     :   " + WindowRect.Left.ToString());
                        GaldalinTrace.WriteLine("    Window Width    :   " + WindowRect.Width.ToString());
                        GaldalinTrace.WriteLine("    Window Right    :   " + (WindowRect.Width + WindowRect.Left).ToString());
                        GaldalinTrace.WriteLine("  * * * * * * * * * * *  * * * * * * * * * * * *  * * * *");
                        floatieUI.Location = new Point(actualX, y);
                        // Location is set before SetParent because the computed values are already
                        // relative to hWnd.
                        SetParent(floatieUI.Handle, hWnd);

                        floatieUI.Show();
                        floatieUI.Focus();
                        floatieUI.Select();
                        (floatieUserControl.Controls[0] as IFloatieControl).StopEvents = true;
                        floatieUserControl.Controls[0].Focus();
                        floatieUserControl.Controls[0].Select();
                        // For radio lists, the first option whose data is marked IsSelected but is
                        // not yet checked is checked with its own events muted. Restoring the
                        // saved answer therefore does not count as a user change, and the loop
                        // stops after that one option.
                        if (floatieUserControl.OptionControlType == ControlType.RadioButton)
                        {
                            foreach (Control control in floatieUserControl.Controls)
                            {
                                if (control is FloatieRadioButton && (control as FloatieRadioButton).OptionData.IsSelected &&
                                    !(control as FloatieRadioButton).Checked)
                                {
                                    (control as FloatieRadioButton).StopEvents = true;
                                    (control as FloatieRadioButton).Checked = true;
                                    (control as FloatieRadioButton).StopEvents = false;
                                    break;
                                }
                            }
                        }
                        (floatieUserControl.Controls[0] as IFloatieControl).StopEvents = false;
                    }
                    else
                    {
                        // Without a parent window the form is shown at its screen position, and
                        // the focus and radio restore steps are skipped.
                        floatieUI.Show();
                        floatieUI.Focus();
                        floatieUI.Select();
                    }
                }
            }
            catch (Exception exc)
            {
                // Clearing the flag stops the update handler from acting for a form that never
                // appeared. DisplayFloatie(ContentControl) catches and traces the rethrown
                // exception.
                Globals.WorkPaperDocument.GlobalVariables.FloatieDisplaying = false;
                throw exc;
            }
        }

        /// <summary>
        /// Stores the item type the form last reported in the pre-refresh state. Errors are traced
        /// and not propagated.
        /// </summary>
        void floatieUI_OnUpdateSelectedFlotieItem(FlotieItemType flotieItemType)
        {
            try
            {
                Globals.WorkPaperDocument.WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedFlotieItem = flotieItemType;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }

        /// <summary>
        /// Acts only while FloatieDisplaying is true, and reads the key, the control and the answer
        /// from the current floatieUI. Escape and Shift+Tab skip saving, while any other key,
        /// including None, saves through ProcessFloatieAnswer. The finally block clears both
        /// floatie flags whatever happens.
        /// </summary>
        void floatieUI_OnUpdateCellDataFromFlotie(string cellId, OptionDataList optionList, string commentText,
                                                  object referenceObject)
        {
            try
            {
                try
                {
                    if (Globals.WorkPaperDocument.GlobalVariables.FloatieDisplaying == true)
                    {
                        // The key is read before ProcessFloatieAnswer runs, because that call
                        // closes the form and sets floatieUI to null.
                        Keys key = floatieUI != null ? floatieUI.SelectedKey : Keys.None;
                        var selectedControl = (ContentControl)floatieUI.ReferenceObject;
                        string selectedAnswerText = floatieUI.SelectedAnswer;

                        // The cell's content controls are unlocked so the answer can be written.
                        // Their saved lock states are restored below only after the write and the
                        // keyboard handling.
                        List<ControlLockState> cellLock = WordLibrary.UnlockContentControlInRange(selectedControl.Range.Cells[1].Range);

                        switch (key)
                        {
                            case Keys.Escape:
                            case Keys.Tab | Keys.Shift:
                                break;
                            default:
                                {
                                    ProcessFloatieAnswer(selectedControl, selectedAnswerText);
                                    // ProcessFloatieAnswer clears this flag when the notification
                                    // path was taken. In that case the cell is selected instead of
                                    // running the shortcut, and the flag is set back to true for
                                    // the next answer.
                                    if (Globals.WorkPaperDocument.GlobalVariables.ProcessKeyboardShortcut == true)
                                    {
                                        WordLibrary.ProcessKeyboardShortCuts(selectedControl, key);
                                    }
                                    else
                                    {
                                        selectedControl.Range.Cells[1].Range.Select();
                                        Globals.WorkPaperDocument.GlobalVariables.ProcessKeyboardShortcut = true;
                                    }
                                    break;
                                }
                        }
                        WordLibrary.RestoreControlStateInRange(selectedControl.Range.Cells[1].Range, cellLock);
                        Globals.WorkPaperDocument.GlobalVariables.FloatieDisplaying = false;
                        // Any key except None moves focus. The flag passed on is false only for
                        // Shift+Tab: Tab gives true, Shift+Tab gives false and Escape gives true.
                        if (key != Keys.None)
                        {
                            bool shift = (key != (Keys.Tab | Keys.Shift));
                            WordLibrary.FocusToNextTableField(selectedControl, shift);
                        }
                    }
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    throw exc;
                }
            }
            finally
            {
                // Runs even when saving throws, so a failed save never leaves the document
                // believing a floatie is open or a warning is showing.
                Globals.WorkPaperDocument.GlobalVariables.FloatieDisplaying = false;
                Globals.WorkPaperDocument.GlobalVariables.IsFloatieWarningMsgShowing = false;
            }
        }



        /// <summary>
        /// A link click on the change-notification dialog loads the rule info expression. Errors
        /// are traced only.
        /// </summary>
        private void frmTailoringQuestionChangeNotification_FloatieLinkClicked(object sender, FloatieLinkLabelLinkClickedEventArgs e)
        {
            try
            {
                GetRuleInfoExpression();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// Audit and Process need an AuditProcess title, and Inspection and Control need an
        /// Inspection title. A mismatch shows a message and returns false. Missing title data or
        /// any other risk type returns true, and an exception returns false. The timer is disposed
        /// in the finally block on every path.
        /// </summary>
        internal bool CheckForValidTitle(RiskType riskType)
        {
            FunctionTimer timer = new FunctionTimer();
            try
            {
                if (Globals.WorkPaperDocument.m_TitleData != null)
                {
                    switch (riskType)
                    {
                        case RiskType.Audit:
                        case RiskType.Process:
                            if (Globals.WorkPaperDocument.m_TitleData.Type != TitleType.AuditProcess)
                            {
                                MessageBox.Show(ResourceHelper.GetString("Msg_AccessRiskPane"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return false;
                            }
                            break;
                        case RiskType.Inspection:
                        case RiskType.Control:
                            if (Globals.WorkPaperDocument.m_TitleData.Type != TitleType.Inspection)
                            {
                                MessageBox.Show(ResourceHelper.GetString("Msg_AccessRiskPane"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return false;
                            }
                            break;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
            finally
            {
                if (timer != null) timer.Dispose();
            }
        }

        /// <summary>
        /// Works only when CachedData is set. Each table template's ElementId is compared with the
        /// selected table ID, trimmed and upper-cased, and the first match is returned. No match,
        /// no templates or an exception all give null.
        /// </summary>
        public BaseTableTemplate GetSelectedTableTemplate()
        {
            try
            {
                BaseTableTemplate baseTableTemplate = null;
                if (CachedData != null)
                {
                    // The definition is loaded on first use and kept in the field, so later calls
                    // reuse it until the field is cleared.
                    if (WorkpaperDefinitionWithData == null)
                        WorkpaperDefinitionWithData = WordProcessingLibrary.GetDataForWorkpaperRefresh(this);

                    if (WorkpaperDefinitionWithData.ElementTemplates != null && WorkpaperDefinitionWithData.ElementTemplates.Count > 0)
                    {
                        string selectedTableId = string.Empty;
                        string selectedRowId = string.Empty;
                        WordLibrary.GetSelectedItemIds(Application.Selection, ref selectedTableId, ref selectedRowId);
                        foreach (BaseElementTemplate template in WorkpaperDefinitionWithData.ElementTemplates)
                        {
                            baseTableTemplate = template as BaseTableTemplate;
                            if (baseTableTemplate != null)
                            {
                                WordLibrary.GetSelectedItemIds(Application.Selection, ref selectedTableId, ref selectedRowId);
                                if (template.ElementId.ToString().Trim().ToUpper() == selectedTableId.Trim().ToUpper())
                                {
                                    return baseTableTemplate;
                                }
                            }
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }

        /// <summary>
        /// Only a token with no region action, or with null action data, is fetched on demand,
        /// using the current selection IDs and the token's Id. When the status is NormalCyan, the
        /// drill-down document is fetched from the response value and the service is asked again,
        /// and that second response's token is returned. Other tokens come back unchanged, as does
        /// the input after a traced exception.
        /// </summary>
        private CellDataToken FetchOnDemandTokenIfRequired(CellDataToken cellDataToken)
        {
            try
            {
                string hyperlinkChooseCellId = string.Empty;
                CelldataTokenResponse response = null;
                if ((cellDataToken.CellRegionAction == null) || (cellDataToken.CellRegionAction.ActionData == null))
                {
                    hyperlinkChooseCellId = cellDataToken.Id;
                    response = ClientServices.GetDrillDownDetail(BinderId, WorkpaperInstanceId
                    , GlobalVariables.CellDataElementSelectionIDs.TableID
                    , GlobalVariables.CellDataElementSelectionIDs.RowID
                    , GlobalVariables.CellDataElementSelectionIDs.CellID
                    , hyperlinkChooseCellId);
                    if ((response != null) && (response.DrillDownStatus == DrillDownStatus.NormalCyan))
                    {
                        WordLibrary.GetDocumentToDrillDown(Facade, response.ResponseValue);
                        response = ClientServices.GetDrillDownDetail(BinderId, WorkpaperInstanceId
                                , GlobalVariables.CellDataElementSelectionIDs.TableID
                                , GlobalVariables.CellDataElementSelectionIDs.RowID
                                , GlobalVariables.CellDataElementSelectionIDs.CellID
                                , hyperlinkChooseCellId);


                    }
                    return response.CellDataToken;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return cellDataToken;
        }

        /// <summary>
        /// Adds a Word comment for each resolved rolled-forward item that has comment text. The
        /// item's row bookmark is found from its element ID and from the ItemIndexNumber of its
        /// table template, looked up in elements by TableID, which must be a WorkpaperTable. Items
        /// whose bookmark is missing are skipped. An exception stops the remaining items and is
        /// traced.
        /// </summary>
        internal void RefreshRFState(WorkpaperElementList elements)
        {
            try
            {
                string BookmarkName = string.Empty;
                Microsoft.Office.Interop.Word.Bookmark bmk = null;
                object objComment = null;
                if (Globals.WorkPaperDocument.ResolvedRolledForwardItemList != null && Globals.WorkPaperDocument.ResolvedRolledForwardItemList.Count > 0)
                {
                    List<ControlLockState> cellLock;
                    foreach (var rfItem in Globals.WorkPaperDocument.ResolvedRolledForwardItemList)
                    {
                        if (!string.IsNullOrEmpty(rfItem.Comments))
                        {
                            BookmarkName = WordLibrary.GetBookmarkNameFromUIElementId(rfItem.ElementId, UIElementType.Row, (elements[rfItem.TableID] as WorkpaperTable).TableTemplate.ItemIndexNumber);
                            bmk = WordLibrary.GetBookmarkbyName(this.Bookmarks, BookmarkName);
                            if (bmk != null)
                            {
                                // The row's controls are unlocked around the insert and restored
                                // to their saved states afterwards.
                                cellLock = WordLibrary.UnlockContentControlInRange(bmk.Range);
                                objComment = rfItem.Comments;
                                // Comments.Add takes the comment text as a ref object, hence the
                                // objComment variable.
                                this.Comments.Add(bmk.Range, ref objComment);
                                WordLibrary.RestoreControlStateInRange(bmk.Range, cellLock);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Returns false when the selection is inside a table cell, meaning both the table bookmark
        /// ID and the cell ID are present, and true otherwise.
        /// </summary>
        internal bool GetEnabledForWordObjectInserts()
        {
            ElementSelection elementIds = WordLibrary.GetElementSelectionIDs(Application.Selection, Facade);
            if (elementIds != null && !string.IsNullOrEmpty(elementIds.TableBookMarkID) && !string.IsNullOrEmpty(elementIds.CellID))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// When doNotShowFloatie is set, it is a one-shot suppression: the flag is cleared and
        /// nothing is shown. Otherwise each option whose text matches a ';'-separated piece of the
        /// last control text, trimmed and compared case-insensitively, is marked selected.
        /// Unmatched options keep their current state.
        /// </summary>
        private void DisplayFloatie(ContentControl contentControl)
        {
            if (doNotShowFloatie)
            {
                doNotShowFloatie = false;
                return;
            }
            try
            {
                char[] charSeperator = new char[] { ';' };
                if (!string.IsNullOrEmpty(m_lastContentControlText))
                {
                    // For example, "Yes; N/A" splits into "Yes" and " N/A", which match options
                    // "yes" and "n/a" after trimming and upper-casing.
                    string[] result = m_lastContentControlText.Split(charSeperator);
                    if (result != null && result.Length > 0)
                    {
                        string matchText;
                        foreach (var item in m_CellData.ListData)
                        {
                            matchText = Array.Find(result, value => value.Trim().ToUpper() == item.Text.Trim().ToUpper());
                            if (matchText != null) item.IsSelected = true;
                        }
                    }
                }
                WordLibrary.UnlockContentControlInRange(contentControl.Range.Cells[1].Range);
                // The form appears only when the Tailoring licence is available. Exceptions from
                // display are traced here and not propagated.
                if (Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.Tailoring, true))
                    DisplayFloatie(m_CellData, contentControl);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// With no cell data, or with ShowNotification off, the answer is written directly.
        /// Otherwise the previous and current answers are trimmed and stripped of ';', '\r', '\v'
        /// and spaces before comparing, so "Yes; No" and "Yes;No" both become "YesNo" and count as
        /// unchanged, and nothing is written.
        /// </summary>
        private void ProcessFloatieAnswer(ContentControl selectedControl, string selectedAnswerText)
        {
            try
            {
                string selectedCellId = WordLibrary.GetCellDataIdFromCellControlTagName(selectedControl.Tag);
                string selectedRowId = WordLibrary.GetSelectedElementId(selectedControl, UIElementType.Row);
                string selectedTableId = WordLibrary.GetSelectedElementId(selectedControl, UIElementType.Table);

                if (m_CellData != null)
                {
                    if (m_CellData.ShowNotification)
                    {
                        string previousAnswerText = floatieUI.PreviousAnswer;
                        string currentAnswerText = floatieUI.SelectedAnswer;
                        if (!string.IsNullOrEmpty(previousAnswerText))
                        {
                            previousAnswerText = previousAnswerText.Trim();
                            previousAnswerText = previousAnswerText.Replace(";", string.Empty);
                            previousAnswerText = previousAnswerText.Replace("\r", string.Empty);
                            previousAnswerText = previousAnswerText.Replace("\v", string.Empty);
                            previousAnswerText = previousAnswerText.Replace(" ", string.Empty);
                        }
                        if (!string.IsNullOrEmpty(currentAnswerText))
                        {
                            currentAnswerText = currentAnswerText.Trim();
                            currentAnswerText = currentAnswerText.Replace(";", string.Empty);
                            currentAnswerText = currentAnswerText.Replace("\r", string.Empty);
                            currentAnswerText = currentAnswerText.Replace("\v", string.Empty);
                            currentAnswerText = currentAnswerText.Replace(" ", string.Empty);
                        }


                        // A changed answer clears ProcessKeyboardShortcut so the handler selects
                        // the cell instead of running the shortcut.
                        if (!(previousAnswerText.IsStringEqual(currentAnswerText)))
                        {
                            Globals.WorkPaperDocument.GlobalVariables.ProcessKeyboardShortcut = false;
                            // Only one warning is shown at a time. If one is already showing, the
                            // flag is cleared and no value is written.
                            if (Globals.WorkPaperDocument.GlobalVariables.IsFloatieWarningMsgShowing == false)
                            {
                                Globals.WorkPaperDocument.GlobalVariables.IsFloatieWarningMsgShowing = true;
                                TailoringChangeNotification frmTailoringChangeNotification = new TailoringChangeNotification();
                                frmTailoringChangeNotification.FloatieLinkClicked += new FloatieLinkClickHandler(this.frmTailoringQuestionChangeNotification_FloatieLinkClicked);
                                frmTailoringChangeNotification.TableId = selectedTableId;
                                frmTailoringChangeNotification.RowId = selectedRowId;
                                frmTailoringChangeNotification.CellId = selectedCellId;
                                // CenterScreen decides where the modal dialog opens when
                                // ShowDialog runs.
                                frmTailoringChangeNotification.Left = Screen.GetBounds(frmTailoringChangeNotification).Left;
                                frmTailoringChangeNotification.StartPosition = FormStartPosition.CenterScreen;
                                floatieUI.OnUpdateRaised = true;
                                DialogResult dialogResult = frmTailoringChangeNotification.ShowDialog();
                                // Yes writes the new answer, and any other result writes the
                                // previous answer back into the control.
                                if (dialogResult == DialogResult.Yes)
                                {
                                    WordLibrary.SetValueToTextRange(selectedControl, Facade, selectedAnswerText);
                                }
                                else
                                {
                                    WordLibrary.SetValueToTextRange(selectedControl, Facade, floatieUI.PreviousAnswer);
                                }
                            }
                            else
                            {
                                Globals.WorkPaperDocument.GlobalVariables.IsFloatieWarningMsgShowing = false;

                            }
                        }
                    }
                    else
                    {
                        WordLibrary.SetValueToTextRange(selectedControl, Facade, selectedAnswerText);
                    }
                }
                else
                {
                    WordLibrary.SetValueToTextRange(selectedControl, Facade, selectedAnswerText);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The form is always closed and the field cleared, even when writing throws, so
                // the next display starts with a new form.
                floatieUI.HandleFloatieClose();
                floatieUI = null;
            }
        }

        /// <summary>
        /// Opens the tips pane with no argument. Errors are traced and rethrown with their original
        /// stack.
        /// </summary>
        internal void ShowHideTipsPane()
        {
            try
            {
                ShowTipPane(null);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }


        /// <summary>
        /// Shows tips in the WhatThisCalls category. Errors are traced and not propagated.
        /// </summary>
        internal void GetAnswerEffectInfoExpression()
        {
            try
            {
                GetAllExpressionAndShowTips(TipCategory.WhatThisCalls);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        #endregion

    }
}
