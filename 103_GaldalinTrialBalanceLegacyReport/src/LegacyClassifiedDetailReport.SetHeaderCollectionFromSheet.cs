/*
 * Reads a header block on the active worksheet from column 5 rightward, taking row 9 as formula
 * text, row 10 as the column id and row 11 as the abbreviation, and stops at the first column
 * whose id is "-1". Numeric ids found by the columns search become header entries. Type-3 columns
 * are also added to the JE column collection. Both collections are replaced on every call.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Data;
using System;
using System.Collections.Specialized;
using System.Globalization;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedDetailReport : LegacyReport
	{
		private void SetHeaderCollectionFromSheet(_Application myApp)
		{
			LegacyReportsGlobalVariables.oxlAPP = (Application)myApp;
			base.HeaderCollection = new OrderedDictionary();
			base.JeColumnCollection = new OrderedDictionary();
			int column = 5;
			// Column 5 is set to text format before the scan begins.
			if ((Convert.ToString(((Range)myApp.Columns.get__Default((object)(5), Type.Missing)).NumberFormat) != "@"))
			{
				((Range)myApp.Columns.get__Default((object)(5), Type.Missing)).NumberFormat = "@";
			}
			while (true)
			{
				string sFormula = ((Range)myApp.Cells.get__Default((object)(9), (object)column)).Text.ToString();
				string sColumnUID = Convert.ToString(((Range)myApp.Cells.get__Default((object)(10), (object)column)).get_Value(Type.Missing));
				string sAbbrev = ((Range)myApp.Cells.get__Default((object)(11), (object)column)).Text.ToString();
				if (!(sColumnUID == "-1"))
				{
					if (!(sColumnUID == "Account") && !(sColumnUID == "Description"))
					{
						double val;
						// Ids that are not numeric, such as an empty cell, add nothing, but the
						// scan still moves on.
						if (double.TryParse(sColumnUID, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out val))
						{
							TBSearchResult tBSearchResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, "Columns", "PrimaryKey", GaldalinConvert.ToInt32(sColumnUID), LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
							if (tBSearchResult != null)
							{
								if (tBSearchResult.Type == 3)
								{
									CellInfo cellInfo = new CellInfo();
									cellInfo.Column = column;
									cellInfo.Name = sColumnUID;
									cellInfo.Abbrev = sAbbrev;
									// A new Guid key lets the same column id be added more than
									// once without a key clash.
									base.JeColumnCollection.Add(Guid.NewGuid().ToString(), cellInfo);
								}
								CellInfo headerInfo = new CellInfo();
								headerInfo.Column = column;
								headerInfo.Name = sColumnUID;
								headerInfo.Abbrev = sAbbrev;
								// Any "DIF" in the row-9 text sets type 4 and keeps the formula,
								// whatever the lookup type. Type 5 leaves Formula unset.
								if (sFormula.IndexOf("DIF") >= 0)
								{
									headerInfo.ColumnType = 4;
									headerInfo.Formula = sFormula;
								}
								else if (tBSearchResult.Type == 5)
								{
									headerInfo.ColumnType = 5;
								}
								else
								{
									headerInfo.ColumnType = tBSearchResult.Type;
									headerInfo.Formula = null;
								}
								// Conversion.Str(7) gives " 7", so Trim makes the key "7".
								base.HeaderCollection.Add(Conversion.Str(column).Trim(), headerInfo);
							}
						}
					}
					column++;
					continue;
				}
				break;
			}
		}
	}
}
