using System;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Requests
{
    /// <summary>
    /// Request to create a new journal entry.
    /// </summary>
    public class JournalEntryWithLinesAddRequest
    {
        Infrastructure.BinderGuid binderGuid;
        Infrastructure.WorkpaperGuid workpaperGuid;
        /// <summary>
        /// Period type and period number are shorts, so each holds at most 32767.
        /// </summary>
        short periodTypeIntId;
        short periodIntNo;
        /// <summary>
        /// The type id and entry number default to zero when unset, and no check here rejects zero
        /// or duplicate numbers.
        /// </summary>
        int journalEntryTypeIntId;
        int journalEntryNo;
        /// <summary>
        /// TranDate is a value type and defaults to DateTime.MinValue when never assigned; nothing
        /// here marks it as missing.
        /// </summary>
        DateTime tranDate;
        string description;
        string workpaperReference;
        /// <summary>
        /// The three rollforward flags are strings, not bools; nothing here limits their values, so
        /// whoever reads them decides what counts as set.
        /// </summary>
        string recurringOnRollforwardFlg;
        string reversingOnRollforwardFlg;
        string emptyRecurringOnRollForwardFlg;
        string note;
        /// <summary>
        /// Lines stays null until assigned; no empty list is made, so code that reads Lines must
        /// handle null.
        /// </summary>
        List<JournalEntryLine> lines;

        /// <summary>
        /// Results of the request.
        /// </summary>
        public RequestResults Result;

        /// <summary>
        /// Constructor
        /// </summary>
        public JournalEntryWithLinesAddRequest()
        {
            // Result is created here, so callers can set JournalEntryGuid on a new request without
            // a null check first.
            Result = new RequestResults();
        }

        /// <summary>
        /// Binder identifier for journal entry.
        /// </summary>
        public Infrastructure.BinderGuid BinderGuid { get => binderGuid; set => binderGuid = value; }

        /// <summary>
        /// Workpaper guid for the new journal entry.
        /// </summary>
        public Infrastructure.WorkpaperGuid WorkpaperGuid {
            get => workpaperGuid; set => workpaperGuid = value;
        }

        /// <summary>
        /// Period type for new entry.
        /// </summary>
        public short PeriodTypeIntId {
            get => periodTypeIntId; set => periodTypeIntId = value;
        }

        /// <summary>
        /// Period for new entry.
        /// </summary>
        public short PeriodIntNo {
            get => periodIntNo; set => periodIntNo = value;
        }

        /// <summary>
        /// Journal entry type.
        /// </summary>
        public int JournalEntryTypeIntId { get => journalEntryTypeIntId; set => journalEntryTypeIntId = value; }

        /// <summary>
        /// Journal entry no.
        /// </summary>
        public int JournalEntryNo { get => journalEntryNo; set => journalEntryNo = value; }

        /// <summary>
        /// Journal entry date.
        /// </summary>
        public DateTime TranDate { get => tranDate; set => tranDate = value; }

        /// <summary>
        /// Journal entry description.
        /// </summary>
        public string Description { get => description; set => description = value; }

        /// <summary>
        /// The workpaper reference for the new journal entry.
        /// </summary>
        public string WorkpaperReference { get => workpaperReference; set => workpaperReference = value; }

        /// <summary>
        /// Recurring on rollforward flag.
        /// </summary>
        public string RecurringOnRollforwardFlg { get => recurringOnRollforwardFlg; set => recurringOnRollforwardFlg = value; }

        /// <summary>
        /// Reversing on rollforward flg.
        /// </summary>
        public string ReversingOnRollforwardFlg { get => reversingOnRollforwardFlg; set => reversingOnRollforwardFlg = value; }

        /// <summary>
        /// Empty recurring on rollforward flg.
        /// </summary>
        public string EmptyRecurringOnRollForwardFlg { get => emptyRecurringOnRollForwardFlg; set => emptyRecurringOnRollForwardFlg = value; }

        /// <summary>
        /// Journal entry note.
        /// </summary>
        public string Note { get => note; set => note = value; }

        /// <summary>
        /// The lines for the new journal entry.
        /// </summary>
        public List<JournalEntryLine> Lines { get => lines; set => lines = value; }

        /// <summary>
        /// Entity for a line of a journal entry.
        /// </summary>
        public class JournalEntryLine
        {
            int accountId;
            /// <summary>
            /// A line keeps its debit and credit apart; nothing here requires one of them to be
            /// zero or the entry's lines to balance.
            /// </summary>
            decimal debit;
            decimal credit;
            /// <summary>
            /// Zero is the default when M3Type is not assigned.
            /// </summary>
            short m3Type;
            string link;

            /// <summary>
            /// The account id used by the respective line.
            /// </summary>
            public int AccountId { get => accountId; set => accountId = value; }

            /// <summary>
            /// The monetary debit amount of the line.
            /// </summary>
            public decimal Debit { get => debit; set => debit = value; }

            /// <summary>
            /// The monetary credit amount of the line.
            /// </summary>
            public decimal Credit { get => credit; set => credit = value; }

            /// <summary>
            /// M3 Type for the account.
            /// </summary>
            public short M3Type { get => m3Type; set => m3Type = value; }

            /// <summary>
            /// Line link method. 
            /// </summary>
            public string Link { get => link; set => link = value; }
        }

        /// <summary>
        /// Entity for results of request.
        /// </summary>
        public class RequestResults
        {
            /// <summary>
            /// Guid.Empty remains here until the add stores the new entry's identifier, so an empty
            /// value means none was set.
            /// </summary>
            Guid journalEntryGuid;

            /// <summary>
            /// Journal entry guid added.
            /// </summary>
            public Guid JournalEntryGuid { get => journalEntryGuid; set => journalEntryGuid = value; }
        }
    }
}
