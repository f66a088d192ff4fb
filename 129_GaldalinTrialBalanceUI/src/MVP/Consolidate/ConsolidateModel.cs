using System;
using System.Linq;
using System.Collections.Generic;
using PostSharp.Patterns.Diagnostics;
using PostSharp.Extensibility;
using Galdalin.CommonLibrary.Infrastructure.Logging;
using PostSharp.Patterns.Diagnostics.CorrelationIds;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Entities.MetadataEntities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Models.Consolidate;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Logging;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.UI.MVP.Consolidate
{
    /* MVP.Model */
    /// <summary>
    ///     The MVP Model focuses on domain objects and supplying the minimum operational data for the Controller/View.
    /// 
    ///     What does <b>NOT</b> belong in the model:
    ///         - Types and or properties that should only exist in the controller or view.
    ///             <para>
    ///                 We should never need to see a System.Windows.Forms reference in the model.
    ///             </para>
    ///             <para>
    ///                 If you do, then it must belong in the controller.
    ///             </para>
    ///         - Program flow
    ///             <para>
    ///                 Flow should reside in the controller. 
    ///             </para>
    ///             <para>
    ///                 The model is meant to supply the controller with current application models and state.
    ///             </para>
    ///  
    ///  
    ///     The MVP Model should only deal with domain objects -- simple words -- should we ever find ourselves writing or using
    ///     "ViewModel" from within the model, ask yourself how this type of thinking may affect our orginal intent, which is to
    ///     strictly keep our Model objects pure and simple.
    /// </summary>
    /// <remarks>
    ///     See the README file for a discussion of MVP Models.
    /// </remarks>
    [Log(AttributeExclude = false, AttributePriority = Galdalin.TrialBalance.Infrastructure.LoggingVariables.Priorities.Controller)]
    [LogException(AttributePriority = Galdalin.TrialBalance.Infrastructure.LoggingVariables.Priorities.ControllerExceptions)]
    public class ConsolidateModel : IConsolidateModel
    {
        #region Fields (5)

        /// <summary>
        ///     All columns in a given binder.
        /// </summary>
        private readonly ISubsidiaryColumnViewModelList _allColumns;

        /// <summary>
        ///     All Grouping Lists in a given binder.
        /// </summary>
        private readonly ISubsidiaryGroupingListViewModelList _allGroupingLists;

        /// <summary>
        ///     The currently selected binder.
        /// </summary>
        private readonly IBinderEntity _binderEntity;

        /// <summary>
        ///     Manages conversions from model enitities to viewmodels.
        /// </summary>
        private readonly ITranslateConsolidateModels _modelTranslator;

        /// <summary>
        ///     Manages manages tasks that pertain to the live edit lock for the selected Binder.
        /// </summary>
        private readonly ITBLiveEditMgr _tbLiveEditManager;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        ///     Default class constructor.
        /// </summary>
        /// <param name="tbLiveEditManager">Manages tasks that pertain to the live edit lock for the selected Binder.</param>
        /// <param name="binderEntity"></param>
        /// <param name="modelTranslator">Manages conversions from model enitities to viewmodels..</param>
        /// <param name="allGroupingLists"></param>
        /// <param name="allColumns"></param>
        public ConsolidateModel(ITBLiveEditMgr tbLiveEditManager,
            IBinderEntity binderEntity,
            ITranslateConsolidateModels modelTranslator,
            ISubsidiaryGroupingListViewModelList allGroupingLists,
            ISubsidiaryColumnViewModelList allColumns)
        {
            // Constructor arguments are stored as given, with no null checks. The two lists are
            // shared and filled by Initialize.
            _tbLiveEditManager = tbLiveEditManager;
            _binderEntity = binderEntity;
            _modelTranslator = modelTranslator;
            _allGroupingLists = allGroupingLists;
            _allColumns = allColumns;
        }

        #endregion Constructors

        #region Methods (15)

        // Public Methods (13) 

        /// <summary>
        /// All Trial Balances available as subsidiaries.
        /// </summary>
        /// <returns></returns>
        public List<TrialBalanceViewModel> AllAvailableSubsidiaryTrialBalancesInABinder()
        {
            // Every non-trash, non-fund trial balance is offered, consolidated ones included,
            // ordered by Index and then Name.
            return AllTrialBalances()
                .OrderBy(tb => tb.Index)
                .ThenBy(tb => tb.Name)
                .Select(_modelTranslator.ToViewModel)
                .ToList();
        }

        /// <summary>
        /// All Consolidated Trial Balances.
        /// </summary>
        /// <returns></returns>
        public List<TrialBalanceViewModel> AllConsolidatedTrialBalancesInABinder()
        {
            return AllTrialBalances()
                .Where(tb => tb.IsConsolidated)
                .OrderBy(tb => tb.Index)
                .ThenBy(tb => tb.Name)
                .Select(_modelTranslator.ToViewModel)
                .ToList();
        }

        /// <summary>
        /// All subsidiaries for a specific TrialBalanceGuid.
        /// </summary>
        /// <returns></returns>
        public List<SubsidiaryViewModel> GetSubsidiariesFor(TrialBalanceGuid consolidatedTrialBalanceGuid)
        {
            // An unknown guid gives an empty list, not null, so the caller can bind it directly.
            var trialBalance = AllTrialBalances().FirstOrDefault(tb => tb.TrialBalanceGuid == consolidatedTrialBalanceGuid);
            if (trialBalance == null)
                return new List<SubsidiaryViewModel>();

            var collection = trialBalance.Subsidiaries.ToList();
            return collection.Select(subsidiaryEntity => _modelTranslator.ToViewModel(subsidiaryEntity)).ToList();
        }

        /// <summary>
        /// All Subsidiaries currently used by all other consolidated Trial Balances.
        /// </summary>
        /// <param name="currentConsolidatedAlternativeDocId"></param>
        /// <param name="subsidiaryDocIds"></param>
        /// <param name="currentSubsidiaryDocId"></param>
        /// <returns></returns>
        public List<Guid> UsedSubsidiaries(Guid currentConsolidatedAlternativeDocId, List<Guid?> subsidiaryDocIds, Guid? currentSubsidiaryDocId)
        {
            // The result starts with the consolidated trial balance itself and the subsidiaries
            // already picked, so the caller can exclude all of them from the choices offered.
            var result = new List<Guid> { currentConsolidatedAlternativeDocId };
            var existingSubsidiaryDocIds = subsidiaryDocIds.Where(subsidiaryDocId => subsidiaryDocId.HasValue).Select(subsidiaryDocId => subsidiaryDocId.Value).ToList();
            result.AddRange(existingSubsidiaryDocIds);

            var allTrialBalances = AllTrialBalances();
            var otherConsolidatedTrialBalances = allTrialBalances.Where(tb => tb.IsConsolidated).ToList();

            foreach (var existingSubsidiaryDocId in existingSubsidiaryDocIds)
            {
                // Subsidiaries are matched by alternate workpaper guid, not by TrialBalanceGuid;
                // an id with no live trial balance (trashed or fund) is skipped.
                var existingTrialBalance = allTrialBalances.FirstOrDefault(tb => tb.AlternateWorkpaperGuid.Guid == existingSubsidiaryDocId);
                if (existingTrialBalance == null)
                    continue;

                // When a chosen subsidiary is itself consolidated, its own subsidiaries are marked
                // used too, so the same trial balance is not pulled in twice through nesting.
                if (existingTrialBalance.IsConsolidated)
                {
                    var existingSubsidiaryTrialBalanceDocIds = existingTrialBalance.Subsidiaries.Select(s => (Guid)s.SubsidiaryDocGuid);
                    result.AddRange(existingSubsidiaryTrialBalanceDocIds);
                }

                // Any consolidated trial balance that already holds this subsidiary is marked used
                // as well. The list is all consolidated trial balances, so it can also hold the
                // current one, which is already in the result.
                foreach (var consolidatedTrialBalance in otherConsolidatedTrialBalances)
                {
                    if (consolidatedTrialBalance.Subsidiaries.Any(ctbs =>ctbs.SubsidiaryDocGuid.Guid == existingSubsidiaryDocId))
                    {
                        result.Add(consolidatedTrialBalance.AlternateWorkpaperGuid.Guid);
                    }
                }
            }

            // The subsidiary being edited is taken back out so it stays selectable in its own
            // slot. List.Remove drops only the first match, so a copy added later in the loop
            // would remain.
            if (currentSubsidiaryDocId != null)
            {
                result.Remove(currentSubsidiaryDocId.Value);
            }

            // Duplicates come in from the overlapping sources above; Distinct keeps first-seen
            // order, so the current consolidated id stays first.
            return result.Distinct().ToList();
        }

        /// <summary>
        /// All Grouping Lists
        /// </summary>
        /// <returns></returns>
        public List<GroupingListViewModel> AllGroupingListsInABinder()
        {
            return _allGroupingLists.ToList();
        }

        /// <summary>
        /// All Subsidiary Columns.
        /// </summary>
        /// <returns></returns>
        public List<ColumnViewModel> AllSubsidiaryColumnsInABinder()
        {
            return _allColumns.ToList();
        }

        /// <summary>
        ///     Handles the live edit lock.
        /// </summary>
        /// <param name="oldIsReadOnly">Old ReadOnly status of form.</param>
        /// <param name="oldTrialBalanceGuid">Old TrialBalanceGuid.</param>
        public void HandleLiveEditUnload(bool oldIsReadOnly, WorkpaperGuid oldTrialBalanceGuid)
        {
            // A null guid is turned into a guid built from an empty string so the unload call
            // always gets a value.
            if (null == oldTrialBalanceGuid)
            {
                oldTrialBalanceGuid = (WorkpaperGuid) string.Empty;
            }

            // Only an editable form is assumed to hold the shared lock, so a read-only form never
            // releases it.
            if (!oldIsReadOnly)
            {
                _tbLiveEditManager.ProcessUnloadShareTB(_binderEntity.BinderGuid, oldTrialBalanceGuid);
            }
        }

        /// <summary>
        ///     Handles the live edit lock.
        /// </summary>
        /// <param name="consolidatedTrialBalance">Consolidated TrialBalance object to edit.</param>
        /// <returns>True if we are able to acquire the lock.</returns>
        public bool HandleLiveEdit(TrialBalanceViewModel consolidatedTrialBalance)
        {
            // A read-only trial balance short-circuits to false without trying for the lock.
            // Otherwise the result is whatever the live edit manager returns for this binder and
            // workpaper.
            return !consolidatedTrialBalance.IsReadOnly && _tbLiveEditManager.ProcessComboBoxShareTB(_binderEntity.BinderGuid, consolidatedTrialBalance.WorkpaperGuid);
        }

        public TrialBalanceViewModel GetInitiallySelectedTrialBalance(WorkpaperGuid selectedTrialBalanceWorkpaperGuid)
        {
            var trialBalances = AllTrialBalances().Where(tb => tb.IsConsolidated).ToList();

            // The guid passed in is matched only among consolidated trial balances; a null or
            // unmatched guid falls back to the first one by Index and then Name.
            if (null != selectedTrialBalanceWorkpaperGuid)
            {
                var selectedTrialBalance = trialBalances.FirstOrDefault(tb => tb.WorkpaperGuid.Guid == selectedTrialBalanceWorkpaperGuid.Guid);
                if (null != selectedTrialBalance)
                {
                    return _modelTranslator.ToViewModel(selectedTrialBalance);
                }
            }

            // With no consolidated trial balances this is null, and the translator receives null.
            var firstTrialBalance = trialBalances.OrderBy(ctb => ctb.Index).ThenBy(ctb => ctb.Name).FirstOrDefault();
            return _modelTranslator.ToViewModel(firstTrialBalance);
        }

        public List<RoundingViewModel> AllRoundingOptions()
        {
            // A new list is built on each call, so callers may change it freely. The display names
            // line up with the enum values, for example OneThousand shows as "1000".
            var collection = new List<RoundingViewModel>
            {
                new RoundingViewModel{ RoundingOptions = ConsolidationRoundingOptions.None, Name = "None"},
                new RoundingViewModel{ RoundingOptions = ConsolidationRoundingOptions.One, Name = "1"},
                new RoundingViewModel{ RoundingOptions = ConsolidationRoundingOptions.Ten, Name = "10"},
                new RoundingViewModel{ RoundingOptions = ConsolidationRoundingOptions.OneHundred, Name = "100"},
                new RoundingViewModel{ RoundingOptions = ConsolidationRoundingOptions.OneThousand, Name = "1000"}
            };

            return collection; 
        }

        public void Initialize()
        {
            // The shared lists are cleared and refilled on each call, so calling Initialize again
            // rebuilds them and does not append.
            _allColumns.Clear();

            var columnModels = AllColumns().Select(_modelTranslator.ToViewModel);
            foreach (var column in columnModels)
            {
                _allColumns.Add(column);
            }

            // Grouping lists are gathered across all trial balances without removing duplicates,
            // so a list held by two trial balances appears twice.
            var  groupingLists  = new List<IGroupingListEntity>();
            foreach (var trialBalanceEntity in AllTrialBalances())
            {
                if(trialBalanceEntity.GroupingLists == null)
                    continue;
                if(!trialBalanceEntity.GroupingLists.Any())
                    continue;
                groupingLists.AddRange(trialBalanceEntity.GroupingLists);

            }
            _allGroupingLists.Clear();
            foreach (var groupingList in groupingLists)
            {
                _allGroupingLists.Add(_modelTranslator.ToViewModel(groupingList));
            }
            // The lock manager starts on empty binder and workpaper guids. A real lock is only
            // taken later through HandleLiveEdit.
            _tbLiveEditManager.Initialize(new BinderGuid(Guid.Empty), new WorkpaperGuid(Guid.Empty));
        }

        /// <summary>
        /// Lookup is by surrogate key with ordinal string equality; no match gives null. When keys
        /// repeat, the first one added wins.
        /// </summary>
        public GroupingListViewModel GetGroupingListViewModel(string surrogateKey)
        {
            return _allGroupingLists.FirstOrDefault(m => m.SurrogateKey == surrogateKey);
        }

        /// <summary>
        /// Same rule as the grouping list lookup: null when there is no match, and the first one
        /// added wins.
        /// </summary>
        public ColumnViewModel GetColumnViewModel(string surrogateKey)
        {
            return _allColumns.FirstOrDefault(m => m.SurrogateKey == surrogateKey);
        }
        // Private Methods (2) 

        /// <summary>
        /// All Trial Balances including Consolidated and Subsidiary.
        /// </summary>
        /// <returns></returns>
        private List<ITrialBalanceEntity> AllTrialBalances()
        {
            // Trashed and fund trial balances are never listed. Each call rebuilds the list from
            // the binder, so results follow the binder's current state.
            return _binderEntity.GetTrialBalanceWorkpapers()
                .Where(tb => !tb.IsTrash && !(tb.IsFundTrialBalance()))
                .Select(tb => tb.GetAsTrialBalance())
                .ToList();
        }

        /// <summary>
        /// All Columns in this consolidation.
        /// </summary>
        /// <returns></returns>
        private List<IColumnEntity> AllColumns()
        {
            var collection = new List<IColumnEntity>();
            foreach (var trialBalance in AllTrialBalances())
            {
                // Trial balances with a null or empty column collection add nothing.
                if(trialBalance.Columns == null)
                    continue;
                if (!trialBalance.Columns.Any())
                    continue;

                // Get all valid columns.
                var columns = trialBalance.Columns.ToList();
                // Only current-period columns (0) or those with prior period 103, with a positive
                // balance type of the TrialBalance or Journal category, are eligible. Columns
                // missing a prior period or balance type are dropped before their members are
                // read.
                columns = columns
                    .Where(c => c.PriorPeriod != null)
                    .Where(c => c.PriorPeriod.PriorPeriodNo == 0 || c.PriorPeriod.PriorPeriodNo == 103)
                    .Where(c => c.BalanceType != null)
                    .Where(c => c.BalanceType.BalanceTypeIntId > 0)
                    .Where(c => c.BalanceType.Category == BalanceTypeCategory.TrialBalance || c.BalanceType.Category == BalanceTypeCategory.Journal)
                    .ToList();

                // Remove balance type 1 columns, except on review trial balances.
                columns.RemoveAll(c => c.BalanceType.BalanceTypeIntId == 1 && c.TrialBalance.TrialBalanceType != TrialBalanceType.ReviewTrialBalance);

                collection.AddRange(columns);
            }

            return collection;
        }

        #endregion Methods
    }
}
