/*
 * Drives the Word-side user interface of a workpaper for FacadeWord. It covers choosing answers
 * with the floatie in table cells, tailoring-change warnings, table template lookup, drill-down
 * token fetching, rolled-forward comments, the diagnostics pane, rolled-forward indicator view
 * toggles, sign-offs and program step ribbon actions. Many commands first read the current Word
 * selection through WordLibrary to get table, row and cell ids, then act on the matching content
 * control or call ClientServices. In the floatie flow, DisplayFloatie marks earlier answers and
 * opens the floatie; on close, floatieUI_OnUpdateCellDataFromFlotie passes the answer to
 * ProcessFloatieAnswer, which may raise a tailoring warning, writes the cell and discards
 * floatieUI. State shared between calls lives in fields such as m_CellData and floatieUI and in
 * GlobalVariables flags, and content controls are unlocked before edits and their recorded lock
 * states restored afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlTypes;
using System.Linq;


using Word = Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Tools.Word;
using Galdalin.KnowledgeCoach.Word;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;

using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.Interface;

using Galdalin;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Galdalin.KnowledgeCoach.Word.UI.CustomForms;
using Galdalin.KnowledgeCoach.Word.UI.CustomForms.License;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface.Subscription;

namespace Galdalin.KnowledgeCoach.VstoFacade
{
	public partial class FacadeWord : IWorkpaperUI, IWorkPaperData, IWordCallback, IRefreshableWorkpaper, IWorkpaper {

		#region IWorkpaperUI public functions and properties implementation

		/// <summary>
		/// Runs when the floatie closes and does nothing unless FloatieDisplaying is set. The key,
		/// target control and answer are read from floatieUI before ProcessFloatieAnswer runs,
		/// because that call sets floatieUI to null in its finally block; after it only
		/// selectedControl and keyData are used. Exceptions are traced and rethrown, and the
		/// finally block clears both floatie flags on every path.
		/// </summary>
		public void floatieUI_OnUpdateCellDataFromFlotie(string cellId, OptionDataList optionList, string commentText, object referenceObject)
		{
			try
			{
				if (GlobalVariables.FloatieDisplaying)
				{

                    // SelectedKey is the key that closed the floatie; 0 is Keys.None, which later
                    // skips the move to another cell.
                    Keys keyData = (Keys)(floatieUI == null ? 0 : floatieUI.SelectedKey);

					Microsoft.Office.Interop.Word.ContentControl selectedControl = (Microsoft.Office.Interop.Word.ContentControl)floatieUI.ReferenceObject;
					string selectedText = floatieUI.SelectedAnswer;

					// Unlocks the content controls in the cell holding the control so the answer
					// can be written; the returned lock states are reapplied by
					// RestoreControlStateInRange after the switch.
					List<ControlLockState> deletedControls = WordLibrary.UnlockContentControlInRange(selectedControl.Range.Cells[1].Range);

					switch (keyData)
					{
						case Keys.Escape:
						// In the Keys enum Tab equals LButton | Back, so this case is Shift+Tab;
						// like Escape it leaves the cell text unchanged.
						case Keys.LButton | Keys.Back | Keys.Shift:
							break;
						default:   // Floatie closed w/ answer
							ProcessFloatieAnswer(selectedControl, selectedText);
							// ProcessFloatieAnswer clears ProcessKeyboardShortcut when a tailored
							// answer changed; then the key is not replayed, the cell is reselected
							// instead and the flag is set back to true for the next floatie.
							if (GlobalVariables.ProcessKeyboardShortcut)
							{
								WordLibrary.ProcessKeyboardShortCuts(selectedControl, keyData);
							}
							else
							{
								selectedControl.Range.Cells[1].Range.Select();
								GlobalVariables.ProcessKeyboardShortcut = true;
							}
							break;
					}

					WordLibrary.RestoreControlStateInRange(selectedControl.Range.Cells[1].Range, deletedControls);


					GlobalVariables.FloatieDisplaying = false;
					// Jump to next cell if enter, tab, back-tab
					if (keyData != Keys.None)
					{
						// Every key other than Shift+Tab moves forward, and Shift+Tab moves back;
						// Escape also moves forward, since only Keys.None skips the move.
						bool tab = keyData != (Keys.LButton | Keys.Back | Keys.Shift);
						WordLibrary.FocusToNextTableField(selectedControl, tab);
					}

				}
			}
			catch (Exception err)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
				throw (err);
			}
			finally
			{
				//Need to turn off the display of Floatie for certain scenarios
				GlobalVariables.FloatieDisplaying = false;

                // Reset so the next floatie close can raise the tailoring warning again.
                GlobalVariables.IsFloatieWarningMsgShowing = false;
            }
		}

		/// <summary>
		/// Event for floatie's FloatieLinkClicked which gets triggered when FloatieLinkLabel LinkRuleExpression gets clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void frmTailoringQuestionChangeNotification_FloatieLinkClicked(object sender, FloatieLinkLabelLinkClickedEventArgs e)
		{
			// Failures while showing the rule expression are traced and not rethrown into the
			// dialog's link click event.
			try
			{
				GetRuleInfoExpression();
			}
			catch (Exception ex)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// This function is used to check formats for the Title Local changes are allowed for.
		/// For the time being the following changes are allowed:
		/// Lor Title, Company Name Document Version, Window title.
		/// </summary>
		/// <param name="riskType"></param>
		/// <returns>True if in valid title state</returns>
		public bool CheckForValidTitle(RiskType riskType)
		{
			using (new FunctionTimer())
			{
				try
				{
					// With no m_TitleData every risk type passes. RiskType.None needs a Lor title,
					// AcceptTitle and CancelOut need a Risk title, and on a mismatch the user is
					// told and false is returned. Any other RiskType passes, and any exception
					// yields false.
					if (m_TitleData != null)
					{
						switch (riskType)
						{
							case RiskType.None:
								if (m_TitleData.Type != TitleType.Lor)
								{
									MessageBox.Show(ResourceHelper.GetString("Msg_AccessRiskPane"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK,
												MessageBoxIcon.Information);
									return false;
								}
								break;
							case RiskType.AcceptTitle:
							case RiskType.CancelOut:
								if (m_TitleData.Type != TitleType.Risk)
								{
									MessageBox.Show(ResourceHelper.GetString("Msg_AccessRiskPane"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK,
												MessageBoxIcon.Information);
									return false;
								}
								break;
						}
					}
				}
				catch (Exception err)
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
					return false;
				}

				return true;
			}
		}
		/// <summary>
		/// Finds the table template whose ElementId matches the table id of the current Word
		/// selection. When CachedData exists but the definition has not been loaded yet, it is
		/// fetched from WordProcessingLibrary and kept in WorkpaperDefinitionWithData for later
		/// calls. Ids compare after Trim and ToUpper, so an ElementId " t1 " matches a selected
		/// table id "T1". Returns null when there is no cached data, no templates, no match or an
		/// exception.
		/// </summary>
		public BaseTableTemplate GetSelectedTableTemplate()
		{
			try
			{
				BaseTableTemplate selectedTableTemplate = null;
				if (CachedData != null)
				{
					if (WorkpaperDefinitionWithData == null)
						WorkpaperDefinitionWithData = WordProcessingLibrary.GetDataForWorkpaperRefresh(this);

					if (WorkpaperDefinitionWithData.ElementTemplates != null && WorkpaperDefinitionWithData.ElementTemplates.Count > 0)
					{
						string strTableID = string.Empty;
						string strRowID = string.Empty;

						WordLibrary.GetSelectedItemIds(WorkPaperDocument.Application.Selection, ref strTableID, ref strRowID);

						foreach (BaseElementTemplate template in WorkpaperDefinitionWithData.ElementTemplates)
						{
							// The as cast yields null for templates that are not tables, and those
							// are skipped.
							selectedTableTemplate = template as BaseTableTemplate;
							if (selectedTableTemplate != null)
							{
								WordLibrary.GetSelectedItemIds(WorkPaperDocument.Application.Selection, ref strTableID, ref strRowID);
								if (template.ElementId.ToString().Trim().ToUpper() == strTableID.Trim().ToUpper())
								{
									return selectedTableTemplate;
								}
							}
						}
					}
				}
			}
			catch (Exception err)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
			}

			return null;
		}

		/// <summary>
		/// Only tokens lacking CellRegionAction or its ActionData are fetched from the service. The
		/// request uses the table, row and cell ids stored in
		/// GlobalVariables.CellDataElementSelectionIDs together with the token's own id.
		/// </summary>
		public CellDataToken FetchOnDemandTokenIfRequired(CellDataToken cellDataToken)
		{
			try
			{
				string id = string.Empty;

				CelldataTokenResponse resp = null;
				if (cellDataToken.CellRegionAction == null ||
					cellDataToken.CellRegionAction.ActionData == null)
				{
					id = cellDataToken.Id;
					//If action data is requested, call on demand only
					resp = ClientServices.GetDrillDownDetail(BinderId, WorkpaperInstanceId, GlobalVariables.CellDataElementSelectionIDs.TableID, GlobalVariables.CellDataElementSelectionIDs.RowID, GlobalVariables.CellDataElementSelectionIDs.CellID, id);
					// When the service reports DrillDownRequired, the document is drilled into
					// first and the same request is sent once more; the second response is used
					// whatever its status.
					if (resp != null && resp.DrillDownStatus == DrillDownStatus.DrillDownRequired)
					{
						WordLibrary.GetDocumentToDrillDown(this, resp.ResponseValue);
						resp = ClientServices.GetDrillDownDetail(BinderId, WorkpaperInstanceId, GlobalVariables.CellDataElementSelectionIDs.TableID, GlobalVariables.CellDataElementSelectionIDs.RowID, GlobalVariables.CellDataElementSelectionIDs.CellID, id);

					}
					return resp.CellDataToken;
				}
			}
			catch (Exception err)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
			}

			// Reached for tokens that already carry action data and after a traced exception,
			// returning the input token unchanged.
			return cellDataToken;
		}



		/// <summary>
		/// Adds a Word comment for each resolved rolled-forward item that has comment text,
		/// anchored on that row's bookmark. The bookmark name comes from the item's element id and
		/// the ItemIndexNumber of its table template, looked up in elements by item.TableID and
		/// cast to WorkpaperTable. Rows whose bookmark is not found are skipped. An exception ends
		/// the loop and is traced, so later items get no comment.
		/// </summary>
		public void RefreshRFState(WorkpaperElementList elements)
		{
			try
			{
				string CommentBookmarkName = string.Empty;
				Microsoft.Office.Interop.Word.Bookmark CommentBookmark = null;
				object referenceToRange = null;
				string referenceText = string.Empty;

				if (ResolvedRolledForwardItemList != null && ResolvedRolledForwardItemList.Count > 0)
				{
					foreach (Galdalin.KnowledgeCoach.Interface.RolledForwardItemInfo item in ResolvedRolledForwardItemList)
					{
						if (!string.IsNullOrEmpty(item.Comments))
						{
							CommentBookmarkName = WordLibrary.GetBookmarkNameFromUIElementId(item.ElementId, UIElementType.Row, ((WorkpaperTable)elements[item.TableID]).TableTemplate.ItemIndexNumber);
							CommentBookmark = WordLibrary.GetBookmarkbyName(WorkPaperDocument.Bookmarks, CommentBookmarkName);
							if (CommentBookmark != null)
							{
								// The bookmark range is unlocked for the insert and its recorded
								// control states are reapplied right after the comment is added.
								List<ControlLockState> deletedControls = WordLibrary.UnlockContentControlInRange(CommentBookmark.Range);
								referenceText = item.Comments;
								// Comments.Add takes the comment text as a by-ref object, so the
								// string is passed through referenceToRange.
								referenceToRange = referenceText;
								WorkPaperDocument.Comments.Add(CommentBookmark.Range, ref referenceToRange);
								WordLibrary.RestoreControlStateInRange(CommentBookmark.Range, deletedControls);
							}
						}
					}																																																			   
				}
			}
			catch (Exception err)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
			}
		}

		#endregion

		#region Ribbon Menu functions

		#region WordWorkpaperProcessor

		/// <summary>
		/// Returns false only when the selection resolves to both a table bookmark id and a cell
		/// id; a null selection, or one with only one of them, returns true.
		/// </summary>
		public bool GetEnabledForWordObjectInserts()
		{
			ElementSelection selection = WordLibrary.GetElementSelectionIDs(this.WorkPaperDocument.Application.Selection, this);
			//if both a table and a cell are selected no insertion should happen
			if (selection != null && !string.IsNullOrEmpty(selection.TableBookMarkID) && !string.IsNullOrEmpty(selection.CellID))
				return false;
			return true;
		}

		#endregion


		#region Floatie functions

		/// <summary>
		/// A set doNotShowFloatie suppresses exactly one call and is then cleared. Otherwise the
		/// text last read from the content control is split on ';', and each m_CellData option
		/// whose trimmed, upper-cased text equals a trimmed, upper-cased part is marked selected;
		/// "Yes; N/A" marks options "YES" and "n/a ". The cell's controls are then unlocked, and
		/// the floatie is shown only if the Floatie licence check passes.
		/// </summary>
		public void DisplayFloatie(Microsoft.Office.Interop.Word.ContentControl contentControl)
		{
			if (doNotShowFloatie)
			{
				doNotShowFloatie = false;
				return;
			}
			try
			{
				char[] charArray = new char[] { ';' };
				if (!string.IsNullOrEmpty(m_lastContentControlText))
				{
					string[] arrSelectedAnswers = m_lastContentControlText.Split(charArray);
					if (arrSelectedAnswers != null && arrSelectedAnswers.Length > 0)
					{
						foreach (OptionData data in m_CellData.ListData)
						{
							if (Array.Find(arrSelectedAnswers, (string value) =>
                                {
                                    return value.Trim().ToUpper() == data.Text.Trim().ToUpper();
                                }) != null)
							{
								data.IsSelected = true;
							}
						}
					}
				}

				List<ControlLockState> deletedControls = WordLibrary.UnlockContentControlInRange(contentControl.Range.Cells[1].Range);

				if (Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.Floatie, true))
				{
					DisplayFloatie(m_CellData, contentControl);

				}

			}
			catch (Exception err)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
			}
		}

		/// <summary>
		/// Used to display the floatie UI when a cell text is tailored or if no changes were done
		/// and the user refreshes the document.
		/// </summary>
		/// <param name="selectedControl"></param>
		public void ProcessFloatieAnswer(Microsoft.Office.Interop.Word.ContentControl selectedControl, string selectedAnswerText)
		{
			try
			{
				// The cell id comes from the control's tag and the row and table ids from its
				// enclosing elements; all three are handed to the tailoring notification dialog.
				string cellID = WordLibrary.GetCellDataIdFromCellControlTagName(selectedControl.Tag);
				string rowID = WordLibrary.GetSelectedElementId(selectedControl, UIElementType.Row);
				string tableID = WordLibrary.GetSelectedElementId(selectedControl, UIElementType.Table);

				//Need to see if the CellData is Tailored.
				if (m_CellData != null)
				{
					// Without a notification requirement, or without m_CellData at all, the
					// selected answer is written straight into the control.
					if (m_CellData.ShowNotification)
					{
						string oldValue = floatieUI.PreviousAnswer;
						string newValue = floatieUI.SelectedAnswer;
						if (!string.IsNullOrEmpty(oldValue))
						{
							// Both answers are normalised before comparing: trimmed, then
							// semicolons, carriage returns, char 11 (Word's manual line break) and
							// spaces removed. For example "Yes; No\r" and "YesNo" count as equal,
							// so formatting-only differences raise no warning.
							oldValue = oldValue.Trim();
							oldValue = oldValue.Replace(";", string.Empty);
							oldValue = oldValue.Replace("\r", string.Empty);
							oldValue = oldValue.Replace(((char)(11)).ToString(), string.Empty);
							oldValue = oldValue.Replace(" ", string.Empty);
						}

						if (!string.IsNullOrEmpty(newValue))
						{
							newValue = newValue.Trim();
							newValue = newValue.Replace(";", string.Empty);
							newValue = newValue.Replace("\r", string.Empty);
							newValue = newValue.Replace(((char)(11)).ToString(), string.Empty);
							newValue = newValue.Replace(" ", string.Empty);
						}

						if(!oldValue.IsStringEqual(newValue))
						{
							// Cleared so the close handler reselects the cell instead of replaying
							// the closing key after the dialog.
							GlobalVariables.ProcessKeyboardShortcut = false;

							// If a warning is already flagged as showing, the flag is cleared and
							// the cell is not written at all.
							if (!GlobalVariables.IsFloatieWarningMsgShowing)
							{
								GlobalVariables.IsFloatieWarningMsgShowing = true;

								TailoringChangeNotification frmTailoringQuestionChangeNotification = new TailoringChangeNotification();
								frmTailoringQuestionChangeNotification.FloatieLinkClicked += new FloatieLinkClickHandler(frmTailoringQuestionChangeNotification_FloatieLinkClicked);
								frmTailoringQuestionChangeNotification.TableId = tableID;
								frmTailoringQuestionChangeNotification.RowId = rowID;
								frmTailoringQuestionChangeNotification.CellId = cellID;
								frmTailoringQuestionChangeNotification.Left = Screen.GetBounds(frmTailoringQuestionChangeNotification).Left;
								frmTailoringQuestionChangeNotification.StartPosition = FormStartPosition.CenterScreen;

								floatieUI.OnUpdateRaised = true;

								// Yes writes the new answer; any other dialog result writes
								// floatieUI.PreviousAnswer back into the cell.
								if (frmTailoringQuestionChangeNotification.ShowDialog() == DialogResult.Yes)
								{
									WordLibrary.SetValueToTextRange(selectedControl, this, selectedAnswerText);
								}
								else
								{
									WordLibrary.SetValueToTextRange(selectedControl, this, floatieUI.PreviousAnswer);
								}
							}
							else
							{
								GlobalVariables.IsFloatieWarningMsgShowing = false;
							}
						}
					}
					else
					{
						WordLibrary.SetValueToTextRange(selectedControl, this, selectedAnswerText);
					}
				}
				else
				{
					WordLibrary.SetValueToTextRange(selectedControl, this, selectedAnswerText);
				}
			}
			catch (System.Exception err)
			{
				throw (err);
			}
			finally
			{
				// Runs on every path, including rethrown errors: the floatie is closed and the
				// reference dropped, so floatieUI is null once this method returns.
				floatieUI.HandleFloatieClose();
				floatieUI = null;
			}
		}

		#endregion

		#region Tailoring functions

		/// <summary>
		/// Used to Show If Question Expression to user
		/// </summary>
		public void GetAnswerEffectInfoExpression()
		{
			try
			{
				// Both tailoring tip commands share GetAllExpressionAndShowTips and differ only in
				// the TipCategory passed; errors are traced, not rethrown.
				GetAllExpressionAndShowTips(TipCategory.IfExpression);
			}
			catch (Exception err)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
			}
		}

		/// <summary>
		/// Used to Show If Rule Question Expression to user
		/// </summary>
		public void GetContentUpdateInfoExpression()
		{
			try
			{
				GetAllExpressionAndShowTips(TipCategory.ContentChange);
			}
			catch (Exception err)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
			}
		}

		public void ShowHideTipsPane()
		{
			try
			{
				ShowTipPane(null);
			}
			catch (Exception err)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
				// Unlike the two tip commands above, errors here are rethrown after tracing.
				throw;
			}
		}
		#endregion

		#region Diagnostics functions

		/// <summary>
		/// This function locates a diagnsotic in the diag pane based on TableID, RowID and CellId.
		/// If a diagnositc is not found in a certain cell (Current scenario) it is simply deselected.
		/// May have to handle the case if a Diagnostic needs to be tied to a certain cell after 
		/// close and re-open of a workpaper.
		/// </summary>
		public void LocateDiagnosticsInGrid()
		{
			using (new FunctionTimer())
			{
				try
				{
					//We need to handle the Diag pane events to simulate the Frmsummarypane LolocateDiagnostic events as below 
					if (IsDiagnosticCell() && previousSelectedCellData != null)
					{
						string TableId = string.Empty;
						string RowId = string.Empty;

						WordLibrary.GetSelectedItemIds(WorkPaperDocument.Application.Selection, ref TableId, ref RowId);

						// The diagnostic add-in is registered on first use, here and in
						// ShowDiagnosticsPane, before DiagnosticPaneController is used.
						if (!bDiagnosticAddinRegistered)
						{
							RegisterDocumentInDiagnosticAddin();
						}
						
						// The lookup uses the selection's table and row ids with the id of
						// previousSelectedCellData, which the guard above requires to be non-null.
						DiagnosticPaneController.LocateDiagnostic(TableId, RowId, previousSelectedCellData.Id);
						DiagnosticPaneController.ShowActonPane(bDiagnosticStartBottom);
						// bDiagnosticStartBottom applies to a single opening and is cleared once
						// the pane is shown.
						bDiagnosticStartBottom = false;
					}
				}
				catch (Exception err)
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
					throw;
				}
			}
		}

		/// <summary>
		/// This method is used to Delete a diagnostic in the Diag pane based on the selected Diagnostic 
		/// summary row in the document.
		/// </summary>
		public void DeleteDiagnosticInPane()
		{
			try
			{
				if (DiagnosticPaneController != null)
				{
					if (DiagnosticPaneController.HasAnySelectedDiagnostics())
					{
						// After deleting, the workpaper is refreshed and, when a dispatcher
						// exists, the summary delete is announced with the document's folder path.
						DiagnosticPaneController.DeleteDiagnosticSelected();
						OnWorkpaperRefreshReceivedCall();
						if (m_notificationDiagnosticDispatcher != null)
						{
							m_notificationDiagnosticDispatcher.NotifyDiagnosticSummaryDelete(WorkPaperDocument.Path);
						}
					}
					else
					{
						// The same invalid-function message is shown when no diagnostic is
						// selected and when no pane controller exists.
						MessageBox.Show(ResourceHelper.GetString("Msg_invalid_function"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				else
				{
					MessageBox.Show(ResourceHelper.GetString("Msg_invalid_function"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception err)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
			}
		}

		/// <summary>
		/// This method is used to toggle the Diag pane visibility. If a user selects a cell any diagnostics in that
		/// cell is located.
		/// </summary>
		public void ShowDiagnosticsPane()
		{
			using (new FunctionTimer())
			{
				try
				{
					if (!bDiagnosticAddinRegistered)
					{
						RegisterDocumentInDiagnosticAddin();
					}

					DiagnosticPaneController.ToggleDiagnosticGridPane(this.bDiagnosticStartBottom);
					bDiagnosticStartBottom = false; // Open at top if not telling tab to start bottom.
				}
				catch (Exception err)
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
				}	
			}
		}



		#endregion

		#region View RF Indicators functions

		/// <summary>
		/// Used to set the present document Rolled Forward Indicator mode to Reset State.
		/// </summary>
		/// <param name="show"></param>
		public void SetResetViewResponses(bool show)
{
using (new FunctionTimer(show.ToString()))
{
try
{
	// A true result from CheckForCustomizationComplete(true) ends the command before anything is
	// read or sent.
	if (CheckForCustomizationComplete(true))
	{
		return;
	}

	string TableId = string.Empty;
	string RowId = string.Empty;

	WordLibrary.GetSelectedItemIds(WorkPaperDocument.Application.Selection, ref TableId, ref RowId);

   
	// The table id from the selection only checks that a table is selected; the request itself
	// sends SelectedTableId and the view state from GetSelectedTableRFViewState.
	if (string.IsNullOrEmpty(TableId))
	{
		MessageBox.Show(ResourceHelper.GetString("Msg_ViewRFindicator_Validation"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Information);
		return;
	}

	TableRFSettingsViewState viewState = GetSelectedTableRFViewState();
	
	// Only the reset flag changes; the keep flag is sent back as it stood, so the service always
	// receives both flags.
	viewState.IsShowingResetSettings = show;

	ClientServices.SetViewResponses(BinderId, WorkpaperInstanceId, SelectedTableId, viewState.IsShowingKeepSettings, viewState.IsShowingResetSettings);


	this.WorkpaperHelper.WorkPaperPreRefreshState.PrerefreshSelectionRequired = false;

}
catch (Exception err)
{
			Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
}
}
		}
		/// <summary>
		/// Used to set the present document Rolled Forward Indicator mode to Keep State.
		/// </summary>
		/// <param name="show"></param>
		public void SetKeepViewResponses(bool show)
		{
using (new FunctionTimer(show.ToString()))
{
try
{
	if (CheckForCustomizationComplete(true))
	{
		return;
	}


	string TableId = string.Empty;
	string RowId = string.Empty;

	WordLibrary.GetSelectedItemIds(WorkPaperDocument.Application.Selection, ref TableId, ref RowId);

	if (string.IsNullOrEmpty(TableId))
	{
		MessageBox.Show(ResourceHelper.GetString("Msg_ViewRFindicator_Validation"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Information);
		return;
	}


	TableRFSettingsViewState viewState = GetSelectedTableRFViewState();

	// Mirrors SetResetViewResponses but changes only the keep flag, sending the reset flag
	// unchanged.
	viewState.IsShowingKeepSettings = show;
	ClientServices.SetViewResponses(BinderId, WorkpaperInstanceId, SelectedTableId, viewState.IsShowingKeepSettings, viewState.IsShowingResetSettings);

	this.WorkpaperHelper.WorkPaperPreRefreshState.PrerefreshSelectionRequired = false;
}
catch (Exception err)
{
	Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
}
}
		}


		#endregion

		#region Signoff functions
		public bool IsPSSignOffSelected()
		{
			try
			{
				// True only for program-step tables; an exception falls through to the return
				// below.
				if (this.SelectedTableType == TemplateTableType.ProgramStep)
					return true;
				else
					return false;
			}
			catch (Exception err)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
			}
			//The read only nature of the lock icon will prevent any failures from erroring the event
			return true;
		}
		/// <summary>
		/// This function removes any existing sign offs performed. If the signoff is opened up in a different workpaper
		/// the removesignoff functions sets the rows back to editable
		/// </summary>
		public void RemoveSignOff()
		{
			try
			{
				if (CheckForCustomizationComplete(true))
				{
					return;
				}

				// Removal is refused unless the current cell is a sign-off cell and at most one
				// row is selected.
				if (m_CellData == null || m_CellData.CellType != TemplateCellType.SignOff)
				{
					MessageBox.Show(ResourceHelper.GetString("Msg_SignOffNA"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}

				if (WorkPaperDocument.Application.Selection.Rows.Count > 1)
				{
					MessageBox.Show(ResourceHelper.GetString("Msg_SignOffSingleSelection"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}

				string TableId = string.Empty;
				string RowId = string.Empty;
				string CellId = string.Empty;
				string CellAnswer = string.Empty;

				WordLibrary.GetSelectedItemIds(WorkPaperDocument.Application.Selection, ref TableId, ref RowId, ref CellId);

				//Id the selection is basically a URI for signoff Data in a cell of type SignOff
				if (SelectedContentControl != null && SelectedContentControl.Tag != null)
				{
					string cellId = WordLibrary.GetCellDataIdFromCellControlTagName(SelectedContentControl.Tag);
					// The cell id given to RemoveSignOff comes from the content control tag, or is
					// empty without one, while UpdateSignOffData receives the cell id read from
					// the selection.
					CellAnswer = RemoveSignOff(TableId, RowId, cellId);
				}
				else
				{
					CellAnswer = RemoveSignOff(TableId, RowId, string.Empty);
				}
				//Update Signoff Data
				UpdateSignOffData(TableId, RowId, CellId, CellAnswer);
				ClearUndoOptions();
			}
			catch (Exception err)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
			}
		}

		/// <summary>
		/// This function signs off the selected sign off cell with the current date and moves to the next table field.
		/// </summary>
		public void SignOff()
		{
			try
			{
				CellData cellData = null;
				Microsoft.Office.Interop.Word.ContentControl ctrl = null;

				// Falls back to the cell data and control stored at the last context menu click
				// when the current selection has none.
				if (m_CellData != null)
				{
					cellData = m_CellData;
				}
				else
				{
					cellData = GlobalVariables.CellDataForMenuClick;
				}

				if (SelectedContentControl != null)
				{
					ctrl = SelectedContentControl;
				}
				else
				{
					ctrl = GlobalVariables.ContentControlForMenuClick;
				}

				// Checks run in this order: customization complete, sign-off cell type with the
				// SignOff licence, CanUserSignoff, then a single-row selection; each failure
				// returns before anything is written.
				if (CheckForCustomizationComplete(true))
				{
					return;
				}

				if (cellData != null && cellData.CellType == TemplateCellType.SignOff)
				{
					if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.SignOff, true))
					{
						return;
					}
				}
				else
				{
					MessageBox.Show(ResourceHelper.GetString("Msg_SignOffNA"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}



				if (!Factory.GetLicenceCheck().CanUserSignoff())
				{
					return;
				}

				if (WorkPaperDocument.Application.Selection.Rows.Count > 1)
				{
					MessageBox.Show(ResourceHelper.GetString("Msg_SignOffSingleSelection"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}
				string TableId = string.Empty;
				string RowId = string.Empty;
				string CellId = string.Empty;
				string CellAnswer = string.Empty;

				WordLibrary.GetSelectedItemIds(WorkPaperDocument.Application.Selection, ref TableId, ref RowId, ref CellId);

				//Id the selection is basically a URI for signoff Data in a cell of type SignOff
				if (ctrl != null && ctrl.Tag != null)
				{
					string cellId = WordLibrary.GetCellDataIdFromCellControlTagName(ctrl.Tag);
					// The stored value is today's date from ToShortDateString, so its format
					// follows the current culture's short date pattern.
					CellAnswer = SignOff(TableId, RowId, cellId, DateTime.Now.ToShortDateString(), true);
				}
				else
				{
					CellAnswer = SignOff(TableId, RowId, string.Empty, DateTime.Now.ToShortDateString(), true);
				}

				//Update Signoff Data
				UpdateSignOffData(TableId, RowId, CellId, CellAnswer);

				// Moves forward after signing; ctrl may be the context menu control when nothing
				// was selected.
				WordLibrary.FocusToNextTableField(ctrl, true);
			}
			catch (Exception err)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
			}
		}
		#endregion

		#region ProgramSteps functions
		/// <summary>
		/// actionName is matched against ribbon button names, and names not listed do nothing. The
		/// customization and program-step table checks come first, and each add or remove action
		/// then checks its own licence before changing the workpaper.
		/// </summary>
		public void ExecuteAuditProgramsAction(string actionName)
		{
			using (new FunctionTimer(actionName))
			{
				try
				{
					if (CheckForCustomizationComplete(true))
					{
						return;
					}

					if (SelectedTableType != TemplateTableType.ProgramStep)
					{
						MessageBox.Show(ResourceHelper.GetString("Msg_ProgramStepFeature"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK);
						return;
					}

					switch (actionName)
					{
						case "btnNewCustomStep":
							if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.AddNewStep, true))
							{
								return;
							}
							AddProgramStepToWorkpaper(ProgramStepType.Custom, false);
							break;

						case "btnNewCustomSubStep":
							if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.AddNewStep, true))
							{
								return;
							}
							// Sub-steps use ProgramStepType.CustomSub with true, while custom
							// steps use ProgramStepType.Custom with false.
							AddProgramStepToWorkpaper(ProgramStepType.CustomSub, true);
							break;

						case "btnRemoveStep":
							if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.RemoveStep, true))
							{
								return;
							}
							DeleteSelectedProgramStepFromWorkpaper();
							break;

						case "btnFindStep":
							//Corresponds to m_selectedRowID in the Add-In class.
							string TableId = WordLibrary.GetUIElementIdFromBookmarkName(m_selectedRowBookmarkID, UIElementType.Row);
							// The id read from m_selectedRowBookmarkID with UIElementType.Row is
							// what LocateStepInPane receives as TableId.
							LocateStepInPane(TableId);
							break;
					}
				}
				catch (Exception err)
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(err);
					throw;
				}
			}
		}


		#endregion

		#endregion
	}
}
