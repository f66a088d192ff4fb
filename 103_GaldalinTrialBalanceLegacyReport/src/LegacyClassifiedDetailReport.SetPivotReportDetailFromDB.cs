/*
 * Fills a pivot-style classified report in an Excel workbook from a stored-procedure result set.
 * The main method saves the lead selection and builds the procedure call from the grouping, view
 * and selected header columns. It writes the result's column names into row 11 from column 4,
 * pastes the rows from row 12, and rebuilds a header-to-column dictionary. It then reads columns D
 * and E back as string matrices, blanks values that repeat the one above, and writes them into
 * columns C and D.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.SPO;
using Galdalin.TrialBalance.DAL;
using System.Collections.Specialized;
using UpgradeHelpers.VB6.DB.ADO;
using Microsoft.VisualBasic;
using Object = System.Object;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedDetailReport : LegacyReport
	{
		/// <summary>
		/// Set pivot dimension and value in excel sheet from database.
		/// </summary>
		private ADORecordSetHelper SetPivotReportDetailFromDB(OrderedDictionary colLeadSel)
		{

			ADORecordSetHelper oRsTemp = null;
			string sExecCall = string.Empty;
			string sProcParam = string.Empty;
			int iCounter = 0;
			try
			{
				//used to store user selection
				LegacyReportsStaticFunctions.SaveSelectedGroupsByCollection(colLeadSel);
				sProcParam = string.Empty;
				sProcParam = LegacyReportsStaticFunctions.AddSelectedColumnsInReportFromCollection(HeaderCollection);
				// Sheet 1 cell at row 8, column 5 receives the current grouping ID before the data
				// is loaded.
				LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Cells[8, 5].Value2 = GroupingID;
				//Executing stored procedure and storing return value into recordset object.
				sExecCall = "EXEC [dbo].[USP_TB_Bin_TBClassifiedReportSelectByAccount] @i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " ,@i_iGroupingListIntID = " + GroupingID + " ,@i_iViewIntID = " + iColumnViewID + " ,@i_cFilterByFirstLevelIndexFlg = 'F' ,@i_sFirstLevelIndexList = NULL ,@i_cFilterByBalanceTypePeriodFlg   = 'T' ,@i_sBalanceTypePeriodMappingIntIDList  = " + sProcParam + "";
				oRsTemp = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCINew(sExecCall);
				//Capturing label row for pivot report and writing to output
				for (iCounter = 0; iCounter <= oRsTemp.FieldsMetadata.Count - 1; iCounter++)
				{
					// Field names become the label row: field index 0 lands in column 4 (D), index
					// 2 in column 6 (F).
					LegacyReportsGlobalVariables.oxlAPP.Cells[11, 4 + iCounter].Value2 = oRsTemp.FieldsMetadata[iCounter].ColumnName;
				}
				//Call procedure for transferring pivot dimension value in sheet.
				SavePivotDimension(oRsTemp);
				SetSheet1NumberFormat();
				ExcelDataTransferHelper.PasteToExcelForReport(oRsTemp, 12, 4, LegacyReportsGlobalVariables.oxlAPP);
				// Runs after the row-11 labels are written, since it reads them to map IDs to
				// columns.
				CreateMatrixSheet1Dictionary();
				//Code block to merge cells array of excel
				string sTempStrString = string.Empty;
				string[,] sTempStrComment;
				string[,] sTempStrDescription;
				sTempStrComment = null;
				sTempStrDescription = null;
				// Reading a whole column's Value2 gives a 1-based object matrix, so [row, 1]
				// addresses that sheet row.
				object oTempComment = LegacyReportsGlobalVariables.oxlAPP.Columns["d"].Value2;
				object oTempDescription = LegacyReportsGlobalVariables.oxlAPP.Columns["e"].Value2;
				if (oTempComment != DBNull.Value)
				{
					sTempStrComment = ToStringMatrix(oTempComment);
				}
				if (oTempDescription != DBNull.Value)
				{
					sTempStrDescription = ToStringMatrix(oTempDescription);
				}
				// Data rows start at 12 because the paste above targets row 12.
				iCounter = 12;
				if (sTempStrComment != null && sTempStrDescription != null)
				{
					//Check User comment array
					while (sTempStrComment[iCounter, 1] != string.Empty)
					{
						// Consecutive duplicates are blanked: comments A, A, B, B become A, "", B,
						// "".
						if (sTempStrComment[iCounter, 1] != sTempStrString)
						{
							sTempStrString = sTempStrComment[iCounter, 1];
						}
						else
						{
							sTempStrComment[iCounter, 1] = string.Empty;
						}
						iCounter = iCounter + 1;
					}
					// The description pass stops at the same row, so both columns cover the same
					// range.
					int iEndCounter = iCounter;
					// Check Account Description
					iCounter = 12;
					sTempStrString = string.Empty;
					while (iCounter < iEndCounter)
					{
						if (sTempStrDescription[iCounter, 1] != sTempStrString)
						{
							sTempStrString = sTempStrDescription[iCounter, 1];
						}
						else
						{
							sTempStrDescription[iCounter, 1] = string.Empty;
						}
						iCounter = iCounter + 1;
					}
				}
				//to make user comment column
				LegacyReportsGlobalVariables.oxlAPP.Columns["c"].Value2 = sTempStrComment;
				//to make account description header column
				LegacyReportsGlobalVariables.oxlAPP.Columns["d"].Value2 = sTempStrDescription;
				if (sTempStrComment != null)
				{
					Array.Clear(sTempStrComment, 0, sTempStrComment.Length);
				}
				if (sTempStrDescription != null)
				{
					Array.Clear(sTempStrDescription, 0, sTempStrDescription.Length);
				}
				return oRsTemp;
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
			}
			// On any exception the error is traced and shown, and the caller gets null.
			return null;
		}
		private static string[,] ToStringMatrix(object oValue)
		{
			object[,] oSource = oValue as object[,];
			// A single cell value or null is not a two-dimensional array, so null is returned.
			if (oSource == null)
			{
				return null;
			}
			int[] iLengths = { oSource.GetLength(0), oSource.GetLength(1) };
			int[] iLowerBounds = { oSource.GetLowerBound(0), oSource.GetLowerBound(1) };
			// Keeps the source lower bounds so indexes such as [12, 1] mean the same cell as in
			// the Excel array.
			string[,] sResult = (string[,])Array.CreateInstance(typeof(string), iLengths, iLowerBounds);
			for (int iRow = iLowerBounds[0]; iRow <= oSource.GetUpperBound(0); iRow++)
			{
				for (int iCol = iLowerBounds[1]; iCol <= oSource.GetUpperBound(1); iCol++)
				{
					sResult[iRow, iCol] = Convert.ToString(oSource[iRow, iCol]);
				}
			}
			return sResult;
		}
		/// <summary>
		/// Create Dictionary of ID and Sheet1 index
		///    ''' </summary>
		///    ''' <remarks>
		///    ''' Create Dictionary of ID and Sheet1 index
		///    ''' </remarks>
		private void CreateMatrixSheet1Dictionary()
		{
			double dblTemp = default;
			try
			{
				g_oMatrixSheet1Dictionary = new Dictionary<int, int>();
				// Scans row 11 from column 5 rightward until a header cell has empty text.
				for (int iRrowIndex = 5; Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Cells[11, iRrowIndex].Text) != string.Empty; iRrowIndex++)
				{
					// Only headers that parse as numbers are added: header "42" in column 7 gives
					// key 42 with value 7. A repeated numeric header makes Add throw, leaving the
					// dictionary partly filled.
					if (double.TryParse(Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Cells[11, iRrowIndex].Text), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dblTemp))
					{
						g_oMatrixSheet1Dictionary.Add(Convert.ToInt32(LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Cells[11, iRrowIndex].Text), iRrowIndex);
					}
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
			}
		}
	}
}
