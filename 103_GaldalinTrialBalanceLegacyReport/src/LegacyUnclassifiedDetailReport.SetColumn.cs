/*
 * These methods lay out and hide the header columns of an Excel sheet through the shared
 * application object oxlAPP. SetColumn writes fixed Account and Description labels in rows 10 and
 * 11 and loads the binder's period dates into globals. It then walks HeaderCollection, looks up
 * each numeric-named column by key and hands it to SetEachColumn while advancing a running column
 * index. HideTBColumnsLS hides the columns flagged in a header collection, and SetSheet1 selects
 * the first sheet, removes combo boxes and fills the pivot detail from the database. Each method
 * logs any exception and rethrows it, and each returns null.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Globalization;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Galdalin.Common.UpgradeHelpers.WinAPI;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;
using static Galdalin.TrialBalance.LegacyReports.LegacyReportsGlobalVariables;
using static Galdalin.TrialBalance.LegacyReports.LegacyReportsStaticFunctions;
using static Galdalin.TrialBalance.Infrastructure.GlobalFunctions;
using PostSharp.Extensibility;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedDetailReport : Galdalin.TrialBalance.LegacyReports.LegacyReport
	{
		/// <summary>
		/// The loop counter i is 1-based and reads item i - 1 of the collection, while the column
		/// to hide comes from each item's own Column value.
		/// </summary>
		object HideTBColumnsLS(OrderedDictionary oHeadercollection)
		{
			object functionReturnValue = null;
			
			try
			{
				string strHiddenColumnValue = string.Empty;

				//hide header columns marked as hidden
				for (int i = 1; i <= oHeadercollection.Count; i++)
				{
					strHiddenColumnValue = Convert.ToString(((CellInfo) oHeadercollection[i - 1]).Name);
					if ((Convert.ToBoolean(((CellInfo) oHeadercollection[i - 1]).bHidden)))
					{
						((dynamic)LegacyReportsGlobalVariables.oxlAPP.Columns[((CellInfo) oHeadercollection[i - 1]).Column]).Hidden = true;
					}

					//Description here is used to represent beginning columns with IC.
					if (mBeginColHidden)
					{
						if (GaldalinConvert.ToDouble(((CellInfo)oHeadercollection[i - 1]).Name) == 1)
						{
							((dynamic)LegacyReportsGlobalVariables.oxlAPP.Columns[((CellInfo)oHeadercollection[i - 1]).Column]).Hidden = true;
							// Row 10 is read at column i, the loop position, not at the item's
							// Column, and a non-empty value there also hides the column to its
							// right.
							if (!string.IsNullOrEmpty(Convert.ToString(((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[10, i]).Value)))
							{
								((dynamic)LegacyReportsGlobalVariables.oxlAPP.Columns[((CellInfo)oHeadercollection[i - 1]).Column + 1]).Hidden = true;
							}
						}
					}
				}
			}
			catch (Exception exc)
			{
				LogException(exc);
				throw;
			}
			return functionReturnValue;
		}
		object SetSheet1(int iTHSheet, OrderedDictionary oLeadGroups = null)
		{
			object functionReturnValue = null;

			try
			{
				((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Select(Type.Missing);
				// The combo box cleanup is passed iTHSheet + 1, after sheet 1 has been selected.
				LegacyReportsStaticFunctions.DeleteAllComboBoxes(iTHSheet + 1);

				SetPivotReportDetailFromDB(oLeadGroups);
				
				CallDoEvents();
				functionReturnValue = null;
			}
			catch (Exception exc)
			{
				LogException(exc);
				throw;
			}
			return functionReturnValue;
		}
		object SetColumn(int iType, bool bUpdateDateOnly = false, bool bLS = false)
		{
			object functionReturnValue = null;

			try
			{
				//labels
				int iColumn = 0;
				TBSearchResult ColumnsRS = null;
				//major getups have separate columns

				((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[10, 5]).Value2 = "Account";
				((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[11, 5]).HorizontalAlignment = XlHAlign.xlHAlignCenter;
				((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[10, 6]).Value2 = "Description";
				((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[11, 5]).Value2 = "Account";

				((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, 5]).Font.SetBoldSafely(true);
				
				((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[11, 6]).HorizontalAlignment = Constants.xlLeft;
				((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[11, 6]).Value2 = "Description";
				((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[11, 6]).HorizontalAlignment = Constants.xlCenter;
                
				((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, 6]).Font.SetBoldSafely(true);

				// Types 4, 6 and 7 reserve column 7 as a "HIDDEN" placeholder and count it, so
				// generated columns start after column 7 instead of after column 6.
				if (iType == 4 || iType == 6 || iType == 7)
				{
					iColumn = 7;
					_iNumberOfColumns++;
					((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColumn]).Value2 = "HIDDEN";
					((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[11, iColumn]).Value2 = "HIDDEN";
				}
				else
				{
					iColumn = 6;
				}
				((dynamic)LegacyReportsGlobalVariables.oxlAPP.Rows[11]).RowHeight = 20;
				((dynamic)LegacyReportsGlobalVariables.oxlAPP.Rows[11]).VerticalAlignment = XlVAlign.xlVAlignCenter;
				// Val reads the leading numeric part of mTbType and gives 0 when there is none.
				int iType2 = Convert.ToInt32(Microsoft.VisualBasic.Conversion.Val(mTbType));
				
				//get cpb
				using (var context = Context.Instance)
				{
					var oBinder = context.GetBinder((BinderGuid)LegacyReportsGlobalVariables.binderGuid);
					// With no binder found, both dates fall back to the OLE Automation zero date,
					// 12/30/1899.
					g_szCPBDateByBinderGuid = (oBinder?.CpbDate ?? DateTime.FromOADate(0)).ToString("MM/dd/yyyy");
					g_szCPEDateByBinderGuid = (oBinder?.CpeDate ?? DateTime.FromOADate(0)).ToString("MM/dd/yyyy");
				}

				// For a date-only update, row 12 is cleared and the header is recolored before the
				// columns are rewritten.
				if (bUpdateDateOnly)
				{
					((dynamic)LegacyReportsGlobalVariables.oxlAPP.Rows[12]).Clear();
					ColorHeader(_sheet1Left, _sheet1Top);
				}
				for (int b = 1; b <= HeaderCollection.Count; b++)
				{
					CellInfo c = (CellInfo)HeaderCollection[b - 1];
					// This hides column iColumn + 1, the next column to be written, not the
					// header's own Column.
					if (c.bHidden)
					{
						((dynamic)LegacyReportsGlobalVariables.oxlAPP.Columns[iColumn + 1]).Hidden = true;
					}

					//pick-up columns that are not part of behaviour
					double recoSymbolChecker = 0;
					// Headers whose Name is not a number in the current culture are skipped and do
					// not advance iColumn.
					if (double.TryParse(c.Name, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out recoSymbolChecker))
					{
						string matchingField = "Columns";
						ColumnsRS = g_GlobalTBSearch.Search(ref g_oColumnsRS, matchingField, "PrimaryKey", GaldalinConvert.ToInt32(c.Name.Trim()), LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
						// Types 1 and 6 handle every numeric header, while other types skip
						// headers whose ColumnType is 5.
						if (iType == 1 || iType == 6)
						{
							if ((ColumnsRS != null))
							{
								SetEachColumn(ColumnsRS, iType, ref iColumn, c.Formula, ref c, iType2, bUpdateDateOnly);
							}
							
							// The condition holds only for iType 5 to 7. Of the two types in this
							// branch, type 6 advances two columns per header and type 1 advances
							// one. For example, type 6 starting at 7 reaches 13 after three
							// headers. SetEachColumn takes iColumn by ref and may also move it.
							if ((iType >= 5 || iType >= 8) && iType <= 7)
							{
								//tb balance
								iColumn += 2;
							}
							else
							{
								iColumn++;
							}
						}
						else
						{
							if (c.ColumnType != 5)
							{
								if ((ColumnsRS != null))
								{
									SetEachColumn(ColumnsRS, iType, ref iColumn, c.Formula, ref c, iType2, bUpdateDateOnly);
								}
								// Any type that reaches this branch and lies between 5 and 7
								// advances two columns per header. Every other type advances one.
								if ((iType >= 5 || iType >= 8) && iType <= 7)
								{
									//tb balance
									iColumn += 2;
								}
								else
								{
									iColumn++;
								}
							}

						}
					}
				}

				// Outside the LS layout, a -1 end marker goes in row 10 just past the last column,
				// and the column count is reset from it. For example, iColumn 13 gives 13 + 1 - 5
				// = 9, which replaces the earlier increment.
				if (!bLS)
				{
					((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[10, iColumn + 1]).Value2 = -1;
					_iNumberOfColumns = iColumn + 1 - 5;
				}
				ColumnsRS = null;
				functionReturnValue = null;
			}
			catch (Exception exc)
			{
				LogException(exc);
				throw;
			}
			return functionReturnValue;
		}
	}
}
