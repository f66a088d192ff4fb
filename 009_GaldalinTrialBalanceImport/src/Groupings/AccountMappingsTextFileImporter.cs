/*
 * Writes account mappings as tab-separated rows into a temporary file in the shared temp
 * directory, then bulk-inserts them into the trial balance through a data command. The importer
 * owns one AccountMappingsTextFile from construction until Dispose, and WriteFile and
 * ImportFromFile both use its Path. SuppressDelete is passed straight on to that file object.
 * Calls go in this order: write, import, dispose.
 */
namespace Galdalin.TrialBalance.Import.Groupings
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using Galdalin.TrialBalance.BL;
    using Galdalin.TrialBalance.BL.Entities;
    using Galdalin.TrialBalance.Data.DataCommands.TbBin;

    internal class AccountMappingsTextFileImporter : IDisposable
    {
        AccountMappingsTextFile _accountMappingsTextFile;
        bool _disposed;
        /// <summary>
        /// Set this only before Dispose, because the field is null afterwards and the setter would
        /// then throw.
        /// </summary>
        public bool SuppressDelete
        {
            set { _accountMappingsTextFile.SuppressDelete = value; }
        }

        public AccountMappingsTextFileImporter()
        {
            _accountMappingsTextFile = new AccountMappingsTextFile(CurrentUserEntity.SharedTempDir);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        internal void WriteFile(ITrialBalanceLegacyConnection trialBalanceConnection, ITrialBalanceEntity trialBalanceEntity, int groupingListIntId, IEnumerable<IAccountMapping> accountMappings)
        {
            _accountMappingsTextFile.WriteFile(groupingListIntId, accountMappings);
        }

        internal void ImportFromFile(ITrialBalanceLegacyConnection trialBalanceConnection)
        {
            // If there is no file at Path, the insert is skipped instead of failing.
            if (File.Exists(_accountMappingsTextFile.Path))
            {
                ImportConversionWizardDataCommands.AsciiImportMapAccountGroupingInsert(
                    trialBalanceConnection.TrialBalanceIntId,
                    _accountMappingsTextFile.Path,
                    trialBalanceConnection.Connection);
            }
        }

        /// <summary>
        /// The argument is not read, so the file object is disposed whatever value is passed.
        /// </summary>
        protected virtual void Dispose(bool ignored)
        {
            if (!_disposed)
            {
                if (_accountMappingsTextFile != null)
                {
                    _accountMappingsTextFile.Dispose();
                    _accountMappingsTextFile = null;
                }

                _disposed = true;
            }
        }
    }

    /// <summary>
    /// Path and SuppressDelete come from the base temp-file class. This subclass only adds the row
    /// format.
    /// </summary>
    internal class AccountMappingsTextFile : Galdalin.CommonLibrary.SelfDeletingTempFile
    {
        internal AccountMappingsTextFile(string dir)
            : base(dir)
        { }

        internal void WriteFile(int groupingListIntId, IEnumerable<IAccountMapping> accountMappings)
        {
            // The writer opens in append mode, so repeated WriteFile calls add rows instead of
            // replacing them. The using block flushes and closes the file before ImportFromFile
            // reads it.
            using (var tw = new StreamWriter(Path, true))
            {
                foreach (var accountMapping in accountMappings)
                {
                    WriteRow(groupingListIntId, accountMapping.Grouping, accountMapping.AccountNumber, tw);
                }
            }
        }

        void WriteRow(int groupingListIntId, Infrastructure.IGroupingIdentity groupingIdentity, string accountNumber, TextWriter tw)
        {
            tw.Write(FormatRow(groupingListIntId, groupingIdentity, accountNumber));
        }

        /// <summary>
        /// One line per mapping. For example, list 7, group 12, subgroup "A" and account "1000"
        /// give "7\t12\tA\t1000" followed by a newline.
        /// </summary>
        string FormatRow(int groupingListIntId, Infrastructure.IGroupingIdentity groupingIdentity, string accountNumber)
        {
            return string.Format(
                "{0}\t{1}\t{2}\t{3}{4}",
                groupingListIntId,
                groupingIdentity.GroupIndex,
                groupingIdentity.SubgroupIndex,
                accountNumber,
                Environment.NewLine);
        }
    }
}
