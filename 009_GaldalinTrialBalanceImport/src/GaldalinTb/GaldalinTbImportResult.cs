/*
 * Holds the outcome of a GaldalinTb trial balance import as a set of read/write properties. Each
 * property is backed by a private field with no checks, so any value is stored exactly as given,
 * including null text or a negative count. An instance is first seeded from the import request by
 * InitializeGaldalinTbImportResultFromRequest. That call copies the client file path and the two
 * conversion flags, and the other properties keep their defaults until their setters are called.
 */
using System.Diagnostics;
using Galdalin.TrialBalance.Import.Common;

namespace Galdalin.TrialBalance.Import.GaldalinTb
{
    /// <summary>
    /// The class implements IGaldalinTbImportResult, so callers can hold it through that interface
    /// while the internal initializer stays reachable only inside this assembly.
    /// </summary>
    public class GaldalinTbImportResult: IGaldalinTbImportResult
    {
        public string ClientFilePath {
            get {
                return this.clientFilePath;
            }
            set { this.clientFilePath = value; }
        }

        public bool ConvertLeadsAndClassifications {
            get {
                return this.convertLeadsAndClassifications;
            }
            set { this.convertLeadsAndClassifications = value; }
        }

        public bool ConvertTaxCodes {
            get {
                return this.convertTaxCodes;
            }
            set { this.convertTaxCodes = value; }
        }

        public string EngagementTbName {
            get {
                return this.engagementTbName;
            }
            set { this.engagementTbName = value; }
        }

        /// <summary>
        /// This count and the other two integer counts start at 0. They only change when assigned,
        /// and nothing here adds them up.
        /// </summary>
        public int InvalidAccountsCount {
            get {
                return this.invalidAccountsCount;
            }
            set { this.invalidAccountsCount = value; }
        }

        public bool IsUnderScoreApplied {
            get {
                return this.isUnderScoreApplied;
            }
            set { this.isUnderScoreApplied = value; }
        }

        /// <summary>
        /// The period is kept as plain text and is not parsed or checked.
        /// </summary>
        public string LastPeriod {
            get {
                return this.lastPeriod;
            }
            set { this.lastPeriod = value; }
        }

        public string LeadSubLeadGroupName {
            get {
                return this.leadSubLeadGroupName;
            }
            set { this.leadSubLeadGroupName = value; }
        }

        public string TaxEntityType {
            get {
                return this.taxEntityType;
            }
            set { this.taxEntityType = value; }
        }

        public string TaxGroupingListName {
            get {
                return this.taxGroupingListName;
            }
            set { this.taxGroupingListName = value; }
        }

        public string TaxVendorName {
            get {
                return this.taxVendorName;
            }
            set { this.taxVendorName = value; }
        }

        public int UnMappedClassCount {
            get {
                return this.unMappedClassCount;
            }
            set { this.unMappedClassCount = value; }
        }


        public int NumberOfAccountsImported {
            get {
                return this.numberOfAccountsImported;
            }
            set { this.numberOfAccountsImported = value; }
        }


        /// <summary>
        /// Copies only ClientFilePath, ConvertTaxCodes and ConvertLeadsAndClassifications from the
        /// request. It returns this same instance, so a caller can create, seed and pass on the
        /// result in one expression.
        /// </summary>
        internal IGaldalinTbImportResult InitializeGaldalinTbImportResultFromRequest(IGaldalinTbImportRequest request)
        {
            // The request is dereferenced right away, so a null request throws here before any
            // field is set.
            this.ClientFilePath = request.ClientFilePath;
            this.ConvertTaxCodes = request.ConvertTaxCodes;
            this.ConvertLeadsAndClassifications = request.ConvertLeadsAndClassifications;
            return this;
        }

        /// <summary>
        /// Each backing field is hidden from the debugger, so a watch window lists every value
        /// once, under its property name.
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
