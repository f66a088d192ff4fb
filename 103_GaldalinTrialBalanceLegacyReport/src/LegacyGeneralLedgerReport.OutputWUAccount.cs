/*
 * Writes recordset records into the Excel sheet held in LegacyReportsGlobalVariables.oxlAPP as
 * ledger lines, one row per record. Each line shows the record's signed amount in either a debit
 * or a credit column, and the amount is added to a running balance that the caller passes by
 * reference. OutputWUDetail walks the recordset to EOF, calling OutputWUAccount for each record on
 * consecutive rows, and returns the next row. With action 2, rows are inserted before writing, so
 * existing sheet content moves down instead of being overwritten. Both methods rethrow any
 * exception unchanged.
 */
using System;
using System.Data;
using Galdalin.TrialBalance.BL.Core;
using Galdalin.TrialBalance.DAL.DataAccess;
using Galdalin.TrialBalance.Data;
using PostSharp.Aspects;
using Galdalin.TrialBalance.Infrastructure.Aspects.WrapExceptions;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Input;
using Galdalin.TrialBalance.Infrastructure.Directories;
using Galdalin.TrialBalance.Infrastructure.Dto;
using Galdalin.TrialBalance.Infrastructure.Extensions;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.CommonLibrary.Windows;
using System.Runtime.InteropServices;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyGeneralLedgerReport
	{
		/// <summary>
		/// Always returns 0; the real output is the written row and the updated iBalance.
		/// </summary>
		private int OutputWUAccount(ref double iBalance, UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rsWU, int iRow, int iAccountAction = 0)
		{
			int result = 0;
			try
			{
				bool isRegularJE = false;
				// Action 2 inserts a new row at iRow, so whatever was on that row moves down one
				// before this record is written.
				if (iAccountAction == 2)
                {
					(LegacyReportsGlobalVariables.oxlAPP.Rows[iRow, Type.Missing] as Microsoft.Office.Interop.Excel.Range).Insert(Type.Missing, Type.Missing);
				}
				(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1] as Microsoft.Office.Interop.Excel.Range).Value2 = "C" + Convert.ToString(rsWU["UID"]);
				(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColJENum] as Microsoft.Office.Interop.Excel.Range).Value2=rsWU["Abbrev"];
				(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColJENum] as Microsoft.Office.Interop.Excel.Range).HorizontalAlignment= Microsoft.Office.Interop.Excel.Constants.xlCenter;
				// A null JEType leaves isRegularJE false, so the record's date is still shown.
				if (!Convert.IsDBNull(rsWU["JEType"]))
				{
					if (Convert.ToString(rsWU["JEType"]) == "REGJE")
					{
						isRegularJE = true;
					}
				}
				// Only REGJE records get an empty date cell; all others show the text-date field
				// using m_sDateFormat.
				if (!isRegularJE)
				{
					(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColDate] as Microsoft.Office.Interop.Excel.Range).Value2=rsWU[con_TxtDate];
					(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColDate] as Microsoft.Office.Interop.Excel.Range).NumberFormat= m_sDateFormat;
					(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColDate] as Microsoft.Office.Interop.Excel.Range).HorizontalAlignment= Microsoft.Office.Interop.Excel.Constants.xlCenter;
				}
				else
				{
					(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColDate] as Microsoft.Office.Interop.Excel.Range).Value2 = string.Empty;
				}
				(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColRefNum] as Microsoft.Office.Interop.Excel.Range).Value2=rsWU["Number"];
			    (LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColRefNum] as Microsoft.Office.Interop.Excel.Range).HorizontalAlignment= Microsoft.Office.Interop.Excel.Constants.xlCenter;
				(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColDescription] as Microsoft.Office.Interop.Excel.Range).Value2 = Convert.ToString(rsWU[con_TxtDescription]).Trim();
				// The format depends only on the locale, and debit and credit columns always get
				// the same format.
				if (Localizer.IsFrenchCanada)
				{
					(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColDebitCol] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
					(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColCreditCol] as Microsoft.Office.Interop.Excel.Range).NumberFormat= "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
				}
				else
				{
					(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColDebitCol] as Microsoft.Office.Interop.Excel.Range).NumberFormat= "#,##0.00_);[Red](#,##0.00)";
					(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColCreditCol] as Microsoft.Office.Interop.Excel.Range).NumberFormat= "#,##0.00_);[Red](#,##0.00)";
				}
				// Debits are positive and credits negative. A zero Amount with a positive
				// AmountCredit becomes a credit: Amount 0 and AmountCredit 150 give dAmt -150,
				// shown as 150 under credit. A nonzero Amount ignores AmountCredit.
				double dAmt = 0;
				if (Convert.ToDouble(rsWU["Amount"]) == 0 && Convert.ToDouble(rsWU["AmountCredit"]) > 0)
				{
					dAmt = -1 * Convert.ToDouble(rsWU["AmountCredit"]);
				}
				else
				{
					dAmt = Convert.ToDouble(rsWU["Amount"]);
				}
				// A zero amount writes 0 into both columns rather than leaving them blank.
				if (dAmt == 0)
				{
					(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColDebitCol] as Microsoft.Office.Interop.Excel.Range).Value2=0;
					(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColCreditCol] as Microsoft.Office.Interop.Excel.Range).Value2=0;
				}
				else if (dAmt > 0)
				{
					(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColDebitCol] as Microsoft.Office.Interop.Excel.Range).Value2 = dAmt;
					(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColCreditCol] as Microsoft.Office.Interop.Excel.Range).Value2= string.Empty;
				}
				else
				{
					(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColCreditCol] as Microsoft.Office.Interop.Excel.Range).Value2 = -1 * dAmt;
					(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, ColDebitCol] as Microsoft.Office.Interop.Excel.Range).Value2= string.Empty;
				}
				// Adding the signed value makes debits raise the balance and credits lower it.
				iBalance += dAmt;
				result = 0;
				return result;
			}
			catch (Exception)
			{
				
				// The bare throw keeps the original stack trace.
				throw;
			}
		}

		private int OutputWUDetail(ref double iBalance, UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rsWU, int iRow, int iAccountAction = 0)
		{
			int result = 0;
			try
			{
				// Starts at the recordset's current position, not its first record, and leaves it
				// at EOF; an empty recordset writes nothing.
				while (!rsWU.EOF)
				{
					OutputWUAccount(ref iBalance, rsWU, iRow, iAccountAction);
					// Starting at row 10 with three records writes rows 10, 11 and 12, and the
					// method returns 13.
					iRow += 1;
					rsWU.MoveNext();
				}
				// In insert mode, a further blank row is added below the last record written.
				if (iAccountAction == 2)
				{
					(LegacyReportsGlobalVariables.oxlAPP.Rows[iRow, Type.Missing] as Microsoft.Office.Interop.Excel.Range).Insert(Type.Missing, Type.Missing);
				}
				// The returned row is the one after the last record, so a caller can keep writing
				// there.
				result = iRow;
				return result;
			}
			catch (Exception)
			{
				
				throw;
			}
		}
	}
}
