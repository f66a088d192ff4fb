using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using System.Collections.Specialized;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedSummaryReport : LegacyReport
	{
		/// <summary>
		/// Deletes every header column whose database type is WP Ref (5) from the active sheet.
		/// Always returns null; callers get nothing back.
		/// </summary>
		OrderedDictionary RemoveWPRefcolumns()
		{
			string strString = string.Empty;
			TBSearchResult oResult = null;
			//Integer, Column Counter
			int sCounter = 5;

			try
			{
				// Scans header row 10 from column 5 rightwards; a cell reading "-1" ends the scan,
				// so the template must hold that marker or the loop never exits.
				while (true)
				{
					strString = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, sCounter].Value);

					//Empty cell reference
						if (strString == "-1")
					{
						//Exit loop
						break;
					}

					//If it equals to Account or Description, it's not concerned
					if ((strString != "Account")
						&& (strString != "Description"))
					{
						//If tentative is numeric? It can be Trial Balance or Period header
						if (double.TryParse(strString, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out double result))
						{
							//Refer to database setup
							string tableName = "Columns";
							//Search TB_columns with primary key
							oResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, tableName, "PrimaryKey", strString, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);

							if (oResult != null)
							{
								//Check if Type is WP Ref (5)
								if (oResult.Type == 5)
								{
									//Remove the WP Ref column
									LegacyReportsGlobalVariables.oxlAPP.Columns[sCounter].Delete();

									// The column to the right has shifted into this index after
									// the delete, so step back to re-read the same index when the
									// counter advances.
									sCounter -= 1;
								}
							}
						}
					}

					sCounter += 1;
				}

				oResult = null;
			}
			catch (Exception ex)
			{
				throw;
			}

			return null;
		}

		/// <summary>
		/// Rebuilds HeaderCollection and JeColumnCollection from rows 9 (formula), 10 (column type
		/// key) and 11 (name), starting at column 5.
		/// </summary>
		private void SetHeaderCollectionFromSheet(Microsoft.Office.Interop.Excel._Application myApp)
		{
			OrderedDictionary oHeader = null;
			TBSearchResult oResult = null;
			CellInfo oColumn = null;

			int iCounter = 0;
			string strColumName = string.Empty;
			string strColTypeName = string.Empty;
			string strFormula = string.Empty;

			try
			{
				LegacyReportsGlobalVariables.oxlAPP = (Microsoft.Office.Interop.Excel.Application)myApp;
				HeaderCollection = (new OrderedDictionary());
				JeColumnCollection = (new OrderedDictionary());

				iCounter = 5;

				// Forces column 5 to text format before the header rows are read, so the values
				// there are read back as text.
				if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Columns[5].NumberFormat) != ("@"))
				{
					LegacyReportsGlobalVariables.oxlAPP.Columns[5].NumberFormat = ("@");
				}

				while (true)
				{
					//Get Column Formula
					strFormula = LegacyReportsGlobalVariables.oxlAPP.Cells[9, iCounter].Text.ToString();
					//Get Column Type
					strColTypeName = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCounter].Value);
					//Get Column Name
					strColumName = LegacyReportsGlobalVariables.oxlAPP.Cells[11, iCounter].Text.ToString();

					//Excel Summary Report Template must have consecutive empty column at the 
					// end of the Query header
					if (strColTypeName == "-1")
					{
						//Return header
						oHeader = HeaderCollection;

						break;
					}

					//If it equals to Account or Description, it's not concerned
					if ((strColTypeName != "Account")
						&& (strColTypeName != "Description"))
					{
						//If tentative is numeric? It can be Trial Balance or Period header
						if (double.TryParse(strColTypeName, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out double result))
						{
							//Refer to database setup
							string tableName = "Columns";
							//Search TB_columns with primary key
							oResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, tableName, "PrimaryKey", strColTypeName, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);

							//Check if we have result
							if (oResult != null)
							{
								//Check if iResult is JE (3)
								if (oResult.Type == 3)
								{
									//Add JE Column Object in JeCollection
									oColumn = new CellInfo();
									oColumn.Column = iCounter;
									oColumn.Name = strColTypeName;
									oColumn.Abbrev = strColumName;
									// JE columns are keyed by a fresh GUID, so the same column can
									// never clash on key; order of insertion is kept.
									JeColumnCollection.Add(Guid.NewGuid().ToString(), oColumn);
								}

								//class cell info
								oColumn = new CellInfo();
								oColumn.Column = iCounter;
								oColumn.Name = strColTypeName;
								oColumn.Abbrev = strColumName;
								// A formula containing "DIF" marks a difference column and
								// overrides the database type with 4, keeping the formula.
								if (strFormula.IndexOf("DIF") >= 0)
								{
									oColumn.ColumnType = 4;//diff
									oColumn.Formula = strFormula;
								}
								else
								{
									oColumn.ColumnType = oResult.Type;
									oColumn.Formula = null;
								}

								//put in dic
								HeaderCollection.Add(Conversion.Str(iCounter).Trim().ToLower(), oColumn);
								oColumn = null;
							}
						}
					}

					iCounter += 1;
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}



		private ADORecordSetHelper SetSheet1(int iTHSheet, OrderedDictionary oLeadGroups = null)
		{
			ADORecordSetHelper oRS = null;

			try
			{
				((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Select(Type.Missing);

				// Sheet numbering here is one-based, so the index passed is one past iTHSheet.
				LegacyReportsStaticFunctions.DeleteAllComboBoxes(iTHSheet + 1);

				//Create Pivot table and get result
				oRS = SetPivotReportSummaryFromDB(oLeadGroups);
				GlobalFunctions.CallDoEvents();
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				// Only errors whose Source is "SetSheet1" are shown to the user and swallowed,
				// returning null; all others are rethrown.
				if (ex.Source != "SetSheet1")
				{
					throw;
				}

				AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
			}

			return oRS;
		}

		private int GetSheet1Bottom()
		{
			int iHeight = GetPivotHeight();

			// Data starts at row 12; a pivot of height 1 or less still counts row 12 as the
			// bottom, e.g. height 5 gives 16.
			if (iHeight <= 1)
			{
				return 12;
			}
			else
			{
				return (iHeight - 1) + 12;
			}
		}

		private object StoreSheetDimension(int iType)
		{
			ADORecordSetHelper rs = null;

			try
			{
				// The data area begins at column 5 and row 12, matching where the header scan
				// starts and the bottom calculation.
				Sheet1Left = 5;
				Sheet1Top = 12;

				//Calculate Right
				Sheet1Right = GetPivotWidth() + 3;

				//Calculate Bottom 
				Sheet1Bottom = GetSheet1Bottom();

				//Get all columns, the row count will be used to calculate grand total
				rs = LegacyReportsGlobalVariables.gConnectionObject.GetViewColumnByViewID(LegacyReportsGlobalVariables.gTrialBalanceIntID, iColumnViewID);
				// Errors are logged and shown but not rethrown, so the dimensions set before a
				// failure stay as they are.
				iNumberOfColumns = ((UpgradeHelpers.VB6.DB.RecordSetHelper)rs).RecordCount;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
			}

			return null;
		}

	}
}
