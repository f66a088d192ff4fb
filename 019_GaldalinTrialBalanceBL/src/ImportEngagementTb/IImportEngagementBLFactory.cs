/*
 * Declares a single factory that hands out each collaborator the engagement trial-balance import
 * works with. These cover queries, live edits, the importer, quick link updates, change checks,
 * errors, translation, file access, localization and guid checks.
 */
using Galdalin.TrialBalance.BL.Debugging;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
    public interface IImportEngagementBLFactory
    {
        IImportEngagementQueries GetQueries();
        ITBLiveEditMgr GetLiveEditManager();
        IImportEngagementTrialBalanceBalances GetImporter();
         ITBQuickLinkUpdate GetTbQuickLinkUpdate();
        ICheckSourceTrialBalancesForChanges GetDiffChecker();
        IErrorHandler GetErrorHandler();
        IImportEngagementBLTranslator GetTranslator();
        IWrapFileSystem GetFileSystem();
        ILocalizer GetLocalizer();
        IVerifyEntityGuids GetGuidVerifier();
    }
}
