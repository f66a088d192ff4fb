/*
 * Lays out the column headers of the report sheet in the shared Excel application: it writes the
 * Account and Description captions in rows 10 and 11, then loads the binder's period start and end
 * dates into shared string fields. It then walks HeaderCollection and passes each numeric-named
 * header that has a matching Columns record to SetEachColumn, moving the column index one or two
 * places per header. Unless bLS is set, it marks the column after the last one with -1 and stores
 * the column count in iNumberOfColumns.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Globalization;
namespace Galdalin.TrialBalance.LegacyReports;

public partial class LegacyClassifiedSubgroupReport : LegacyReport
{
	private object SetColumn(int iType, bool bUpdateDateOnly = false, bool bLS = false)
	{
		try
		{
			int iColumn = 0;
			TBSearchResult tBSearchResult = null;
			((Range)LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default(10, 5)).Value2 = "Account";
			((Range)LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default(11, 5)).HorizontalAlignment = XlHAlign.xlHAlignCenter;
			((Range)LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default(10, 6)).Value2 = "Description";
			((Range)LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default(11, 5)).Value2 = "Account";
			((Range)LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default(11, 5)).Font.SetBoldSafely(true);
			((Range)LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default(11, 6)).HorizontalAlignment = XlHAlign.xlHAlignLeft;
			((Range)LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default(11, 6)).Value2 = "Description";
			((Range)LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default(11, 6)).HorizontalAlignment = XlHAlign.xlHAlignCenter;
			((Range)LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default(11, 6)).Font.SetBoldSafely(true);
			// Types 4, 6, 7, 13 and 14 reserve column 7 as a HIDDEN column, so their headers start
			// after it instead of after column 6.
			if (((iType != 4) ? (iType == 6 || iType == 7 || iType == 14 || iType == 13) : true))
			{
				iColumn = 7;
				// This counts the reserved column; when bLS is false, the final count below
				// overwrites it.
				iNumberOfColumns++;
				((Range)LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default(10, iColumn)).Value2 = "HIDDEN";
				((Range)LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default(11, iColumn)).Value2 = "HIDDEN";
			}
			else
			{
				iColumn = 6;
			}
			((Range)LegacyReportsGlobalVariables.oxlAPP.Rows.get__Default(11)).RowHeight = 20;
			((Range)LegacyReportsGlobalVariables.oxlAPP.Rows.get__Default(11)).VerticalAlignment = XlVAlign.xlVAlignCenter;
			// Conversion.Val reads only the leading numeric part of mTbType, so a non-numeric
			// value gives type 0.
			int iTBType = Convert.ToInt32(Conversion.Val(mTbType));
			using (IContext context = Context.Instance)
			{
				IBinderEntity binder = context.GetBinder((BinderGuid)LegacyReportsGlobalVariables.binderGuid);
				// A missing binder or date falls back to OLE date 0, which formats as 12/30/99
				// under MM/dd/yy.
				g_szCPBDateByBinderGuid = ((binder == null || !binder.CpbDate.HasValue) ? DateTime.FromOADate(0.0) : binder.CpbDate.Value).ToString("MM/dd/yy");
				g_szCPEDateByBinderGuid = ((binder == null || !binder.CpeDate.HasValue) ? DateTime.FromOADate(0.0) : binder.CpeDate.Value).ToString("MM/dd/yy");
			}
			// A date-only refresh clears row 12 and recolors the header block before the columns
			// are laid out again.
			if (bUpdateDateOnly)
			{
				((Range)LegacyReportsGlobalVariables.oxlAPP.Rows.get__Default(12)).Clear();
				LegacyReportsStaticFunctions.ColorHeader(Sheet1Left, Sheet1Top);
			}
			int iHeader = 1;
			while (true)
			{
				int count = HeaderCollection.Count;
				// HeaderCollection is zero-based while iHeader counts from 1, so the loop ends after
				// Count entries and an empty collection lays out nothing.
				if (iHeader > count)
				{
					break;
				}
				if (((CellInfo)HeaderCollection[iHeader - 1]).bHidden)
				{
					((Range)LegacyReportsGlobalVariables.oxlAPP.Columns.get__Default(iColumn + 1)).Hidden = true;
				}
				double result = 0.0;
				// Headers whose Name is not numeric are skipped without moving iColumn, so they take
				// no sheet column.
				if (!double.TryParse(((CellInfo)HeaderCollection[iHeader - 1]).Name, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out result))
				{
					iHeader++;
					continue;
				}
				string tableName = "Columns";
				tBSearchResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, tableName, "PrimaryKey", ((CellInfo)HeaderCollection[iHeader - 1]).Name.Trim(), LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
				// Types 1 and 6 lay out every numeric header; other types skip headers with
				// ColumnType 5, and those take no column.
				if (iType == 1 || iType == 6)
				{
					if (tBSearchResult != null)
					{
						CellInfo cellInfo = (CellInfo)HeaderCollection[iHeader - 1];
						// A null search result means no Columns record was found: nothing is
						// written, but the column index still advances.
						SetEachColumn(tBSearchResult, iType, ref iColumn, ((CellInfo)HeaderCollection[iHeader - 1]).Formula, ref cellInfo, iTBType, bUpdateDateOnly);
					}
					// Types 5 to 7 and 12 to 14 step two columns per header, others one, on top of
					// any change SetEachColumn makes through ref. For example, type 6 starting at
					// 7 ends at 13 after three headers if SetEachColumn leaves the index alone.
					if (iType >= 5 && iType <= 7)
					{
						iColumn += 2;
					}
					else if (iType >= 12 && iType <= 14)
					{
						iColumn += 2;
					}
					else
					{
						iColumn++;
					}
				}
				else if (((CellInfo)HeaderCollection[iHeader - 1]).ColumnType != 5)
				{
					if (tBSearchResult != null)
					{
						CellInfo cellInfo = (CellInfo)HeaderCollection[iHeader - 1];
						SetEachColumn(tBSearchResult, iType, ref iColumn, ((CellInfo)HeaderCollection[iHeader - 1]).Formula, ref cellInfo, iTBType, bUpdateDateOnly);
					}
					if (iType >= 5 && iType <= 7)
					{
						iColumn += 2;
					}
					else if (iType >= 12 && iType <= 14)
					{
						iColumn += 2;
					}
					else
					{
						iColumn++;
					}
				}
				iHeader++;
			}
			// With bLS set, no end marker is written and iNumberOfColumns keeps its earlier value.
			if (!bLS)
			{
				((Range)LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default(10, iColumn + 1)).Value2 = -1;
				// The -1 marker goes just past the last amount column; the count excludes the
				// first five columns, so with iColumn at 9 it is 5.
				iNumberOfColumns = iColumn + 1 - 5;
			}
			tBSearchResult = null;
		}
		catch (Exception)
		{
			throw;
		}
		// The method always returns null, so the return value carries no information.
		return default(object);
	}
}
