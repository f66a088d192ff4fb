/*
 * Moves account details into the trial balance through a temporary text file. The constructor
 * creates an AccountDetailsTextFile in the current user's shared temp directory. WriteFile appends
 * rows to it, ImportFromFile passes its path to the clipboard or ASCII import data command for the
 * chosen source type, and Dispose releases the file. Calls must come in that order: Dispose sets
 * the file field to null, so a later WriteFile or ImportFromFile would then fail.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.DataCommands.TbBin;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Import.TextFileOrClipboard
{
    internal class AccountDetailsTextFileImporter : IDisposable
    {
        /// <summary>
        /// Constructor creates temporary sql format trial balance text file.
        /// </summary>
        public AccountDetailsTextFileImporter(ImportSourceType sourceType, bool hasFundColumn)
        {
            try
            {
                _accountDetailsTextFile = new AccountDetailsTextFile(CurrentUserEntity.SharedTempDir, hasFundColumn);
                _sourceType = sourceType;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #region Implementation of IDisposable

        public void Dispose()
        {
            try
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion

        /// <summary>
        /// There is no try block here: a write error, or a NullReferenceException after Dispose,
        /// reaches the caller directly.
        /// </summary>
        internal void WriteFile(List<IAccountDetail> accountDetails)
        {
                _accountDetailsTextFile.WriteFile(accountDetails);
        }

        /// <summary>
        /// Parses data from temporary text file, or system clipboard, and inserts it into 
        /// new trial balance.
        /// </summary>
        internal void ImportFromFile(bool append, ITrialBalanceLegacyConnection trialBalanceConnection, string balanceColumnList)
        {
                // If no file exists at the path, nothing is imported and no error is raised.
                if (File.Exists(_accountDetailsTextFile.Path))
                {
                    // Source types other than Clipboard and TextFile import nothing.
                    switch (_sourceType)
                    {
                        case ImportSourceType.Clipboard:
                            // Only the clipboard path passes HasFundColumn, matching the row
                            // layout the file was written with; the ASCII path below gets no fund
                            // flag.
                            ImportConversionWizardDataCommands.PasteTbImport(append, _accountDetailsTextFile.Path,
                                balanceColumnList, _accountDetailsTextFile.HasFundColumn,
                                trialBalanceConnection.TrialBalanceIntId, trialBalanceConnection.Connection);
                            break;
                        case ImportSourceType.TextFile:
                            // This imports trial balance from ascii text file.
                            ImportConversionWizardDataCommands.AsciiImport(append, _accountDetailsTextFile.Path, balanceColumnList,
                                    trialBalanceConnection.TrialBalanceIntId, trialBalanceConnection.Connection);
                            break;
                    }
                }
        }

        /// <summary>
        /// The argument is not read. The _disposed flag makes repeated calls do nothing, so the
        /// temp file is disposed once and its reference is cleared.
        /// </summary>
        protected virtual void Dispose(bool ignored)
        {
            try
            {
                if (!_disposed)
                {
                    if (_accountDetailsTextFile != null)
                    {
                        _accountDetailsTextFile.Dispose();
                        _accountDetailsTextFile = null;
                    }
                    _disposed = true;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Fixed at construction; it picks the import command in ImportFromFile.
        /// </summary>
        private readonly ImportSourceType _sourceType;
        private AccountDetailsTextFile _accountDetailsTextFile;
        private bool _disposed;
    }
}
