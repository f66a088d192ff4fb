/*
 * Carries the inputs for adding one journal entry line as settable properties, with no logic or
 * validation of its own.
 */
using System;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Requests
{
    public class JournalEntryLineAddRequest
    {
        public BinderGuid BinderGuid { get; set; }
        public AlternateWorkpaperGuid ConsolidatedDocId { get; set; }
        public long ConsolidatedTrialBalanceId { get; set; }
        public int AccountId { get; set; }
        /// <summary>
        /// Debit and Credit are separate decimals; either one left unset stays zero.
        /// </summary>
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        public short M3Type { get; set; }
        public Guid JournalEntryGuid { get; set; }
    }
}
