/*
 * Holds one record as mutable properties over private fields, with no validation or derived
 * values. Three of them, ServerGuid, LastChangedDate and MDBSize, are nullable, so a missing value
 * can be told apart from a default one. The rest fall back to C# defaults. Callers create it with
 * the parameterless constructor and assign properties one by one.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class BinDataModel
    {

        #region Private/Protected Members

        private Guid binGuid;
        private string binName;
        private string binDBName;
        private Guid? serverGuid;
        private string path;
        private DateTime createDateTime;
        private DateTime? lastChangedDate;
        /// <summary>
        /// A short with no named values here, so any number in its range is stored as given.
        /// </summary>
        private short dBFlag;
        private int? mDBSize;
        private int maxBinders;
        /// <summary>
        /// Offline and Full are independent flags, and nothing here ties Full to MDBSize or
        /// MaxBinders.
        /// </summary>
        private Boolean offline;
        private Boolean full;


        #endregion

        #region Public properties

        public Guid BinGuid
        {
            get { return binGuid; }
            set { binGuid = value; }
        }

        public string BinName
        {
            get { return binName; }
            set { binName = value; }
        }

        public string BinDBName
        {
            get { return binDBName; }
            set { binDBName = value; }
        }

        public Guid? ServerGuid
        {
            get { return serverGuid; }
            set { serverGuid = value; }
        }

        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        public DateTime CreateDateTime
        {
            get { return createDateTime; }
            set { createDateTime = value; }
        }

        public DateTime? LastChangedDate
        {
            get { return lastChangedDate; }
            set { lastChangedDate = value; }
        }

        public short DBFlag
        {
            get { return dBFlag; }
            set { dBFlag = value; }
        }

        public int? MDBSize
        {
            get { return mDBSize; }
            set { mDBSize = value; }
        }

        public int MaxBinders
        {
            get { return maxBinders; }
            set { maxBinders = value; }
        }

        public Boolean Offline
        {
            get { return offline; }
            set { offline = value; }
        }

        public Boolean Full
        {
            get { return full; }
            set { full = value; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// The empty constructor leaves BinGuid as Guid.Empty, the strings null and CreateDateTime
        /// as DateTime.MinValue until set.
        /// </summary>
        public BinDataModel()
        {

        } 
        #endregion
    }
}
