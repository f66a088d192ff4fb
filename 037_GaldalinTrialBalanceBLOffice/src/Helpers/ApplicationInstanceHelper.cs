namespace Galdalin.TrialBalance.BL.Office.Helpers
{
    public static class ApplicationInstanceHelper
    {
        public static bool IsExcelApplication(object app)
        {
            return app is Microsoft.Office.Interop.Excel._Application;
        }

        public static bool IsWordApplication(object app)
        {
            return app is Microsoft.Office.Interop.Word._Application;
        }

        /// <summary>
        /// Returns an empty string for anything that is not a Word application, or when no document
        /// can be read.
        /// </summary>
        public static string GetActiveDocumentFullName(object app)
        {
            try
            {
                var wApp = app as Microsoft.Office.Interop.Word._Application;
                // The cast gives null for other objects, so non-Word hosts get an empty string,
                // not an exception.
                return wApp != null ? GetActiveDocumentFullName(wApp) : string.Empty;
            }
            // throw error while trying to access ActiveDocument
            // that is window was open but not includes any document
            catch { return string.Empty; }
        }

        public static string GetActiveDocumentFullName(Microsoft.Office.Interop.Word._Application wordApp)
        {
            // Any failure getting the document or its FullName gives an empty string, so callers
            // must treat empty as "no usable path".
            try { return Galdalin.CommonLibrary.Office.ExtensionFunctions_WordApplication.GetActiveDocumentSafely(wordApp).FullName; }
            // throw error while trying to access FullName
            // that is document wasn't save, thus returning empty string
            catch { return string.Empty; }
        }

        /// <summary>
        /// Returns an empty string for anything that is not an Excel application.
        /// </summary>
        public static string GetActiveWorkbookFullName(object app)
        {
            try
            {
                var xApp = app as Microsoft.Office.Interop.Excel._Application;
                return xApp != null ? GetActiveWorkbookFullName(xApp) : string.Empty;
            }
            // throw error while trying to access ActiveWorkbook
            // that is window was open but not includes any document
            catch { return string.Empty; }
        }

        public static string GetActiveWorkbookFullName(Microsoft.Office.Interop.Excel._Application excelApp)
        {
            try
            {
                var result = string.Empty;
                var activeDoc = excelApp.ActiveWorkbook;
                // ActiveWorkbook is null when Excel has no workbook open, and that case also
                // returns an empty string.
                if (activeDoc != null)
                {
                    result = Galdalin.CommonLibrary.Office.ExcelWorkbook.GetFullName(activeDoc);
                }

                return result;
            }
            // throw error while trying to access FullName
            // that is document wasn't save, thus returning empty string
            catch { return string.Empty; }
        }
    }
}
