/*
 * Static helpers over the Word interop object model for a document-level add-in. They check table
 * styles, find and remove empty "spacer" rows and columns, insert rows and columns, read and write
 * custom document properties, and look up bookmarks by name prefix. They also detect merged or
 * mixed-width tables, manage comments, the user identity and editable ranges, and toggle
 * application options. Most methods wrap their work in a FunctionTimer using block and log
 * exceptions through GaldalinTrace, then either rethrow or return a default. The spacer methods
 * work in pairs: a Get method returns ascending 1-based indexes, and the matching Delete method
 * shifts those indexes as it removes items. Several methods reach the running application through
 * Globals.ThisDocument, and some of them move the user's selection.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Word.Common
{
	internal static partial class WordLibrary
	{
		/// <summary>
		/// Boxed once into an object because Editors.Add takes its editor argument by ref.
		/// AddEditorToRange passes this field, and LockDocument removes the same editor type, so
		/// the two operations stay paired.
		/// </summary>
		private static object m_wdEditorEveryone = WdEditorType.wdEditorEveryone;

		#region Table Style Handling
		/// <summary>
		/// Determine if the passed style is applied to the passed table column
		/// </summary>
		/// <param name="table"></param>
		/// <param name="columnIndex"></param>
		/// <param name="columnStyle"></param>
		/// <returns></returns>
    public static bool CompareStyle(Table table, int columnIndex, string columnStyle)
		{
			// Walks rows 1 through Rows.Count and reads the cell at the given column in each row.
			// NameLocal is the style's name as shown in Word's interface, and the match is exact
			// and case-sensitive. It returns true at the first matching row. A row that has no
			// cell at columnIndex makes Cell throw; that exception is logged and rethrown rather
			// than treated as no match.
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					for (int i = 1; i <= table.Rows.Count; i++)
					{
						if ((table.Cell(i, columnIndex).Range.Style as Microsoft.Office.Interop.Word.Style).NameLocal.Equals(columnStyle))
						{
							return true;
						}
					}
					return false;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					throw;
				}
			}
		}
		/// <summary>
		/// Check to see if a style exists in a table.
		/// </summary>
		/// <param name="table"></param>
		/// <param name="Style"></param>
		/// <returns></returns>
		public static bool CompareStyle(Table table, string Style)
		{
			// Scans every cell of every row, so any single cell carrying the style is enough for
			// true. Both names are lowered before comparing, so "Heading 1" matches "heading 1".
			// An empty table returns false.
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					foreach(Row row in table.Rows)
					{
						foreach(Cell cell in row.Cells)
						{
							if((cell.Range.Style as Microsoft.Office.Interop.Word.Style).NameLocal.ToLower().Equals(Style.ToLower()))
							{
								return true;
							}
						}
					}
					return false;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					throw;
				}
			}
		}
		#endregion
    #region Bookmark Handling

    /// <summary>
    /// If the start and end offsets of bookmarks are the same return true.
    /// </summary>
    /// <param name="objFirstRange"></param>
    /// <param name="objSecondRange"></param>
    /// <returns></returns>
    public static bool CompareRange(Microsoft.Office.Interop.Word.Range objFirstRange, Microsoft.Office.Interop.Word.Range objSecondRange)
    {
      // Two ranges count as equal only when both their start and end character positions match;
      // CompareTo yields 0 for an equal pair. For example, 10..25 against 10..30 gives false. Any
      // interop failure is logged and reported as false, not rethrown.
      try
      {
        int iStart = objFirstRange.Start.CompareTo(objSecondRange.Start);
        int iEnd = objFirstRange.End.CompareTo(objSecondRange.End);

        return iStart == 0 && iEnd == 0;
      }
      catch (Exception e)
      {
        GaldalinTrace.WriteException(e);
        return false;
      }
    }

    #endregion
    #region Handle Tables

		/// <summary>
		/// Look for cells in a table with heights less than a specified value
		/// and no text in it.
		/// </summary>
		/// <param name="table"></param>
		/// <param name="rowHeight"></param>
		/// <returns></returns>
		public static ArrayList GetSpacerRows(Table table, float rowHeight)
		{
			// A row counts as a spacer when a wildcard search for "*" inside its range finds
			// nothing and its height is at most rowHeight. Indexes are collected in the table's
			// enumeration order, which is ascending. DeleteSpacerRows depends on that order.
			using (Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				object findText = "*";
				// Passed in the MatchWildcards position of Find.Execute, so "*" is interpreted as
				// a wildcard pattern rather than a literal asterisk.
				object useWildCards = "true";
				object _missing = Type.Missing;
				ArrayList rowsToDelete = new ArrayList();

				try
				{
					foreach (Row wordRow in table.Rows)
					{
						Microsoft.Office.Interop.Word.Range wordRange = wordRow.Range;
						bool bFind = wordRange.Find.Execute(ref findText,
							ref _missing, ref _missing, ref useWildCards, ref _missing, ref _missing,
							ref _missing, ref _missing, ref _missing, ref _missing, ref _missing,
							ref _missing, ref _missing, ref _missing, ref _missing);

						// Both conditions must hold: a row that has no text but is taller than
						// rowHeight is kept.
						if (bFind == false && wordRow.Height <= rowHeight)
						{
							rowsToDelete.Add(wordRow.Index);
						}
					}
					return rowsToDelete;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					throw;
				}
			}
		}
		/// <summary>
		/// Same search as the overload above, but without a height limit, so every row in which the
		/// wildcard search finds nothing is returned.
		/// </summary>
		public static ArrayList GetSpacerRows(Table table)
		{
			using (Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				object findText = "*";
				object useWildCards = "true";
				object _missing = Type.Missing;
				ArrayList rowsToDelete = new ArrayList();

				try
				{
					foreach (Row wordRow in table.Rows)
					{
						Microsoft.Office.Interop.Word.Range wordRange = wordRow.Range;
						bool bFind = wordRange.Find.Execute(ref findText,
							ref _missing, ref _missing, ref useWildCards, ref _missing, ref _missing,
							ref _missing, ref _missing, ref _missing, ref _missing, ref _missing,
							ref _missing, ref _missing, ref _missing, ref _missing);

						if (bFind == false)
						{
							rowsToDelete.Add(wordRow.Index);
						}
					}
					return rowsToDelete;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					throw;
				}
			}
		}
		/// <summary>
		/// Only uniform tables are examined; for a non-uniform table the method returns an empty
		/// list without looking at any column. A Column has no Range of its own, so each column is
		/// selected and the application's Selection range is searched instead. As a result, the
		/// user's selection is left on the last column visited.
		/// </summary>
		public static ArrayList GetSpacerColumns(Table table, float columnWidth)
		{
			using (Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				object findText = "*";
				object useWildCards = "true";
				object _missing = Type.Missing;
				ArrayList columnsToDelete = new ArrayList();

				try
				{
					if (table.Uniform)
					{
						foreach (Column wordColumn in table.Columns)
						{
							wordColumn.Select();
							Globals.ThisDocument.ThisApplication.Selection.SelectColumn();
							Microsoft.Office.Interop.Word.Range wordRange = Globals.ThisDocument.ThisApplication.Selection.Range;
							bool bFind = wordRange.Find.Execute(ref findText,
								ref _missing, ref _missing, ref useWildCards, ref _missing, ref _missing,
								ref _missing, ref _missing, ref _missing, ref _missing, ref _missing,
								ref _missing, ref _missing, ref _missing, ref _missing);

							// The column must be both textless and no wider than columnWidth to be
							// collected.
							if (bFind == false && wordColumn.Width <= columnWidth)
							{
								columnsToDelete.Add(wordColumn.Index);
							}
						}
					}
					return columnsToDelete;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					throw;
				}
			}
		}
		/// <summary>
		/// The same column scan as the width-limited overload, with only the empty-text condition.
		/// Non-uniform tables again yield an empty list, and the selection is moved in the process.
		/// </summary>
		public static ArrayList GetSpacerColumns(Table table)
		{
			using (Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				object findText = "*";
				object useWildCards = "true";
				object _missing = Type.Missing;
				ArrayList columnsToDelete = new ArrayList();

				try
				{
					if (table.Uniform)
					{
						foreach (Column wordColumn in table.Columns)
						{
							wordColumn.Select();
							Globals.ThisDocument.ThisApplication.Selection.SelectColumn();
							Microsoft.Office.Interop.Word.Range wordRange = Globals.ThisDocument.ThisApplication.Selection.Range;
							bool bFind = wordRange.Find.Execute(ref findText,
									ref _missing, ref _missing, ref useWildCards, ref _missing, ref _missing,
									ref _missing, ref _missing, ref _missing, ref _missing, ref _missing,
									ref _missing, ref _missing, ref _missing, ref _missing);

							if (bFind == false)
							{
								columnsToDelete.Add(wordColumn.Index);
							}
						}
					}
					return columnsToDelete;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					throw;
				}
			}
		}
		/// <summary>
		/// Returns false when nothing qualifies, and true after deleting every collected row.
		/// Because each deletion shifts the later rows up by one, each stored index is reduced by
		/// the number of rows already removed. For example, the list [2, 5, 6] deletes row 2, then
		/// row 5-1=4, then row 6-2=4. This works only because the list is ascending.
		/// </summary>
		public static bool DeleteSpacerRows(Table table, float rowHeight)
		{
			using (Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					ArrayList rowsToDelete = GetSpacerRows(table, rowHeight);
					if (rowsToDelete.Count == 0)
					{
						return false;
					}

					int iDeleted = 0;
					foreach (object i in rowsToDelete)
					{
						int iRow = Convert.ToInt32(i) - iDeleted;
						DeleteRow(table, iRow);
						iDeleted++;
					}
					return true;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					throw;
				}
			}
		}
		/// <summary>
		/// Applies the same shifting-index deletion as the height-limited overload to every row
		/// whose search found no text.
		/// </summary>
		public static bool DeleteSpacerRows(Table table)
		{
			using (Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					ArrayList rowsToDelete = GetSpacerRows(table);
					if (rowsToDelete.Count == 0)
					{
						return false;
					}

					int iDeleted = 0;
					foreach (object i in rowsToDelete)
					{
						int iRow = Convert.ToInt32(i) - iDeleted;
						DeleteRow(table, iRow);
						iDeleted++;
					}
					return true;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					throw;
				}
			}
		}
		/// <summary>
		/// Deletes the columns returned by GetSpacerColumns, subtracting the count already deleted
		/// from each index. The list [1, 3] removes column 1 and then column 2. A non-uniform table
		/// produces an empty list, so the method returns false.
		/// </summary>
		public static bool DeleteSpacerColumns(Table table, float columnWidth)
		{
			using (Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					ArrayList columnsToDelete = GetSpacerColumns(table, columnWidth);
					if (columnsToDelete.Count == 0)
					{
						return false;
					}

					int iDeleted = 0;
					foreach (object i in columnsToDelete)
					{
						int iColumn = Convert.ToInt32(i) - iDeleted;
						DeleteColumn(table, iColumn);
						iDeleted++;
					}
					return true;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					throw;
				}
			}
		}
		/// <summary>
		/// Removes every textless column of a uniform table, using the same index shift; it returns
		/// false when nothing was found.
		/// </summary>
		public static bool DeleteSpacerColumns(Table table)
		{
			using (Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					ArrayList columnsToDelete = GetSpacerColumns(table);
					if (columnsToDelete.Count == 0)
					{
						return false;
					}

					int iDeleted = 0;
					foreach (object i in columnsToDelete)
					{
						int iColumn = Convert.ToInt32(i) - iDeleted;
						DeleteColumn(table, iColumn);
						iDeleted++;
					}
					return true;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					throw;
				}
			}
		}
    /// <summary>
    /// rowIndex is 1-based, as in Word collections. The row is selected before it is deleted, so
    /// the selection moves into the table. The method returns true on success; any failure, such as
    /// an index out of range, is logged and rethrown instead of returning false.
    /// </summary>
    public static bool DeleteRow(Table table, int rowIndex)
    {
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					table.Rows[rowIndex].Select();
					((Row)table.Rows[rowIndex]).Delete();
					return true;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					throw;
				}
			}
    }
    /// <summary>
    /// Selects and deletes the 1-based column. Word refuses individual column access in tables with
    /// horizontally merged cells, and that error propagates to the caller after being logged.
    /// </summary>
    public static bool DeleteColumn(Table table, int colIndex)
    {
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					table.Columns[colIndex].Select();
					((Column)table.Columns[colIndex]).Delete();
					return true;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					throw;
				}
			}
    }
		/// <summary>
		/// Rows.Add inserts before the row passed to it, or appends at the end when given
		/// Type.Missing. "Above" therefore passes the current row. Any other direction passes the
		/// next row when one exists, and otherwise leaves Missing so the new row is appended. For
		/// example, in a 5-row table, below row 3 inserts before row 4, while below row 5 appends a
		/// sixth row.
		/// </summary>
		public static Row InsertRow(Row wdRowCurrent, InsertDirection insertDirection)
		{
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					// The row's Parent is expected to be its Table. The as-cast yields null
					// otherwise, and the later Rows access would then throw into the catch.
					Table wdTable = wdRowCurrent.Parent as Table;
					Row wdRowInserted = null;

					object iRow = Type.Missing;
					if (insertDirection == InsertDirection.Above)
					{
						iRow = wdRowCurrent;
					}
					else if (wdRowCurrent.Index < wdTable.Rows.Count)
					{
						iRow = wdTable.Rows[wdRowCurrent.Index + 1];
					}
					wdRowInserted = wdTable.Rows.Add(ref iRow);

					return wdRowInserted;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					throw;
				}
			}
		}
    /// <summary>
    /// Acts on the table columns covered by the given selection. A direction other than Left or
    /// Right inserts nothing and raises no error.
    /// </summary>
    public static void InsertColumn(Microsoft.Office.Interop.Word.Selection wdSelection, InsertDirection insertDirection)
    {
		using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
		{
			try
			{
				if (insertDirection == InsertDirection.Left)
				{
					wdSelection.InsertColumns();
				}
				else if (insertDirection == InsertDirection.Right)
				{
					wdSelection.InsertColumnsRight();
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
				throw;
			}
		}
    }
    #endregion
    #region Handle Document Properties
		/// <summary>
		/// Add or alter the value of a custom document property.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="propertyName"></param>
		/// <param name="propertyValue"></param>
		/// <returns></returns>
    [Obsolete("This function is no longer used.")]
    public static bool WriteCustomProperties(Document doc, string propertyName, string propertyValue)
    {
			// Looks for an existing property by exact, case-sensitive name. If none exists, it
			// adds a new string property that is not linked to document content; if one exists, it
			// overwrites the value. It returns true on success and rethrows any interop failure
			// after logging it.
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				bool bFind = false;
				// The cast happens before the try block, so a failure here is neither logged nor
				// converted.
				Microsoft.Office.Core.DocumentProperties docProperties = doc.CustomDocumentProperties as Microsoft.Office.Core.DocumentProperties;

				try
				{
					foreach (Microsoft.Office.Core.DocumentProperty docProperty in docProperties)
					{
						if (docProperty.Name.CompareTo(propertyName) == 0)
						{
							bFind = true;
							break;
						}
					}

					if (bFind == false)
					{
						docProperties.Add(propertyName, false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, propertyValue, null);
					}

					else
					{
						docProperties[propertyName].Value = propertyValue;
					}

					return true;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					throw;
				}
			}
    }

		/// <summary>
		/// Get the values of custom document properties.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="properties"></param>
		/// <returns></returns>
    [Obsolete("This function is no longer used.")]
    public static bool ReadCustomProperties(Document doc, ref System.Collections.ArrayList properties)
    {
			// Each list element must be an object[] whose slot 1 is overwritten in place, which is
			// why the list can be read back by the caller. A property that cannot be read gets
			// string.Empty, because ReadCustomProperty swallows its own errors. An element that is
			// not an object[], or whose name slot is null, throws and is rethrown.
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					for (int i = 0; i < properties.Count; i++)
					{
						// column 0 is the property name, column 1 is property value
						((object[])properties[i])[1] = ReadCustomProperty(doc, ((object[])properties[i])[0].ToString());
					}

					return true;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					throw;
				}
			}
    }

		/// <summary>
		/// Read the passed custom document property.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="propertyName"></param>
		/// <returns></returns>
    public static string ReadCustomProperty(Document doc, string propertyName)
    {
			// Indexing the property collection by a missing name throws, and so does a null value.
			// Both cases, and any other failure, come back as string.Empty, so callers cannot tell
			// a missing property from an empty one.
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					Microsoft.Office.Core.DocumentProperties docProperties = doc.CustomDocumentProperties as Microsoft.Office.Core.DocumentProperties;
					return ((object)docProperties[propertyName].Value).ToString();
				}
				catch
				{
					return string.Empty;
				}
			}
    }

    #endregion
    #region Bookmarks

    /// <summary>
    /// Returns an empty list for a null collection. StartsWith is case-sensitive, and an empty
    /// prefix matches every bookmark. Unlike its neighbours, this method has no FunctionTimer.
    /// </summary>
    public static List<Bookmark> GetAllBookmarksWithPrefix(Bookmarks wdBookmarks, string strPrefix)
    {
      List<Bookmark> lstBookmarks = new List<Bookmark>();

      try
      {
        if (wdBookmarks != null)
        {
          foreach (Bookmark wdBkmk in wdBookmarks)
          {
            if (wdBkmk.Name.StartsWith(strPrefix))
            {
              lstBookmarks.Add(wdBkmk);
            }
          }
        }
      }
      catch (Exception e)
      {
        GaldalinTrace.WriteException(e);
        throw;
      }
      return lstBookmarks;
     }
		/// <summary>
		/// Delegates to the Bookmarks overload using the bookmarks inside the selection.
		/// </summary>
		public static Bookmark GetFirstBookmarkWithPrefix(Microsoft.Office.Interop.Word.Selection wordSelection, string strBookmarkPrefix)
		{
			using (new Galdalin.CommonLibrary.Tracing.FunctionTimer(strBookmarkPrefix))
			{
				return GetFirstBookmarkWithPrefix(wordSelection.Bookmarks, strBookmarkPrefix);
			}
		}
		/// <summary>
		/// Delegates to the Bookmarks overload using the bookmarks inside the range.
		/// </summary>
		public static Bookmark GetFirstBookmarkWithPrefix(Microsoft.Office.Interop.Word.Range wordRange, string strBookmarkPrefix)
		{
			using (new Galdalin.CommonLibrary.Tracing.FunctionTimer(strBookmarkPrefix))
			{
				return GetFirstBookmarkWithPrefix(wordRange.Bookmarks, strBookmarkPrefix);
			}
		}
		/// <summary>
		/// Returns the first bookmark, in collection order, whose name starts with the prefix, or
		/// null if none does. An error during enumeration is logged but not rethrown, so the caller
		/// also gets null, or a match found before the failure.
		/// </summary>
		public static Bookmark GetFirstBookmarkWithPrefix(Microsoft.Office.Interop.Word.Bookmarks wordBookmarks, string strBookmarkPrefix)
		{
			using (Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer(strBookmarkPrefix))
			{
				Microsoft.Office.Interop.Word.Bookmark wordFirstBookmark = null;
				try
				{
					foreach (Microsoft.Office.Interop.Word.Bookmark wdBookmark in wordBookmarks)
					{
						if (wdBookmark.Name.StartsWith(strBookmarkPrefix))
						{
							wordFirstBookmark = wdBookmark;
							break;
						}
					}
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
				}
				return wordFirstBookmark;
			}
		}

    /// <summary>
    /// Get the start, end, and length of a bookmark.
    /// </summary>
    /// <param name="bk"></param>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="length"></param>
    public static void GetBookmarkArea(Bookmark bk, out int start, out int end, out int length)
    {
			// Length is derived from the two positions; a bookmark spanning 10..25 yields start
			// 10, end 25, length 15. A collapsed bookmark gives length 0. On failure the out
			// values are never assigned, because the exception is rethrown.
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					start = bk.Start;
					end = bk.End;
					length = bk.End - bk.Start;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					throw;
				}
			}
    }

    /// <summary>
    /// Delete a bookmark.
    /// </summary>
    /// <param name="wordBkmk"></param>
    public static void DeleteBookmark(Bookmark wordBkmk)
    { 
			// The bookmark's Name is read while constructing the timer, outside the try block, so
			// an error at that point escapes without being logged.
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer(wordBkmk.Name))
			{
				try
				{
					wordBkmk.Delete();
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					throw;
				}
			}
    }
    #endregion
    #region Handle Change Bars, Selection, and Cell Ranges

		/// <summary>
		/// Return true if one of the cells is merged, i.e. ugly.
		/// </summary>
		/// <param name="wordCells"></param>
		/// <returns></returns>
		public static bool IsMergeCellInCollection(Cells wordCells)
		{
			// Returns true as soon as a cell with NestingLevel above 1 is found, meaning a cell
			// inside a nested table. Any exception raised while enumerating also yields true. A
			// collection whose cells all sit at level 1 returns false.
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				bool functionReturnValue = false;
				try
				{
					functionReturnValue = false;
					foreach (Cell wdCell in wordCells)
					{
						if (wdCell.NestingLevel > 1 && functionReturnValue == false)
						{
							functionReturnValue = true;
						}
						if (functionReturnValue)
						{
							return functionReturnValue;
						}
					}
					return functionReturnValue;
				}
				catch (Exception)
				{
          // This error is expected if the cell is merged either horizontally or vertically
					functionReturnValue = true;
				}
				return functionReturnValue;
			}
		}

		/// <summary>
		/// Return true if the table has merged cells vertically.
		/// </summary>
		/// <param name="wdTable"></param>
		/// <returns></returns>
		public static bool IsTableHasVerticalMergedCells(Table wdTable)
		{
			// The result relies on whether indexing the first row throws. If the access succeeds,
			// the answer is false. If it fails, the answer is true only when the table is not
			// uniform; a uniform table still reports false.
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					Row wdRow1 = wdTable.Rows[1];

					return false;
				}
				catch
				{
					return !wdTable.Uniform;
				}
			}
		}

		/// <summary>
		/// Return true if the table has merged cells horizontally.
		/// </summary>
		/// <param name="wdTable"></param>
		/// <returns></returns>
		public static bool IsTableHasHorizontalMergedCells(Table wdTable)
		{
			// First probes Columns[1]; if that succeeds, the answer is false. If it fails and the
			// table is non-uniform, the method walks the rows with Next and compares each row's
			// cell count with Columns.Count. For example, with 3 columns, a row holding 2 cells
			// gives true. Any failure during that walk also gives true. A uniform table reports
			// false.
			using (Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					bool returnValue = false;
					try
					{
						Column wdColumn1 = wdTable.Columns[1];
					}
					catch 
					{
						if (!wdTable.Uniform)
						{
							try
							{
								int ColCount = wdTable.Columns.Count;
								int RowCount = wdTable.Rows.Count;
								Row wdRow = wdTable.Rows[1];

								for (int i = 0; i < RowCount; i++)
								{
									if (wdRow.Cells.Count != ColCount)
									{
										returnValue = true;
										break;
									}
									wdRow = wdRow.Next;
								}
							}
							catch 
							{
								returnValue = true;
							}
						}
					}

					return returnValue;
				}
				finally
				{
				}
			}
		}

		/// <summary>
		/// Return true if the table has mixed cell widths.
		/// </summary>
		/// <param name="table"></param>
		/// <returns></returns>
		public static bool IsTableHasMixedCellWidth(Table table)
		{
			// Reading the first column's width is the probe: success means false. Only an
			// exception whose message contains the phrase "mixed cell widths" returns true; any
			// other failure returns false, and nothing is logged.
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					var wordTable = table;
					float width = wordTable.Columns[1].Width;
					return false;
				}
				catch (Exception e)
				{
					if (e.Message.IndexOf("mixed cell widths") > -1)
					{
						return true;
					}
					return false;
				}
			}
		}

    /// <summary>
    /// Force the current selection to non-bold text with the automatic color.
    /// </summary>
    /// <param name="formattedRange"></param>
    public static void SetFontColorAndWeight(Microsoft.Office.Interop.Word.Range formattedRange)
    {
			// Both properties are set on the same Font object taken from the range. Bold 0 is
			// false in Word's integer booleans.
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					var wordFont = formattedRange.Font;
					wordFont.Color = WdColor.wdColorAutomatic;
					wordFont.Bold = 0;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					throw;
				}
			}
    }

    /// <summary>
    /// Pretty self-explanatory.  This function gets rid of CR that may appear undesirably
    /// at the beginning of the line after the spacer row has been deleted or undesirably at the end 
    /// of the table after the table's been moved.  This function is a work-around for
    /// a Word bug.
    /// </summary>
    /// <param name="strText"></param>
    /// <returns></returns>
    public static string RemoveLastLineBreaks(string strText)
    {
			// Strips trailing runs of character code 7 and carriage returns, working backwards
			// from the end. For example, "ab\r" followed by char 7 loses the char 7, then the
			// "\r", giving "ab". Null and empty input come back unchanged. Text made only of such
			// characters becomes empty, because the loop stops at iLen 0.
			try
			{
				if (string.IsNullOrEmpty(strText) == false)
				{
					int iLen = strText.Length;
					if (strText[iLen - 1] == 0x7 || strText[iLen - 1] == '\r')
					{
						StringBuilder strBuild = new StringBuilder(strText);
						// iLen is decremented before the removal, so the index passed is the last
						// character's position; iLen then equals the new length used by the loop.
						strBuild.Remove(iLen -= 1, 1);

						while (iLen > 0 && (strBuild[iLen - 1] == 0x7 || strBuild[iLen - 1] == '\r'))
						{
							strBuild.Remove(iLen -= 1, 1);
						}
						strText = strBuild.ToString();
					}
				}

				return strText;
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
				throw;
			}
    }

    #endregion
    #region Comments and Users
		/// <summary>
		/// Copies the application's user name, initials and address. On any failure all three
		/// outputs are set to null instead of throwing, so callers must check for null.
		/// </summary>
		public static void GetApplicationUser(out string strUserName, out string strUserInitials, out string strUserAddress)
		{
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					Microsoft.Office.Interop.Word.Application app = Globals.ThisDocument.ThisApplication;
					strUserName = app.UserName;
					strUserInitials = app.UserInitials;
					strUserAddress = app.UserAddress;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					strUserName = null;
					strUserInitials = null;
					strUserAddress = null;
				}
			}
		}

		/// <summary>
		/// The timer is created only when at least one value differs, and each property is written
		/// only when it differs. Unchanged values therefore cause no writes. Failures are logged
		/// and swallowed.
		/// </summary>
		public static void ChangeApplicationUser(string strUserName, string strUserInitials, string strUserAddress)
		{
			try
			{
				if ((Globals.ThisDocument.ThisApplication.UserName != strUserName ||
					Globals.ThisDocument.ThisApplication.UserInitials != strUserInitials ||
					Globals.ThisDocument.ThisApplication.UserAddress != strUserAddress))
				{
					using (Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer(strUserName + ", " + strUserInitials + ", " + strUserAddress))
					{
						if (Globals.ThisDocument.ThisApplication.UserName != strUserName)
						{
							Globals.ThisDocument.ThisApplication.UserName = strUserName;
						}
						if (Globals.ThisDocument.ThisApplication.UserInitials != strUserInitials)
						{
							Globals.ThisDocument.ThisApplication.UserInitials = strUserInitials;
						}
						if (Globals.ThisDocument.ThisApplication.UserAddress != strUserAddress)
						{
							Globals.ThisDocument.ThisApplication.UserAddress = strUserAddress;
						}
					}
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
				return;
			}
		}

		/// <summary>
		/// Delete comments from whatever user with the doc.DeleteAllComments method.
		/// </summary>
		/// <param name="doc"></param>
		public static void RemoveAllComments(Document doc)
		{
			// Delegates to Word, which removes every comment regardless of author.
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					doc.DeleteAllComments();
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					throw;
				}
			}
		}

		/// <summary>
		/// Remove the comments that were created by the passed user.
		/// </summary>
		/// <param name="strUser"></param>
		public static void RemoveAllCommentsByUser(string strUser)
		{
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer(strUser))
			{
				try
				{
					// Deleting comment i shifts the later comments down by one. Counting down
					// means the indexes still to visit are all below i and are unaffected, so no
					// comment is skipped.
					for (int i = Globals.ThisDocument.Comments.Count; i >= 1; i--)
					{
						Microsoft.Office.Interop.Word.Comment comment = Globals.ThisDocument.Comments[i];
						// Deleting while walking the Comments collection from last to first. The author
						// match is exact and case-sensitive.
						if (comment.Author.CompareTo(strUser) == 0)
						{
							comment.Delete();
						}
					}
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					throw;
				}
			}
		}

		/// <summary>
		/// Add a comment to the beginning of a range.
		/// </summary>
		/// <param name="range"></param>
		/// <param name="strComment"></param>
		public static void AddComment(Microsoft.Office.Interop.Word.Range range, string strComment)
		{
			// The timer records the comment text and the current user initials. The comment is
			// anchored to the range's own document, which can differ from Globals.ThisDocument.
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer(strComment, Globals.ThisDocument.ThisApplication.UserInitials))
			{
				try
				{
					object comment = strComment;
					// Comments.Add takes its text by ref as an object, hence the boxing above.
					range.Document.Comments.Add(range, ref comment);
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					throw;
				}
			}
		}

		/// <summary>
		/// Grants the "everyone" editor permission on the range, which makes it editable under
		/// document protection. The shared static box is passed by ref. LockDocument removes all
		/// such grants.
		/// </summary>
		public static void AddEditorToRange(Microsoft.Office.Interop.Word.Range wordRange)
		{
			try
			{
				wordRange.Editors.Add(ref m_wdEditorEveryone);
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
				throw;
			}
		}

		/// <summary>
		/// Removes every editable range granted to everyone, which undoes AddEditorToRange across
		/// the whole document.
		/// </summary>
		public static void LockDocument()
		{
			RemoveEditableRangesFromDocument(WdEditorType.wdEditorEveryone);
		}

		public static void RemoveEditableRangesFromDocument(WdEditorType wdEditorType)
		{
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					object iEditorType = wdEditorType;

					// The enum is boxed because DeleteAllEditableRanges takes its argument by ref.
					Globals.ThisDocument.DeleteAllEditableRanges(ref iEditorType);
				}
				catch (Exception ewi)
				{
					GaldalinTrace.WriteException(ewi);
					throw;
				}
			}
		}
		#endregion

		#region Handle Cell Navigation

		/// <summary>
		/// A cell is last when it sits in the table's final row and its column index equals that
		/// row's own cell count. Using the row's count lets rows with fewer cells work. For
		/// example, in a 4-row table whose last row has 3 cells, cell (4,3) gives true.
		/// </summary>
		public static bool IsLastCellInTable(Microsoft.Office.Interop.Word.Cell wordCell, Microsoft.Office.Interop.Word.Table wordTable)
		{
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					bool returnVal = false;
					Row testRow = wordCell.Row;
					if (wordCell.RowIndex == wordTable.Rows.Count && wordCell.ColumnIndex == testRow.Cells.Count)
					{
						returnVal = true;
					}

					return returnVal;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					throw;
				}
			}
		}
	
		#endregion

		#region Use to decrease Word response times and allow content to build

		/// <summary>
		/// Moves the selection by nCount units of the given type. Extend is left as Missing, so no
		/// extend mode is passed to Word. There is no try block here; interop errors reach the
		/// caller unlogged.
		/// </summary>
		public static void MoveLeft(Microsoft.Office.Interop.Word.Selection wdSelection, WdUnits eUnits, int nCount)
		{
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer(eUnits.ToString() +", " + nCount.ToString()))
			{
				object Unit = eUnits;
				object Count = nCount;
				object Extend = Type.Missing;
				wdSelection.MoveLeft(ref Unit, ref Count, ref Extend);
			}
		}
		/// <summary>
		/// Mirror of MoveLeft for the rightward direction, with the same unguarded interop call.
		/// </summary>
		public static void MoveRight(Microsoft.Office.Interop.Word.Selection wdSelection, WdUnits eUnits, int nCount)
		{
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer(eUnits.ToString() + ", " + nCount.ToString()))
			{
				object Unit = eUnits;
				object Count = nCount;
				object Extend = Type.Missing;
				wdSelection.MoveRight(ref Unit, ref Count, ref Extend);
			}
		}

		/// <summary>
		/// Selects every table in the document in turn and then calls Select on the saved Selection
		/// object. Errors are logged but not rethrown.
		/// </summary>
		public static void SelectEachTableOneByOne()
		{
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					// save current selection
					Microsoft.Office.Interop.Word.Selection s = Globals.ThisDocument.ThisApplication.Selection;

					foreach(Table t in Globals.ThisDocument.Tables)
					{
						t.Select();
					}

					// restore selection
					s.Select();
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
				}
			}
		}

		/// <summary>
		/// Reads the drag-and-drop option only when IsAnyDocumentOpen reports an open document.
		/// With no document open, or on any error, it returns false.
		/// </summary>
		public static bool GetAllowDragAndDrop()
		{
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					bool bResult = false;
					if (Galdalin.CommonLibrary.OfficeInterop.WordLibrary.IsAnyDocumentOpen(Globals.ThisDocument.ThisApplication))
					{
						bResult = Globals.ThisDocument.ThisApplication.Options.AllowDragAndDrop;
					}
					return bResult;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					return false;
				}
			}
		}
		/// <summary>
		/// Writes the option only when a document is open and the value actually changes; the timer
		/// measures just that write. Errors are logged and swallowed.
		/// </summary>
		public static void SetAllowDragAndDrop(bool bNewValue)
		{
			try
			{
				if (Galdalin.CommonLibrary.OfficeInterop.WordLibrary.IsAnyDocumentOpen(Globals.ThisDocument.ThisApplication))
				{
					bool currentValue = Globals.ThisDocument.ThisApplication.Options.AllowDragAndDrop;
					if (currentValue != bNewValue)
					{
						using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer(bNewValue.ToString()))
						{
							Globals.ThisDocument.ThisApplication.Options.AllowDragAndDrop = bNewValue;
						}
					}
				}
			}
			catch (Exception ew)
			{
				GaldalinTrace.WriteException(ew);
			}
		}

		/// <summary>
		/// Returns false when no document is open or the read fails; otherwise it returns the
		/// application's print-background setting.
		/// </summary>
		public static bool GetPrintBackground()
		{
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					bool bResult = false;
					if (Galdalin.CommonLibrary.OfficeInterop.WordLibrary.IsAnyDocumentOpen(Globals.ThisDocument.ThisApplication))
					{
						bResult = Globals.ThisDocument.ThisApplication.Options.PrintBackground;
					}
					return bResult;
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
					return false;
				}
			}
		}

		/// <summary>
		/// Writes the print-background option only when a document is open and the new value
		/// differs. Both timers record the requested value, and errors are logged without
		/// rethrowing.
		/// </summary>
		public static void SetPrintBackground(bool bNewValue)
		{
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer(bNewValue.ToString()))
			{
				// only do work if new val different from old
				using(Galdalin.CommonLibrary.Tracing.FunctionTimer subft = new Galdalin.CommonLibrary.Tracing.FunctionTimer(bNewValue.ToString()))
				{
					try
					{
						if (Galdalin.CommonLibrary.OfficeInterop.WordLibrary.IsAnyDocumentOpen(Globals.ThisDocument.ThisApplication))
						{
							bool currentValue = Globals.ThisDocument.ThisApplication.Options.PrintBackground;
							if (currentValue != bNewValue)
							{
								Globals.ThisDocument.ThisApplication.Options.PrintBackground = bNewValue;
							}
						}
					}
					catch (Exception e)
					{
						GaldalinTrace.WriteException(e);
					}
				}
			}
		}


		/// <summary>
		/// Empties the document's undo history, so earlier edits can no longer be undone. Failures
		/// are only logged.
		/// </summary>
		public static void UndoClear()
		{
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					Globals.ThisDocument.UndoClear();
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
				}
			}
		}

		/// <summary>
		/// Epic hack but need to wait till the document is ready when the Word instance is busy.
		/// </summary>
		/// <param name="wdDoc"></param>
		public static void WaitForWord(Microsoft.Office.Interop.Word._Document wdDoc)
		{
			// Polls the document's Name up to 10 times, sleeping one second after each failed
			// read. A responsive document returns at once. If it fails three times and then
			// succeeds, the wait is about three seconds; if all attempts fail, the method gives up
			// silently after about ten seconds. Each failure is logged.
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				int i = 0;
				while (i < 10)
				{
					try
					{
						string strInit = wdDoc.Name;
						break;
					}
					catch (Exception ewi)
					{
						GaldalinTrace.WriteException(ewi);
						i++;
						try
						{
							System.Threading.Thread.Sleep(1000);
						}
						catch
						{
						}
					}
				}
			}
		}

		/// <summary>
		/// Epic hack.  Dangerous to use without calling wait for word.
		/// </summary>
		/// <param name="wdDoc1"></param>
		/// <param name="wdDoc2"></param>
		/// <returns></returns>
		[Obsolete("Avoid this function because FullName fails when Word is busy.")]
		public static bool IsSameFullName(Microsoft.Office.Interop.Word.Document wdDoc1, Microsoft.Office.Interop.Word.Document wdDoc2)
		{
			// Compares the full paths case-insensitively. A null document on either side, or a
			// failed read, gives false, with the failure logged.
			bool bRet = false;
			try
			{
				if (wdDoc1 != null && wdDoc2 != null)
				{
					bRet = (String.Compare(wdDoc1.FullName, wdDoc2.FullName, true) == 0);
				}
			}
			catch (Exception e)
			{
				GaldalinTrace.WriteException(e);
			}
			return bRet;
		}



		/// <summary>
		/// Asks Word to recompute page breaks for the add-in's document. Errors are logged and not
		/// rethrown.
		/// </summary>
		public static void ForceRepaginateDocument()
		{
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer())
			{
				try
				{
					Globals.ThisDocument.Repaginate();
				}
				catch (Exception e)
				{
					GaldalinTrace.WriteException(e);
				}
			}
		}

		/// <summary>
		/// epic hack.  it doesn't quite work.  it would be nice to wait till Word is done saving, it may be
		/// a limitation of not having the C++ ThreadState scoping facility available in .NET,
		/// or some other limitation, or it may never be possible, but at least this function
		/// doesn't cause deadlocks in the app (as in all the other attempts)
		/// </summary>
		[Obsolete("This function likes to cause deadlocks.  Dangerous!")]
		public static void WaitForWordToFinishSave()
		{
			// The body only constructs and disposes a FunctionTimer with the argument 3; nothing
			// else runs.
			using(Galdalin.CommonLibrary.Tracing.FunctionTimer functiontimer = new Galdalin.CommonLibrary.Tracing.FunctionTimer(3))
			{
			}
		}
		#endregion
	}
}
