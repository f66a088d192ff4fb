/*
 * Brings the write-up journal block on the first worksheet of an Excel workbook into line with the
 * database entries of one write-up journal type. UpdateWUSheet finds the journal's base row and
 * heading columns, keeps their indexes in fields, and then calls Syn. Syn runs an ordered query
 * and walks the sheet rows and the recordset side by side, keeping, inserting or deleting rows by
 * comparing a key held in column 2. SetRow writes one record into a row, and OutSubTotal writes
 * the closing total row. All Excel access goes through the shared oxlAPP, which UpdateWUSheet sets
 * before the other methods run.
 */
using System;
using System.Linq;
using Microsoft.VisualBasic;
using UpgradeHelpers.VB6.DB.ADO;
using Microsoft.Office.Interop.Excel;
using Constants = Microsoft.Office.Interop.Excel.Constants;
using Application = Microsoft.Office.Interop.Excel.Application;
using Galdalin.TrialBalance.Infrastructure;
using static Galdalin.TrialBalance.LegacyReports.LegacyReportsGlobalVariables;

namespace Galdalin.TrialBalance.LegacyReports
{
	public class LegacyWriteupSheet : ILegacyWriteupSheet
	{
		/// <summary>
		/// Row that holds the column headings; rows are scanned and columns searched relative to
		/// it.
		/// </summary>
		private int iBaseRow;
		private int iMinus1Col;
		private const int con_Sequence = 2;
		private const int con_DateCol = 3;
		/// <summary>
		/// Despite the Row suffix, this and iDebitRow hold column indexes found by heading text in
		/// the base row.
		/// </summary>
		private int iCreditRow;
		private int iDebitRow;
		private int iACCOUNTCol;
		private int iDESCRIPTIONcol;
		private int iRefCol;
		private int iTransaction;
		private string _dateFormat = string.Empty;
		/// <summary>
		/// Marker in column A that identifies the subtotal row, as written by OutSubTotal.
		/// </summary>
		private const int con_SUBTOTAL = -3;

		public LegacyWriteupSheet()
		{
			// The short date format is cached once and reused for the query bound, the date cells
			// and SetDateFormat.
			_dateFormat = Localizer.DateFormatShort;
		}

		/// <summary>
		/// Returns the default object value on every path; the work is done through side effects on
		/// the workbook.
		/// </summary>
		public object UpdateWUSheet(global::Microsoft.Office.Interop.Excel.Application oApp, string sFullDBPath, int iWUID)
		{

