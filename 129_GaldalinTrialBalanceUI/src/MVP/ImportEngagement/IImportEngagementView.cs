/*
 * Declares the import engagement dialog, which holds an ImportEngagementViewModel. The Bind, Set
 * and Apply methods refresh the dialog's controls when the presenter calls them. UpdateProgressBar
 * takes a percentage, and WindowHandle gives the native window handle as an int.
 */
namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement
{
    using System;

    public interface IImportEngagementView : IDisposable
    {
        int WindowHandle { get; }
        ImportEngagementViewModel ViewModel { get; set; }

        void ApplyEnablements();
        void BindSourceClients();
        void BindSourceTrialBalances();
        void UpdateProgressBar(int percent);
        void BindSourceBinders();
        void BindSourcePriorPeriodColumns();
        void BindSourceCurrentPeriodColumns();
        void SetSelectedSourceClient(ClientViewModel selectedClient);
        void SetSelectedSourceBinder(BinderViewModel selectedBinder);
        void ApplySourceBinderInfo();
        void SetSelectedTrialBalance(TrialBalanceViewModel selectedTrialBalance);
        void SetImportCurrentPeriodColumn(Boolean isChecked);
        void SetSelectedSourceCurrentPeriodColumn(ColumnViewModel column);
        void SetImportPriorPeriodColumn(Boolean isChecked);
        void SetSelectedSourcePriorPeriodColumn(ColumnViewModel column);
        /// <summary>
        /// One flag chooses the mode: true means append, false means overwrite.
        /// </summary>
        void SetAppendOverwrite(Boolean isAppend);
        /// <summary>
        /// Takes the last import date as ready-made display text.
        /// </summary>
        void SetLastImportDate(String importDateText);
        void CloseDialog();
        void ShowDialog();
        void Attach(IImportEngagementPresenter presenter);
    }
}
