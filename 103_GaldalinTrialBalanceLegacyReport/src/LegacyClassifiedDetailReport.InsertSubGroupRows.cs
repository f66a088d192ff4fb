/*
 * Writes a subgroup heading row and a subgroup subtotal row into a classified detail worksheet.
 * Both methods build a row key from the subgroup UID and stop early when ProcessWriteToIndex
 * returns true for it. Otherwise a row from InsertOldRow is reused, or a new formatted row is
 * inserted at RowB. The methods then write labels, fill the row through FillInSubGroupRow or
 * FillInSumRow, and advance RowB.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using PostSharp.Aspects;
using PostSharp.ImplementationDetails_c1efbdb9;
using System;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedDetailReport : LegacyReport
	{
		private void InsertSubGroupRow(ADORecordSetHelper rsPivot, LegacyClassifiedDetailReport.ReportInfo tGrp, Worksheet Sheet4, ref int RowB, int nUnderline = 0)
		{
			try
			{
				using (new FunctionTimer(tGrp.sSGrpName))
				{
					bool wrote_index = false;
					string sGrpKey;
					// Example: sSGrpUID 7, sGrpUID 3 and a differing account type X give SG_7_3_X,
					// while matching account types give just SG_7.
					if (string.Compare(tGrp.sGrpAccTypeName, tGrp.sAccTypeName) != 0)
					{
						sGrpKey = "SG_" + tGrp.sSGrpUID + "_" + tGrp.sGrpUID + "_" + tGrp.sAccTypeName;
					}
					else
					{
						sGrpKey = "SG_" + tGrp.sSGrpUID;
					}

					if (!ProcessWriteToIndex(sGrpKey))
					{
						// A result of zero or less means no existing row was given for this key,
						// so a new row is inserted at RowB. A positive result is the amount RowB
						// later advances.
						int nRow_ = InsertOldRow(Sheet4, ref RowB, sGrpKey);
						if (nRow_ <= 0) //new row
						{
							Sheet4.Rows[RowB].Insert();

							Range rng = Sheet4.Cells[RowB, 5] as Range;
							Range rng3 = (Range)((_Worksheet)Sheet4).Range[rng, Sheet4.Cells[RowB, 6]];
							rng3.ClearFormats();
							rng3.HorizontalAlignment = Constants.xlLeft;
							((Range)Sheet4.Rows[RowB]).Font.SetBoldSafely(true);
							Sheet4.Cells[RowB, 1].Value2 = sGrpKey;
							Sheet4.Cells[RowB, 3].Value2 = "G2";
							LegacyReportsStaticFunctions.ColorCell(true, 2, (Range)((_Worksheet)Sheet4).Range[Sheet4.Cells[RowB, 5], Sheet4.Cells[RowB, 6]]);
							wrote_index = true;
							// One row was inserted, so RowB moves past it at the end.
							nRow_ = 1;
						}

						// A root ID equal to the literal "(blank)" is shown as None and leaves
						// column 6 unset.
						if (string.Compare(tGrp.sRootID2, "(blank)") == 0)
						{
							Sheet4.Cells[RowB, 5].Value2 = "Subgroup : None";
						}
						else
						{
							Sheet4.Cells[RowB, 5].Value2 = "Subgroup : [" + tGrp.sRootID2 + "]";
							Sheet4.Cells[RowB, 6].Value2 = tGrp.sSGrpName;
						}
						// wrote_index tells the filler whether this call created the row.
						FillInSubGroupRow(rsPivot, RowB, Sheet4, wrote_index, nUnderline, tGrp);
						RowB += nRow_;
					}
				}
			}
			catch(Exception ex)
			{
				// The exception is passed to OnException and then rethrown unchanged, so callers
				// still see it.
				var ex_args = new MethodExecutionArgs(null, null);
				ex_args.Exception = ex;
				AspectExceptionSupport.a311.OnException(ex_args);
				throw;
			}
		}

		private string InsertSubGroupRowTotal(LegacyClassifiedDetailReport.ReportInfo tGrp, Worksheet Sheet4, ref int RowB, string sRowTotGrp)
		{
			try
			{
				string result = "";
				using (new FunctionTimer(5, sRowTotGrp))
				{
					bool wrote_index = false;

					string sGrpKey;
					if (String.Compare(tGrp.sGrpAccTypeName, tGrp.sAccTypeName) != 0)
					{
						// The _T suffix keeps subtotal keys apart from the heading keys built by
						// InsertSubGroupRow.
						sGrpKey = "SG_" + tGrp.sSGrpUID + "_" + tGrp.sGrpUID + "_" + tGrp.sAccTypeName + "_T";
					}
					else
					{
						sGrpKey = "SG_" + tGrp.sSGrpUID + "_T";
					}
					if (ProcessWriteToIndex(sGrpKey))
					{
						// The key is returned even when nothing is written.
						result = sGrpKey;
						return result;
					}
					int nRow_ = InsertOldRow(Sheet4, ref RowB, sGrpKey);
					if (nRow_ <= 0)
					{
						Sheet4.Rows[RowB].Insert();
						Range rng = Sheet4.Cells[RowB, 5] as Range;
						Range rng3 = (Range)((_Worksheet)Sheet4).Range[rng, Sheet4.Cells[RowB, 6]];
						rng3.ClearFormats();
						rng3.HorizontalAlignment = Constants.xlLeft;
						((Range)Sheet4.Rows[RowB]).Font.SetBoldSafely(true);
						Sheet4.Cells[RowB, 1].Value2 = sGrpKey;
						// Rows with a "(blank)" root ID get type G5 through SetRowType instead of
						// G2 in column 3.
						if (String.Compare(tGrp.sRootID2, "(blank)") != 0)
						{
							Sheet4.Cells[RowB, 3].Value2 = "G2";
						}
						else
						{
							LegacyReport.SetRowType(Sheet4, RowB, "G5");
						}
						wrote_index = true;
						nRow_ = 1;
					}
					if (String.Compare(tGrp.sRootID2, "(blank)") == 0)
					{
						Sheet4.Cells[RowB, 5].Value2 = "Subtotal : None";
					}
					else
					{
						Sheet4.Cells[RowB, 5].Value2 = "Subtotal [" + tGrp.sRootID2 + "] " + tGrp.sSGrpName;
					}
					FillInSumRow(Sheet4, RowB, sRowTotGrp, wrote_index, 3, false);
					RowB += nRow_;
					result = sGrpKey;
				}
				return result;
			}
			catch (Exception ex)
			{
				var ex_args = new MethodExecutionArgs(null, null);
				ex_args.Exception = ex;
				AspectExceptionSupport.a312.OnException(ex_args);
				throw;
			}
		}

	}
}
