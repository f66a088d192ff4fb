using System.Diagnostics;
using Galdalin.TrialBalance.Import.Common;

namespace Galdalin.TrialBalance.Import.GaldalinTb
{
    /// <summary>
    /// Holds the outcome of a trial balance import. Only three values come from the request; the
    /// rest stay at their defaults (null, false or 0) until the import code sets them.
    /// </summary>
    public class GaldalinTbImportResult: IGaldalinTbImportResult
    {
        public string ClientFilePath {
            get {
                string val;
                val = this.clientFilePath;
                return val;
            }
            set { this.clientFilePath = value; }
        }

        public bool ConvertLeadsAndClassifications {
            get {
                bool val;
                val = this.convertLeadsAndClassifications;
                return val;
            }
            set { this.convertLeadsAndClassifications = value; }
        }

        public bool ConvertTaxCodes {
            get {
                bool val;
                val = this.convertTaxCodes;
                return val;
            }
            set { this.convertTaxCodes = value; }
        }

        public string EngagementTbName {
            get {
                string val;
                val = this.engagementTbName;
                return val;
            }
            set { this.engagementTbName = value; }
        }

        /// <summary>
        /// Count of accounts found invalid during the import. It stays 0 unless the import sets it.
        /// </summary>
        public int InvalidAccountsCount {
            get {
                int val;
                val = this.invalidAccountsCount;
                return val;
            }
            set { this.invalidAccountsCount = value; }
        }

        public bool IsUnderScoreApplied {
            get {
                bool val;
                val = this.isUnderScoreApplied;
                return val;
            }
            set { this.isUnderScoreApplied = value; }
        }

        public string LastPeriod {
            get {
                string val;
                val = this.lastPeriod;
                return val;
            }
            set { this.lastPeriod = value; }
        }

        public string LeadSubLeadGroupName {
            get {
                string val;
                val = this.leadSubLeadGroupName;
                return val;
            }
            set { this.leadSubLeadGroupName = value; }
        }

        public string TaxEntityType {
            get {
                string val;
                val = this.taxEntityType;
                return val;
            }
            set { this.taxEntityType = value; }
        }

        public string TaxGroupingListName {
            get {
                string val;
                val = this.taxGroupingListName;
                return val;
            }
            set { this.taxGroupingListName = value; }
        }

        public string TaxVendorName {
            get {
                string val;
                val = this.taxVendorName;
                return val;
            }
            set { this.taxVendorName = value; }
        }

        /// <summary>
        /// Count of unmapped classifications. It is kept separate from the invalid account count.
        /// </summary>
        public int UnMappedClassCount {
            get {
                int val;
                val = this.unMappedClassCount;
                return val;
            }
            set { this.unMappedClassCount = value; }
        }


        public int NumberOfAccountsImported {
            get {
                int val;
                val = this.numberOfAccountsImported;
                return val;
            }
            set { this.numberOfAccountsImported = value; }
        }


        /// <summary>
        /// Copies only the client file path and the two conversion flags from the request. It
        /// returns this same instance so the call can be chained. A null request throws before any
        /// property is set.
        /// </summary>
        internal IGaldalinTbImportResult InitializeGaldalinTbImportResultFromRequest(IGaldalinTbImportRequest request)
        {
            this.ClientFilePath = request.ClientFilePath;
            this.ConvertTaxCodes = request.ConvertTaxCodes;
            this.ConvertLeadsAndClassifications = request.ConvertLeadsAndClassifications;
            return this;
        }

        /// <summary>
        /// The backing fields are hidden from the debugger, so the watch windows show each value
        /// once, through its property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string clientFilePath;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool convertLeadsAndClassifications;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool convertTaxCodes;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string engagementTbName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int invalidAccountsCount;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isUnderScoreApplied;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string lastPeriod;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string leadSubLeadGroupName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string taxEntityType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string taxGroupingListName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string taxVendorName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int unMappedClassCount;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int numberOfAccountsImported;
    }
}
