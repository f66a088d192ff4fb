/*
 * Holds the values a legacy writeup-create view shows and edits: the trial balances and writeup
 * journal types on offer, the chosen trial balance, the report name and a black-and-white flag.
 * The constructor starts both lists empty and the name as an empty string. Readers therefore need
 * no null checks unless a caller later assigns null. CurrentTrialBalance stays null until set.
 */
using System.Collections.Generic;

namespace Galdalin.TrialBalance.UI.MVP.LegacyReportWriteupCreate
{
    public class LegacyReportWriteupCreateViewModel
    {
        private List<TrialBalanceViewModel> _availableTrialBalances;
        private List<WriteupJournalTypeViewModel> _availableWriteUpJournalTypes;
        private string _reportName;
        private TrialBalanceViewModel _currentTrialBalance;
        private bool _inBlackAndWhite;

        public LegacyReportWriteupCreateViewModel()
        {
            ReportName = string.Empty;
            AvailableWriteUpJournalTypes = new List<WriteupJournalTypeViewModel>();
            AvailableTrialBalances = new List<TrialBalanceViewModel>();
        }

        public List<TrialBalanceViewModel> AvailableTrialBalances
        {
            get { return _availableTrialBalances; }
            set { _availableTrialBalances = value; }
        }

        public List<WriteupJournalTypeViewModel> AvailableWriteUpJournalTypes
        {
            get { return _availableWriteUpJournalTypes; }
            set { _availableWriteUpJournalTypes = value; }
        }

        public string ReportName
        {
            get { return _reportName; }
            set { _reportName = value; }
        }

        /// <summary>
        /// Nothing checks that the value is one of AvailableTrialBalances; this setter, like the
        /// others, accepts any value including null.
        /// </summary>
        public TrialBalanceViewModel CurrentTrialBalance
        {
            get { return _currentTrialBalance; }
            set { _currentTrialBalance = value; }
        }

        public bool InBlackAndWhite
        {
            get { return _inBlackAndWhite; }
            set { _inBlackAndWhite = value; }
        }
    }
} 
