/*
 * Fills group rows of a classified summary worksheet through Excel interop and builds lookups over
 * its rows. FillInGroupRow walks the header columns of one row: it writes variance formulas,
 * clears work-paper reference cells and puts trial-balance matrix values in columns whose header
 * name is a number. BuildDictionary maps each column-1 identifier to the block of rows it heads,
 * using the progress bar that CreateProBarIfNotExist creates. HideGroupRowIfNeeded hides a group
 * row when hiding empty groups is on and the group has no accounts.
 */
using UpgradeHelpers.VB6.DB.ADO;
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.LegacyReports.Enums;
using System;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL;
using System.Globalization;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedSummaryReport : LegacyReport
	{
        /// <summary>
        /// Fills row iRowEnd one header at a time, in collection order, and always returns null.
        /// </summary>
        private object FillInGroupRow(ADORecordSetHelper rsPivot, Worksheet Sheet4, int iRowEnd, bool bApplyFormat, int nUnderline)
        {
            double odblTBMatrixValue;
			DbColumnType odbColumnType;
			int oCellReceive;
			string osFormula;
			string osFormulaTemp;
			string osResultValue;

			int rsRecordCount;
			double dblResult;

			odblTBMatrixValue = 0;
			odbColumnType = DbColumnType.Undefined;
			oCellReceive = 0;
			osFormula = string.Empty;
			osFormulaTemp = string.Empty;
			osResultValue = string.Empty;

			rsRecordCount = iRowEnd;

			LegacyReportsGlobalVariables.oxlAPP.Cells[rsRecordCount, 5].Text.ToString();

			for (int icolumns = 1; icolumns <= (int)HeaderCollection.Count; icolumns++)
			{
				osFormulaTemp = ((CellInfo)HeaderCollection[icolumns - 1]).Name;
				// ACCOUNT and DESCRIPTION columns are skipped whatever their case.
				if (!(osFormulaTemp.ToUpper() == "ACCOUNT")) {
					if (!(osFormulaTemp.ToUpper() == "DESCRIPTION")) {
						// ProcessRowFormat takes the column by ref, so the cell written below is
						// the column it leaves in oCellReceive.
						oCellReceive = ((CellInfo)HeaderCollection[icolumns - 1]).Column;
						odbColumnType = (DbColumnType)((CellInfo)HeaderCollection[icolumns - 1]).ColumnType;
						dblResult = (double)0;

						if (odbColumnType == DbColumnType.VarianceColumnType) {
							this.ProcessRowFormat(Sheet4, rsRecordCount, ref oCellReceive, (CellInfo)HeaderCollection[icolumns - 1], bApplyFormat, 0, FormatShowZeroOrBlank.ShowZero);

							osFormula = ((CellInfo)HeaderCollection[icolumns - 1]).Formula;
							// The stored formula is converted to an Excel formula for this row and
							// column.
							Sheet4.Cells[rsRecordCount, oCellReceive].Formula = LegacyReportsStaticFunctions.EPFormulaToExcelFormula(rsRecordCount, oCellReceive, osFormula);
						}
						else if (odbColumnType == DbColumnType.WpRefColumnType) {
							// Work-paper reference cells get the underline setting, but their
							// content is emptied.
							this.ProcessRowFormat(Sheet4, rsRecordCount, ref oCellReceive, (CellInfo)HeaderCollection[icolumns - 1], bApplyFormat, nUnderline, FormatShowZeroOrBlank.ShowZero);
							Sheet4.Cells[rsRecordCount, oCellReceive].Formula = string.Empty;
						}

						else if (double.TryParse(osFormulaTemp, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dblResult)){
							this.ProcessRowFormat(Sheet4, rsRecordCount, ref oCellReceive, (CellInfo)HeaderCollection[icolumns - 1], bApplyFormat, nUnderline, FormatShowZeroOrBlank.ShowZero);
							if (g_oMatrixSheet4Dictionary == null)
							{
								osResultValue = "0";
							}
							else
							{
								odblTBMatrixValue = TBMatrix(rsPivot, GaldalinConvert.ToInt32(osFormulaTemp));
								osResultValue = odblTBMatrixValue.ToString();
							}

							// The cell is written only when its current formula text differs from
							// the result.
							if (Convert.ToString(Sheet4.Cells[rsRecordCount, oCellReceive].Formula) != osResultValue)
							{
								// For French Canada the result string is converted back to a
								// double and written as a number, not as text.
								if (Localizer.IsFrenchCanada)
								{
									double dValue = GaldalinConvert.ToDouble(osResultValue);
									Sheet4.Cells[rsRecordCount, oCellReceive].Formula = dValue;
								}
								else
								{
									Sheet4.Cells[rsRecordCount, oCellReceive].Formula = osResultValue;
								}
							}
						}
					}
				}
			}

			return null;
		}

        private void CreateProBarIfNotExist()
        {
            if (_progressBar == null)
            {
                _progressBar = ProgressBarFactory.Invoke();
            }
        }

        /// <summary>
        /// Scans column 1 from RowB. Each non-empty ID maps to its row plus the empty-ID rows under
        /// it. For example, "100" at row 5 with rows 6 and 7 blank and "200" at row 8 gives "100" →
        /// rows "5:7".
        /// </summary>
        private void BuildDictionary(Microsoft.Office.Interop.Excel.Worksheet Sheet4, int RowB)
		{
			try
			{ 
				g_oDicSheet4 = new Scripting.Dictionary();
				
				int RowE = 0; 
				string sRow1 = string.Empty;	
				string sRow2 = string.Empty;	
				string sID = string.Empty;	
				
				RowE = Sheet4.UsedRange.Rows.Count;
				// _progressBar must already be set, for example by CreateProBarIfNotExist.
				_progressBar.ResetRange(RowE - RowB);
				while ( RowB <= RowE)
				{
					_progressBar.Increment();
					sID = Sheet4.Cells[RowB, 1].Text.ToString();
					
					// The "-4" marker ends the scan and is stored as that single row.
					if (sID == "-4")
					{
						if (!g_oDicSheet4.Exists(sID))
						{
							g_oDicSheet4.Add(sID, Sheet4.Rows[RowB, System.Type.Missing]);
						}

						break;
					}
					else if (sID != string.Empty)
					{
						sRow1 = RowB.ToString();
						
						while (Convert.ToString(((Range)Sheet4.Cells[RowB + 1, 1]).get_Value(System.Type.Missing)) == string.Empty)
						{
							RowB = RowB + 1;
						}
						sRow2 = RowB.ToString();

						object oCell = (Sheet4.Rows[sRow1 + ":" + sRow2, System.Type.Missing]);
						// For a repeated ID the first block is kept.
						if (!g_oDicSheet4.Exists(sID))
						{
							g_oDicSheet4.Add(sID, oCell );
						}
					}
					RowB = RowB + 1;
				}
			}
			catch (Exception oEx)
			{
				// On failure the dictionary keeps the entries added so far.
				GaldalinTrace.WriteException(oEx);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), oEx);
			}
		}

		private bool HideGroupRowIfNeeded(ref ReportSummary tGrp, Microsoft.Office.Interop.Excel.Worksheet Sheet4, ref int RowB)
		{
			bool bHideGroupRow = false;

			// With the option off, the row is not touched and the method returns false.
			if (g_bHideEmptyGroups)
			{
				// The account count is looked up by the group's sRootID1. A count of zero hides
				// the row.
				if (AoDB.GetNumberAccountInGroup(LegacyReportsGlobalVariables.gConnectionObject, GroupingID, tGrp.sRootID1, LegacyReportsGlobalVariables.gTrialBalanceIntID) > 0)
				{
                    Sheet4.Rows[RowB, System.Type.Missing].Hidden = false;
				}
				else
				{
                    Sheet4.Rows[RowB, System.Type.Missing].Hidden = true;
					bHideGroupRow = true;
				}
			}
			
			return bHideGroupRow;
		}

        /// <summary>
        /// Joins the two parts. For example, "A" and "1" give "A1".
        /// </summary>
        public string GetRowCode(string sRowCode, string sSpecific = "")
        {
            string value = sRowCode + sSpecific;
            return value;
        }

	}
}
