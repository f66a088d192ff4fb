/*
 * Sets the Hidden state of each worksheet column in the active Excel application. The choice rests
 * on the code in row 10 of that column, the report type and the column links stored for the view.
 * One method walks the columns from column 1 until a row-10 cell holds "-1". For each cell it
 * derives a column key, looks that key up through the shared g_GlobalTBSearch object, and applies
 * two passes of hide rules. It reads the instance flags mBeginColHidden, mIsWriteUpTB and
 * mIsConsolidateTB and the global trial balance id and connection. Errors at each stage are traced
 * and shown, and the loop then moves on to the next column.
 */
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Globalization;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSummaryReport : LegacyReport
    {
		/// <summary>
		/// iType picks the rule set. Types 5, 6 and 7 use view-free column links and only touch
		/// keys 72 and 73. Types 1 to 4 apply the begin-balance rules, and types 4 and 6 also hide
		/// column 7 at the end. iViewID selects the column links searched for all other types.
		/// </summary>
		private void HideTBColumns(int iType, int iViewID)
		{
			int i = 0;
			string cellValue = string.Empty;
			TBSearchResult searchResult = null;
			string columnKey = string.Empty;
			bool noColumnLinks = false;
			try
			{
				bool beginColHidden = mBeginColHidden;
				bool isWriteUpTB = mIsWriteUpTB;
				bool isConsolidateTB = mIsConsolidateTB;
				string parentEntities = "ColumnLinks";
				// Looks up the view's link for key "1". A null result sets noColumnLinks, which
				// later decides whether write-up TB begin columns are shown. searchResult is then
				// replaced for each column.
				searchResult = g_GlobalTBSearch.Search(ref g_oColumnLinksRS, parentEntities, "PrimaryKey", iViewID, "1", LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
				if (searchResult == null)
				{
					noColumnLinks = true;
				}
				// The loop has no upper bound and ends only at the "-1" marker in row 10.
				for (i = 1; ; i++)
				{
					cellValue = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, i]).Value);

					try
					{
						if (cellValue == "-1")
						{
							break;
						}
						try
						{
							double parsedNumber = 0.0;
							// A numeric code is used as the key as it stands; otherwise the text
							// after "UQ-" or "ID-" is taken. If the cell matches none of these,
							// columnKey keeps the previous column's key.
							if (double.TryParse(cellValue, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out parsedNumber))
							{
								columnKey = cellValue;
							}
							else if (cellValue != null && !(cellValue.IndexOf("UQ") < 0))
							{
								columnKey = GlobalFunctions.FindAfter(cellValue, "UQ-");
							}
							else if (cellValue != null && !(cellValue.IndexOf("ID") < 0))
							{
								columnKey = GlobalFunctions.FindAfter(cellValue, "ID-");
							}
						}
						catch (Exception ex)
						{
							GaldalinTrace.WriteException(ex);
							AppMessageBox.ShowError(Reflector.GetFunctionName(fullName: true), ex);
						}
						try
						{
							// While no key has been recognised yet, the key is empty and both the
							// search and the first pass of rules are skipped.
							if (columnKey.Length > 0)
							{
								try
								{
									switch (iType)
									{
										case 5:
										case 6:
										case 7:
											{
												string parentEntities2 = "ColumnLinks";
												searchResult = g_GlobalTBSearch.Search(ref g_oColumnLinks_ViewRS, parentEntities2, "NoView", columnKey, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
												break;
											}
										default:
											{
												string parentEntities3 = "ColumnLinks";
												searchResult = g_GlobalTBSearch.Search(ref g_oColumnLinksRS, parentEntities3, "PrimaryKey", iViewID, columnKey, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
												break;
											}
									}
								}
								catch (Exception ex2)
								{
									GaldalinTrace.WriteException(ex2);
									AppMessageBox.ShowError(Reflector.GetFunctionName(fullName: true), ex2);
								}
								switch (iType)
								{
									case 5:
									case 6:
									case 7:
										// For types 5 to 7 only keys 72 and 73 are unhidden; every
										// other column keeps its current state.
										if (columnKey == "72" || columnKey == "73")
										{
											((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i]).Hidden = false;
										}
										break;
									default:
										// A column with no link in the view, or one marked with
										// "ID", is hidden. The ID test runs on the raw cell text,
										// not on the key.
										if (searchResult == null)
										{
											((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i]).Hidden = true;
										}
										else if (!(cellValue.IndexOf("ID") < 0))
										{
											((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i]).Hidden = true;
										}
										else if (iType >= 1 && iType <= 4)
										{
											if (beginColHidden)
											{
												// Example: with iType 2, begin columns hidden and
												// cell "2" with a link found, the column is hidden
												// here, and the second pass below keeps it hidden.
												if (cellValue == "1" || cellValue == "UQ-2" || cellValue == "2")// Just hide normal balance begin column.
												{
													((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i]).Hidden = true;
												}
												else
												{
													((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i]).Hidden = false;
												}
											}
											else
											{
												((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i]).Hidden = false;
											}
										}
										break;
								}
							}
						}
						catch (Exception ex3)
						{
							GaldalinTrace.WriteException(ex3);
							AppMessageBox.ShowError(Reflector.GetFunctionName(fullName: true), ex3);
						}
						double parsedNumber2 = 0.0;
						// The second pass applies only to numeric row-10 codes 1 and 2, never to
						// consolidated trial balances, and can override the first pass.
						if (double.TryParse(cellValue, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out parsedNumber2))
						{
							if ((columnKey == "1" || columnKey == "2") && !isConsolidateTB)
							{
								if (!beginColHidden)
								{
									// Here beginColHidden is false, so a cell without "ID" ends
									// with its column shown by the final assignment of the else
									// branch.
									if (!(cellValue.IndexOf("ID") < 0))
									{
										((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i]).Hidden = true;
									}
									else
									{
										if (columnKey == "2" && Convert.ToBoolean(((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i]).Hidden))
										{
											((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i]).Hidden = true;
										}
										((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i]).Hidden = beginColHidden;
									}
								}
								else
								{
									// A write-up TB shows this column and the one to its left when
									// the view had a link for key "1"; otherwise the column is
									// hidden.
									if (isWriteUpTB)
									{
										if (!noColumnLinks)
										{
											((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i]).Hidden = false;
											((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i - 1]).Hidden = false;
										}
										else
										{
											((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i]).Hidden = true;
										}
									}
									else
									{
										((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i]).Hidden = true;
										// In other trial balances, the left-hand neighbour is
										// hidden too when its row-10 text is empty.
										if (Strings.Len(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, i - 1]).Text.ToString()) == 0)
										{
											((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i - 1]).Hidden = true;
										}
									}
								}
							}
						}
					}
					catch (Exception ex4)
					{
						GaldalinTrace.WriteException(ex4);
						AppMessageBox.ShowError(Reflector.GetFunctionName(fullName: true), ex4);
					}
				}
				// This runs after the loop, so column 7 ends hidden for types 4 and 6 whatever the
				// loop set.
				if (iType == 4 || 6 == iType)
				{
					((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[7]).Hidden = true;
				}
			}
			catch (Exception ex5)
			{
				GaldalinTrace.WriteException(ex5);
				AppMessageBox.ShowError(Reflector.GetFunctionName(fullName: true), ex5);
			}
		}
    }
}
