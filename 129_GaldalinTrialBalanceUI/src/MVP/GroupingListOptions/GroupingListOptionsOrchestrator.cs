/*
 * Shows the grouping-list options dialog for one trial balance and returns the grouping list the
 * user left selected. The constructor creates the service wrappers once, and every object that
 * BuildModel and BuildPresenter create shares them. Run builds a data-access layer, a quick-link
 * updater scoped to the command context's binder and workpaper, and a model assembled from many
 * smaller collaborators. It then builds a presenter joining that model to the view, shows the view
 * modally and copies the view's closing id into SelectedGroupingListId. The order in Run matters:
 * attach the presenter, refresh the view, show the dialog, then read the result.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Zip;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Models.GroupingListOptions;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.BL.Tax;
using Galdalin.TrialBalance.Data.GroupingListOptions;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.TBServicesAPILib;
using System;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;
using Galdalin.TrialBalance.DAL.COMInterop;
// 117 holds a GroupingListId too (the id type); the grouping list id model meant here is 019's.
using GroupingListId = Galdalin.TrialBalance.BL.Models.GroupingListOptions.GroupingListId;

namespace Galdalin.TrialBalance.UI.MVP.GroupingListOptions
{
    /// <summary>
    /// PostSharp's Log aspect adds tracing to this class's methods.
    /// </summary>
    [Log]
    public class GroupingListOptionsOrchestrator:
        Orchestrator<IGroupingListOptionsModel, IGroupingListOptionsView, IGroupingListOptionsPresenter>
    {
        #region -- Services --

        /// <summary>
        /// These wrappers are created in the constructor and passed to the model parts, so each
        /// part built for one Run uses the same instances.
        /// </summary>
        private readonly IWrapAODB _aodbWrapper;
        private readonly IWrapAutoAppProxy _autoAppProxy;
        private readonly IWrapCurrentUserEntity _currentUserEntity;
        private readonly IWrapErrorHandler _errorHandler;
        private readonly IWrapFileSystem _fileSystem;
        private readonly IZipProvider _fileZipper;
        private readonly IWrapGlobalFunctions _globalFunctions;
        private readonly IWrapLocalizer _localizer;
        private readonly IWrapSEPassword _sePassword;
        private readonly IWrapTBServicesAPIForImport _tbServiceLib;
        private readonly IWrapTBSettings _tbSettings;

        /// <summary>
        /// _aodbWrapper reads through InternalGlobals.AccessDataLayer, while the grouping-list DAL
        /// in Run uses the access layer passed to Run, so the two can be different sources.
        /// </summary>
        public GroupingListOptionsOrchestrator(ICommandContext commandContext) : base(commandContext)
        {
            _aodbWrapper = new AODBWrapper(InternalGlobals.AccessDataLayer);
            _autoAppProxy = new AutoAppProxyWrapper();
            _currentUserEntity = new CurrentUserEntityWrapper();
            _errorHandler = new ErrorHandlerWrapper();
            _fileSystem = new FileSystemWrapper();
            // The zip provider comes from a factory, and this one instance goes to both the file
            // importer and the exporter.
            _fileZipper = new ZipProviderFactory().CreateZipProvider();
            _globalFunctions = new GlobalFunctionWrapper();
            _localizer = new LocalizerWrapper();
            _sePassword = new SEPasswordWrapper();
            _tbServiceLib = new TBServicesAPIWrapper(new TBServicesAPI());
            _tbSettings = new TBSettingsWrapper();
        }
        #endregion

        #region -- Public Methods --

        /// <summary>
        /// Only Run sets this, after the dialog closes, so it keeps its default 0 or its earlier
        /// value if Run throws first.
        /// </summary>
        public int SelectedGroupingListId { get; private set; }

        public void Run(bool isReadOnly, int trialBalanceId, AccessDataLayer accessDataLayer)
        {
            // The timer is disposed at the end of the block, so the measured time includes the
            // whole time the dialog is open.
            using (new FunctionTimer())
            {
                // Any exception from building or showing the dialog is traced and shown in an
                // error box instead of being rethrown.
                try
                {
                    // The view is disposed when this block ends, which is after SelectedIdOnClose
                    // has been read from it.
                    using (var groupingListOptionsView = new GroupingListOptionsView())
                    {
                        // A single quick-link updater is shared by the id, M3 status, deleter and
                        // importer parts, so they all work on the same binder and workpaper.
                        IWrapTBQuickLinkUpdate quickLinkUpdate = new TBQuickLinkUpdateWrapper(new TBQuickLinkUpdate(),
                            _commandContext.BinderGuid,
                            _commandContext.WorkpaperGuid);
                        IGroupingListOptionsDal dal = new GroupingListOptionsDal(accessDataLayer);
                        // The trial balance type is looked up by its id and given to the id and M3
                        // status parts.
                        int trialBalanceType = _aodbWrapper.GetTBTypeByCN(trialBalanceId);

                        IGroupingListOptionsModel model = BuildModel(_commandContext.BinderGuid,
                                                                     _commandContext.WorkpaperGuid,
                                                                     trialBalanceId,
                                                                     trialBalanceType,
                                                                     quickLinkUpdate,
                                                                     dal);

                        IGroupingListOptionsPresenter presenter = BuildPresenter(model, 
                            groupingListOptionsView, 
                            isReadOnly);

                        // The view is wired to the presenter and filled with grid data before
                        // ShowDialog, which blocks until the user closes it.
                        groupingListOptionsView.AttachToPresenter(presenter);
                        presenter.RefreshView();
                        groupingListOptionsView.ShowDialog();
                        // The presenter's HandleFormClosed sets this from the active row; with no
                        // active row, the view's own value is used.
                        SelectedGroupingListId = groupingListOptionsView.SelectedIdOnClose;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
        }

        private IGroupingListOptionsPresenter BuildPresenter(IGroupingListOptionsModel model,
            GroupingListOptionsView view,
            bool isReadOnly)
        {
            return new GroupingListOptionsPresenter(_commandContext, model,
                view,
                isReadOnly,
                _fileSystem,
                _errorHandler,
                _tbSettings);
        }

        /// <summary>
        /// Objects are built in dependency order, each after the ones it takes. The queries come
        /// first because nearly every part uses them, the saver comes before the deleter, and the
        /// creator comes before the importer and copier. The trialBalanceGuid parameter receives
        /// the workpaper guid.
        /// </summary>
        private IGroupingListOptionsModel BuildModel(BinderGuid binderGuid,
            WorkpaperGuid trialBalanceGuid,
            int trialBalanceId,
            int trialBalanceType,
            IWrapTBQuickLinkUpdate quickLinkUpdate,
            IGroupingListOptionsDal dal)
        {
            var selectAllQueryResultTranslator = new SelectAllQueryResultTranslator();

            // Every query is scoped to trialBalanceId, and the translator converts the results of
            // the select-all query.
            IQueryGroupingListOptions queries = new Queries(trialBalanceId,
                dal,
                selectAllQueryResultTranslator,
                _globalFunctions);

            IGroupingListName groupingListName = new GroupingListName(queries, _errorHandler);

            var vendorTypeModel = new VendorTypeModel();
            var taxEntityNumberModel = new TaxEntityNumberModel();
            // The M3 status model is composed from the vendor-type and tax-entity-number models.
            var m3StatusModel = new M3StatusModel(vendorTypeModel,taxEntityNumberModel);
            IGroupingListId groupingListId = new GroupingListId(trialBalanceType,
                queries,
                _errorHandler,
                quickLinkUpdate);

            ISaveGroupingListOptions saver = new Saver(trialBalanceId,
                dal,
                queries,
                _sePassword,
                _globalFunctions);

            // The deleter is given the saver, so deleting can go through the same save path.
            IDeleteGroupingListOptions deleter = new Deleter(queries,
                saver,
                quickLinkUpdate,
                _errorHandler);

            // This file-system wrapper is a new instance separate from _fileSystem, and it is used
            // only by AOPTX.
            IWrapFileSystem fileSystem = new FileSystemWrapper();
            // The AOPTX wrapper is keyed by binder, workpaper guid and trial balance id, and only
            // the M3 status part receives it.
            IWrapAOPTX aoptxWrapper = new AOTPXWrapper(binderGuid,
                trialBalanceGuid,
                trialBalanceId,
                new AOPTX(fileSystem));

            IGroupingListM3Status groupingListM3Status = new GroupingListM3Status(trialBalanceType,
                quickLinkUpdate,
                deleter,
                saver,
                _sePassword,
                _errorHandler,
                _localizer,
                m3StatusModel,
                queries,
                aoptxWrapper);

            // The low-level file importer uses the TB services library, the zip provider and the
            // current user, and it is wrapped by the Importer handler below.
            IImportFile importer = new ImportFile(_tbServiceLib,
                _fileSystem,
                _errorHandler,
                _fileZipper,
                _globalFunctions,
                _currentUserEntity,
                _autoAppProxy);

            ICreateGroupingListOptions creator = new Creator(groupingListId,
                queries,
                groupingListM3Status,
                _errorHandler);

            // The import handler brings together the id, name and M3 status parts with the file
            // importer, saver, creator and quick-link updater.
            IImportGroupingListOptions importerHandler = new Importer(groupingListId,
                groupingListName,
                groupingListM3Status,
                importer,
                queries,
                saver,
                creator,
                quickLinkUpdate,
                _errorHandler);

            ICopyGroupingListOptions copier = new Copier(groupingListId,
                groupingListName,
                groupingListM3Status,
                creator,
                saver);

            IExportGroupingListOptions exportHandler = new Exporter(trialBalanceId,
                saver,
                _fileSystem,
                _globalFunctions,
                _fileZipper,
                _tbSettings,
                _currentUserEntity,
                binderGuid,
                trialBalanceGuid);

            // The model brings all the parts together, and the presenter reaches them only through
            // this object.
            return new GroupingListOptionsModel(groupingListId,
                groupingListName,
                groupingListM3Status,
                queries,
                saver,
                creator,
                importerHandler,
                copier,
                deleter,
                exportHandler);
        }

        #endregion
    }
}
