/*
 * Holds the table, column, selected rows and Word range taken from a selection snapshot, reports
 * the current column and row types with the type choices open to them, and writes edited types and
 * tags back. Initialize must run before any other instance member, because the properties and save
 * methods read the fields it fills. Both save methods stop when the Word selection no longer spans
 * the captured range, then update the workpaper objects and restyle Word rows through
 * ApplyCellStyleNew. The static style methods pair each Word cell with the workpaper column and
 * cell at the same position and choose a Word style from taxonomy lookups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Common;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.Helper;
using Galdalin.TorreZa.Word.Helper.Messages;
using Galdalin.TorreZa.Word.Layout;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
	internal class ColumnRowProperties
	{
		/// <summary>
		/// State copied from the snapshot by Initialize; m_wdRange keeps the selection's start and
		/// end so the save methods can tell that the selection has moved since then.
		/// </summary>
		WorkpaperTable			m_wpTable		= null;
		WorkpaperColumn			m_wpColumn		= null;
		List<WorkpaperRow>		m_wpRows		= null;
		Range					m_wdRange		= null;

		public ColumnRowProperties()
		{
			using (new FunctionTimer())
			{
			}
		}

		public string ColumnTypeName
		{
			get
			{
				string columnTypeName = "";
				if (m_wpColumn != null)
				{
					columnTypeName = m_wpColumn.Type.ToString();
				}

				return columnTypeName;
			}
		}

		/// <summary>
		/// Gives the type shared by all selected rows, or empty when no rows are selected or any
		/// two differ. Comparing only neighbours is enough because equality carries along the
		/// chain: for types A, A, B the second comparison fails and empty is returned, while for A,
		/// A the result is "A". It reads m_wpRows.Count, so Initialize must have set the list
		/// first.
		/// </summary>
		public string RowTypeName
		{
			get
			{
				string rowTypeName = "";
				if (m_wpRows.Count == 1)
				{
					rowTypeName = m_wpRows[0].Type.ToString();
				}
				else if (m_wpRows.Count > 1)
				{
					for (int i = 0; i < m_wpRows.Count - 1; i++)
					{
						if (m_wpRows[i].Type != m_wpRows[i+1].Type)
						{
							return "";
						}
					}
					rowTypeName = m_wpRows[0].Type.ToString();
				}

				return rowTypeName;
			}
		}

		public string ColumnKnowledgeCoachTag
		{
			get
			{
				if (m_wpColumn != null)
				{
					return m_wpColumn.KnowledgeCoachTag;
				}

				return "";
			}
		}

		/// <summary>
		/// A tag is reported only for a single selected row, matching SaveRowProperties, which
		/// writes the tag only when exactly one row is selected.
		/// </summary>
		public string RowKnowledgeCoachTag
		{
			get
			{
				if (m_wpRows.Count == 1)
				{
					return m_wpRows[0].KnowledgeCoachTag;
				}

				return "";
			}
		}

		/// <summary>
		/// Asks the data layer for the column types offered for this table in standalone mode; if
		/// the column's current type is not among them, its name is appended so the current value
		/// stays selectable. Without a table an empty list is returned.
		/// </summary>
		public System.Collections.ArrayList ColumnTypeList
		{
			get
			{
				if (m_wpTable != null)
				{
					ArrayList arrayColumnType;
					arrayColumnType = Globals.ThisDocument.KTDataAccess.GetAvailableColumnTypes(m_wpTable.TableGuid, WorkpaperMode.Standalone);

					// Enum.Parse turns the name back into a ColumnType so that Contains compares
					// it with the enum values returned by the data layer.
					if (this.ColumnTypeName != "" && !arrayColumnType.Contains(Enum.Parse(typeof(ColumnType),this.ColumnTypeName)))
					{
						arrayColumnType.Add(this.ColumnTypeName);
					}

					return arrayColumnType;
				}

				return new ArrayList();
			}
		}

		public System.Collections.ArrayList RowTypeList
		{
			get
			{
				if (m_wpTable != null)
				{
					// When the Word table is not uniform, the selected rows and every row after
					// them are checked against the table's column count; a row with a different
					// number of cells, for example 3 cells in a 4-column table after a merge,
					// limits the choice to SingleRowAnswer alone.
					Microsoft.Office.Interop.Word.Table wdTable = DataAccessToWord.GetWordTable(m_wpTable);
					Microsoft.Office.Interop.Word.Row wdRow = null;
					int colCountTable = 0;
					if (!wdTable.Uniform && m_wpRows.Count > 0)
					{
						// Selected rows, from the last one backwards
						for (int i = m_wpRows.Count - 1; i >= 0; i--)
						{
							// The first pass fetches the Word row for the last selected row and
							// then steps back with Previous once per selected row, so it visits as
							// many rows as are selected, ending at the first selected row when the
							// selection is contiguous.
							if (wdRow == null)
							{
								// Last selected row
								wdRow = DataAccessToWord.GetWordRow(m_wpRows[i]);
								colCountTable = (wdRow.Parent as Microsoft.Office.Interop.Word.Table).Columns.Count;
							}
							else
							{
								wdRow = wdRow.Previous;
							}

							if (wdRow.Cells.Count != colCountTable)
							{
								// Table is not uniform
								ArrayList arrayRowTypeNonUniform = new System.Collections.ArrayList();
								arrayRowTypeNonUniform.Add(RowType.SingleRowAnswer);
								return arrayRowTypeNonUniform;
							}
						}

						// Rows after selected rows
						wdRow = null;
						// Starts at the workpaper index just after the last selected row and walks
						// forward with Next; when that row is the table's last, this loop does not
						// run.
						for (int i = m_wpTable.Rows.IndexOf(m_wpRows[m_wpRows.Count - 1]) + 1; i < m_wpTable.Rows.Count; i++)
						{
							if (wdRow == null)
							{
								// First row after the selection
								wdRow = DataAccessToWord.GetWordRow((WorkpaperRow)m_wpTable.Rows[i]);
								colCountTable = (wdRow.Parent as Microsoft.Office.Interop.Word.Table).Columns.Count;
							}
							else
							{
								wdRow = wdRow.Next;
							}

							if (wdRow.Cells.Count != colCountTable)
							{
								// Table is not uniform
								ArrayList arrayRowTypeNonUniform = new System.Collections.ArrayList();
								arrayRowTypeNonUniform.Add(RowType.SingleRowAnswer);
								return arrayRowTypeNonUniform;
							}
						}
					}

					// A SummationOnLeft column anywhere in the table narrows the row choice to
					// Other instead of the data layer's list.
					bool foundSummation = false;
					foreach (WorkpaperColumn wpCol in m_wpTable.Columns)
					{
						if(wpCol.Type == ColumnType.SummationOnLeft)
						{
							foundSummation = true;
							break;
						}
					}
					
					ArrayList arrayRowType;
					if(!foundSummation)
						arrayRowType = Globals.ThisDocument.KTDataAccess.GetAvailableRowTypesNew(m_wpTable.TableGuid, WorkpaperMode.Standalone);
					else
					{
						arrayRowType = new System.Collections.ArrayList();
						arrayRowType.Add(RowType.Other);
					}
					
					// As in ColumnTypeList, the shared row type is appended when missing; when the
					// selected rows disagree, RowTypeName is empty and nothing is appended.
					if (this.RowTypeName != "" && !arrayRowType.Contains(Enum.Parse(typeof(RowType),this.RowTypeName)))
					{
						arrayRowType.Add(this.RowTypeName);
					}

					return arrayRowType;
				}

				return new ArrayList();
			}
		}

		/// <summary>
		/// Only copies references from the snapshot; any exception while reading it is traced and
		/// rethrown to the caller.
		/// </summary>
		public void Initialize(SelectionSnapshot snap)
		{
			using (new FunctionTimer())
			{
				try
				{
					m_wpTable	= snap.WpTable;
					m_wpColumn	= snap.WpColumn;
					m_wpRows	= snap.WpRows;
					m_wdRange	= snap.Selection.Range;
				}
				catch(Exception ex)
				{	
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		public void SaveColumnProperties(string strColumnType, string strKnowledgeCoachTag)
		{
			using (new FunctionTimer())
			{
				using (KTCriticalAction kt = new KTCriticalAction())
				{
					try
					{
						// If the selection now starts or ends elsewhere than when Initialize ran,
						// an error message is shown and nothing is changed, since the captured
						// column may no longer match the selection.
						if(Globals.ThisDocument.ThisApplication.Selection.Range.Start != m_wdRange.Start ||
							Globals.ThisDocument.ThisApplication.Selection.Range.End != m_wdRange.End)
						{
							WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_ManualTagging_RangeLost);
							return;
						}

						// Zero-based position of the column, taken before any change; it is used
						// both for the tips indicator and to find that column's cell in every row.
						int columnIndex = m_wpTable.Columns.IndexOf(m_wpColumn);

						// Enum.Parse throws on a name that is not a ColumnType; the exception is
						// traced and rethrown before the tag or any style is changed.
						m_wpColumn.Type = (ColumnType)Enum.Parse(typeof(ColumnType), strColumnType);
						m_wpColumn.KnowledgeCoachTag = strKnowledgeCoachTag;

						// Add the visual indicator for Tip column types
						if (m_wpColumn.Type == ColumnType.Tips)
						{
							ColumnRowProperties.InsertVisualIndicator(m_wpTable, columnIndex);
						}

						// Every row in the table is restyled, not only selected ones, because the
						// new column type changes the style lookup for that column's cell in each
						// row.
						foreach (WorkpaperRow wpRow in m_wpTable.Rows)
						{
							ColumnRowProperties.ApplyCellStyleNew(DataAccessToWord.GetWordRow(wpRow), m_wpTable);
							if(DocumentProtectionMultipleEditors.IsUsed)
								DocumentProtectionMultipleEditors.AddEditors(wpRow.Cells[columnIndex] as WorkpaperCell);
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

		public void SaveRowProperties(string strRowType, string strKnowledgeCoachTag)
		{
			using (new FunctionTimer())
			{
				using (KTCriticalAction kt = new KTCriticalAction())
				{
					try
					{
						if(Globals.ThisDocument.ThisApplication.Selection.Range.Start != m_wdRange.Start ||
							Globals.ThisDocument.ThisApplication.Selection.Range.End != m_wdRange.End)
						{
							WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_ManualTagging_RangeLost);
							return;
						}

						foreach (WorkpaperRow wpRow in m_wpRows)
						{
							// Each selected row gets the same parsed type; a name that is not a
							// RowType throws on the first row, before any row changes.
							wpRow.Type = (RowType)Enum.Parse(typeof(RowType), strRowType);

							foreach (WorkpaperCell cellEntity in wpRow.Cells)
							{
								// Lead sheet and trial balance cells have their current Word text
								// written to the data layer once the row type is set; other cell
								// types are left alone.
								switch(cellEntity.Type)
								{
									case CellType.E_LeadSheet:
									case CellType.E_TrialBalance:
										// update the Database
										CellValues.StoreCellTextInDAL(cellEntity, DataAccessToWord.GetWordCell(cellEntity).Range.Text);
										break;
									default:
										break;
								}
							}

							ColumnRowProperties.ApplyCellStyleNew(DataAccessToWord.GetWordRow(wpRow), m_wpTable);
							if(DocumentProtectionMultipleEditors.IsUsed)
								DocumentProtectionMultipleEditors.AddEditors(wpRow);
						}

						// The single tag cannot apply to several rows, so with more than one
						// selected row only the types change.
						if (m_wpRows.Count == 1)
						{
							m_wpRows[0].KnowledgeCoachTag = strKnowledgeCoachTag;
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

		/// <summary>
		/// Pairs each Word cell in the row with the workpaper column and cell at the same position,
		/// counting from 1 in Word and from 0 in the workpaper lists; the Word row index maps to
		/// wpTable.Rows[row.Index - 1] in the same way, so Word rows and cells must line up one to
		/// one with the workpaper ones.
		/// </summary>
		public static void ApplyCellStyle(Microsoft.Office.Interop.Word.Row row, WorkpaperTable wpTable)
		{
			using (new FunctionTimer())
			{
				try
				{
					bool connectMissing = false;
					int columnIndex = 1;
					WorkpaperColumn wpColumn = null;
					WorkpaperRow wpRow = null;
					WorkpaperCell wpCell = null;
					TaxonomyCellType wpCellType = null;
					TaxonomyCellChoice wpCellChoice = null;
					Microsoft.Office.Interop.Word.Cell wdCell = null;

					wpRow = (WorkpaperRow)wpTable.Rows[row.Index - 1];

					foreach(Microsoft.Office.Interop.Word.Cell wdCellTemp in row.Cells)
					{
						// Apply style for all cells

						wpColumn = wpTable.Columns[columnIndex-1] as WorkpaperColumn;
						wpCell = wpRow.Cells[columnIndex-1] as WorkpaperCell;
						wdCell = wdCellTemp;

						columnIndex++;

						// Legend: Handle Exceptions
						switch(wpCell.Type)
						{
							case CellType.KCLabel:
							case CellType.E_LeadSheet:
							case CellType.E_TrialBalance:
							case CellType.KCResult:
							case CellType.TickMark:
								wpCellChoice = 
									Globals.ThisDocument.KTDataAccess.GetTaxonomyPerfectCellChoice(wpColumn.Type, 
																									wpRow.Type, 
																									wpCell.Type, out connectMissing);
								break;
							default:
								wpCellChoice = 
									Globals.ThisDocument.KTDataAccess.GetTaxonomyDefaultCellChoice(wpColumn.Type, 
																									wpRow.Type, 
																									wpCell.Type, out connectMissing);
								break;
						}

						// if its not defined in db, then define it with its value
						if(wpCellChoice == null)
						{
							// check for Full blank
							if(wpCell.Type == CellType.FullBlank)
								WordLibrary.SetStyle(wdCell.Range, CellType.FullBlank.ToString());
						}
						else
						{
							// When no choice was found above, only a FullBlank cell is restyled
							// and any other cell keeps its style. With a choice, its override
							// style wins; only without one is the cell type's default style
							// applied, after which any bookmark in the cell whose name contains
							// PST_RQT_ gets the Galdalin Related WP style on its own range.
							if(!string.IsNullOrEmpty(wpCellChoice.OverrideWordStyle))
							{
								WordLibrary.SetStyle(wdCell.Range, wpCellChoice.OverrideWordStyle);
							}
							else
							{
								wpCellType = Globals.ThisDocument.KTDataAccess.GetCellConstriants(wpColumn.Type, 
																									wpRow.Type, 
																									wpCell.Type, out connectMissing);
								if(wpCellType != null)
								{
									WordLibrary.SetStyle(wdCell.Range, wpCellType.DefaultWordStyle);

									foreach(Microsoft.Office.Interop.Word.Bookmark bookmark in wdCell.Range.Bookmarks)
									{
										if (bookmark.Name.Contains("PST_RQT_"))
										{
											WordLibrary.SetStyle(bookmark.Range, "Galdalin Related WP");
										}
									}
								}
							}
						}

					}
				}
				catch(Exception ex)
				{	
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Uses the same cell pairing as ApplyCellStyle, but the choice comes from the junction of
		/// column, row and cell types, searched for the entry whose cell type matches. Unlike
		/// ApplyCellStyle, a cell without a matching choice always gets the FullBlank style, and no
		/// bookmark styling is done.
		/// </summary>
		public static void ApplyCellStyleNew(Microsoft.Office.Interop.Word.Row row, WorkpaperTable wpTable)
		{
			using (new FunctionTimer())
			{
				try
				{
					bool connectMissing = false;
					int columnIndex = 1;
					WorkpaperColumn wpColumn = null;
					WorkpaperRow wpRow = null;
					WorkpaperCell wpCell = null;
					TaxonomyCellType wpCellType = null;
					TaxonomyRowColumnJunction wpJunction = null;
					TaxonomyCellChoice wpCellChoice = null;
					Microsoft.Office.Interop.Word.Cell wdCell = null;
					int index = -1;

					wpRow = (WorkpaperRow)wpTable.Rows[row.Index - 1];

					foreach(Microsoft.Office.Interop.Word.Cell wdCellTemp in row.Cells)
					{
						// Apply style for all cells

						wpColumn = wpTable.Columns[columnIndex-1] as WorkpaperColumn;
						wpCell = wpRow.Cells[columnIndex-1] as WorkpaperCell;
						wdCell = wdCellTemp;

						columnIndex++;

						wpJunction = Globals.ThisDocument.KTDataAccess.GetTaxonomyPerfectJunction(wpColumn.Type, wpRow.Type, wpCell.Type, out connectMissing);
						// If no entry matches, or the map is empty, wpCellChoice is cleared so
						// the null branch applies the blank fallback.
						for(index = 0 ; index < wpJunction.JunctionCellConstraint.MapOfCellChoice.Count ; index++)
						{
							// Linear search that stops at the first entry whose cell type matches;
							// with three entries and a match in the second, the loop breaks with
							// index 1 and that choice is kept.
							wpCellChoice = wpJunction.JunctionCellConstraint.MapOfCellChoice.Values[index];
							if(wpCellChoice.TypeCell.Type == wpCell.Type)
								break;
						}
						if(index == wpJunction.JunctionCellConstraint.MapOfCellChoice.Count)
							wpCellChoice = null;

						// if its not defined in db, then define it with its value
						if(wpCellChoice == null)
						{
							WordLibrary.SetStyle(wdCell.Range, CellType.FullBlank.ToString());
						}
						else
						{
							if(!string.IsNullOrEmpty(wpCellChoice.OverrideWordStyle))
							{
								WordLibrary.SetStyle(wdCell.Range, wpCellChoice.OverrideWordStyle);
							}
							else
							{
								wpCellType = Globals.ThisDocument.KTDataAccess.GetCellConstriants(wpColumn.Type, 
																									wpRow.Type, 
																									wpCell.Type, 
																									out connectMissing);
								if(wpCellType != null)
									WordLibrary.SetStyle(wdCell.Range, wpCellType.DefaultWordStyle);
							}
						}
					}
				}
				catch(Exception ex)
				{	
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Styles only the cell at the 1-based Word position WordColumnIndex, with the same
		/// junction lookup as the two-argument overload; for WordColumnIndex 3 the third Word cell
		/// is paired with wpTable.Columns[2]. A value below 1 or past the row's cell count styles
		/// nothing.
		/// </summary>
		public static void ApplyCellStyleNew(Microsoft.Office.Interop.Word.Row row, WorkpaperTable wpTable, int WordColumnIndex)
		{
			using (new FunctionTimer())
			{
				try
				{
					bool connectMissing = false;
					int columnIndex = 1;
					WorkpaperColumn wpColumn = null;
					WorkpaperRow wpRow = null;
					WorkpaperCell wpCell = null;
					TaxonomyCellType wpCellType = null;
					TaxonomyRowColumnJunction wpJunction = null;
					TaxonomyCellChoice wpCellChoice = null;
					Microsoft.Office.Interop.Word.Cell wdCell = null;
					int index = -1;

					wpRow = (WorkpaperRow)wpTable.Rows[row.Index - 1];

					foreach(Microsoft.Office.Interop.Word.Cell wdCellTemp in row.Cells)
					{
						wpColumn = wpTable.Columns[columnIndex-1] as WorkpaperColumn;
						wpCell = wpRow.Cells[columnIndex-1] as WorkpaperCell;
						wdCell = wdCellTemp;

						// break out when we find the cell that we are looking for
						if(columnIndex == WordColumnIndex)
						{
							// Apply style for required cell

							wpJunction = Globals.ThisDocument.KTDataAccess.GetTaxonomyPerfectJunction(wpColumn.Type, wpRow.Type, wpCell.Type, out connectMissing);
							for(index = 0 ; index < wpJunction.JunctionCellConstraint.MapOfCellChoice.Count ; index++)
							{
								wpCellChoice = wpJunction.JunctionCellConstraint.MapOfCellChoice.Values[index];
								if(wpCellChoice.TypeCell.Type == wpCell.Type)
									break;
							}
							if(index == wpJunction.JunctionCellConstraint.MapOfCellChoice.Count)
								wpCellChoice = null;

							// if its not defined in db, then define it with its value
							if(wpCellChoice == null)
							{
								WordLibrary.SetStyle(wdCell.Range, CellType.FullBlank.ToString());
							}
							else
							{
								if(!string.IsNullOrEmpty(wpCellChoice.OverrideWordStyle))
								{
									WordLibrary.SetStyle(wdCell.Range, wpCellChoice.OverrideWordStyle);
								}
								else
								{
									wpCellType = Globals.ThisDocument.KTDataAccess.GetCellConstriants(wpColumn.Type, 
																										wpRow.Type, 
																										wpCell.Type, 
																										out connectMissing);
									if(wpCellType != null)
									{
										WordLibrary.SetStyle(wdCell.Range, wpCellType.DefaultWordStyle);
									}
								}
							}
							// apply style of required cell
							break;
						}

						// move to next cell
						columnIndex++;
					}
				}
				catch(Exception ex)
				{	
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}
		/// <summary>
		/// Will take the input column and create a visual indicator where the user has provided tips
		/// </summary>
		/// <param name="wpTable"></param>
		/// <param name="colIndex"></param>
		public static void InsertVisualIndicator(WorkpaperTable wpTable, int colIndex)
		{
			using (new FunctionTimer())
			{
				try
				{
					WorkpaperCell wpCell;
						
					//loop through the rows of a column and create visual indicator where the user has provided tips
					foreach (WorkpaperRow wpRow in wpTable.Rows)
					{
						if(wpRow.TipsCollection!=null)
						{
							// colIndex is zero-based here, as passed by SaveColumnProperties; only
							// Text cells in rows that carry a tips collection get an indicator,
							// and a cell with no Word counterpart is skipped.
							wpCell = wpRow.Cells[colIndex] as WorkpaperCell;
							if (wpCell.Type == CellType.Text)
							{
								Microsoft.Office.Interop.Word.Cell wdCell = DataAccessToWord.GetWordCell(wpCell);
								if(wdCell != null)
									TipIndicator.AddToRange(wdCell.Range);
							}
						}
					}
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Gets the column number which has "Tip" column type
		/// </summary>
		/// <param name="wpTable"></param>
		/// <returns>Returns the column number which has the "Tip" type</returns>
		public static int GetTipColumn(WorkpaperTable wpTable)
		{
			// Returns a 1-based position, unlike the zero-based index InsertVisualIndicator takes;
			// the first Tips column found wins, so Tips at list index 2 gives 3, and -1 means the
			// table has none.
			for (int colIndex = 0; colIndex < wpTable.Columns.Count; colIndex++)
			{
				if ((wpTable.Columns[colIndex] as WorkpaperColumn).Type == ColumnType.Tips)
				{
					return colIndex + 1;
				}
			}
			return -1;
		}
	}
}
