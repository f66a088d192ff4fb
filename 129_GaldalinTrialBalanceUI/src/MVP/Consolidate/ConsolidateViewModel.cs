/*
 * Holds the state of a consolidation screen: the trial balances and subsidiaries to pick from, the
 * current selections, the chosen consolidation level, rounding and number of prior periods, and
 * flags for which controls are enabled. The class has no logic of its own. Other code fills and
 * reads these properties.
 */
using System.Collections.Generic;
using System.Drawing;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Models.Consolidate;

namespace Galdalin.TrialBalance.UI.MVP.Consolidate
{
    public class ConsolidateViewModel
    {
        /// <summary>
        /// Starts every collection except AllRoundings empty, and creates blank current objects.
        /// AllRoundings and InitialConsolidated stay null until something assigns them.
        /// </summary>
        public ConsolidateViewModel()
        {
            AllColumns = new FilterableBindingList<ColumnViewModel>();
            Subsidiaries = new FilterableBindingList<SubsidiaryViewModel>();
            AllConsolidatedTrialBalances = new List<TrialBalanceViewModel>();
            AllGroupingLists = new FilterableBindingList<GroupingListViewModel>();
            AvailableTrialBalances = new FilterableBindingList<TrialBalanceViewModel>();
            CurrentConsolidated = new TrialBalanceViewModel();
            CurrentSubsidiary = new SubsidiaryViewModel();
        }

        /// <summary>
        /// This is a plain List, unlike the other collections, which use FilterableBindingList.
        /// </summary>
        public List<TrialBalanceViewModel> AllConsolidatedTrialBalances { get; set; }

        public TrialBalanceViewModel CurrentConsolidated { get; set; }

        public FilterableBindingList<SubsidiaryViewModel> Subsidiaries { get; set; }
        public List<RoundingViewModel> AllRoundings { get; set; }

        public ConsolidationLevels ConsolidationLevels { get; set; }

        public ConsolidationRoundingOptions Rounding { get; set; }

        public short NumberOfPriorPeriods { get; set; }

        public bool IsReconsolidate { get; set; }

        public bool IsReadonly { get; set; }

        public SubsidiaryViewModel CurrentSubsidiary { get; set; }

        public FilterableBindingList<GroupingListViewModel> AllGroupingLists { get; set; }

        public FilterableBindingList<ColumnViewModel> AllColumns { get; set; }

        public FilterableBindingList<TrialBalanceViewModel> AvailableTrialBalances { get; set; }

        /// <summary>
        /// These keep a second copy of the rounding options and prior-period count next to the
        /// current ones. Until they are assigned, they hold the default enum value and zero.
        /// </summary>
        public ConsolidationRoundingOptions OriginalRounding { get; set; }

        public short OriginalNumberOfPriorPeriods { get; set; }

        public TrialBalanceViewModel InitialConsolidated { get; set; }
        /// <summary>
        /// These are plain auto-properties with no change notification. A view sees new values only
        /// when other code reads them again.
        /// </summary>
        public bool BasedOnGroupsEnabled { get; set; }
        public bool BasedOnSubgroupsEnabled { get; set; }
        public bool BasedOnAccountsEnabled { get; set; }
        public bool BasedOnLabelEnabled { get; set; }
        /// <summary>
        /// This stays Color.Empty until it is assigned.
        /// </summary>
        public Color BasedOnLabelForeColor { get; set; }
        public bool OkButtonEnabled { get; set; }
        public bool UpButtonEnabled { get; set; }
        public bool DownButtonEnabled { get; set; }
        public bool AddButtonEnabled { get; set; }
        public bool RemoveButtonEnabled { get; set; }
        public bool NumberOfPriorPeriodsEnabled { get; set; }
        public bool RoundingOptionsEnabled { get; set; }
        public bool FocusIsOnNewRow { get; set; }
    }
}
