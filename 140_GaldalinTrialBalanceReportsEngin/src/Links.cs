/*
 * Turns the cells selected in Excel into TBLink text, at most one entry per visible column of each
 * selected area, using header-row numbers, a workbook name, a grouping list ID and a fund-sheet
 * flag held in instance fields. Load_Copy_TB_Link walks the selection's areas, ProcessArea walks
 * each visible column and prefixes its entry with size and position numbers, and GetTBLinkStr
 * reads that column's header cells and the column A row code to pick workbook name, column title,
 * group and level. Multi-row columns become a start:end range through GetLastNonEmptyAccRow and
 * TBLinkFormula. GetHeaderRowRange caches rows found by tag in m_NewHeaderDict, so repeat lookups
 * for a tag skip the scan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.CommonLibrary;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
    using Excel = Microsoft.Office.Interop.Excel;

    public class Links
    {
        /// <summary>
        /// Worksheet row numbers of header rows that GetTBLinkStr reads per column: fund type, fund
        /// sub-type and fund code rows, the column title row, and m_New_Con_RowHeader, whose text
        /// decides whether a column yields a link at all.
        /// </summary>
        int m_New_RPT_HEADERFUNDTYPERow;
        int m_New_RPT_HEADERFUNDSUBTYPERow;
        int m_New_RPT_HEADERFUNDRow;
        int m_New_Col_Header_1Row;
        int m_New_LastRowIndex;
        int m_New_Con_RowHeader;

        /// <summary>
        /// Written into every link as the argument after the group ID or account range.
        /// </summary>
        string m_sGroupingListID;

        /// <summary>
        /// First argument of every link; on fund sheets GetTBLinkStr extends a local copy with the
        /// fund code, leaving this field unchanged.
        /// </summary>
        string m_sWBName;

        /// <summary>
        /// When true, GetTBLinkStr reads the fund type, sub-type and fund header rows to build the
        /// workbook name.
        /// </summary>
        bool m_New_IsFundSheet;

        /// <summary>
        /// Tag text to its row range; created on first use by GetHeaderRowRange and only ever added
        /// to there.
        /// </summary>
        Dictionary<string, Excel.Range> m_NewHeaderDict;

        const string FUNDSUBGROUP_SUMMARY = "Fund Sub-Group Summary";
        const string FUNDGROUP_SUMMARY = "Fund Group Summary";

        /// <summary>
        /// Returns the row of the cell Find reaches first when searching backwards; on an empty
        /// sheet Find returns null, so reading Row throws, the exception is traced and 0 is
        /// returned.
        /// </summary>
        private int GetLastRowIndex(Excel.Worksheet sheet)
        {
            int iLastRow = 0;
            try
            {
                // Searching backwards from the first cell wraps to the end of the sheet, so the
                // first "*" match is the last non-empty cell in the search order.
                var range = sheet.Cells.Find(
                                 "*",
                                 sheet.Cells[1],
                                 Type.Missing,
                                 Type.Missing,
                                 Type.Missing,
                                 Excel.XlSearchDirection.xlPrevious);
                iLastRow = range.Row;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                iLastRow = 0;
            }
            return iLastRow;
        }

        /// <summary>
        /// Avoid having to search the same Range for the header tags
        /// </summary>
        /// <param name="sheet">Sheet</param>
        /// <param name="tagValue">The tag to search for</param>
        /// <param name="lastIndex">Last Row index of the worksheet</param>
        /// <returns>Excel.Range representing the requested row</returns>
        private Excel.Range GetHeaderRowRange(
            Excel.Worksheet sheet,
            string tagValue,
            int lastIndex)
        {
            Excel.Range tmpRange = null;
            object missingType = Type.Missing;

            try
            {

                // Created lazily so the cache exists before the first lookup or insert.
                if (m_NewHeaderDict == null)
                    m_NewHeaderDict = new Dictionary<string, Excel.Range>();

                //First try the Dictionary
                if (m_NewHeaderDict.TryGetValue(tagValue, out tmpRange))
                {
                    return tmpRange;
                }

                // Scans column A of rows 1 to lastIndex and stops at the first exact match; when
                // nothing matches, null is returned and nothing is cached, so the next call for
                // that tag scans again.
                for (int index = 1; index <= lastIndex; index++)
                {
                    var value = ((Excel.Range)sheet.Cells[index, "A"]).get_Value(missingType);

                    if ((value != null))
                    {
                        var row = (Excel.Range)sheet.Rows[index, missingType];

                        // An empty tag never matches, because empty cell text is rejected before
                        // the comparison.
                        if ((value.ToString() != string.Empty) &&
                            (value.ToString() == tagValue))
                        {
                            tmpRange = row;
                            //Add to dictionary
                            m_NewHeaderDict.Add(tagValue, row);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

            return tmpRange;
        }

        public string Copy_TB_Link(
            Excel.Application myApp,
            string sProjGUID,
            string sGUIDTB,
            string sGroupingListID,
            string defnType)
        {
            return null;
        }

        private string Load_Copy_TB_Link(
            Excel.Application myApp, string my_Guid)
        {
            try
            {
                var sb = new StringBuilder();
                // A selection built from several separate blocks has several areas; their entries
                // are concatenated with no separator beyond each entry's own " %/" ending. A
                // selection that is not a cell range makes the cast throw, which is traced and
                // rethrown.
                foreach (Excel.Range area in ((Excel.Range)myApp.Selection).Areas)
                {
                    sb.Append(ProcessArea(myApp, area));
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        private string ProcessArea(Excel.Application myApp, Excel.Range myArea)
        {
            try
            {
                var sb = new StringBuilder();
                string sAllVals = string.Empty;
                string sTB_Link = string.Empty;

                // iCol holds absolute sheet column numbers: for an area C5:E10, Column is 3 and
                // Columns.Count is 3, so iCol runs 3, 4, 5.
                for (int iCol = myArea.Column;
                    iCol <= myArea.Column + myArea.Columns.Count - 1;
                    iCol++)
                {
                    // Hidden columns contribute nothing.
                    if (!Convert.ToBoolean(myApp.Columns[iCol].Hidden))
                    {
                        // Prefix of the form a:b::row:column::, whose last number is the absolute
                        // column iCol.
                        sAllVals = myArea[Type.Missing, iCol].Rows.Count + ":" + myArea[Type.Missing, iCol].Columns.Count + "::" +
                            myArea[Type.Missing, iCol].Row + ":" + iCol.ToString() + "::";

                        // Link for one column slice of the area: for C5:E10 and iCol 4 that is
                        // D5:D10.
                        sTB_Link = GetTBLinkStr(myApp, (Excel.Range)myApp.Range[myApp.Cells[myArea.Row, iCol],
                            myApp.Cells[myArea.Row + myArea.Rows.Count - 1, iCol]]);

                        // Columns whose link is null or empty (blank header, journal entry row,
                        // unqualified mapping) add no entry at all.
                        if (!string.IsNullOrEmpty(sTB_Link))
                        {
                            // The " %/" ending is the separator that TBLinkOneCol splits on.
                            sb.Append(sAllVals + sTB_Link + " %/");
                        }
                    }
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        private string GetTBLinkStr(Excel.Application myApp,
            Excel.Range myArea)
        {
            try
            {
                string sLevel = string.Empty;
                string sGroupID = string.Empty;
                string sColTitle = null;
                string sWBName = m_sWBName;

                // A blank header cell makes the column produce no link; Convert.ToString turns an
                // empty cell into "", so Trim is reached without a null.
                if (Convert.ToString(myApp.Cells[m_New_Con_RowHeader, myArea.Column].Value).Trim().Length == 0)
                {
                    return null;
                }

                string sTBLink = "TBLink(";
                // Group IDs and range ends are read from column 5 of the rows.
                int k = 5;

                if (m_New_IsFundSheet)
                {
                    //Handle the fund breakdown here
                    string sFundType = Convert.ToString(myApp.Cells[m_New_Con_RowHeader, myArea.Column].Value);

                    // Only headers containing '-' get a fund code; "FT" is tested before "FS", so
                    // a header holding both is treated as a fund type.
                    if (sFundType.Contains('-'))
                    {
                        string sFund_Code;

                        if (sFundType.Contains("FT"))
                        {
                            sFund_Code = "FT[" + Convert.ToString(myApp.Cells[m_New_RPT_HEADERFUNDTYPERow, myArea.Column].Value) + "]";
                        }
                        else if (sFundType.Contains("FS"))
                        {
                            sFund_Code = "FS[" + Convert.ToString(myApp.Cells[m_New_RPT_HEADERFUNDSUBTYPERow, myArea.Column].Value) + "]";
                        }
                        else//Has to be fund
                        {
                            sFund_Code = "FD[" + Convert.ToString(myApp.Cells[m_New_RPT_HEADERFUNDRow, myArea.Column].Value) + "]";
                        }

                        //Now update sWBName to include whatever details are present
                        sWBName = m_sWBName + "." + sFund_Code;
                        // The title keeps only the header text before the first '-': a header "CY
                        // - FT" under title "Bal" gives "Bal[CY]".
                        sColTitle = Convert.ToString(myApp.Cells[m_New_Col_Header_1Row, myArea.Column].Value) + "[" + sFundType.Split('-')[0].Trim() + "]";
                    }
                    else
                    {
                        sColTitle = Convert.ToString(myApp.Cells[m_New_Col_Header_1Row, myArea.Column].Value) + "[" + Convert.ToString(myApp.Cells[m_New_Con_RowHeader, myArea.Column].Value) + "]";
                    }
                }
                else
                {
                    sColTitle = Convert.ToString(myApp.Cells[m_New_Col_Header_1Row, myArea.Column].Value) + "[" + Convert.ToString(myApp.Cells[m_New_Con_RowHeader, myArea.Column].Value) + "]";
                }

                // The column A code of the first row sets the level: G_ gives 1, SG_ gives 2, AD_
                // gives 3; any other code leaves group and level empty.
                string sRowCode = Convert.ToString(myApp.Cells[myArea.Row, 1].Value);

                if (sRowCode.StartsWith("G_"))
                {
                    sGroupID = Convert.ToString(myApp.Cells[myArea.Row, k].Value);
                    sLevel = "1";
                }
                else if (sRowCode.StartsWith("SG_"))
                {
                    sGroupID = Convert.ToString(myApp.Cells[myArea.Row, k].Value);
                    sLevel = "2";
                }
                else if (sRowCode.StartsWith("AD_"))
                {
                    //now need to check user def type
                    if (sColTitle.IndexOf("UQ") >= 0)
                    {
                        //Unqualified Mapping is not loaded for TB Links
                        return "";
                    }

                    sGroupID = Convert.ToString(myApp.Cells[myArea.Row, k].Value);
                    sLevel = "3";
                }
                else if (sRowCode.StartsWith("JE_"))
                {
                    //Journal Entry
                    return "";
                }

                // A multi-row slice becomes one range link from column 5 of its first row to
                // column 5 of its last non-journal row; the first row's group ID is not used in
                // that form.
                if (myArea.Rows.Count > 1)
                {
                    int iLastRowIndex = GetLastNonEmptyAccRow(myApp,
                        CommonFunctions.GetIntSafely(sLevel, 1), myArea.Row,
                    myArea.Row + myArea.Rows.Count - 1);

                    sTBLink = TBLinkFormula(myApp, sWBName,
                        sColTitle, m_sGroupingListID, sLevel, myArea.Row,
                        iLastRowIndex, k);
                }
                else
                {
                    // Single-cell form with five quoted arguments:
                    // TBLink("wb","title","group","grouping list","level").
                    sTBLink += "\"" + sWBName + "\",\"" + sColTitle + "\",\"" + sGroupID +
                        "\",\"" + m_sGroupingListID + "\",\"" + sLevel + "\")";
                }

                return sTBLink;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Walks upward from iEndRow and returns the first row whose column A text lacks "JE_";
        /// when every row has it, iEndRow is returned. For rows 10 to 14 with JE_ in 13 and 14, the
        /// result is 12.
        /// </summary>
        private int GetLastNonEmptyAccRow(Excel.Application oApp, int iLevel, int iStartRow,
            int iEndRow)
        {
            try
            {
                int iLastNonEmptyRow = 0;

                iLastNonEmptyRow = iEndRow;

                for (int i = iEndRow; i >= iStartRow; i--)
                {
                    if (!Convert.ToString(oApp.Cells[i, 1].Text).Contains("JE_"))
                    {
                        iLastNonEmptyRow = i;
                        break;
                    }
                }

                return iLastNonEmptyRow;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// The third argument joins the values of column iCol at the start and end rows with ':',
        /// so values 100 and 140 give "100:140".
        /// </summary>
        private string TBLinkFormula(Excel.Application myApp,
            string sWBName, string SColumn,
            string sGroupID, string sLevel,
            int iStartRow,
            int iEndRow, int iCol)
        {
            try
            {
                return ("TBLink(\"" + sWBName +
                    "\",\"" + SColumn + "\",\"" + Convert.ToString(myApp.Cells[iStartRow, iCol].Value) +
                    ":" + Convert.ToString(myApp.Cells[iEndRow, iCol].Value) +
                    "\",\"" + sGroupID + "\",\"" + sLevel + "\")");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Joins entries into one sum: "p::TBLink(x) %/q::TBLink(y) %/" gives "p::TBLink(x)  +
        /// TBLink(y) %/", keeping the first entry's prefix and dropping every later prefix before
        /// "TBLink(". Input without "%/" makes Substring throw, which is traced and rethrown.
        /// </summary>
        private string TBLinkOneCol(string sTBLink)
        {
            try
            {
                var TBLinkSb = new StringBuilder();
                int iStringLength = sTBLink.IndexOf("%/") + 1;
                TBLinkSb = new StringBuilder(sTBLink.Substring(0, iStringLength - 1));
                string sTBLinkTemp = sTBLink.Substring(iStringLength);
                iStringLength = sTBLinkTemp.IndexOf("TBLink(") + 1;
                while (iStringLength > 0)
                {
                    sTBLinkTemp = sTBLinkTemp.Substring(iStringLength - 1);
                    iStringLength = sTBLinkTemp.IndexOf("%/") + 1;
                    TBLinkSb.Append(" + " + sTBLinkTemp.Substring(0, iStringLength - 1));
                    sTBLinkTemp = sTBLinkTemp.Substring(iStringLength);
                    iStringLength = sTBLinkTemp.IndexOf("TBLink(") + 1;
                }

                return TBLinkSb.ToString() + "%/";
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns false as soon as a visited TBLink segment lacks both "WPRef[" and "WPRef &gt;[";
        /// input with no "TBLink(" at all returns true.
        /// </summary>
        private bool bNoDataExcWPRef(string sTBLink)
        {
            bool bRetVal = false;
            string sTBLink_Tmp = string.Empty;
            string sSingleTBLink = string.Empty;
            int iStringLength = 0;
            int iEndLineEnd = 0;

            try
            {
                bRetVal = true;

                //Idea behind this is run through each TBLink and isolate it,
                //then run through it a second time finding and replacing occurences of WPRef and No Data Exc.

                sTBLink_Tmp = sTBLink;

                iStringLength = sTBLink_Tmp.IndexOf("TBLink(") + 1;
                while (iStringLength > 0)
                {
                    sTBLink_Tmp = sTBLink_Tmp.Substring(iStringLength - 1);
                    // A segment ends at its first ')', so only text before that character is
                    // checked for the markers.
                    iEndLineEnd = sTBLink_Tmp.IndexOf(')') + 1;
                    sSingleTBLink = sTBLink_Tmp.Substring(0, iEndLineEnd);

                    if ((sSingleTBLink.IndexOf("WPRef[") + 1) == 0 &&
                        (sSingleTBLink.IndexOf("WPRef >[") + 1) == 0)
                        return false;

                    iStringLength = sTBLink_Tmp.IndexOf("TBLink(", 5);
                }

                return bRetVal;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // bRetVal is already true once the try block starts, so an exception yields true.
                return bRetVal;
            }
        }
    }
}
