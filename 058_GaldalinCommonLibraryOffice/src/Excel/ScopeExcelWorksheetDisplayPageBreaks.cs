namespace Galdalin.CommonLibrary.Office.Excel
{
    using PostSharp.Patterns.Diagnostics;

    using Microsoft.Office.Interop.Excel;

    /// <summary>
    /// Monitor the DisplayPageBreaks mode of an Excel worksheet
    /// </summary>
    [Log]
    public class ScopeExcelWorksheetDisplayPageBreaks : ScopeState<bool>
    {
        /// <summary>
        /// Excel worksheet object
        /// </summary>
        private readonly _Worksheet _worksheet;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="worksheet">Excel worksheet object</param>
        /// <param name="stateDuringScope">DisplayPageBreaks during scope</param>
        /// <param name="behavior">Scope state restore behavior</param>
        public ScopeExcelWorksheetDisplayPageBreaks(
            _Worksheet worksheet,
            bool stateDuringScope = false,
            ScopeStateRestoreBehavior behavior = ScopeStateRestoreBehavior.OnDispose)
            : base(behavior)
        {
            // The worksheet may be null; capture and apply both treat that case as a no-op.
            _worksheet = worksheet;
            this.Initialize(stateDuringScope, this.InitializeStateToRestoreOnDispose());
        }

        /// <summary>
        /// Default worksheet DisplayPageBreaks state
        /// </summary>
        public override sealed bool DefaultState
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Capture worksheet DisplayPageBreaks mode
        /// </summary>
        /// <returns>DisplayPageBreaks state</returns>
        public override sealed bool CaptureState()
        {
            if(_worksheet != null)
            {
                // A null worksheet reports false, matching DefaultState.
                return _worksheet.DisplayPageBreaks;
            }
            return false;
        }

        /// <summary>
        /// Apply worksheet DisplayPageBreaks state
        /// </summary>
        /// <param name="state">Worksheet DisplayPageBreaks state</param>
        /// <returns>Applied worksheet DisplayPageBreaks state</returns>
        public override sealed bool ApplyState(bool state)
        {
            // Skips the write when the worksheet is null or the value already matches.
            if((_worksheet != null) && (_worksheet.DisplayPageBreaks != state))
            {
                _worksheet.DisplayPageBreaks = state;
            }

            return state;
        }
    }
}
