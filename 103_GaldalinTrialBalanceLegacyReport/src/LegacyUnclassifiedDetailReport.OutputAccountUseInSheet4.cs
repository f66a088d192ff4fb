/*
 * Writes one row of the report worksheet through LegacyReportsGlobalVariables.oxlAPP.Cells,
 * picking its content by iLevel: 1 for group headings and group totals, 2 for subgroup headings
 * and subtotals, 3 for account lines and 5 for a no-subgroup row. The branches variously write UID
 * to column 1, a text key built from myGroups, mySubGroup and myAccount to column 2, a level tag
 * to column 3, and a label and description to columns 5 and 6. Unless bNoTBLinkRow is true, total,
 * account and level-5 rows also call ProcessTBLinkRow, and total rows are then set bold.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedDetailReport : LegacyReport
    {
        private object OutputAccountUseInSheet4(int iLevel, int iRow, string myDescription, string myGroups, ref string mySubGroup, string myAccount, string UID, bool bNoTBLinkRow)
        {
          // No branch assigns this, so every call returns null.
          object answer=null;
                    // An iLevel other than 1, 2, 3 or 5 matches no branch, so nothing is written
                    // and null is returned.
                    if (iLevel == 1)
                    {
                        #region LEVEL 1 (IN EFFECT IS THE DEFAULT "NO GROUP" CATEGORY)
                        // Only an exact match makes this a group total row; any other subgroup
                        // value gives the group heading row.
                        if (mySubGroup == "zzzzzTotal")
                        {
                            LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,5].Value2 = "Total [" + myGroups + "]" + " "+ myDescription;
                            
                            // The leading apostrophe makes Excel store the key as text; for
                            // myGroups "A" column 2 gets "'AzzzzzTotal", distinct from the heading
                            // key "'A".
                            LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,2].Value2 = "'" + myGroups + "zzzzzTotal";
                            LegacyReportsStaticFunctions.ColorCell(false, iLevel, (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,5]);

                            // The link row and the bolding happen only when bNoTBLinkRow is false;
                            // the total row passes the literal level 1 and an empty key.
                            if (! bNoTBLinkRow)
                            {
                                ProcessTBLinkRow(1, iRow, true, "");
                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iRow]).Font.SetBoldSafely(true);
                            }
                        }
                        else
                        {
                            LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,5].Value2 = "Group : [" + myGroups + "] ";
                            
                            LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,6].Value2 = myDescription;
                            LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,2].Value2 = "'" + myGroups;
                            // Heading rows colour the span from column 5 to 6 and pass true, while
                            // total rows colour only column 5 and pass false.
                            LegacyReportsStaticFunctions.ColorCell(true, iLevel, LegacyReportsGlobalVariables.oxlAPP[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,5], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,6]]);
                        }

                        // Both the heading and the total row of a group are tagged G1.
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,3].Value2 = "G1";
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,1].Value2 = UID;

                        #endregion
                    }
                    else if (iLevel == 2)
                    {
                        #region LEVEL 2

                        // G2 is written first so the blank-subtotal path below can overwrite it
                        // with G5.
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,3].Value2 = "G2";
                        // Any subgroup containing "(blank)" is shown as "None" rather than by its
                        // own name.
                        if (mySubGroup.IndexOf("(blank)") >= 0)
                        {
                            if (mySubGroup.IndexOf("Total") >= 0)
                            {
                                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,5].Value2 = "Subtotal : None";
                                LegacyReportsStaticFunctions.ColorCell(false, iLevel, LegacyReportsGlobalVariables.oxlAPP[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,5], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,6]]);
                                if (! bNoTBLinkRow)
                                {
                                    // A blank subtotal is linked as level 5 with the group alone
                                    // as its key, and its tag is changed to G5 after the link
                                    // call.
                                    ProcessTBLinkRow(5, iRow, true, myGroups);
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,3].Value2 = "G5";
                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iRow]).Font.SetBoldSafely(true);
                                }
                            }
                            else
                            {
                                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,5].Value2 = "Subgroup : None";
                                LegacyReportsStaticFunctions.ColorCell(true, iLevel, LegacyReportsGlobalVariables.oxlAPP[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,5], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,6]]);
                            }
                            LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,2].Value2 = "'" + myGroups + mySubGroup;
                        }
                        else
                        {
                            if (mySubGroup.IndexOf("Total") >= 0)
                            {
                                // The label shows the part Find_Before takes from mySubGroup ahead
                                // of "Total", followed by the description.
                                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,5].Value2 = "Subtotal" + " " + "[" + GlobalFunctions.Find_Before(mySubGroup, "Total") + "]" + " " + myDescription;
                                LegacyReportsStaticFunctions.ColorCell(false, iLevel, (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,5]);
                                if (! bNoTBLinkRow)
                                {
                                    // IndexOf plus one equals 1 only when IndexOf is 0, so this
                                    // tests whether mySubGroup starts with "zzzzz": "zzzzzTotal"
                                    // gives 0+1=1 and takes this path, "SalesTotal" gives -1+1=0
                                    // and takes the else path.
                                    if ((mySubGroup.IndexOf("zzzzz") + 1) == 1)
                                    {
                                        ProcessTBLinkRow(iLevel, iRow, true, GlobalFunctions.Find_Before(mySubGroup, "zzzzzTotal"));
                                    }
                                    else
                                    {
                                        // Ordinary subtotals are linked by the group and subgroup
                                        // joined with "|".
                                        ProcessTBLinkRow(iLevel, iRow, true, myGroups + "|" + GlobalFunctions.Find_Before(mySubGroup, "Total"));
                                    }
                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iRow]).Font.SetBoldSafely(true);
                                }
                                // The subtotal key ends in "zzzzzTotal", the same suffix used by
                                // the group total key.
                                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,2].Value2 = "'" + myGroups + GlobalFunctions.Find_Before(mySubGroup, "Total") + "zzzzzTotal";
                            }
                            else
                            {
                                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,5].Value2 = "Subgroup : [" + mySubGroup + "]";
                                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,6].Value2 = myDescription;
                                LegacyReportsStaticFunctions.ColorCell(true, iLevel, LegacyReportsGlobalVariables.oxlAPP[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,5], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,6]]);
                                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,2].Value2 = "'" + myGroups + mySubGroup;
                            }
                        }
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,1].Value2 = UID;

                        #endregion
                    }
                    else if (iLevel == 3)
                    {
                        #region LEVEL 3

                        // The account key joins all three parts; myGroups "A", mySubGroup "S" and
                        // myAccount "100" give "'AS100".
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,2].Value2 = "'" + myGroups + mySubGroup + myAccount;
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,1].Value2 = UID;
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,6].Value2 = myDescription;


                        // Account rows set alignment here instead of calling ColorCell.
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,5].HorizontalAlignment = Constants.xlCenter;
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,6].HorizontalAlignment = Constants.xlLeft;
                        if (! bNoTBLinkRow)
                        {
                            ProcessTBLinkRow(iLevel, iRow, true, "");
                        }
                        
                        // Written after ProcessTBLinkRow, so G3 is what column 3 holds when the
                        // method returns.
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,3].Value2 = "G3";
                        #endregion
                    }
                    else if (iLevel == 5)
                    {
                        #region LEVEL 5
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,5].Value2 = "Subgroup: None";
                        // For myGroups "A" the key is "A(blank)"; this branch writes no UID and no
                        // description.
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,2].Value2 = myGroups + "(blank)";
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,3].Value2 = "G5";
                        if (! bNoTBLinkRow)
                        {
                            // Unlike the level 2 subtotal, this link call is not followed by
                            // bolding.
                            ProcessTBLinkRow(iLevel, iRow, true, myGroups);
                        }
                        #endregion
                    }
          return answer;
        }
    }
}
