using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    /// <summary>
    /// Data model for the value of a row from the GroupingList table.
    /// </summary>
    public class GroupingListDataModel
    {
        #region Private members

        /// <summary>
        /// Unlike the other models, these fields drop the IntId and DtTm endings; the summaries map
        /// each property to its column name, for example Id to GroupingListIntId.
        /// </summary>
        private long _trialBalanceId;
        private int _id;
        /// <summary>
        /// Short covers -32768 to 32767, which fits a four-digit year; a new instance reads 0 until
        /// it is set.
        /// </summary>
        private short _creationYear;
        /// <summary>
        /// Both flags are free strings with null as the starting value, so a check for a particular
        /// flag value must also cope with null.
        /// </summary>
        private string _doNotDeleteFlag;
        private DateTime _lastUpdated;
        private short _m3Status;
        private string _name;
        private string _selectedGroupingListFlag;
        /// <summary>
        /// Sequence starts at 0, so items left unset all share that value and sort with no fixed
        /// order among themselves.
        /// </summary>
        private int _sequence;
        private short _taxEntityNumber;
        /// <summary>
        /// This is the only nullable field, so a missing vendor type stays null instead of turning
        /// into 0; check HasValue before reading Value.
        /// </summary>
        private short? _vendorTypeId;

        #endregion

        #region Properties

        /// <summary>
        /// Value of the TrialBalanceId column.
        /// </summary>
        public long TrialBalanceId
        {
            get { return _trialBalanceId; }
            set { _trialBalanceId = value; }
        }

        /// <summary>
        /// Value of the GroupingListIntId column.
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Value of the CreationYear column.
        /// </summary>
        public short CreationYear
        {
            get { return _creationYear; }
            set { _creationYear = value; }
        }

        /// <summary>
        /// Value of the DoNotDeleteFlag column.
        /// </summary>
        public string DoNotDeleteFlag
        {
            get { return _doNotDeleteFlag; }
            set { _doNotDeleteFlag = value; }
        }

        /// <summary>
        /// Value of the LastUpdated column.
        /// </summary>
        public DateTime LastUpdated
        {
            get { return _lastUpdated; }
            set { _lastUpdated = value; }
        }

        /// <summary>
        /// Value of the M3Status column.
        /// </summary>
        public short M3Status
        {
            get { return _m3Status; }
            set { _m3Status = value; }
        }

        /// <summary>
        /// Value of the Name column.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Value of the SelectedGroupingListFlag column.
        /// </summary>
        public string SelectedGroupingListFlag
        {
            get { return _selectedGroupingListFlag; }
            set { _selectedGroupingListFlag = value; }
        }

        /// <summary>
        /// Value of the Sequence column.
        /// </summary>
        public int Sequence
        {
            get { return _sequence; }
            set { _sequence = value; }
        }

        /// <summary>
        /// Value of the TaxEntityNumber column.
        /// </summary>
        public short TaxEntityNumber
        {
            get { return _taxEntityNumber; }
            set { _taxEntityNumber = value; }
        }

        /// <summary>
        /// Value of the VendorTypeId column
        /// </summary>
        public short? VendorTypeId
        {
            get { return _vendorTypeId; }
            set { _vendorTypeId = value; }
        }

        #endregion
    }
}
