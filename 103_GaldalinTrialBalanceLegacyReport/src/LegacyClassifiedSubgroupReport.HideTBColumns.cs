/*
 * Shows or hides worksheet columns of a trial balance report, based on the marker each column
 * carries in row 10 and on the column links stored for the view. The method walks columns from
 * left to right until it meets a "-1" marker. For each column it turns the marker into a balance
 * column ID, looks that ID up in the ColumnLinks table through the shared search object, and sets
 * the column's Hidden flag. A second pass then adjusts the beginning-balance columns 1 and 2. Each
 * failing step is traced and shown to the user, and the method carries on with the next step.
 */
using System;
using System.Globalization;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
namespace Galdalin.TrialBalance.LegacyReports
{

	public partial class LegacyClassifiedSubgroupReport : LegacyReport
	{

		/// <summary>
		/// iType selects the report family: 5, 6, 7, 12, 13 and 14 take the projection path, 1 to 4
		/// get beginning-column handling, and 4 and 6 also lose column 7 at the end.
		/// </summary>
		private void HideTBColumns(int iType, int iViewID)
		{
			int col = 0;
			string strColumnDescriptionText = String.Empty;
			TBSearchResult oTBSearchResult = null;
			string strBalanceColumnIDText = String.Empty;
			bool blnEmptyRS = false;

			try
			{
				// The instance flags are read once, so every column in the loop sees the same
				// settings.
				bool l_BeginColHidden = mBeginColHidden;
				bool l_blnIsWriteUpTB = mIsWriteUpTB;
				bool l_blnIsConsolidateTB = mIsConsolidateTB;
				var tableName = "ColumnLinks";

				try
				{
					// Looks up the view's link for balance column "1". A null result is recorded
					// once in blnEmptyRS and used later for columns 1 and 2; the result object
					// itself is overwritten inside the loop.
					oTBSearchResult = g_GlobalTBSearch.Search(ref g_oColumnLinksRS, tableName, "PrimaryKey", iViewID, "1", LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
				}
				catch (Exception exSearch)
				{
					GaldalinTrace.WriteException(exSearch);
					AppMessageBox.ShowError(Reflector.GetFunctionName(), exSearch);
				}

				//finds out if there is any data in search
				if (oTBSearchResult == null)
				{
					blnEmptyRS = true;
				}

				//loop through columns
				col = 1;

				// The loop ends only on a "-1" marker in row 10, so the sheet must carry one after
				// its last used column.
				while (true)
				{
					try
					{
						// If reading the cell fails, the text from the previous column stays in
						// place.
						strColumnDescriptionText = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, col]).Value);
					}
					catch (Exception exGettingColTitle)
					{
						GaldalinTrace.WriteException(exGettingColTitle);
						AppMessageBox.ShowError(Reflector.GetFunctionName(), exGettingColTitle);
					}

					if (strColumnDescriptionText == "-1")
					{
						break;
					}

					double dOut = 0;
					try
					{
						// Handle numeric and non-numeric
						if (double.TryParse(strColumnDescriptionText, NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dOut) == true)
						{
							strBalanceColumnIDText = strColumnDescriptionText;
						}
						else if ((!string.IsNullOrEmpty(strColumnDescriptionText)) && strColumnDescriptionText.IndexOf("UQ") >= 0)
						{
							strBalanceColumnIDText = GlobalFunctions.FindAfter(strColumnDescriptionText, "UQ-");
						}
						else if ((!string.IsNullOrEmpty(strColumnDescriptionText)) && strColumnDescriptionText.IndexOf("ID") >= 0)
						{
							strBalanceColumnIDText = GlobalFunctions.FindAfter(strColumnDescriptionText, "ID-");
						}
					}
					catch (Exception exParsingLinkStrings)
					{
						GaldalinTrace.WriteException(exParsingLinkStrings);
						AppMessageBox.ShowError(Reflector.GetFunctionName(), exParsingLinkStrings);
					}

					if ((strBalanceColumnIDText != null) && strBalanceColumnIDText.Length > 0)
					{
						//collect information to hide the balance columns
						try
						{
							// Projection reports look the ID up without a view ("NoView"), while
							// all other reports look it up by view and ID.
							if (iType == 5 || iType == 6 || iType == 7 || iType == 12 || iType == 14 || iType == 13)
							{
								//Projection reports
								var tableName1 = "ColumnLinks";
								oTBSearchResult = g_GlobalTBSearch.Search(ref g_oColumnLinks_ViewRS, tableName1, "NoView", strBalanceColumnIDText, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
							}
							else
							{
								//ALL OTHER REPORTS
								var tableName1 = "ColumnLinks";
								oTBSearchResult = g_GlobalTBSearch.Search(ref g_oColumnLinksRS, tableName1, "PrimaryKey", iViewID, strBalanceColumnIDText, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
							}
						}
						catch (Exception exSearchingForColumnDescNum)
						{
							GaldalinTrace.WriteException(exSearchingForColumnDescNum);
							AppMessageBox.ShowError(Reflector.GetFunctionName(), exSearchingForColumnDescNum);
						}

						try
						{
							// In projection reports only columns with ID 72 or 73 are changed, and
							// they are made visible; other columns keep their current state.
							if (iType == 5 || iType == 6 || iType == 7 || iType == 12 || iType == 14 || iType == 13)
							{
								//Projection reports
								if (strBalanceColumnIDText == "72" || strBalanceColumnIDText == "73")
								{
									LegacyReportsGlobalVariables.oxlAPP.Columns[col].Hidden = false;
								}
							}
							else
							{
								// A column with no link for this view is hidden.
								if (oTBSearchResult == null)
								{
									LegacyReportsGlobalVariables.oxlAPP.Columns[col].Hidden = true;
								}
								else
								{
									// Columns marked with "ID-" are hidden even when a link
									// exists.
									if (strColumnDescriptionText.IndexOf("ID") >= 0)
									{
										//Balance column uses the ID declaration instead of using the drill down declaration...hide
										LegacyReportsGlobalVariables.oxlAPP.Columns[col].Hidden = true;
									}
									else
									{
										// For types 1 to 4, when the beginning column is hidden,
										// markers "1", "2" and "UQ-2" are hidden and all others
										// are shown. For other types a linked column keeps its
										// state.
										if (iType >= 1 && iType <= 4)
										{
											if (l_BeginColHidden == true)
											{
												if (strColumnDescriptionText == "1" || strColumnDescriptionText == "UQ-2" || strColumnDescriptionText == "2")
												{
													LegacyReportsGlobalVariables.oxlAPP.Columns[col].Hidden = true;
												}
												else
												{
													LegacyReportsGlobalVariables.oxlAPP.Columns[col].Hidden = false;
												}
											}
											else
											{
												LegacyReportsGlobalVariables.oxlAPP.Columns[col].Hidden = false;
											}
										}
									}
								}
							}
						}
						catch (Exception exCols)
						{
							GaldalinTrace.WriteException(exCols);
							AppMessageBox.ShowError(Reflector.GetFunctionName(), exCols);
						}
					}

					double dOut1 = 0;
					try
					{
						// This second pass runs only for numeric markers 1 and 2 on a trial
						// balance that is not consolidated, and it can override the first pass.
						if (double.TryParse(strColumnDescriptionText, NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dOut1) == true)
						{
							if ((strBalanceColumnIDText == "1" || strBalanceColumnIDText == "2") && l_blnIsConsolidateTB == false)
							{
								//IF-A, BALANCE COLUMNS ONLY

								if (l_BeginColHidden == false)
								{
									try
									{
										if (strColumnDescriptionText.IndexOf("ID") >= 0)
										{
											LegacyReportsGlobalVariables.oxlAPP.Columns[col].Hidden = true;
										}
										else
										{
											// A column 2 that is already hidden stays hidden.
											// Otherwise visibility follows blnEmptyRS: a column
											// marked "1" is shown when the view links column 1 and
											// hidden when it does not.
											if (strBalanceColumnIDText == "2" && Convert.ToBoolean(LegacyReportsGlobalVariables.oxlAPP.Columns[col].Hidden))
											{
												LegacyReportsGlobalVariables.oxlAPP.Columns[col].Hidden = true;
											}
											else
											{
												LegacyReportsGlobalVariables.oxlAPP.Columns[col].Hidden = blnEmptyRS;
											}
										}
									}
									catch (Exception exWhenNoBegCol)
									{
										GaldalinTrace.WriteException(exWhenNoBegCol);
										AppMessageBox.ShowError(Reflector.GetFunctionName(), exWhenNoBegCol);
									}
								}
								else
								{
									// IF-A
									//inside as areas, beginning balance
									try
									{
										// On a write-up trial balance with a link, both this
										// column and its left neighbour are shown; without a link,
										// only this column is hidden.
										if (l_blnIsWriteUpTB == true) //writeup TB marked
										{
											if (blnEmptyRS == false)
											{
												LegacyReportsGlobalVariables.oxlAPP.Columns[col].Hidden = false;
												LegacyReportsGlobalVariables.oxlAPP.Columns[col - 1].Hidden = false;
											}
											else
											{
												LegacyReportsGlobalVariables.oxlAPP.Columns[col].Hidden = true;
											}
										}
										else
										{
											//writeup TB not marked
											LegacyReportsGlobalVariables.oxlAPP.Columns[col].Hidden = true;

											if (Strings.Len(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, col - 1]).Text.ToString()) == 0)
											{
												LegacyReportsGlobalVariables.oxlAPP.Columns[col - 1].Hidden = true;
											}
										} //End If TB is write-up
									}
									catch (Exception exWhenTestingBegCol)
									{
										GaldalinTrace.WriteException(exWhenTestingBegCol);
										AppMessageBox.ShowError(Reflector.GetFunctionName(), exWhenTestingBegCol);
									}
								} //End IF-A
							}
						}
					}
					catch (Exception exGrossSearch)
					{
						GaldalinTrace.WriteException(exGrossSearch);
						AppMessageBox.ShowError(Reflector.GetFunctionName(), exGrossSearch);
					}

					col++;
				}

				// Report types 4 and 6 always end with column 7 hidden, whatever the loop set.
				if (iType == 4 || 6 == iType)
				{
					LegacyReportsGlobalVariables.oxlAPP.Columns[7].Hidden = true;
				}
			}
			catch (Exception exHideing)
			{
				// An error raised outside the inner handlers ends the column walk here, after it
				// is traced and shown.
				GaldalinTrace.WriteException(exHideing);
				AppMessageBox.ShowError(Reflector.GetFunctionName(), exHideing);
			}
		}
	}
}
