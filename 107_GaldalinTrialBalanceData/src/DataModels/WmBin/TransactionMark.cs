/*
 * Holds a MarkedText string, an integer spid and a last-update timestamp as plain read/write
 * properties over private fields, with no validation or logic.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmBin
{
    public class TransactionMark
    {
        private int _spid;
        public int spid
        {
            get { return _spid; }
            set { _spid = value; }
        }

        private string _MarkedText;
        public string MarkedText
        {
            get { return _MarkedText; }
            set { _MarkedText = value; }
        }

        private DateTime _LastUpdatedDtTm;
        /// <summary>
        /// Non-nullable, so it reads DateTime.MinValue until set.
        /// </summary>
        public DateTime LastUpdatedDtTm
        {
            get { return _LastUpdatedDtTm; }
            set { _LastUpdatedDtTm = value; }
        }
    }
}
