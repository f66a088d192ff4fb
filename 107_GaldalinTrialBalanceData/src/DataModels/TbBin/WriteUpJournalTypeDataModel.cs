using Galdalin.TrialBalance.Data.DALModels.TbBin;
using Galdalin.TrialBalance.Data.DataModels.Common;
using Galdalin.TrialBalance.Data.TbActionRequestDataModels;
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    /// <summary>
    /// Data model for the value of the WriteUpJournalType column.
    /// </summary>
    public class WriteUpJournalTypeDataModel
    {
        #region Private members

        /// <summary>
        /// The fields below have no initializers, so a new instance holds the type defaults: zero
        /// for the ids and ReferenceIntNo, null for every string flag, and DateTime.MinValue for
        /// both dates until a setter runs.
        /// </summary>
        private long _trialBalanceIntId;
        private short _writeUpJournalTypeIntId;
        private string _abbreviation;
        private string _name;
        /// <summary>
        /// This flag and the two repeat flags are kept as strings, not bool, so no set of accepted
        /// values is checked here; callers must agree on the flag text.
        /// </summary>
        private string _usedPrevDtAsDefaultFlg;
        /// <summary>
        /// Because DateTime is a value type, an unset default date reads as DateTime.MinValue
        /// rather than null; treat that value as "not set" when deciding whether a default exists.
        /// </summary>
        private DateTime _defaultTransactionDt;
        private int _referenceIntNo;
        private string _repeatPrevAccountNoFlg;
        private string _repeatPrevAccountDescriptionFlg;
        /// <summary>
        /// Setters store whatever they receive, so nothing here refreshes this time on change; the
        /// caller must set it.
        /// </summary>
        private DateTime _lastUpdatedDtTm;

        #endregion

        #region Properties

        /// <summary>
        /// The value of the TrialBalanceIntId column.
        /// </summary>
        public long TrialBalanceIntId
        {
            get { return _trialBalanceIntId; }
            set { _trialBalanceIntId = value; }
        }

        /// <summary>
        /// The value of the WriteUpJournalTypeIntId column.
        /// </summary>
        public short WriteUpJournalTypeIntId
        {
            get { return _writeUpJournalTypeIntId; }
            set { _writeUpJournalTypeIntId = value; }
        }

        /// <summary>
        /// The value of the Abbreviation column.
        /// </summary>
        public string Abbreviation
        {
            get { return _abbreviation; }
            set { _abbreviation = value; }
        }

        /// <summary>
        /// The value of the Name column.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The value of the UsedPrevDtAsDefaultFlg column.
        /// </summary>
        public string UsedPrevDtAsDefaultFlg
        {
            get { return _usedPrevDtAsDefaultFlg; }
            set { _usedPrevDtAsDefaultFlg = value; }
        }

        /// <summary>
        /// The value of the DefaultTransactionDt column.
        /// </summary>
        public DateTime DefaultTransactionDt
        {
            get { return _defaultTransactionDt; }
            set { _defaultTransactionDt = value; }
        }

        /// <summary>
        /// The value of the ReferenceIntNo column.
        /// </summary>
        public int ReferenceIntNo
        {
            get { return _referenceIntNo; }
            set { _referenceIntNo = value; }
        }

        /// <summary>
        /// The value of the RepeatPrevAccountNoFlg column.
        /// </summary>
        public string RepeatPrevAccountNoFlg
        {
            get { return _repeatPrevAccountNoFlg; }
            set { _repeatPrevAccountNoFlg = value; }
        }

        /// <summary>
        /// The value of the RepeatPrevAccountDescriptionFlg column.
        /// </summary>
        public string RepeatPrevAccountDescriptionFlg
        {
            get { return _repeatPrevAccountDescriptionFlg; }
            set { _repeatPrevAccountDescriptionFlg = value; }
        }

        /// <summary>
        /// The value of the LastUpdatedDtTm column.
        /// </summary>
        public DateTime LastUpdatedDtTm
        {
            get { return _lastUpdatedDtTm; }
            set { _lastUpdatedDtTm = value; }
        }

        #endregion
    }
}
