/*
 * Lays out journal-entry blocks in the Excel sheet held by LegacyReportsGlobalVariables.oxlAPP: it
 * inserts labelled rows, shades lead or total cells, and builds and searches an ordered collection
 * of CellInfo header entries. The header builder advances the caller's column counter by
 * reference.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office;
using System;
using System.Collections.Specialized;
using Galdalin.TrialBalance.DataAccess;
using Galdalin.TrialBalance.BusinessLogic.Accounting;
using Galdalin.TrialBalance.BusinessLogic.Reporting;
using Galdalin.TrialBalance.BusinessLogic.Settings;
using Galdalin.TrialBalance.BusinessLogic.Excel;
using Galdalin.CommonLibrary;
using System.Windows.Forms;
using System.Drawing;
using Galdalin.CommonLibrary.Drawing.Structures;
using Galdalin.ApplicationSpecific.Shared.Accounting;
using Galdalin.ApplicationSpecific.Shared.TrialBalance;
using Galdalin.TrialBalance.UserInterface.Excel;
using Microsoft.Office.Interop.Excel;
using Galdalin.Common.UpgradeHelpers.Drawing;
using Galdalin.CommonLibrary.Office;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Galdalin.Common.UpgradeHelpers.VB6.ExtensionMethods;
using Conversion = Microsoft.VisualBasic.Conversion;

namespace Galdalin.TrialBalance.LegacyReports
{
	public static partial class LegacyReportsStaticFunctions
	{
		internal static object InsertRowsForJE(int Start_Row, int NumberOfRows, string sGroup, string sSubGroup, string myAccount)
		{
			int i = 0;
			try
			{
				// Each pass inserts at Start_Row and pushes earlier rows down, so the suffix
				// counts down to end up ascending: with 3 rows the suffixes are written as 3, 2, 1
				// and read 1, 2, 3 from top to bottom.
				for (i = 1; i <= NumberOfRows; i++)
				{
					((Range) LegacyReportsGlobalVariables.oxlAPP.Rows[Start_Row, Type.Missing]).Insert(Type.Missing, Type.Missing);
					((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[Start_Row, 1]).Value2 = -2;
					((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[Start_Row, 2]).Value2 = $"'{sGroup}{sSubGroup}{myAccount}{(NumberOfRows - i + 1)}";
					((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[Start_Row, 3]).Value2 = "G4";
				}
				return 0;
			}
			catch
			{
				throw;
			}
		}

		internal static void ColorCell(bool bLeadOrTotal, int iLevel, Range myRange)
		{
			try
			{
				// Level 1 gets one colour pair and every other level gets another. Bold is applied
				// whether or not the cell is a lead or total.
				if (bLeadOrTotal)
				{
					if (iLevel == 1)
					{
						myRange.Interior.SetColorIndexSafely(11);
						myRange.Font.SetColorIndexSafely(2);
					}
					else
					{
						myRange.Interior.SetColorIndexSafely(15);
						myRange.Font.SetColorIndexSafely(1);
					}
				}
				myRange.Font.SetBoldSafely(true);

			}
			catch
			{
				throw;
			}
		}

		internal static OrderedDictionary SetHeaderCollectionForJE(OrderedDictionary oHeadercollection, ref int iColumn)
		{
			try
			{
				CellInfo myCell = new CellInfo();
				myCell.Column = iColumn;
				oHeadercollection.Add(Guid.NewGuid().ToString(), myCell);
				iColumn++;
				myCell = new CellInfo();
				myCell.Column = iColumn;
				oHeadercollection.Add(Guid.NewGuid().ToString(), myCell);
				iColumn++;
				myCell = new CellInfo();
				myCell.Column = iColumn;
				// Str puts a space before non-negative numbers, so column 7 gives the key " 7".
				// The first two keys are fresh GUIDs, so only this key can already exist, and then
				// Add throws.
				oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), myCell);

				// iColumn is left on the third entry's column, so 5 becomes 7, not 8.
				return oHeadercollection;
			}
			catch
			{
				throw;
			}
		}

		internal static int IsColumnInCollection(OrderedDictionary oHeadercollection, string iName)
		{
			try
			{
				// The result is a 1-based position in entry order, found by comparing trimmed
				// names, and -1 when no name matches.
				for (int i = 1; i <= oHeadercollection.Count; i++)
				{
					if (((CellInfo)oHeadercollection[i - 1]).Name.Trim() == iName.Trim())
						return i;
				}
				return -1;
			}
			catch
			{
				throw;
			}
		}
	}
}
