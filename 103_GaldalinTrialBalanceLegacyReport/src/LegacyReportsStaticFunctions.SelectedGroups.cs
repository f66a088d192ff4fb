/*
 * Collects and formats group and column selections for the legacy trial balance reports, using the
 * running Excel application held in LegacyReportsGlobalVariables.oxlAPP. GetSelectedGroups reads
 * group identifiers from the Grouping table or from column B of the first worksheet, starting at
 * row 12. SaveSelectedGroupsByCollection writes a collection back into that same range and builds
 * a quoted list string. AddSelectedColumnsInReportFromCollection builds the same kind of string
 * from column names. On an exception, each method traces it, shows an error box and returns null.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Office.Interop.Excel;
using UpgradeHelpers.VB6.DB.ADO;

using GaldalinTrace = Galdalin.CommonLibrary.Tracing.GaldalinTrace;
using Reflector = Galdalin.CommonLibrary.Reflector;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.LegacyReports;
namespace Galdalin.TrialBalance.LegacyReports
{
	public static partial class LegacyReportsStaticFunctions
	{
		/// <summary>
		/// Method to return a collection of dynamically selected Groups
		/// </summary>
		/// <param name="oConnTB"></param>
		/// <param name="lTBInt"></param>
		/// <param name="iGroupingListID"></param>
		/// <returns></returns>
		public static OrderedDictionary GetSelectedGroups(AccessDataLayer oConnTB, int lTBInt, int iGroupingListID)
		{
			try
			{
				OrderedDictionary colGroups = new OrderedDictionary();

				int i = 0;
				ADORecordSetHelper rsLocal = null;
				string sSQL = string.Empty;

				// The workbook's custom property bIncludeAll picks the source: when true, every
				// level-one group of this trial balance and grouping list; otherwise the groups
				// typed into the sheet.
				if(Convert.ToBoolean(((Microsoft.Office.Core.DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bIncludeAll"].Value))
				{
					sSQL = "Select FirstLevelIndex as RootID1, Sequence "
						 + " FROM Grouping"
						 + " WHERE groupingLevel = 1 AND GroupingListIntID = " + iGroupingListID.ToString() + " AND TrialBalanceIntID = " + lTBInt.ToString()
						 + " ORDER BY groupingLevel,Sequence,FirstLevelIndex";
					rsLocal = oConnTB.GetConnDataSetCI(sSQL);
					while (!rsLocal.EOF)
					{
						// A new Guid serves as each key only so that repeated values never
						// collide; callers read the entries by index.
						colGroups.Add(System.Guid.NewGuid().ToString(), rsLocal["RootID1"]);
						rsLocal.MoveNext();
					}
				}
				else
				{
					// Reading stops at the first row whose column B shows empty text, so a blank
					// row cuts the list short; row 12 is where SaveSelectedGroupsByCollection
					// writes the first entry.
					for (i = 12; ((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Cells[i, 2]).Text.ToString() != string.Empty; i++)
					{
						//add to the collection
						colGroups.Add(System.Guid.NewGuid().ToString(), ((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Cells[i, 2]).Text);
					}
				}
				return colGroups;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				Galdalin.CommonLibrary.AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
			}

			return null;
		}

		/// <summary>
		/// Dynamically create a SQL string for Groups using Grouping Collection
		/// </summary>
		/// <param name="oGroupSelected"></param>
		/// <returns></returns>
		internal static string SaveSelectedGroupsByCollection(OrderedDictionary oGroupSelected)
		{
			try
			{
				string sGroups = string.Empty;

				int i = 0;

				// The index i runs from 1 so that entry i goes to row 11 + i (row 12 first), while
				// the collection itself is read at index i - 1.
				for (i = 1; i <= oGroupSelected.Count; i++)
				{
					((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11 + i, 2]).NumberFormat = "@";
					((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11 + i, 2]).Value2 = ((string)oGroupSelected[i - 1]).Trim();
					// Each trimmed value gets doubled single quotes and a trailing comma; for A
					// and B the string becomes ''A'',''B'',.
					sGroups = string.Format("{0}''{1}'',", sGroups, ((string)oGroupSelected[i - 1]).Trim());
				}
				if (oGroupSelected.Count > 0)
				{
					// The last comma is dropped and the list wrapped, giving '(''A'',''B'')'; an
					// empty collection returns null instead.
					sGroups = string.Format("'({0})'", Microsoft.VisualBasic.Strings.Left(sGroups, sGroups.Length - 1));
				}
				else
				{
					sGroups = null;
				}

				return sGroups;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				Galdalin.CommonLibrary.AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
			}

			return null;
		}
		/// <summary>
		/// Consider using this when Fields are selected by Grid.
		/// </summary>
		/// <param name="colReportColumns"></param>
		/// <returns></returns>
		internal static string AddSelectedColumnsInReportFromCollection(OrderedDictionary colReportColumns)
		{
			try
			{
				string strSelected = string.Empty;
				int i = 0;
				double dbl = 0;

				for (i = 1; i <= colReportColumns.Count; i++)
				{
					dbl = 0;
					// Only names that parse as a number under the current culture are added; all
					// other columns are skipped.
					if (double.TryParse(Convert.ToString(((CellInfo)colReportColumns[i - 1]).Name), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dbl))
					{
						strSelected = string.Format("{0}''{1}'',", strSelected, Convert.ToString(((CellInfo)colReportColumns[i - 1]).Name).Trim());
					}
				}

				if (strSelected.Length > 0)
				{
					strSelected = string.Format("'({0})'", Microsoft.VisualBasic.Strings.Left(strSelected, strSelected.Length - 1));
				}
				else
				{
					// When no name is numeric, the result is '('''')' rather than null, unlike
					// SaveSelectedGroupsByCollection.
					strSelected = "'('''')'";
				}

				return strSelected;

			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				Galdalin.CommonLibrary.AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
			}

			return null;
		}

		/// <summary>
		/// The try block is empty, so this method does nothing.
		/// </summary>
		internal static void ReportLogFooter()
		{
			try
			{
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				Galdalin.CommonLibrary.AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
			}
		}

		/// <summary>
		/// The try block is empty, so sLabel is ignored and the method has no effect.
		/// </summary>
		internal static void ReportTime(string sLabel)
		{
			try
			{
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				Galdalin.CommonLibrary.AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
			}
		}
	}
}
