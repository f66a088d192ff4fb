/*
 * Writes account-to-grouping assignments into a temporary text file in the current user's shared
 * temp directory, then bulk-loads that file into the trial balance through a data command. Callers
 * construct the importer, call WriteFile, then ImportFromFile, and finally Dispose, which releases
 * the file object. The file object is created once in the constructor and used by every step, so
 * it must not be used again after disposal.
 */
namespace Galdalin.TrialBalance.Import.Groupings
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using Galdalin.TrialBalance.BL;
    using Galdalin.TrialBalance.BL.Entities;
    using Galdalin.TrialBalance.Data.DataCommands.TbBin;

    internal class AccountAssignmentsByIntIdTextFileImporter : IDisposable
    {
        AccountAssignmentsByIntIdTextFile _accountAssignmentsByIntIdTextFile;
        bool _disposed;

        public AccountAssignmentsByIntIdTextFileImporter()
        {
            _accountAssignmentsByIntIdTextFile = new AccountAssignmentsByIntIdTextFile(CurrentUserEntity.SharedTempDir);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        internal void WriteFile(int groupingListId, List<IAccountMapping> taxAccountMappings, List<ITaxGroupingConversionEntity> taxConversions, ITrialBalanceLegacyConnection trialBalanceConnection, ITrialBalanceEntity trialBalanceEntity)
        {
            // The argument order differs from this method's own: the connection goes before the
            // conversions. The literal true is passed through unchanged, and its meaning is set by
            // the file class.
            _accountAssignmentsByIntIdTextFile.WriteFile(
                groupingListId,
                taxAccountMappings,
                trialBalanceConnection,
                taxConversions,
                true,
                trialBalanceEntity);
        }

        internal void ImportFromFile(ITrialBalanceLegacyConnection trialBalanceConnection)
        {
            // If there is no file at Path, the import is skipped quietly instead of failing.
            if (File.Exists(_accountAssignmentsByIntIdTextFile.Path))
            {
                ImportConversionWizardDataCommands.AsciiImportMapAccountGroupingByAccountIdGroupId(
                    _accountAssignmentsByIntIdTextFile.Path,
                    trialBalanceConnection.TrialBalanceIntId,
                    trialBalanceConnection.Connection);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // Protect against being called multiple times.
            if (!_disposed)
            {
                // Only an explicit Dispose call releases the file object, because that object is
                // managed.
                if (disposing)
                {
                    // Dispose managed resources
                    if (_accountAssignmentsByIntIdTextFile != null)
                    {
                        _accountAssignmentsByIntIdTextFile.Dispose();
                        // Nulling the field, together with the _disposed flag, keeps a repeated
                        // call from disposing the file a second time.
                        _accountAssignmentsByIntIdTextFile = null;
                    }
                }

                // Unmanaged resources would be disposed here, but here there are none.

                _disposed = true;
            }
        }
    }
}
