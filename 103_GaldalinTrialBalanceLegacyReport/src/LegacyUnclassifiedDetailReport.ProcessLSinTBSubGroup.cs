/*
 * Reformats an Excel pivot block, where column 7 holds account codes and column 5 holds
 * descriptions, into a subgroup header line followed by its account lines. ProcessLSinTBSubGroup
 * turns the starting row into the subgroup header and moves that row's values down one row.
 * ProcessAccount then walks the rows beneath it until column 7 is empty. Each step looks up UIDs
 * and descriptions through g_GlobalTBSearch and writes output through OutputAccount. _sheet1Bottom
 * is kept in step with every row inserted or deleted.
 */
using Microsoft.VisualBasic;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using UpgradeHelpers;
using Galdalin.Common.UpgradeHelpers.VB6;
using UpgradeHelpers.DB;
using UpgradeHelpers.MSXML;
using DataTable = System.Data.DataTable;
using Galdalin.TrialBalance.DataAccess;
using Galdalin.TrialBalance.BusinessLogic;
using TBData;
using Galdalin.CommonLibrary.Office.UpgradeHelpers;
using Galdalin.TrialBalance.Data;
using BLLib = Galdalin.TrialBalance.BusinessLogic;
using Galdalin.CommonLibrary.UpgradeHelpers;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedDetailReport : LegacyReport
    {
        /// <summary>
        /// Processes the xe "LS:" xe "Grouping and Subgroup" lines in the column un-classified detail statement
        /// </summary>
        /// <param name="iStartRow">The row number</param>
        /// <param name="sGroup">The Grouping name</param>
        /// <param name="sSubGroup">The SubGroup name</param>
        private int ProcessLSinTBSubGroup(int iStartRow, string sGroup, string sSubGroup, bool bNoTBLinkRow, ref string myDescription)
        {
            int result = default;
            int i = 0;
            string sLSAccount = "";
            string sLSDescription = "";
            double[] dGRP = null;
            Galdalin.TrialBalance.DAL.TBSearchResult ret = null;
            string LSUID = "";

            i = iStartRow;
            // Column 7 holds the account code; when it is empty nothing is changed and iStartRow
            // is returned as is.
            sLSAccount = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default((object)i, (object)7)).get_Value(Type.Missing));

            if (!string.IsNullOrEmpty(sLSAccount))
            {
                // The new row below receives this row's values, so row i becomes the subgroup
                // header and the original account moves to i + 1, where ProcessAccount reads it
                // first.
                LegacyReportsGlobalVariables.oxlAPP.Rows.get__Default(i + 1, Type.Missing).Insert(Type.Missing, Type.Missing);
                _sheet1Bottom++;
                // With _iNumberOfColumns = 3, j runs 6 to 9 inclusive, so the account code in
                // column 7 is among the values moved down.
                for (int j = 6; j < 6 + _iNumberOfColumns + 1; j++)
                {
                    LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default((object)(i + 1), j).Value2 = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default((object)i, j)).get_Value(Type.Missing));
                    LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default((object)i, j).Clear();
                }

                // only an account with no tb Description
                if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default((object)i, (object)5)).get_Value(Type.Missing)) == "(blank)")
                {
                    // A "(blank)" description skips the grouping lookup, so LSUID stays empty for
                    // the header output.
                    sLSDescription = "(blank)";
                    myDescription = "(blank)";
                }
                else
                {
                    dGRP = new double[] { 1, 2, 3 };
                    sLSDescription = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default((object)i, (object)5)).get_Value(Type.Missing));
                    // Grouping ID
                    dGRP[0] = GroupingID;
                    // Grouping Name
                    dGRP[1] = GaldalinConvert.ToDouble(sGroup);
                    // Account name
                    dGRP[2] = GaldalinConvert.ToDouble(sLSDescription);
                    // The lookup is by grouping ID, group name and the column 5 description; on a
                    // null result LSUID stays empty and myDescription keeps the value the caller
                    // passed in.
                    var TBSearchControllerwithArgs = g_GlobalTBSearch.Search(ref g_oGroupingRS, "Grouping", "Groups", GroupingID, sGroup, sLSDescription, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                    ret = TBSearchControllerwithArgs;

                    if (ret != null)
                    {
                        // Groupings UID
                        LSUID = ret.UID.ToString().Trim();
                        myDescription = ret.Name;
                    }
                }

                // Level 2 writes the subgroup header at row i; i is then advanced to the moved
                // account row so ProcessAccount starts there.
                OutputAccount(2, i, myDescription, sGroup, ref sLSDescription, "", LSUID, bNoTBLinkRow);
                i++;
                i = ProcessAccount(ref i, sGroup, ref sLSDescription, bNoTBLinkRow);
            }

            result = i;
            ret = null;
            return result;
        }

        /// <summary>
        /// Processes the account rows that follow an LS: TBSubGroup line
        /// </summary>
        /// <param name="iRow">The row number</param>
        /// <param name="sGroup">The Grouping Name</param>
        /// <param name="sSubGroup">The SubGroup Name</param>
        private int ProcessAccount(ref int iRow, string sGroup, ref string sSubGroup, bool bNoTBLinkRow)
        {
            int result = default;
            string sAccount = "";
            string sDescription = "";
            string AccountUID = "";

            // Stops at the first row whose column 7 is empty; every other row is either kept and
            // stepped past, or deleted.
            while (true)
            {
                sAccount = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default((object)iRow, (object)7)).get_Value(Type.Missing));

                if (Strings.Len(sAccount) > 0)
                {
                    if (sAccount != "(blank)")
                    {
                        // The account code is moved into column 5 so it sits in the description
                        // column before the lookup fills in the output.
                        LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default((object)iRow, (object)5).Value2 = sAccount;
                        LegacyReportsGlobalVariables.oxlAPP.Cells.get__Default((object)iRow, (object)7).Clear();

                        // Search the AccountDetail table to get its description
                        string searchField = "AccountDetail";

                        // The primary key comes from the account code parsed as an integer; when
                        // no record is found nothing is output, but the row is still kept and
                        // stepped past.
                        Galdalin.TrialBalance.DAL.TBSearchResult rtn = g_GlobalTBSearch.Search(ref g_oAccountDetailRS, searchField,
                            "PrimaryKey", GaldalinConvert.ToInt32(sAccount), LegacyReportsGlobalVariables.gTrialBalanceIntID2,
                            LegacyReportsGlobalVariables.gConnectionObject2);

                        if (rtn != null)
                        {
                            AccountUID = rtn.UID.ToString();
                            sDescription = rtn.Description;

                            OutputAccount(3, iRow, sDescription, sGroup, ref sSubGroup, sAccount, AccountUID, bNoTBLinkRow);
                        }

                        rtn = null;

                        iRow = iRow + 1;
                    }
                    else
                    {
                        // an account with no TB code
                        LegacyReportsGlobalVariables.oxlAPP.Rows.get__Default((object)iRow, Type.Missing).Delete(Type.Missing);
                        // iRow is not advanced here because the deletion shifts the next row up
                        // into iRow.
                        _sheet1Bottom--;
                    }
                }
                else
                {
                    break;
                    // this exit's This loop and goes back To Processing Row
                }
            }

            // The first row with an empty column 7 is returned, and it is also written back
            // through the ref parameter.
            result = iRow;

            return result;
        }
    }
}
