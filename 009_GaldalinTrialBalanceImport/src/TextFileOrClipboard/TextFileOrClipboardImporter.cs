/*
 * Imports accounts from a grid of text or clipboard cells into a trial balance. Execute opens a
 * connection, loads the trial balance entity and, when not appending, deletes every existing
 * account. It then snapshots fund assignments, writes one account row per grid row through
 * AccountDetailsTextFileImporter and restores lost funds. Grouping mappings go last, through
 * AccountAssignmentsByIndexTextFileImporter. The restorer must be initialized before the accounts
 * import and restored after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Data.DataCommands.TbBin;
using Galdalin.TrialBalance.Import.AccountsGrid;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Enums;
using Galdalin.TrialBalance.Import.Groupings;
using Galdalin.TrialBalance.Import.Helpers;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Import.TextFileOrClipboard
{
    internal class TextFileOrClipboardImporter
    {
        /// <summary>
        /// Sentinel stored in SubGroupColumnId when the grid has no subgroup column; the mapping
        /// then gets an empty subgroup.
        /// </summary>
        public const int BlankSubGroup = -1;

        /// <summary>
        /// Set by Execute and read by the private helpers, so those helpers are only meaningful
        /// during an Execute call.
        /// </summary>
        private ITextFileOrClipboardImportRequest Request { get; set; }
        private ITextFileOrClipboardImportResult Result { get; set; }

        public bool Execute(ITextFileOrClipboardImportRequest request, ITextFileOrClipboardImportResult result)
        {
            Request = request;
            Result = result;

            using (var context = Context.Instance)
            {

                var connection = new TrialBalanceLegacyConnection();
                connection.Configure(request.SqlComputerName, request.TrialBalanceGuid);
                var importContext = new ImportContext
                {
                    TrialBalanceEntity = context.GetTrialBalance(request.TrialBalanceGuid),
                    TrialBalanceConnection = connection
                };

                if (!Request.Append)
                {
                    // Runs before the restorer is initialized; with append false, Initialize
                    // captures nothing anyway.
                    ImportConversionWizardDataCommands.AccountDelAll(importContext.TrialBalanceConnection.TrialBalanceIntId,
                        importContext.TrialBalanceConnection.Connection);
                }
                var restorer = new FundAssignmentRestorer(importContext);
                restorer.Initialize(Request.Append);

                ImportAccounts(importContext);
                // Counts grid rows, not accounts read back from the database.
                Result.NumberOfAccountsImported = Request.AccountsGridResult.GridCellValues.Count;

                restorer.RestoreLostFundAssignments(Request.ImportSource);

                ImportAccountMappings(importContext);
            }

            // Returns true whenever no exception escapes.
            return true;
        }

        private void ImportAccounts(IImportContext context)
        {
            var accountDetails = Request.AccountsGridResult.GridCellValues.Select(rowCellValues => CreateAccountDetailForOneAccount(Request.AccountsGridResult.FundColumnIndex, Request.AccountsGridResult.ColumnTypes, rowCellValues)).ToList();
            using (var importer = new AccountDetailsTextFileImporter(Request.ImportSource, Request.AccountsGridResult.FundColumnIndex > 0))
            {
                importer.WriteFile(accountDetails);
                importer.ImportFromFile(Request.Append, context.TrialBalanceConnection, Request.AccountsGridResult.BalanceColumnList);
            }
        }

        /// <summary>
        /// Cell 0 is taken as the account number and cell 1 as the description. Each AccountBalance
        /// column adds one Balance, in column order, with ColumnId 0. For example, columns [number,
        /// description, balance, balance] yield two balances.
        /// </summary>
        private IAccountDetail CreateAccountDetailForOneAccount(int fundColumnIndex, AccountsGridColumnType[] columnTypes, string[] cellValues)
        {
            var balance = new List<Balance>();
            for (var j = 0; j < columnTypes.Length; j++)
            {
                if (columnTypes[j] == AccountsGridColumnType.AccountBalance)
                {
                    balance.Add(new Balance
                    {
                        ColumnId = 0,
                        Amount = (double)BalanceFormatter.ExtractBalanceFromString(cellValues[j])
                    });
                }
            }
            // A fund column index of -1 means there is no fund column, so the fund is empty.
            return AccountDetail.Create(cellValues[0], cellValues[1],
                   fundColumnIndex != -1 ? cellValues[fundColumnIndex] : String.Empty,
                   balance);
        }

        private void ImportAccountMappings(IImportContext context)
        {
            List<IAccountMapping> tbGroupingDetail = new List<IAccountMapping>();
            // Each grid row contributes one mapping per grouping list coordinate.
            foreach (var cellValues in Request.AccountsGridResult.GridCellValues)
            {
                tbGroupingDetail.AddRange(CreateAccountMappingsForOneAccount(Request.AccountsGridResult.ListGroupingColumnIdLocation, cellValues));
            }

            using (var importer = new AccountAssignmentsByIndexTextFileImporter())
            {
                importer.WriteFile(tbGroupingDetail);
                importer.ImportFromFile(context.TrialBalanceConnection);
            }
        }

        private List<IAccountMapping> CreateAccountMappingsForOneAccount(List<AccountsGridGroupingListCoordinates> listGroupingColumnIdLocation, string[] cellValues)
        {
            List<IAccountMapping> association = new List<IAccountMapping>();
            // A null or empty coordinate list yields no mappings for the row.
            if (listGroupingColumnIdLocation != null && listGroupingColumnIdLocation.Count > 0)
            {
                association.AddRange(
                    listGroupingColumnIdLocation.Select(groupingColumnId => CreateAccountMappingForOneAccount(cellValues, groupingColumnId)));
            }
            return association;
        }

        private IAccountMapping CreateAccountMappingForOneAccount(string[] cellValues, AccountsGridGroupingListCoordinates groupingColumnId)
        {
            // Trimmed, upper-cased and cut to 32 characters. For example, " sales " becomes
            // "SALES", and a 40-character name keeps its first 32.
            var group = cellValues[groupingColumnId.GroupColumnId].Trim().ToUpper();
            group = group.Substring(0, Math.Min(32, group.Length));
            string subGroup = string.Empty;
            if (groupingColumnId.SubGroupColumnId != BlankSubGroup)
            {
                subGroup = cellValues[groupingColumnId.SubGroupColumnId].Trim().ToUpper();
                subGroup = subGroup.Substring(0, Math.Min(32, subGroup.Length));
            }

            IGroupingIdentity groupingIdentity = GroupingIdentity.Create(group, subGroup);
            // The account number is trimmed here, while ImportAccounts passes cell 0 untrimmed.
            return AccountMapping.Create(cellValues[0].Trim(), groupingIdentity, groupingColumnId.GroupingListIntId);
        }
    }
}
