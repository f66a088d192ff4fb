using System.ComponentModel;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.UI.MVP.ColumnSetup
{
    /// <summary>
    /// One trial balance in the column setup's trial balance combo (DisplayMember "Display"), written here from its
    /// callers (ColumnSetupPresenter, ColumnSetupView).
    /// </summary>
    public class TrialBalanceColumnSetupViewModel
    {
        public TrialBalanceColumnSetupViewModel(ITrialBalanceEntity trialBalance)
        {
            TrialBalance = trialBalance;
        }

        public ITrialBalanceEntity TrialBalance { get; private set; }

        public string Display
        {
            get { return string.IsNullOrEmpty(TrialBalance.Index) ? TrialBalance.Name : TrialBalance.Index + " " + TrialBalance.Name; }
        }
    }

    /// <summary>
    /// One entry of the balance type combo (DisplayMember "Description"): a balance column of the trial balance, or
    /// the current period when the column is null.
    /// </summary>
    public class BalanceTypeColumnSetupViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Tells the bound control that a field read from the column changed (ColumnSetupPresenter.RefreshViewModels).</summary>
        public void Refresh(string field)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(field));
        }

        public BalanceTypeColumnSetupViewModel(ITrialBalanceEntity trialBalance, IColumnEntity column)
        {
            TrialBalance = trialBalance;
            Column = column;
        }

        public ITrialBalanceEntity TrialBalance { get; private set; }

        public IColumnEntity Column { get; private set; }

        public IBalanceTypeEntity BalanceType
        {
            get { return Column == null ? null : Column.BalanceType; }
        }

        public string Description
        {
            get { return Column == null ? "Current Period" : Column.Description; }
        }
    }

    /// <summary>
    /// One column offered by the "sum of between" and "and" look-ups (ValueMember "Id", DisplayMember "Abbreviation",
    /// columns "Abbreviation" and "Name").
    /// </summary>
    public class ColumnColumnSetupViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Tells the bound control that a field read from the column changed (ColumnSetupPresenter.RefreshViewModels).</summary>
        public void Refresh(string field)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(field));
        }

        public ColumnColumnSetupViewModel(IColumnEntity column)
        {
            Column = column;
        }

        public IColumnEntity Column { get; private set; }

        public short Id
        {
            get { return Column.Id; }
        }

        public string Abbreviation
        {
            get { return Column.Abbreviation; }
        }

        public string Name
        {
            get { return Column.Description; }
        }
    }
}
