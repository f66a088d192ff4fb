/*
 * Draws total-line borders on one worksheet row. It walks the column keys in row 10 from column 5
 * to the right and stops at the "-1" end marker. For each numeric key it looks up that column's
 * record and applies the level's total-line style to the matching cell of the target row. Columns
 * whose record is a total line, or a class at levels 1 and 2, are left unstyled.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using PostSharp.Aspects;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.DAL;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Core;
using Galdalin.CommonLibrary.Office;
using VB = Galdalin.Common.UpgradeHelpers.VB6;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
	{
		#region ProcessTotalRowBoarder()
		#region Methods ProcessTotalRowBoarder()
		private object ProcessTotalRowBoarder(int iLevel, int iRow, bool bShowLine, string sGroup = "" //optional; default value was ""

			)
		{
			#region Local Variables
			
			string iStr;
			TBSearchResult oTBSearchResult;
			int jjCol;
			double CollectibleAcctTest;
			string g_sWhere;
			
			#endregion Local Variables
			
			#region MethodCode
			
			{
				iStr = string.Empty;
				oTBSearchResult = null;
				// Column 5 is where the key scan starts, and row 10 holds one column key per cell.
				jjCol = 5;
				
				while (true)
				{
					iStr = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, jjCol].Value);
					
					// "-1" marks the end of the keyed columns and is the only way out of the loop.
					if (iStr == "-1")
					{
						break;
					}
					
					CollectibleAcctTest = 0;
					// A non-numeric header cell is skipped, but the column still advances.
					if (Double.TryParse(iStr, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out CollectibleAcctTest))
					{
						if (bShowLine)
						{
							if (iLevel < 3)
							{
								g_sWhere = "Columns";

								oTBSearchResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, g_sWhere, "PrimaryKey", iStr, 
									LegacyReportsGlobalVariables.gTrialBalanceIntID2, 
									LegacyReportsGlobalVariables.gConnectionObject2);
								
								if (oTBSearchResult != null)
								{
									// For example, at iLevel 2 a Class record is skipped, while at
									// iLevel 0 it gets the border; TotalLine records are never
									// styled.
									if (!(oTBSearchResult.Type == (int) ReportGroupAndTotalLine._Class &&
										(iLevel == 2 || iLevel == 5 || iLevel == 1)) &&
										oTBSearchResult.Type != (int) ReportGroupAndTotalLine.TotalLine)
									{
										LegacyReportsStaticFunctions.SetTotalLine(iLevel, LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, jjCol]);
									}
								}
							}
						}
					}
					
					jjCol = jjCol + 1;
				}
				
				oTBSearchResult = null;
				
				// Nothing is returned, so callers always get null.
				return null;
			}
			#endregion MethodCode
		}
		#endregion Methods ProcessTotalRowBoarder()
		#endregion ProcessTotalRowBoarder()
	}
}
