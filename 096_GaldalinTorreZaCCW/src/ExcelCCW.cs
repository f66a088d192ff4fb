/*
 * Excel-side wrapper that binds a workbook to the shared CCW forwarding logic. The base
 * constructor stores the forwarder first. This constructor then keeps the workbook and, for a
 * non-null one, calls SetCachedObjectInExcelVBA, whose body only opens and closes a timer.
 * Construction errors are traced and rethrown, and Dispose(bool) just marks the object disposed.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using Galdalin.TorreZa.CCW.Helper.Resources;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.CCW
{
    [Guid("8E8C41E9-6E8D-4383-A99E-C0D57D662E11")]    
    public class ExcelCCW : CCW
    {//Design pattern takem from http://www.codeproject.com/dotnet/DisposePattern.asp
        #region Member Variables

        /// <summary>
        /// Held for the wrapper's whole lifetime; disposal neither releases nor clears it.
        /// </summary>
        private Excel.Workbook m_excelInteropWorkbook = null;

        #endregion

        #region Constructor and destructor
        public ExcelCCW(Excel.Workbook excelInteropWorkbook, ITorreZaCCW objTorreZaCCW)
            : base(objTorreZaCCW)
        {
            using (FunctionTimer funcTiming = new FunctionTimer())
            {
                try
                {
                    m_excelInteropWorkbook = excelInteropWorkbook;
                    if (m_excelInteropWorkbook != null)
                    {
                        SetCachedObjectInExcelVBA();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Rethrowing makes construction fail for the caller, unlike the base
                    // forwarding methods, which swallow their errors.
                    throw;
                }
            }
        }
        #endregion

        #region IDisposable Members
        override protected void Dispose(bool bIgnored)
        {
            using (FunctionTimer funcTiming = new FunctionTimer())
            {
                try
                {
                    // Only the first call changes the flag; later calls find it already set and do
                    // nothing.
                    if (!m_bDisposed)
                    {
						m_bDisposed = true;
					}
                }
                catch(Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #endregion

        #region Public methods
        private void SetCachedObjectInExcelVBA()
        {
            using (FunctionTimer funcTiming = new FunctionTimer())
            {
            }
        }
       
        /// <summary>
        /// removes the CCW object from Excel environment
        /// </summary>
        [System.Obsolete("As of 3/17/2007, we release CCW during ThisWorkbook_Shutdown, when it is too late to run a macro")]
        private void RemoveCachedObjectFromExcelVBA()
        {
            using (FunctionTimer funcTiming = new FunctionTimer())
            {
            }
        }
        #endregion
    }    
}
