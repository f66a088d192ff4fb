/*
 * Holds the state of an engagement-import form as plain auto-properties, with no logic or change
 * notification. Source clients, binders, trial balances and period columns are kept as binding
 * lists beside the selected item of each. Boolean flags hold what is enabled and chosen, typed
 * identifiers name the destination, and a flag with an integer carry progress display.
 */
namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement
{
    using System;
    using System.ComponentModel;
    using Galdalin.TrialBalance.Infrastructure;

    public class ImportEngagementViewModel
    {
        /// <summary>
        /// Starts every source list empty rather than null, so code that reads or binds them before
        /// any data is loaded gets no null reference.
        /// </summary>
        public ImportEngagementViewModel()
        {
            // default list view properties
            this.SourceClients = new BindingList<ClientViewModel>();
            this.SourceBinders = new BindingList<BinderViewModel>();
            this.SourceTrialBalances = new BindingList<TrialBalanceViewModel>();
            // Current and prior period columns get separate list instances, so filling or clearing
            // one leaves the other unchanged.
            this.SourceCurrentPeriodColumns = new BindingList<ColumnViewModel>();
            this.SourcePriorPeriodColumns = new BindingList<ColumnViewModel>();
        }

        public bool EnableOk { get; set; }

        public bool EnableClients { get; set; }

        public bool EnableBinders { get; set; }

        public bool EnableTrialBalances { get; set; }

        public bool EnableImportCurrentPeriodColumn { get; set; }

        public bool EnableImportPriorPeriodColumn { get; set; }

        public bool EnableCurrentPeriodColumns { get; set; }

        public bool EnablePriorPeriodColumns { get; set; }

        public bool EnableAppendOverwrite { get; set; }

        public bool EnableCompare { get; set; }

        /// <summary>
        /// These import choices are stored apart from the matching Enable flags, so a choice keeps
        /// its value even while its control is disabled.
        /// </summary>
        public bool ImportPriorPeriodColumn { get; set; }

        public bool ImportCurrentPeriodColumn { get; set; }

        public bool Append { get; set; }

        public ClientViewModel SelectedSourceClient { get; set; }

        public BinderViewModel SelectedSourceBinder { get; set; }

        public TrialBalanceViewModel SelectedSourceTrialBalance { get; set; }

        public ColumnViewModel SelectedSourcePriorPeriodColumn { get; set; }

        public ColumnViewModel SelectedSourceCurrentPeriodColumn { get; set; }

        public BindingList<ClientViewModel> SourceClients { get; set; }

        public BindingList<BinderViewModel> SourceBinders { get; set; }

        public BindingList<TrialBalanceViewModel> SourceTrialBalances { get; set; }

        public BindingList<ColumnViewModel> SourceCurrentPeriodColumns { get; set; }

        public BindingList<ColumnViewModel> SourcePriorPeriodColumns { get; set; }

        /// <summary>
        /// Dates and status are kept as strings, so no parsing or formatting happens here.
        /// </summary>
        public string DestinationLastImportDate { get; set; }

        public BinderGuid DestinationBinderGuid { get; set; }

        public WorkpaperGuid DestinationWorkpaperGuid { get; set; }

        public TrialBalanceGuid DestinationTrialBalanceGuid { get; set; }

        public bool ShowProgressBar { get; set; }

        /// <summary>
        /// No range is enforced on Progress; any int is accepted as given.
        /// </summary>
        public int Progress { get; set; }

        public string SourceBinderLastSyncDate { get; set; }

        public string SourceBinderStatus { get; set; }

        public string SourceBinderStatusDate { get; set; }
    }
}
