/*
 * Writes one row of the unclassified summary into the Excel sheet held in
 * LegacyReportsGlobalVariables.oxlAPP, with the layout chosen by level: 1 for groups and group
 * totals, 2 for subgroups and subtotals, 3 for accounts and 5 for "Subgroup: None" rows. Each row
 * gets an identifier in column 1, a text key built from group, subgroup and account in column 2, a
 * level tag in column 3, and its label and description in columns 5 and 6. Total rows are bolded
 * and, unless bNoTBLinkRow is set, handed to ProcessTBLinkRow with a key. Cell colouring depends
 * on the shared bPropertyOrCreate field. Errors go to the exception handler aspect and are
 * rethrown.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.Common.UpgradeHelpers.PrintForXPMRU;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.Common.UpgradeHelpers.Utils.Reporting;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.BL.Office.ExcelInterop;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ADODB;
using PostSharp.Aspects;
using _Application = Microsoft.Office.Interop.Excel._Application;
using Collection = System.Collections.Generic.Dictionary<dynamic, dynamic>;
using dTable = System.Collections.Generic.Dictionary<string, dynamic>;
using Galdalin.TrialBalance.LegacyReports;
using Galdalin.Common.UpgradeHelpers.Buffers;

namespace Galdalin.TrialBalance.LegacyReports
{
  	public partial class LegacyUnclassifiedSummaryReport : LegacyReport
  	{
      	/// <summary>
      	/// iRow is the sheet row to fill. Any iLevel other than 1, 2, 3 or 5 writes nothing.
      	/// </summary>
      	private object OutputAccount(int iLevel, int iRow, string myDescription, string myGroups, ref string mySubGroup, string myAccount, string UID, bool bNoTBLinkRow)
        {
            // Nothing assigns this, so every call that completes returns null and its effect is
            // only on the sheet.
            object returnValue = null;

            try
            {
                // Column 2 keys start with an apostrophe, which makes Excel store them as text
                // rather than converting them.
                if (iLevel == 1)
                  {
                    // At level 1 only the exact value "zzzzzTotal" marks a group total row. Its
                    // key becomes the group followed by "zzzzzTotal".
                    if (mySubGroup == "zzzzzTotal")
                      {
                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]).Value2 = "Total [" + myGroups + "]" + " " + myDescription;
                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2]).Value2 = "'" + myGroups + "zzzzzTotal";
                        // Total rows are coloured only when bPropertyOrCreate is false. Group
                        // headers are coloured regardless.
                        if (!bPropertyOrCreate)
                            LegacyReportsStaticFunctions.ColorCell(false, iLevel, ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]));
                        if (!bNoTBLinkRow)
                          {
                            // Group totals are passed to ProcessTBLinkRow at level 1 with an empty
                            // key.
                            ProcessTBLinkRow(1, iRow, true, "", -1);
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iRow, Type.Missing]).Font.SetBoldSafely(true);
                          }
                      }
                    else
                      {
                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]).Value2 = "Group : [" + myGroups + "] ";
                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 6]).Value2 = myDescription;
                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2]).Value2 = "'" + myGroups;
                        // The header colour covers both the label cell and the description cell.
                        LegacyReportsStaticFunctions.ColorCell(true, iLevel, LegacyReportsGlobalVariables.oxlAPP.Range[((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]), ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 6])]);
                      }
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 3]).Value2 = "G1";
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1]).Value2 = UID;
                  }
                else
                  if (iLevel == 2)
                  {
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 3]).Value2 = "G2";
                    // At level 2 the subgroup text is checked by substring. A value containing
                    // "(blank)" is shown as "None".
                    if (mySubGroup.IndexOf("(blank)") >= 0)
                      {
                        // For a value containing "(blank)", a value that also contains "Total"
                        // becomes the "Subtotal : None" row.
                        if (mySubGroup.IndexOf("Total") >= 0)
                          {
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]).Value2 = "Subtotal : None";
                            // Like the level 1 total, this colouring is skipped when
                            // bPropertyOrCreate is true.
                            if (!bPropertyOrCreate)
                                LegacyReportsStaticFunctions.ColorCell(false, iLevel, LegacyReportsGlobalVariables.oxlAPP.Range[((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]), ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 6])]);
                            if (!bNoTBLinkRow)
                              {
                                // The call is made at level 5, not iLevel, with the group as key.
                                // Column 3 is then retagged from G2 to G5 to match.
                                ProcessTBLinkRow(5, iRow, true, myGroups, -1);
                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 3]).Value2 = "G5";
                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iRow, Type.Missing]).Font.SetBoldSafely(true);
                              }
                          }
                        else
                          {
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]).Value2 = "Subgroup : None";
                            // The "Subgroup : None" header is coloured whatever bPropertyOrCreate
                            // holds.
                            LegacyReportsStaticFunctions.ColorCell(true, iLevel, LegacyReportsGlobalVariables.oxlAPP.Range[((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]), ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 6])]);
                          }
                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2]).Value2 = "'" + myGroups + mySubGroup;
                      }
                    else
                      {
                        // Without "(blank)", any subgroup text containing "Total" is treated as a
                        // subtotal. The label shows what Find_Before returns for that text and
                        // "Total".
                        if (mySubGroup.IndexOf("Total") >= 0)
                          {
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]).Value2 = "Subtotal" + " " + "[" + GlobalFunctions.Find_Before(mySubGroup, "Total")  + "]" + " " + myDescription;
                            // Only the subtotal label cell is coloured, not the description cell.
                            if (!bPropertyOrCreate)
                                LegacyReportsStaticFunctions.ColorCell(false, iLevel, ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]));
                            // The link key depends on where "zzzzz" falls in the subgroup text.
                            if (!bNoTBLinkRow)
                              {
                                // IndexOf returns 0 only when the text starts with "zzzzz", so
                                // adding 1 and comparing with 1 tests for that prefix.
                                if (mySubGroup.IndexOf("zzzzz") + 1 == 1)
                                  {
                                    // For such subgroups the key is taken from the text before
                                    // "zzzzzTotal" and omits the group.
                                    ProcessTBLinkRow(iLevel, iRow, true, GlobalFunctions.Find_Before(mySubGroup, "zzzzzTotal"), -1);
                                  }
                                else
                                  {
                                    // For other subtotals the key is the group, a "|" separator,
                                    // then the Find_Before result for "Total". For example, group
                                    // "A" and subgroup "BTotal" give "A|" plus that result.
                                    ProcessTBLinkRow(iLevel, iRow, true, myGroups + "|" + GlobalFunctions.Find_Before(mySubGroup, "Total"), -1);
                                  }
                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iRow, Type.Missing]).Font.SetBoldSafely(true);
                              }
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2]).Value2 = "'" + myGroups + GlobalFunctions.Find_Before(mySubGroup, "Total") + "zzzzzTotal";
                          }
                        else
                          {
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]).Value2 = "Subgroup : [" + mySubGroup + "]";
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 6]).Value2 = myDescription;
                            // Subgroup headers, unlike level 1 group headers, are coloured only
                            // when bPropertyOrCreate is false.
                            if (!bPropertyOrCreate)
                                LegacyReportsStaticFunctions.ColorCell(true, iLevel, LegacyReportsGlobalVariables.oxlAPP.Range[((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]), ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 6])]);
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2]).Value2 = "'" + myGroups + mySubGroup;
                          }
                      }
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1]).Value2 = UID;
                  }
                else
                  if (iLevel == 3)
                  {
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2]).Value2 = "'" + myGroups + mySubGroup + myAccount;
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1]).Value2 = UID;
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 6]).Value2 = myDescription;
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]).HorizontalAlignment = Constants.xlCenter;
                    // Account rows are linked at level 3 with an empty key.
                    if (!bNoTBLinkRow)
                      {
                        ProcessTBLinkRow(iLevel, iRow, true, "", (-1));
                      }
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 3]).Value2 = "G3";
                  }
                else
                  if (iLevel == 5)
                  {
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]).Value2 = "Subgroup: None";
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2]).Value2 = myGroups + "(blank)";
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 3]).Value2 = "G5";
                    // Level 5 rows link with the group as key. Their column 2 key is written
                    // without the leading apostrophe.
                    if (!bNoTBLinkRow)
                      {
                        ProcessTBLinkRow(iLevel, iRow, true, myGroups, (-1));
                      }
                  }
            }
            catch (Exception MyError)
            {
                // The caught exception is wrapped in MethodExecutionArgs so the handler aspect
                // receives it, as it would for a decorated method.
                var args = new MethodExecutionArgs(null, null);
                args.Exception = MyError;
                PostSharp.ImplementationDetails_c1efbdb9.AspectRegistry.ExceptionHandlerAspect.OnException(args);
                // A bare throw keeps the original stack trace after the aspect has handled the
                // error.
                throw;
            }
            // This is reached only when no exception occurred.
            return returnValue;
      	}	



      	}

      	}
