/*
 * Wraps single Excel settings in scope objects: each ScopeState<T> subclass reads a setting in
 * CaptureState, writes it in ApplyState and names a fixed DefaultState. It then passes the value
 * wanted during the scope to the base class's Initialize, along with the result of
 * InitializeStateToRestoreOnDispose. Four classes work on the application (alerts, iterative
 * calculation, status bar, calculation mode) and one works on a single worksheet's protection.
 * ScopeExcelRestoreSelection instead records the current selection and reselects it from its
 * dispose action. Every constructor sets its Excel field before Initialize, because both state
 * methods read through that field.
 */
using System;

namespace Galdalin.CommonLibrary.Office.Excel
{
    using Excel = Microsoft.Office.Interop.Excel;

    /// <summary> Controls application.DisplayAlerts within scope. </summary>
    public class ScopeExcelDisplayAlerts : ScopeState<bool>
    {
        private readonly Excel._Application _excelApp;

        public ScopeExcelDisplayAlerts(Excel._Application excelApp, bool stateDuringScope, ScopeStateRestoreBehavior behavior = ScopeStateRestoreBehavior.DefaultState)
            : base(behavior)
        {
            try {
                // Assigned first, because the InitializeStateToRestoreOnDispose() argument on the
                // next line is evaluated before Initialize runs and reaches Excel through this
                // field.
                _excelApp = excelApp;
                Initialize(stateDuringScope, InitializeStateToRestoreOnDispose());
            } catch (Exception e) {
                throw;
            }
        }

        /// <summary>
        /// Fixed at true whatever Excel currently shows; CaptureState is the member that reads the
        /// live value.
        /// </summary>
        public sealed override bool DefaultState
        {
            get {
                try {
                    return true;
                } catch (Exception e) {
                    throw;
                }
            }
        }

        public sealed override bool CaptureState()
        {
            try {
                return _excelApp.DisplayAlerts;
            } catch (Exception e) {
                throw;
            }
        }

        public sealed override bool ApplyState(bool state)
        {
            try {
                // Writes only when the live value differs, and returns the requested state either
                // way. For example, ApplyState(false) with alerts already off returns false
                // without writing to Excel.
                if (_excelApp.DisplayAlerts != state)
                {
                    _excelApp.DisplayAlerts = state;
                }
                return state;
            } catch (Exception e) {
                throw;
            }
        }
    }

    /// <summary> Controls application.Iteration within scope. </summary>
    public class ScopeExcelIteration : ScopeState<bool>
    {
        private readonly Excel._Application _excelApp;

        /// <summary>
        /// Unless the caller passes true, stateDuringScope defaults to false, which turns iterative
        /// calculation off for the scope.
        /// </summary>
        public ScopeExcelIteration(Excel._Application excelApp, bool stateDuringScope = false, ScopeStateRestoreBehavior behavior = ScopeStateRestoreBehavior.DefaultState)
            : base(behavior)
        {
            try {
                _excelApp = excelApp;
                Initialize(stateDuringScope, InitializeStateToRestoreOnDispose());
            } catch (Exception e) {
                throw;
            }
        }

        public sealed override bool DefaultState
        {
            get {
                try {
                    return true;
                } catch (Exception e) {
                    throw;
                }
            }
        }

        public sealed override bool CaptureState()
        {
            try {
                return _excelApp.Iteration;
            } catch (Exception e) {
                throw;
            }
        }

        public sealed override bool ApplyState(bool state)
        {
            try {
                // Same compare-then-write pattern as the alerts class: one COM read, a write only
                // on change, and the requested value returned.
                if (_excelApp.Iteration != state)
                {
                    _excelApp.Iteration = state;
                }
                return state;
            } catch (Exception e) {
                throw;
            }
        }
    }

    public class ScopeExcelRestoreSelection : ScopeAction
    {
        private readonly Excel.Range _selectionToRestore;

        public ScopeExcelRestoreSelection(Excel._Application excel)
        {
            try {
                // The "as" cast yields null when the selection is not a Range, such as a selected
                // chart or shape. In that case RestoreSelection does nothing. The Range object
                // itself is kept, so the same cells are reselected even if the user moves
                // elsewhere.
                _selectionToRestore = excel.Selection as Excel.Range;
                // Registered as the base class's ActionOnDispose, so the reselect is deferred
                // rather than run here.
                ActionOnDispose = RestoreSelection;
            } catch (Exception e) {
                throw;
            }
        }

        private void RestoreSelection()
        {
            try {
                if (_selectionToRestore != null) {
                    // Range.Select fails if the range's sheet is not active when this runs, and
                    // that exception propagates to the caller.
                    _selectionToRestore.Select();
                }
            } catch (Exception e) {
                throw;
            }
        }
    }

    /// <summary> Controls worksheet protection within scope. </summary>
    public class ScopeExcelWorksheetProtection : ScopeState<bool>
    {
        private readonly Excel._Worksheet _worksheet;
        /// <summary>
        /// Used for both Protect and Unprotect; a null or empty value means the sheet is handled
        /// without a password.
        /// </summary>
        private readonly string _password;

