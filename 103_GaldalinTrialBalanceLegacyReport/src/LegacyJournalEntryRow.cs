/*
 * Tracks the worksheet row numbers that bound one journal entry block: heading, sub-heading, first
 * content row and tail. Most members set or read four integer positions, each inside a try/catch
 * that rethrows unchanged. SetHeadingPos does the real work. Starting below a given heading row,
 * it walks column 1 of the shared Excel application downwards to find the sub-heading, then the
 * first non-empty row, and stops at a marker row. Until a position is set, its getter returns
 * zero.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;

namespace Galdalin.TrialBalance.LegacyReports
{
    internal class LegacyJournalEntryRow
    {
        /// <summary>
        /// Column 1 marker texts that SetHeadingPos compares each cell against: HeadingFlag means
        /// another heading has started, and TailFlag closes this block.
        /// </summary>
        private const string HeadingFlag = "-9";
        private const string TailFlag = "-3";
        /// <summary>
        /// Last row SetHeadingPos will examine. If it finds no tail by then, the scan returns
        /// false.
        /// </summary>
        private const int MaxXLRowNum = 20000;

        /// <summary>
        /// Worksheet rows as passed to Excel's Cells, so 1-based once set.
        /// </summary>
        private int HeadingPos = 0;
        private int SubHeadingPos = 0;
        private int FirstContentPos = 0;
        private int TailPos = 0;

        internal LegacyJournalEntryRow()
        {
        }

        /// <summary>
        /// Sets the row directly, bypassing the scan; the returned object is always null.
        /// </summary>
        public object SetlFirstContentPos(int iRow)
        {
            object result = null;
            try
            {
                FirstContentPos = iRow;
                return result;
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        public object SetlTailPos(int iRow)
        {
            object result = null;
            try
            {
                TailPos = iRow;
                return result;
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        public object SetlHeadingPos(int iRow)
        {
            object result = null;
            try
            {
                HeadingPos = iRow;
                return result;
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        public object SetlSubHeadingPos(int iRow)
        {
            object result = null;
            try
            {
                SubHeadingPos = iRow;
                return result;
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        public int Head
        {
            get
            {
                try
                {
                    return HeadingPos;
                }
                catch (Exception exc)
                {
                    throw;
                }
            }
        }

        public int SubHead
        {
            get
            {
                try
                {
                    return SubHeadingPos;
                }
                catch (Exception exc)
                {
                    throw;
                }
            }
        }

        public int FirstContent
        {
            get
            {
                try
                {
                    return FirstContentPos;
                }
                catch (Exception exc)
                {
                    throw;
                }
            }
        }

        public int Tail
        {
            get
            {
                try
                {
                    return TailPos;
                }
                catch (Exception exc)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Moves the tail up one row. There is no lower bound, so repeated calls can take it to
        /// zero or below.
        /// </summary>
        public object DecreaseTail()
        {
            object result = null;
            try
            {
                TailPos = TailPos - 1;
                return result;
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        public object IncrementTail()
        {
            object result = null;
            try
            {
                TailPos = TailPos + 1;
                return result;
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        /// <summary>
        /// Sets only the sub-heading row and always returns false.
        /// </summary>
        public bool SetSubPos(int pos)
        {
            bool result = false;
            try
            {
                SubHeadingPos = pos;
                return result;
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        /// <summary>
        /// Records pos as the heading and scans the rows below it. Returns true only when a
        /// TailFlag row is reached. Hitting "-4", HeadingFlag or MaxXLRowNum first returns false.
        /// </summary>
        public bool SetHeadingPos(int pos)
        {
            bool result = false;
            try
            {
                // Cleared so a first-content row from an earlier call cannot survive a scan that
                // finds none. SubHeadingPos and TailPos are not cleared, so they keep old values
                // when not found.
                FirstContentPos = 0;

                result = true;
                // Scan state: 0 while seeking the sub-heading, 1 while seeking the first non-empty
                // row, 2 once both are found.
                int iSetting = 0;
                HeadingPos = pos;
                int i = pos + 1;
                while (true)
                {
                    if (i > MaxXLRowNum)
                    {
                        result = false;
                        break;
                    }

                    if (iSetting == 0)
                    {
                        object xlValue = ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[i, 1]).Value2;
                        string strVal = xlValue == null ? string.Empty : xlValue.ToString();
                        int xlVal = 0;
                        // Example: a cell holding "12" parses to 12 > 0 and marks the sub-heading.
                        // "0" or text fall through to the GUID test.
                        if (int.TryParse(strVal, out xlVal) && xlVal > 0)
                        {
                            SubHeadingPos = i;
                            iSetting = 1;
                        }
                        else
                        {
                            // Adds braces only where missing, so bare and already-braced text both
                            // reach IsValidGuid wrapped in braces and uppercased.
                            if (!strVal.StartsWith("{"))
                            { strVal = $"{{{strVal}"; }
                            if (!strVal.EndsWith("}"))
                            { strVal = $"{strVal}}}"; }

                            if (Galdalin.TrialBalance.Infrastructure.GlobalFunctions.IsValidGuid(strVal.ToUpper()))
                            {
                                SubHeadingPos = i;
                                iSetting = 1;
                            }
                        }
                    }
                    else
                    {
                        // Runs from the row after the sub-heading, because iSetting becomes 1 only
                        // after that row's check. If the tail marker is the next non-empty row, it
                        // is taken as FirstContentPos before the tail check below ends the scan.
                        if (iSetting == 1 && ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[i, 1]).get_Value(Type.Missing) != null)
                        {
                            FirstContentPos = i;
                            iSetting = 2;
                        }
                    }

                    // Marker checks run on every row after the state step, including the
                    // sub-heading row.
                    if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[i, 1]).get_Value(Type.Missing)) == "-4")
                    {
                        result = false;
                        break;
                    }

                    // Another heading before any tail leaves this block unterminated. Message 773
                    // shows the row number, and the button chosen is not used here.
                    if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[i, 1]).get_Value(Type.Missing)) == HeadingFlag)
                    {
                        result = false;
                        Galdalin.TrialBalance.Infrastructure.ErrorHandler.DisplayMessageBox(773, MsgBoxStyle.OkCancel, i.ToString(), string.Empty);
                        break;
                    }

                    // The only exit that keeps result true.
                    if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[i, 1]).get_Value(Type.Missing)) == TailFlag)
                    {
                        TailPos = i;
                        break;
                    }

                    i = i + 1;
                }
                return result;
            }
            catch (Exception exc)
            {
                throw;
            }
        }
    }
}
