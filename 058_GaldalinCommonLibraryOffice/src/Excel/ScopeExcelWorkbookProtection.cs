namespace Galdalin.CommonLibrary.Office.Excel
{
    using System;

    using PostSharp.Patterns.Diagnostics;

    using Microsoft.Office.Interop.Excel;

    /// <summary>
    /// Monitor the worksheet structure protection of a workbook
    /// </summary>
    [Log]
    public class ScopeExcelWorkbookProtection : ScopeState<bool>
    {
        /// <summary>
        /// Excel workbook object
        /// </summary>
        private readonly _Workbook _workbook;

        /// <summary>
        /// Workbook password
        /// </summary>
        private readonly string _password;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="workbook">Excel Workbook object</param>
        /// <param name="password">Workbook password</param>
        public ScopeExcelWorkbookProtection(_Workbook workbook, string password)
            : base(ScopeStateRestoreBehavior.OnDispose)
        {
            _workbook = workbook;
            _password = password;
            // Structure protection is lifted for the scope and the captured value is put back on
            // dispose; the restore behavior is fixed to OnDispose.
            this.Initialize(false, this.InitializeStateToRestoreOnDispose());
        }

        /// <summary>
        /// Default workbook structure protection state
        /// </summary>
        public override sealed bool DefaultState
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Capture workbook structure protection
        /// </summary>
        /// <returns>Worksheet structure protection state</returns>
        public override sealed bool CaptureState()
        {
            return _workbook.ProtectStructure;
        }

        /// <summary>
        /// Apply workbook structure protection state
        /// </summary>
        /// <param name="state">Worksheet structure protection state</param>
        /// <returns>Applied workbook structure protection state</returns>
        public override sealed bool ApplyState(bool state)
        {
            // No protect or unprotect call is made when the structure flag already matches, so an
            // unprotected workbook is never protected by applying false.
            if(_workbook.ProtectStructure != state)
            {
                if(state)
                {
                    // A null or empty password is passed as Missing so the workbook is protected
                    // without a password instead of with an empty one.
                    if(String.IsNullOrEmpty(_password))
                    {
                        _workbook.Protect(
                            System.Type.Missing,    /* Password */
                            System.Type.Missing,    /* Structure */
                            System.Type.Missing);   /* Windows */
                    }
                    else
                    {
                        _workbook.Protect(
                            _password,              /* Password */
                            System.Type.Missing,    /* Structure */
                            System.Type.Missing);   /* Windows */
                    }
                }
                else
                {
                    // Unprotecting uses the same null-or-empty rule as protecting, so a scope with
                    // no password only unlocks a workbook protected without one.
                    if(String.IsNullOrEmpty(_password))
                    {
                        _workbook.Unprotect(
                            System.Type.Missing);   /* Password */
                    }
                    else
                    {
                        _workbook.Unprotect(
                            _password);
                    }
                }
            }

            // The requested state is returned, not the workbook flag read back after the call.
            return state;
        }
    }
}
