using System;
using System.Collections.Generic;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.Helper.Resources;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
	using Word = Microsoft.Office.Interop.Word;
	// --------------------------------------------------------------------
	/// <summary>
	/// Indicates whether a smart tip is available to be shown. If one is available, this shows an icon.
	/// </summary>
	internal class TipIndicator
	{	
		// --------------------------------------------
		public static bool RefreshTipCell(WorkpaperCell wpCell, Word.Cell wdCell)
		{
			// Performance measuring functions
			using(FunctionTimer ft = new FunctionTimer((wpCell != null ? wpCell.ID : "")))
			{
				// Catch any exceptions as we do not want tips failing to stop the rest of TorreZa from functioning.
				bool bModified = false;
				
				try
				{
					if (wpCell != null && wdCell != null && wpCell.Type == CellType.Tip)
					{
						WorkpaperRow parentRow = wpCell.Row;

						// To show the tip, we insert a small Word icon in the current cell.
						// We don't insert one if there's no tip in this Word row.
						bool bShouldShowTip = (parentRow != null && parentRow.TipsCollection != null);

						string strText = WordLibrary.RemoveLastLineBreaks(wdCell.Range.Text);

						try
						{
							if (bShouldShowTip)
							{
								// A correct tip cell holds exactly one character and one inline
								// shape (the icon); any other content is rebuilt.
								if (strText == null ||
									strText.Length != 1 ||
									wdCell.Range == null ||
									wdCell.Range.InlineShapes == null ||
									wdCell.Range.InlineShapes.Count != 1)
								{
									bModified = true;
								}
							}
							else
							{
								// With no tips in the row, any leftover text or shape marks the
								// cell for clearing.
								if ((strText != null && strText.Length > 0) ||
									(wdCell.Range != null &&
									 wdCell.Range.InlineShapes != null &&
									 wdCell.Range.InlineShapes.Count > 0))
								{
									bModified = true;
								}
							}
						}
						catch (Exception ex)
						{
							GaldalinTrace.WriteException(ex);

							// HTML contents will reach here because the cell range could be a one cell grid table.
							bModified = true;
						}

						if (bModified)
						{
							// TIP: Do not change the order of the "Using" and "object"
							using (new UsingHelper(
									new WordTrackRevisions(TempSetting.OffNow_RestoreWhenDisposed),
									new WordProtection(TempSetting.OffNow_RestoreWhenDisposed, RestoreTrackRevisions.No, DocumentProtectionMultipleEditors.IsUsed)))
							{
								object missing = System.Type.Missing;
								
								// Clear any existing tip.
								wdCell.Range.Delete(ref missing, ref missing);
							
								// Show the tip if available.
								if (bShouldShowTip)
								{
									AddToRange(wdCell.Range);
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}

				return bModified;
			}
		}
		
		// --------------------------------------------
		public static void EnsureInTaggedTables()
		{
			// Performance measuring functions
			using(FunctionTimer ft = new FunctionTimer())
			{
				try
				{
					// Each tagged table whose bookmark exists in the document is visited; a
					// missing bookmark skips that table.
					SortedList<Guid, WorkpaperTable> collectionTables = Globals.ThisDocument.KTDataAccess.GetWorkpaperTablesCollection();

					// Tables
					foreach (WorkpaperTable wpTable in collectionTables.Values)
					{
						Word.Bookmark wdTableBookmark = 
							WordLibrary.GetBookmarkFromName(Globals.ThisDocument.Bookmarks,
															wpTable.BookmarkName);

						if (wdTableBookmark != null)
						{
							// Columns
							for (int iColumnCount = 0; iColumnCount < wpTable.Columns.Count; iColumnCount++)
							{
								// Only the first Tip column of a table is filled; the break after
								// the row loop stops the column scan.
								if ((wpTable.Columns[iColumnCount] as WorkpaperColumn).Type == ColumnType.Tip)
								{
									// Rows
									for (int iRowCount = 0; iRowCount < wpTable.Rows.Count; iRowCount++)
									{
										WorkpaperRow wpRow = wpTable.Rows[iRowCount] as WorkpaperRow;

										WorkpaperTipsCollection tipCollection = wpRow.TipsCollection;
										if (tipCollection != null)
										{
											// The row's cell at the column index is used, so row
											// cells must line up with the table's columns.
											WorkpaperCell wpCell = wpRow.Cells[iColumnCount] as WorkpaperCell;

											Word.Bookmark wdCellBookmark =
												WordLibrary.GetBookmarkFromName(Globals.ThisDocument.Bookmarks,
																				wpCell.BookmarkName);

											if (wdCellBookmark != null)
											{
												AddToRange(wdCellBookmark.Range);
											}
										}
									}

									// The undo stack is cleared after each table so the automatic
									// icon inserts cannot be undone by the user.
									WordLibrary.UndoClear();
									break;
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					throw;
				}
			}
		}
		
		// --------------------------------------------
		public static bool AddToRange(Word.Range wdRange)
		{
			try
			{
				bool bModified = false;

				// A range that already has an inline shape is left alone, so repeated calls never
				// add a second icon.
				if (wdRange.InlineShapes.Count == 0)
				{
					// Performance measuring functions
					using (FunctionTimer ft = new FunctionTimer())
					{
						// Turn off revisions as this shape gets treated as a revisions in the change log line.

						// TIP: Do not change the order of the "Using" and "object"
						using (new UsingHelper(
										new WordTrackRevisions(TempSetting.OffNow_RestoreWhenDisposed),
										new WordProtection(TempSetting.OffNow_RestoreWhenDisposed, RestoreTrackRevisions.No, DocumentProtectionMultipleEditors.IsUsed)))
						{
							object missing = System.Type.Missing;
															
							// Save our bitmap as a file so that we can use it
							const string fileNameSource = "ViewSmartTipsMenuImage.bmp";
							string fileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), fileNameSource);
							
							// The icon bitmap is written to the temp folder once and reused;
							// AddPicture needs a file path.
							if (System.IO.File.Exists(fileName) == false)
							{
								Resources.ViewSmartTipsMenuImage.Save(fileName,
									System.Drawing.Imaging.ImageFormat.Bmp);
							}

							wdRange.InlineShapes.AddPicture(fileName,
									ref missing, ref missing, ref missing);
						
							bModified = true;
						}
					}
				}
				
				return bModified;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);

				throw;
			}
		}

		// --------------------------------------------
		public static void RemoveAllFromTaggedTable(WorkpaperTable wpTable)
		{
			// Performance measuring functions
			using(FunctionTimer ft = new FunctionTimer())
			{
				try
				{
					int iColumn = ColumnRowProperties.GetTipColumn(wpTable);
					if (iColumn != -1)
					{
						Word.Table wdTable = DataAccessToWord.GetWordTable(wpTable);
						if (wdTable != null)
						{
							// Word rows are walked through Next until null, and the one-based tip
							// column index is checked against each row's cell count so shorter
							// rows are skipped.
							for (Word.Row wdRow = wdTable.Rows[1];
								 wdRow != null;
								 wdRow = wdRow.Next)
							{
								// For legal tables we are adding icons in to the
								// 'Tips' column even in those rows where we don't have any tips
								// so instead of: 'foreach (Word.Cell wpCell in wpRow.Cells)'
								// we are doing as follows.
								if (iColumn <= wdRow.Cells.Count)
								{
									RemoveFromRange(wdRow.Cells[iColumn].Range);
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					throw;
				}
			}
		}

		// --------------------------------------------
		public static void RemoveFromRange(Word.Range wdRange)
		{
			// Performance measuring functions
			using (FunctionTimer ft = new FunctionTimer())
			{
				try
				{
					if (wdRange.InlineShapes.Count > 0)
					{
						// Turn off revisions as this shape gets treated as a revisions in the change log line.

						// TIP: Do not change the order of the "Using" and "object"
						using (UsingHelper usingHelper =
										  new UsingHelper(
												new WordTrackRevisions(TempSetting.OffNow_RestoreWhenDisposed),
												new WordProtection(TempSetting.OffNow_RestoreWhenDisposed, RestoreTrackRevisions.No, DocumentProtectionMultipleEditors.IsUsed)))
						{
							// Only the first inline shape is removed; any others in the range
							// stay.
							wdRange.InlineShapes[1].Delete();
						}
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);

					throw;
				}
			}
		}

		// --------------------------------------------
		public static void MoveInsertionPointToLeft(Word.Selection wdSelection, bool bIgnoreCharacterCount)
		{
			// Performance measuring functions
			using (FunctionTimer ft = new FunctionTimer())
			{
				try
				{
					if (wdSelection.InlineShapes.Count > 0)
					{
						// The caret moves left one character when the selection holds a shape and
						// either the caller asks for it or the selection is a single character.
						if ((bIgnoreCharacterCount) ||
							wdSelection.Characters.Count == 1)
						{
							WordLibrary.MoveLeft(wdSelection, Word.WdUnits.wdCharacter, 1);
						}
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}
	}
}
