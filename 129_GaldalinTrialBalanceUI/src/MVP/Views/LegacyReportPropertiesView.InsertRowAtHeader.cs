/*
 * Inserts one report item into the open Excel sheet as a new column plus a narrow spacer column,
 * and fills its header rows with the item's name, abbreviation, formula and a 1. For column-type
 * items it also looks up the item in the Columns table. When that lookup returns a string-type
 * result, it adds two more columns in front of the item: an "ID-" column and a "UQ-"/"JE Ref #"
 * column. Every cell write goes through the shared oxlAPP global, so the sheet must already be
 * open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EL;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure.Attributes;
using Galdalin.TrialBalance.LegacyReports;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using static MVP_Model.MvpModelGlobals;
using static Galdalin.TrialBalance.LegacyReports.LegacyReportsGlobalVariables;
using _Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    /// <summary>
	/// Summary description for frmLegacyReportProperties.
	/// </summary>	
	public partial class LegacyReportPropertiesView : LegacyReportPropertiesView_Base, ILegacyReportPropertiesView, IGenericBaseView<LegacyReportPropertiesPresenter>
	{
		
		/// <summary>
		/// Returns 1 when column-type items either are not found in Columns or are found as a
		/// string type (two extra columns added). It returns 0 for every other item type and for
		/// non-string matches. Callers get no count of the columns it inserted.
		/// </summary>
		private int InsertRowAtHeader(Galdalin.TrialBalance.LegacyReports.CellInfo myItem, int iType, int iFirstColumn)
		{
			int result = 0;
			TBSearchResult oResult = null;
			string sTableName = null;

			try
			{
				result = 0;
				oResult = null;

				//--Create space for the next cell we are going to place...
				((Range) LegacyReportsGlobalVariables.oxlAPP.Columns[iFirstColumn,Type.Missing]).Insert();
				// Each cell is written only when its text differs from the wanted value. Row
				// con_RowHeader holds the item name, which is later parsed back as an integer key.
				if (Convert.ToString(((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[con_RowHeader,iFirstColumn]).Value) != myItem.Name)
				{
					((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[con_RowHeader, iFirstColumn]).Value2 = myItem.Name;
				}

				//--Set the proper column width...
				((Range) LegacyReportsGlobalVariables.oxlAPP.Columns[iFirstColumn,Type.Missing]).Interior.SetColorIndexSafely( Microsoft.Office.Interop.Excel.Constants.xlNone );
				((Range) LegacyReportsGlobalVariables.oxlAPP.Columns[iFirstColumn,Type.Missing]).ColumnWidth = 15;

				//--THis also has a column on the right in the spreadsheets...
				((Range) LegacyReportsGlobalVariables.oxlAPP.Columns[iFirstColumn + 1,Type.Missing]).Insert();
				((Range) LegacyReportsGlobalVariables.oxlAPP.Columns[iFirstColumn + 1,Type.Missing]).ColumnWidth = 4;

				//--Now set all of the properties
				if (Convert.ToString(((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[11,iFirstColumn]).Value) != myItem.Abbrev)
				{
					((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[11,iFirstColumn]).Value2 = myItem.Abbrev;
				}
				((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[11,iFirstColumn]).Font.SetBoldSafely( true );

				// Row 9 takes the formula, row 11 the bold abbreviation, and row 8 the fixed value
				// 1.
				if (Convert.ToString(((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[9,iFirstColumn]).Value) != myItem.Formula)
				{
					((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[9,iFirstColumn]).Value2 = myItem.Formula;
				}

				if (GaldalinConvert.ToDouble(((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[8,iFirstColumn]).Value) != 1)
				{
					((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[8,iFirstColumn]).Value2 = 1;
				}
				((Range) LegacyReportsGlobalVariables.oxlAPP.Columns[iFirstColumn,Type.Missing]).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlRight;
				((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[11,iFirstColumn]).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlCenter;
				((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[12,iFirstColumn]).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlCenter;

				//--From this point forward it is automatic.
				//--Using this space for the columns table...
				if (iType == ReportType.kRTColumn || iType == ReportType.kRTLine || iType == ReportType.kRTColHeader||iType == ReportType.kRTColSeparator || iType == 13)
				{
					// The item name is converted to Int32 and used as the PrimaryKey to search the
					// Columns recordset held in g_oColumnsRS.
					sTableName = "Columns";
					oResult = g_GlobalTBSearch.Search
						(ref g_oColumnsRS,sTableName,"PrimaryKey",GaldalinConvert.ToInt32(myItem.Name), LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
					
					// A null result means no matching row was found, and that case still returns
					// 1.
					if (oResult != null)
					{
						// Each Insert at iFirstColumn pushes earlier columns right. The final
						// order is ID column, UQ column, item column, spacer.
						if(oResult.Type==(int)SearchResultType.IsString)
						{
							((Range)oxlAPP.Columns[iFirstColumn, Type.Missing]).Insert();
							// VB Str puts a leading space before positive numbers, so Trim is
							// needed. For example, UID 42 becomes " 42", which gives "UQ-42".
							if (Convert.ToString(((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[con_RowHeader,iFirstColumn]).Value) != "UQ-" + Microsoft.VisualBasic.Conversion.Str(oResult.UID).Trim())
							{
								((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[con_RowHeader,iFirstColumn]).Value2 = "UQ-" + Microsoft.VisualBasic.Conversion.Str(oResult.UID).Trim();
							}
							if (Convert.ToString(((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[11,iFirstColumn]).Value) != "JE Ref #")
							{
								((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[11,iFirstColumn]).Value2 = "JE Ref #";
							}

							((Range) LegacyReportsGlobalVariables.oxlAPP.Columns[iFirstColumn,Type.Missing]).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlCenter;
							((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[11,iFirstColumn]).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlCenter;
							((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[11,iFirstColumn]).Font.SetBoldSafely( true );

							((Range)oxlAPP.Columns[iFirstColumn, Type.Missing]).Insert();
							// The second insert lands to the left of the UQ column just written,
							// so these writes fill a fresh column.
							if (Convert.ToString(((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[con_RowHeader,iFirstColumn]).Value) != "ID-" + Microsoft.VisualBasic.Conversion.Str(oResult.UID).Trim())
							{
								((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[con_RowHeader,iFirstColumn]).Value2 = "ID-" + Microsoft.VisualBasic.Conversion.Str(oResult.UID).Trim();
							}
							// Unlike the UQ column, this column repeats its ID tag in row 11
							// instead of a text label.
							if (Convert.ToString(((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[11,iFirstColumn]).Value) != "ID-" + Microsoft.VisualBasic.Conversion.Str(oResult.UID).Trim())
							{
								((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[11,iFirstColumn]).Value2 = "ID-" + Microsoft.VisualBasic.Conversion.Str(oResult.UID).Trim();
							}

							((Range) LegacyReportsGlobalVariables.oxlAPP.Columns[iFirstColumn,Type.Missing]).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlCenter;
							((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[11,iFirstColumn]).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlCenter;
							((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[11,iFirstColumn]).Font.SetBoldSafely( true );

							result = 1;
						}
					}
					else
					{
						// This is reached only when the search returns null. A non-null,
						// non-string result leaves result at 0.
						result = 1;
					}
				}
				oResult = null;
				return result;
			}
			catch (Exception exc)
			{
				// The exception is logged through the tracer and then rethrown, so callers still
				// see the failure. Any columns already inserted stay in the sheet.
				EL.Tracer.TraceMethodExceptionAndRethrow(exc);
				throw;
			}
		}
	}
}
