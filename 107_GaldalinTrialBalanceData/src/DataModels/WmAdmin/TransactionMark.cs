/*
 * Holds an integer spid, a marked text string and a last-update timestamp, each passed straight
 * through to its private field.
 */
using System;
namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin {
    public class TransactionMark {
        #region Properties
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
        /// <summary>
        /// LastUpdatedDtTm is not nullable, so an unset instance reports DateTime.MinValue rather
        /// than null.
        /// </summary>
        private System.DateTime _LastUpdatedDtTm;
        public System.DateTime LastUpdatedDtTm
        {
            get { return _LastUpdatedDtTm; }
            set { _LastUpdatedDtTm = value; }
        }
        #endregion
    }
}
