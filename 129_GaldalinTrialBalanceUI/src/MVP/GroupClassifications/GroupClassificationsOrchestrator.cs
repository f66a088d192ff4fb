/*
 * Builds and runs the group classifications dialog as one modal session. The constructor stores
 * three factories: one for the view, one for the presenter, and one for the model. The model
 * factory wires data access, caching loaders, edit guards, validators, savers, sequencers,
 * deleters and a subgroup mover into a single GroupClassificationsModel. Run must set the
 * read-only flag first, because both the presenter and model factories read _isReadOnly when they
 * are invoked, not when they are built. Run then connects presenter, model and view, shows the
 * dialog, records whether the model reported changes, and disposes what the model factory
 * registered for cleanup.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models.GroupClassifications;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.BL.Tax;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Data.GroupClassifications;
using Galdalin.TrialBalance.Data.GroupingListOptions;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;

namespace Galdalin.TrialBalance.UI.MVP.GroupClassifications
{
    /// <summary>
    /// Represents the Group Classifications form.
    /// </summary>
    public class GroupClassificationsOrchestrator : IGroupClassificationsOrchestrator
    {
        #region Fields

        private readonly ICommandContext _commandContext;
        private readonly Func<int, AccessDataLayer, string, string, IGroupClassificationsModel> _modelFactory;
        private readonly Func<int, int, string, IGroupClassificationsPresenter> _presenterFactory;
        /// <summary>
        /// Collects the AOPTX wrappers created by the model factory so Run can dispose them after
        /// the dialog closes.
        /// </summary>
        private readonly List<IDisposable> _toCleanUp;
        private readonly Func<IGroupClassificationsView> _viewFactory;
        /// <summary>
        /// The lambdas read this field through the instance, so they see the value the most recent
        /// Run call assigned before invoking them.
        /// </summary>
        private bool _isReadOnly;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="GroupClassificationsOrchestrator" /> class.
        /// </summary>
        /// <param name="commandContext">The command context.</param>
        public GroupClassificationsOrchestrator(ICommandContext commandContext)
        {
            _toCleanUp = new List<IDisposable>();

            _commandContext = commandContext;

            // A fresh view is created on each Run call, and the outer using block in Run owns and
            // disposes it.
            _viewFactory = GroupClassificationsView.CreateInstance;

            // Created once here and captured by the model factory, so every component built by one
            // orchestrator shares this handler.
            IWrapErrorHandler errorHandler = new ErrorHandlerWrapper();

            // The presenter receives the grouping list id, the current read-only flag and the
            // trial balance guid; the command context is set through the object initializer.
            _presenterFactory = (trialBalanceId, groupingListId, trialBalanceGuid) =>
                {
                    var chmWrapper = new ChmHelperWrapper();

                    // Passed as a factory, so a new ClassificationsOrchestrator sharing this
                    // command context is created each time the presenter invokes it.
                    Func<ClassificationsOrchestrator> classificationsOrchestratorFactory =
                        () => new ClassificationsOrchestrator(_commandContext);

                    return new GroupClassificationsPresenter(
                        groupingListId,
                        _isReadOnly,
                        trialBalanceGuid,
                        chmWrapper,
                        classificationsOrchestratorFactory) { CommandContext = _commandContext };
                };

            // The binder guid comes from the command context at the Run call, so each model is
            // tied to the current binder.
            _modelFactory = (trialBalanceId, accessDataLayer, binderGuid, trialBalanceGuid) =>
                {
                    IGroupClassificationsDal groupClassificationsDal = new GroupClassificationsDal(
                        trialBalanceId,
                        accessDataLayer);

                    IWrapAOPTX wrapAopTx =
                        new AOTPXWrapper(
                            binderGuid,
                            trialBalanceGuid,
                            trialBalanceId,
                            new AOPTX());

                    // Registered here because Run disposes this wrapper after the model's using
                    // block has ended.
                    _toCleanUp.Add(wrapAopTx);

                    IWrapGlobalFunctions frmMainForGlobalFunctionWrapper = new GlobalFunctionWrapper();

                    IWrapTBQuickLinkUpdate wrapTbQuickLinkUpdate = new TBQuickLinkUpdateWrapper(
                        new TBQuickLinkUpdate(), binderGuid, trialBalanceGuid);

                    IWrapInvalidCharacters wrapInvalidCharacters = new InvalidCharactersWrapper();

                    // Account classes load with the read-only flag current at factory time; the
                    // caching wrapper is the single instance handed to both the validators and the
                    // models.
                    ILoadAccountClasses accountClassLoader = new AccountClassLoader(groupClassificationsDal, _isReadOnly);
                    ILoadAccountClasses cachingAccountClassLoader = new CachingAccountClassLoader(accountClassLoader);

                    IGroupingListOptionsDal groupingListOptionsDal = new GroupingListOptionsDal(accessDataLayer);
                    // Grouping lists are loaded for this trial balance id and likewise wrapped in
                    // a cache that groupingListModel consumes.
                    ILoadGroupingLists groupingListLoader = new GroupingListLoader(groupingListOptionsDal,
                        trialBalanceId);
                    ILoadGroupingLists cachingGroupingListsLoader = new CachingGroupingListLoader(groupingListLoader);

                    IGroupingListModel groupingListModel = new GroupingListModel(
                        cachingGroupingListsLoader,
                        wrapAopTx,
                        groupClassificationsDal);

                    // The group guard needs the grouping list model, so that model has to be built
                    // first.
                    IGuardGroupEditing groupEditGuard = new GroupEditGuard(groupingListModel,
                        errorHandler);

                    // The subgroup guard is layered on top of the group guard.
                    IGuardSubGroupEditing subGroupEditGuard = new SubGroupEditGuard(groupEditGuard,
                        groupingListModel);

                    ISequenceSubgroups subGroupSequencer = new SubGroupSequencer(
                        groupClassificationsDal);

                    ITranslateGroupDataModels groupDataModelTranslator = new GroupDataModelTranslator();

                    ILoadSubGroups subGroupLoader = new SubGroupLoader(groupDataModelTranslator);

                    IDeleteSubGroups subGroupDeleter = new SubGroupDeleter(
                        groupClassificationsDal,
                        errorHandler,
                        wrapTbQuickLinkUpdate,
                        groupingListModel);

                    IValidateSubGroups subGroupValidator = new SubGroupValidator(
                        subGroupEditGuard,
                        errorHandler,
                        wrapTbQuickLinkUpdate,
                        wrapInvalidCharacters,
                        cachingAccountClassLoader,
                        groupEditGuard,
                        groupingListModel,
                        trialBalanceId,
                        accessDataLayer);

                    // Built before GroupSequencer and SubGroupMover because both take it as a
                    // dependency.
                    ISaveSubGroups subGroupSaver = new SubGroupSaver(
                        groupClassificationsDal,
                        wrapTbQuickLinkUpdate,
                        frmMainForGlobalFunctionWrapper);

                    ISubGroupModel subGroupModel = new SubGroupModel(
                        subGroupEditGuard,
                        subGroupValidator,
                        subGroupSequencer,
                        subGroupSaver,
                        subGroupDeleter,
                        wrapTbQuickLinkUpdate,
                        cachingAccountClassLoader);

                    ITaxModelService taxModelService = new TaxModelService(wrapAopTx);

                    ILoadGroups groupLoader = new GroupLoader(groupClassificationsDal, subGroupLoader, groupingListModel,
                        taxModelService, groupDataModelTranslator);

                    // Validation shares the same group guard, quick-link wrapper and cached
                    // account classes as the subgroup path.
                    IValidateGroups groupValidator = new GroupValidator(
                        errorHandler,
                        groupEditGuard,
                        wrapTbQuickLinkUpdate,
                        cachingAccountClassLoader,
                        wrapInvalidCharacters);

                    ISaveGroups groupSaver = new GroupSaver(
                        groupClassificationsDal,
                        frmMainForGlobalFunctionWrapper);

                    ISequenceGroups groupSequencer = new GroupSequencer(
                        groupClassificationsDal,
                        groupSaver,
                        subGroupSaver);

                    // Group deletion reuses the subgroup deleter built earlier.
                    IDeleteGroups groupDeleter = new GroupDeleter(
                        groupClassificationsDal,
                        errorHandler,
                        subGroupDeleter,
                        groupingListModel
                        );

                    // The group model wraps the subgroup model, so the subgroup model has to exist
                    // first.
                    IGroupModel groupModel = new GroupModel(
                        groupValidator,
                        groupLoader,
                        groupSaver,
                        groupDeleter,
                        groupSequencer,
                        groupEditGuard,
                        subGroupModel,
                        wrapAopTx,
                        wrapTbQuickLinkUpdate,
                        cachingAccountClassLoader);

                    // Built last among the editing components because it needs both the group and
                    // subgroup models plus both savers.
                    IMoveSubGroups subGroupMover = new SubGroupMover(
                        groupingListModel,
                        groupModel,
                        groupValidator,
                        groupSaver,
                        subGroupModel,
                        errorHandler,
                        subGroupSaver);

                    ILoadM3Options m3OptionLoader = new M3OptionLoader(wrapAopTx, groupingListModel);

                    ILoadSendToTaxes sendToTaxLoader = new SendToTaxLoader();

                    // Aggregates every collaborator into the model that the presenter attaches to.
                    var groupClassificationsModel = new GroupClassificationsModel(groupingListModel,
                        cachingAccountClassLoader,
                        groupModel,
                        subGroupModel,
                        m3OptionLoader,
                        sendToTaxLoader,
                        subGroupMover);

                    return groupClassificationsModel;
                };
        }


        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether changes were made during the view.
        /// </summary>
        public bool ChangesHappened { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Executes the Group Classifications form.
        /// </summary>
        public void Run(WorkpaperGuid trialBalanceGuid, int groupingListId, bool isReadOnly, int trialBalanceId,
            AccessDataLayer accessDataLayer)
        {
            // This must be assigned before either factory is invoked below, or they would use the
            // previous call's flag.
            _isReadOnly = isReadOnly;

            using (IGroupClassificationsView view = _viewFactory())
            {
                var presenter = _presenterFactory(trialBalanceId, groupingListId, trialBalanceGuid);
                // The model is disposed when this inner block exits, which happens before the
                // cleanup loop, so the AOPTX wrapper outlives the model.
                using (IGroupClassificationsModel model = _modelFactory(trialBalanceId, accessDataLayer, _commandContext.BinderGuid, trialBalanceGuid))
                {
                    // The presenter is given the model and the view before the view is linked back
                    // to the presenter and shown.
                    presenter.AttachModel(model);
                    presenter.AttachView(view);
                    view.AttachToPresenter(presenter);
                    // Blocks until the user closes the modal dialog.
                    view.ShowDialog();

                    // Read while the model is still alive, because the model is disposed at the
                    // end of this block.
                    ChangesHappened = model.Changes;
                }

                foreach (var disposable in _toCleanUp)
                {
                    // The list may contain nulls, so each entry is checked before Dispose is
                    // called.
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }

        #endregion
    }
}