			object UpdateWUSheetRet = default(object);
			// Does nothing unless the first sheet is active.
			if ((int)(dynamic)oApp.ActiveSheet.Index == 1)
			{
				LegacyReportsGlobalVariables.oxlAPP = oApp;

				//   Turn off the screen updating
				//   This will prevent the screen from flickering between the entire spreadsheet and the desired location
				bool bScreenUpdating = LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating;
				LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = false;
				// Row and Column below are read from Selection, so a non-range selection is
				// replaced by cell A1 first.
				if (!(LegacyReportsGlobalVariables.oxlAPP.Selection is Range)) oxlAPP.Cells[1, 1].Select();

				//'   Get the selected row
				int iXLStartRow = (int)(dynamic)oxlAPP.Selection.Row;
				//'   Get the selected column
				int iXLStartCol = (int)(dynamic)oxlAPP.Selection.Column;

				//   ... no need to check security -- if user cannot access the document password then oxlApp.UNPROTECT fails
				oxlAPP.ActiveWorkbook.Unprotect("NoSystem");

				//   Search for the base of the journal
				iBaseRow = LegacyJournalEntrySheet.SearchBase();
				// Zero means SearchBase found no base row; the method stops before touching any
				// data.
				if (iBaseRow == 0) //Base
				{
					ErrorHandler.DisplayMessageBox(MessageId.ErrorLossOfData);
					return UpdateWUSheetRet;
				}

				// The searched range for every heading below ends at this column, so it must be
				// found first.
				iMinus1Col = LegacyJournalEntrySheet.Find_In_Minus_1_Col(iBaseRow, "-1");
				oxlAPP.Columns[iMinus1Col, Type.Missing].Hidden = true;
				if (!(iMinus1Col > 0))
				{
					ErrorHandler.DisplayMessageBox(MessageId.ErrorLossOfData);
					return UpdateWUSheetRet;
				}

				// The path is only checked for emptiness; it is not otherwise used here.
				if (sFullDBPath == string.Empty)
				{
					ErrorHandler.DisplayMessageBox(MessageId.ErrorLossOfData);
					return UpdateWUSheetRet;
				}
				else
				{
					//     Find the columns by locating their headings in the base row
					iCreditRow = LegacyReportsStaticFunctions.FindInRangeForColIndex(oxlAPP.get_Range(oxlAPP.Cells[iBaseRow, 3], oxlAPP.Cells[iBaseRow, iMinus1Col]), "CREDIT");
					iDebitRow = LegacyReportsStaticFunctions.FindInRangeForColIndex(oxlAPP.get_Range(oxlAPP.Cells[iBaseRow, 3], oxlAPP.Cells[iBaseRow, iMinus1Col]), "DEBIT");

					iACCOUNTCol = LegacyReportsStaticFunctions.FindInRangeForColIndex(oxlAPP.get_Range(oxlAPP.Cells[iBaseRow, 3], oxlAPP.Cells[iBaseRow, iMinus1Col]), "ACCOUNT");
					iDESCRIPTIONcol = LegacyReportsStaticFunctions.FindInRangeForColIndex(oxlAPP.get_Range(oxlAPP.Cells[iBaseRow, 3], oxlAPP.Cells[iBaseRow, iMinus1Col]), "DESCRIPTION");

					iRefCol = LegacyReportsStaticFunctions.FindInRangeForColIndex(oxlAPP.get_Range(oxlAPP.Cells[iBaseRow, 3], oxlAPP.Cells[iBaseRow, iMinus1Col]), "REF");
					iTransaction = LegacyReportsStaticFunctions.FindInRangeForColIndex(oxlAPP.get_Range(oxlAPP.Cells[iBaseRow, 3], oxlAPP.Cells[iBaseRow, iMinus1Col]), "TRANSACTION");

					//    'Compare Excel sheet Vs DB
					Syn(iWUID);

					//Restore cursor position
					oxlAPP.Cells[iXLStartRow, iXLStartCol].Select();

					//   CALCULATE
					XlCalculation prevMode = oxlAPP.Calculation;
					// Switching to automatic makes Excel recalculate; the previous mode is then
					// put back.
					oxlAPP.Calculation = XlCalculation.xlCalculationAutomatic;

					oxlAPP.Calculation = prevMode;

					oxlAPP.ActiveWorkbook.Protect("NoSystem");
					LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = true;
					// Ends with the screen-updating state saved at the start.
					LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = bScreenUpdating;
				}
			}

			return UpdateWUSheetRet;
		}

		/// <summary>
		/// A merge of two ordered sequences: each sheet data row is matched against the current
		/// record, and the walk ends when the subtotal row is reached after the recordset runs out.
		/// </summary>
		private object Syn(int iWUID)
		{

			object SynRet = default(object);

			//COMPARE Date, Journal Number, Account, Amount =========================
			string xlCompString = string.Empty;
			string dbCompString = string.Empty;
			string dbCompString_Tot = string.Empty;
			string strSQL1 = string.Empty;
			string strMaxDate = string.Empty;
			string strMinDate = string.Empty;
			int iRow = 0;
			int iColA = 1;
			int ADO;

			// Fills the binder's minimum and maximum dates, which bound the query.
			LegacyReportsStaticFunctions.GetWUBinderDate(ref strMinDate, ref strMaxDate);

