/*
 * Builds the classified summary sheet of the Excel trial-balance workbook from a pivot recordset
 * whose rows carry grouping, account-class and account-type fields. ProcessLSGroup selects the
 * fourth worksheet and calls ProcessLSSubGroupFromRSEachAT once per account type, in the order A,
 * L, E, R, X. Each call reads the recordset from its current position and stops on the first row
 * of another type, so the rows must be ordered by type in that sequence. Cell references of
 * inserted rows are collected in comma-separated strings, which become =Sum formulas for class,
 * type and combined totals. The sheet is then pruned with DeleteAllNonUserRows, and row 8 is
 * cleared.
 */
using System;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.TrialBalance.Infrastructure.Interfaces;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedSummaryReport : LegacyReport
	{
		#region Constructors

		/// <summary>
		/// Stores the short date format, the application path and a new search controller in fields
		/// for use by the report routines.
		/// </summary>
		public LegacyClassifiedSummaryReport(Func<IProgressBar> progressBarFactory) : base(progressBarFactory)
		{
			this.m_sDateFormat = Localizer.DateFormatShort;
			this.mApppath = GlobalPaths.AppPath;
			this.g_GlobalTBSearch = new TBSearchController();
		}
		#endregion

		/// <summary>
		/// Holds one recordset row's grouping, account-class and account-type text. The sub-group
		/// routine compares two instances to find where a class or a type changes.
		/// </summary>
		private class ReportSummary
		{
			public string sRootID1;
			public string sGrpUID;
			public string sGrpName;
			public string sGrpAcClassID;
			public string sAccClassUID;
			public string sAccClassName;
			public string sAccClassAbbrev;
			public string sAccTypeName;
			public string sAccTypeDesc;

			/// <summary>
			/// Sets every field to the empty string, so comparisons with a fresh instance never
			/// meet null.
			/// </summary>
			public static ReportSummary CreateInstance()
			{
				ReportSummary result = new ReportSummary();
				result.sRootID1 = String.Empty;
				result.sGrpUID = String.Empty;
				result.sGrpName = String.Empty;
				result.sGrpAcClassID = String.Empty;
				result.sAccClassUID = String.Empty;
				result.sAccClassName = String.Empty;
				result.sAccClassAbbrev = String.Empty;
				result.sAccTypeName = String.Empty;
				result.sAccTypeDesc = String.Empty;
				return result;
			}
		}

        /// <summary>
        /// Clears row 8 in each column from 1 up to the used range's column count. ProcessLSGroup
        /// calls it as the last step on both the empty and the populated path.
        /// </summary>
        void UnMarkNewlyInsertedColumn(Microsoft.Office.Interop.Excel.Worksheet Sheet4)
        {
            int lCol;
            int lColCount = Sheet4.UsedRange.Columns.Count;

            for (lCol = 1; lCol <= lColCount; lCol++)
            {
                ((Microsoft.Office.Interop.Excel.Range) Sheet4.Cells[8, lCol]).Value2 = string.Empty;
            }
        }

		/// <summary>
		/// Turns DBNull into an empty string, so callers can compare the values with == and !=.
		/// </summary>
		private string GetStringFromRs(ADORecordSetHelper rsPivot, string sField)
		{
			return Convert.IsDBNull(rsPivot[sField]) ? String.Empty : Convert.ToString(rsPivot[sField]);
		}

		/// <summary>
		/// Copies the current row's fields into tGrp. A null recordset leaves tGrp as it was.
		/// </summary>
		private void ReadReportSummaryInfo(ADORecordSetHelper rsPivot, ref ReportSummary tGrp)
		{
			if (rsPivot == null)
			{
				return;
			}

			tGrp.sRootID1 = GetStringFromRs(rsPivot, "FirstLevelIndex");
			tGrp.sGrpAcClassID = GetStringFromRs(rsPivot, "GroupingAccountClassIntID");
			tGrp.sGrpUID = GetStringFromRs(rsPivot, "GroupingIntID");
			tGrp.sGrpName = GetStringFromRs(rsPivot, "GroupingName");
			tGrp.sAccClassName = GetStringFromRs(rsPivot, "AccoutClassName");
			tGrp.sAccClassUID = GetStringFromRs(rsPivot, "SubGroupingAccountClassIntID");
			tGrp.sAccClassAbbrev = GetStringFromRs(rsPivot, "AccoutClassAbbreviation");
			tGrp.sAccTypeName = GetStringFromRs(rsPivot, "AccoutType");
			tGrp.sAccTypeDesc = GetStringFromRs(rsPivot, "AccoutTypeDescription");
		}

		/// <summary>
		/// Closes an open range: for sRowTotGrp "C12:" and lCurRow 20 the result is
		/// "=Sum(C12:C20)". An empty start gives an empty string rather than a broken formula.
		/// </summary>
		private string EncodeTotRowRange(string sRowTotGrp, int lCurRow)
		{
			string result = String.Empty;

			if (sRowTotGrp == String.Empty)
			{
				result = String.Empty;
			}
			else
			{
				result = "=Sum(" + sRowTotGrp + "C" + lCurRow.ToString().Trim() + ")";
			}

			return result;
		}

		/// <summary>
		/// Drops the last character of a comma-terminated list, so "C5,C9," becomes "=Sum(C5,C9)".
		/// The callers always append a trailing comma. An empty list returns an empty string.
		/// </summary>
		private string EncodeTotRowMultValue(string sSumRowAC)
		{
			string result = String.Empty;

			if (sSumRowAC == String.Empty)
			{
				result = String.Empty;
			}
			else
			{
				result = "=Sum(" + Strings.Left(sSumRowAC, sSumRowAC.Length - 1) + ")";
			}

			return result;
		}

		/// <summary>
		/// Writes one account type's section, starting from the recordset's current row, and
		/// returns the next free sheet row. tGrp holds the previous row and tPrevGrpSave the
		/// current one. A change of class closes that class with a subtotal row. A change of type
		/// writes the type total and returns without MoveNext, so the next call starts on that row.
		/// </summary>
		private int ProcessLSSubGroupFromRSEachAT(Microsoft.Office.Interop.Excel.Worksheet oSheet, int iStartRow, ADORecordSetHelper rsPivot, string sCurAccType, ref string sRowTotAG, ref string sRowTotLE, ref string sRowLEDesc)
		{
			int result = default(int);
			ReportSummary tGrp = LegacyClassifiedSummaryReport.ReportSummary.CreateInstance(), tPrevGrpSave = null;
			int lRow = 0;
			string sRng = String.Empty;
			// Collects this type's class-total rows, for example "C14,C22,", which later feed the
			// type-total formula.
			string ssRowTotAG = String.Empty;
			string sKey = String.Empty;

			bool bPrevRow = false;
			bool bHideTotal = false;

			try
			{

				// Nothing is written, and the row is returned unchanged, when the recordset is
				// null, empty or at its end, or its current row is of a different account type.
				if (rsPivot == null || rsPivot.Tables[0].Rows.Count == 0 || rsPivot.EOF || sCurAccType != Convert.ToString(rsPivot["AccoutType"]))
				{
					result = iStartRow;
					return result;
				}

				bPrevRow = false;
				bHideTotal = false;

				// bPrevRow goes to the blank row inserted before each class total. It turns false
				// once InsertGroupRow reports a visible group and true again after a class row.
				bPrevRow = true;
				ReadReportSummaryInfo(rsPivot, ref tGrp);

				//-- Setup first range
				sRng = "C" + iStartRow.ToString().Trim() + ":";


				// The foreach only bounds the loop by the total row count and never reads its row
				// variable. The cursor moves by MoveNext and is tested for EOF, which can end the
				// loop first because the cursor may start partway through.
				foreach (System.Data.DataRow row in rsPivot.Tables[0].Rows)
				{
					if (rsPivot.EOF)
					{
						break;
					}

					_progressBar.Increment();

					// A new instance is needed each pass, because tGrp may refer to the previous
					// tPrevGrpSave and must not be overwritten.
					tPrevGrpSave = LegacyClassifiedSummaryReport.ReportSummary.CreateInstance();
					ReadReportSummaryInfo(rsPivot, ref tPrevGrpSave);

					// On the first pass both instances come from the same row, so neither change
					// test fires and the row goes straight to InsertGroupRow.
					if (tGrp.sAccClassUID != tPrevGrpSave.sAccClassUID)
					{
						// The range ends on the row above the insertion point: "C12:" with
						// iStartRow 21 gives "=Sum(C12:C20)".
						sRng = EncodeTotRowRange(sRng, iStartRow - 1);

						sKey = GetRowCode("AC_", tGrp.sAccClassUID) + "_U";

						InsertBlankRow(sKey, oSheet, ref iStartRow, false, 4, bPrevRow);
						// Records the row where the class total is then inserted, after the blank
						// row, so the type total can sum it.
						ssRowTotAG = ssRowTotAG + "C" + iStartRow.ToString() + ",";

						// Type E uses mode 0 with no trailing blank row; every other type uses
						// mode 1 followed by a blank row.
						if (tGrp.sAccTypeName == "E")
						{
							sKey = InsertAccClassRow(tGrp, oSheet, ref iStartRow, sRng, 0);
						}
						else
						{
							sKey = InsertAccClassRow(tGrp, oSheet, ref iStartRow, sRng, 1);
							InsertBlankRow(sKey, oSheet, ref iStartRow, true, 0, false);
						}


						sRng = String.Empty;
						bPrevRow = true;

					}

					// A type change ends this section. The finished class was already closed by
					// the block above.
					if (tGrp.sAccTypeName != tPrevGrpSave.sAccTypeName)
					{

						if (tGrp.sAccTypeName == "E")
						{
							// For E the NI1 row's reference is added as well, so the type total
							// includes it.
							ssRowTotAG = ssRowTotAG + "C" + iStartRow.ToString() + ",";
							sKey = InsertNI1Row(oSheet, ref iStartRow);
							InsertBlankRow(sKey, oSheet, ref iStartRow, true, 0, false);

							// E's type row and description join the shared accumulators for the
							// combined row. L appended its own description followed by " AND "
							// earlier.
							sRowTotLE = sRowTotLE + "C" + iStartRow.ToString() + ",";
							sRowLEDesc = sRowLEDesc + tGrp.sAccTypeDesc.ToUpper();

							ssRowTotAG = EncodeTotRowMultValue(ssRowTotAG);
							sKey = InsertAccTypeRow(tGrp, oSheet, ref iStartRow, ssRowTotAG, 1);
							InsertBlankRow(sKey, oSheet, ref iStartRow, true, 0, false);
						}
						else if (tGrp.sAccTypeName == "L")
						{
							sRowTotLE = sRowTotLE + "C" + iStartRow.ToString() + ",";
							sRowLEDesc = sRowLEDesc + tGrp.sAccTypeDesc.ToUpper() + " AND ";

							ssRowTotAG = EncodeTotRowMultValue(ssRowTotAG);
							sKey = InsertAccTypeRow(tGrp, oSheet, ref iStartRow, ssRowTotAG, 1);
							InsertBlankRow(sKey, oSheet, ref iStartRow, true, 0, false);
						}
						else if (tGrp.sAccTypeName == "A")
						{
							ssRowTotAG = EncodeTotRowMultValue(ssRowTotAG);
							// Type A totals use mode 2; all other types use 1.
							sKey = InsertAccTypeRow(tGrp, oSheet, ref iStartRow, ssRowTotAG, 2);
							InsertBlankRow(sKey, oSheet, ref iStartRow, true, 0, false);
						}
						else
						{
							ssRowTotAG = EncodeTotRowMultValue(ssRowTotAG);
							sKey = InsertAccTypeRow(tGrp, oSheet, ref iStartRow, ssRowTotAG, 1);
							InsertBlankRow(sKey, oSheet, ref iStartRow, true, 0, false);

						}

						// No MoveNext here, so the recordset stays on the first row of the next
						// type for the following call.
						result = iStartRow;
						return result;

					}
					else //-- Add deviser and Add new sub category row
					{

						// tGrp still holds the previous row. On a class change the block above
						// reset sRng, so the next class range starts at the current row.
						if (tGrp.sAccClassUID != tPrevGrpSave.sAccClassUID)
						{
							sRng = "C" + iStartRow.ToString().Trim() + ":";
						}

						// Appends the group row's reference before InsertGroupRow, which takes
						// iStartRow by ref.
						sRowTotAG = sRowTotAG + "C" + iStartRow.ToString() + ",";
						sKey = InsertGroupRow(rsPivot, ref tPrevGrpSave, oSheet, ref iStartRow, lRow, ref bHideTotal);

						if (!bHideTotal)
						{
							bPrevRow = false;
						}

						// The current row becomes the previous one for the next comparison.
						tGrp = tPrevGrpSave;

					}

                    rsPivot.MoveNext();
                }

                // At EOF the last class and type were never closed by a change, so the same
                // closing steps run here in the same order.
                if (rsPivot.EOF)
                {
                    sRng = EncodeTotRowRange(sRng, iStartRow - 1);
                    sKey = GetRowCode("AC_", tGrp.sAccClassUID) + "_U";

                    InsertBlankRow(sKey, oSheet, ref iStartRow, false, 4, bPrevRow);
                    ssRowTotAG = ssRowTotAG + "C" + iStartRow.ToString() + ",";

                    if (tGrp.sAccTypeName == "E")
                    {
                        sKey = InsertAccClassRow(tGrp, oSheet, ref iStartRow, sRng, 0);
                    }
                    else
                    {
                        sKey = InsertAccClassRow(tGrp, oSheet, ref iStartRow, sRng, 1);
                        InsertBlankRow(sKey, oSheet, ref iStartRow, true, 0, false);
                    }


                    sRng = String.Empty;
                    bPrevRow = true;

                    if (tGrp.sAccTypeName == "E")
                    {
                        ssRowTotAG = ssRowTotAG + "C" + iStartRow.ToString() + ",";
                        sKey = InsertNI1Row(oSheet, ref iStartRow);
                        InsertBlankRow(sKey, oSheet, ref iStartRow, true, 0, false);

                        sRowTotLE = sRowTotLE + "C" + iStartRow.ToString() + ",";
                        sRowLEDesc = sRowLEDesc + tGrp.sAccTypeDesc.ToUpper();

                        ssRowTotAG = EncodeTotRowMultValue(ssRowTotAG);
                        sKey = InsertAccTypeRow(tGrp, oSheet, ref iStartRow, ssRowTotAG, 1);
                        InsertBlankRow(sKey, oSheet, ref iStartRow, true, 0, false);
                    }
                    else if (tGrp.sAccTypeName == "L")
                    {
                        sRowTotLE = sRowTotLE + "C" + iStartRow.ToString() + ",";
                        sRowLEDesc = sRowLEDesc + tGrp.sAccTypeDesc.ToUpper() + " AND ";

                        ssRowTotAG = EncodeTotRowMultValue(ssRowTotAG);
                        sKey = InsertAccTypeRow(tGrp, oSheet, ref iStartRow, ssRowTotAG, 1);
                        InsertBlankRow(sKey, oSheet, ref iStartRow, true, 0, false);
                    }
                    else if (tGrp.sAccTypeName == "A")
                    {
                        ssRowTotAG = EncodeTotRowMultValue(ssRowTotAG);
                        sKey = InsertAccTypeRow(tGrp, oSheet, ref iStartRow, ssRowTotAG, 2);
                        InsertBlankRow(sKey, oSheet, ref iStartRow, true, 0, false);
                    }
                    else
                    {
                        ssRowTotAG = EncodeTotRowMultValue(ssRowTotAG);
                        sKey = InsertAccTypeRow(tGrp, oSheet, ref iStartRow, ssRowTotAG, 1);
                        InsertBlankRow(sKey, oSheet, ref iStartRow, true, 0, false);

                    }

                }

			}
			catch (Exception excep)
			{
                // Errors are traced and swallowed, and the current iStartRow is still returned so
                // the caller can go on.
                GaldalinTrace.WriteException(excep);
			}

			result = iStartRow;
			return result;
		}

		/// <summary>
		/// Passes a throwaway description to the full overload and discards what it builds.
		/// </summary>
		private int ProcessLSSubGroupFromRSEachAT(Microsoft.Office.Interop.Excel.Worksheet oSheet, int iStartRow, ADORecordSetHelper rsPivot, string sCurAccType, ref string sRowTotAG, ref string sRowTotLE)
		{
			int result = default(int);

			string sRowLEDesc = String.Empty;
			result = ProcessLSSubGroupFromRSEachAT(oSheet, iStartRow, rsPivot, sCurAccType, ref sRowTotAG, ref sRowTotLE, ref sRowLEDesc);

			return result;
		}
		/// <summary>
		/// Passes throwaway L-and-E accumulators; only sRowTotAG reaches the caller.
		/// </summary>
		private int ProcessLSSubGroupFromRSEachAT(Microsoft.Office.Interop.Excel.Worksheet oSheet, int iStartRow, ADORecordSetHelper rsPivot, string sCurAccType, ref string sRowTotAG)
		{
			int result = default(int);

			string sRowTotLE = String.Empty;
			string sRowLEDesc = String.Empty;
			result = ProcessLSSubGroupFromRSEachAT(oSheet, iStartRow, rsPivot, sCurAccType, ref sRowTotAG, ref sRowTotLE, ref sRowLEDesc);

			return result;
		}

		/// <summary>
		/// All accumulators are local, so only the returned row is kept.
		/// </summary>
		private int ProcessLSSubGroupFromRSEachAT(Microsoft.Office.Interop.Excel.Worksheet oSheet, int iStartRow, ADORecordSetHelper rsPivot, string sCurAccType)
		{
			int result = default(int);

			string sRowTotAG = String.Empty;
			string sRowTotLE = String.Empty;
			string sRowLEDesc = String.Empty;
			result = ProcessLSSubGroupFromRSEachAT(oSheet, iStartRow, rsPivot, sCurAccType, ref sRowTotAG, ref sRowTotLE, ref sRowLEDesc);

			return result;
		}

		/// <summary>
		/// Fills the fourth worksheet with the section. It returns 0 on every path, so callers get
		/// no row count from it.
		/// </summary>
		private int ProcessLSGroup(int iStartRow, ADORecordSetHelper rsPivot)
		{
			int result = default(int);
			Microsoft.Office.Interop.Excel.Worksheet wsTemp = null;
			int lStartRow = 0;
			string sRowTotAG = String.Empty;
			string sRowTotLE = String.Empty;
			string sRowLEDesc = String.Empty;
			string sKey = String.Empty;
			double dEmptyEndRow = 0;
			double dEndRow = 0;
			int sCellRange = 0;

			try
			{

				wsTemp = (Microsoft.Office.Interop.Excel.Worksheet) LegacyReportsGlobalVariables.oxlAPP.Sheets[4];
				wsTemp.Select(System.Type.Missing);

				CreateProBarIfNotExist();
				_progressBar.ResetRange(1);

				BuildDictionary(wsTemp, iStartRow);

				lStartRow = iStartRow;

				if (rsPivot == null)
				{
					result = 0;
					return result;
				}

				// An empty recordset still gets the closing "-4" blank row, the non-user-row
				// cleanup and the row 8 clear, so the sheet ends the same way as a populated one.
				if (rsPivot.Tables[0].Rows.Count == 0)
				{
					InsertBlankRow("-4", wsTemp, ref lStartRow, false, 0, false);
					dEmptyEndRow = lStartRow;
					DeleteAllNonUserRows(wsTemp, ref dEmptyEndRow);
					lStartRow = Convert.ToInt32(dEmptyEndRow);
					UnMarkNewlyInsertedColumn(wsTemp);
					result = 0;
					return result;
				}

				//-- process totals
				rsPivot.MoveFirst();

				_progressBar.ResetRange(rsPivot.Tables[0].Rows.Count);

				// Reads the workbook's custom property bHideEmptyGroups into g_bHideEmptyGroups
				// before any row is written.
				g_bHideEmptyGroups = Convert.ToBoolean(((Microsoft.Office.Core.DocumentProperties) LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bHideEmptyGroups"].Value);

				sRowTotAG = String.Empty;
				sRowTotLE = String.Empty;
				// The combined description starts with the localized income text; the L and E
				// sections append their descriptions to it.
				sRowLEDesc = Localizer.GetMessage(MessageId.TXT_Income);

				// Order matters: each call writes only when the current row's type matches, so a
				// type out of sequence leaves that section and the later ones empty.
				lStartRow = ProcessLSSubGroupFromRSEachAT(wsTemp, lStartRow, rsPivot, "A", ref sRowTotAG);
				lStartRow = ProcessLSSubGroupFromRSEachAT(wsTemp, lStartRow, rsPivot, "L", ref sRowTotAG, ref sRowTotLE, ref sRowLEDesc);
				lStartRow = ProcessLSSubGroupFromRSEachAT(wsTemp, lStartRow, rsPivot, "E", ref sRowTotAG, ref sRowTotLE, ref sRowLEDesc);

				// Combines the L and E type-total rows: "C40,C75," becomes "=Sum(C40,C75)" for the
				// combined row.
				sRowTotLE = EncodeTotRowMultValue(sRowTotLE);
				sKey = InsertLandERow(wsTemp, ref lStartRow, sRowTotLE, sRowLEDesc);

				InsertBlankRow(sKey, wsTemp, ref lStartRow, true, 0, false);

				lStartRow = ProcessLSSubGroupFromRSEachAT(wsTemp, lStartRow, rsPivot, "R", ref sRowTotAG);
				lStartRow = ProcessLSSubGroupFromRSEachAT(wsTemp, lStartRow, rsPivot, "X", ref sRowTotAG);

				sKey = InsertNI2Row(wsTemp, ref lStartRow);
				InsertBlankRow(sKey, wsTemp, ref lStartRow, true, 0, false);

				sKey = InsertTotalGroupRowValue(wsTemp, ref lStartRow);
				InsertBlankRow("-4", wsTemp, ref lStartRow, false, 0, false);

				// DeleteAllNonUserRows takes the end row by ref as a double, and the updated value
				// is converted back.
				dEndRow = lStartRow;
				DeleteAllNonUserRows(wsTemp, ref dEndRow);
				lStartRow = Convert.ToInt32(dEndRow);
				UnMarkNewlyInsertedColumn(wsTemp);

			}
			catch (Exception excep)
			{
                GaldalinTrace.WriteException(excep);
			}

			sCellRange = 0;

			result = sCellRange;
			return result;
		}

		/// <summary>
		/// Looks up the trial-balance type only while mTbType is empty, then sets the column and
		/// type flags. Conversion.Val gives 1 for consolidated and 2 for write-up. Any other value,
		/// including text that reads as 0, hides the beginning column. The method returns null.
		/// </summary>
		private object setTbValues()
		{
			object result = null;
			ADORecordSetHelper rs = null;

			if (this.mTbType == String.Empty)
			{
				rs = LegacyReportsGlobalVariables.gConnectionObject.GetTbType(LegacyReportsGlobalVariables.gTrialBalanceIntID);
				this.mTbType = Convert.ToString(rs["type"]);
				if (Conversion.Val(this.mTbType) == 1)
				{ //consolidate
					mBeginColHidden = false;
					mIsConsolidateTB = true;
					this.mIsWriteUpTB = false;
				}
				else if (Conversion.Val(this.mTbType) == 2)
				{ //writeup
					this.mBeginColHidden = false;
					mIsConsolidateTB = false;
					this.mIsWriteUpTB = true;
				}
				else
				{
					this.mBeginColHidden = true;
					mIsConsolidateTB = false;
					this.mIsWriteUpTB = false;
				}
			}

			return result;
		}
	}
}
