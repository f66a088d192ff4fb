/*
 * Holds a result made of account balance differences, a log display value and a success flag, and
 * renders all three as one text string.
 */
using System.Collections.Generic;
using System.Text;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Data.Requests.ImportEngagementTb;

namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
    public class CurrentPeriodResults
    {
        public CurrentPeriodResults()
        {
            // Starting with an empty list lets ToString loop over a new instance without a null
            // check.
            Differences = new List<AccountBalanceDifferenceModel>();
        }
        public List<AccountBalanceDifferenceModel> Differences { get; set; }
        public ImportEngagementTbSourceLogDisplayType LogDisplay { get; set; }
        public bool Worked { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Differences:");
            foreach (var d in Differences)
            {
                sb.AppendLine(d.ToString());
            }

            // Placeholder {0} takes the builder, so the difference lines print last, after
            // LogDisplay and Worked.
            return string.Format("LogDisplay: {1}, Worked: {2}, Differences: {0}", sb, LogDisplay, Worked);
        }
    }
}
