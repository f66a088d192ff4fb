/*
 * Plain data holder, with no logic, for updating one journal entry and its lines in a single
 * request. It carries binder, workpaper and entry identifiers, period and numbering values, header
 * text, three string flags, and the nested line records.
 */
using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Requests
{
    public class JournalEntryWithLinesUpdateRequest
    {
        /// <summary>
        /// Each line keeps debit and credit as two separate decimal fields rather than one signed
        /// amount.
        /// </summary>
        public class JournalEntryLine
        {
            public int Id { get; set; }
            public int AccountId { get; set; }
            public decimal Debit { get; set; }
            public decimal Credit { get; set; }
            public short M3Type { get; set; }
            public string Link { get; set; }
        }

        public BinderGuid BinderGuid { get; set; }
        public WorkpaperGuid WorkpaperGuid { get; set; }
        public Guid JournalEntryGuid { get; set; }
        public short PeriodTypeIntId { get; set; }
        public short PeriodIntNo { get; set; }
        public int JournalEntryTypeIntId { get; set; }
        public int JournalEntryNo { get; set; }
        public DateTime TranDate { get; set; }
        public string Description { get; set; }
        public string WorkpaperReference { get; set; }
        public string RecurringOnRollforwardFlg { get; set; }
        public string ReversingOnRollforwardFlg { get; set; }
        public string EmptyRecurringOnRollForwardFlg { get; set; }
        public string Note { get; set; }
        /// <summary>
        /// Lines has no initializer, so it stays null unless the caller sets it; readers must
        /// handle that.
        /// </summary>
        public List<JournalEntryLine> Lines { get; set; }
    }
}
