using System.Linq;
using Galdalin.TrialBalance.BL.Office.ImportEngagementTb;
using Galdalin.TrialBalance.BL.ImportEngagementTb;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement
{
    /// <summary>
    /// presents a source trial balance changes dialog </summary>
    public partial class ImportSourceTbChangesPresenter : IImportSourceTbChangesPresenter
    {
        #region constructors

        public ImportSourceTbChangesPresenter(
            BinderGuid binderGuid, IImportEngagementQueries queries, 
            ICustomDocumentProperties customDocumentProperties,
             ICheckSourceTrialBalancesForChanges checker,
            IImportEngagementUITranslator uiTranslator, 
            IImportEngagementBLTranslator blTranslator, IWrapFileSystem fileSystem)
        {
            _binderGuid = binderGuid;
            _queries = queries;
            _customDocumentProperties = customDocumentProperties;
            _checker = checker;
            _uiTranslator = uiTranslator;
            _blTranslator = blTranslator;
            _fileSystem = fileSystem;
        }

       
        #endregion

        #region properties

        public ImportSourceTbChangesViewModel ViewModel { get; set; }
        #endregion

        #region public methods

        /// <remarks>view should call this function when ok is clicked </remarks>
        public void HandleOk()
        {
            // Relies on the OK button being enabled only when a trial balance is selected;
            // otherwise SelectedTrialBalance is null and this throws.
            var selectedTrialBalance = ViewModel.SelectedTrialBalance;
            CheckForChanges(ViewModel.BinderGuid, selectedTrialBalance.WorkpaperGuid);
        }

        public void TrialBalanceChanged()
        {
            SetEnablements();
        }

        public void Attach(IImportSourceTbChangesView view)
        {
            _view = view;
        }

        ///<summary>refresh the view; set the variables; populate the view's lists</summary>
        public void RefreshView()
        {
            // A new view model replaces any earlier selection, and it is given to the view before
            // anything is set on it, so later Apply calls read this instance.
            ViewModel = new ImportSourceTbChangesViewModel();
            _view.ViewModel = ViewModel;

            ViewModel.BinderGuid = _binderGuid;
            // Each trial balance's custom document properties are read on its own row, so the
            // filter costs one property read per trial balance.
            var trialBalances = _queries.AllTrialBalances(ViewModel.BinderGuid)
                .Where(tb =>
                {
                    var properties = _customDocumentProperties
                        .GetProperties(tb.BinderGuid, tb.WorkpaperGuid);

                    // only show that have been imported from another client
                    return _checker.HasPreviouslyImported(tb.BinderGuid, tb.TrialBalanceGuid, properties);
                })
                .Select(tb => _uiTranslator.ToViewModel(tb)).ToList();

            ViewModel.TrialBalances = trialBalances;

            // Lists are applied before enablements, so OK is worked out against the freshly loaded
            // and still empty selection.
            _view.ApplyTrialBalances();

            SetEnablements();
        }

        /// <summary>returns the path to the active image</summary>
        public string GetActiveImageFilePath()
        {
            // Builds AppPath\EngagementToday\images\tbactive.gif; the image list registers it
            // under the key from GetActiveImageKey.
            var returnValue = _fileSystem.CombinePath(GlobalPaths.AppPath, "EngagementToday");
            returnValue = _fileSystem.CombinePath(returnValue, "images");
            returnValue = _fileSystem.CombinePath(returnValue, "tbactive.gif");
            return returnValue;
        }

        /// <summary>returns the path to the active image</summary>
        public string GetWriteupImagePath()
        {
            var returnValue = _fileSystem.CombinePath(GlobalPaths.AppPath, "EngagementToday");
            returnValue = _fileSystem.CombinePath(returnValue, "images");
            returnValue = _fileSystem.CombinePath(returnValue, "wtbactive.gif");
            return returnValue;
        }

        /// <summary>
        /// returns a string with the key for the active image, created by
        /// <see cref="GetActiveImageFilePath"/>
        /// </summary>
        public string GetActiveImageKey()
        {
            // Must stay equal to the ImageListIndex the translator gives ordinary trial balances.
            return "1";
        }

        /// <summary>
        /// returns a string with the key for the active image, created by
        /// <see cref="GetWriteupImagePath"/>
        /// </summary>
        public string GetWriteupActiveImageKey()
        {
            // Must stay equal to the ImageListIndex the translator gives write-up trial balances.
            return "2";
        }

        /// <summary>
        /// checks whether the source spreadsheet differs from what was previously imported
        /// </summary>
        public void CheckForChanges(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            // The change check works only from the document properties stored on the workpaper,
            // turned into a request by the BL translator.
            var properties = _customDocumentProperties.GetProperties(binderGuid, workpaperGuid);
            var request = _blTranslator.ToCheckForSourceChangesRequest(properties);

            _checker.CheckForSourceTrialBalanceChanges(request);
        }

        #endregion

        #region private functions

        /// <summary>
        /// turns on and off any controls</summary>
        private void SetEnablements()
        {
            // OK stays disabled until a trial balance is selected, which HandleOk depends on.
            ViewModel.EnableOk = ViewModel.SelectedTrialBalance != null;

            _view.ApplyEnablements();
        }
        #endregion
        #region private fields

        private readonly BinderGuid _binderGuid;
        private readonly IImportEngagementBLTranslator _blTranslator;
        private readonly ICheckSourceTrialBalancesForChanges _checker;
        private readonly IWrapFileSystem _fileSystem;
        private readonly IImportEngagementQueries _queries;
        private readonly IImportEngagementUITranslator _uiTranslator;
        private IImportSourceTbChangesView _view;
        #endregion


    }
}
