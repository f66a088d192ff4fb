namespace Galdalin.CommonLibrary.Office.Excel
{
    using PostSharp.Patterns.Diagnostics;

    using Microsoft.Office.Interop.Excel;

    /// <summary>
    /// Monitor the page break preview mode of an Excel worksheet
    /// </summary>
    [Log]
    public class ScopeExcelPageBreakPreview : ScopeState<bool>
    {
        /// <summary>
        /// Excel application object
        /// </summary>
        private readonly _Application _excelApp;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="excelApp">Excel application object</param>
        /// <param name="stateDuringScope">Page break preview during scope</param>
        /// <param name="behavior">Scope state restore behavior</param>
        public ScopeExcelPageBreakPreview(
            _Application excelApp,
            bool stateDuringScope = false,
            ScopeStateRestoreBehavior behavior = ScopeStateRestoreBehavior.OnDispose)
            : base(behavior)
        {
            _excelApp = excelApp;
            this.Initialize(stateDuringScope, this.InitializeStateToRestoreOnDispose());
        }

        /// <summary>
        /// Default page break preview state
        /// </summary>
        public override sealed bool DefaultState
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Captured page break preview view
        /// </summary>
        public XlWindowView CapturedView { get; set; }

        /// <summary>
        /// Capture page break preview mode
        /// </summary>
        /// <returns>Page break preview state</returns>
        public override sealed bool CaptureState()
        {
            // With no active window or a non-worksheet sheet such as a chart, there is no view to
            // read, so CapturedView keeps its previous value and the default false is reported.
            if((_excelApp.ActiveWindow != null) && (_excelApp.ActiveWindow.ActiveSheet.Type == (int)XlSheetType.xlWorksheet))
            {
                CapturedView = _excelApp.ActiveWindow.View;
                return _excelApp.ActiveWindow.View == XlWindowView.xlPageBreakPreview;
            }

            return DefaultState;
        }

        /// <summary>
        /// Apply page break preview state
        /// </summary>
        /// <param name="state">Page break preview state</param>
        /// <returns>Applied page break preview state</returns>
        public override sealed bool ApplyState(bool state)
        {
            // True applies page break preview; false leaves the captured view unless it was page
            // break preview, which becomes normal view. Example: captured page layout view with
            // false stays page layout.
            XlWindowView wndView = state ? XlWindowView.xlPageBreakPreview : 
                    (CapturedView == XlWindowView.xlPageBreakPreview ? XlWindowView.xlNormalView : CapturedView);

            // The view is written only for an active worksheet window whose view differs, so chart
            // sheets and missing windows are left alone.
            if((_excelApp.ActiveWindow != null) && 
               (_excelApp.ActiveWindow.ActiveSheet.Type == (int)XlSheetType.xlWorksheet) &&
               (_excelApp.ActiveWindow.View != wndView))
            {
                _excelApp.ActiveWindow.View = wndView;
            }

            return state;
        }
    }
}
