/*
 * Reads import metadata from a trial-balance workbook's custom document properties, and
 * temporarily lifts and restores sheet and workbook protection. The import helper picks a property
 * reader by file format. ExcelProtection keeps the worksheet, password and protection status from
 * UnprotectSheet in instance fields, and ReprotectSheet consumes them. Both calls must therefore
 * go to the same instance, in that order. The static workbook and worksheet methods keep no state
 * and use a fixed password, or none for enhanced reports.
 */
using Microsoft.Office.Interop.Excel;
using PostSharp.Serialization;
using System;
using PostSharp.Aspects;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Office.Common;

namespace Galdalin.TrialBalance.BL.Office.Excel
{
    public class ExcelImportHelper
    {
        /// <summary>
        /// targetBinderGuid is passed by value, so the caller sees it only through the return
        /// value, while the other two results come back through ref. When nothing is found, the
        /// caller's input values come back unchanged.
        /// </summary>
        public static string GetImportPropertiesFromTbWorkbookFile(string tbFile, string targetBinderGuid, ref string targetTrialBalanceGuid, ref string importDateTime)
        {
            if (FileExtensionHelper.IsOfficeOpenXml(tbFile)) {
                #region TB en .xlsx et extention 2010
                // Open XML files are read through CdpHelper. Keys other than the three below are
                // ignored, and if a key repeats, its last value wins.
                var customProperties = CdpHelper.GetCustomDocumentProperties(tbFile);
                if (customProperties != null) {
                    //Get GUID Binder
                    //Get GUID ParentTB
                    //Get Date d'import
                    foreach (var documentProperty in customProperties) {
                        switch (documentProperty.Key) {
                            case "ImportTB_DestBinderGUID":
                                targetBinderGuid = Convert.ToString(documentProperty.Value);
                                break;
                            case "ImportTB_DestTBGUID":
                                targetTrialBalanceGuid = Convert.ToString(documentProperty.Value);
                                break;
                            case "ImportTB_ImportDate":
                                importDateTime = Convert.ToString(documentProperty.Value);
                                break;
                        }
                    }
                }
                #endregion
            }
            else
            {
                //on fait appel à DSOFile pour récupérer les étendues
                DSOFile.OleDocumentProperties eligibleCustomProperties = null;
                try
                {
                    eligibleCustomProperties = new DSOFile.OleDocumentProperties();
                    // The file is opened read-only, so reading properties never takes a write
                    // lock.
                    eligibleCustomProperties.Open(tbFile, true, DSOFile.dsoFileOpenOptions.dsoOptionOpenReadOnlyIfNoWriteAccess);
                    targetBinderGuid = Convert.ToString(eligibleCustomProperties.CustomProperties["ImportTB_DestBinderGUID"].Value);
                    targetTrialBalanceGuid = Convert.ToString(eligibleCustomProperties.CustomProperties["ImportTB_DestTBGUID"].Value);
                    
                    // The import date is read only when both GUID strings are non-null.
                    if (targetBinderGuid != null && targetTrialBalanceGuid != null)
                    {
                        importDateTime = Convert.ToString(eligibleCustomProperties.CustomProperties["ImportTB_ImportDate"].Value);
                    }
                }
                finally
                {
                    if (eligibleCustomProperties != null)
                    {
                        // Close(false) releases the file without saving. Because it runs in
                        // finally, the handle is freed even when a property lookup throws.
                        eligibleCustomProperties.Close(false);
                    }
                }
            }

            return targetBinderGuid;
        }
    }
    public class ExcelProtection
    {
        Microsoft.Office.Interop.Excel._Worksheet _worksheet;
        string _password = string.Empty;
        ProtectionStatus _protectionStatus;

