/*
 * Holds a set of configuration values as plain mutable properties, each backed by a private field
 * with no logic in its getter or setter. Nothing in the class checks ranges or relates one value
 * to another, so nothing stops AlertThreshold from being set below WarnThreshold. Callers keep any
 * such consistency themselves. An instance starts from the parameterless constructor and is filled
 * one property at a time.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class BinConfiguration
    {
        /// <summary>
        /// Until assigned, fields keep C# defaults: 0 for the ints and the byte, false for the
        /// Booleans, null for serverName, DateTime.MinValue for the three dates and Guid.Empty for
        /// activeBin.
        /// </summary>
        private int serverID;
        private string serverName;
        private Boolean singleBin;
        private Boolean dBSizeIsLimited;
        private int maxDBSizeInMB;
        private int maxBinders;
        private DateTime lastChangedDate;
        private Guid activeBin;
        /// <summary>
        /// Being a byte, this holds only 0 to 255, and no named values are given here, so the
        /// meaning of each number rests with the code that writes it.
        /// </summary>
        private byte binCreationStatus;
        private DateTime binCreationStartTime;
        private int warnThreshold;
        private int alertThreshold;
        private int binCreationTimeOut;
        private int binderCreationTimeOut;
        private DateTime lastReportedDate;

        public int ServerID
        {
            get { return serverID; }
            set { serverID = value; }
        }

        public string ServerName
        {
            get { return serverName; }
            set { serverName = value; }
        }

        public Boolean SingleBin
        {
            get { return singleBin; }
            set { singleBin = value; }
        }

        public Boolean DBSizeIsLimited
        {
            get { return dBSizeIsLimited; }
            set { dBSizeIsLimited = value; }
        }

        /// <summary>
        /// The setter stores the value whether or not DBSizeIsLimited is true, and takes zero or
        /// negative numbers unchanged.
        /// </summary>
        public int MaxDBSizeInMB
        {
            get { return maxDBSizeInMB; }
            set { maxDBSizeInMB = value; }
        }

        public int MaxBinders
        {
            get { return maxBinders; }
            set { maxBinders = value; }
        }

        public DateTime LastChangedDate
        {
            get { return lastChangedDate; }
            set { lastChangedDate = value; }
        }

        public Guid ActiveBin
        {
            get { return activeBin; }
            set { activeBin = value; }
        }

        public byte BinCreationStatus
        {
            get { return binCreationStatus; }
            set { binCreationStatus = value; }
        }

        public DateTime BinCreationStartTime
        {
            get { return binCreationStartTime; }
            set { binCreationStartTime = value; }
        }

        public int WarnThreshold
        {
            get { return warnThreshold; }
            set { warnThreshold = value; }
        }

        public int AlertThreshold
        {
            get { return alertThreshold; }
            set { alertThreshold = value; }
        }

        public int BinCreationTimeOut
        {
            get { return binCreationTimeOut; }
            set { binCreationTimeOut = value; }
        }

        public int BinderCreationTimeOut
        {
            get { return binderCreationTimeOut; }
            set { binderCreationTimeOut = value; }
        }

        public DateTime LastReportedDate
        {
            get { return lastReportedDate; }
            set { lastReportedDate = value; }
        }

        /// <summary>
        /// The empty constructor leaves every field at its default, so a new instance has
        /// ServerName null and all three dates at DateTime.MinValue until they are set.
        /// </summary>
        public BinConfiguration()
        {

        }
    }
}
