/*
 * Carries the outcome of a prior period balance comparison: the list of account balance
 * differences, the log display type to show, and a Worked flag. The constructor starts the list
 * empty, so callers can add to it without creating it first. ToString puts the flags and one line
 * per difference into a single string.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Data.Requests.ImportEngagementTb;

namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
    public class PriorPeriodResults
    {
        private List<PriorPeriodAccountBalanceDifferenceModel> _differences;
        private ImportEngagementTbSourceLogDisplayType _logDisplay;
        private bool _worked;

        public PriorPeriodResults()
        {
            Differences = new List<PriorPeriodAccountBalanceDifferenceModel>();
        }

        public List<PriorPeriodAccountBalanceDifferenceModel> Differences
        {
            get { return _differences; }
            set { _differences = value; }
        }

        public ImportEngagementTbSourceLogDisplayType LogDisplay
        {
            get { return _logDisplay; }
            set { _logDisplay = value; }
        }

        public bool Worked
        {
            get { return _worked; }
            set { _worked = value; }
        }

        /// <summary>
        /// Difference lines are built in a separate builder headed "Differences:" and placed after
        /// the flags. That builder text is itself preceded by the "Differences:" label, so the word
        /// appears twice in the output.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Differences:");
            
            foreach (PriorPeriodAccountBalanceDifferenceModel diff in _differences)
            {
                sb.AppendLine(diff.ToString());
            }
            return ($"LogDisplay: {_logDisplay}, Worked: {_worked}, Differences: {sb}");
        }
    }
}