        public ScopeExcelWorksheetProtection(Excel._Worksheet worksheet, string password)
            : base(ScopeStateRestoreBehavior.OnDispose)
        {
            try {
                _worksheet = worksheet;
                _password = password;
                // False is the state during the scope, so ApplyState(false) is what unprotects the
                // sheet while the scope is open.
                Initialize(false, InitializeStateToRestoreOnDispose());
            } catch (Exception e) {
                throw;
            }
        }

        public sealed override bool DefaultState
        {
            get {
                try {
                    return false;
                } catch (Exception e) {
                    throw;
                }
            }
        }

        public sealed override bool CaptureState()
        {
            try {
                // Only the ProtectContents flag is read, so a sheet protected with contents
                // protection off reads as false.
                return _worksheet.ProtectContents;
            } catch (Exception e) {
                throw;
            }
        }

        public sealed override bool ApplyState(bool state)
        {
            try {
                if (_worksheet.ProtectContents != state) {
                    if (state) {
                        _worksheet.EnableOutlining = true; // Allows groups to be expanded and collapsed on the protected worksheet.

                        // With no password, every argument is passed as Type.Missing, which
                        // protects the sheet without a password.
                        if (string.IsNullOrEmpty(_password)) {
                            // Protect takes sixteen positional COM parameters, and each
                            // Type.Missing leaves Excel's default for that slot.
                            _worksheet.Protect(
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing);
                        }
                        else {
                            _worksheet.Protect(
                                _password,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing,
                                Type.Missing);
                        }
                        
                    }
                    else if (string.IsNullOrEmpty(_password)) {
                        // Unprotect with Type.Missing suits a sheet that has no password; on a
                        // sheet that has one, Excel raises a COM error.
                        _worksheet.Unprotect(Type.Missing);
                    }
                    else {
                        _worksheet.Unprotect(_password);
                    }

                }

                return state;
            } catch (Exception e) {
                throw;
            }
        }
    }

    /// <summary> Controls application.DisplayStatusBar within scope. </summary>
    public class ScopeExcelStatusBar : ScopeState<bool>
    {
        private readonly Excel._Application _excelApp;

        /// <summary>
        /// Unless the caller passes true, stateDuringScope defaults to false, which hides the
        /// status bar for the scope.
        /// </summary>
        public ScopeExcelStatusBar(Excel._Application excel, bool stateDuringScope = false, ScopeStateRestoreBehavior behavior = ScopeStateRestoreBehavior.DefaultState)
            : base(behavior)
        {
            try {
                _excelApp = excel;
                Initialize(stateDuringScope, InitializeStateToRestoreOnDispose());
            } catch (Exception e) {
                throw;
            }
        }

        public sealed override bool DefaultState
        {
            get {
                try {
                    return true;
                } catch (Exception e) {
                    throw;
                }
            }
        }

        public sealed override bool CaptureState()
        {
            try {
                return _excelApp.DisplayStatusBar;
            } catch (Exception e) {
                throw;
            }
        }

        public sealed override bool ApplyState(bool state)
        {
            try {
                if (_excelApp.DisplayStatusBar != state)
                {
                    _excelApp.DisplayStatusBar = state;
                }
                return state;
            } catch (Exception e) {
                throw;
            }
        }
    }

    /// <summary> Controls application.Calculation within scope. </summary>
    public class ScopeExcelCalculation : ScopeState<int>
    {
        private readonly Excel._Application _excelApp;

        /// <summary>
        /// The XlCalculation enum is stored as int because the base is ScopeState&lt;int&gt;; it
        /// defaults to manual calculation for the scope.
        /// </summary>
        public ScopeExcelCalculation(Excel._Application excel, Excel.XlCalculation stateDuringScope = Excel.XlCalculation.xlCalculationManual, ScopeStateRestoreBehavior behavior = ScopeStateRestoreBehavior.DefaultState)
            : base(behavior)
        {
            try {
                _excelApp = excel;
                Initialize((int)stateDuringScope, InitializeStateToRestoreOnDispose());
            } catch (Exception e) {
                throw;
            }
        }

        public sealed override int DefaultState
        {
            get {
                try {
                    // Automatic calculation, cast to int so it can be compared with captured and
                    // applied values.
                    return (int)Excel.XlCalculation.xlCalculationAutomatic;
                } catch (Exception e) {
                    throw;
                }
            }
        }

        public sealed override int CaptureState()
        {
            try {
                return (int)_excelApp.Calculation;
            } catch (Exception e) {
                throw;
            }
        }

        public sealed override int ApplyState(int state)
        {
            try {
                if ((int)_excelApp.Calculation != state)
                {
                    // Cast back to the enum for the COM setter. For example,
                    // (int)xlCalculationManual applied while Excel is automatic switches it to
                    // manual and returns the same int.
                    _excelApp.Calculation = (Excel.XlCalculation)state;
                }
                return state;
            } catch (Exception e) {
                throw;
            }
        }
    }
}
