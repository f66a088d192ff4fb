/*
 * Formats the cells of the report's Excel sheets, works out the sheet's edges, and hides empty
 * groups. SavePivotDimension stores the pivot recordset's width and height in g_lPivotWidth and
 * g_lPivotHeight. SetSheet1NumberFormat, StoreSheetDimension and GetSheet1Bottom build cell bounds
 * from those values, so SavePivotDimension has to run before them. PerformHideGroups finds the
 * real right and bottom edges by searching for marker values, unhides rows, then walks the rows
 * from 13 and treats "G1" rows as group headers. Errors are traced and, except in the hide-group
 * methods, also shown in a message box, with null returned.
 */
namespace Galdalin.TrialBalance.LegacyReports
{
	using System;
	using Microsoft.Office.Interop.Excel;
	using Microsoft.VisualBasic;
	using Galdalin.TrialBalance.Infrastructure;
	using Galdalin.CommonLibrary;
	using Galdalin.CommonLibrary.Tracing;
	using UpgradeHelpers.VB6.DB.ADO;
	using System.Windows.Forms;

	public partial class LegacyUnclassifiedDetailReport : LegacyReport
	{
		private object SetSheet1NumberFormat()
		{
			int i2, s2, e, c;
			try
			{
				
				i2 = 7;
				s2 = 12;
				
				
				// The last column is width + 4. For example, a width of 5 gives column 9, so the
				// formatted block runs from G12 to I{height + 12}.
				e = GetPivotWidth() + 3 + 1;
				
				
				c = GetPivotHeight() + 12;
				

				(LegacyReportsGlobalVariables.oxlAPP.Sheets[1] as _Worksheet).Range[(LegacyReportsGlobalVariables.oxlAPP.Sheets[1] as _Worksheet).Cells[s2, i2], (LegacyReportsGlobalVariables.oxlAPP.Sheets[1] as _Worksheet).Cells[c, e]].NumberFormat = "0.00";
				return null;
			}
			catch (Exception excep)
			{
				GaldalinTrace.WriteException(excep);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), excep);
			}
			return null;
		}
		private object SetSheet1AccountFormat()
		{
			try
			{
				(LegacyReportsGlobalVariables.oxlAPP.Sheets[1] as _Worksheet).Columns["B:F"].NumberFormat = "@";
				return null;
			}
			catch (Exception excep)
			{
				GaldalinTrace.WriteException(excep);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), excep);
			}
			return null;
		}
		private object SetSheet4AccountAndDescriptionFormat()
		{
			int iRow;
			try
			{
				iRow = 0;
				// The row that FindRow returns for the "-4" marker becomes the bottom of the
				// text-formatted block.
				iRow = LegacyReportsStaticFunctions.FindRow("-4", 1);
				// Every locale selects the block E14:F{iRow}.
				(LegacyReportsGlobalVariables.oxlAPP.Sheets[4] as _Worksheet).Range["E" + Conversion.Str(14).Trim() + ":F" + Conversion.Str(iRow).Trim()].Select();
				LegacyReportsGlobalVariables.oxlAPP.Selection.NumberFormat = "@";
				return null;
			}
			catch (Exception excep)
			{
				GaldalinTrace.WriteException(excep);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), excep);
			}
			return null;
		}
		private object SavePivotDimension(ADORecordSetHelper rsPivot)
		{

			try
			{

				if (rsPivot != null && rsPivot.Tables[0].Rows.Count > 0)
				{


					// Moving to the last record and back to the first leaves the cursor on the
					// first record.
					rsPivot.MoveLast();

					rsPivot.MoveFirst();

				}


				// If rsPivot is null, this line throws. The error is then reported and the stored
				// dimensions keep their old values. The width is the field count minus one, so 6
				// fields give a width of 5.
				g_lPivotWidth = rsPivot.FieldsMetadata.Count - 1;
				g_lPivotHeight = rsPivot.Tables[0].Rows.Count;
				return null;
			}
			catch (Exception excep)
			{
				GaldalinTrace.WriteException(excep);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), excep);
			}
			return null;
		}
		private int GetPivotHeight()
		{
			return g_lPivotHeight;
		}
		private int GetPivotWidth()
		{
			return g_lPivotWidth;
		}
		private object StoreSheetDimension(int iType)
		{
			ADORecordSetHelper view = null;
			try
			{
				
				view = null;
				
				_sheet1Left = 5;
				
				
				_sheet1Top = 12;
				// The right edge is width + 4, the same last column that SetSheet1NumberFormat
				// uses.
				_sheet1Right = GetPivotWidth() + 4;
				_sheet1Bottom = GetSheet1Bottom();

				view = new ADORecordSetHelper(string.Empty);
				// The column count is the number of view columns recorded for this trial balance
				// and iColumnViewID.
				view = LegacyReportsGlobalVariables.gConnectionObject.GetViewColumnByViewID(LegacyReportsGlobalVariables.gTrialBalanceIntID, iColumnViewID);
				_iNumberOfColumns = view.RecordCount;

				return null;
			}
			catch (Exception excep)
			{
				GaldalinTrace.WriteException(excep);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), excep);
			}
			return null;
		}
		private int GetSheet1Bottom()
		{
			int height = GetPivotHeight();
			int returnVal = 0;
			
			// A height of 10 gives row 21, while a height of 0 or 1 gives row 12. For height 10,
			// SetSheet1NumberFormat formats down to row 22.
			if (height > 1)
			{
				returnVal = (height - 1) + 12;
			}
			else
			{
				returnVal = 12;
			}

			return returnVal;
		}
		private void PerformHideGroups(bool bHideEmptyGroups, bool bHideEmptyAccounts)
		{

			try
			{

				LegacyReportsGlobalVariables.oxlAPP.Rows[10].Select();

				try
				{

					// This searches row 10 for a formula that contains "-1". If nothing is found,
					// the active cell stays where it is, and its column is still taken as the
					// right edge.
					Range rangeEnd = LegacyReportsGlobalVariables.oxlAPP.Selection.Find("-1", LegacyReportsGlobalVariables.oxlAPP.ActiveCell, XlFindLookIn.xlFormulas, XlLookAt.xlPart, XlSearchOrder.xlByRows, XlSearchDirection.xlNext, false, Type.Missing, Type.Missing);
					if (rangeEnd != null)
					{
						rangeEnd.Activate();
					}
					_sheet1Right = LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Column;
				}
				catch (Exception exc1)
				{
					GaldalinTrace.WriteException(exc1);
				}

				LegacyReportsGlobalVariables.oxlAPP.Columns["A:A"].Select();

				try
				{

					// The bottom edge is the row of the cell in column A whose whole formula
					// matches -4.
					Range rangeEnd = LegacyReportsGlobalVariables.oxlAPP.Selection.Find(-4, LegacyReportsGlobalVariables.oxlAPP.ActiveCell, XlFindLookIn.xlFormulas, XlLookAt.xlWhole, XlSearchOrder.xlByColumns, XlSearchDirection.xlNext, false, Type.Missing, Type.Missing);
					if (rangeEnd != null)
					{
						rangeEnd.Activate();
					}
					_sheet1Bottom = LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Row;
				}
				catch (Exception exc1)
				{
					GaldalinTrace.WriteException(exc1);
				}
				
				// Rows 14 through the bottom edge are unhidden first, so groups hidden by an
				// earlier pass are shown again before the empty ones are hidden.
				if (_sheet1Bottom > 10)
				{
					int startRowForFirstGroup = 13;

					LegacyReport.UnhideRows(14, _sheet1Bottom);
					PerformHideGroups(bHideEmptyGroups, bHideEmptyAccounts, startRowForFirstGroup);
				}

			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
			}

		}

		private void PerformHideGroups(bool bHideEmptyGroups, bool bHideEmptyAccounts, int startRowForFirstGroup)
		{
			int index = startRowForFirstGroup;
			
			
			string currentCode = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[index, 1].get_Value(Type.Missing));
			
			
			string currentRowType = LegacyReport.GetRowType(index);
			// The walk stops at the "-4" code or once it passes the bottom edge.
			while (currentCode != "-4" && index <= _sheet1Bottom)
			{
				try
				{
					currentRowType = LegacyReport.GetRowType(index);
					if (currentRowType == "G1")
					{
						
						int previousRowIndex = index;
						int nextIndex = index + 1;
						LegacyReportsGlobalVariables.oxlAPP.Cells[nextIndex, 1].Select();
						int lastRow;
						// This processes the group's subgroups from the row after the header. It
						// returns the group's closing row, and a lastRow of 0 means the group is
						// empty.
						int previousRowIndexGroupHide = PerformHideSubgroupsForOneGroup(nextIndex, out lastRow, bHideEmptyGroups, bHideEmptyAccounts);
						if (bHideEmptyGroups && lastRow == 0)
						{
							HideRows(previousRowIndex, previousRowIndexGroupHide + 1);
						}
						else
						{
						//Prolong the boarder lines
							ProcessTotalRowBoarder(1, previousRowIndexGroupHide, true, "");
						}
						// If the group closes at row 20, index becomes 21, and the increment below
						// moves the walk on to row 22.
						index = previousRowIndexGroupHide + 1;
					}
				}
				catch (Exception exc)
				{
					GaldalinTrace.WriteException(exc);
				}
				index++;
				currentCode = LegacyReport.GetRowCode(index);
			}
		}
	}
}
