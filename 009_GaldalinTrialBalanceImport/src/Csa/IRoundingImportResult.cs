namespace Galdalin.TrialBalance.Import.Csa
{
    /// <summary>
    /// Rounding outcome shared by CSA and SyvoFen results; the amount is carried as text.
    /// </summary>
    public interface IRoundingImportResult
    {
        string RoundingAccountNumber { get; set; }
        string RoundingAccountDescription { get; set; }
        string RoundingAmount { get; set; }
    }
}
