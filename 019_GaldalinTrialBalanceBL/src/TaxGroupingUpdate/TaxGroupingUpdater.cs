/*
 * Brings the tax groupings of one trial balance up to a requested tax year, for US or Canadian
 * worksheets. ConvertTaxGroupingsForOneTrialBalance is the entry point. It builds a context, can
 * sync account classifications, and picks the tax grouping lists that need work, oldest first.
 * Before any list is converted, it runs the shared bulk steps: the rollback check, the temp-table
 * population and the rental groups. Each list is then converted in turn: US lists get option-code
 * mapping, renaming and new detail subgroups, and Canadian lists are renamed to the GIFI year.
 * Every step writes straight to the database and then calls TrialBalance.Reset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.TaxGroupingUpdate.Data;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate
{
    public class TaxGroupingUpdater : ITaxGroupingUpdater, IDisposable
    {
        /// <summary>
        /// US rental groups are refreshed only when the target tax year is this year or later.
        /// </summary>
        public const int FirstYearForRentalGroups = 2008;
        private bool _disposed;

        public TaxGroupingUpdateResult ConvertTaxGroupingsForOneTrialBalance(TaxGroupingUpdateRequest request)
        {
            // The context lives only for this one call and is disposed before the result is
            // returned.
            using (var tguContext = new TaxGroupingUpdateContext(request))
            {
                tguContext.Initialize();

                // Don't want to sync FFData tax years, as the only tax years that can be there are 2003 and 2004, neither
                // of which have the required account class data.
                if (tguContext.TaxYear > 2004 && tguContext.AccountClassOption != TaxGroupingUpdateAccountClassOption.None)
                {
                    // The classification sync runs before the grouping lists are read, so
                    // GetTaxGroupingLists filters the lists as they are after the reset.
                    ClassificationSync.SyncClassifications(tguContext);
                    tguContext.TrialBalance.Reset();
                }

                // Sorting by year makes the first element the earliest year, which
                // ConvertTaxGroupingLists reads as its starting point.
                var taxGroupingLists = GetTaxGroupingLists(tguContext.VendorTypeIntId, tguContext.TaxYear, tguContext.TrialBalance.GroupingLists)
                    .OrderBy(gl => gl.TaxVendorYear.Year)
                    .ToList();

                var taxGroupingUpdateResult = new TaxGroupingUpdateResult();
                if (taxGroupingLists.Any())
                {
                    // Sets the following tguResult fields:
                    //     YearUpdated
                    //     GroupingListsHandled
                    //     AnyGroupingListsUpdated
                    //     PrevYear
                    //     ResultCode
                    //     RollbackYear
                    //     SubgroupsAdded
                    //     TaxYear
                    //     YearsProcessed
                    ConvertTaxGroupingLists(taxGroupingLists, tguContext, taxGroupingUpdateResult);
                }
                else
                {
                    // An empty selection, for example no list has this vendor type or a year at or
                    // below the target, ends here and skips every update step.
                    taxGroupingUpdateResult.ResultCode = TaxGroupingUpdateResultCode.NotUpdatedNoTaxGrouping;
                }

                return taxGroupingUpdateResult;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #region Private methods

        private void ConvertTaxGroupingLists(List<IGroupingListEntity> taxGroupingLists, TaxGroupingUpdateContext tguContext, TaxGroupingUpdateResult tguResult)
        {
            // For Canada the target year is capped by the latest GIFI year available. Example:
            // GIFI max 2014 with a selected year of 2016 gives 2014. For the US it is the selected
            // year unchanged.
            tguResult.TaxYear = (short)((tguContext.TaxCountry == TaxCountry.CA)
                ? Math.Min(tguContext.TaxGroupingUpdateMdb.GetGifiMaxYear(102.ToString()), (short)tguContext.TaxYear)
                : tguContext.TaxYear);

            var earliestYear = taxGroupingLists.First().TaxVendorYear.Year;
            int earlistYearAfterRollback = earliestYear;
            // HandleRollback can move the start back by one year, and it returns the rollback SQL
            // that PopulateTempTables receives in its grouping-list-name argument.
            var groupingListName = HandleRollback(ref earlistYearAfterRollback, tguContext, tguResult);
            // The temp-table pass runs only when there is at least one year between the start and
            // the target. Example: start 2011 with target 2012 runs it, while start 2012 with
            // target 2012 skips it.
            if (earlistYearAfterRollback < tguResult.TaxYear)
            {
                BulkInserter.PopulateTempTables(earlistYearAfterRollback, groupingListName, tguContext, tguResult);
                SqlGrouping.UpdateGroupingListsFromTempTables(tguResult.TaxYear, tguContext);
                tguContext.TrialBalance.Reset();
            }

            // From the perspective of UpdateSingleTrialBalances, the worksheet being converted is:
            // a. US or Canadian
            // b. Contains an entry for every tax year between 2004 and the user's selected tax year, assuming
            //    Aoptx provides that year
            if (tguContext.TaxYear >= FirstYearForRentalGroups && tguContext.TaxCountry == TaxCountry.US)
            {
                BulkInserter.UpdateRentalGroups(tguContext);
                tguContext.TrialBalance.Reset();
            }

            // Both the original earliest year and the year after rollback are passed on, because
            // YearUpdated is decided from either of them.
            ConvertGroupingsInGroupingsLists(earliestYear, earlistYearAfterRollback, taxGroupingLists, tguContext, tguResult);
        }

        private void ConvertGroupingsInGroupingsLists(int earliestYear, int earlistYearAfterRollback, List<IGroupingListEntity> taxGroupingLists, TaxGroupingUpdateContext tguContext, TaxGroupingUpdateResult tguResult)
        {
            // Lists arrive ordered by tax year, and GroupingListsHandled counts each list that is
            // attempted, including the one that stops the loop.
            foreach (var groupingList in taxGroupingLists)
            {
                tguResult.GroupingListsHandled++;
                ConvertGroupingsInOneGroupingList(earlistYearAfterRollback, earliestYear, groupingList, tguContext, tguResult);

                // Processing of the remaining lists stops as soon as a list leaves the overall
                // result code at Undetermined.
                if (tguResult.ResultCode == TaxGroupingUpdateResultCode.Undetermined)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Converts one list and then applies the shared per-list updates: vendor and sequence,
        /// account classes, DoNotModify flags, index casing and refinement of the result code. A
        /// country other than US or CA returns at once and leaves tguResult untouched.
        /// </summary>
        private void ConvertGroupingsInOneGroupingList(int startYear, int earliestTaxYearFound, IGroupingListEntity groupingList, TaxGroupingUpdateContext tguContext, TaxGroupingUpdateResult tguResult)
        {
            TaxGroupingUpdateOpCode convertUsOrCanadaGroupingsResultCode;
            switch (tguContext.TaxCountry)
            {
                case TaxCountry.US:
                    convertUsOrCanadaGroupingsResultCode = ConvertUsGroupings(groupingList, tguContext, tguResult);
                    break;
                case TaxCountry.CA:
                    convertUsOrCanadaGroupingsResultCode = ConvertCanadaGroupings(tguContext, tguResult, groupingList);
                    break;
                default:
                    return;
            }

            // For US and Canada:
            UpdateExistingGroupingList(tguContext, tguResult, groupingList);

            // Classifications are written for every account in the list only when the option's
            // numeric value is above 1.
            if ((int)tguContext.AccountClassOption > 1)
            {
                BulkInserter.SetAllAccountClassificationsInGroupingList(tguContext, (TaxType)groupingList.TaxEntityNumber, groupingList.Id);
                tguContext.TrialBalance.Reset();
            }

            // A None op code ends the method before the DoNotModify flags, PrevYear and
            // YearUpdated are set.
            if (convertUsOrCanadaGroupingsResultCode == TaxGroupingUpdateOpCode.None)
            {
                tguResult.ResultCode = TaxGroupingUpdateResultCode.NotUpdatedForUnspecifiedReason;
                return;
            }

            if (convertUsOrCanadaGroupingsResultCode == TaxGroupingUpdateOpCode.NotAllSubgroupsUpdated)
            {
                tguResult.ResultCode = TaxGroupingUpdateResultCode.PreviouslyUpdatedNotAllSubgroupsUpdated;
            }

            // Groups in the list are flagged DoNotModify and subgroups are cleared of it, in that
            // order.
            SqlGrouping.UpdateGroupDoNotModifyTrue(groupingList.Id, tguContext.TrialBalanceIntId, tguContext.TrialBalanceConnection);
            SqlGrouping.UpdateSubgroupDoNotModifyFalse(groupingList.Id, tguContext.TrialBalanceIntId, tguContext.TrialBalanceConnection);

            tguResult.PrevYear = (short)tguContext.TaxYear;
            // The year counts as updated when the earliest list was older than the target. It also
            // counts when a rollback applied and the start year is below the target. Example:
            // rollback 2012 with start 2011 and target 2012 sets it.
            if (earliestTaxYearFound < tguContext.TaxYear || (tguResult.RollbackYear > 0 && startYear < tguContext.TaxYear))
            {
                tguResult.YearUpdated = true;
            }

            // Update all the TaxGrouping indexes to upper case so that selecting a tax forn
            // or worksheet in Explorer will not fail.
            SqlGrouping.SetGroupingFirstLevelIndexToUpperCase(tguContext);
            // The code set above, possibly PreviouslyUpdatedNotAllSubgroupsUpdated, is passed in
            // as the starting point for the final overall code.
            tguResult.ResultCode = TaxGroupingUpdateResultCodeHelper.RefineOverallResultCode(tguResult, tguResult.ResultCode);

            tguContext.TrialBalance.Reset();
        }

        /// <summary>
        /// Three updates run in a fixed order: the vendor type id and sequence first, then the
        /// grouping sequence rebuilt from Aoptx for the capped tax year, then the vendor name and a
        /// resort. The trial balance is reset after each stage.
        /// </summary>
        private void UpdateExistingGroupingList(TaxGroupingUpdateContext tguContext, TaxGroupingUpdateResult tguResult, IGroupingListEntity groupingList)
        {
            SqlGroupingList.UpdateGroupingListTaxVendorAndSequence(groupingList.Id, tguContext.VendorTypeIntId, tguContext.TrialBalanceIntId, tguContext.TrialBalanceConnection);
            tguContext.TrialBalance.Reset();

            var taxEntityType = (TaxType)groupingList.TaxEntityNumber;
            BulkInserter.UpdateGroupingSequenceFromAoptx(tguContext, tguResult.TaxYear, taxEntityType, groupingList.Id, true);
            tguContext.TrialBalance.Reset();

            SqlGroupingList.UpdateGroupingListTaxVendor(groupingList.Id, tguContext.VendorType, tguContext.TrialBalanceIntId, tguContext.TrialBalanceConnection);
            SqlGroupingList.ResortGrouping(groupingList.Id, tguContext.TrialBalanceIntId, tguContext.TrialBalanceConnection);
            tguContext.TrialBalance.Reset();
        }

        private IEnumerable<IGroupingListEntity> GetTaxGroupingLists(int vendorTypeIntId, int maxTaxYear, IEnumerable<IGroupingListEntity> groupingLists)
        {
            // A list qualifies only if it has a positive tax entity number, matches the vendor
            // type, has a vendor year, and that year is at most the target. ToList fixes the
            // selection before it is traced and returned.
            var taxGroupingLists = groupingLists.Where(gl => gl.TaxEntityNumber > 0 &&
                                                       gl.VendorTypeId == vendorTypeIntId &&
                                                       gl.TaxVendorYear != null &&
                                                       gl.TaxVendorYear.Year <= maxTaxYear)
                                                .ToList();
            foreach (var tgList in taxGroupingLists)
            {
                GaldalinTrace.WriteLine(tgList.Name);
            }

            return taxGroupingLists;
        }

        // Determines whether the 2012 rollback is needed and, if so, returns the rollback queries.
        // Sets the following tguResult fields:
        //     RollbackYear
        private static string HandleRollback(ref int startYear, TaxGroupingUpdateContext tguContext, TaxGroupingUpdateResult tguResult)
        {
            if (tguContext.TaxCountry == TaxCountry.US)
            {
                // Handle the 2012 rollback. 
                if (tguContext.TaxYear == 2012)
                {
                    // The rollback check runs only for tax year 2012. In every other case
                    // RollbackYear keeps the value it already had, and the code below acts only if
                    // that value is positive.
                    tguResult.RollbackYear = SqlRollback.IsRollBackNeeded(2012, tguContext.VendorTypeIntId, tguContext.TrialBalanceIntId, tguContext.TrialBalanceConnection) ? (short) 2012 : (short) 0;
                }

                if (tguResult.RollbackYear > 0)
                {
                    // If the earliest list is already at the rollback year, the start moves back
                    // one year so the temp tables are filled from the prior year. Example: 2012
                    // becomes 2011.
                    if (startYear == tguResult.RollbackYear)
                    {
                        startYear -= 1;
                    }

                    return SqlRollback.GetRollBackGroupingListQuery(tguResult.RollbackYear, tguContext.VendorTypeIntId, tguContext.TrialBalanceIntId) +
                           SqlRollback.GetRollBackGroupingListNameQuery();
                }
            }

            // An empty string means no rollback query is added; this covers Canada, non-2012 US
            // years and the case where no rollback is needed.
            return string.Empty;
        }

        // Returns false when Aoptx does not provide the tax year.
        private bool UpdateUsGroupings(TaxGroupingUpdateContext tguContext, ref bool subgroupsAdded, TaxType taxEntityType, IGroupingListEntity groupingList, ref bool notAllSubgroupsUpdated)
        {
            var taxYear = tguContext.TaxYear;
            notAllSubgroupsUpdated = false;

            var yearEntity = tguContext.AoptxVendorEntity.Years.FirstOrDefault(yr => yr.Year == taxYear);
            if (yearEntity == null)
            {
                // The year is shown as two digits in the message. Example: 2015 appears as 15.
                var message = Localizer.GetMessage(MessageId.AoptxDoesNotProvideYear) +
                              taxYear % 2000 +
                              Localizer.GetMessage(MessageId.UseLastYearData);
                MessageBox.Show(message, Localizer.GetMessage(MessageId.ConvertSuiteOfTaxes), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            var bulkSubgroups = new List<IBulkSubgroup>();
            var bulkSubgroupAccountMappings = new List<IAccountMapping>();

            // Only detail lines for this tax entity with property number 0 are used, in Aoptx
            // sequence order. A line whose index has no matching first-level group in the list is
            // skipped.
            foreach (var aoptxDetailGroup in yearEntity.Lines.Where(l => l.TaxEntityId == (int) taxEntityType && l.Detail && l.PropertyNumber == 0).OrderBy(l => l.Sequence))
            {
                var detailGroup = groupingList.Groups.FirstOrDefault(g => g.FirstLevelIndex == aoptxDetailGroup.Index);
                if (detailGroup != null)
                {
                    subgroupsAdded |= ProcessDetailSubgroups(detailGroup, bulkSubgroups, bulkSubgroupAccountMappings, ref notAllSubgroupsUpdated);
                }
            }

            // The file-based bulk update runs only when at least one subgroup or mapping was
            // collected.
            if (bulkSubgroups.Any() || bulkSubgroupAccountMappings.Any())
            {
                UpdateGroupingsViaTempFiles(bulkSubgroups, bulkSubgroupAccountMappings, tguContext);
            }

            return true;
        }

        // Returns subgroupsAdded.
        private bool ProcessDetailSubgroups(IGroupEntity detailGroup, List<IBulkSubgroup> bulkSubgroups, List<IAccountMapping> bulkSubgroupAccountMappings, ref bool notAllSubgroupsUpdated)
        {
            var subgroupsAdded = false;

            // Suffix numbers already used by the subgroups of the detailGroup.
            var existingSuffixNumbers = detailGroup.Subgroups.Select(sg => sg.SuffixNumber).Where(n => n > 0);

            // All possible values that can be used for the detailGroup children subgroups, less the ones in use.
            var unusedValidSuffixNumbersInRange = Enumerable.Range(1, 79).Except(existingSuffixNumbers).ToArray();
            var unusedValidSuffixNumbersIndex = 0;

            var mappedAccounts = detailGroup.Subgroups.SelectMany(sg => sg.MappedAccounts);

            // Only iterate over accounts that are not currently mapped to a subgroup of the detailGroup.
            foreach (var account in detailGroup.MappedAccounts.Except(mappedAccounts).OrderBy(a => a.AccountCharNo))
            {
                // This check comes before the reuse lookup, so once the pool is used up the loop
                // stops for every remaining account, including accounts whose description matches
                // an existing subgroup.
                if (unusedValidSuffixNumbersIndex >= unusedValidSuffixNumbersInRange.Length)
                {
                    notAllSubgroupsUpdated = true;
                    break;
                }

                var accountDescription = account.Description;

                // Reuse a subgroup with the same description, either existing or about to be created.
                IGroupingIdentity bulkGroupingId = detailGroup.Subgroups
                    .Where(sg => sg.Name == accountDescription)
                    .Select(sg => GroupingIdentity.Create(sg.FirstLevelIndex, sg.SecondLevelIndex))
                    .FirstOrDefault();
                // If no saved subgroup has the name, subgroups queued earlier in this run for the
                // same group are searched, so two accounts with the same description share one new
                // subgroup.
                if (bulkGroupingId == null)
                {
                    bulkGroupingId = bulkSubgroups
                        .Where(sg => sg.GroupIndex == detailGroup.FirstLevelIndex && sg.Description == accountDescription)
                        .Select(sg => GroupingIdentity.Create(sg.GroupIndex, sg.SubgroupIndex))
                        .FirstOrDefault();
                }

                if (bulkGroupingId == null)
                {
                    var suffixNumber = unusedValidSuffixNumbersInRange[unusedValidSuffixNumbersIndex];
                    unusedValidSuffixNumbersIndex++;

                    // The dots are removed from the group index and the two-digit suffix is
                    // appended. Example: index 12.3 with suffix 4 gives 123.04, stored under
                    // first-level index 12.3.
                    var groupingId = string.Format("{0}.{1}", detailGroup.FirstLevelIndex.Replace(".", ""), suffixNumber.ToString("D2"));
                    bulkGroupingId = GroupingIdentity.Create(detailGroup.FirstLevelIndex, groupingId);
                    var bulkGrouping = BulkSubgroup.Create(detailGroup, bulkGroupingId, account.Description, suffixNumber);
                    bulkSubgroups.Add(bulkGrouping);
                    subgroupsAdded = true;
                }

                // The account to subgroup mapping is recorded regardless of whether the subgroup already existed or not.
                bulkSubgroupAccountMappings.Add(AccountMapping.Create(account, bulkGroupingId, detailGroup.GroupingList.Id));
            }

            return subgroupsAdded;
        }

        /// <summary>
        /// YearsProcessed is overwritten with this list's option-code sheet count rather than added
        /// to it. A list is renamed and re-dated when any sheet was applied or its year is below
        /// the target.
        /// </summary>
        private TaxGroupingUpdateOpCode ConvertUsGroupings(IGroupingListEntity groupingList, TaxGroupingUpdateContext tguContext, TaxGroupingUpdateResult tguResult)
        {
            var taxEntityType = (TaxType)groupingList.TaxEntityNumber;
            tguResult.YearsProcessed = UpdateOptionCodes(groupingList, groupingList.TaxVendorYear.Year, taxEntityType, groupingList.TaxEntityNumber, tguContext);
            if (tguResult.YearsProcessed > 0 || groupingList.TaxVendorYear.Year < tguContext.TaxYear)
            {
                UpdateGroupingListNameAndYear(MakeGroupingListName(tguContext, taxEntityType), tguContext.TaxYear, tguContext, groupingList);
                tguResult.AnyGroupingListsUpdated = true;
            }

            var subgroupsAdded = false;
            var notAllSubgroupsUpdated = false;
            // subgroupsAdded reaches the result only when Aoptx provides the tax year. The op code
            // is Updated or NotAllSubgroupsUpdated, whatever UpdateUsGroupings returned.
            if (UpdateUsGroupings(tguContext, ref subgroupsAdded, taxEntityType, groupingList, ref notAllSubgroupsUpdated))
            {
                tguResult.SubgroupsAdded |= subgroupsAdded;
            }

            return notAllSubgroupsUpdated ? TaxGroupingUpdateOpCode.NotAllSubgroupsUpdated : TaxGroupingUpdateOpCode.Updated;
        }

        private string MakeGroupingListName(TaxGroupingUpdateContext tguContext, TaxType taxEntityType)
        {
            var groupingListName = tguContext.TaxGroupingUpdateMdb.GetGroupingListName(taxEntityType, tguContext.TaxYear);
            // The name is built as the tax year, then the base name from the Aoptx database, a
            // space and a number, where the number is the first one not yet taken for the base
            // name.
            return string.Format("{0}{1} {2}", tguContext.TaxYear, groupingListName, GetNextGroupingListSuffixNumber(groupingListName, tguContext.TrialBalance));
        }

        // Sets the following tguResult fields:
        //      YearsProcessed
        private TaxGroupingUpdateOpCode ConvertCanadaGroupings(TaxGroupingUpdateContext tguContext, TaxGroupingUpdateResult tguResult, IGroupingListEntity groupingList)
        {
            // The rename happens only when the list's year is below the capped target.
            // YearsProcessed grows by the gap. Example: a 2012 list with target 2015 adds 3. Lists
            // already at the target count as Updated unchanged.
            var groupingListName = "GIFI T2 " + tguResult.TaxYear + " V2+";
            if (groupingList.TaxVendorYear.Year < tguResult.TaxYear)
            {
                tguResult.YearsProcessed += (tguResult.TaxYear - groupingList.TaxVendorYear.Year);
                var groupingListSuffixNumber = GetNextGroupingListSuffixNumber(groupingListName, tguContext.TrialBalance);
                UpdateGroupingListNameAndYear(groupingListName + groupingListSuffixNumber, tguResult.TaxYear, tguContext, groupingList);
                tguResult.AnyGroupingListsUpdated = true;
            }

            return TaxGroupingUpdateOpCode.Updated;
        }

        /// <summary>
        /// Each qualifying Aoptx year maps option codes into the following year, in year order.
        /// Example: source 2010 with target 2013, and all three years carrying option codes for the
        /// entity, runs the mapping for 2011, 2012 and 2013 and returns 3. A source year at or
        /// above the target returns 0.
        /// </summary>
        private static int UpdateOptionCodes(IGroupingListEntity groupingList, int sourceYear, TaxType taxEntityType, short taxEntityNumber, TaxGroupingUpdateContext tguContext)
        {
            var optionCodeMappingSheetCount = 0;

            // Update option codes in previous years
            if (sourceYear < tguContext.TaxYear)
            {
                foreach (var yearEntity in from y in tguContext.AoptxVendorEntity.Years
                                           where y.Year >= sourceYear &&
                                                 y.Year < tguContext.TaxYear &&
                                                 y.Lines.Any(tl => tl.TaxEntityId == taxEntityNumber && tl.OptionCode != string.Empty)
                                           orderby y.Year
                                           select y)
                {
                    ++optionCodeMappingSheetCount;
                    OptionCodeMapping.UpdateOptionCodes(taxEntityType, yearEntity.Year + 1, "OptionCodeMapping", groupingList, tguContext, tguContext.TrialBalanceConnection);
                }
            }

            return optionCodeMappingSheetCount;
        }

        private void UpdateGroupingListNameAndYear(string newGroupingListName, int taxYear, TaxGroupingUpdateContext tguContext, IGroupingListEntity groupingList)
        {
            SqlGroupingList.UpdateGroupingListName(groupingList.Id, newGroupingListName, tguContext.TrialBalanceIntId, tguContext.TrialBalanceConnection);
            SqlGroupingList.UpdateGroupingListTaxYear(groupingList.Id, taxYear, tguContext.TrialBalanceIntId, tguContext.TrialBalanceConnection);
            tguContext.TrialBalance.Reset();
        }

        /// <summary>
        /// Tries 1, 2, 3 and so on until the base name followed by a space and the number matches
        /// no grouping list in the trial balance. Example: if X 1 and X 2 exist, it returns 3.
        /// </summary>
        private int GetNextGroupingListSuffixNumber(string groupingListName, ITrialBalanceEntity trialBalanceEntity)
        {
            var suffixNumber = 0;
            var foundUniqueName = false;

            while (!foundUniqueName)
            {
                var groupingListNameWithSuffixNumber = groupingListName + " " + ++suffixNumber;
                foundUniqueName = trialBalanceEntity.GroupingLists.All(gl => gl.Name != groupingListNameWithSuffixNumber);
            }

            return suffixNumber;
        }

        internal static void UpdateGroupingsViaTempFiles(List<IBulkSubgroup> groupings, List<IAccountMapping> accountMappings, TaxGroupingUpdateContext tguContext)
        {
            string taxGroupingDir;
            // Local file rooms use the shared temp directory. Otherwise the files go to a Temp
            // folder under the SQL computer's admin share. CreateDirectory does nothing when the
            // folder already exists.
            if (tguContext.IsLocalFileRoom)
            {
                taxGroupingDir = CurrentUserEntity.SharedTempDir;
            }
            else
            {
                taxGroupingDir = Path.Combine(GlobalPaths.GetAdminShareDir(tguContext.SqlComputerName), "Temp");
            }

            Directory.CreateDirectory(taxGroupingDir);

            using (var groupingsTextFile = new GroupingsTextFile(taxGroupingDir))
            using (var accountMappingsTextFile = new AccountMappingsTextFile(taxGroupingDir))
            {
                groupingsTextFile.WriteFile(groupings);
                accountMappingsTextFile.WriteFile(accountMappings);

                // The SQL bulk update runs inside the using blocks, so both files are still open
                // objects when the server-side update reads their paths.
                SqlGrouping.UpdateGroupingsViaTempFiles(groupingsTextFile.Path, accountMappingsTextFile.Path, tguContext);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // The flag is set on the first call and only guards against repeating it; no
                // resources are held.
                _disposed = true;
            }
        }

        #endregion
    }
}