        /// <summary>
        /// The status starts as NotProtected and becomes ProtectedCannotUnprotect once the sheet is
        /// found protected. Example with checkLockedCell true and an unlocked active cell: the
        /// status goes to ProtectedCannotUnprotect, then NotProtected, then TemporarilyUnprotected
        /// if a password is found and Unprotect succeeds. If the active cell is locked, the method
        /// returns ProtectedCannotUnprotect without trying the password.
        /// </summary>
        public ProtectionStatus UnprotectSheet(Microsoft.Office.Interop.Excel._Worksheet worksheet, bool isEnhancedReport, bool checkLockedCell = true)
        {
            try
            {
                _protectionStatus = ProtectionStatus.NotProtected;

                _worksheet = worksheet;

                if (_worksheet != null && _worksheet.ProtectContents)
                {
                    _protectionStatus = ProtectionStatus.ProtectedCannotUnprotect;

                    if (checkLockedCell)
                    {
                        if (!_worksheet.Application.ActiveCell.Locked)
                        {
                            _protectionStatus = ProtectionStatus.NotProtected;
                        }
                        else
                        {
                            return _protectionStatus;
                        }
                    }

                    Microsoft.Office.Interop.Excel._Workbook workbook = _worksheet.Parent;
                    // The password is also kept in _password, because ReprotectSheet needs the
                    // same value later.
                    _password = GetPassword(workbook, isEnhancedReport);

                    if (!string.IsNullOrEmpty(_password))
                    {
                        // Only a successful run of the lambda yields TemporarilyUnprotected. The
                        // current status is passed to Ignore alongside it.
                        _protectionStatus = Galdalin.CommonLibrary.ExceptionDiscard.Ignore(
                            () => { 
                                    _worksheet.Unprotect(_password);
                                    return ProtectionStatus.TemporarilyUnprotected; 
                            }, 
                            _protectionStatus);
                    }
                }

                return _protectionStatus;
            }
            catch
            {
                throw; //erreur de protection non gérée plus loin
            }
        }

        /// <summary>
        /// Enhanced reports use a fixed password. Other workbooks read the PRF custom property,
        /// with an empty default. An empty value gives null, which makes UnprotectSheet skip
        /// unprotecting. A non-empty value is turned into the password by ProtectedFilesUtility.
        /// </summary>
        static string GetPassword(Microsoft.Office.Interop.Excel._Workbook workbook, bool isEnhancedReport)
        {
            if (isEnhancedReport)
            {
                return "NoSystem"; // EnhancedReport
            }

            var cdp = InteropCDPHelper.GetCdpAsString(workbook, "PRF","");
            if (string.IsNullOrEmpty(cdp))
            {
                return null;
            }

            return ProtectedFilesUtility.GetPassword(cdp);
        }