			// Rows are scanned from row 11 downwards.
			iRow = 11;
			DateTime tempDate = DateTime.Parse(strMaxDate);
			// The upper bound is one day past the binder maximum, e.g. a maximum of 31 March gives
			// 1 April in the BETWEEN clause.
			tempDate = tempDate.AddDays(1);
			strMaxDate = (string)(tempDate).ToString(_dateFormat);

			// Rows come ordered by date, journal number and account so they can be merged with the
			// sheet's existing order.
			strSQL1 = "SELECT   wuj.JournalEntryGuid AS UID, wt.Abbreviation AS Abbrev, wuj.TransactionDt AS Date, wuj.WorkpaperReference AS WPRef, " + "a.AccountCharNo AS Account, wuj.JournalEntryCharNo AS Number, wt.WriteUpJournalTypeIntID, wuj.Description, a.Description AS AccountDescription, " + "wt.Name, wt.UsedPrevDtAsDefaultFlg, wt.DefaultTransactionDt, wt.ReferenceIntNo, wt.RepeatPrevAccountNoFlg, " + "wt.RepeatPrevAccountDescriptionFlg, wuj.WriteUpJournalTypeIntID, wuj.PeriodTypeIntID, wuj.PeriodIntNo, wuj.AccountIntID, " + "wuj.Amount, wuj.Note, a.AccountIntID AS AccountID, a.AccountClassIntID, a.RatioClassIntID, a.DivisionIntID, " + "a.ForeignCurrencyExchangeRateTypeIntID, a.IsRoundingAccountFlg, a.AllowDeleteFlg, a.CurrencySymbol , a.SignFlg, " + "a.FlipDisplayFlg, a.InactiveFlg, a.IsRetainedEarningsAccountFlg " + "FROM   WriteUpJournalType AS wt INNER JOIN Account AS a INNER JOIN " + "WriteUpJournalEntry AS wuj ON   a.AccountIntID = wuj.AccountIntID AND   a.TrialBalanceIntID = wuj.TrialBalanceIntID " + "ON   wt.WriteUpJournalTypeIntID = wuj.WriteUpJournalTypeIntID AND   wt.TrialBalanceIntID = wuj.TrialBalanceIntID " + "WHERE   (wuj.WriteUpJournalTypeIntID = " + Conversion.Str(iWUID) + ") AND   a.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + " ";
			strSQL1 = strSQL1 + "AND (wuj.TransactionDt BETWEEN '" + DateTime.Parse(strMinDate).ToString("yyyy-MM-dd") + "' AND '" + DateTime.Parse(strMaxDate).ToString("yyyy-MM-dd") + "') ";
			strSQL1 = strSQL1 + "ORDER BY wuj.TransactionDt, wuj.JournalEntryCharNo, wuj.AccountIntID";

			UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rstWriteUp;
			rstWriteUp = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(strSQL1);
			if (rstWriteUp != null)
			{
				ADO = 0;
				while (true)
				{
					// Column A holds the record UID on data rows and a negative marker on special
					// rows.
					dynamic tempInvokeResult = int.TryParse(Convert.ToString(oxlAPP.Cells[iRow, iColA].Value), out ADO);
					// Values below -2, such as the -3 subtotal marker, mark the end of the data
					// block.
					if (tempInvokeResult && ADO < -2)
					{
						if (ADO == con_SUBTOTAL && rstWriteUp.EOF)
						{
							// Totals run from row 13 down to the row above the marker, and the
							// title becomes the journal abbreviation followed by " Journal
							// Totals".
							OutSubTotal(13, iRow, iCreditRow, iDebitRow);
							if (oxlAPP.Cells[iRow, 3].Text.ToString() != dbCompString_Tot)
							{
								oxlAPP.Cells[iRow, 3].Value2 = dbCompString_Tot;
							}
							break;
						}
						// Records still unread go in above the marker; each insert pushes the
						// marker down, so the next pass lands on it again with EOF true.
						while (!(rstWriteUp.EOF))
						{
							oxlAPP.Cells[iRow, 1].Select();
							oxlAPP.Selection.EntireRow.Insert();

							SetRow(ref iRow, rstWriteUp, iCreditRow, iDebitRow);
							rstWriteUp.MoveNext();
							iRow++;
						}
					}
					else
					{
						// Empty column A cells are skipped.
						if (Strings.Len(Convert.ToString((object)oxlAPP.Cells[iRow, 1].Value)) > 0)
						{
							ADO = 0;
							// Text that is not a number leaves ADO at 0, so such a row is treated
							// as a data row.
							int.TryParse(oxlAPP.Cells[iRow, 1].Value.ToString(), out ADO);
							if (!(ADO < 0))
							{
								//COMPARE
								if (rstWriteUp.EOF)
								{
									// No records remain, so the sheet row has no match and is
									// deleted; iRow stays put because the next row moves up.
									dbCompString = string.Empty;
									oxlAPP.Cells[iRow, 1].Select();
									oxlAPP.Selection.EntireRow.Delete();
								}
								else
								{
									// Same key layout as SetRow writes into column 2: date,
									// reference, account and amount joined.
									dbCompString = Convert.ToString(rstWriteUp["Date"]) + Convert.ToString(rstWriteUp["WPRef"]) + Convert.ToString(rstWriteUp["Account"]) + Convert.ToString(rstWriteUp["Amount"]);
									dbCompString_Tot = Convert.ToString(rstWriteUp["Abbrev"]) + " Journal Totals";
									xlCompString = (string)(dynamic)oxlAPP.Cells[iRow, 2].Value;
									if (dbCompString == xlCompString)
									{
										//             over-ride the file's data in the file's old position
										SetRow(ref iRow, rstWriteUp, iCreditRow, iDebitRow);
										//             move to next line and row
										iRow++;
										rstWriteUp.MoveNext();
									}
									else if (string.CompareOrdinal(dbCompString, xlCompString) > 0)
									{
										oxlAPP.Cells[iRow, 1].Select();
										oxlAPP.Selection.EntireRow.Delete();
									}
									else
									{
										//insert new line
										oxlAPP.Cells[iRow, 1].Select();
										oxlAPP.Selection.EntireRow.Insert();

										SetRow(ref iRow, rstWriteUp, iCreditRow, iDebitRow);
										//move to next line and row
										iRow++;
										rstWriteUp.MoveNext();
									}
								}
							}
							else
							{
								// Rows with -1 or -2 in column A are passed over unchanged.
								iRow++;
							}
						}
						else
						{
							iRow++;
						}
					}
				}
			}
			return SynRet;
		}

		#region " Functions "

		/// <summary>
		/// Applies the cached date format to cell D3 of the first sheet.
		/// </summary>
		public void SetDateFormat(Microsoft.Office.Interop.Excel._Application myApp)
		{
			myApp.Sheets[1].Cells[3, 4].NumberFormat = _dateFormat;
		}

		#endregion

		/// <summary>
		/// Writes every column of one journal row from the current record; Row is passed by
		/// reference but left unchanged.
		/// </summary>
		private object SetRow(ref int Row, UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rs, int iCreditCol, int iDebitCol)
		{
			object SetRowRet = default(object);
			//'write the new line in the DB
			oxlAPP.Cells[Row, 1].Value2 = Convert.ToString(rs["UID"]).Trim();
			oxlAPP.Cells[Row, 2].Value2 = Convert.ToString(rs["Date"]) + Convert.ToString(rs["WPRef"]) + Convert.ToString(rs["Account"]) + Convert.ToString(rs["Amount"]);
			oxlAPP.Cells[Row, con_DateCol].Value2 = rs["Date"];
			oxlAPP.Cells[Row, con_DateCol].NumberFormat = _dateFormat;
			oxlAPP.Cells[Row, con_DateCol].HorizontalAlignment = Constants.xlLeft;

