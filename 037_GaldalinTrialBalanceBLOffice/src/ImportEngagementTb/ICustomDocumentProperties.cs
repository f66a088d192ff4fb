/*
 * Declares operations that reset, save, read and verify import trial balance property data for an
 * Excel interop Workbook, keyed by binder and workpaper guids.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.BL.ImportEngagementTb;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Office.ImportEngagementTb
{
    public interface ICustomDocumentProperties
    {
        void ResetImportTrialBalanceProperties(Workbook workbook);
        void SaveImportTrialBalanceInfo(Workbook workbook, ImportEngagementTrialBalanceBalancesDocumentProperties view);
        ImportEngagementTrialBalanceBalancesDocumentProperties GetProperties(Workbook workbook, BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
        /// <summary>
        /// Overload with no Workbook argument, so which workbook, if any, it reads from is left to
        /// the implementation.
        /// </summary>
        ImportEngagementTrialBalanceBalancesDocumentProperties GetProperties(Infrastructure.BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
        void VerifyGuids(ImportEngagementTrialBalanceBalancesDocumentProperties documentProperties);
    }
}
