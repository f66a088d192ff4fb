/*
 * Holds what a difference build produced: the current-period and prior-period account difference
 * lists, the log display type and whether the build worked. Each property only reads or writes its
 * backing field, so the lists are held by reference and stay null until set.
 */
using System.Collections.Generic;
using System.Text;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Data.Requests.ImportEngagementTb;

namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
    public class TrialBalanceBalancesDifferenceResults
    {
        private List<AccountBalanceDifferenceModel> _currentPeriodDifferences;
        private List<PriorPeriodAccountBalanceDifferenceModel> _priorPeriodDifferences;
        private ImportEngagementTbSourceLogDisplayType _logDisplayType;
        private bool _worked;

        public List<AccountBalanceDifferenceModel> CurrentPeriodDifferences
        {
            get => _currentPeriodDifferences;
            set => _currentPeriodDifferences = value;
        }

        public List<PriorPeriodAccountBalanceDifferenceModel> PriorPeriodDifferences
        {
            get => _priorPeriodDifferences;
            set => _priorPeriodDifferences = value;
        }

        public ImportEngagementTbSourceLogDisplayType LogDisplayType
        {
            get => _logDisplayType;
            set => _logDisplayType = value;
        }

        public bool Worked
        {
            get => _worked;
            set => _worked = value;
        }

        public override string ToString()
        {
            var cpDiff = new StringBuilder();
            cpDiff.AppendLine("Current Period Differences");
            // Null lists are skipped, so a partly filled result can still be formatted.
            if (CurrentPeriodDifferences != null)
            {
                foreach (var cp in CurrentPeriodDifferences)
                {
                    cpDiff.AppendLine(cp.ToString());
                }
            }

            var ppDiff = new StringBuilder();
            ppDiff.AppendLine("Prior Period Differences");
            if (PriorPeriodDifferences != null)
            {
                foreach (var cp in PriorPeriodDifferences)
                {
                    ppDiff.AppendLine(cp.ToString());
                }
            }

            // The returned string holds the display type, the Worked flag and each list's own
            // string form as produced by interpolation.
            var info = $"LogDisplayType: {LogDisplayType}, Worked: {Worked}, " +
                       $"CurrentPeriodDifferences: {CurrentPeriodDifferences}, " +
                       $"PriorPeriodDifferences: {PriorPeriodDifferences}"; 
            
            return info;
        }
    }
}
