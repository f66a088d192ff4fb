namespace Galdalin.CommonLibrary.Office.Excel
{
    using PostSharp.Patterns.Diagnostics;

    using Microsoft.Office.Interop.Excel;

    /// <summary>
    /// Monitor the application ScreenUpdating mode
    /// </summary>
    [Log]
    public class ScopeExcelScreenUpdating : ScopeState<bool>
    {
        /// <summary>
        /// Excel application object
        /// </summary>
        private readonly _Application _excelApp;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="excelApp">Excel application object</param>
        /// <param name="stateDuringScope">Excel application ScreenUpdating during scope</param>
        /// <param name="behavior">Scope state restore behavior</param>
        public ScopeExcelScreenUpdating(
            _Application excelApp, 
            bool stateDuringScope = false,
            ScopeStateRestoreBehavior behavior = ScopeStateRestoreBehavior.OnDispose)
            : base(behavior)
        {
            _excelApp = excelApp;
            // The application object must be stored before Initialize, which captures the current
            // ScreenUpdating value through it.
            this.Initialize(stateDuringScope, this.InitializeStateToRestoreOnDispose());
        }

        /// <summary>
        /// Default application ScreenUpdating
        /// </summary>
        public override sealed bool DefaultState
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Capture application ScreenUpdating mode
        /// </summary>
        /// <returns>Application ScreenUpdating state</returns>
        public override sealed bool CaptureState()
        {
            return _excelApp.ScreenUpdating;
        }

        /// <summary>
        /// Apply application ScreenUpdating state
        /// </summary>
        /// <param name="state">Application ScreenUpdating state</param>
        /// <returns>Applied application ScreenUpdating state</returns>
        public override sealed bool ApplyState(bool state)
        {
            // Setting ScreenUpdating only when it differs skips a redundant interop write.
            if(_excelApp.ScreenUpdating != state)
            {
                _excelApp.ScreenUpdating = state;
            }

            // Returns the requested state rather than rereading the application, whatever the
            // previous value was.
            return state;
        }
    }
}
