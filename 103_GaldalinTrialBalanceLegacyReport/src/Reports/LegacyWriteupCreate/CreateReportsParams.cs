/*
 * Carries the options for creating writeup reports: the selected journal types, a report name, a
 * black-and-white flag and the trial balance identifier. The constructor sets non-null starting
 * values, and each property only reads or replaces its backing field.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Galdalin.TrialBalance.BL.LegacyReportWriteupCreate;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.LegacyReports.Reports.LegacyWriteupCreate
{
    public class CreateReportsParams
    {
        /// <summary>
        /// Hidden from debugger views so each value shows once, through its property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<WriteupJournalType> selectedTypes;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string reportName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool inBlackAndWhite;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TrialBalanceGuid trialBalanceGuid;

        /// <summary>
        /// Starts with an empty list, an empty name and the empty Guid cast to TrialBalanceGuid;
        /// InBlackAndWhite keeps its default of false.
        /// </summary>
        public CreateReportsParams()
        {
            SelectedTypes = new List<WriteupJournalType>();
            ReportName = string.Empty;
            TrialBalanceGuid = (TrialBalanceGuid)Guid.Empty;
        }

        /// <summary>
        /// The setter stores whatever is passed, null included, so the constructor's empty list
        /// holds only until it is replaced.
        /// </summary>
        public List<WriteupJournalType> SelectedTypes {
            get { return selectedTypes; }
            set { selectedTypes = value; }
        }

        public string ReportName {
            get { return reportName; }
            set { reportName = value; }
        }

        public bool InBlackAndWhite {
            get { return inBlackAndWhite; }
            set { inBlackAndWhite = value; }
        }

        public TrialBalanceGuid TrialBalanceGuid {
            get { return trialBalanceGuid; }
            set { trialBalanceGuid = value; }
        }
    }
}