			// Text format is set before each value so the values are stored as text, keeping for
			// example leading zeros in account numbers.
			oxlAPP.Cells[Row, iTransaction].NumberFormat = "@";
			oxlAPP.Cells[Row, iTransaction].Value2 = rs["Description"];
			oxlAPP.Cells[Row, iRefCol].NumberFormat = "@";
			oxlAPP.Cells[Row, iRefCol].Value2 = rs["Number"];
			oxlAPP.Cells[Row, iACCOUNTCol].NumberFormat = "@";
			oxlAPP.Cells[Row, iACCOUNTCol].Value2 = rs["Account"];
			oxlAPP.Cells[Row, iDESCRIPTIONcol].NumberFormat = "@";
			oxlAPP.Cells[Row, iDESCRIPTIONcol].Value2 = rs["AccountDescription"];
			if (Localizer.IsFrenchCanada == true)
			{
				//Debit & Credit
				oxlAPP.Cells[Row, iDebitCol].NumberFormat = @"_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
				oxlAPP.Cells[Row, iCreditCol].NumberFormat = @"_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
			}
			else
			{
				oxlAPP.Cells[Row, iDebitCol].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
				oxlAPP.Cells[Row, iCreditCol].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
			}

			// Positive amounts go to the debit column; zero and negative amounts go to the credit
			// column with their sign flipped, e.g. -125.50 shows as a credit of 125.50.
			if (Convert.ToDouble(rs["Amount"]) > 0)
			{
				oxlAPP.Cells[Row, iDebitCol].Value2 = rs["Amount"];
				oxlAPP.Cells[Row, iCreditCol].Value2 = string.Empty;
			}
			else
			{
				oxlAPP.Cells[Row, iCreditCol].Value2 = -1 * Convert.ToDouble(rs["Amount"]);
				oxlAPP.Cells[Row, iDebitCol].Value2 = string.Empty;
			}

			return SetRowRet;
		}

		/// <summary>
		/// Turns a row into the journal's total row, summing the credit and debit columns of the
		/// rows above it.
		/// </summary>
		public object OutSubTotal(int iStartRow, int iEndRow, int iCreditCol, int iDebitCol)
		{

			object OutSubTotalRet = default(object);
			string strRange = string.Empty;
			//Add the SubTotal title to the secondary ID for search when re-comparing with the DB since the Amounts are by default 0
			oxlAPP.Cells[iEndRow, 1].Value2 = -3;
			oxlAPP.Cells[iEndRow, 3].Value2 = "Total";
			strRange = LegacyJournalEntrySheet.NumToRange(iCreditCol, iStartRow, 1, iEndRow - iStartRow);
			// A SUM is written only when at least one row lies between the start row and the total
			// row.
			if (iStartRow < iEndRow)
			{
				oxlAPP.Cells[iEndRow, iCreditCol].Value2 = string.Format("=SUM({0})", strRange);
			}
			//CREDIT
			oxlAPP.Cells[iEndRow, iCreditCol].Select();
			if (Localizer.IsFrenchCanada == true)
			{
				oxlAPP.Cells[iEndRow, iCreditCol].NumberFormat = @"_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
			}
			else
			{
				oxlAPP.Cells[iEndRow, iCreditCol].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
			}
			LegacyJournalEntrySheet.SetBorderLine();
			//DEBIT
			strRange = LegacyJournalEntrySheet.NumToRange(iDebitCol, iStartRow, 1, iEndRow - iStartRow);
			if (iStartRow < iEndRow)
			{
				oxlAPP.Cells[iEndRow, iDebitCol].Value2 = string.Format("=SUM({0})", strRange);
			}
			oxlAPP.Cells[iEndRow, iDebitCol].Select();
			if (Localizer.IsFrenchCanada == true)
			{
				oxlAPP.Cells[iEndRow, iDebitCol].NumberFormat = @"_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
			}
			else
			{
				oxlAPP.Cells[iEndRow, iDebitCol].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
			}
			LegacyJournalEntrySheet.SetBorderLine();
			return OutSubTotalRet;
		}

	}
}