        /// <summary>
        /// With no argument, the worksheet stored by UnprotectSheet is used. Reprotection happens
        /// only if this instance unprotected the sheet and the sheet is still unprotected, so a
        /// sheet already protected elsewhere is left alone.
        /// </summary>
        public void ReprotectSheet([System.Runtime.InteropServices.Optional] Microsoft.Office.Interop.Excel._Worksheet workSheet)
        {
            try
            {
                if (workSheet == null) {workSheet = _worksheet;}

                if (_protectionStatus == ProtectionStatus.TemporarilyUnprotected && workSheet != null && !workSheet.ProtectContents )
                {
                    Microsoft.Office.Interop.Excel._Workbook workbook = workSheet.Parent;

                    if (Helpers.EnhancedReportHelper.IsEnhancedReport(workbook))
                    {
                        // Trial-balance tabs of an enhanced report are protected with
                        // UserInterfaceOnly false and cell formatting disallowed, while column
                        // formatting stays allowed.
                        if (Galdalin.TrialBalance.BL.Helpers.WorkpaperTypeHelper.IsTrialBalance(Galdalin.TrialBalance.BL.Helpers.WorkpaperTypeHelper.GetWorkpaperType(ExcelWorkbook.GetFullName(workbook))))
                        {
                            workSheet.EnableOutlining = true;
                            workSheet.Protect(_password,false, Type.Missing, Type.Missing, false, false, true, Type.Missing, Type.Missing, Type.Missing, false, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        }
                        else
                        {
                            // fonctionne pour les autres onglets dans le document EnhancedReport
                            workSheet.EnableOutlining = true;
                            // Here UserInterfaceOnly is true and formatting of cells, columns and
                            // rows is allowed.
                            workSheet.Protect(_password, false, Type.Missing, Type.Missing, true, true, true, true, Type.Missing, Type.Missing, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        }
                    }
                    else
                    {
                        // Non-enhanced workbooks are protected with the password only, leaving
                        // every other option at Excel's default.
                        workSheet.EnableOutlining = true;
                        workSheet.Protect(_password, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    }
                }

                // The status and password are cleared whether or not the sheet was reprotected, so
                // a second call does nothing until UnprotectSheet runs again.
                _protectionStatus = ProtectionStatus.NotProtected;
                _password = "";
            }
            catch
            {
                throw;//erreur de protection non gérée plus loin
            }
        }

        /// <summary>
        /// Only trial balances and LS reports get structure protection. A null Workpaper does
        /// nothing.
        /// </summary>
        public static void ProtectWorkbookIfNeeded(ICommandContextExcel commandContext)
        {
            if (commandContext.Workpaper != null)
            {
                if (commandContext.Workpaper.IsTrialBalance || commandContext.Workpaper.IsLSReport)
                {
                    ProtectWorkbook(commandContext);
                }
            }
        }

        public static void ProtectWorkbook(ICommandContextExcel commandContext)
        {
            // The check keeps an already protected structure as it is. Enhanced reports are
            // protected without a password, and others with the fixed password.
            if (!commandContext.Workbook.ProtectStructure)
            {
                if (commandContext.IsEnhancedReport)
                {
                    commandContext.Workbook.Protect(Type.Missing, Type.Missing, Type.Missing); // EnhancedReport
                }
                else
                {
                    commandContext.Workbook.Protect("NoSystem", Type.Missing, Type.Missing);
                }
            }
        }

        public static void UnprotectWorkbook(ICommandContextExcel commandContext)
        {
            // This mirrors ProtectWorkbook, so the password used here must match the one used to
            // protect.
            if (commandContext.Workbook.ProtectStructure)
            {
                if (commandContext.IsEnhancedReport)
                {
                    commandContext.Workbook.Unprotect(Type.Missing); // EnhancedReport
                }
                else
                {
                    commandContext.Workbook.Unprotect("NoSystem");
                }
            }
        }

        /// <summary>
        /// Returns false only for a null Workbook. It returns true even when the structure was not
        /// protected.
        /// </summary>
        public static bool UnprotectWorkbookIfNeeded(ICommandContextExcel commandContext)
        {
            try
            {
                if (commandContext.Workbook == null)
                {
                    return false;
                }

                UnprotectWorkbook(commandContext);

                return true;
            }
            catch
            {
                throw; //erreur de protection non gérée plus loin
            }
        }

        public static bool UnprotectWorksheetIfNeeded(Microsoft.Office.Interop.Excel._Workbook workbook, bool unprotectAllSheets = true)
        {
            try { 
            if (!unprotectAllSheets)
            {
                // Only the active sheet is handled, and only when it is a worksheet, so chart
                // sheets are skipped.
                if (workbook.ActiveSheet.Type == (int)XlSheetType.xlWorksheet)
                {
                    ((Microsoft.Office.Interop.Excel._Worksheet)workbook.ActiveSheet).Unprotect("NoSystem");
                }
            }
            else
            {
                // Every worksheet is unprotected with the fixed password. The method returns true
                // whenever no exception escapes.
                foreach (Microsoft.Office.Interop.Excel._Worksheet ws in workbook.Worksheets)
                {
                        ws.Unprotect("NoSystem");
                }
            }

            return true;
            }
            catch
            {
                throw; //erreur de protection non gérée plus loin
            }
        }
    }
}
