/*
 * Forwards each COM call unchanged to the static OLEX method of the same name. OLEX has no access
 * modifier and is therefore internal, so this class is the public route to it. The Guid attribute
 * fixes the class identifier that COM clients create it by, and ComDefaultInterface makes
 * IUtilities the interface they call through. Each ref string sError is both read and written, so
 * the caller receives the error text.
 */
using System;
using System.Runtime.InteropServices;
using PostSharp.Aspects;
using Galdalin.CommonLibrary;

namespace CommonLib
{
	/// <summary>
	/// COM-Exposed implementation of a COM-Interface for interaction between VBScript and C#
	/// </summary>
	[Guid("595CEAE1-2E58-452d-85EA-91257B60FFA5")]
	[ComDefaultInterface(typeof(IUtilities))]
	public class Utilities : IUtilities
	{
     /* OLELinkCleanupForFile */
        public bool OLELinkCleanupForFile(string sFileName, string sTargetPath, ref string sError)
        {
            bool bResult;
            try
            {
                // An exception reaching this catch was already handed to CatchAllExceptionHandler
                // by OLEX before being rethrown, so the handler receives it again here.
                bResult = OLEX.OLELinkCleanupForFile(sFileName, sTargetPath, ref sError);
                return bResult;
            }
            catch (Exception ex)
            {
                /* Ensure that the exception has been handed over to the CatchAllExceptionHandler */
                MethodExecutionArgs mea = new MethodExecutionArgs(null, null);
                mea.Exception = ex;
                new CatchAllExceptionHandler().OnException(mea);
                throw;
            }
        }

        /* OLELinkCleanupForFiles */
        public bool OLELinkCleanupForFiles(string sFileList, string sTargetPath, ref string sError)
        {
            bool bResult;
            try
            {
                // OLEX splits the list on '|'; an empty string counts as one missing file and
                // returns false.
                bResult = OLEX.OLELinkCleanupForFiles(sFileList, sTargetPath, ref sError);
                return bResult;
            }
            catch (Exception ex)
            {
                /* Ensure that the exception has been handed over to the CatchAllExceptionHandler */
                MethodExecutionArgs mea = new MethodExecutionArgs(null, null);
                mea.Exception = ex;
                new CatchAllExceptionHandler().OnException(mea);
                throw;
            }
        }

        /* OLELinkCleanupWithFilterForBinder */
        public bool OLELinkCleanupWithFilterForBinder(string sBinderPath, string sExtensionFilter, ref string sError)
        {
            bool bResult;
            try
            {
                // sExtensionFilter takes extensions without dots separated by '|', such as
                // docx|xlsx; a null or empty filter or path returns false.
                bResult = OLEX.OLELinkCleanupWithFilterForBinder(sBinderPath, sExtensionFilter, ref sError);
                return bResult;
            }
            catch (Exception ex)
            {
                /* Ensure that the exception has been handed over to the CatchAllExceptionHandler */
                MethodExecutionArgs mea = new MethodExecutionArgs(null, null);
                mea.Exception = ex;
                new CatchAllExceptionHandler().OnException(mea);
                throw;
            }
        }

        /* OLELinkCleanup2007WordExcelForBinder */
        public bool OLELinkCleanup2007WordExcelForBinder(string sBinderPath, ref string sError)
        {
            bool bResult;
            try
            {
                // Covers docx, docm, dotx, dotm, xlsx, xlsm, xltx and xltm files at the top level
                // of the binder folder.
                bResult = OLEX.OLELinkCleanup2007WordExcelForBinder(sBinderPath, ref sError);
                return bResult;
            }
            catch (Exception ex)
            {
                /* Ensure that the exception has been handed over to the CatchAllExceptionHandler */
                MethodExecutionArgs mea = new MethodExecutionArgs(null, null);
                mea.Exception = ex;
                new CatchAllExceptionHandler().OnException(mea);
                throw;
            }
        }

        /* OLELinkCleanup2007WordForBinder */
        public bool OLELinkCleanup2007WordForBinder(string sBinderPath, ref string sError)
        {
            bool bResult;
            try
            {
                // Covers docx, docm, dotx and dotm files at the top level of the binder folder.
                bResult = OLEX.OLELinkCleanup2007WordForBinder(sBinderPath, ref sError);
                return bResult;
            }
            catch (Exception ex)
            {
                /* Ensure that the exception has been handed over to the CatchAllExceptionHandler */
                MethodExecutionArgs mea = new MethodExecutionArgs(null, null);
                mea.Exception = ex;
                new CatchAllExceptionHandler().OnException(mea);
                throw;
            }
        }

        /* OLELinkCleanup2007ExcelForBinder */
        public bool OLELinkCleanup2007ExcelForBinder(string sBinderPath, ref string sError)
        {
            bool bResult;
            try
            {
                // Covers xlsx, xlsm, xltx and xltm files at the top level of the binder folder.
                bResult = OLEX.OLELinkCleanup2007ExcelForBinder(sBinderPath, ref sError);
                return bResult;
            }
            catch (Exception ex)
            {
                /* Ensure that the exception has been handed over to the CatchAllExceptionHandler */
                MethodExecutionArgs mea = new MethodExecutionArgs(null, null);
                mea.Exception = ex;
                new CatchAllExceptionHandler().OnException(mea);
                throw;
            }
        }
	}
}
