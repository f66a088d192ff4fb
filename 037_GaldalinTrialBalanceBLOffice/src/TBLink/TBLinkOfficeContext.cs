/*
 * Hands out reference-counted context objects that share one static cache, which maps each tag in
 * column A of a fund sheet to its row number. The cache is built on the first lookup from
 * whichever sheet is passed. Every context then reuses it until the last context is disposed,
 * which clears it.
 */
using Microsoft.Office.Interop.Excel;

using System;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Office.TBLink
{
    public class TBLinkOfficeContext : IDisposable
    {
        private static readonly object InstanceLock = new object();
        private static readonly object RefCountLock = new object();
        private static int RefCount
        {
            get
            {
                lock (RefCountLock)
                {
                    return _refCount;
                }
            }
            set
            {
                lock (RefCountLock)
                {
                    _refCount = value;
                }
            }
        }
        private static int _refCount = 0;
        /// <summary>
        /// Each read creates a new context and raises the count by one, so every read must be
        /// paired with exactly one Dispose of the returned object, for example through a using
        /// block.
        /// </summary>
        public static TBLinkOfficeContext Instance
        {
            get
            {
                lock (InstanceLock)
                {
                    RefCount++;
                    return new TBLinkOfficeContext();
                }
            }
        }
        private TBLinkOfficeContext()
        {
        }

        private static Dictionary<string, int> _fundSheetReportHeaderDefinitions;

        private bool _disposed = false;
        public void Dispose()
        {
            // The flag stops a second Dispose of the same object from lowering the shared count
            // again.
            if (!_disposed)
            {
                lock (InstanceLock)
                {
                    RefCount--;
                    if (RefCount == 0)
                    {
                        _fundSheetReportHeaderDefinitions = null;
                    }
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// Returns 0 when the tag is not cached, because TryGetValue leaves the out value at its
        /// default.
        /// </summary>
        public int GetFundSheetHeaderColumn(Microsoft.Office.Interop.Excel._Worksheet sheet, string columnTag)
        {
            GetFundSheetHeaderDefinitions(sheet).TryGetValue(columnTag, out var column);
            return column;
        }
        public Dictionary<string, int> GetFundSheetHeaderDefinitions(Microsoft.Office.Interop.Excel._Worksheet sheet)
        {
            if (_fundSheetReportHeaderDefinitions != null)
                return _fundSheetReportHeaderDefinitions;
            _fundSheetReportHeaderDefinitions = new Dictionary<string, int>();

            // Searching backward from A1 wraps around to the last used cell, so this gives the
            // last used row of the sheet.
            int maxRowCount = sheet.Cells.Find("*", sheet.Cells[1], System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, XlSearchDirection.xlPrevious).Row;

            // Example: if A1 to A3 hold X, Y and Z and A4 is empty, the cache becomes X→1, Y→2,
            // Z→3. The scan stops at the first empty cell or at the last used row, and a repeated
            // tag makes Add throw.
            for(int i = 1; i <= maxRowCount; i++)
            {
                string tag = sheet.Cells[i, "A"].Text;
                if (string.IsNullOrEmpty(tag))
                    break;
                _fundSheetReportHeaderDefinitions.Add(tag, i);
            }

            return _fundSheetReportHeaderDefinitions;
        }
    }
}
