/*
 * Provides the Word-side operations of a workpaper. These cover removing certain embedded OLE
 * shapes, checking and correcting saved state, tracing, removing protection, testing whether the
 * cursor position is editable, opening workpaper references, sign-off and mark-N/A commands,
 * refreshing a sign-off cell, deleting rows and picking the tip shown in the tip pane. Each
 * command first asks ClientServices to validate and only then commits, passing m_BinderID and
 * m_WorkpaperInstanceId so that the server works on this workpaper. UpdateSignOffData reads the
 * committed result back into the cell and into the WordTable model. Nearly every method traces
 * exceptions and then returns false or an empty string; EditAllowed and AllowInsert rethrow
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Office.Tools.Word;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.DataObjects;

namespace Galdalin.KnowledgeCoach.Word
{
    public sealed partial class WorkPaperDocument : IRefreshableWorkpaper
    {
        #region Worker methods

        /// <summary>
        /// Removes OLE control shapes whose class type contains "TRINSTGCLASS". A registry flag
        /// turns this on or off, and a failure on one shape only skips that shape.
        /// </summary>
        internal void DeleteUnwantedShapes()
        {
            // The timer's using block spans the whole body, so it is disposed on every exit path,
            // including when deletion is turned off.
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    // The default applies only when the "DeleteShape" value is absent or
                    // unreadable. For example, with no registry value, Version "16.0" gives true
                    // and Version "15.0" gives false.
                    bool deleteShape = RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, "DeleteShape", this.Application.Version.IsStringEqual("16.0") ? true : false);
                    GaldalinTrace.WriteLine("DeleteShape : " + deleteShape.ToString());
                    if (deleteShape)
                    {

                        // Shapes are deleted while a snapshot of this collection is enumerated; each shape
                        // has its own try so one failure does not stop the rest.
                        foreach (Microsoft.Office.Interop.Word.Shape shape in Document.Shapes.Cast<Microsoft.Office.Interop.Word.Shape>().ToList())
                        {
                            // Holds the shape type for the check below. When reading Type throws,
                            // the shape is treated as an OLE control so the class-type test still
                            // decides its fate.
                            MsoShapeType shapeType;
                            try
                            {
                                shapeType = shape.Type;
                            }
                            catch (Exception ex)
                            {
                                shapeType = MsoShapeType.msoOLEControlObject;
                                GaldalinTrace.WriteLine("Error Occurred in accessing the shape type !!!" + ex.Message);
                            }
                            if (shapeType == MsoShapeType.msoOLEControlObject)
                            {
                                // Starts empty so that a failed read below leaves "", which never
                                // contains the marker, and the shape is kept.
                                string classType = string.Empty;
                                try
                                {
                                    try
                                    {
                                        classType = shape.OLEFormat.ClassType;
                                        GaldalinTrace.WriteLine("Shape Class Type : " + classType);

                                    }
                                    catch (Exception ex)
                                    {
                                        GaldalinTrace.WriteLine("Error Occurred in accessing the shape CLASS Type !!!" + ex.Message);
                                    }
                                    // Trimming and upper-casing make the match case-insensitive
                                    // and tolerant of surrounding spaces, so a class type in any
                                    // letter case still matches.
                                    if (classType.Trim().ToUpper().Contains("TRINSTGCLASS"))
                                    {
                                        shape.Delete();
                                        GaldalinTrace.WriteLine("Shape Deleted..");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failed Delete, or a failed class-type comparison, is
                                    // traced and the loop moves on to the next shape.
                                    GaldalinTrace.WriteLine("Error Occurred in deleting the shape !!!" + ex.Message);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Catches failures outside the per-shape handling, such as reading the
                    // registry or the version, or building the shape list; none of them reach the
                    // caller.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Returns true while roll customizations exist and roll forward has not completed, meaning
        /// the workpaper is still pending customization. Otherwise, and after any exception, it
        /// returns false. showMessage only decides whether the user is told.
        /// </summary>
        internal bool CheckForCustomizationComplete(bool showMessage)
        {
            try
            {
                // Check if this is roll and WP has customizations
                if (m_HasRollCustomizations && (!m_RollForwardComplete))
                {
                    // The result does not depend on this flag; it only controls the message box.
                    if (showMessage)
                    {
                        // Show the message if required.
                        // Need to handle the case where roll customization was triggered by Doc Save.
                        // That would automatically result into a uncompleted 
                        if (FindWindowByCaption(IntPtr.Zero, ResourceHelper.GetString("Cntl_WpCustSummary")).ToInt32() != 0)
                        {
                            // Roll Customization window has not closed, perhaps due to Document save.
                            using (Form tempTopForm = new Form { TopMost = true })
                            {
                                // A temporary TopMost owner keeps the message above the still-open
                                // customization window. The using block disposes the owner when
                                // the box closes.
                                MessageBox.Show(tempTopForm, ResourceHelper.GetString("Msg_customization_notcomplete"),
                                                ResourceHelper.GetString("Msg_Caption_Text"),
                                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                        else
                        {
                            // With no summary window open, an ordinary unowned message box is
                            // enough.
                            MessageBox.Show(ResourceHelper.GetString("Msg_customization_notcomplete"),
                                                ResourceHelper.GetString("Msg_Caption_Text"),
                                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    // Returns true whether or not a message was shown.
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            // Reached only when an exception was caught above.
            return false;
        }

        /// <summary>
        /// For Smart Docs:
        /// 1) When the doc was saved, as opposed to when the doc is open, the InnerObject.Saved gets set to false incorrectly. And that leads to data loss!
        /// 2) Forcing the templates' .Saved property to true fixes the data loss in addendum adds
        /// 3) This fix is needed under the following circumstances:
        ///     - Startup: After startup, after opening a new Smart Doc, InnerObj.Saved will get set to false because of the Builder (template?) being open.
        ///                This was taken care of in OpenBasedOnTemplate() and InitializeBase()
        ///     - During doc life-cycle: Adding certain tables (or adding a large number of rows to certain tables) will force the change of Saved property.
        ///                              Hooking to AddinUpdatedContent(Microsoft.Office.Tools.Word.ContentItem contentItem) will detect the change of event.
        /// </summary>
        internal void ForceTemplatesToSavedTrue()
        {
            try
            {
                // Either template being unsaved triggers the reset, and then both templates are
                // set together.
                if ((!(ThisApplication.NormalTemplate.Saved)) || (!(((Template)this.AttachedTemplate).Saved)))
                {
                    GaldalinTrace.WriteLine("*** Forcing templates to Saved=true ***");

                    // Setting Saved to true marks the template as unchanged without writing it to
                    // disk, so Word treats it as clean.
                    ThisApplication.NormalTemplate.Saved = true;
                    ((Template)this.AttachedTemplate).Saved = true;
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Writes a block of document and application state to the trace. It has one try, so the
        /// first property that throws ends the dump; lines already written stay in the trace.
        /// </summary>
        internal void TraceWordStatus()
        {
            try
            {
                GaldalinTrace.WriteLine("     ***********************************************************");
                GaldalinTrace.WriteLine("     Workpaper : " + this.ActiveWindow.Caption);
                GaldalinTrace.WriteLine("     Name : " + this.Name);
                GaldalinTrace.WriteLine("     FullName : " + this.FullName);
                GaldalinTrace.WriteLine("     ReadOnly : " + this.ReadOnly.ToString());
                GaldalinTrace.WriteLine("     Saved : " + this.Saved.ToString());
                GaldalinTrace.WriteLine("     InnerObject.Saved : " + this.InnerObject.Saved.ToString());
                GaldalinTrace.WriteLine("     .");
                GaldalinTrace.WriteLine("     AttachedTemplate.FullName : " + ((Template)this.AttachedTemplate).FullName);
                GaldalinTrace.WriteLine("     AttachedTemplate.Saved : " + ((Template)this.AttachedTemplate).Saved.ToString());
                GaldalinTrace.WriteLine("     .");
                GaldalinTrace.WriteLine("     Application.NormalTemplate.FullName : " + ThisApplication.NormalTemplate.FullName);
                GaldalinTrace.WriteLine("     Application.NormalTemplate.Saved : " + ThisApplication.NormalTemplate.Saved.ToString());
                GaldalinTrace.WriteLine("     Application.DisplayAlerts : " + ThisApplication.DisplayAlerts.ToString());
                GaldalinTrace.WriteLine("     Application.ScreenUpdating : " + ThisApplication.ScreenUpdating.ToString());
                GaldalinTrace.WriteLine("     Application.UserName : " + ThisApplication.UserName);
                GaldalinTrace.WriteLine("     Application.Version : " + ThisApplication.Version);
                GaldalinTrace.WriteLine("     Application.Visible : " + ThisApplication.Visible.ToString());
                GaldalinTrace.WriteLine("     ***********************************************************");
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Delegates to WordLibrary with the Facade. Any failure is traced, so callers cannot tell
        /// whether protection was actually removed.
        /// </summary>
        internal void RemoveDocumentProtection()
        {
            try
            {
                WordLibrary.RemoveReadonlyProtection(this, Facade);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Edit is allowed only when the selection is not inside a table bookmark.
        /// </summary>
        private bool EditAllowed()
        {
            try
            {
                // True only when no table bookmark ID can be found among the bookmarks of the
                // active window's selection, whether the result is null or empty.
                return string.IsNullOrEmpty(WordLibrary.GetTableBookmarkIDFromSelection(this.ActiveWindow.Selection.Bookmarks));
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                // Rethrows after tracing so the caller still sees the failure. Through
                // AllowInsert, the same exception is traced twice.
                throw;
            }
        }

        /// <summary>
        /// Check if Edit is allowed at the current position in Word. This is
        /// needed so that we dont allow users to insert tips inside
        /// </summary>
        internal bool AllowInsert()
        {
            // Adds nothing beyond EditAllowed except a second trace of any exception; the
            // exception still propagates.
            try
            {
                return (EditAllowed());
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        /// <summary>
        /// Opens what a workpaper reference points to. Intralink references open through
        /// BinderServices, any other link type is treated as a URL, and a null or empty ID falls
        /// back to the binder-level open.
        /// </summary>
        internal void OpenWorkPaperReference(string wpRefID)
        {
            try
            {
                if (!string.IsNullOrEmpty(wpRefID))
                {
                    string tiID = this.m_WorkpaperInstanceId;
                    // Looks the reference up with this workpaper's binder and instance IDs; a null
                    // result is traced and nothing opens.
                    WorkpaperReferenceDetail wpRefDetail = ClientServices.GetWorkpaperReference(m_BinderID, tiID, wpRefID);

                    if (wpRefDetail != null)
                    {
                        // Only IntralinkReference opens inside the binder; every other
                        // ReferenceLinkType is sent to the browser through HelpManager.
                        if (wpRefDetail.ReferenceLinkType == ReferenceLinkType.IntralinkReference)
                        {
                            // The trace sits in its own try with an empty catch, so a failure
                            // while building or writing it cannot stop the reference from opening.
                            try
                            {
                                GaldalinTrace.WriteLine("Opening Work paper for Ref ID : " + wpRefID + " Ref Tag : " + wpRefDetail.WorkpaperReferenceTag);
                            }
                            catch
                            { }
                            // Opens the referenced workpaper using the binder, instance, title and
                            // reference IDs.
                            new BinderServices().OpenWorkpaperReference(m_BinderID, tiID, m_TitleID, wpRefID);
                        }
                        else
                        {
                            GaldalinTrace.WriteLine("Opening Arm Link for URL : " + wpRefDetail.Link);
                            // Hands the stored Link to HelpManager as a URL.
                            HelpManager.NavigateToURL(wpRefDetail.Link);
                        }
                    }
                    else
                    {
                        GaldalinTrace.WriteLine("No work paper reference detail found in the binder data store for refID :  " + wpRefID);
                    }
                }
                else
                {
                    //if the user clicks and if the reference is already deleted in the UI 
                    new BinderServices().OpenWorkpaperReference(m_BinderID);
                }

            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        #endregion Worker methods

        #region Commands

        /// <summary>
        /// Validates first. A non-empty validation result is a serialized ErrorInfo that is shown
        /// to the user, and the method then returns empty. Otherwise bFromSignOff chooses between
        /// SignOff and MarkNA.
        /// </summary>
        private string SignOff(string tableId, string rowID, string cellID, string strSignOffDate, bool bFromSignOff)
        {
            string messsage = string.Empty;

            try
            {
                // strSignOffDate reaches only this validation call. The commit below passes the
                // current date formatted by ToShortDateString, which follows the current culture.
                messsage = ClientServices.ValidateSignOff(m_BinderID, m_WorkpaperInstanceId, tableId, rowID, cellID, strSignOffDate, bFromSignOff);
                if (!string.IsNullOrEmpty(messsage))
                {
                    ErrorInfo errorInfo = new ErrorInfo();
                    errorInfo.DeSerialize(messsage);
                    // Shows the deserialized message with its own icon and an empty caption;
                    // nothing is committed in this case.
                    MessageBox.Show(errorInfo.ErrorMessage, "", MessageBoxButtons.OK, errorInfo.ErrorMessageIcon);
                }
                else
                {
                    // true commits a sign-off; false marks the cell N/A with the same IDs and date
                    // format.
                    if (bFromSignOff == true)
                        return ClientServices.SignOff(m_BinderID, m_WorkpaperInstanceId, tableId, rowID, cellID, System.DateTime.Now.ToShortDateString());
                    else
                        return ClientServices.MarkNA(m_BinderID, m_WorkpaperInstanceId, tableId, rowID, cellID, System.DateTime.Now.ToShortDateString());
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            // Returned when validation fails or any call throws, so an empty result means this
            // method committed nothing.
            return string.Empty;
        }

        /// <summary>
        /// Removes a sign-off only after server validation passes and the user answers Yes. A
        /// validation error, a No answer or an exception all return empty.
        /// </summary>
        private string RemoveSignOff(string tableId, string rowID, string cellID)
        {
            try
            {
                string validationMessage = ClientServices.ValidateRemoveSignOff(m_BinderID, m_WorkpaperInstanceId, tableId, rowID, cellID);
                if (!string.IsNullOrEmpty(validationMessage))
                {
                    ErrorInfo errorInfo = new ErrorInfo();

                    // The validation string is a serialized ErrorInfo; its message and icon drive
                    // the box below.
                    errorInfo.DeSerialize(validationMessage);

                    MessageBox.Show(errorInfo.ErrorMessage, ResourceHelper.GetString("Msg_Caption_Text"),
                                    MessageBoxButtons.OK, errorInfo.ErrorMessageIcon);
                }
                else if (MessageBox.Show(ResourceHelper.GetString("Msg_SignOffDeletion"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    // Reached only after a Yes; the server's result is returned to the caller
                    // unchanged.
                    return ClientServices.RemoveSignOff(m_BinderID, m_WorkpaperInstanceId, tableId, rowID, cellID);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return string.Empty;
        }
        #endregion Commands

        #region Signoff related Methods

        /// <summary>
        /// Refreshes one sign-off cell. It finds the row bookmark by name, finds the content
        /// control tagged with the cell ID, unlocks the controls in that table cell, writes the
        /// server's sign-off text, updates the WordTable model, then restores the lock states. An
        /// empty cell ID does nothing.
        /// </summary>
        private void UpdateSignOffData(string tableID, string rowID, string selectedRowBookMarkID, string strSignOffCellID)
        {
            try
            {
                if (!string.IsNullOrEmpty(strSignOffCellID))
                {
                    // Finds the row's bookmark by its name; a missing bookmark skips the refresh.
                    Microsoft.Office.Interop.Word.Bookmark rowBookmark = WordLibrary.GetBookmarkbyName(this.Bookmarks, selectedRowBookMarkID);
                    if (rowBookmark != null)
                    {
                        // Searches only the content controls inside the row bookmark's range,
                        // matching on the tag.
                        Microsoft.Office.Interop.Word.ContentControl cell = WordLibrary.GetContentControlByTag(rowBookmark.Range.ContentControls, strSignOffCellID);

                        // Captures each control's lock state while unlocking them, so the same
                        // list can restore them afterwards; locked controls would reject the new
                        // text.
                        List<ControlLockState> list = WordLibrary.UnlockContentControlInRange(cell.Range.Cells[1].Range);

                        if (cell != null)
                        {
                            // The fetched text is kept in m_lastContentControlText, so it stays
                            // available after this call, and is written both to the document and
                            // to the table model.
                            this.m_lastContentControlText = ClientServices.GetSignOffData(this.BinderId, this.WorkpaperInstanceId, tableID, rowID, strSignOffCellID);
                            WordLibrary.SetText(cell.Range, m_lastContentControlText);
                            ((WordTable)this.SelectedElement).UpdateCellText(m_selectedRowBookmarkID, strSignOffCellID, this.m_lastContentControlText, false);
                        }
                        // Restores the lock states over the same cell range that was unlocked
                        // above.
                        WordLibrary.RestoreControlStateInRange(cell.Range.Cells[1].Range, list);
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        #endregion Signoff related Methods

        #region Screen Refresh Methods

        /// <summary>
        /// Suspend Word Screen Updates
        /// </summary>
        private void SuspendWordScreenRefresh()
        {
            // Call this together with ResumeWordScreenRefresh. Until Resume runs, Word does not
            // repaint.
            Application.ScreenUpdating = false;
        }

        /// <summary>
        /// Resume Word Screen Updates
        /// </summary>

        private void ResumeWordScreenRefresh()
        {
            // Re-enables repainting after SuspendWordScreenRefresh.
            Application.ScreenUpdating = true;
        }

        #endregion

        #region Host Controls

        /// <summary>
        /// Deletes the Row by passing the unique Row ID.
        /// </summary>
        private void DeleteRowById(string strSelectedRowID)
        {
            try
            {
                string tableID = string.Empty;
                string rowID = string.Empty;
                // The table ID comes from the current selection, but the row that gets deleted is
                // the strSelectedRowID argument.
                WordLibrary.GetSelectedItemIds(this.Application.Selection, ref tableID, ref rowID);

                // Needs both a workpaper instance and a table at the selection; otherwise nothing
                // is asked and nothing is deleted.
                if (!string.IsNullOrEmpty(this.m_WorkpaperInstanceId) && !string.IsNullOrEmpty(tableID))
                {
                    // Answering No returns before the server call; any other answer goes on to
                    // delete.
                    if (MessageBox.Show(ResourceHelper.GetString("Msg_Delete_Row"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                        return;

                    // Only the server-side delete happens here; nothing in this method changes the
                    // Word document.
                    ClientServices.DeleteRow(this.m_BinderID, this.m_WorkpaperInstanceId, tableID, strSelectedRowID);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        #region Tips
        /// <summary>
        /// This method am ShowTipPane wrapper to detect tip type and call the approprite tip to show
        /// </summary>
        private void ShowTipPane(Microsoft.Office.Interop.Word.ContentControl control)
        {
            // Chooses one tip source by priority: a tip bookmark in the selection, then a
            // paragraph bookmark, then the selected cell's data, then the table behind the
            // control. ShowTips runs whatever the outcome, even with an empty source.
            try
            {

                string tipSource = string.Empty;
                string paraID = string.Empty;

                string strWordTableId = string.Empty;
                string strTipExpInfo = string.Empty;
                string strContentInfo = string.Empty;

                string selTipControlId = string.Empty;
                string selParagraphID = string.Empty;
                string selectedRowID = string.Empty;

                // Fills the table, row and paragraph IDs from the selection; cell data for them is
                // fetched before any branch is chosen.
                WordLibrary.GetSelectedElementIDS(this.Application.Selection, Facade, out strWordTableId, out selectedRowID, out selParagraphID);

                CellData cell = ClientServices.GetCellData(this.m_BinderID, this.m_WorkpaperInstanceId, strWordTableId, selectedRowID, selParagraphID);

                if (Application.Selection != null)
                {
                    // Tip and paragraph bookmark names come from the selection's bookmarks; an
                    // empty result means that element is not selected.
                    selTipControlId = WordLibrary.GetElementIDFromSelection(Application.Selection.Bookmarks, UIElementType.Tip);
                    paraID = WordLibrary.GetElementIDFromSelection(Application.Selection.Bookmarks, UIElementType.Paragraph);
                }

                // The content and rule expressions are fetched for every branch, because ShowTips
                // always receives them.
                strContentInfo = ClientServices.GetContentInfoExpression(this.m_BinderID, this.m_WorkpaperInstanceId);

                strTipExpInfo = ClientServices.GetRuleInfoExpression(m_BinderID, m_WorkpaperInstanceId, strWordTableId, selectedRowID);
                if (!string.IsNullOrEmpty(selTipControlId))
                {
                    // Tip
                    string tipID = WordLibrary.GetUIElementIdFromBookmarkName(selTipControlId, UIElementType.Tip);
                    // Uses the tip ID taken from the tip bookmark name.
                    tipSource = ClientServices.GetTipData(this.m_BinderID, this.m_WorkpaperInstanceId, tipID);
                }
                else if (!string.IsNullOrEmpty(paraID))
                {
                    // Paragraph
                    string selParaID = WordLibrary.GetUIElementIdFromBookmarkName(paraID, UIElementType.Paragraph);
                    tipSource = ClientServices.GetTipData(this.m_BinderID, this.m_WorkpaperInstanceId, selParaID);
                    // A paragraph with no tip of its own falls back to its governing tip from the
                    // paragraph data.
                    if (string.IsNullOrEmpty(tipSource))
                    {
                        //If there is no Tip get the Governing Tip of the Paragraph
                        GenericData genericData = ClientServices.GetParagraphData(m_BinderID, m_WorkpaperInstanceId, selParaID);
                        tipSource = genericData.TipSource;
                    }
                }
                else if (cell != null)
                {
                    if (control != null)
                    {
                        // Reads the region info from the control's tag and passes its ID, with the
                        // control, to GetSelectedCellDataTokenForDrillDown before the cell's tip
                        // is used.
                        RegionTypeInfo pictureRegionInfo = WordLibrary.GetPictureRegionInfo(control.Tag);
                        string rpTabID = pictureRegionInfo.ID;
                        GetSelectedCellDataTokenForDrillDown(control, rpTabID);
                    }

                    tipSource = cell.TipSource;
                }
                else if (control != null)
                {
                    //Case where nothing was selected. The tip for the table must be displayed.
                    object count = 1;

                    // With count 1, Previous returns the paragraph immediately before the
                    // control's first paragraph.
                    Paragraph paragraph = control.Range.Paragraphs[1].Previous(ref count); // the @@2 paragraph - that includes the table bookmark
                    // Get the Table bookmarkID and parse it to get the actual Clientelement or Workpaper element ID.
                    string tableID = WordLibrary.TableBookmarkID(paragraph.Range);
                    string tabid = WordLibrary.GetUIElementIdFromBookmarkName(tableID, UIElementType.Table);
                    // Accepts the table tip only when the control's tag contains the table ID;
                    // otherwise tipSource stays empty.
                    if (control.Tag.IsStringContains(tabid)) // displaying Tip for other controls somehow picks up the previous table bookmark - this extra if allows us to rely on simple logic.
                    {
                        tipSource = ClientServices.GetTipData(this.m_BinderID, this.m_WorkpaperInstanceId, tabid);
                    }
                }

                // Always shows tips with category None, then resets m_preveSelectedTipCategory to
                // match.
                ShowTips(tipSource, strTipExpInfo, strContentInfo, TipCategory.None);
                m_preveSelectedTipCategory = TipCategory.None;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        #endregion Tips

        #endregion Host Controls
    }
}
