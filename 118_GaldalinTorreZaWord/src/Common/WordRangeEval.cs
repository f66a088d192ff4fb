using System;
//
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Word.Common
{
    /// <summary>
    /// Predicates over a Word range; each traces and rethrows any COM error instead of returning
    /// false.
    /// </summary>
    internal static class WordRangeEval
	{
		/// <summary>
		/// evaluates a range to determine whether is contains a single table
		/// </summary>
		/// <param name="wdRange">a Word range object</param>
		/// <returns>true, if exists a single table in the range. false, otherwise</returns>
		public static bool ContainsSingleTable(Range wdRange)
		{
			using (new FunctionTimer(4))
			{
				try
				{
					// Word counts every table the range touches, so a range that partly overlaps
					// one table also counts as one.
					if(wdRange.Tables.Count==1)
						return true;
					else
						return false;
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// evaluates a range to determine whether it is located within a single table
		/// </summary>
		/// <param name="wdRange">a Word range object</param>
		/// <returns>true, if exists a single table in the range and range is located within that table. false, otherwise</returns>
		/// <remarks>
		///	Table-----------------||-----------------
		/// SELECTION                   SELECTION
		/// </remarks>
		public static bool IsWithinTable(Range wdRange)
		{
			using (new FunctionTimer(4))
			{
				try
				{
					// Tables[1] is safe only because the count check comes first; the &&
					// short-circuit keeps that order required.
					if(wdRange.Tables.Count==1 
					   && wdRange.Start>=wdRange.Tables[1].Range.Start 
					   && wdRange.End <=wdRange.Tables[1].Range.End)
						return true;
					else
						return false;
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

        /// <summary>
		/// evaluates a range to determine whether contains a entire table
		/// </summary>
		/// <param name="wdRange">a Word range object</param>
		/// <returns>true, if exists a single table in the range and the selection is the entire table. false, otherwise</returns>
		/// <remarks>
		///	Table-----------------||
		///|<--                   -->|
		///       SELECTION
		/// </remarks>
		public static bool ContainsSingleEntireTable(Range wdRange)
		{
			using (new FunctionTimer(4))
			{
				try
				{
					// Exact equality of both ends; one character more or less on either side gives
					// false.
					if(wdRange.Tables.Count==1 
						&& wdRange.Start==wdRange.Tables[1].Range.Start
						&& wdRange.End==wdRange.Tables[1].Range.End)
						return true;
					else
						return false;
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// checks whether a Range contains more than one table
		/// </summary>
		/// <param name="wdRange">a Word range object</param>
		/// <returns>true, when the range contains more than one tables. false, otherwise</returns>
		public static bool ContainsMultipleTables(Range wdRange)
		{
			using (new FunctionTimer(4))
			{
				try
				{
					if(wdRange.Tables.Count>1)
						return true;
					else
						return false;
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// checks whether a Range contains more than one entire table
		/// </summary>
		/// <param name="wdRange">a Word range object</param>
		/// <returns>true, when the range contains more than one tables. false, otherwise</returns>
		/// <remarks>Table1:-----------------||Table2:-----------------
		///|<--                   -->|       |<--                   -->|
		///            SELECTION
		/// </remarks>
		public static bool ContainsMultipleEntireTables(Range wdRange)
		{
			using (new FunctionTimer(4))
			{
				try
				{
					// Only the first and last tables are checked; tables between them are covered
					// because the range spans both ends.
					if(wdRange.Tables.Count>1 
						&& wdRange.Start<=wdRange.Tables[1].Range.Start
						&& wdRange.End>=wdRange.Tables[wdRange.Tables.Count].Range.End)
						return true;
					else
						return false;
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// evaluates whether a range is located just on one table row
		/// </summary>
		/// <param name="wdRange">a Word range object</param>
		/// <returns>true, if a range is located just in one table row. false otherwise</returns>
		public static bool IsWithinRow(Range wdRange)
		{
			using (new FunctionTimer(4))
			{
				try
				{
					// The last two bounds follow from the first two whenever the range is not
					// reversed; the row checks also need at least one table, since Rows fails
					// outside a table.
					if(wdRange.Tables.Count>0
						&& wdRange.Rows.Count==1
						&& wdRange.Start>=wdRange.Rows[1].Range.Start
						&& wdRange.End<=wdRange.Rows[1].Range.End
						&& wdRange.End>=wdRange.Rows[1].Range.Start
						&& wdRange.Start<=wdRange.Rows[1].Range.End)
						return true;
					else
						return false;
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// evaluates a range for a table row. The conditions are:
		/// there is at least one table in the range
		/// the range contains a single and only row of the table
		/// </summary>
		/// <param name="wdRange"></param>
		/// <returns></returns>
		/// <remarks>
		/// Legal cases, containing at least one character of the Row:
		///			
		///			TableRowCell1|TableRowCell2|TableRowCell3|
		///			xxxxxxxxxxxxx|xxxxxxxxxxxxx|xxxxxxxxxxxxx|
		/// 
		///		 xxTableRowCell1|TableRowCell2|TableRowCell3|
		///		 .xxxxxxxxxxxxx |xxxxxxxxxxxxx|xxxxxxxxxxxxx|
		///
		///		 .TableRowCell1x|TableRowCell2|TableRowCell3|
		///		 .xxxxxxxxxxxxx.|xxxxxxxxxxxxx|xxxxxxxxxxxxx|
		///
		///		 .TableRowCell1 |TableRowCell2|TableRowCelx3x|
		///		 .xxxxxxxxxxxxx |xxxxxxxxxxxxx|xxxxxxxxxxxxx.|
		/// </remarks>
		public static bool ContainsSingleRow(Range wdRange)
		{
			using (new FunctionTimer(4))
			{
				try
				{
					// Any overlap with exactly one row is enough, which covers the partial
					// selections shown above.
					if(wdRange.Tables.Count>0
						&& wdRange.Rows.Count==1)
						return true;
					else
						return false;
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

        /// <summary>
		/// evaluates a range for a table row. The conditions are:
		/// there is at least one table in the range
		/// the range contains a single and only table row of the table
		/// </summary>
		/// <param name="wdRange"></param>
		/// <returns></returns>
		/// <remarks>
		/// Legal cases:
		///			
		///			TableRowCell1|TableRowCell2|TableRowCell3|
		///		<--	xxxxxxxxxxxxx|xxxxxxxxxxxxx|xxxxxxxxxxxxx	-->
		/// </remarks>
		public static bool ContainsSingleEntireRow(Range wdRange)
		{
			using (new FunctionTimer(4))
			{
				try
				{
					if(wdRange.Tables.Count>0
						&& wdRange.Rows.Count==1
						&& wdRange.Start==wdRange.Rows[1].Range.Start
						&& wdRange.End==wdRange.Rows[1].Range.End)
						return true;
					else
						return false;
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// checks whether a Range contains more than one row
		/// </summary>
		/// <param name="wdRange">a Word range object</param>
		/// <returns>true, when the range contains more than one row. false, otherwise</returns>
		public static bool ContainsMultipleRows(Range wdRange)
		{
			using (new FunctionTimer(4))
			{
				try
				{
					// Requires a table first, since Rows on a range outside any table raises an
					// error.
					if(wdRange.Tables.Count>0 && wdRange.Rows.Count>1)
						return true;
					else
						return false;
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// checks whether a Range contains more than one table entire row
		/// </summary>
		/// <param name="wdRange">a Word range object</param>
		/// <returns>true, when the range contains more than one table row. false, otherwise</returns>
		/// <remarks>Row1:TableRowCell1|TableRowCell2|TableRowCell3|
		///|<--           xxxxxxxxxxxxx|xxxxxxxxxxxxx|xxxxxxxxxxxxx -->|
		///              Row2:TableRowCell1|TableRowCell2|TableRowCell3|
		///           			xxxxxxxxxxxxx|xxxxxxxxxxxxx|xxxxxxxxxxxxx|
		///						 xxxxxxxxxxxxx|xxxxxxxxxxxxx|xxxxxxxxxxxxx| 
		///</remarks>
		public static bool ContainsMultipleEntireRows(Range wdRange)
		{
			using (new FunctionTimer(4))
			{
				try
				{
					// Like the table version, only the first and last row bounds are checked.
					if(wdRange.Tables.Count>0
						&& wdRange.Rows.Count>1
						&& wdRange.Start<=wdRange.Rows[1].Range.Start
						&& wdRange.End>=wdRange.Rows[wdRange.Rows.Count].Range.End)
						return true;
					else
						return false;
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// evaluates whether a range is located just in one table cell
		/// </summary>
		/// <param name="wdRange">a Word range object</param>
		/// <returns>true, if a range is located just in one table cell. false otherwise</returns>
		public static bool IsWithinCell(Range wdRange)
		{
			using (new FunctionTimer(4))
			{
				try
				{
					// Same shape as IsWithinRow, applied to a single cell.
					if(wdRange.Tables.Count>0
						&& wdRange.Cells.Count==1
						&& wdRange.Start>=wdRange.Cells[1].Range.Start
						&& wdRange.End<=wdRange.Cells[1].Range.End
						&& wdRange.End>=wdRange.Cells[1].Range.Start
						&& wdRange.Start<=wdRange.Cells[1].Range.End)
						return true;
					else
						return false;
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// evaluates a range for a cell. The criteria are:
		/// there is at least one table in the range
		/// the range contains a single and only cell of the table
		/// </summary>
		/// <param name="wdRange">a Word range object</param>
		/// <returns>true, if the range contains any portion of the entire cell. false otherwise</returns>
		/// <remarks>
		/// Legal cases, containing at least one character of the cell:
		///			TableRowCell1|TableRowCell2|TableRowCell3|
		///			xxxxxxxxxxxxx|xxxxxxxxxxxxx|xxxxxxxxxxxxx|
		/// 
		///		 xxTableRowCell1|TableRowCell2|TableRowCell3|
		///		 .xxxxxxxxxxxxx |xxxxxxxxxxxxx|xxxxxxxxxxxxx|
		///
		///		 .TableRowCell1x|TableRowCell2|TableRowCell3|
		///		 .xxxxxxxxxxxxx.|xxxxxxxxxxxxx|xxxxxxxxxxxxx|
		///
		///		 .TableRowCell1 |TableRowCell2|TableRowCelx3x|
		///		 .xxxxxxxxxxxxx |xxxxxxxxxxxxx|xxxxxxxxxxxxx.|
		/// </remarks>
		public static bool ContainsSingleCell(Range wdRange)
		{
			using (new FunctionTimer(4))
			{
				try
				{
					// Any overlap with exactly one cell counts, including a bare insertion point
					// inside it.
					if(wdRange.Tables.Count>0
						&& wdRange.Cells.Count==1)
						return true;
					else
						return false;
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

        /// <summary>
		/// evaluates a range for a cell. The conditions are:
		/// there is at least one table in the range
		/// the range contains a single and only cell of the table
		/// </summary>
		/// <param name="wdRange"></param>
		/// <returns></returns>
		/// <remarks>
		/// Legal cases:
		///			
		///			TableRowCell1|TableRowCell2|TableRowCell3|
		///		  <--xxxxxxxxxxxxx-->|TableRowCell2|TableRowCell3|
		/// </remarks>
		public static bool ContainsSingleEntireCell(Range wdRange)
		{
			using (new FunctionTimer(4))
			{
				try
				{
					// Exact equality with the cell's range, which in Word includes the end-of-cell
					// marker.
					if(wdRange.Tables.Count>0
						&& wdRange.Cells.Count==1
						&& wdRange.Start==wdRange.Cells[1].Range.Start
						&& wdRange.End==wdRange.Cells[1].Range.End)
						return true;
					else
						return false;
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// checks whether a Range contains more than one cell
		/// </summary>
		/// <param name="wdRange">a Word range object</param>
		/// <returns>true, when the range contains more than one cell. false, otherwise</returns>
		public static bool ContainsMultipleCells(Range wdRange)
		{
			using (new FunctionTimer(4))
			{
				try
				{
					if(wdRange.Tables.Count>0
						&& wdRange.Cells.Count>1)
						return true;
					else
						return false;
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		/// <summary>
		/// checks whether a Range ends with an entire cell
		/// </summary>
		/// <param name="wdRange">a Word range object</param>
		/// <returns>true, when the range ends with an entire table cell. false, otherwise</returns>
		///  Table1: Cell1|Cell2 Row1
		///			Cell3|Cell4 Row2
		///	                |<--    Selection ends here   -->|
		public static bool EndsWithEntireCell(Range wdRange)
		{
			using (new FunctionTimer(4))
			{
				try
				{
					// Cells.Count is used as the index of the last cell, so the range must touch
					// at least one cell for the indexer to succeed.
					if(wdRange.Tables.Count>0
						&& wdRange.Start<=wdRange.Cells[wdRange.Cells.Count].Range.Start
						&& wdRange.End==wdRange.Cells[wdRange.Cells.Count].Range.End)
						return true;
					else
						return false;
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

        	/// <summary>
		/// checks whether a Range ends with an entire row
		/// </summary>
		/// <param name="wdRange">a Word range object</param>
		/// <returns>true, when the range ends with an entire table row. false, otherwise</returns>
		///  Table1: Cell1|Cell2 Row1
		///			Cell3|Cell4 Row2
		///    |<--            Selection ends here          -->|
		public static bool EndsWithEntireRow(Range wdRange)
		{
			using (new FunctionTimer(4))
			{
				try
				{
					if(wdRange.Tables.Count>0)
					{
                        // A new Range over the same span, so MoveStart below leaves the caller's
                        // wdRange where it was.
                        object rangeStart = wdRange.Start, rangeEnd = wdRange.End;
                        Range selectedRange = wdRange.Document.Range(ref rangeStart, ref rangeEnd);
                        object units = WdUnits.wdCharacter;
                        // Signed offset from the range start to the start of the last table; e.g.
                        // start 100 and table start 140 give 40, moving the start forward into
                        // that table.
                        object strRowEnd = wdRange.Tables[wdRange.Tables.Count].Range.Start - wdRange.Start;
                        selectedRange.MoveStart(ref units, ref strRowEnd);

						// The comparison uses the moved start, so it tests the rows of the last
						// table only; the end must equal that last row's end exactly.
						if(	selectedRange.Start <= selectedRange.Rows[selectedRange.Rows.Count].Range.Start
							&& wdRange.End == selectedRange.Rows[selectedRange.Rows.Count].Range.End)
							return true;
					}
					// Reached when no table is touched or the end does not match the last row.
					return false;
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}
    }
}
