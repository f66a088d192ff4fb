/*
 * Hides or shows columns of the active Excel sheet by reading an id from each cell of row 10, left
 * to right, until a cell holding "-1". Each id is looked up in the ColumnLinks table for the given
 * view. The report type, the lookup result and the stored flags for a hidden beginning column,
 * write-up and consolidation then decide each column's Hidden state. Any exception is traced and
 * shown to the user, and the scan moves on to the next column.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Exceptions;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL;
using System.Windows.Forms;
using Galdalin.TrialBalance.Data;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedSummaryReport : LegacyReport
	{
		
		private void HideTBColumns(int iType, int iViewID)
		{
			int i = 0;
			string cellValue = string.Empty;
			Galdalin.TrialBalance.DAL.TBSearchResult searchResult = null;
			string columnId = string.Empty;
			bool noColumnLinks = false;
			
			try
			{
				bool beginColHidden = false;
				beginColHidden = mBeginColHidden;
				
				bool isWriteUpTB = false;
				isWriteUpTB = mIsWriteUpTB;
				
				bool isConsolidateTB = false;
				isConsolidateTB = mIsConsolidateTB;
				
				
				string tableName = "ColumnLinks";
				// This lookup uses id "1" only to learn whether the view has any column links at
				// all; a null result sets noColumnLinks, which later decides the state of columns
				// 1 and 2.
				searchResult = g_GlobalTBSearch.Search(ref g_oColumnLinksRS, tableName, "PrimaryKey", iViewID, "1", LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
				
				if (searchResult == null)
				{
					noColumnLinks = true;
				}
				
				// The loop has no upper bound; it stops only when a row-10 cell reads exactly
				// "-1".
				for (i = 1; true; i++)
				{
					cellValue = Convert.ToString(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, i]).Value);
					
					try
					{
						// The "-1" check sits inside the per-column try, so the break still ends
						// the whole loop.
						if (cellValue == "-1")
						{
							break;
						}
						
						
						double firstValue = 0;
						
						double numericValue = 0;
						
						try
						{
							// A numeric cell such as "12" is used as the id as it is. Text
							// containing "UQ" is tested before text containing "ID". columnId is
							// not cleared between columns, so a cell that matches no branch keeps
							// the previous column's id.
							if (double.TryParse(cellValue, System.Globalization.NumberStyles.Any, (System.Globalization.NumberFormatInfo)System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out firstValue))
							{
								columnId = cellValue;
							}
							else if (!string.IsNullOrEmpty(cellValue) && !(cellValue.IndexOf("UQ") < 0))
							{
								columnId = Galdalin.TrialBalance.Infrastructure.GlobalFunctions.FindAfter(cellValue, "UQ-");
							}
							else if (!string.IsNullOrEmpty(cellValue) && !(cellValue.IndexOf("ID") < 0))
							{
								columnId = Galdalin.TrialBalance.Infrastructure.GlobalFunctions.FindAfter(cellValue, "ID-");
							}
						}
						catch (System.Exception excep)
						{
							Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(excep);
							AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), excep);
						}
						
						
						try
						{
							if (columnId.Length > 0)
							{
								
								try
								{
									// Types 5, 6, 7, 12, 13 and 14 use the NoView search keyed by
									// the column id alone. All other types search by view and
									// column. If the search throws, searchResult keeps its earlier
									// value.
									switch (iType)
									{
										case 5:
										case 6:
										case 7:
										case 12:
										case 13:
										case 14: 
											tableName = "ColumnLinks";
											searchResult = g_GlobalTBSearch.Search(ref g_oColumnLinks_ViewRS, tableName, "NoView", columnId, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
											break;
										
										
										default: 
											tableName = "ColumnLinks";
											searchResult = g_GlobalTBSearch.Search(ref g_oColumnLinksRS, tableName, "PrimaryKey", iViewID, columnId, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
											break;
									}
								}
								catch (System.Exception excep)
								{
									Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(excep);
									AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), excep);
								}
								
								switch (iType)
								{
									case 5:
									case 6:
									case 7:
									case 12:
									case 13:
									case 14: 
										// For these types only columns with id 72 or 73 are
										// touched, and they are made visible. Every other column
										// keeps its current state.
										if (columnId == "72" || columnId == "73")
										{
											LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = false;
										}
										break;
									
									
									default: 
										
										
										// Columns with no link row, or whose header contains "ID",
										// are hidden. Linked columns change only for types 1 to 4.
										if (searchResult == null)
										{
											LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = true;
										}
										else if (!(cellValue.IndexOf("ID") < 0))
										{
											LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = true;
										}
										else
										{
											
											if (iType >= 1 && iType <= 4)
											{
												if (beginColHidden)
												{
													// When the beginning column is hidden, headers "1",
													// "2" and "UQ-2" are hidden with it, and other
													// linked columns are shown.
													if (cellValue == "1" || cellValue == "UQ-2" || cellValue == "2")
													{
														LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = true;
													}
													else
													{
														LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = false;
													}
												}
												else
												{
													LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = false;
												}
											}
										}
										break;
								}
							}
						}
						catch (System.Exception excep)
						{
							Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(excep);
							AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), excep);
						}
						
						numericValue = 0;
						
						// This second pass applies only to numeric headers with id 1 or 2, and
						// never for a consolidated trial balance. It can override what the switch
						// above set.
						if (double.TryParse(cellValue, System.Globalization.NumberStyles.Any, (System.Globalization.NumberFormatInfo)System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out numericValue))
						{
							if ((columnId == "1" || columnId == "2") && !isConsolidateTB)
							{
								if (!beginColHidden)
								{
									if (!(cellValue.IndexOf("ID") < 0))
									{
										LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = true;
									}
									else
									{
										// A column 2 already hidden stays hidden. Otherwise its
										// visibility follows whether the view has any column
										// links.
										if ((columnId == "2") && Convert.ToBoolean(LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden))
										{
											LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = true;
										}
										else
										{
											LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = noColumnLinks;
										}
									}
								}
								else
								{
									if (isWriteUpTB)
									{
										if (!noColumnLinks)
										{
											LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = false;
											// For a write-up trial balance with links, the column
											// to the left is shown as well.
											LegacyReportsGlobalVariables.oxlAPP.Columns[(i - 1), System.Type.Missing].Hidden = false;
										}
										else
										{
											LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = true;
										}
									}
									else
									{
										LegacyReportsGlobalVariables.oxlAPP.Columns[i, System.Type.Missing].Hidden = true;
										// The column to the left is hidden too when its row-10
										// text is empty.
										if ((Microsoft.VisualBasic.Strings.Len(LegacyReportsGlobalVariables.oxlAPP.Cells[10, (i - 1)].Text.ToString()) == 0))
										{
											LegacyReportsGlobalVariables.oxlAPP.Columns[(i - 1), System.Type.Missing].Hidden = true;
										}
									}
								}
							}
						}
					}
					catch (System.Exception excep)
					{
						Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(excep);
						AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), excep);
					}
				}
				
				// For types 4 and 6, column 7 is hidden after the scan, whatever the loop set for
				// it.
				if (iType == 4 || 6 == iType)
				{
					LegacyReportsGlobalVariables.oxlAPP.Columns[7, System.Type.Missing].Hidden = true;
				}
			}
			catch (System.Exception excep)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(excep);
				AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), excep);
			}
		}
	}
}
