/*
 * Writes tax groups and tax subgroups into one shared temporary file in the user's shared temp
 * directory, then bulk-inserts its contents into the trial balance with a single data command.
 * Both write methods go through the same TaxGroupingsTextFile, so the groups and subgroups written
 * before ImportFromFile are loaded together. Dispose releases the file object, and SuppressDelete
 * is forwarded to it beforehand.
 */
namespace Galdalin.TrialBalance.Import.Groupings
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Galdalin.TrialBalance.BL;
    using Galdalin.TrialBalance.BL.Entities;
    using Galdalin.TrialBalance.Data.DataCommands.TbBin;
    using Galdalin.TrialBalance.Infrastructure.Enums;

    internal class TaxGroupingsTextFileImporter : IDisposable
    {
        private bool _disposed;
        private TaxGroupingsTextFile _taxGroupingsTextFile;

        public bool SuppressDelete
        {
            set { _taxGroupingsTextFile.SuppressDelete = value; }
        }

        public TaxGroupingsTextFileImporter()
        {
            _taxGroupingsTextFile = new TaxGroupingsTextFile(CurrentUserEntity.SharedTempDir);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        internal void WriteTaxGroupsFile(int groupingListId, TaxVendorType taxVendorType, IEnumerable<ITaxGroupingConversionEntity> taxConversions)
        {
            _taxGroupingsTextFile.WriteTaxGroupsFile(
                groupingListId,
                taxVendorType,
                taxConversions.GroupBy(conv => conv.EngagementGrouping).Select(conv => conv.First()));
        }

        internal void WriteTaxSubgroupsFile(int groupingListId, TaxVendorType taxVendorType, IEnumerable<ITaxSubgroupConversion> taxSubgroupConversions)
        {
            // Subgroup conversions are passed on as given, with no de-duplication.
            _taxGroupingsTextFile.WriteTaxSubgroupsFile(groupingListId, taxVendorType, taxSubgroupConversions);
        }

        internal void ImportFromFile(ITrialBalanceLegacyConnection trialBalanceConnection)
        {
            // Unlike the other importers, this one does not check that the file exists, so the
            // command always receives the path.
            ImportConversionWizardDataCommands.AsciiImportGroupingInsert(
                trialBalanceConnection.TrialBalanceIntId,
                _taxGroupingsTextFile.Path,
                trialBalanceConnection.Connection);
        }

        /// <summary>
        /// The argument is ignored, so the file object is disposed on every first call.
        /// </summary>
        protected virtual void Dispose(bool ignored)
        {
            if (!_disposed)
            {
                if (_taxGroupingsTextFile != null)
                {
                    _taxGroupingsTextFile.Dispose();
                    _taxGroupingsTextFile = null;
                }

                _disposed = true;
            }
        }
    }
}
