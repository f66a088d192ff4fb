namespace Galdalin.CommonLibrary.Office.Excel
{
    using System;

    using PostSharp.Patterns.Diagnostics;

    using Microsoft.Office.Interop.Excel;

    /// <summary>
    /// Provide execute action and return result functionality under
    /// protected workbook context
    /// </summary>
    [Log]
    public static class ProtectedWorkbookWrapper
    {
        /// <summary>
        /// Execute protected action
        /// </summary>
        /// <param name="wb">Excel workbook</param>
        /// <param name="password">Workbook protection password</param>
        /// <param name="action">Action to perform</param>
        public static void Invoke(_Workbook wb, string password, Action action)
        {
            // Protection is lifted only when the workbook reports a password; otherwise the action
            // runs with the workbook unchanged.
            if(wb.HasPassword)
            {
                try
                {
                    // If Unprotect throws, the finally block still calls Protect before the
                    // exception propagates.
                    wb.Unprotect(password);

                    action();
                }
                finally
                {
                    // Protection is reapplied even when the action throws, with structure and
                    // windows left to Protect's defaults.
                    wb.Protect(password, Type.Missing, Type.Missing);
                }
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Execute protected action
        /// </summary>
        /// <typeparam name="T">Action returns type</typeparam>
        /// <param name="wb">Excel workbook</param>
        /// <param name="password">Workbook protection password</param>
        /// <param name="func">Action to perform</param>
        /// <param name="defaultResult">Default result</param>
        /// <returns>Workbook value</returns>
        public static T Invoke<T>(_Workbook wb, string password, Func<T> func, T defaultResult)
        {
            // defaultResult is never read; both branches return the function's result.
            if (wb.HasPassword)
            {
                try
                {
                    wb.Unprotect(password);

                    return func();
                }
                finally
                {
                    // Runs after func returns or throws, so the workbook is protected again before
                    // the caller sees the value or the exception.
                    wb.Protect(password, Type.Missing, Type.Missing);
                }
            }
            else
            {
                return func();
            }
        }
    }
}
