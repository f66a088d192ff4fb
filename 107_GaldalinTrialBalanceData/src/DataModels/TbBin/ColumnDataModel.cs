/*
 * Describes a trial balance column through ids, text and a timestamp in mutable auto-properties,
 * with no logic or validation.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class ColumnDataModel
    {
        public Int64 TrialBalanceId { get; set; }
        public Int16 Id
        {
            get;
            set;
        }
        /// <summary>
        /// Nullable, so null can mean no value, unlike the plain Int16 ids, which default to 0.
        /// </summary>
        public Int16? ReferencedId
        {
            get;
            set;
        }
        public Int16 BalanceId
        {
            get;
            set;
        }
        public Int16? PriorPeriodNumber
        {
            get;
            set;
        }
        public string Description
        {
            get;
            set;
        }
        public string Abbreviation
        {
            get;
            set;
        }
        /// <summary>
        /// Held as raw text; nothing here parses or checks it.
        /// </summary>
        public string Formula
        {
            get;
            set;
        }
        public DateTime LastUpdated
        {
            get;
            set;
        }

    }
}
