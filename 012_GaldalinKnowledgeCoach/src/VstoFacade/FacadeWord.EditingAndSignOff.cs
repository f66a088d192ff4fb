/*
 * Connects a Word workpaper document to binder services for editing checks, sign-off, row
 * deletion, tips, the option floatie and diagnostic tracing. Most methods first read the current
 * Word selection or content control to get table, row and cell bookmark IDs, then call
 * ClientServices with the fields m_BinderID and m_WorkpaperInstanceId, then write results back
 * into the document or show a dialog. Failures are mostly traced and swallowed, and such methods
 * return an empty or false result. EditAllowed, AllowInsert and DisplayFloatie rethrow instead.
 * SuspendWordScreenRefresh and ResumeWordScreenRefresh must be called as a pair around bulk
 * document changes.
 */
namespace Galdalin.KnowledgeCoach.VstoFacade
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Microsoft.Office.Interop.Word;
    using Microsoft.Office.Tools;
    using Galdalin.KnowledgeCoach.ControlLibrary;
    using Galdalin.KnowledgeCoach.DataObjects;
    using Galdalin.KnowledgeCoach.Interface;
    using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
    using Galdalin.KnowledgeCoach.Services;
    using Galdalin.KnowledgeCoach.Word;
    using Galdalin.KnowledgeCoach.Word.BusinessLogic;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.KnowledgeCoach.ContentLibrary;
    using Rectangle = System.Drawing.Rectangle;

    public partial class FacadeWord : IWorkpaperUI, IWorkPaperData, IWordCallback, IRefreshableWorkpaper, IWorkpaper
    {
        #region Event handlers

        /// <summary>
        /// Returns true when roll-forward customizations exist (m_HasRollCustomizations) but
        /// m_RollForwardComplete is still false. That result means editing should wait. It returns
        /// false when there is nothing pending or when anything throws. When showMessage is false,
        /// only the flag check runs and no dialog appears.
        /// </summary>
        public bool CheckForCustomizationComplete(bool showMessage)
        {
            try
            {
                if (m_HasRollCustomizations && m_RollForwardComplete == false)
                {
                    if (showMessage)
                    {
                        // A nonzero handle means a window with the customization-summary caption
                        // is open. In that case the message box gets a TopMost owner form so it is
                        // not hidden behind that window. The owner form is disposed as soon as the
                        // box closes.
                        if (FindWindowByCaption(IntPtr.Zero, ResourceHelper.GetString("Cntl_WpCustSummary")).ToInt32() != 0)
                        {
                            using (Form owner = new Form { TopMost = true })
                            {
                                MessageBox.Show(
                                    owner,
                                    ResourceHelper.GetString("Msg_customization_notcomplete"),
                                    ResourceHelper.GetString("Msg_Caption_Text"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                            }
                        }
                        else
                        {
                            // When no such window is found, the message box has no owner and
                            // Word's normal window stacking applies.
                            MessageBox.Show(ResourceHelper.GetString("Msg_customization_notcomplete"),
                                            ResourceHelper.GetString("Msg_Caption_Text"),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);

                        }
                    }

                    // Returning true only after the optional message lets callers treat the result
                    // as "blocked" whether or not the user was told.
                    return true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Reached both when customizations are complete and after a traced exception, so
            // callers cannot tell the two apart.
            return false;
        }
        /// <summary>
        /// Editing is allowed only when the active window's selection is not inside a table
        /// bookmark, that is, when the lookup yields a null or empty ID. Exceptions are traced and
        /// then rethrown, unlike most methods here, so callers must handle them.
        /// </summary>
        public bool EditAllowed()
        {
            try
            {
                // The table ID comes from the bookmarks that cover the current selection. A
                // selection spanning several bookmarks is resolved by WordLibrary, not here.
                string tableId = WordLibrary.GetTableBookmarkIDFromSelection(WorkPaperDocument.ActiveWindow.Selection.Bookmarks);
                return string.IsNullOrEmpty(tableId);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Writes a snapshot of the document and application state to the trace for diagnosis. Its
        /// catch ensures that a failing COM property read only ends the dump early and never breaks
        /// the caller.
        /// </summary>
        public void TraceWordStatus()
        {
            try
            {
                GaldalinTrace.WriteLine("     ***********************************************************");
                GaldalinTrace.WriteLine("     Workpaper : " + WorkPaperDocument.ActiveWindow.Caption);
                GaldalinTrace.WriteLine("     Name : " + WorkPaperDocument.Name);
                GaldalinTrace.WriteLine("     FullName : " + WorkPaperDocument.FullName);
                GaldalinTrace.WriteLine("     ReadOnly : " + WorkPaperDocument.ReadOnly);
                GaldalinTrace.WriteLine("     Saved : " + WorkPaperDocument.Saved);
                GaldalinTrace.WriteLine("     InnerObject.Saved : " + WorkPaperDocument.InnerObject.Saved);
                GaldalinTrace.WriteLine("     .");
                // AttachedTemplate is returned as an object and must be cast to Template to read
                // FullName and Saved. If the cast fails, the remaining lines are skipped via the
                // catch.
                GaldalinTrace.WriteLine(string.Format("     AttachedTemplate.FullName : {0}", ((Template)WorkPaperDocument.AttachedTemplate).FullName));
                GaldalinTrace.WriteLine(string.Format("     AttachedTemplate.Saved : {0}", ((Template)WorkPaperDocument.AttachedTemplate).Saved));
                GaldalinTrace.WriteLine("     .");
                GaldalinTrace.WriteLine(string.Format("     Application.NormalTemplate.FullName : {0}", ThisApplication.NormalTemplate.FullName));
                GaldalinTrace.WriteLine(string.Format("     Application.NormalTemplate.Saved : {0}", ThisApplication.NormalTemplate.Saved));
                GaldalinTrace.WriteLine(string.Format("     Application.DisplayAlerts : {0}", ThisApplication.DisplayAlerts));
                GaldalinTrace.WriteLine(string.Format("     Application.ScreenUpdating : {0}", ThisApplication.ScreenUpdating));
                GaldalinTrace.WriteLine(string.Format("     Application.UserName : {0}", ThisApplication.UserName));
                GaldalinTrace.WriteLine(string.Format("     Application.Version : {0}", ThisApplication.Version));
                GaldalinTrace.WriteLine(string.Format("     Application.Visible : {0}", ThisApplication.Visible));
                GaldalinTrace.WriteLine("     ***********************************************************");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Marks both Normal.dotm and the attached template as Saved when either one is unsaved, so
        /// Word treats them as unchanged. Both flags are set together even if only one was dirty.
        /// </summary>
        public void ForceTemplatesToSavedTrue()
        {
            try
            {
                bool unsaved = !ThisApplication.NormalTemplate.Saved || !((Template)WorkPaperDocument.AttachedTemplate).Saved;

                if (unsaved)
                {
                    GaldalinTrace.WriteLine("*** Forcing templates to Saved=true ***");
                    ThisApplication.NormalTemplate.Saved = true;
                    ((Template)WorkPaperDocument.AttachedTemplate).Saved = true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Delegates removal of read-only protection to WordLibrary, passing this facade as
        /// context. Failures are only traced, so the document may remain protected without the
        /// caller knowing.
        /// </summary>
        public void RemoveDocumentProtection()
        {
            try
            {
                WordLibrary.RemoveReadonlyProtection(WorkPaperDocument, this);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Insertion uses exactly the same rule as EditAllowed. An exception is traced here and
        /// again inside EditAllowed before it propagates to the caller.
        /// </summary>
        public bool AllowInsert()
        {
            try
            {
                return EditAllowed();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// An empty or null wpRefID opens the binder-level reference view. Otherwise the reference
        /// detail is looked up, and it either opens another workpaper through BinderServices or
        /// navigates to its link URL.
        /// </summary>
        public void OpenWorkPaperReference(string wpRefID)
        {
            try
            {
                if (!string.IsNullOrEmpty(wpRefID))
                {
                    string wpInstanceID = m_WorkpaperInstanceId;
                    // The reference is resolved per binder and workpaper instance. The same
                    // wpRefID may therefore resolve differently in another workpaper.
                    WorkpaperReferenceDetail wp = ClientServices.GetWorkpaperReference(m_BinderID, wpInstanceID, wpRefID);

                    if (wp != null)
                    {
                        // Only ARM_WP_REFERENCE links open a workpaper. Every other link type is
                        // treated as a URL and passed to HelpManager.
                        if (wp.ReferenceLinkType == ReferenceLinkType.ARM_WP_REFERENCE)
                        {
                            // This inner try keeps a tracing failure, such as a null tag in the
                            // concatenation, from stopping the workpaper from opening.
                            try
                            {
                                GaldalinTrace.WriteLine("Opening Work paper for Ref ID : " + wpRefID + " Ref Tag : " + wp.WorkpaperReferenceTag);
                            }
                            catch
                            {
                            }

                            BinderServices bs = new BinderServices();

                            // The title ID is passed so the target workpaper opens within the
                            // current title context.
                            bs.OpenWorkpaperReference(m_BinderID, wpInstanceID, m_TitleID, wpRefID);
                        }
                        else
                        {
                            GaldalinTrace.WriteLine("Opening Arm Link for URL : " + wp.Link);
                            HelpManager.NavigateToURL(wp.Link);
                        }
                    }
                    else
                    {
                        // A missing reference is only traced, so the user sees no feedback.
                        GaldalinTrace.WriteLine("No work paper reference detail found in the binder data store for refID :  " + wpRefID);
                    }
                }
                else
                {
                    // This is the no-ID path: only the binder ID is passed to the overload that
                    // opens the binder's reference list.
                    BinderServices bs = new BinderServices();

                    bs.OpenWorkpaperReference(m_BinderID);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Validates, then records either a sign-off (bFromSignOff true) or a mark-as-N/A for one
        /// cell. It returns the service's result string. Validation errors produce a message box
        /// and an empty string, and exceptions also yield an empty string.
        /// </summary>
        public string SignOff(string tableId, string rowID, string cellID, string strSignOffDate, bool bFromSignOff)
        {
            try
            {

                // strSignOffDate and bFromSignOff take part only in validation. A non-empty return
                // is a serialized ErrorInfo rather than plain text.
                string error = ClientServices.ValidateSignOff(m_BinderID, this.m_WorkpaperInstanceId, tableId, rowID, cellID, strSignOffDate, bFromSignOff);
                if (!string.IsNullOrEmpty(error))
                {
                    ErrorInfo errorInfo = new ErrorInfo();
                    // DeSerialize fills ErrorMessage and ErrorMessageIcon, which choose both the
                    // text and the icon of the message box.
                    errorInfo.DeSerialize(error);
                    MessageBox.Show(errorInfo.ErrorMessage, "", MessageBoxButtons.OK, errorInfo.ErrorMessageIcon);
                }
                else
                {
                    // The date stored by either service call is today's local date in short
                    // format, as produced by DateTime.Now.ToShortDateString().
                    if (bFromSignOff)
                        return ClientServices.SignOff(m_BinderID, m_WorkpaperInstanceId, tableId, rowID, cellID, DateTime.Now.ToShortDateString());
                    else
                        return ClientServices.MarkNA(m_BinderID, m_WorkpaperInstanceId, tableId, rowID, cellID, DateTime.Now.ToShortDateString());
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Removes a sign-off after validation and a Yes/No confirmation. It returns the service
        /// result on success, and an empty string when validation fails, when the user answers No,
        /// or when an exception is traced.
        /// </summary>
        public string RemoveSignOff(string tableId, string rowID, string cellID)
        {
            try
            {
                //Start Validation of signoff process
                string error = ClientServices.ValidateRemoveSignOff(m_BinderID, m_WorkpaperInstanceId, tableId, rowID, cellID);
                if (!string.IsNullOrEmpty(error))
                {
                    ErrorInfo errorInfo = new ErrorInfo();
                    errorInfo.DeSerialize(error);
                    MessageBox.Show(errorInfo.ErrorMessage, ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, errorInfo.ErrorMessageIcon);
                }
                else
                {
                    // The confirmation is asked only after validation passes, so the user is never
                    // asked about a sign-off that cannot be removed.
                    if (MessageBox.Show(ResourceHelper.GetString("Msg_SignOffDeletion"),
                        ResourceHelper.GetString("Msg_Caption_Text"),
                        MessageBoxButtons.YesNo)
                        == DialogResult.Yes)
                    {
                        return ClientServices.RemoveSignOff(m_BinderID, m_WorkpaperInstanceId, tableId, rowID, cellID);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Refreshes the text of one sign-off cell in the selected row from the service. It writes
        /// the text into the document and into the cached WordTable, so the two stay in step.
        /// Nothing happens when strSignOffCellID is null or empty, or when the row bookmark is not
        /// found.
        /// </summary>
        public void UpdateSignOffData(string tableID, string rowID, string selectedRowBookMarkID, string strSignOffCellID)
        {
            try
            {
                if (!string.IsNullOrEmpty(strSignOffCellID))
                {
                    // selectedRowBookMarkID locates the row in the document. The later WordTable
                    // update uses the field m_selectedRowBookmarkID instead.
                    Bookmark rowBookMark = WordLibrary.GetBookmarkbyName(WorkPaperDocument.Bookmarks, selectedRowBookMarkID);
                    if (rowBookMark != null)
                    {
                        ContentControl cc = WordLibrary.GetContentControlByTag(rowBookMark.Range.ContentControls, strSignOffCellID);
                        // The locked content controls in the cell are unlocked first, and their
                        // previous lock states are kept. Without this, SetText would fail on
                        // locked controls.
                        List<ControlLockState> cellControlStates = WordLibrary.UnlockContentControlInRange(cc.Range.Cells[1].Range);

                        if (cc != null)
                        {
                            // The fetched text is also kept in m_lastContentControlText, which is
                            // shared state other members of this class can read.
                            m_lastContentControlText = ClientServices.GetSignOffData(BinderId, WorkpaperInstanceId, tableID, rowID, strSignOffCellID);
                            WordLibrary.SetText(cc.Range, m_lastContentControlText);
                            ((WordTable)SelectedElement).UpdateCellText(m_selectedRowBookmarkID, strSignOffCellID, m_lastContentControlText);
                        }

                        // The saved lock states are restored after the text is written, so the
                        // cell ends up as protected as before.
                        WordLibrary.RestoreControlStateInRange(cc.Range.Cells[1].Range, cellControlStates);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Stops Word from redrawing. ResumeWordScreenRefresh must follow, otherwise the window
        /// stays frozen.
        /// </summary>
        public void SuspendWordScreenRefresh()
        {
            WorkPaperDocument.Application.ScreenUpdating = false;
        }

        public void ResumeWordScreenRefresh()
        {
            // This is always necessary because the screen doesn't refresh in Word, whether you move
            // via keyboard or mouse (with the mouse scroll wheel or the scroll bars).
            WorkPaperDocument.Application.ActiveWindow.ActivePane.VerticalPercentScrolled = WorkPaperDocument.Application.ActiveWindow.ActivePane.VerticalPercentScrolled;
            // Both scroll positions are reassigned to themselves so that Word processes a scroll
            // and redraws the pane.
            WorkPaperDocument.Application.ActiveWindow.ActivePane.HorizontalPercentScrolled = WorkPaperDocument.Application.ActiveWindow.ActivePane.HorizontalPercentScrolled;
            // Invoking a 1 affect zoom isn't enough to make Word redraw, so we resort to hacking the zoom ( 100% --> 101% --> 100%)
            WorkPaperDocument.Application.ActiveWindow.ActivePane.Zoom.Percentage += 1;
            // Bumping the zoom up and back leaves it unchanged. For example, 100 becomes 101 and
            // then 100 again.
            WorkPaperDocument.Application.ActiveWindow.ActivePane.Zoom.Percentage -= 1;
            // Screen updating is turned back on only after the forced redraws above.
            WorkPaperDocument.Application.ScreenUpdating = true;
        }

        /// <summary>
        /// Deletes the row given by strSelectedRowID from the table that holds the current
        /// selection, after a Yes/No prompt. The row ID read from the selection is not used for the
        /// delete.
        /// </summary>
        public void DeleteRowById(string strSelectedRowID)
        {
            try
            {
                string tableId = string.Empty;
                string rowID = string.Empty;
                string signOffCellID = string.Empty;
                string binderID = string.Empty;
                string workPaperID = string.Empty;

                // The IDs are parsed from the Application selection. tableId and rowID start as
                // empty strings, so an unbookmarked selection leaves tableId empty.
                WordLibrary.GetSelectedItemIds(WorkPaperDocument.Application.Selection, ref tableId, ref rowID, out binderID, out workPaperID, out signOffCellID);

                // Both a workpaper instance and a table ID are required. Otherwise the method
                // returns silently without prompting.
                if (!string.IsNullOrEmpty(m_WorkpaperInstanceId) && !string.IsNullOrEmpty(tableId))
                {
                    if (
                        MessageBox.Show(
                            ResourceHelper.GetString("Msg_Delete_Row"),
                            ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }

                    // The delete goes to the service only. Updating the document display is not
                    // done in this method.
                    ClientServices.DeleteRow(m_BinderID, this.m_WorkpaperInstanceId, tableId, strSelectedRowID);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// ShowTipPane
        /// </summary>
        /// <param name="control">ContentControl</param>
        public void ShowTipPane(Microsoft.Office.Interop.Word.ContentControl control)
        {
            // Resolves the tip text for the current selection and shows it in the tip pane. The
            // first matching source wins, in this order: a cell-data bookmark, then a line item
            // (falling back to its paragraph's tip), then cell data found for the selection (with
            // picture-region drill-down), then the table just before the given control.
            try
            {
                string tipSource = string.Empty;

                string rowBookMarkID = string.Empty;
                string tableBookMarkID = string.Empty;
                string lineItemBookMarkID = string.Empty;
                string cellDataBookMarkID = string.Empty;

                //Can come from Table or Paragraph right now.
                WordLibrary.GetSelectedElementIDS(this.WorkPaperDocument.Application.Selection, this,
                                                    out tableBookMarkID, out rowBookMarkID, out cellDataBookMarkID);

                // The cell data is fetched up front from the selected element IDs. It is used only
                // by the third branch and may be null.
                CellData selectedCellData = ClientServices.GetCellData(m_BinderID, m_WorkpaperInstanceId,
                                                            tableBookMarkID, rowBookMarkID, cellDataBookMarkID);

                if (WorkPaperDocument.Application.Selection != null)
                {
                    // The table and line-item IDs are re-read directly from the selection
                    // bookmarks. The line-item ID picks the second branch below.
                    tableBookMarkID = WordLibrary.GetElementIDFromSelection(this.WorkPaperDocument.Application.Selection.Bookmarks, UIElementType.Table);
                    lineItemBookMarkID = WordLibrary.GetElementIDFromSelection(this.WorkPaperDocument.Application.Selection.Bookmarks, UIElementType.LineItem);
                }

                string strComboConditionExpression = ClientServices.GetContentInfoExpression(m_BinderID, m_WorkpaperInstanceId);
                // The rule and content expressions are computed for every selection, whichever
                // branch supplies the tip text.
                string strRuleInfoExpression = ClientServices.GetRuleInfoExpression(m_BinderID, m_WorkpaperInstanceId, rowBookMarkID, cellDataBookMarkID);

                if (!string.IsNullOrEmpty(cellDataBookMarkID))
                {
                    string cellDataId = WordLibrary.GetUIElementIdFromBookmarkName(cellDataBookMarkID, UIElementType.CellData);
                    tipSource = ClientServices.GetTipData(m_BinderID, m_WorkpaperInstanceId, cellDataId);
                }
                else if (!string.IsNullOrEmpty(lineItemBookMarkID))
                {
                    string lineItemID = WordLibrary.GetUIElementIdFromBookmarkName(lineItemBookMarkID, UIElementType.LineItem);
                    tipSource = ClientServices.GetTipData(m_BinderID, m_WorkpaperInstanceId, lineItemID);

                    // An empty line-item tip falls back to the paragraph data's TipSource for the
                    // same line item.
                    if (string.IsNullOrEmpty(tipSource) == true)
                    {
                        tipSource = ClientServices.GetParagraphData(m_BinderID, m_WorkpaperInstanceId, lineItemID).TipSource;
                    }
                }
                else if (selectedCellData != null)
                {
                    //Check if picture region is selected.
                    if (control != null)
                    {
                        // A picture-region drill-down runs only when
                        // CheckIfReadonlyAndOwnerCanEdit returns true. The tip is still shown in
                        // either case.
                        string pictureRegionId = WordLibrary.GetPictureRegionInfo(control.Tag).ID;
                        if (CheckIfReadonlyAndOwnerCanEdit())
                        {
                            GetSelectedCellDataTokenForDrillDown(control, pictureRegionId);
                        }

                    }

                    tipSource = selectedCellData.TipSource;

                }
                else if (control != null)
                {
                    // The unit wdCharacter makes Previous move back one character from the
                    // control's first paragraph, reaching the range before the control.
                    object unit = WdUnits.wdCharacter;

                    // The table bookmark found there names the table whose tip applies. It is used
                    // only if the control's Tag contains that ID.
                    string cellDataId = WordLibrary.GetUIElementIdFromBookmarkName(WordLibrary.TableBookmarkID(control.Range.Paragraphs[1].Previous(ref unit).Range), UIElementType.Table);
                    // To pull out any other TableDataIDs from the Tag (workpaper CC)
                    if (control.Tag.IsStringContains(cellDataId))
                        tipSource = ClientServices.GetTipData(m_BinderID, m_WorkpaperInstanceId, cellDataId);

                }

                // ShowTips is called even when tipSource is still empty, so the pane always opens
                // on the Text category.
                ShowTips(tipSource, strRuleInfoExpression, strComboConditionExpression, TipCategory.Text);
                m_preveSelectedTipCategory = TipCategory.Text; // by default opens text tip
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This method is used to display the floatie window.
        /// </summary>
        /// <param name="cellData"></param>
        /// <param name="contentCtrl"></param>
        public void DisplayFloatie(CellData cellData, Microsoft.Office.Interop.Word.ContentControl contentCtrl)
        {
            // Builds and shows the option floatie next to an editable cell's content control. It
            // positions the floatie at the cell, parents it to the workpaper window, and
            // preselects the stored option. Any exception resets FloatieDisplaying to false and is
            // rethrown.
            try
            {
                int left = 0, top = 0, height = 0, width = 0;
                //Getting cell data bookmark ID from tag.
                string cellDataBookMarkID = WordLibrary.GetCellDataIdFromCellControlTagName(contentCtrl.Tag);
                string tableId = WordLibrary.GetSelectedElementId(contentCtrl, UIElementType.Table);
                string rowID = WordLibrary.GetSelectedElementId(contentCtrl, UIElementType.LineItem);
                Range range = WordLibrary.CreateRange(this.WorkPaperDocument, contentCtrl.Range.Start, contentCtrl.Range.Start);
                // Non-editable or null cell data returns before any UI is created. The IDs and
                // range above are still computed first.
                if (cellData == null || !cellData.IsEditable)
                    return;
                // There are three fallbacks for the screen point: first the selection or the
                // control range, then the control's midpoint, then the mouse cursor position.
                try
                {
                    //In case content equals to selection range then use current selection range to get the floatie value
                    if (WorkPaperDocument.ActiveWindow.Selection.Range.InRange(contentCtrl.Range))
                    {
                        // When the selection lies inside the control, the selection's position is
                        // used, so the floatie appears where the user is typing.
                        this.WorkPaperDocument.ActiveWindow.GetPoint(out left, out top, out height, out width, this.WorkPaperDocument.ActiveWindow.Selection.Range);
                    }
                    else
                    {
                        this.WorkPaperDocument.ActiveWindow.GetPoint(out left, out top, out height, out width, contentCtrl.Range);
                    }
                    GaldalinTrace.WriteLine("Call 1 => Left : " + left + ", Top : " + top);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    range = WordLibrary.CreateRange(this.WorkPaperDocument, contentCtrl.Range.End, contentCtrl.Range.End);
                    try
                    {
                        // The midpoint is an offset from Start. For example, Start 40 and End 50
                        // give (50-40)/2 = 5, so the point is taken at 45.
                        int middlePosition = (contentCtrl.Range.End - contentCtrl.Range.Start) / 2;
                        range = WordLibrary.CreateRange(this.WorkPaperDocument, contentCtrl.Range.Start + middlePosition, contentCtrl.Range.Start + middlePosition);
                        this.WorkPaperDocument.ActiveWindow.GetPoint(out left, out top, out height, out width, range);
                        GaldalinTrace.WriteLine("Call 2 => Left : " + left + ", Top : " + top);
                    }
                    catch (Exception ex2)
                    {
                        GaldalinTrace.WriteException(ex2);
                        Point pCursor = new Point();
                        // As a last resort, GetCursorPos supplies the screen position of the mouse
                        // pointer.
                        GetCursorPos(ref pCursor);
                        left = pCursor.X;
                        top = pCursor.Y;
                        GaldalinTrace.WriteLine("Call 3 => Left : " + left + ", Top : " + top);
                    }

                }
                // The user control is created before the old floatie is removed. Only one floatie
                // is kept in the floatieUI field at a time.
                FloatieUserControl userControl = new FloatieUserControl(this);

                if (this.floatieUI != null && !this.floatieUI.IsDisposed)
                {
                    this.floatieUI.Close();
                    this.floatieUI.Dispose();
                }

                // FloatieDisplaying is set before the new form exists. In this method it is
                // cleared only in the catch block.
                this.GlobalVariables.FloatieDisplaying = true;
                this.floatieUI = new FloatieUI();
                this.floatieUI.OnUpdateCellDataFromFlotie += new UpdateCellDataFromFlotie(floatieUI_OnUpdateCellDataFromFlotie);
                this.floatieUI.OnUpdateSelectedFlotieItem += new UpdateSelectedFlotieItem(floatieUI_OnUpdateSelectedFlotieItem);

                // Cell type chooses the input control. Dropdown maps to Dropdown, Checkbox to
                // Checkbox, and TextBox or any other type to Radiobutton.
                if (cellData.CellType == TemplateCellType.Dropdown)
                    userControl.OptionControlType = ControlType.Dropdown;
                else if (cellData.CellType == TemplateCellType.TextBox)
                    userControl.OptionControlType = ControlType.Radiobutton;
                else if (cellData.CellType == TemplateCellType.Checkbox)
                    userControl.OptionControlType = ControlType.Checkbox;
                else
                    userControl.OptionControlType = ControlType.Radiobutton;

                string floatieSummaryText = string.Empty;

                if (contentCtrl.Range.Text != null)
                {

                    // Placeholder prompts are shown verbatim. Other non-blank text is converted by
                    // GetValueFromTextRange, and blank or null text becomes an empty summary.
                    if (contentCtrl.Range.Text.IsStringContains("Choose all that apply") || contentCtrl.Range.Text.IsStringContains("Choose an item"))
                        floatieSummaryText = contentCtrl.Range.Text;
                    else if (contentCtrl.Range.Text.Trim().Length > 0)
                        floatieSummaryText = WordLibrary.GetValueFromTextRange(contentCtrl);
                    else
                        floatieSummaryText = "";
                }
                else
                {
                    floatieSummaryText = "";
                }
                userControl.ParentFlotieControl = (Control)this.floatieUI;
                userControl.RecommendedAnswer = cellData.RecommendedAnswer;
                userControl.WorkpaperInstanceId = WorkpaperInstanceId;
                userControl.BinderId = BinderId;
                userControl.TitleId = TitleId;
                userControl.TableId = tableId;
                userControl.RowId = rowID;
                userControl.CellId = cellDataBookMarkID;
                userControl.OptionList = cellData.ListData;
                // The default texts are handed over with the summary so the floatie can show and
                // reset values.
                this.floatieUI.AddControl(userControl, floatieSummaryText, cellData.DefaultText, cellData.DefaultText2, cellData.DefaultTextForReset);

                // When the DiagnosticGrid pane can take focus and its top edge, in the screen
                // rectangle given by RectangleToScreen, is above the floatie's bottom, the floatie
                // is moved up by its own height.
                if (
                    this.ActionsPane.Controls.ContainsKey("DiagnosticGrid")
                    && this.ActionsPane.Controls["DiagnosticGrid"].CanFocus)
                {
                    if (this.DiagnosticPaneController.RectangleToScreen(new Rectangle()
                    {
                        X = this.WorkPaperDocument.ActiveWindow.Left,
                        Y = this.WorkPaperDocument.ActiveWindow.Top,
                        Width = this.WorkPaperDocument.ActiveWindow.Width,
                        Height = this.WorkPaperDocument.ActiveWindow.Height
                    }).Top < top + floatieUI.Height)
                    {
                        top = top - floatieUI.Height;
                    }
                }

                floatieUI.Left = left;
                floatieUI.Top = top;
                floatieUI.ReferenceObject = contentCtrl;
                floatieUI.CellDataId = WordLibrary.GetCellDataIdFromCellControlTagName(contentCtrl.Tag);
                // With a window handle, the floatie becomes a child window and needs
                // window-relative coordinates. Without one, it is shown at the screen point
                // computed above.
                IntPtr hWnd = this.GetCurrentWindowHandle();
                if (hWnd != IntPtr.Zero)
                {
                    Rectangle workpaperWindowRect = new Rectangle();

                    GetWindowRect(hWnd, ref workpaperWindowRect);
                    // The new top is floatieUI.Top minus the Top value of the rectangle filled by
                    // GetWindowRect.
                    int newTop = floatieUI.Top - (workpaperWindowRect.Top);
                    int floatiRight = floatieUI.Left + floatieUI.Width;
                    // Example for the overflow branch: Left 100, Right 1100, floatie Left 900 and
                    // Width 300 give floatiRight 1200. Since 1300 > 1100, the difference is 100
                    // and left becomes 900-100-200 = 600. With floatie Left 500, 900 <= 1100, so
                    // left becomes 500-100 = 400.
                    if (floatiRight + workpaperWindowRect.Left > workpaperWindowRect.Right)
                    {
                        int tempDifference = floatiRight - workpaperWindowRect.Right;
                        left = left - tempDifference - (workpaperWindowRect.Left * 2);
                    }
                    else
                    {
                        left = left - workpaperWindowRect.Left;
                    }
                    GaldalinTrace.WriteLine(" * * * * * * * * * * *  * * * * * * * * * * * *  * * * *");
                    GaldalinTrace.WriteLine("    Floatie Left    :   " + floatieUI.Left);
                    GaldalinTrace.WriteLine("    Floatie Width   :   " + floatieUI.Width);
                    GaldalinTrace.WriteLine("    Floatie Right   :   " + (floatieUI.Left + floatieUI.Width));
                    GaldalinTrace.WriteLine("    Window Left     :   " + workpaperWindowRect.Left);
                    GaldalinTrace.WriteLine("    Window Width    :   " + workpaperWindowRect.Width);
                    GaldalinTrace.WriteLine("    Window Right    :   " + (workpaperWindowRect.Width + workpaperWindowRect.Left));
                    GaldalinTrace.WriteLine("  * * * * * * * * * * *  * * * * * * * * * * * *  * * * *");
                    floatieUI.Location = new Point(left, newTop);
                    // After SetParent, the Location set just above is read as relative to the
                    // workpaper window.
                    SetParent(floatieUI.Handle, hWnd);
                    this.m_FloatieOn = true;
                    floatieUI.Show();
                    floatieUI.Focus();
                    floatieUI.Select();

                    (userControl.Controls[0] as IFloatieControl).StopEvents = true;

                    userControl.Controls[0].Focus();
                    userControl.Controls[0].Select();

                    if (userControl.OptionControlType == ControlType.Radiobutton) // In case radio button is selected then have to set
                    {
                        foreach (Control control in userControl.Controls[0].Controls)
                        {
                            // Only the first option whose OptionData is selected but whose button
                            // is unchecked is checked. That button's events are also suppressed so
                            // the check is not taken as a user choice.
                            if (control is FloatieRadioButton && (control as FloatieRadioButton).OptionData.IsSelected && (control as FloatieRadioButton).Checked == false)
                            {
                                (control as FloatieRadioButton).StopEvents = true;
                                (control as FloatieRadioButton).Checked = true;
                                (control as FloatieRadioButton).StopEvents = false;
                                break;
                            }
                        }
                    }

                    (userControl.Controls[0] as IFloatieControl).StopEvents = false;
                }
                else
                {
                    // Without a parent window, the floatie is shown unparented at the computed
                    // coordinates, and no option is preselected.
                    floatieUI.Show();
                    floatieUI.Focus();
                    floatieUI.Select();
                }
            }
            catch (Exception)
            {
                // The flag is cleared so later code does not think a floatie is open. The original
                // exception then propagates to the caller.
                this.GlobalVariables.FloatieDisplaying = false;
                throw;
            }
        }

        /// <summary>
        /// Handler for the floatie's item-selection event. It records the chosen item type as
        /// LastSelectedFlotieItem in WorkpaperHelper's WorkPaperPreRefreshState, and traces
        /// failures without rethrowing.
        /// </summary>
        public void floatieUI_OnUpdateSelectedFlotieItem(FlotieItemType flotieItemType)
        {
            try
            {
                this.WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedFlotieItem = flotieItemType;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
    }
}
