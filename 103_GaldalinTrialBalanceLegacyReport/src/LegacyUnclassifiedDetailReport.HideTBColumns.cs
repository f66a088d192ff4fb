/*
 * Shows or hides the report worksheet's columns by reading the column link id in row 10 of each
 * column, left to right, until it reaches a cell reading "-1". Each id is looked up in the
 * ColumnLinks data through g_GlobalTBSearch. The report type, the view, and the begin-column,
 * write-up and consolidate settings then decide whether the column is hidden. A second pass over
 * numeric ids can override the first pass and may also change the column to the left. Errors are
 * traced and shown in a message box, not rethrown.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Data.SqlClient;
using Galdalin.TrialBalance.DBUpgrade11;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Data.SqlClient;
using System.Globalization;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.UpgradeHelpers.WinAPI;
using Galdalin.TrialBalance.DAL;
using Environment = System.Environment;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedDetailReport
		: LegacyReport
	{
		/// <summary>
		/// iType picks the rules: types 5 to 7 only unhide ids 72 and 73, and types 1 to 4 apply
		/// the begin-column setting. Types 4 and 6 also hide column 7 at the end. iViewID is the
		/// view whose column links are searched.
		/// </summary>
		private void HideTBColumns(int iType, int iViewID)
		{
			// 6/30/13
              try {
                  string sCellValue = string.Empty;
                  string sSQL = string.Empty; //used for future data
                  // This is declared outside the loop, so a cell that yields no id keeps the id of
                  // the last column that did.
                  string sColumnLinkID = string.Empty;
                  // Specific to 2014 Trial Balance
                  bool bTB2014RowOrderFlag = false;
                  //Bool to check if the current report is WriteUp TB
                  bool IsWriteUpFlag = false;
                  bool IsConsolidateFlag = false;
                  // The begin-column setting is read once. It drives both the hiding of cells "1",
                  // "2" and "UQ-2" and the second-pass handling of ids 1 and 2.
                  bool HideTB2014CellFlag = mBeginColHidden;
                  IsWriteUpFlag = mIsWriteUpTB;
                  IsConsolidateFlag = mIsConsolidateTB;
                  // This probes the view for column link 1. No match marks the layout with the
                  // 2014 row order, which the write-up branch below uses to hide rather than show
                  // a column.
                  var searchResult = g_GlobalTBSearch.Search(ref g_oColumnLinksRS, "ColumnLinks", "PrimaryKey", iViewID, "1", LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);// 8/23/06
                  if (searchResult == null) {
                      // 8/12/2010 AV Q3
                      bTB2014RowOrderFlag = true;

                  }

                  sSQL = "SELECT     ISNULL(TrialBalanceTypeIntID,0) AS Type   FROM     TB_LocalAdmin.dbo.TrialBalance ";
                  // The loop stops only at a cell whose text is "-1". Convert.ToString gives an
                  // empty string for an empty cell, so blank columns are visited and do not end
                  // the loop.
                  for (int i = 1;
                       Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, i].Value) != "-1";
                       i++) {
                      sCellValue =
                          Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, i].Value); // Reads finds column ID;
                      double sCellDblValue = 0;
                      // A cell that parses as a number is itself the link id. Otherwise the id is
                      // taken with FindAfter after a "UQ-" or "ID-" prefix.
                      if (double.TryParse(sCellValue, NumberStyles.Any, NumberFormatInfo.CurrentInfo, out sCellDblValue)) {
                          sColumnLinkID = sCellValue;
                      }
                      else {
                          if (!string.IsNullOrEmpty(sCellValue) && sCellValue.IndexOf("UQ") >= 0) {
                              sColumnLinkID = GlobalFunctions.FindAfter(sCellValue, "UQ-");
                          }
                          else if (!string.IsNullOrEmpty(sCellValue) && sCellValue.IndexOf("ID") >= 0) {
                              sColumnLinkID = GlobalFunctions.FindAfter(sCellValue, "ID-");
                          }
                      }
                      if (sColumnLinkID.Length > 0) {
                          // For types 5 to 7 the lookup ignores the view. Only ids 72 and 73 are
                          // then forced visible, and other columns keep their current state in
                          // this pass.
                          if (iType == 5 || iType == 6 || iType == 7) {
                              // 8/22/06
                              //Was causing problems with hiding group row headers in categories
                              searchResult = g_GlobalTBSearch.Search(ref g_oColumnLinks_ViewRS, 
                                  "ColumnLinks", 
                                  "NoView", 
                                  GaldalinConvert.ToInt32(sColumnLinkID),
                                  LegacyReportsGlobalVariables.gTrialBalanceIntID2,
                                  LegacyReportsGlobalVariables.gConnectionObject2);
                          }
                          else {
                              searchResult = g_GlobalTBSearch.Search(ref g_oColumnLinksRS, "ColumnLinks", "PrimaryKey", iViewID, sColumnLinkID, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2); // 8/22/06
                          }
                          if (iType == 5 || iType == 6 || iType == 7) {
                              // 8/22/06
                              //Was causing problems with hiding group row headers in categories
                              if (sColumnLinkID == "72" || sColumnLinkID == "73") {
                                  LegacyReportsGlobalVariables.oxlAPP.Columns[i].Hidden = false;
                              }
                          }
                          else if (searchResult == null) {
                              LegacyReportsGlobalVariables.oxlAPP.Columns[i].Hidden = true;
                          }
                          else if (sCellValue.IndexOf("ID") >= 0) {
                              LegacyReportsGlobalVariables.oxlAPP.Columns[i].Hidden = true;
                          }
                          else {
                              if (1 <= iType && iType <= 4) {
                                  // With begin columns hidden, cells "1", "2" and "UQ-2" are
                                  // hidden and the rest are shown. Otherwise every linked column
                                  // of types 1 to 4 is shown.
                                  if (HideTB2014CellFlag) {
                                      if (sCellValue == "1" || sCellValue == "UQ-2" || sCellValue == "2") {
                                          LegacyReportsGlobalVariables.oxlAPP.Columns[i].Hidden = true;
                                      }
                                      else {
                                          LegacyReportsGlobalVariables.oxlAPP.Columns[i].Hidden = false;
                                      }
                                  }
                                  else {
                                      LegacyReportsGlobalVariables.oxlAPP.Columns[i].Hidden = false;
                                  }
                              }
                          }
                      }
                      // This second pass runs only for cells that parse as numbers, and its
                      // settings override the first pass. Example: type 2, cell "14", not
                      // write-up. The first pass shows the column, then the final else hides it,
                      // and hides the column to its left too if that column's row-10 cell is not
                      // empty.
                      double columnLinkID = 0;
                      if (double.TryParse(sCellValue, NumberStyles.Any, NumberFormatInfo.CurrentInfo, out columnLinkID)) {
                          // Ids 1 and 2 on a non-consolidated report are only changed when begin
                          // columns are not hidden. Id 2 stays hidden if already hidden; otherwise
                          // the column is shown, because the flag is false here. On a consolidated
                          // report these ids fall through to the branches below.
                          if ((sColumnLinkID == "1" || sColumnLinkID == "2") & IsConsolidateFlag == false) {
                              // added 9/7/06
                              // If any items were hidden all columns would get showed by transaction type
                              // ie. hid PYA when all columns were set to display
                              if (!HideTB2014CellFlag) {
                                  if (!string.IsNullOrEmpty(sCellValue) && sCellValue.IndexOf("ID") >= 0) {
                                      LegacyReportsGlobalVariables.oxlAPP.Columns[i].Hidden = true;
                                  }
                                  else {
                                      if (sColumnLinkID == "2" &&
                                          Convert.ToBoolean(LegacyReportsGlobalVariables.oxlAPP.Columns[i].Hidden))
                                          LegacyReportsGlobalVariables.oxlAPP.Columns[i].Hidden = true;

                                      else
                                          LegacyReportsGlobalVariables.oxlAPP.Columns[i].Hidden = HideTB2014CellFlag;

                                  }
                              }
                          }
                          else if (IsWriteUpFlag) {
                              //Mar 16, 2007 added the check for write up tb
                              //for some reason 14 wasn't showing on write-up, just the headers
                              //     (10/7/2005 - v8.05.8007).
                              // 30/07/2014: Changed as there is new column added

                              if (!bTB2014RowOrderFlag) {
                                  // Without the 2014 row order, the column and the one to its left
                                  // are both shown. With it, the column is hidden.
                                  LegacyReportsGlobalVariables.oxlAPP.Columns[i].Hidden = false;
                                  LegacyReportsGlobalVariables.oxlAPP.Columns[i - 1].Hidden = false;
                              }
                              else {
                                  LegacyReportsGlobalVariables.oxlAPP.Columns[i].Hidden = true;
                              }
                          }
                          else {
                              // All other numeric ids are hidden, along with the column to the
                              // left when that column has an id in row 10.
                              LegacyReportsGlobalVariables.oxlAPP.Columns[i].Hidden = true;
                              //turn off more conditional columns here
                              if (!string.IsNullOrEmpty(Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, i - 1].Value))) {
                                  LegacyReportsGlobalVariables.oxlAPP.Columns[i - 1].Hidden = true;
                              }
                          }
                      }
                  }
                  
                  // This runs after the loop, so column 7 stays hidden for types 4 and 6 whatever
                  // the loop set.
                  if (iType == 4 || iType == 6) {
                      LegacyReportsGlobalVariables.oxlAPP.Columns[7].Hidden = true;
                  }
              }
              catch (Exception excep) {
                  // Failures are logged and reported to the user, and the method returns normally,
                  // so columns changed before the error stay as set.
                  Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(excep); //..2018.08.14...IT121411...-
                  Galdalin.CommonLibrary.AppMessageBox.ShowError(Reflector.GetFunctionName(true), excep);
              }
		}

	}

}
