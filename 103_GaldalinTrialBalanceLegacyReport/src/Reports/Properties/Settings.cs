/*
 * Holds report display options, each as a nullable bool with three states: true, false or null. No
 * constructor or initializer assigns them, so all six start as null, and the properties do nothing
 * beyond reading and writing their fields.
 */
using System.Diagnostics;

namespace Galdalin.TrialBalance.LegacyReports.Reports.Properties
{
    public class Settings
    {
        /// <summary>
        /// Kept out of debugger views; the matching property shows the value instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? hideEmptyGroups;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? hideEmptyAccounts;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? printAsBlackAndWhite;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? showWorkpaperReference;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? includeSumAg;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? includeNetIncome;
        /// <summary>
        /// Returns null until a value is assigned, so a caller using it in a condition needs a
        /// fallback such as GetValueOrDefault() or ?? false.
        /// </summary>
        public bool? HideEmptyGroups {
            get { return hideEmptyGroups; }
            set { hideEmptyGroups = value; }
        }

        public bool? HideEmptyAccounts {
            get { return hideEmptyAccounts; }
            set { hideEmptyAccounts = value; }
        }

        public bool? PrintAsBlackAndWhite {
            get { return printAsBlackAndWhite; }
            set { printAsBlackAndWhite = value; }
        }

        public bool? ShowWorkpaperReference {
            get { return showWorkpaperReference; }
            set { showWorkpaperReference = value; }
        }

        public bool? IncludeSumAg {
            get { return includeSumAg; }
            set { includeSumAg = value; }
        }

        public bool? IncludeNetIncome {
            get { return includeNetIncome; }
            set { includeNetIncome = value; }
        }
    }
}
