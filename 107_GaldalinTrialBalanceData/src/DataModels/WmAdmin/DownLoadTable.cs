/*
 * Carries a table name with a nullable last-changed time, a nullable order number, a nullable flag
 * and an integer id; every property only reads or writes its own private field, with no checks.
 */
using System;
using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Recording;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    /// <summary>
    /// DownLoadTable class
    /// </summary>
    public class DownLoadTable
    {
        private string tableName;
        public string TableName { get { return tableName; } set { tableName = value; } }

        private DateTime? lastChangedDate;
        public DateTime? lastchangeddate { get { return lastChangedDate; } set { lastChangedDate = value; } }

        /// <summary>
        /// Nullable, so an order that was never set stays null rather than 0, and any sort on it
        /// needs a rule for null.
        /// </summary>
        private short? syncOrder;
        public short? SyncOrder { get { return syncOrder; } set { syncOrder = value; } }

        private bool? resetDBFlag64;
        public bool? ResetDBFlag64 { get { return resetDBFlag64; } set { resetDBFlag64 = value; } }

        private int spid;
        public int SpId { get { return spid; } set { spid = value; } }
    }
}
