/*
 * Lays out the header area of the classified detail worksheet through Excel interop and hides
 * columns listed in a header collection. SetColumn writes fixed Account, Description and HIDDEN
 * labels into rows 10 and 11 from column 5. It then walks HeaderCollection, looks up each numeric
 * header in the columns table and hands it to SetEachColumn, moving a shared column cursor k. It
 * also refreshes the shared CPB and CPE date strings and, outside the LS layout, stores the column
 * count in iNumberOfColumns. HideTBColumnsLS hides columns by each CellInfo's Column, and
 * SetSheet1 selects the first sheet and loads the detail recordset.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Extensions;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Office.Business;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.ABusiness;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.DataAccess;
using System;
using System.Collections.Specialized;
using System.Data;
using System.Linq;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedDetailReport
		: Galdalin.TrialBalance.LegacyReports.LegacyReport
	{

		/// <summary>
		/// Reads the collection by position: the counter i is one-based and each entry is read at i
		/// - 1. Every entry must be a CellInfo, or the cast throws.
		/// </summary>
		private void HideTBColumnsLS(OrderedDictionary oHeadercollection)
		{
			try
			{
				for (int i = 1; i <= oHeadercollection.Count; i++)
				{

					//Data
					if (Convert.ToBoolean(((CellInfo) oHeadercollection[i - 1]).bHidden))
					{
						LegacyReportsGlobalVariables.oxlAPP.Columns[((CellInfo) oHeadercollection[i - 1]).Column].Hidden = true;
					}

					// A header whose Name reads as the number 1 has its column hidden. The next
					// column is also hidden when the row-10 cell at column i (the loop position,
					// not CellInfo.Column) shows no text. Example: a third header named "1" with
					// Column 9 hides column 9, and also column 10 if row 10, column 3 is blank.
					if (mBeginColHidden)
					{							
						//Second column is begining column for LS
						if (GaldalinConvert.ToDouble(((CellInfo) oHeadercollection[i - 1]).Name) == 1.0d)
						{
							LegacyReportsGlobalVariables.oxlAPP.Columns[((CellInfo)oHeadercollection[i - 1]).Column].Hidden = true;
							//3.2 4.x, hide default columns for the detail reoprt.
							if (Microsoft.VisualBasic.Strings.Len(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, i]).Text.ToString()) == 0) {
								LegacyReportsGlobalVariables.oxlAPP.Columns[GaldalinConvert.ToDouble(((CellInfo)oHeadercollection[i - 1]).Column) + 1].Hidden = true;
							}
						}
					}
				}
			}

			catch (Exception t)
			{
				// The error is passed to ErrorHandler and then rethrown with its original stack,
				// so callers still see the failure.
				ErrorHandler.Handle(t);
				throw;
			}
		}
		/// <summary>
		/// Selects the first worksheet, fills the detail recordset from the database for the given
		/// lead groups (null by default) and returns it.
		/// </summary>
		private UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper SetSheet1(OrderedDictionary oLeadGroups = null)
		{
			UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper functionReturnValue;
			try
			{
				using (new FunctionTimer())
				{
					//Excel Interop
					//UPGRADE_WARNING: (1068) LegacyReportsGlobalVariables.oxlAPP.Sheets() of type Variant is being forced to Worksheet.
					((Worksheet) LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Select();

                    UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rsDetail = SetPivotReportDetailFromDB(oLeadGroups);
					// Lets pending UI messages run after the database load and before returning.
					Infrastructure.GlobalFunctions.CallDoEvents();
					
					functionReturnValue = rsDetail;
				}
				return functionReturnValue;
			}

			catch (Exception t)
			{
				ErrorHandler.Handle(t);
				throw;
			}
		}
		private void SetColumn(bool bUpdateDateOnly = false, bool bLS = false)
		{
			try
			{
				using (new FunctionTimer(5))
				{
					//Excel Interop
					//set column header: Account, description, hidden column for conversion
					//LoadString of this dll is not supported for localization yet.
					LegacyReportsGlobalVariables.oxlAPP.Cells[10, 5].Value2 = "Account";
					LegacyReportsGlobalVariables.oxlAPP.Cells[10, 6].Value2 = "Description";

					// Row 10 holds plain labels, while row 11 is the visible header row, set in
					// bold and centered.
					Microsoft.Office.Interop.Excel.Range objRange = LegacyReportsGlobalVariables.oxlAPP.Cells[11, 5];
					objRange.Value2 = "Account";
					objRange.Font.SetBoldSafely(true);
					objRange.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;

					Microsoft.Office.Interop.Excel.Range descriptionHeader = LegacyReportsGlobalVariables.oxlAPP.Cells[11, 6];
					descriptionHeader.Value2 = "Description";
					descriptionHeader.HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlCenter;
					descriptionHeader.Font.SetBoldSafely(true);

					// k is the column cursor. The HIDDEN column sits at 7, and each header's
					// columns are placed relative to k.
					int k = 7;
					// This increment only survives in the LS layout, because the non-LS branch
					// below overwrites iNumberOfColumns.
					iNumberOfColumns += 1;
					//Excel Interop
					//note LoadString() here
					LegacyReportsGlobalVariables.oxlAPP.Cells[10, k].Value2 = "HIDDEN";
					LegacyReportsGlobalVariables.oxlAPP.Cells[11, k].Value2 = "HIDDEN";

					LegacyReportsGlobalVariables.oxlAPP.Rows[11].RowHeight = 20;
					LegacyReportsGlobalVariables.oxlAPP.Rows[11].VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;

					// Val reads only the leading numeric part of mTbType, so text with no leading
					// digits gives 0.
					int lng_TBType = Convert.ToInt32(Microsoft.VisualBasic.Conversion.Val(mTbType));

                    using (IContext context = Context.Instance)
                    {
                        IBinderEntity binder = context.GetBinder((Infrastructure.BinderGuid)LegacyReportsGlobalVariables.binderGuid);
                        // A missing binder or date falls back to the OLE Automation zero date. The
                        // "/" in the format becomes the current culture's date separator.
                        g_szCPBDateByBinderGuid = (binder != null && binder.CpbDate.HasValue ? binder.CpbDate.Value : DateTime.FromOADate(0)).ToString("MM/dd/yyyy");
                        g_szCPEDateByBinderGuid = (binder != null && binder.CpeDate.HasValue ? binder.CpeDate.Value : DateTime.FromOADate(0)).ToString("MM/dd/yyyy");
                    }

					// When only dates are being updated, row 12 is cleared before the headers are
					// rewritten.
					if (bUpdateDateOnly)
					{
						LegacyReportsGlobalVariables.oxlAPP.Rows[12].ClearContents();
					}

					// A hidden header hides column k + 1 at the current cursor before any lookup.
					// For example, a hidden first header with k = 7 hides column 8.
					for (int i = 1; i <= HeaderCollection.Count; i++)
					{
						CellInfo oCellInfo = (CellInfo) HeaderCollection[i - 1];
						//Data
						if (oCellInfo.bHidden)
						{
							//Excel Interop
							LegacyReportsGlobalVariables.oxlAPP.Columns[k + 1].Hidden = true;
						}

						double result;
						// Only headers whose Name parses as a number under the current culture are
						// looked up and advance k. Other headers leave the cursor where it is.
						if (Double.TryParse(oCellInfo.Name, System.Globalization.NumberStyles.Any,
						             System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out result))
						{
							Galdalin.TrialBalance.DAL.TBSearchResult oResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, "Columns",
							                                                       "PrimaryKey",
							                                                       GaldalinConvert.ToInt32(
							                                                           oCellInfo.Name.Trim()),
							                                                       LegacyReportsGlobalVariables
								                                                       .gTrialBalanceIntID2,
							                                                       LegacyReportsGlobalVariables
								                                                       .gConnectionObject2) as
							                                TBSearchResult;
							// A numeric header with no matching row still reserves two columns,
							// because k += 2 runs either way.
							if (oResult != null)
							{
								// k and the CellInfo are passed by ref, so SetEachColumn may move
								// the cursor or change the header entry.
								SetEachColumn(
									oResult,
									ref k,
									oCellInfo.Formula,
									ref oCellInfo,
									lng_TBType,
									bUpdateDateOnly);
							}
							// Example: two numeric headers that SetEachColumn leaves alone move k
							// from 7 to 9, then to 11.
							k += 2;
						}
					}

					// Outside the LS layout, a -1 marker goes into row 10 just right of the last
					// column, and the count starts at column 5. With k = 11, the marker lands in
					// column 12 and iNumberOfColumns = 7.
					if (!bLS)
					{
						//Empty column for hidden balance
						LegacyReportsGlobalVariables.oxlAPP.Cells[10, k + 1].Value2 = -1;
						//5 is beginning of column
						iNumberOfColumns = k + 1 - 5;
					}
				}
			}

			catch (Exception t)
			{
				// The error is logged through ErrorHandler and rethrown unchanged.
				ErrorHandler.Handle(t);
				throw;
			}
		}
	}
}
