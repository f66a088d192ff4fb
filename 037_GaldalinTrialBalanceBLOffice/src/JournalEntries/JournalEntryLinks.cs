/*
 * Builds Excel-style links from the current selection in a workpaper, and resolves those links by
 * reading the cell directly from the linked workbook file through Open XML. A link has the form
 * "=[index][name]sheet!$COL$ROW", and it begins with "=-" when the value is negated. RefreshAll
 * walks the editable trial balances and collects the distinct links in their journal entries. It
 * reads each linked workbook once and sends an update request for each journal entry whose linked
 * amounts differ from its stored debit minus credit. Files held open elsewhere are read from a
 * temporary copy. Failures are logged and turned into null values or false results, and RefreshAll
 * raises one error message when any trial balance did not refresh cleanly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office.OpenXml;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Logger;
using Galdalin.TrialBalance.OfficeUtility;

namespace Galdalin.TrialBalance.BL.Office.JournalEntries
{
    /// <summary>
    /// Holds no fields, so every member works only from its arguments and the members can be called
    /// in any order.
    /// </summary>
    public class JournalEntryLinks : IJournalEntryLinks
    {
        /// <summary>
        /// Produces the part of a link that follows the sign, built from the workpaper index and
        /// name, the sheet name and the selection address as Excel reports it. For example, index
        /// 3, Sales.xlsx, Sheet1 and B12 give "[3][Sales.xlsx]Sheet1!$B$12".
        /// </summary>
        public static string BuildBaseLink(ICommandContextExcel commandContext)
        {
            try
            {
                return $"[{commandContext.Workpaper.Index}][{commandContext.Workpaper.Name}]{commandContext.Sheet.Name}!{commandContext.ExcelApp.Selection.Address}";
            }
            catch (Exception e)
            {

                throw;
            }
        }

        public string BuildPositiveLink(string baseLink)
        {
            try
            {
                return $"={baseLink}";
            }
            catch (Exception e)
            {

                throw;
            }
        }

        /// <summary>
        /// The minus after "=" is what GetLinkValueAsDecimal later detects in order to negate the
        /// cell value that is read.
        /// </summary>
        public string BuildNegativeLink(string baseLink)
        {
            try
            {
                return $"=-{baseLink}";
            }
            catch (Exception e)
            {

                throw;
            }
        }

        /// <summary>
        /// Returns 0 when there is no link. Returns null when the link is malformed, names no live
        /// workpaper, or points to a cell that cannot be read or parsed. Otherwise it returns the
        /// signed cell value.
        /// </summary>
        public decimal? EvaluateLink(IBinderEntity binder, string link)
        {
            try
            {
                if (string.IsNullOrEmpty(link))
                {
                    return 0;
                }

                // Checks the whole shape first: "=", optional minus signs, an index of up to 8
                // characters, a name of 1 to 64 characters, a sheet and an absolute address such
                // as $B$12.
                var match = new Regex(@"^=-*\[.{0,8}\]\[.{1,64}\].+!\$[A-Z]+\$\d+").Match(link);

                if (!match.Success)
                {
                    return null;
                }

                // Captures the pieces of the link. For "=-[3][Sales.xlsx]Sheet1!$B$12" the groups
                // are "=-", "3", "Sales.xlsx", "Sheet1" and "$B$12".
                var parameters = Regex.Match(link, @"(?<equals>.{1,2})\[(?<index>.{0,8})\]\[(?<fileName>.{1,64})\](?<sheet>.+)!(?<columnRow>\$[A-Z]+\$\d+)");

                if (!parameters.Success)
                {
                    return null;
                }

                // Both the index and the name must match, and workpapers emptied from trash are
                // excluded, so a link to such a workpaper resolves to null.
                var linkWorkpaper = binder.Workpapers.FirstOrDefault(
                    wp => (wp.Index == parameters.Groups["index"].Value) && (wp.Name == parameters.Groups["fileName"].Value) && !wp.IsEmptiedFromTrash
                    );
                if (linkWorkpaper == null)
                {
                    return null;
                }

                // Dollar signs are stripped so that the cell is looked up as B12 rather than
                // $B$12.
                var linkValueAsString = EvaluateLink(linkWorkpaper.FilePath, parameters.Groups["sheet"].Value, parameters.Groups["columnRow"].Value.Replace("$", string.Empty));

                return GetLinkValueAsDecimal(parameters.Groups["equals"].Value, linkValueAsString);
            }
            catch (Exception e)
            {

                throw;
            }
        }
        /// <summary>
        /// Reads one cell as a string. When the file cannot be opened exclusively, it is copied to
        /// a temporary file and the copy is read instead; tempFile stops the recursive call from
        /// checking the copy again. Any error is logged and yields null, which
        /// GetLinkValueAsDecimal also turns into null.
        /// </summary>
        static string EvaluateLink(string filePath, string sheet, string cellAddress, bool tempFile = false)
        {
            try
            {
                if (!tempFile && FileInUse(filePath))
                {
                    using (var tempExcel = new SelfDeletingTempFile())
                    {
                        File.Copy(filePath, tempExcel.Path);

                        return EvaluateLink(tempExcel.Path, sheet, cellAddress, true);
                    }
                }

                using (var spreadsheetDocument = OpenXmlHelper.ExcelOpenAndRepairIfNeeded(filePath, false))
                {
                    return spreadsheetDocument.WorkbookPart
                        .GetSheet(sheet)
                        .GetCell(cellAddress)
                        .GetValue();
                }
            }
            catch (Exception e)
            {
                var logger = TBLogManager.GetInstance();
                logger.LogException(e);
                return null;
            }
        }

        public static void RefreshAll(ICommandContext commandContext)
        {
            bool isOk = true;

            foreach (var tb in commandContext.Binder.GetTrialBalanceWorkpapers().Where(tb => !tb.IsReadOnly && !tb.IsInTrashOrConflict))
            {
                // The call is placed before "&& isOk" so that one failure does not short-circuit
                // the refresh of the remaining trial balances.
                isOk = RefreshAllTrialBalance(tb.GetAsTrialBalance()) && isOk;
            }

            // One error is raised only after every trial balance was attempted, and trial balances
            // that were already updated stay updated.
            if (!isOk)
            {
                throw new ErrorMessageException(MessageId.JournalEntryLinksPartiallyUpdateError);
            }
        }

        /// <summary>
        /// Returns true when the trial balance was skipped or all of its links were read. Returns
        /// false when any link was unreadable or an exception occurred.
        /// </summary>
        static bool RefreshAllTrialBalance(ITrialBalanceEntity trialBalance)
        {
            try
            {
                TBLiveEditMgr tbShareMgr = new TBLiveEditMgr();
                // When this step reports false, the trial balance is skipped and still counts as a
                // success.
                if (!tbShareMgr.ProcessComboBoxShareTB(trialBalance.BinderGuid, trialBalance.WorkpaperGuid))
                {
                    return true;
                }
                TBQuickLinkUpdate quickLinkUpdate = new TBQuickLinkUpdate();
                quickLinkUpdate.LoadQuickUpdateInfo(trialBalance.BinderGuid, trialBalance.WorkpaperGuid);
                if (quickLinkUpdate.CheckCriteria() == GlobalEnums.EnumMessageResult.Canceled)
                {
                    // TB Quick Update check fails, refuse to manipulation TB public share tag
                    return true;
                }
                // The inner finally pairs the unload with the share taken above for each path from
                // here on, including the early return when no entry has links and any exception.
                try
                {
                    // Only entries with at least one linked line are kept. ToList fixes that set
                    // so the same entries are used for both evaluation and update.
                    var journalEntriesWithLinks = trialBalance.JournalEntries.Where(je => je.Lines.Any(l => !string.IsNullOrEmpty(l.Link))).ToList();
                    if (!journalEntriesWithLinks.Any())
                    {
                        return true;
                    }

                    var linkValues = EvaluateLinks(trialBalance.Binder, journalEntriesWithLinks);

                    return UpdateJournalEntries(trialBalance, journalEntriesWithLinks, linkValues);
                }
                finally
                {
                    tbShareMgr.ProcessUnloadShareTB(trialBalance.BinderGuid, trialBalance.WorkpaperGuid);
                }
            }
            catch (Exception e)
            {
                var logger = TBLogManager.GetInstance();
                logger.LogException(e);
                return false;
            }
        }

        /// <summary>
        /// Maps each distinct link text to its signed value, or to null when the cell could not be
        /// parsed. Links are grouped by workpaper so each workbook file is opened once. On an
        /// exception the whole result is null.
        /// </summary>
        static Dictionary<string, decimal?> EvaluateLinks(IBinderEntity binder, List<IJournalEntryEntity> journalEntriesWithLinks)
        {
            try
            {
                // Splitting on "][", "[", "]" and "!" turns "=-[3][Sales.xlsx]Sheet1!$B$12" into
                // exactly five parts: sign, index, name, sheet and address. A link whose name or
                // sheet contains those characters splits into a different count, so it is dropped
                // here and later treated as null.
                var links = journalEntriesWithLinks.SelectMany(je => je.Lines.Where(l => !string.IsNullOrEmpty(l.Link)).Select(l => l.Link)).Distinct()
                    .Select(l => new Tuple<string, string[]>(l, l.Split(new[] { "][", "[", "]", "!" }, StringSplitOptions.None))).Where(l => l.Item2.Length == 5).ToList();

                // A link naming no live workpaper gives null here. Distinct folds those nulls and
                // repeated workpapers into single items.
                var linkWorkpapers = links.Select(l => binder.Workpapers.FirstOrDefault(
                        wp => wp.Index == l.Item2[1] && wp.Name == l.Item2[2] && !wp.IsEmptiedFromTrash
                        )).Distinct().ToList();

                var linkValues = new Dictionary<string, decimal?>();

                foreach (var linkWorkpaper in linkWorkpapers)
                {
                    if (linkWorkpaper == null)
                    {
                        continue;
                    }

                    // Gathers every link of this workpaper so all of them are read during a single
                    // open of the file.
                    var workpaperLinks = links.Where(l => linkWorkpaper.Index == l.Item2[1] && linkWorkpaper.Name == l.Item2[2]).ToList();

                    EvaluateLinksByWorkpaper(linkValues, linkWorkpaper.FilePath, workpaperLinks);
                }

                return linkValues;
            }
            catch (Exception e)
            {
                var logger = TBLogManager.GetInstance();
                logger.LogException(e);
                return null;
            }
        }

        /// <summary>
        /// Adds one dictionary entry per link. An exception is logged and ends the loop, so the
        /// remaining links of this workpaper stay absent and are later treated as null.
        /// </summary>
        static void EvaluateLinksByWorkpaper(Dictionary<string, decimal?> linkValues, string filePath, List<Tuple<string, string[]>> links, bool tempFile = false)
        {
            try
            {
                if (!tempFile && FileInUse(filePath))
                {
                    using (var tempExcel = new SelfDeletingTempFile())
                    {
                        File.Copy(filePath, tempExcel.Path);

                        EvaluateLinksByWorkpaper(linkValues, tempExcel.Path, links, true);

                        return;
                    }
                }

                using (var spreadsheetDocument = OpenXmlHelper.ExcelOpenAndRepairIfNeeded(filePath, false))
                {
                    foreach (var link in links)
                    {
                        var linkValueAsString = spreadsheetDocument.WorkbookPart.GetSheet(link.Item2[3]).GetCell(link.Item2[4].Replace("$", string.Empty)).GetValue();

                        // Add relies on the links being distinct, which the Distinct in
                        // EvaluateLinks ensures. A cell that cannot be parsed stores null.
                        linkValues.Add(link.Item1, GetLinkValueAsDecimal(link.Item2[0], linkValueAsString));
                    }
                }
            }
            catch (Exception e)
            {
                var logger = TBLogManager.GetInstance();
                logger.LogException(e);
            }
        }

        /// <summary>
        /// Every entry is attempted, and the result is false if any entry had an unreadable link or
        /// failed. If EvaluateLinks returned null, the first lookup in UpdateJournalEntryIfNeeded
        /// throws, is logged, and that entry reports false.
        /// </summary>
        static bool UpdateJournalEntries(ITrialBalanceEntity trialBalance, List<IJournalEntryEntity> journalEntriesWithLinks, Dictionary<string, decimal?> linkValues)
        {
            try
            {
                bool isOk = true;

                foreach (var journalEntry in journalEntriesWithLinks)
                {
                    isOk = UpdateJournalEntryIfNeeded(trialBalance, journalEntry, linkValues) && isOk;
                }

                return isOk;
            }
            catch (Exception e)
            {
                var logger = TBLogManager.GetInstance();
                logger.LogException(e);
                return false;
            }
        }

        /// <summary>
        /// Sends at most one update per entry, and only when a readable linked line differs from
        /// its stored amount.
        /// </summary>
        static bool UpdateJournalEntryIfNeeded(ITrialBalanceEntity trialBalance, IJournalEntryEntity journalEntry, Dictionary<string, decimal?> linkValues)
        {
            try
            {
                bool needsUpdate = false;
                bool isOk = true;

                foreach (var line in journalEntry.Lines.Where(l => !string.IsNullOrEmpty(l.Link)))
                {
                    // Links missing from the dictionary, whether dropped by the split or never
                    // reached after an error, are stored as null. This keeps the lookups here and
                    // in CreateUpdateRequest from throwing.
                    if (!linkValues.ContainsKey(line.Link))
                    {
                        linkValues[line.Link] = null;
                    }

                    var linkValue = linkValues[line.Link];
                    if (linkValue == null)
                    {
                        isOk = false;

                        // An unreadable link makes the result false and does not count toward an
                        // update. A line holding 250 whose link fails keeps its 250.
                        continue;
                    }

                    // The signed value is compared with debit minus credit. A line with debit 100
                    // and credit 0 needs nothing when the link value is 100, but a link value of
                    // -40 marks the entry for update.
                    if (linkValue != (line.Debit - line.Credit))
                    {
                        needsUpdate = true;
                    }
                }

                if (needsUpdate)
                {
                    using (var context = Context.Instance)
                    {
                        var request = CreateUpdateRequest(trialBalance, journalEntry, linkValues);

                        context.RequestSink.Handle(request);
                    }
                }

                return isOk;
            }
            catch (Exception e)
            {
                var logger = TBLogManager.GetInstance();
                logger.LogException(e);
                return false;
            }
        }

        /// <summary>
        /// Copies the entry's header fields unchanged and rebuilds every line, linked or not, so
        /// the request carries the full set of lines. Any exception is logged and yields null.
        /// </summary>
        static JournalEntryWithLinesUpdateRequest CreateUpdateRequest(ITrialBalanceEntity trialBalance, IJournalEntryEntity journalEntry, Dictionary<string, decimal?> linkValues)
        {
            try
            {
                // A linked value is split by its sign: -40 becomes credit 40 and debit 0, 100
                // becomes debit 100 and credit 0, and 0 clears both. Lines without a link, or with
                // a null value, keep their stored debit and credit.
                return new JournalEntryWithLinesUpdateRequest()
                {
                    BinderGuid = trialBalance.BinderGuid,
                    WorkpaperGuid = trialBalance.WorkpaperGuid,
                    JournalEntryGuid = journalEntry.JournalEntryGuid,
                    JournalEntryNo = journalEntry.JournalEntryNo,
                    JournalEntryTypeIntId = journalEntry.JournalEntryType.JournalEntryTypeIntId,
                    Description = journalEntry.Description,
                    WorkpaperReference = journalEntry.WorkpaperReference,
                    RecurringOnRollforwardFlg = journalEntry.RecurringOnRollforwardFlg,
                    EmptyRecurringOnRollForwardFlg = journalEntry.EmptyRecurringOnRollForwardFlg,
                    ReversingOnRollforwardFlg = journalEntry.ReversingOnRollforwardFlg,
                    PeriodTypeIntId = journalEntry.PeriodTypeIntId,
                    PeriodIntNo = journalEntry.PeriodIntNo,
                    Note = journalEntry.Note,
                    Lines = journalEntry.Lines.Select(l => new Tuple<IJournalEntryLineEntity, decimal?>(l, string.IsNullOrEmpty(l.Link) ? null : linkValues[l.Link]))
                        .Select(l => new JournalEntryWithLinesUpdateRequest.JournalEntryLine()
                        {
                            Id = l.Item1.JournalEntryLineId,
                            AccountId = l.Item1.Account.AccountIntId,
                            Credit = l.Item2 == null ? l.Item1.Credit : l.Item2 < 0 ? 0 - l.Item2.Value : 0,
                            Debit = l.Item2 == null ? l.Item1.Debit : l.Item2 > 0 ? l.Item2.Value : 0,
                            M3Type = l.Item1.M3Type,
                            Link = l.Item1.Link
                        }).ToList()
                };
            }
            catch (Exception e)
            {
                var logger = TBLogManager.GetInstance();
                logger.LogException(e);
                return null;
            }
        }

        /// <summary>
        /// parameter0 is the sign part of a link, "=" or "=-". A null or unparseable string gives
        /// null.
        /// </summary>
        static decimal? GetLinkValueAsDecimal(string parameter0, string linkValueAsString)
        {
            // A stored number is read first in the invariant format without thousands separators.
            // The current culture is tried next and en-US is the fallback, so a value such as
            // "1,234.50" still parses under a culture that uses a comma as its decimal mark.
            if (decimal.TryParse(linkValueAsString, NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat, out var linkValue) ||
                decimal.TryParse(linkValueAsString, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out linkValue) ||
                decimal.TryParse(linkValueAsString, NumberStyles.Any, CultureInfo.GetCultureInfo("en-US").NumberFormat, out linkValue))
            {
                // For "=-" and a cell holding "250", the result is -250.
                return parameter0.Contains("-") ? 0 - linkValue : linkValue;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reports whether the file cannot be opened with no sharing. A missing file also raises an
        /// IOException, so that case counts as in use too, and the later copy fails and is logged.
        /// </summary>
        static bool FileInUse(string file)
        {
            try
            {
                using (File.Open(file, FileMode.Open, FileAccess.Read, FileShare.None))
                    return false;
            }
            catch (IOException)
            {
                return true;
            }
        }
    }
}
