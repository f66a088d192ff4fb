/*
 * Adds CSA-only steps to the third-party proxy: opening a CSA database, lock and password checks
 * with a password prompt, an import option, and the CSA account grouping list.
 */
using Galdalin.TrialBalance.Import.ThirdParty;

namespace Galdalin.TrialBalance.Import.Csa
{
    public interface ICsaImportProxy : IThirdPartyImportProxy
    {
        string BalanceType { set; }
        int NumPeriodsPerYear { get; }
        int PriorPeriods { set; }
        void Configure(ICsaImportRequest request);
        string CsaAccountGroupingListName();
        void InsertCsaAccountGroupingList();
        bool IsLocked(string fileName);
        bool IsPasswordProtected();
        bool OpenCsaDatabase(string fileName);
        int PromptForPassword();
        void SetImportOption(int nImportOption);
    }
}
