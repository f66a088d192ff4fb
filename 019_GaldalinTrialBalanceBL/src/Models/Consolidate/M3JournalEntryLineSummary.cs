/*
 * Debit and credit totals for one account number and one M3 type.
 */
namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class M3JournalEntryLineSummary
    {
        public string AccountCharNo { get; set; }
        public short M3Type { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
    }
}
