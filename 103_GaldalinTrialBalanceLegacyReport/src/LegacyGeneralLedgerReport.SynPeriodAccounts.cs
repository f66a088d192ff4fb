/*
 * Reconciles column 1 of a sheet, read through the shared Excel application object, against an
 * account recordset. SynPeriodAccounts moves a row cursor and the recordset forward together.
 * Marker cells decide whether each record is written over a row, written into an inserted row, or
 * whether rows are skipped or removed.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.LegacyReports;
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.Versioning;
using System.Windows.Forms;
using UpgradeHelpers.VB6;
using UpgradeHelpers.VB6.DB.ADO;
using UpgradeHelpers.VB6.Utils;
using UpgradeHelpers.WinAPI;
using Microsoft.VisualBasic;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyGeneralLedgerReport
    {
		
		private object RemoveUntil(int iAtRow, string sToken)
		{
			object result = null;
			// Each delete shifts the next row up into iAtRow, so the same index is checked again;
			// the row holding sToken is deleted too.
			while (true)
			{
				if (((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iAtRow, 1]).Text.ToString() == sToken)
				{
					((Range) LegacyReportsGlobalVariables.oxlAPP.Rows[iAtRow, Type.Missing]).Delete(Type.Missing);
					break;
				}
				else
				{
					((Range) LegacyReportsGlobalVariables.oxlAPP.Rows[iAtRow, Type.Missing]).Delete(Type.Missing);
				}
			}

	return result;
		}
		
		private object InsertBlankRows(int iAtRow, int iRowCount)
		{
			object result = null;
			int i = 0;
			// Every insert happens at iAtRow, so the result is iRowCount blank rows starting
			// there.
			for (i = 1;i <= iRowCount;i++)
			{
				((Range) LegacyReportsGlobalVariables.oxlAPP.Rows[iAtRow, Type.Missing]).Insert(Type.Missing, Type.Missing);
			}
			return result;
		}
		
		/// <summary>
		/// dLibTotal accumulates across every OutputWUAccount call; the returned row follows the
		/// trailing cleanup.
		/// </summary>
		private int SynPeriodAccounts(UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rsWU, int iThPeriod, int iRow)
		{
			string sValue = "";

			double dLibTotal = 0;

			double n = 0;

			while (!rsWU.EOF)
			{
				while (true)
				{
					sValue = Convert.ToString(((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1]).get_Value(Type.Missing));

					if (!string.IsNullOrEmpty(sValue))
					{
						n = 0;
						//Value is an account UID
						if (Strings.Left(sValue, 1) == "C")
						{
							sValue = GlobalFunctions.FindAfter(sValue, "C");

							// A C-marker without a valid GUID is treated as a free slot for the
							// current record.
							if (!GlobalFunctions.IsValidGuid(sValue))
							{
								OutputWUAccount(ref dLibTotal, rsWU, iRow, 0);
								iRow = iRow + 1;
								break;
							}

							if ((sValue == Convert.ToString(rsWU["UID"])))
							{
								OutputWUAccount(ref dLibTotal, rsWU, iRow, 0);
								iRow = iRow + 1;
								break;
							}

							// A different account sits here, so the record goes into a new row
							// above it; iRow stays put, so the loop rereads that row.
							InsertBlankRows(iRow, 1);

							OutputWUAccount(ref dLibTotal, rsWU, iRow, 0);
						}
						//Value is a number
						else if (double.TryParse(sValue, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out n))
						{
							// A negative marker ends the block: all remaining records are written
							// into rows inserted before it.
							if (StringsHelper.ToDoubleSafe(sValue) < 0)
							{
								if (!rsWU.EOF)
								{
									while (!rsWU.EOF)
									{
										((Range) LegacyReportsGlobalVariables.oxlAPP.Rows[iRow, Type.Missing]).Insert(Type.Missing, Type.Missing);

										OutputWUAccount(ref dLibTotal, rsWU, iRow, 0);

										iRow = iRow + 1;

										rsWU.MoveNext();
									}
								}
								else
								{
									// With no records left, the marker row is stepped over unless
									// it holds -1.
									if (GaldalinConvert.ToDouble(((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1]).get_Value(Type.Missing)) != -1)
									{
										iRow = iRow + 1;
									}
									break;
								}
							}
							else
							{
								iRow = iRow + 1;

							}
						}
						else if (Strings.Left(sValue, 1) == "A")
						{
							iRow = RemoveUntilNextMinusValueOrNextPeriod(iRow);

							return iRow;
						}
						else
						{
							if (char.IsLetter(sValue[0]))
							{
								sValue = sValue.Substring(1);
							}
							// Example: with iThPeriod 3 and iPeriods 12, marker X2 gives 2 and its
							// block is removed, while X5 is kept.
							if ((Conversion.Val(sValue) < iThPeriod) || (Conversion.Val(sValue) > iPeriods))
							{
								iRow = RemoveCurrentPeriod(iRow);
							}
							else
							{
								iRow = iRow + 1;
							}
						}
					}
					//Value is empty
					else
					{
						iRow = iRow + 1;
					}
				}

				if (!rsWU.EOF)
				{
					rsWU.MoveNext();
				}
				else
				{
					break;
				}
			}

			iRow = RemoveUntilNextMinusValueOrNextPeriod(iRow);

			return iRow;
		}
	}
}
