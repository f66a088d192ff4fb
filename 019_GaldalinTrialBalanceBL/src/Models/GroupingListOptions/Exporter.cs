/*
 * Exports one grouping list of a trial balance, together with the trial balance's accounts,
 * account classes, account types and ratio classes, as a zip archive. ProcessExporting loads the
 * trial balance through the shared context and writes each entity set to its own delimited .tbk
 * text file in a temporary directory. It then adds a filelist.lst manifest and zips the ten files
 * into the template folder under the caller's file name. Every row carries the trial balance id,
 * and all rows share one timestamp taken when the exporter is built. BuildExportFileName derives a
 * usable file name from the selected row's name.
 */
namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using PostSharp.Aspects;
    using System.Runtime.CompilerServices;
    using Integration;
    using Infrastructure;
    using BL.Entities;

    /// <summary>
    /// One instance serves one trial balance, because the id, both guids and the timestamp are
    /// fixed in the constructor and reused by every write.
    /// </summary>
    public class Exporter : IExportGroupingListOptions
    {
        private readonly IWrapCurrentUserEntity _currentUserEntity;
        private readonly IWrapFileSystem _fileSystem;
        private readonly CommonLibrary.Zip.IZipProvider _zipProvider;
        private readonly IWrapGlobalFunctions _globalFunctions;
        private readonly ISaveGroupingListOptions _saver;
        private readonly IWrapTBSettings _tbSettings;
        /// <summary>
        /// Written as the first column of almost every .tbk row and as the last line of
        /// filelist.lst.
        /// </summary>
        private readonly int _trialBalanceId;
        /// <summary>
        /// Shared last-update stamp, so every row of one export carries the same value.
        /// </summary>
        private readonly string _lastUpdateDtTm;
        /// <summary>
        /// Used with _trialBalanceGuid in ProcessExporting to look up the trial balance in the
        /// context.
        /// </summary>
        private readonly BinderGuid _binderGuid;
        private readonly WorkpaperGuid _trialBalanceGuid;

        public Exporter(int trialBalanceId, ISaveGroupingListOptions saver, IWrapFileSystem fileSystem,
            IWrapGlobalFunctions globalFunctions, CommonLibrary.Zip.IZipProvider zipProvider,
            IWrapTBSettings tbSettings, IWrapCurrentUserEntity currentUserEntity
            , BinderGuid binderGuid, WorkpaperGuid trialBalanceGuid
        )
        {

            // Taken once from local time with colons between hours, minutes, seconds and
            // milliseconds, so rows written later in the export still carry this construction-time
            // value.
            _lastUpdateDtTm = string.Format("{0:yyyy-MM-dd HH:mm:ss:fff}", DateTime.Now);
            {
                _trialBalanceId = trialBalanceId;
                _saver = saver;
                _fileSystem = fileSystem;
                _globalFunctions = globalFunctions;
                _zipProvider = zipProvider;
                _tbSettings = tbSettings;
                _currentUserEntity = currentUserEntity;
                _binderGuid = binderGuid;
                _trialBalanceGuid = trialBalanceGuid;
            }
        }

        /// <summary>
        /// Writes one Account.tbk row per account, each field followed by a tab and a caret, so a
        /// row of N fields ends with a trailing separator.
        /// </summary>
        private void ExportAccountEntityToFile(IEnumerable<IAccountEntity> accounts, string exportSharePath)
        {
            // Paths are built by appending a backslash and the file name, so exportSharePath must
            // not end in a backslash or the name gets a doubled separator.
            using (var account = _fileSystem.GetTextWriter(exportSharePath + @"\Account.tbk"))
            {
                foreach (var item in accounts)
                {
                    // The four null arguments format as empty strings, leaving columns 4 to 7
                    // blank, and an account without a fund is written with fund id 0.
                    account.WriteLine(
                        "{0}\t^{1}\t^{2}\t^{3}\t^{4}\t^{5}\t^{6}\t^{7}\t^{8}\t^{9}\t^{10}\t^{11}\t^{12}\t^{13}\t^{14}\t^{15}\t^{16}\t^",
                        _trialBalanceId, item.AccountIntId, item.AccountCharNo, item.Description
                        , null, null, null, null, item.IsRoundingAccount, item.AllowDeleteFlg, item.CurrentSymbol
                        , item.SignFlg, item.FlipDisplayFlg, item.InactiveFlg
                        , item.IsRetainedEarningAccountFlg, _lastUpdateDtTm, item.Fund != null ? item.Fund.FundIntId : 0);
                }
            }
        }

        /// <summary>
        /// Writes one AccountClass.tbk row per account class, carrying its account type id,
        /// abbreviation, description and sequence.
        /// </summary>
        private void ExportAccountClassEntityToFile(IEnumerable<IAccountClassEntity> accountclasses
            , string exportSharePath)
        {
            using (var accountClass = _fileSystem.GetTextWriter(exportSharePath + @"\AccountClass.tbk"))
            {
                foreach (var item in accountclasses)
                {
                    accountClass.WriteLine("{0}\t^{1}\t^{2}\t^{3}\t^{4}\t^{5}\t^{6}\t^",
                        _trialBalanceId, item.AccountClassIntId, item.AccountTypeIntId, item.Abbreviation,
                        item.Description, item.Sequence, _lastUpdateDtTm);
                }
            }
        }

        /// <summary>
        /// Writes one AccountType.tbk row per account type with id, name and description.
        /// </summary>
        private void ExportAccountTypeEntityToFile(IEnumerable<IAccountTypeEntity> accounttypes
            , string exportSharePath)
        {
            using (var accountType = _fileSystem.GetTextWriter(exportSharePath + @"\AccountType.tbk"))
            {
                foreach (var item in accounttypes)
                {
                    accountType.WriteLine("{0}\t^{1}\t^{2}\t^{3}\t^{4}\t^", _trialBalanceId, item.Id, item.Name,
                        item.Description, _lastUpdateDtTm);
                }
            }
        }

        /// <summary>
        /// Lists the account numbers mapped into the grouping list, keyed by the first-level index
        /// and, for subgroup mappings, the second-level index.
        /// </summary>
        private void ExportGroupedAccountEntityToFile(IGroupingListEntity groupingList, string exportSharePath)
        {
            using (var groupedAccount = _fileSystem.GetTextWriter(exportSharePath + @"\GroupedAccount.tbk"))
            {
                foreach (var group in groupingList.Groups)
                {
                    foreach (var item in group.MappedAccounts)
                    {
                        // Accounts mapped directly to a top-level group get a null second field,
                        // which formats as an empty column and marks them as not belonging to a
                        // subgroup.
                        groupedAccount.WriteLine("{0}\t^{1}\t^{2}\t^", group.FirstLevelIndex, null,
                            item.AccountCharNo);
                    }
                    // Only one level of subgroups is walked, so accounts mapped below a subgroup's
                    // own children are not written.
                    foreach (var subgroup in group.Subgroups)
                    {
                        foreach (var item in subgroup.MappedAccounts)
                        {
                            groupedAccount.WriteLine("{0}\t^{1}\t^{2}\t^", group.FirstLevelIndex,
                                subgroup.SecondLevelIndex, item.AccountCharNo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same traversal as ExportGroupedAccountEntityToFile, but links groups to accounts by
        /// internal ids rather than by index and account number.
        /// </summary>
        private void ExportMapAccountGroupingEntityToFile(IGroupingListEntity groupingList, string exportSharePath)
        {
            using (var mapAccountGrouping =
                _fileSystem.GetTextWriter(exportSharePath + @"\MapAccountGrouping.tbk"))
            {
                foreach (var group in groupingList.Groups)
                {
                    foreach (var item in group.MappedAccounts)
                    {
                        // Direct mappings use the group's id; subgroup mappings below use the
                        // subgroup's id, so each account row points at the level it is mapped to.
                        mapAccountGrouping.WriteLine("{0}\t^{1}\t^{2}\t^{3}\t^", _trialBalanceId, group.Id,
                            item.AccountIntId, _lastUpdateDtTm);
                    }
                    foreach (var subgroup in group.Subgroups)
                    {
                        foreach (var item in subgroup.MappedAccounts)
                        {
                            mapAccountGrouping.WriteLine("{0}\t^{1}\t^{2}\t^{3}\t^", _trialBalanceId, subgroup.Id,
                                item.AccountIntId, _lastUpdateDtTm);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one Grouping.tbk row for each top-level group followed immediately by one row for
        /// each of its subgroups, 31 fields per row.
        /// </summary>
        private void ExportGroupingEntityToFile(IGroupingListEntity groupingList, string exportSharePath)
        {
            // Reassigned before every row, so a class from one group never carries over to the
            // next.
            var ratioClassId = string.Empty;
            var accountClassId = string.Empty;

            using (var grouping = _fileSystem.GetTextWriter(exportSharePath + @"\Grouping.tbk"))
            {
                foreach (var group in groupingList.Groups)
                {
                    {
                        // A missing account class or ratio class becomes an empty column rather
                        // than an id.
                        accountClassId = group.AccountClass == null
                            ? string.Empty
                            : group.AccountClass.AccountClassIntId.ToString();
                        ratioClassId = group.RatioClass == null
                            ? string.Empty
                            : group.RatioClass.RatioClassIntId.ToString();
                        // The second-level index on a top-level row comes from group.DataModel,
                        // while subgroup rows below take it from the subgroup itself.
                        grouping.WriteLine(
                            "{0}\t^{1}\t^{2}\t^{3}\t^{4}\t^{5}\t^{6}\t^{7}\t^{8}\t^{9}\t^{10}\t^{11}\t^{12}\t^{13}\t^{14}\t^{15}\t^{16}\t^{17}\t^{18}\t^{19}\t^{20}\t^{21}\t^{22}\t^{23}\t^{24}\t^{25}\t^{26}\t^{27}\t^{28}\t^{29}\t^{30}\t^",
                            _trialBalanceId
                            , group.Id
                            , group.GroupingList.Id
                            , group.FirstLevelIndex
                            , group.DataModel.SecondLevelIndex
                            , group.Name
                            , group.DataModel.GroupingIndex
                            , group.DataModel.GroupingLevel
                            , group.Sequence
                            , accountClassId
                            , ratioClassId
                            , group.DataModel.FlipTypeId
                            , group.DataModel.FlipToGroupingId
                            , group.DataModel.DoNotModifyFlag
                            , group.DataModel.MappingTypeId
                            , group.DataModel.CompanyOrFundCode
                            , group.DataModel.FinancialStatementItemFlag
                            , group.DataModel.DisplayAsLineItemInFinancialStatementFlag
                            , group.DataModel.SendDataToTaxFlag
                            , group.DataModel.TaxCodeIsOverrideFlag
                            , group.DataModel.TaxCodeSupportDetailsFlag
                            , group.DataModel.PropertyNum
                            , group.DataModel.PageNumInTaxReturn
                            , group.LineNumInTaxReturn
                            , group.DataModel.VendorTypeId
                            , group.DataModel.TaxSuffix
                            , group.DataModel.WorkpaperReferenceLink
                            , group.DataModel.DisabledFlag
                            , group.DataModel.TaxGroup
                            , group.OptionCode
                            , _lastUpdateDtTm);

                        // Subgroup rows use the parent's GroupingList.Id, keeping every row tied
                        // to the same grouping list.
                        foreach (var subgroup in group.Subgroups)
                        {
                            {
                                accountClassId = subgroup.AccountClass == null
                                    ? string.Empty
                                    : subgroup.AccountClass.AccountClassIntId.ToString();
                                ratioClassId = subgroup.RatioClass == null
                                    ? string.Empty
                                    : subgroup.RatioClass.RatioClassIntId.ToString();
                                grouping.WriteLine(
                                    "{0}\t^{1}\t^{2}\t^{3}\t^{4}\t^{5}\t^{6}\t^{7}\t^{8}\t^{9}\t^{10}\t^{11}\t^{12}\t^{13}\t^{14}\t^{15}\t^{16}\t^{17}\t^{18}\t^{19}\t^{20}\t^{21}\t^{22}\t^{23}\t^{24}\t^{25}\t^{26}\t^{27}\t^{28}\t^{29}\t^{30}\t^",
                                    _trialBalanceId
                                    , subgroup.Id
                                    , group.GroupingList.Id
                                    , subgroup.FirstLevelIndex
                                    , subgroup.SecondLevelIndex
                                    , subgroup.Name
                                    , subgroup.DataModel.GroupingIndex
                                    , subgroup.DataModel.GroupingLevel
                                    , subgroup.Sequence
                                    , accountClassId
                                    , ratioClassId
                                    , subgroup.DataModel.FlipTypeId
                                    , subgroup.DataModel.FlipToGroupingId
                                    , subgroup.DataModel.DoNotModifyFlag
                                    , subgroup.DataModel.MappingTypeId
                                    , subgroup.DataModel.CompanyOrFundCode
                                    , subgroup.DataModel.FinancialStatementItemFlag
                                    , subgroup.DataModel.DisplayAsLineItemInFinancialStatementFlag
                                    , subgroup.DataModel.SendDataToTaxFlag
                                    , subgroup.DataModel.TaxCodeIsOverrideFlag
                                    , subgroup.DataModel.TaxCodeSupportDetailsFlag
                                    , subgroup.DataModel.PropertyNum
                                    , subgroup.DataModel.PageNumInTaxReturn
                                    , subgroup.LineNumInTaxReturn
                                    , subgroup.DataModel.VendorTypeId
                                    , subgroup.DataModel.TaxSuffix
                                    , subgroup.DataModel.WorkpaperReferenceLink
                                    , subgroup.DataModel.DisabledFlag
                                    , subgroup.DataModel.TaxGroup
                                    , subgroup.OptionCode
                                    , _lastUpdateDtTm);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes a single GroupingList.tbk row describing the exported grouping list.
        /// </summary>
        private void ExportGroupingListEntityToFile(IGroupingListEntity groupingList, string exportSharePath)
        {
            using (var exportGroupingList = _fileSystem.GetTextWriter(exportSharePath + @"\GroupingList.tbk"))
            {
                exportGroupingList.WriteLine("{0}\t^{1}\t^{2}\t^{3}\t^{4}\t^{5}\t^{6}\t^{7}\t^{8}\t^{9}\t^{10}\t^",
                    _trialBalanceId
                    , groupingList.Id
                    , groupingList.VendorTypeId
                    , groupingList.Name
                    , groupingList.DoNotDeleteFlag
                    , groupingList.TaxEntityNumber
                    , groupingList.SelectedGroupingListFlag
                    , groupingList.Sequence
                    , groupingList.M3Status
                    , groupingList.CreationYear
                    , _lastUpdateDtTm);
            }
        }

        /// <summary>
        /// Writes one RatioClass.tbk row per ratio class, including the id of the account class it
        /// belongs to.
        /// </summary>
        private void ExportRatioClassEntityToFile(IEnumerable<IRatioClassEntity> ratioClasses
            , string exportSharePath)
        {
            using (var ratioClass = _fileSystem.GetTextWriter(exportSharePath + @"\RatioClass.tbk"))
            {
                foreach (var item in ratioClasses)
                {
                    ratioClass.WriteLine("{0}\t^{1}\t^{2}\t^{3}\t^{4}\t^{5}\t^",
                        _trialBalanceId, item.RatioClassIntId, item.Abbreviation, item.Description,
                        item.AccountClass.AccountClassIntId, _lastUpdateDtTm);
                }
            }
        }

        /// <summary>
        /// Writes the one-line TrialBalance.tbk file.
        /// </summary>
        private void ExportTrialBalanceFile(string exportSharePath)
        {
            using (var trialBalance = _fileSystem.GetTextWriter(exportSharePath + @"\TrialBalance.tbk"))
            {
                // Format item 1 is used twice, so the timestamp appears in both the second and
                // third columns and the line has no trailing separator.
                trialBalance.WriteLine("{0}\t^{1}\t^{1}", _trialBalanceId, _lastUpdateDtTm);
            }
        }

        /// <summary>
        /// The order of steps matters: all files must exist before zipping, and the zip must be
        /// built inside the using block, because the temporary directory and its files are removed
        /// when it is disposed.
        /// </summary>
        public void ProcessExporting(string fileName, DataRow activeRow)
        {
            using (var directory = new CommonLibrary.SelfDeletingTempDirectory())
            {
                var sharePath = directory.Path;

                // The grouping list id is read from the selected row before the context is opened,
                // and it selects which grouping list is exported.
                int groupingListId = activeRow.GetId();
                using (var context = Context.Instance)
                {
                    var tb = context.GetTrialBalance(_binderGuid, _trialBalanceGuid);
                    // Reset runs before any collection is read, so the export sees the trial
                    // balance as returned after that call.
                    tb.Reset();
                    // First throws InvalidOperationException when no grouping list in the trial
                    // balance has this id, which ends the export before any file is written.
                    var groupingList = tb.GroupingLists.First(gl => gl.Id == groupingListId);

                    ExportAccountEntityToFile(tb.Accounts, sharePath);
                    ExportAccountClassEntityToFile(tb.AccountClasses, sharePath);
                    ExportAccountTypeEntityToFile(tb.AccountTypes, sharePath);
                    ExportGroupedAccountEntityToFile(groupingList, sharePath);
                    ExportGroupingEntityToFile(groupingList, sharePath);
                    ExportGroupingListEntityToFile(groupingList, sharePath);
                    ExportMapAccountGroupingEntityToFile(groupingList, sharePath);
                    ExportRatioClassEntityToFile(tb.RatioClasses, sharePath);
                    ExportTrialBalanceFile(sharePath);
                }

                // The manifest's name and tax entity number come from the DataRow rather than the
                // loaded entity, so they reflect what the selected row shows.
                var groupingListName = activeRow.GetName();
                var groupingListTaxEntityNumber = activeRow.GetTaxEntityNumber();

                WriteExportDataToFile(sharePath, groupingListId, groupingListName, groupingListTaxEntityNumber);

                // Runs while the temporary directory still exists; moving it after the using block
                // would zip paths that are already gone.
                ZipUpAllExportFiles(fileName, sharePath);
            }
        }

        /// <summary>
        /// Returns the grouping list's name with file-name-unsafe characters replaced; no extension
        /// is added here.
        /// </summary>
        public string BuildExportFileName(DataRow activeRow)
        {
            string groupListName = activeRow.GetName();
            string groupListFileName = CleanExportFileName(groupListName);
            return groupListFileName;
        }

        /// <summary>
        /// Writes filelist.lst with four lines: a "[GroupingList]" header, the id and name
        /// separated by a tab, the tax entity number, then the trial balance id.
        /// </summary>
        private void WriteExportDataToFile(string sharePath, int groupingListId
            , string groupingListName, int groupingListTaxEntityNumber)
        {
            using (var filelist = _fileSystem.GetTextWriter(sharePath + @"\filelist.lst"))
            {
                filelist.WriteLine("[GroupingList]");
                // The id is formatted with the invariant culture so the manifest reads the same on
                // any machine locale.
                filelist.WriteLine(groupingListId.ToString(CultureInfo.InvariantCulture) + "\t" + groupingListName);
                filelist.WriteLine(groupingListTaxEntityNumber);
                filelist.WriteLine(_trialBalanceId);
            }
        }

        /// <summary>
        /// Returns full paths for the ten files to pack, in the order handed to the zip provider;
        /// each name must match a writer above exactly or that file is left out of the archive.
        /// </summary>
        private string[] FileList(string sharePath)
        {
            return new List<string>
            {
                "filelist.lst"
                , "AccountClass.tbk"
                , "Account.tbk"
                , "RatioClass.tbk"
                , "MapAccountGrouping.tbk"
                , "GroupingList.tbk"
                , "Grouping.tbk"
                , "GroupedAccount.tbk"
                , "AccountType.tbk"
                , "TrialBalance.tbk"
            }.Select(f => Path.Combine(sharePath, f))
            .ToArray();

        }

        /// <summary>
        /// Packs the exported files into fileName under the template path read from the trial
        /// balance settings.
        /// </summary>
        private void ZipUpAllExportFiles(string fileName, string sharePath)
        {
            var files = FileList(sharePath);
            var agtmplPath = _tbSettings.GetAGtmplPath();
            // fileName is used as given, so callers pass the value from BuildExportFileName or
            // another safe name.
            var exportedGroupListPath = _fileSystem.CombinePath(agtmplPath, fileName);
            // An existing file at the zip's destination is deleted before the zip is created.
            if (File.Exists(exportedGroupListPath))
            {
                File.Delete(exportedGroupListPath);
            }
            // The archive is created at exportedGroupListPath from the full paths returned by
            // FileList; the remaining arguments are fixed for every export.
            _zipProvider.Zip(files, exportedGroupListPath, "MELRILIX1", false, false, "");
        }

        /// <summary>
        /// Replaces each of nine characters not allowed in Windows file names with an underscore,
        /// for example "Q1: A/B?" becomes "Q1_ A_B_"; other characters, including spaces, pass
        /// through unchanged.
        /// </summary>
        private string CleanExportFileName(string fileName)
        {
            // A null name throws NullReferenceException here, at the first Replace.
            fileName = fileName.Replace(":", "_");
            fileName = fileName.Replace(@"\", "_");
            fileName = fileName.Replace(@"/", "_");
            fileName = fileName.Replace(@"?", "_");
            fileName = fileName.Replace(@"*", "_");
            fileName = fileName.Replace(@"<", "_");
            fileName = fileName.Replace(@">", "_");
            fileName = fileName.Replace(@"|", "_");
            fileName = fileName.Replace(@"""", "_");
            return fileName;
        }
    }
}
