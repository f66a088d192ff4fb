/*
 * Field carrier for updating a journal entry line's account and debit and credit amounts. It is
 * addressed by binder, consolidated document id and consolidated trial balance id. Unlike the
 * column requests, it uses auto-properties rather than public fields.
 */
using System;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Requests
{
        public class JournalEntryLineUpdateRequest
        {
                public BinderGuid BinderGuid { get; set; }
                public AlternateWorkpaperGuid ConsolidatedDocId { get; set; }
                public long ConsolidatedTrialBalanceId { get; set; }

                public int JournalEntryLineId { get; set; }
                public int AccountId { get; set; }

                public decimal Debit { get; set; }
                public decimal Credit { get; set; }

                public short M3Type { get; set; }
                public Guid JournalEntryGuid { get; set; }
        }
}
