// The journal entry validation requests that 019's handlers (JournalEntry*ValidateRequestHandler) take and 129's
// journal entry presenter sends; their source is not in the tree. Written in the shape of their sibling
// JournalEntryLineAccountValidateRequest: identifying keys in, ValidationResult out (set by the handler).
using System;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Requests
{
    /// <summary>Checks a journal entry number: in range and not used by another entry of the trial balance.</summary>
    public class JournalEntryNumberValidateRequest
    {
        public ValidationResult Result;

        public BinderGuid BinderGuid { get; set; }
        public WorkpaperGuid WorkpaperGuid { get; set; }
        public Guid JournalEntryGuid { get; set; }
        public int JournalEntryNo { get; set; }
    }

    /// <summary>Checks one journal entry line's debit and credit amounts.</summary>
    public class JournalEntryLineDebitCreditValidateRequest
    {
        public ValidationResult Result;

        public BinderGuid BinderGuid { get; set; }
        public WorkpaperGuid WorkpaperGuid { get; set; }
        public Guid JournalEntryGuid { get; set; }
        public int Id { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
    }

    /// <summary>Checks one journal entry line: its account and its debit and credit amounts.</summary>
    public class JournalEntryLineValidateRequest
    {
        public ValidationResult Result;

        public BinderGuid BinderGuid { get; set; }
        public WorkpaperGuid WorkpaperGuid { get; set; }
        public Guid JournalEntryGuid { get; set; }
        public int Id { get; set; }
        public int AccountId { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        public short M3Type { get; set; }
    }
}
