namespace Galdalin.CommonLibrary.Office.Excel
{
    using PostSharp.Patterns.Diagnostics;

    using Microsoft.Office.Interop.Excel;

    /// <summary>
    /// Monitor the application EnableEvents mode
    /// </summary>
    [Log]
    public class ScopeExcelEnableEvents : ScopeState<bool>
    {
        /// <summary>
        /// Excel application object
        /// </summary>
        private readonly _Application _excelApp;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="excelApp">Excel application object</param>
        /// <param name="stateDuringScope">Excel application events mode during scope</param>
        /// <param name="behavior">Scope state restore behavior</param>
        public ScopeExcelEnableEvents(
            _Application excelApp, 
            bool stateDuringScope = false,
            ScopeStateRestoreBehavior behavior = ScopeStateRestoreBehavior.OnDispose)
            : base(behavior)
        {
            _excelApp = excelApp;
            // The field is set before Initialize because capturing and applying state read the
            // application object; reversing the order would dereference a null field.
            this.Initialize(stateDuringScope, this.InitializeStateToRestoreOnDispose());
        }

        /// <summary>
        /// Default application events mode
        /// </summary>
        public override sealed bool DefaultState
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Capture application events mode
        /// </summary>
        /// <returns>Application events state</returns>
        public override sealed bool CaptureState()
        {
            return _excelApp.EnableEvents;
        }

        /// <summary>
        /// Apply application events state
        /// </summary>
        /// <param name="state">Application events state</param>
        /// <returns>Applied application events state</returns>
        public override sealed bool ApplyState(bool state)
        {
            // Writing only on change avoids touching the application setting when it already
            // matches the requested state.
            if(_excelApp.EnableEvents != state)
            {
                _excelApp.EnableEvents = state;
            }

            // The requested state is returned even when no write happened, so the base class
            // records what the scope asked for.
            return state;
        }
    }
}
