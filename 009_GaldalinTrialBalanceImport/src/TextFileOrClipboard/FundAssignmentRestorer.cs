/*
 * Keeps fund assignments that an appending import would otherwise lose. Initialize runs before the
 * accounts are imported and saves every account that has a fund, together with its fund id.
 * RestoreLostFundAssignments runs after the import and joins that snapshot by account number with
 * the accounts that now have no fund. It then re-imports those accounts carrying their earlier
 * fund id. If the trial balance is not a fund one, or the import is not appending, nothing is
 * captured and the restore step returns at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Import.TextFileOrClipboard
{
    internal class FundAssignmentRestorer
    {
        private readonly IImportContext _importContext;
        /// <summary>
        /// Stays null unless Initialize captured a snapshot, so it also acts as the flag that
        /// enables restoring.
        /// </summary>
        private List<IAccountDetail> _beforeImport;

        public FundAssignmentRestorer(IImportContext importContext)
        {
            _importContext = importContext;
        }

        public void Initialize(bool append)
        {
            if (_importContext.TrialBalanceEntity.IsFund && append)
            {
                _beforeImport = CaptureAccountsWithFundsBeforeImport();
            }
        }

        public void RestoreLostFundAssignments(ImportSourceType importSource)
        {
            if (_beforeImport == null) return;

            _importContext.TrialBalanceEntity.Reset();
            // This is an inner join. For example, A100 had fund F1 before the import and has no
            // fund after it, so it is written as A100 with fund F1. Accounts that still have a
            // fund, or that no longer exist, are dropped.
            var accountsToUpdate = _beforeImport.Join(CaptureAccountsWithoutFundsAfterImport(),
                a => a.AccountNumber, a => a.AccountNumber,
                (before, after) => AccountDetail.Create(after.AccountNumber, after.AccountDescription, before.FundIndex))
                .ToList();
            using (var importer = new AccountDetailsTextFileImporter(importSource, true))
            {
                importer.WriteFile(accountsToUpdate);
                // Re-imports with the first argument set to true and String.Empty for the balance
                // columns, where ImportAccounts passes Request.Append and the grid's balance
                // column list.
                importer.ImportFromFile(true, _importContext.TrialBalanceConnection, String.Empty);
            }
        }

        private List<IAccountDetail> CaptureAccountsWithFundsBeforeImport()
        {
            return _importContext.TrialBalanceEntity.Accounts
                .Where(a => a.Fund != null)
                .Select(a => AccountDetail.Create(a.AccountCharNo, a.Description, a.Fund.FundCharId)).ToList();
        }

        private List<IAccountDetail> CaptureAccountsWithoutFundsAfterImport()
        {
            return _importContext.TrialBalanceEntity.Accounts
                .Where(a => a.Fund == null)
                .Select(a => AccountDetail.Create(a.AccountCharNo, a.Description, String.Empty)).ToList();
        }
    }
}
