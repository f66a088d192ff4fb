using System;
using System.Collections.Generic;
using CFRBinderCleanUp.BL.Cleanup.Plan;

namespace CFRBinderCleanUp.BL.Entity
{
    /// <summary>
    /// Identity is the RecordId generated at construction, not Bid or Cfr, so each instance is
    /// distinct.
    /// </summary>
    public sealed class ProblemBinderRecord : IEquatable<ProblemBinderRecord>
    {
        public string RecordId { get; }

        /// <summary>
        /// This Guid is Not the binder's Guid.
        /// </summary>
        public string Bid { get; set; }

        /// <summary>
        /// This is the guid of the LFR Cfr row.
        /// </summary>
        public string LfrGuid { get; set; }

        /// <summary>
        /// This is the Id of the CFR, which binder is being hold in. It's a concatenation of its name and
        /// server name + db name. 
        /// </summary>
        public string CfrId { get; set; }

        /// <summary>
        /// This is the Cfr Name used by the Cfr Id.
        /// </summary>
        public string CfrName { get; set; }//+ its server name + ":" + db name

        /// <summary>
        /// This is the Cfr Server Name used by the Cfr Id.
        /// </summary>
        public string CfrServerName { get; set; }//+ its server name + ":" + db name


        public DateTime YearEndDtTm { get; set; }

        /// <summary>
        ///     Destination CFR Guid for the Problem Binder. It's a parameter passed in by the calling client -
        ///     The client should be able to ask for the destination in case of inconsistent LFR/CFR.
        /// </summary>
        public string DestCfrGuid { get; set; }

        public bool HasBinBinderRecord { get; set; }

        public bool IsArchived { get; set; }

        public bool IsLocal { get; set; }

        public DateTime LastChangedDtTm { get; set; }

        public Server FoundOnServer { get; set; }

        /// <summary>
        /// KeepLfrlFlag is a user input parameter indicating which record and binder should be kept in the cleanup process.
        /// </summary>
        public bool Keep { get; set; }

        /// <summary>
        /// Set automatically true by the Plan Builder.
        /// </summary>
        public bool EnabledToKeep { get; set; }

        public int RecordIndexOnServer { get; set; }
        public List<Doc> Docs { get; set; }

        public bool BinderDirectoryExists { get; set; }

        public List<string> PhysicalWorkpapersFoundInDirectory { get; set; }

        public string Path { get; set; }

        private Cfr _cfr { get; set; }

        /// <summary>
        /// Setting the Cfr copies its guid, name and server name into the flat fields; Cfr and its
        /// Server must not be null here.
        /// </summary>
        public Cfr Cfr {
            get { return _cfr; }
            set {
                _cfr = value;
                // LfrGuid is taken from the Cfr, so CfrMatches compares records by their Cfr guid
                // once this setter has run.
                LfrGuid = _cfr.Guid;
                CfrName = _cfr.Name;
                CfrServerName = _cfr.Server.Name;
            }
        }

        public CleanUpPlan CleanUpPlan { get; set; }

        public List<BinderRecordProblem> Problems { get; set; }

        private ProblemBinder _problemBinder { get; set; }

        /// <summary>
        /// This is the related parent problem binder which includes this record.
        /// </summary>
        public ProblemBinder ProblemBinder
        {
            get { return _problemBinder; }
            // Setting the parent also adds this record to the parent's list, so assigning it twice
            // adds a duplicate entry.
            set
            {
                _problemBinder = value;
                // Bid and names are copied at the time of assignment and do not follow later
                // changes to the parent.
                Bid = _problemBinder.Bid;
                BinderName = _problemBinder.BinderName;
                BinderIndex = _problemBinder.BinderIndex;
                _problemBinder.ProblemBinderRecords.Add(this);
            }
        }

        /// <summary>
        /// Only selected problem binderRecords will be fixed.
        /// </summary>
        public bool Selected { get; set; }

        /// <summary>
        /// BinderRecordState is used to track or scanner's state machine. Essentially, there are
        /// 2 faults that happen frequently: 1) duplicate records 2) in-transit state/negative count. The scanner
        /// tries to detect and locate those faults so that the developer can understand the state of the problem binder.
        /// </summary>
        public BinderRecordState State { get; set; }

        /// <summary>
        /// Bid and BinderName, ClientId and ClintName are used for the display of problem binders in the GUI.
        /// </summary>
        public string BinderName { get; set; }
        public string BinderIndex { get; set; }

        public ProblemBinderRecord()
        {
            RecordId = Guid.NewGuid().ToString();
            Keep = false;
            Selected = false;
            Docs = new List<Doc>();
            Problems = new List<BinderRecordProblem>();
            PhysicalWorkpapersFoundInDirectory = new List<string>();
            // ProblemBinder is still null at this point, so the record's plan is created with no
            // parent binder.
            CleanUpPlan = new CleanUpPlan(ProblemBinder, CleanUpPlanLevel.Record);

            BinderDirectoryExists = false;
        }

        public bool HasBinBinderRecordOrIsArchived {
            get { return HasBinBinderRecord || IsArchived; }
        }

        /// <summary>
        /// Compares hosting by LfrGuid; records whose Cfr was never set match each other through
        /// the null guid.
        /// </summary>
        public bool CfrMatches(ProblemBinderRecord other)
        {
            return LfrGuid == other.LfrGuid;
        }

        public bool Equals(ProblemBinderRecord other)
        {
            if (other == null)
            {
                return false;
            }

            //Check whether the compared object reference is the same.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return RecordId == other.RecordId;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((ProblemBinderRecord)obj);
        }

        public override int GetHashCode()
        {
            return RecordId == null ? 0 : RecordId.GetHashCode();
        }
    }
}
