/*
 * Converts consolidation entities into UI view models, and converts subsidiary view models back
 * into request models. The two injected view-model lists are used in both directions. A
 * subsidiary's column and grouping list are looked up by entity on the way in, and by the stored
 * surrogate key on the way out to recover their ids. Trial-balance consolidation level, rounding
 * and prior-period count come from the first subsidiary flagged "T", with defaults when there is
 * none. Every method passes any exception to TrialBalanceFileLogger.Error and rethrows it.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Entities.ProductBridges;
using Galdalin.TrialBalance.BL.Models.Consolidate;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.Consolidate
{
    public class ConsolidateModelTranslator : ITranslateConsolidateModels
    {
        /// <summary>
        /// Shared lookup source for grouping-list view models, queried by subsidiary entity in
        /// ToViewModel and by surrogate key in ToRequestModel.
        /// </summary>
        private readonly ISubsidiaryGroupingListViewModelList _allGroupingLists;
        /// <summary>
        /// Shared lookup source for column view models, used in the same two ways as the grouping
        /// lists.
        /// </summary>
        private readonly ISubsidiaryColumnViewModelList       _allColumns;

        /// <summary>
        /// Stores both lists without null checks, so a null argument only fails at the first lookup
        /// that uses it.
        /// </summary>
        public ConsolidateModelTranslator(ISubsidiaryGroupingListViewModelList allGroupingLists,
                                          ISubsidiaryColumnViewModelList       allColumns)
        {
            try
            {
                _allGroupingLists = allGroupingLists;
                _allColumns = allColumns;
            }
            catch (Exception e)
            {
                TrialBalanceFileLogger.Error(e);

                throw;
            }
        }

        public SubsidiaryViewModel ToViewModel(ISubsidiaryEntity s)
        {
            try
            {
                // The lookup may return null, in which case the column key and id below both stay
                // null rather than throwing.
                var columnViewModel = _allColumns.GetColumnViewModel(s);

                var subsidiaryColumnSurrogateKey = columnViewModel?.SurrogateKey;
                short? subsidiaryColumnId = columnViewModel?.Id;

                // As with the column, a missing grouping list leaves its surrogate key and id null
                // on the view model.
                var subsidiaryGroupingListViewModel = _allGroupingLists.GetGroupingListViewModel(s);

                var subsidiaryGroupingListSurrogateKey = subsidiaryGroupingListViewModel?.SurrogateKey;
                int? subsidiaryGroupingListId = subsidiaryGroupingListViewModel?.Id;

                // OverridingList is true only for the exact string "T", so "t" or null gives
                // false. ConsolidatedColumn is dereferenced directly, so a subsidiary without one
                // throws here and is logged and rethrown.
                var subsidiaryViewModel = new SubsidiaryViewModel
                                          {
                                              SubsidiaryDocId = (Guid)s.SubsidiaryDocGuid,
                                              Abbreviation = s.Abbreviation,
                                              OverridingList = s.UseNameInThisTrialBalanceFlg == "T",
                                              Sequence = s.Sequence,
                                              SubsidiaryColumnSurrogateKey = subsidiaryColumnSurrogateKey,
                                              SubsidiaryColumnId = subsidiaryColumnId,
                                              GroupingListSurrogateKey = subsidiaryGroupingListSurrogateKey,
                                              SubsidiaryGroupingListId = subsidiaryGroupingListId,
                                              ConsolidatedColumnId = s.ConsolidatedColumn.Id
                                          };

                return subsidiaryViewModel;
            }
            catch (Exception e)
            {
                TrialBalanceFileLogger.Error(e);

                throw;
            }
        }

        /// <summary>
        /// Builds the trial-balance view model. The three settings helpers each call
        /// OverrideSubsidiary separately, so the subsidiaries are scanned three times per call.
        /// </summary>
        public TrialBalanceViewModel ToViewModel(ITrialBalanceEntity tb)
        {
            try
            {
                // IsReconsolidate is set when any grouping list on the trial balance has Id 0, and
                // is false for an empty collection.
                var tbVm = new TrialBalanceViewModel
                           {
                               Index = tb.Index,
                               Name = tb.Name,
                               TrialBalanceGuid = (TrialBalanceGuid)tb.TrialBalanceGuid.Guid,
                               SubsidiaryDocId = tb.AlternateWorkpaperGuid.Guid,
                               WorkpaperGuid = (WorkpaperGuid)tb.WorkpaperGuid.Guid,
                               ConsolidationLevel = TrialBalanceConsolidationLevel(tb),
                               NumberOfPriorPeriods = TrialBalanceNumberOfPriorPeriods(tb),
                               Rounding = TrialBalanceRounding(tb),
                               IsReconsolidate = tb.GroupingLists.FirstOrDefault(gl => gl.Id == 0) != null,
                               IsReadOnly = tb.IsReadOnly
                           };

                return tbVm;
            }
            catch (Exception e)
            {
                TrialBalanceFileLogger.Error(e);

                throw;
            }
        }

        /// <summary>
        /// Reverse of the subsidiary ToViewModel: surrogate keys held by the UI are resolved back
        /// to database ids through the shared lists.
        /// </summary>
        public SubsidiaryRequestModel ToRequestModel(SubsidiaryViewModel viewModel)
        {
            try
            {
                // A null view model yields a null request model instead of an exception.
                if (viewModel == null) return null;

                // The grouping-list id comes only from the key lookup; the view model's own
                // SubsidiaryGroupingListId is not consulted, so an unknown key sends a null id.
                int? subsidiaryGroupingListId = null;
                var groupingListViewModel = _allGroupingLists.GetGroupingListViewModel(viewModel.GroupingListSurrogateKey);
                if (groupingListViewModel != null)
                {
                    subsidiaryGroupingListId = groupingListViewModel.Id;
                }

                // Unlike the grouping list, the column id starts from the view model's value and
                // is replaced only when the key resolves. For example, a stored id of 3 with a key
                // that matches a column of id 5 sends 5, and with no match sends 3.
                var subsidiaryColumnId = viewModel.SubsidiaryColumnId;
                var subsidiaryColumnViewModel = _allColumns.GetColumnViewModel(viewModel.SubsidiaryColumnSurrogateKey);
                if (subsidiaryColumnViewModel != null)
                {
                    subsidiaryColumnId = subsidiaryColumnViewModel.Id;
                }

                var subsidiaryViewModel = new SubsidiaryRequestModel
                                          {
                                              SubsidiaryDocId = viewModel.SubsidiaryDocId,
                                              Abbreviation = viewModel.Abbreviation,
                                              GroupingListId = subsidiaryGroupingListId,
                                              OverridingList = viewModel.OverridingList,
                                              SubsidiaryColumnId = subsidiaryColumnId,
                                              Sequence = viewModel.Sequence,
                                              ConsolidatedColumnId = viewModel.ConsolidatedColumnId
                                          };

                return subsidiaryViewModel;
            }
            catch (Exception e)
            {
                TrialBalanceFileLogger.Error(e);

                throw;
            }
        }

        /// <summary>
        /// Each call mints a new GUID string as surrogate key, so converting the same entity twice
        /// gives two different keys. Only the key on the instance actually held in the list will
        /// resolve later.
        /// </summary>
        public GroupingListViewModel ToViewModel(IGroupingListEntity gl)
        {
            try
            {
                var viewModel = new GroupingListViewModel
                                {
                                    SurrogateKey = Guid.NewGuid().ToString(),
                                    SubsidiaryDocId = (Guid)gl.TrialBalance.AlternateWorkpaperGuid,
                                    Id = gl.Id,
                                    Name = gl.Name,
                                    TaxEntityId = gl.TaxEntityNumber
                                };

                return viewModel;
            }
            catch (Exception e)
            {
                TrialBalanceFileLogger.Error(e);

                throw;
            }
        }

        /// <summary>
        /// Builds a column view model with a fresh surrogate key, as for grouping lists. The
        /// display Name is taken from the entity's Description.
        /// </summary>
        public ColumnViewModel ToViewModel(IColumnEntity c)
        {
            try
            {
                var viewModel = new ColumnViewModel
                                {
                                    SurrogateKey = Guid.NewGuid().ToString(),
                                    SubsidiaryDocId = (Guid)c.TrialBalance.AlternateWorkpaperGuid,
                                    Id = c.Id,
                                    Name = c.Description,
                                    Abbreviation = c.Abbreviation,
                                    PriorPeriodNumber = c.PriorPeriod.PriorPeriodNo,
                                    CategoryId = c.BalanceType.Category,
                                    BalanceTypeId = c.BalanceType.BalanceTypeIntId
                                };

                return viewModel;
            }
            catch (Exception e)
            {
                TrialBalanceFileLogger.Error(e);

                throw;
            }
        }

        /// <summary>
        /// Returns the first subsidiary in enumeration order whose flag is exactly "T", or null
        /// when none is flagged. If several are flagged, the later ones are ignored.
        /// </summary>
        private ISubsidiaryEntity OverrideSubsidiary(ITrialBalanceEntity trialBalanceEntity)
        {
            try
            {
                var overrideSubsidiary = trialBalanceEntity.Subsidiaries.FirstOrDefault(s => s.UseNameInThisTrialBalanceFlg == "T");

                return overrideSubsidiary;
            }
            catch (Exception e)
            {
                TrialBalanceFileLogger.Error(e);

                throw;
            }
        }

        private ConsolidationLevels TrialBalanceConsolidationLevel(ITrialBalanceEntity trialBalanceEntity)
        {
            try
            {
                var overridingList = OverrideSubsidiary(trialBalanceEntity);

                // Full is the default when no subsidiary overrides the trial balance.
                var consolidationLevel = ConsolidationLevels.Full;
                if (overridingList != null)
                {
                    consolidationLevel = overridingList.ConsolidationLevel;
                }

                return consolidationLevel;
            }
            catch (Exception e)
            {
                TrialBalanceFileLogger.Error(e);

                throw;
            }
        }

        private ConsolidationRoundingOptions TrialBalanceRounding(ITrialBalanceEntity trialBalanceEntity)
        {
            try
            {
                var overridingList = OverrideSubsidiary(trialBalanceEntity);

                // LeaveUnchanged applies unless an overriding subsidiary supplies its own rounding
                // option.
                var rounding = ConsolidationRoundingOptions.LeaveUnchanged;
                if (overridingList != null)
                {
                    rounding = overridingList.RoundToNearestDigit;
                }

                return rounding;
            }
            catch (Exception e)
            {
                TrialBalanceFileLogger.Error(e);

                throw;
            }
        }

        private short TrialBalanceNumberOfPriorPeriods(ITrialBalanceEntity trialBalanceEntity)
        {
            try
            {
                var overridingList = OverrideSubsidiary(trialBalanceEntity);

                // Zero prior periods are reported when no subsidiary is flagged; otherwise the
                // flagged subsidiary's import count is used as is.
                short priorPeriods = 0;
                if (overridingList != null)
                {
                    priorPeriods = overridingList.NumberOfPriorPeriodsToImport;
                }

                return priorPeriods;
            }
            catch (Exception e)
            {
                TrialBalanceFileLogger.Error(e);

                throw;
            }
        }
    }
}
