/*
 * Builds the column header block of a classified summary worksheet through the shared Excel
 * application. It writes the Account and Description captions, may reserve a hidden column, and
 * stores the binder's period dates in shared fields. It then walks HeaderCollection and hands each
 * numeric-named header to SetEachColumn. The column index i is passed by ref, so both
 * SetEachColumn and the loop move it. Afterwards it may write an end marker and recompute
 * iNumberOfColumns, and it always returns null.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.DAL;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Excel = Microsoft.Office.Interop.Excel;
using Galdalin.Common.UpgradeHelpers.WinAPI;
using Constants = Microsoft.Office.Interop.Excel.Constants;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedSummaryReport : LegacyReport
    {
        /// <summary>
        /// iType picks the layout and the column step, bUpdateDateOnly clears row 12 and recolours
        /// the header first, and bLS suppresses the end marker and the column count.
        /// </summary>
        private object SetColumn(int iType, bool bUpdateDateOnly = false, bool bLS = false)
        {
            int i = 0;
            TBSearchResult oColumnsRS = null;
            // Captions go in both rows 10 and 11 of columns 5 and 6; in row 11, column 6 is set
            // left and then centred, so centred is what remains.
            LegacyReportsGlobalVariables.oxlAPP.Cells[10, 5].Value2 = "Account";
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, 5]).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
            LegacyReportsGlobalVariables.oxlAPP.Cells[10, 6].Value2 = "Description";
            LegacyReportsGlobalVariables.oxlAPP.Cells[11, 5].Value2 = "Account";
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, 5]).Font.SetBoldSafely(true);
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, 6]).HorizontalAlignment = Constants.xlLeft;
            LegacyReportsGlobalVariables.oxlAPP.Cells[11, 6].Value2 = "Description";
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, 6]).HorizontalAlignment = Constants.xlCenter;
            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, 6]).Font.SetBoldSafely(true);
            // i holds the column just before the next one to fill. With types 4, 6 and 7, column 7
            // is taken by HIDDEN captions and counted, so the first header lands in column 8;
            // otherwise it lands in column 7.
            switch (iType)
            {
                case 4:
                case 6:
                case 7:
                    {
                        i = 7;
                        iNumberOfColumns++;
                        LegacyReportsGlobalVariables.oxlAPP.Cells[10, i].Value2 = "HIDDEN";
                        LegacyReportsGlobalVariables.oxlAPP.Cells[11, i].Value2 = "HIDDEN";
                        break;
                    }
                default:
                    {
                        i = 6;
                        break;
                    }
            }
            LegacyReportsGlobalVariables.oxlAPP.Rows[11].RowHeight = 20;
            LegacyReportsGlobalVariables.oxlAPP.Rows[11].VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
            // Val reads only the leading numeric part of mTbType, so text without digits gives 0.
            int ibindertype = Convert.ToInt32(Microsoft.VisualBasic.Conversion.Val(mTbType));
            using(var dbContext = Context.Instance) {
                IBinderEntity oBinder = dbContext.GetBinder((BinderGuid)LegacyReportsGlobalVariables.binderGuid);
                
                // A missing binder or date falls back to OLE date zero, written as 12/30/1899.
                g_szCPBDateByBinderGuid = oBinder?.CpbDate != null ? oBinder.CpbDate.Value.ToString("MM/dd/yyyy") : DateTime.FromOADate(0).ToString("MM/dd/yyyy");
                g_szCPEDateByBinderGuid = oBinder?.CpeDate != null ? oBinder.CpeDate.Value.ToString("MM/dd/yyyy") : DateTime.FromOADate(0).ToString("MM/dd/yyyy");                
            }
            if (bUpdateDateOnly == true)
            {
                LegacyReportsGlobalVariables.oxlAPP.Rows[12].Clear();
                LegacyReportsStaticFunctions.ColorHeader(Sheet1Left, Sheet1Top);
            }
            // HeaderCollection is zero-based, hence the c - 1 index.
            for (int c = 1; c <= HeaderCollection.Count; c++)
            {
                // The hide is applied before the numeric check, so a skipped header still hides
                // column i + 1 without advancing i.
                if (((CellInfo)HeaderCollection[c - 1]).bHidden)
                {
                    LegacyReportsGlobalVariables.oxlAPP.Columns[i + 1].Hidden = true;
                }
                double d = 0;
                // Only headers whose Name parses as a number in the current culture are placed;
                // that name is used as the primary key searched in Columns.
                if (double.TryParse(((CellInfo)HeaderCollection[c - 1]).Name, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out d))
                {
                    string s = "Columns";
                    {
                        oColumnsRS = g_GlobalTBSearch.Search(ref g_oColumnsRS, s, "PrimaryKey", ((CellInfo)HeaderCollection[c - 1]).Name.Trim(), LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                        // Types 1 and 6 place every numeric header, while other types skip headers
                        // of ColumnType 5 entirely and leave i unchanged.
                        if (iType == 1 || iType == 6)
                        {
                            // With no search result, SetEachColumn is skipped but i still
                            // advances, leaving an empty column.
                            if (oColumnsRS != null)
                            {

                                CellInfo wb = (CellInfo)HeaderCollection[c - 1];
                                SetEachColumn(oColumnsRS, iType, ref i, ((CellInfo)HeaderCollection[c - 1]).Formula, ref wb, ibindertype, bUpdateDateOnly);
                            }
                            // Types 5 to 7 and 12 to 14 step two columns per header, and the rest
                            // step one. For example, type 6 starts at i = 7, and three found
                            // headers add their steps on top of whatever SetEachColumn itself
                            // added.
                            if ((int)iType >= 5 && (int)iType <= 7)
                            {
                                i = i + 2;
                            }
                            else if ((int)iType >= 12 && (int)iType <= 14)
                            {
                                i = i + 2;
                            }
                            else
                            {
                                i = i + 1;
                            }
                        }
                        else
                        {
                            if (((CellInfo)HeaderCollection[c - 1]).ColumnType != 5)
                            {
                                if (oColumnsRS != null)
                                {

                                    CellInfo int_ = (CellInfo)HeaderCollection[c - 1];
                                    SetEachColumn(oColumnsRS, iType, ref i, ((CellInfo)HeaderCollection[c - 1]).Formula, ref int_, ibindertype, bUpdateDateOnly);
                                }

                                if ((int)iType >= 5 && (int)iType <= 7)
                                {
                                    i = i + 2;
                                }
                                else if ((int)iType >= 12 && (int)iType <= 14)
                                {
                                    i = i + 2;
                                }
                                else
                                {
                                    i = i + 1;
                                }
                            }

                        }
                    }
                }

            }

            // The -1 in row 10 marks the first column past the last header. iNumberOfColumns is
            // overwritten to count from column 5, so i = 13 gives 9 and the earlier increment is
            // lost.
            if (!(bLS))
            {
                LegacyReportsGlobalVariables.oxlAPP.Cells[10, i + 1].Value2 = -1;
                iNumberOfColumns = i + 1 - 5;
            }
            oColumnsRS = null;

            return default;
        }

    }
}
