/*
 * Connects one workpaper cell to its Word table cell so the user can pick an answer from a popup
 * list for check box, radio button and drop-down cells. The constructor stores both cells, then
 * builds the choice list from the cell's associated list. If the list has items, it creates the
 * matching popup, passes it this instance and shows it at the Word cell. Otherwise it shows an
 * error message. The popup can read the choices, choices with mnemonics and the current answer
 * through the properties. Save, ResetCurrentlyOpenFloatie and Cancel then write the result back,
 * refresh the Word cell and move focus.
 */
using System;
using System.Collections;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.Helper.Messages;
using Galdalin.TorreZa.Word.Helper.Constants;
using Galdalin.TorreZa.Word.UserInterface;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Miscellaneous;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
	using Word = Microsoft.Office.Interop.Word;
	#region Floatie

	// --------------------------------------------------------------------
	public class Floatie
	{
		#region Class Variables -----------------------------

		/// <summary>
		/// Supplies the type, associated list ID, value and default that every property reads.
		/// m_wdCell gives the range where the popup is placed and the cell that a reset refreshes.
		/// </summary>
		private WorkpaperCell m_wpCell;
		private Word.Cell m_wdCell;

		/// <summary>
		/// Stays null when the choice list is empty or the cell type has no matching popup.
		/// </summary>
		private BaseFloatie m_FloatieUI;

		#endregion

		#region Properties ----------------------------------

		public BaseFloatie FloatieUI
		{
			get
			{
				return m_FloatieUI;
			}
		}

		// --------------------------------------------
		public ArrayList FloatieList
		{
			// Queries the data access layer again on every read and returns a new list. It is
			// empty for other cell types, for a null list ID, or when neither list source has the
			// ID.
			get
			{
				using(FunctionTimer ft = new FunctionTimer())
				{
					try
					{
						ArrayList floatyList = new ArrayList();

						switch(m_wpCell.Type)
						{
							case CellType.DropDown:
							case CellType.CheckBox:
							case CellType.RadioButton:
								if (m_wpCell.AssociatedListID != null)
								{
									WorkpaperList wpList = null;

									// The two modes search the same two list sources in opposite
									// order, so an ID present in both resolves to the title list
									// in TorreZa mode and to the workpaper list in
									// StandAlone mode.
									switch (Globals.ThisDocument.KTWorkpaperMode)
									{
										case WorkpaperMode.TorreZa:
										{
											wpList = 
												Globals.ThisDocument.KTDataAccess.GetTitleListByID(m_wpCell.AssociatedListID);
											if (wpList == null)
											{
												wpList =
													Globals.ThisDocument.KTDataAccess.GetWorkpaperListByID(m_wpCell.AssociatedListID);
											}
											break;
										}
										case WorkpaperMode.StandAlone:
										{
											wpList =
												Globals.ThisDocument.KTDataAccess.GetWorkpaperListByID(m_wpCell.AssociatedListID);
											if (wpList == null)
											{
												wpList =
													Globals.ThisDocument.KTDataAccess.GetTitleListByID(m_wpCell.AssociatedListID);
											}
											break;
										}
									}
									
									if (wpList != null)
									{
										// The list is new, so Clear does nothing. Capacity is
										// sized up front to the item count, so 5 items give a
										// capacity of 5 with no growth during the loop.
										floatyList.Clear();
										floatyList.Capacity = wpList.Items.Count;

										foreach (WorkpaperListItem listItem in wpList.Items)
										{
											floatyList.Add(listItem.Value);
										}
									}
								}

								break;
						}

						return floatyList;
					}
					catch(Exception ex)
					{
						GaldalinTrace.WriteException(ex);

						throw;
					}
				}
			}
		}

		// --------------------------------------------
		public ArrayList FloatieMnemoicsList
		{
			// Uses the same lookup order as FloatieList, but each entry is a FloatieStrings that
			// pairs the plain value with its mnemonic form instead of a bare value.
			get
			{
				using(FunctionTimer ft = new FunctionTimer())
				{
					try
					{
						ArrayList floatyList = new ArrayList();

						switch(m_wpCell.Type)
						{
							case CellType.DropDown:
							case CellType.CheckBox:
							case CellType.RadioButton:
								if (m_wpCell.AssociatedListID != null)
								{
									WorkpaperList wpList = null;

									switch (Globals.ThisDocument.KTWorkpaperMode)
									{
										case WorkpaperMode.TorreZa:
										{
											wpList =
												Globals.ThisDocument.KTDataAccess.GetTitleListByID(m_wpCell.AssociatedListID);
											if (wpList == null)
											{
												wpList =
													Globals.ThisDocument.KTDataAccess.GetWorkpaperListByID(m_wpCell.AssociatedListID);
											}
											break;
										}
										case WorkpaperMode.StandAlone:
										{
											wpList =
												Globals.ThisDocument.KTDataAccess.GetWorkpaperListByID(m_wpCell.AssociatedListID);
											if (wpList == null)
											{
												wpList =
													Globals.ThisDocument.KTDataAccess.GetTitleListByID(m_wpCell.AssociatedListID);
											}
											break;
										}
									}

									if (wpList != null)
									{
										floatyList.Clear();
										floatyList.Capacity = wpList.Items.Count;

										foreach (WorkpaperListItem listItem in wpList.Items)
										{
											floatyList.Add(new FloatieStrings(listItem.Value, listItem.ValueWithMnemonic));
										}
									}
								}

								break;
						}

						return floatyList;
					}
					catch(Exception ex)
					{
						GaldalinTrace.WriteException(ex);

						throw;
					}
				}
			}
		}

		// --------------------------------------------
		public ArrayList FloatieAnswer
		{
			// Returns the answer as a list. Check boxes use the stored list itself. Radio buttons
			// and drop-downs get a one-element list holding the value as a string. Other cell
			// types, or no value and no default, give an empty list.
			get
			{
				using(FunctionTimer ft = new FunctionTimer())
				{
					try
					{
						ArrayList answerList = new ArrayList();

						// For a check box the value is an ArrayList, whose ToString gives the type
						// name rather than an empty string. An empty selection therefore passes
						// this test and reaches the Count check below instead of the else branch.
						if (m_wpCell.Value != null && m_wpCell.Value.ToString() != "")
						{
							switch(m_wpCell.Type)
							{
								case CellType.CheckBox:
										// The cast hands back the cell's own list object rather
										// than a copy. Changes a caller makes to the returned list
										// change the cell's value too.
										answerList = (ArrayList) m_wpCell.Value;
										
										// If no property exists for the current selection 
										//	the default value is used
										if( answerList.Count == 0 && m_wpCell.DefaultValue != null )
										{
											answerList = (ArrayList) m_wpCell.DefaultValue;
										}
									break;

								case CellType.RadioButton:
								case CellType.DropDown:
										answerList.Add(m_wpCell.Value.ToString());
									break;
							}
						}
						else if ( m_wpCell.DefaultValue != null )
						{
							switch(m_wpCell.Type)
							{
								case CellType.CheckBox:
										answerList = (ArrayList) m_wpCell.DefaultValue;
									break;

								case CellType.RadioButton:
								case CellType.DropDown:
										answerList.Add(m_wpCell.DefaultValueOrEmptyString.ToString());
									break;
							}

						}

						return answerList;
					}
					catch(Exception ex)
					{
						GaldalinTrace.WriteException(ex);

						throw;
					}
				}
			}
		}

		#endregion

		#region Construction/Destruction --------------------

		// --------------------------------------------
		public Floatie(WorkpaperCell wpCell, Word.Cell wdCell)
		{
			// Performance measuring functions
			using(FunctionTimer ft = new FunctionTimer(wpCell.Type.ToString() + " : " + wpCell.BookmarkName))
			{
				try
				{
					// Both fields must be set before FloatieList is read on the next line, because
					// the getter dereferences m_wpCell.
					m_wpCell = wpCell;
					m_wdCell = wdCell;

					// A cell type outside the three list types always yields an empty list, so it
					// takes the error branch.
					if (FloatieList.Count > 0)
					{
						m_FloatieUI = null;
						switch (m_wpCell.Type)
						{
							case CellType.CheckBox:
								m_FloatieUI = new CheckBoxFloatie(this);
								break;

							case CellType.RadioButton:
								m_FloatieUI = new RadioFloatie(this);
								break;

							case CellType.DropDown:
								m_FloatieUI = new DropDownFloatie(this);
								break;
						}

						if (m_FloatieUI != null)
						{
							// The popup is positioned over the Word cell's range.
							m_FloatieUI.MoveAndShow(m_wdCell.Range);
						}
					}
					else
					{
						WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_Floatie_Without_AssociatedList);
					}
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					throw;
				}
			}
		}

		#endregion

		#region Public Methods ------------------------------

		// --------------------------------------------
		public void Save(ArrayList arrFloatieAnswer, bool bSetFocusToNextTabbableField, bool bSetFocusToPreviousTabbableField)
		{
			// Performance measuring functions
			using(FunctionTimer ft = new FunctionTimer())
			{
				// Screen updating and alerts are switched off for the whole save, including the
				// refresh and focus moves. They are restored when the helper is disposed.
				using(UsingHelper usingHelper =
						  new UsingHelper(
						  new WordScreenUpdating(
						  TempSetting.OffNow_RestoreWhenDisposed),
						  new WordDisplayAlerts(
						  TempSetting.OffNow_RestoreWhenDisposed)))
				{
					try
					{
						// In TorreZa mode the value is not assigned here. The Word cell is still
						// refreshed and focus still moves.
						if (Globals.ThisDocument.KTWorkpaperMode == WorkpaperMode.StandAlone)
						{
							switch(m_wpCell.Type)
							{
								case CellType.RadioButton:
								case CellType.DropDown:
									// The first entry becomes the value, so ["Yes"] stores "Yes".
									// An empty answer clears the value to null.
									if (arrFloatieAnswer.Count > 0)
									{
										m_wpCell.Value = arrFloatieAnswer[0].ToString();
									}
									else
									{
										m_wpCell.Value = null;
									}
									break;

								case CellType.CheckBox:
									// The list instance passed in is stored as is, so it is the
									// same object FloatieAnswer will later return.
									m_wpCell.Value = arrFloatieAnswer;
									break;
							}
						}

						CellValues.RefreshContentsOfWordCell(m_wpCell, 0);

						// The two flags are independent. If both are true, focus moves to the next
						// field and then to the previous one.
						if (bSetFocusToNextTabbableField)
						{
							CellValues.SetFocusToNextTabbableField(m_wpCell);
						}

						if (bSetFocusToPreviousTabbableField)
						{
							CellValues.SetFocusToPreviousTabbableField(m_wpCell);
						}
					}
					catch(Exception ex)
					{
						GaldalinTrace.WriteException(ex);

						throw;
					}
				}
			}
		}

		// --------------------------------------------
		public bool ResetCurrentlyOpenFloatie()
		{
			// Performance measuring functions
			using(FunctionTimer ft = new FunctionTimer())
			{
				// Reports whether the user confirmed the reset. Unlike the other members, this
				// method logs exceptions and returns false rather than rethrowing.
				bool bReturn;

				try
				{
					bReturn = false;

					switch (m_wpCell.Type)
					{
						case CellType.RadioButton:
						case CellType.DropDown:
						case CellType.CheckBox:
						case CellType.CheckBoxEx:
							if (WordMessageBox.ShowOKCancel(Galdalin_TorreZa_Word_MessageResources.Msg_Floatie_ResetAnswer,
											 System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.OK)
							{
								bReturn = true;

								// The Word cell is refreshed only when ResetAnswer reports true.
								// Focus still moves to the next field after any confirmed reset.
								if (CellValues.ResetAnswer(m_wpCell) == true)
								{
									CellValues.RefreshContentsOfWordCell(m_wpCell, m_wdCell, 0, 3u);
								}

								CellValues.SetFocusToNextTabbableField(m_wpCell);
							}
							break;
					}	
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					bReturn = false;
				}
			
				return bReturn;
			}
		}

		// --------------------------------------------
		public void Cancel()
		{
			// Performance measuring functions
			using(FunctionTimer ft = new FunctionTimer())
			{
				try
				{
					// Nothing is saved on cancel; the cell keeps its value and focus simply moves
					// on.
					CellValues.SetFocusToNextTabbableField(m_wpCell);
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					throw;
				}
			}
		}

		#endregion
	}

	#endregion
}
