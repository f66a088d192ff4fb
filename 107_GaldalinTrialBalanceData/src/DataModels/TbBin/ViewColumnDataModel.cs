/*
 * Records one column number and its Sequence value for a trial balance and view, plus a
 * last-updated time; the properties copy values to and from backing fields without any checks.
 */
using PostSharp.Patterns.Diagnostics;
using System;
using System.Data.Linq.Mapping;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    [Log(AttributeExclude = true)]
    public class ViewColumnDataModel
    {
        private long _TrialBalanceIntId;
        private short _TbviewIntId;
        private short _ColumnId;
        /// <summary>
        /// As a short, Sequence ranges from -32768 to 32767; nothing here enforces uniqueness or
        /// ordering across records.
        /// </summary>
        private short _Sequence;
        private DateTime _LastUpdatedDtTm;

        public long TrialBalanceIntId { get => _TrialBalanceIntId; set => _TrialBalanceIntId = value; }
        public short TbviewIntId { get => _TbviewIntId; set => _TbviewIntId = value; }
        public short ColumnId { get => _ColumnId; set => _ColumnId = value; }
        public short Sequence { get => _Sequence; set => _Sequence = value; }
        public DateTime LastUpdatedDtTm { get => _LastUpdatedDtTm; set => _LastUpdatedDtTm = value; }
    }
}
