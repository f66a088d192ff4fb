/*
 * Consolidates subsidiary trial balances into a consolidated trial balance. It first validates a
 * ConsolidateRequest, then sends a fixed series of sub-requests through the context's request
 * sinks. Each private helper builds one request from fields of the ConsolidateRequest and hands it
 * to _context.RequestSink, or to _context.TBDataContext.RequestSink for data-level work. Where a
 * later step needs the outcome, the helper returns the request so its Results can be read. Values
 * captured early (the existing column order, the highest subsidiary column id, the round account
 * mapping and the DynaLink flags) are stored on the request or in locals of Handle and used by
 * later steps, so the call order in Handle matters.
 */
using Autofac;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.VisualBasic;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    /// <summary>
    /// Holds no state besides the context and the error handler, so every value passed between
    /// steps travels on the request object or in locals of Handle.
    /// </summary>
    public class ConsolidateRequestHandler : IRequestHandler
    {
        /// <summary>
        /// Both dependencies are kept for the handler's lifetime: the context supplies trial
        /// balances and both request sinks, and the error handler supplies messages and the
        /// prior-period confirmation box.
        /// </summary>
        public ConsolidateRequestHandler(IContext context, IErrorHandler errorHandler)
        {
            _context = context;
            _errorHandler = errorHandler;
        }

        /// <summary>
        /// Untyped entry point; the argument is cast with as, so a request of any other type
        /// reaches the typed overload as null.
        /// </summary>
        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidateRequest);
        }

        /// <summary>
        /// Validation errors stop the run with DataError before any data is touched. Every other
        /// path returns Success, including a declined DynaLink setup, a failed column setup and a
        /// caught exception, so callers must look at request.Results rather than the return value
        /// to learn what happened.
        /// </summary>
        public RequestResult Handle(ConsolidateRequest request)
        {
            Validate(request);
            if (!request.Results.ValidationResult.IsValid)
                return RequestResult.DataError;
            // Declared outside the try so the finally block can pass the DynaLink flags to the
            // temp-table drop.
            ConsolidatedDynaLinkSetupRequest setupDynaLinkRequest = null;
            try
            {
                // Fetched once and reused for temp-table creation, prior-period zeroing, the
                // journal-entry balance update and the final Handle call.
                ITrialBalanceEntity consolidatedTrialBalance = _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedTrialBalanceDocId);
                setupDynaLinkRequest = SetupDynaLink(request);
                #region set columns
                // When the DynaLink setup reports that the run should not continue, Success is
                // returned without touching columns, and the finally block still drops temp
                // tables.
                if (!setupDynaLinkRequest.Results.AggreeableToContinue)
                    return RequestResult.Success;
                // Renumbered first so every later request that carries request.Subsidiaries sees
                // sequences starting at 1.
                SequenceSubsidiaries(request);
                UpdateProcessStatusPercentage(0);
                ProcessDefaultView(request);
                // Snapshot of the default view's column order, taken before subsidiary columns are
                // deleted so ProcessDefaultViewColumns can use it later. It runs after
                // ProcessDefaultView, so it reflects that step's output.
                SetExistingColumnsSequence(request);
                // Also read before the delete, so the highest subsidiary column id in use is known
                // when new source columns are set up.
                SetMaximumExistingSubsidiaryColumnId(request);
                DeleteSubsidiaryColumns(request);
                // A non-Success result from column setup ends the run early: temp tables are
                // dropped, progress goes back to 0, and Success is still returned.
                if (SetupSubsidiarySourceColumns(request) != RequestResult.Success)
                {
                    DropAcountDeltaTempTables(request.ConsolidatedTrialBalanceIntId, setupDynaLinkRequest);
                    UpdateProcessStatusPercentage(0);
                    return RequestResult.Success;
                }
                // Drops any temp tables already present for this trial balance before they are
                // created again.
                DropAcountDeltaTempTables(request.ConsolidatedTrialBalanceIntId, setupDynaLinkRequest);
                SetupAccountDeltaTempTables(setupDynaLinkRequest, consolidatedTrialBalance);
                UpdatePriorPeriodConsolidatedBalancesToZero(request, consolidatedTrialBalance);
                // Read before consolidation; its grouping and account ids are combined with the
                // consolidation result in UpdateMappedRoundAccount near the end.
                var getRoundMappedAccountRequest = GetMappedRoundAccount(request);
                ProcessDefaultViewColumns(request);
                #endregion
                #region consolidate accounts
                UpdateProcessStatusPercentage(5);
                ProcessConsolidatedGroupingList(request);
                UpdateProcessStatusPercentage(10);
                // Main account consolidation. Its request is kept because UpdateMappedRoundAccount
                // later reads whether any subsidiary has the round account.
                var consolidateAccountRequest = ConsolidateToConsolidationLevel(request);
                UpdateProcessStatusPercentage(84);
                #endregion
                ProcessM3JournalEntries(request);
                ResortGroupingSequences(request);
                #region follow-up processing
                UpdateProcessStatusPercentage(85);
                // Rounding, prior-year summing and the client journal-entry balance update run
                // after consolidation and resorting, so they work on the consolidated figures.
                ProcessRoundAccount(request);
                SumBalanceOfPriorYears(request);
                UpdateConsolidatedBalanceWithEliminatingJournalEntries(consolidatedTrialBalance);
                UpdateProcessStatusPercentage(90);
                ProcessDynaLinks(request, setupDynaLinkRequest);
                UpdateProcessStatusPercentage(95);
                UpdateMappedRoundAccount(request, getRoundMappedAccountRequest, consolidateAccountRequest);
                UpdateProcessStatusPercentage(96);
                UpdateLeadSheetFormat(request);
                UpdateProcessStatusPercentage(100);
                // Last step, once all sub-requests are done: the whole request is passed to the
                // consolidated trial balance entity itself.
                consolidatedTrialBalance.Handle(request);
            }
            catch (Exception ex)
            {
                // Any failure after validation is recorded as message M2815 under an empty key,
                // then traced, and progress is reset to 0. The exception is not rethrown.
                request.Results.ValidationResult.Add(string.Empty, _errorHandler.GetMessage(MessageId.M2815));
                GaldalinTrace.WriteException(ex);
                UpdateProcessStatusPercentage(0);
            }
            finally
            {
                // remove temp store tables in all cases (success or failure)
                DropAcountDeltaTempTables(request.ConsolidatedTrialBalanceIntId, setupDynaLinkRequest);
            }
            #endregion

            return RequestResult.Success;
        }

        /// <summary>
        /// Finds the highest column id at or above 10000; e.g. ids 1, 3, 10000 and 10004 give
        /// 10004. The Any check keeps Max from throwing on an empty sequence. When no column is in
        /// that range, MaximumUsedSubsidiaryColumnId keeps whatever value the request already had.
        /// </summary>
        private void SetMaximumExistingSubsidiaryColumnId(ConsolidateRequest request)
        {
            var tb = _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedTrialBalanceDocId);
            if (tb.Columns.Any(c => c.Id >= 10000))
            {
                request.MaximumUsedSubsidiaryColumnId = tb.Columns.Where(c => c.Id >= 10000).Max(c => c.Id);
            }
        }

        /// <summary>
        /// Records the column id and view sequence of each column in the view with Id 0. When that
        /// view is missing, the request gets an empty list rather than null, so
        /// ProcessDefaultViewColumns always receives a list.
        /// </summary>
        private void SetExistingColumnsSequence(ConsolidateRequest request)
        {
            var tb = _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedTrialBalanceDocId);
            var defaultView = tb.Tbviews.FirstOrDefault(v => v.Id == 0);
            List<ColumnSequence> preConsolidationSequences = new List<ColumnSequence>();
            if (defaultView != null)
            {
                preConsolidationSequences = defaultView.ViewColumns.Select(vc => new ColumnSequence()
                {
                    ColumndId = vc.Column.Id,
                    ViewColumnSequence = vc.Sequence,
                }).ToList();
            }

            request.ExistingColumnsSequence = preConsolidationSequences;
        }

        /// <summary>
        /// Sets every account balance to 0 in each prior-period column of column 3 whose
        /// PriorPeriodNumber is no greater than NumberOfPriorPeriods, sending one data request per
        /// column. E.g. with NumberOfPriorPeriods 2, columns numbered 1 and 2 are zeroed and one
        /// numbered 3 is left alone. First throws if column 3 is absent, which the catch in Handle
        /// turns into message M2815.
        /// </summary>
        private void UpdatePriorPeriodConsolidatedBalancesToZero(ConsolidateRequest request, ITrialBalanceEntity consolidatedTrialBalance)
        {
            // No point in doing this if the user didn't ask for prior periods
            if (request.NumberOfPriorPeriods == (int)PriorPeriodNumbers.Zero)
                return;
            IColumnEntity consolidatedBalancesColumn = consolidatedTrialBalance.Columns.First(c => c.Id == 3);
            IEnumerable<IColumnEntity> permittedPriorPeriodColumns = consolidatedBalancesColumn
                .PriorPeriodColumns.Where(c => c.PriorPeriodNumber <= request.NumberOfPriorPeriods);
            foreach (IColumnEntity priorPeriodColumn in permittedPriorPeriodColumns)
            {
                var updatePriorPeriodConsolidatedBalanceToZeroRequest = new UpdateAllAccountBalancesForColumnDataRequest
                {
                    TrialBalance = consolidatedTrialBalance.DataModel,
                    ColumnId = priorPeriodColumn.Id,
                    Amount = 0M
                };
                _context.TBDataContext.RequestSink.Handle(updatePriorPeriodConsolidatedBalanceToZeroRequest);
            }
        }

        /// <summary>
        /// Converts the document id's Guid to AlternateWorkpaperGuid, sends the rounding, level and
        /// prior-period settings, and returns the request after handling so Handle can read its
        /// Results.
        /// </summary>
        private ConsolidatedAccountConsolidateRequest ConsolidateToConsolidationLevel(ConsolidateRequest request)
        {
            var consolidateAccountRequest = new ConsolidatedAccountConsolidateRequest
            {
                BinderGuid = request.BinderGuid,
                ConsolidatedDocId = (AlternateWorkpaperGuid)request.ConsolidatedTrialBalanceDocId.Guid,
                IsReconsolidate = request.IsReconsoliate,
                ConsolidationLevel = request.ConsolidationLevel,
                NumberOfPriorPeriods = request.NumberOfPriorPeriods,
                RoundingTo = request.RoundingTo
            };
            _context.RequestSink.Handle(consolidateAccountRequest);
            return consolidateAccountRequest;
        }

        /// <summary>
        /// Sends the consolidation level and subsidiary list for journal entry processing; Handle
        /// runs it after consolidation and before grouping sequences are resorted.
        /// </summary>
        private void ProcessM3JournalEntries(ConsolidateRequest request)
        {
            ConsolidatedJournalEntryForM3ProcessRequest m3JournalEntryImportRequest = new ConsolidatedJournalEntryForM3ProcessRequest
            {
                BinderGuid = request.BinderGuid,
                ConsolidatedDocId = request.ConsolidatedTrialBalanceDocId,
                ConsolidationLevel = request.ConsolidationLevel,
                Subsidiaries = request.Subsidiaries
            };
            _context.RequestSink.Handle(m3JournalEntryImportRequest);
        }

        /// <summary>
        /// Combines the round account location read before consolidation with the consolidation's
        /// finding of whether at least one subsidiary has that account. Then asks the sink to
        /// ensure the round account exists.
        /// </summary>
        private void UpdateMappedRoundAccount(ConsolidateRequest request,
            ConsolidatedMappedAccountGetRoundMappedAccountRequest getRoundMappedAccountRequest,
            ConsolidatedAccountConsolidateRequest consolidateAccountRequest)
        {
            ConsolidatedMappedAccountEnsureRoundAccountExistsRequest ensureRoundAccountRequest =
                new ConsolidatedMappedAccountEnsureRoundAccountExistsRequest
                {
                    BinderGuid = request.BinderGuid,
                    ConsolidatedDocId = request.ConsolidatedTrialBalanceDocId,
                    RoundGroupId = getRoundMappedAccountRequest.Results.GroupingId,
                    RoundAccountId = getRoundMappedAccountRequest.Results.AccountId,
                    SubsidiaryHasRoundingAccount = consolidateAccountRequest.Results.AtLeastOneSubsidiaryHasTheRoundAccount
                };
            _context.RequestSink.Handle<ConsolidatedMappedAccountEnsureRoundAccountExistsRequest>(ensureRoundAccountRequest);
        }

        /// <summary>
        /// Needs only the binder and document ids; it runs after journal entry processing, once all
        /// groupings are in place.
        /// </summary>
        private void ResortGroupingSequences(ConsolidateRequest request)
        {
            ConsolidatedGroupingResortRequest resortRequest =
                new ConsolidatedGroupingResortRequest
                {
                    BinderGuid = request.BinderGuid,
                    ConsolidatedDocId = request.ConsolidatedTrialBalanceDocId
                };
            _context.RequestSink.Handle(resortRequest);
        }

        /// <summary>
        /// Passes OverridingSubsidiary, which Validate requires to be non-null.
        /// </summary>
        private void ProcessConsolidatedGroupingList(ConsolidateRequest request)
        {
            ConsolidatedGroupingListProcessRequest consolidatedGroupingListProcessRequest =
                new ConsolidatedGroupingListProcessRequest
                {
                    BinderGuid = request.BinderGuid,
                    ConsolidatedDocId = request.ConsolidatedTrialBalanceDocId,
                    OverridingSubsidiary = request.OverridingSubsidiary
                };
            _context.RequestSink.Handle(consolidatedGroupingListProcessRequest);
        }

        /// <summary>
        /// Last sink request before the entity's own Handle; it carries the renumbered
        /// subsidiaries.
        /// </summary>
        private void UpdateLeadSheetFormat(ConsolidateRequest request)
        {
            ConsolidatedLeadSheetFormatUpdateRequest leadSheetRequest =
                new ConsolidatedLeadSheetFormatUpdateRequest
                {
                    BinderGuid = request.BinderGuid,
                    ConsolidatedDocId = request.ConsolidatedTrialBalanceDocId,
                    Subsidiaries = request.Subsidiaries
                };
            _context.RequestSink.Handle(leadSheetRequest);
        }

        /// <summary>
        /// Forwards the three DynaLink setup results unchanged, so processing uses the same flags
        /// that governed temp-table creation.
        /// </summary>
        private void ProcessDynaLinks(ConsolidateRequest request,
            ConsolidatedDynaLinkSetupRequest setupDynaLinkRequest)
        {
            ConsolidatedDynaLinkProcessRequest dynaLinkProcessRequest = new ConsolidatedDynaLinkProcessRequest
            {
                BinderGuid = request.BinderGuid,
                ConsolidatedDocId = request.ConsolidatedTrialBalanceDocId,
                AggreeableToContinue = setupDynaLinkRequest.Results.AggreeableToContinue,
                IsCanada = setupDynaLinkRequest.Results.IsCanada,
                IsDynalink = setupDynaLinkRequest.Results.IsDynalink
            };
            _context.RequestSink.Handle(dynaLinkProcessRequest);
        }

        /// <summary>
        /// NumberOfPriorPeriods here has been bounded by Validate to 0 through 36.
        /// </summary>
        private void SumBalanceOfPriorYears(ConsolidateRequest request)
        {
            ConsolidatedSumBalanceOfPriorYearsRequest sumBalanceOfPriorYearsRequest =
                new ConsolidatedSumBalanceOfPriorYearsRequest
                {
                    BinderGuid = request.BinderGuid,
                    ConsolidatedDocId = request.ConsolidatedTrialBalanceDocId,
                    NumberOfPriorPeriods = request.NumberOfPriorPeriods
                };
            _context.RequestSink.Handle(sumBalanceOfPriorYearsRequest);
        }

        /// <summary>
        /// RoundTo is limited by Validate to one of the five accepted ConsolidationRoundingOptions
        /// values.
        /// </summary>
        private void ProcessRoundAccount(ConsolidateRequest request)
        {
            ConsolidatedRoundingAccountProcessRequest roundingAccountProcessRequest =
                new ConsolidatedRoundingAccountProcessRequest
                {
                    BinderGuid = request.BinderGuid,
                    ConsolidatedDocId = request.ConsolidatedTrialBalanceDocId,
                    NumberOfPriorPeriods = request.NumberOfPriorPeriods,
                    RoundTo = request.RoundingTo
                };
            _context.RequestSink.Handle(roundingAccountProcessRequest);
        }

        /// <summary>
        /// Passes the column order captured before subsidiary columns were deleted, together with
        /// the reconsolidate flag and the subsidiaries.
        /// </summary>
        private void ProcessDefaultViewColumns(ConsolidateRequest request)
        {
            ConsolidatedDefaultViewColumnsProcessRequest defaultViewColumnsProcessRequest =
                new ConsolidatedDefaultViewColumnsProcessRequest
                {
                    BinderGuid = request.BinderGuid,
                    ConsolidationDocId = request.ConsolidatedTrialBalanceDocId,
                    IsReconsolidate = request.IsReconsoliate,
                    Subsidiaries = request.Subsidiaries,
                    ExistingColumnSequence = request.ExistingColumnsSequence
                };
            _context.RequestSink.Handle(defaultViewColumnsProcessRequest);
        }

        /// <returns>Grouping Id of Round Account and account id of Round Account</returns>
        private ConsolidatedMappedAccountGetRoundMappedAccountRequest GetMappedRoundAccount(ConsolidateRequest request)
        {
            // The caller reads both ids from Results after the sink has handled the request.
            ConsolidatedMappedAccountGetRoundMappedAccountRequest getRoundMappedAccountRequest =
                new ConsolidatedMappedAccountGetRoundMappedAccountRequest
                {
                    BinderGuid = request.BinderGuid,
                    ConsolidatedDocId = request.ConsolidatedTrialBalanceDocId
                };
            _context.RequestSink.Handle(getRoundMappedAccountRequest);
            return getRoundMappedAccountRequest;
        }

        /// <summary>
        /// Runs before the column snapshot, so the sequences captured next reflect the processed
        /// view.
        /// </summary>
        private void ProcessDefaultView(ConsolidateRequest request)
        {
            ConsolidatedDefaultViewProcessRequest defaultViewProcessRequest =
                new ConsolidatedDefaultViewProcessRequest
                {
                    BinderGuid = request.BinderGuid,
                    ConsolidatedDocId = request.ConsolidatedTrialBalanceDocId
                };
            _context.RequestSink.Handle(defaultViewProcessRequest);
        }

        /// <summary>
        /// Renumbers subsidiaries in place, in order of their current Sequence, starting at 1; e.g.
        /// sequences 5, 2 and 9 become 2, 1 and 3. OrderBy is stable, so equal sequences keep their
        /// list order.
        /// </summary>
        private void SequenceSubsidiaries(ConsolidateRequest request)
        {
            var currentSequence = 1;
            foreach (var subsidiary in request.Subsidiaries.OrderBy(s => s.Sequence))
            {
                subsidiary.Sequence = (short)currentSequence++;
            }
        }

        /// <summary>
        /// Builds one balance for each distinct account used on lines of journal entries of type
        /// GlobalConstants.JournalEntryType.Client. Each balance is the sum of debit minus credit
        /// over that account's lines in those entries. E.g. a debit of 100 and a credit of 30 in
        /// one entry plus a credit of 20 in another give 50.
        /// </summary>
        private void UpdateConsolidatedBalanceWithEliminatingJournalEntries(
            ITrialBalanceEntity consolidatedTrialBalance)
        {
            // A null trial balance is skipped without sending anything.
            if (consolidatedTrialBalance == null)
                return;

            var updateBalanceRequest = new BulkBalanceUpdateDataRequest
            {
                TrialBalanceIntId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
                BalanceTypePeriodMappingIntId = 2,
                AccountBalances = new List<BulkBalanceUpdateDataRequest.AccountBalance>()
            };

            // Distinct works over the account objects, so an account used on several lines gets a
            // single entry. Each entry then rescans all client journal entries to total that
            // account's lines.
            foreach (var affectedAccount in consolidatedTrialBalance.JournalEntries.Where(je => je.JournalEntryType.JournalEntryTypeIntId == GlobalConstants.JournalEntryType.Client)
                .SelectMany(je => je.Lines)
                .Select(l => l.Account)
                .Distinct())
            {
                updateBalanceRequest.AccountBalances.Add(new BulkBalanceUpdateDataRequest.AccountBalance
                {
                    AccountIntId = affectedAccount.AccountIntId,
                    Balance = consolidatedTrialBalance.JournalEntries.Where(je => je.JournalEntryType.JournalEntryTypeIntId == GlobalConstants.JournalEntryType.Client)
                        .Sum(je => je.Lines
                            .Where(l => l.Account == affectedAccount)
                            .Sum(l => l.Debit - l.Credit))
                });
            }

            // Nothing is sent when there are no client journal entry lines.
            if (updateBalanceRequest.AccountBalances.Any())
            {
                _context.TBDataContext.RequestSink.Handle(updateBalanceRequest);
            }
        }

        /// <summary>
        /// Its Results (AggreeableToContinue, IsCanada and IsDynalink) decide whether Handle goes
        /// on and which temp tables are created and dropped.
        /// </summary>
        private ConsolidatedDynaLinkSetupRequest SetupDynaLink(ConsolidateRequest request)
        {
            ConsolidatedDynaLinkSetupRequest setupDynaLinkRequest = new ConsolidatedDynaLinkSetupRequest
            {
                BinderGuid = request.BinderGuid,
                ConsolidatedDocId = request.ConsolidatedTrialBalanceDocId
            };
            _context.RequestSink.Handle(setupDynaLinkRequest);

            return setupDynaLinkRequest;
        }

        /// <summary>
        /// Runs after the column snapshot and the maximum id are read, so those values describe the
        /// columns as they were before deletion.
        /// </summary>
        private void DeleteSubsidiaryColumns(ConsolidateRequest request)
        {
            ConsolidatedSubsidiarySourceColumnsDeleteRequest deleteRequest =
                new ConsolidatedSubsidiarySourceColumnsDeleteRequest
                {
                    BinderGuid = request.BinderGuid,
                    ConsolidatedDocId = request.ConsolidatedTrialBalanceDocId,
                    Subsidiaries = request.Subsidiaries
                };
            _context.RequestSink.Handle(deleteRequest);
        }

        /// <summary>
        /// The only helper whose sink result Handle checks. MaximumUsedSubsidiaryColumnId carries
        /// the highest id found before deletion.
        /// </summary>
        private RequestResult SetupSubsidiarySourceColumns(ConsolidateRequest request)
        {
            ConsolidatedSubsidiaryColumnsSetupRequest setupColumnsRequest =
                new ConsolidatedSubsidiaryColumnsSetupRequest
                {
                    BinderGuid = request.BinderGuid,
                    ConsolidatedDocId = request.ConsolidatedTrialBalanceDocId,
                    ConsolidationLevel = request.ConsolidationLevel,
                    IsReconsolidate = request.IsReconsoliate,
                    NumberOfPriorPeriods = request.NumberOfPriorPeriods,
                    RoundToNearestDigit = request.RoundingTo,
                    Subsidiaries = request.Subsidiaries,
                    MaximumUsedSubsidiaryColumnId = request.MaximumUsedSubsidiaryColumnId
                };
            RequestResult setupColumnsRequestResult = _context.RequestSink.Handle(setupColumnsRequest);
            return setupColumnsRequestResult;
        }

        /// <summary>
        /// Creates the account delta temp tables for the trial balance's int id, choosing the set
        /// by the IsCanada and IsDynaLink flags.
        /// </summary>
        private void SetupAccountDeltaTempTables(ConsolidatedDynaLinkSetupRequest setupDynaLinkRequest, ITrialBalanceEntity consolidatedTrialBalance)
        {
            ConsolidatedAccountDeltaCreateTempTablesDataRequest request = new ConsolidatedAccountDeltaCreateTempTablesDataRequest
            {
                IsCanada = setupDynaLinkRequest.Results.IsCanada,
                IsDynaLink = setupDynaLinkRequest.Results.IsDynalink,
                TrialBalanceId = consolidatedTrialBalance.DataModel.TrialBalanceIntId
            };
            _context.TBDataContext.RequestSink.Handle(request);
        }

        /// <summary>
        /// Runs before creation, on the early exit and in the finally block, so a full run drops at
        /// least twice. It uses the same setup flags as creation.
        /// </summary>
        private void DropAcountDeltaTempTables(long consolidatedTrialBalanceId, ConsolidatedDynaLinkSetupRequest setupDynaLinkRequest)
        {
            ConsolidatedAccountDeltaDropTempTablesDataRequest request = new ConsolidatedAccountDeltaDropTempTablesDataRequest
            {
                TrialBalanceId = consolidatedTrialBalanceId,
                IsDynaLink = setupDynaLinkRequest.Results.IsDynalink,
                IsCanada = setupDynaLinkRequest.Results.IsCanada
            };
            _context.TBDataContext.RequestSink.Handle(request);
        }

        /// <summary>
        /// Handle reports 0, 5, 10, 84, 85, 90, 95, 96 and 100 in that order, and resets to 0 on
        /// the early exit or on an error.
        /// </summary>
        public void UpdateProcessStatusPercentage(int percent)
        {
            ConsolidatedProgressUpdateRequest progressUpdateRequest = new ConsolidatedProgressUpdateRequest
            {
                Percent = percent
            };
            _context.RequestSink.Handle(progressUpdateRequest);
        }

        /// <summary>
        /// Adds every problem to request.Results.ValidationResult without stopping at the first
        /// one, so several problems can be reported together. Handle treats an invalid result as
        /// DataError.
        /// </summary>
        public void Validate(ConsolidateRequest request)
        {
            var results = request.Results.ValidationResult;

            if (request.BinderGuid == null)
                results.Add("BinderGuid", _errorHandler.GetMessage(MessageId.M2805));
            
            if (request.ConsolidatedTrialBalanceDocId == null)
                results.Add("ConsolidatedTrialBalance", _errorHandler.GetMessage(MessageId.M2805));

            if (request.OverridingSubsidiary == null)
                results.Add("Overriding", _errorHandler.GetMessage(MessageId.M2808));

            // Accepts 0 through 36 inclusive; e.g. 36 passes, while 37 and -1 add M2809.
            if(request.NumberOfPriorPeriods < 0 || request.NumberOfPriorPeriods > 36)
                results.Add("NumberOfPriorPeriods", _errorHandler.GetMessage(MessageId.M2809));
            
            if (!(new List<ConsolidationLevels>{ ConsolidationLevels.Group , ConsolidationLevels.Subgroup , ConsolidationLevels.Account}.Contains(request.ConsolidationLevel)))
                results.Add("ConsolidationLevel", _errorHandler.GetMessage(MessageId.M2812));

            if (!(new List<ConsolidationRoundingOptions> { ConsolidationRoundingOptions.NoRounding, ConsolidationRoundingOptions.Zero, ConsolidationRoundingOptions.Ones, ConsolidationRoundingOptions.Thousands, ConsolidationRoundingOptions.Millions }.Contains(request.RoundingTo)))
                results.Add("Rounding Level", _errorHandler.GetMessage(MessageId.M2813));

            // Any prior periods show a confirmation box, even when earlier checks have already
            // failed. Choosing Cancel adds an entry with an empty message under
            // NumberOfPriorPeriods.
            if (request.NumberOfPriorPeriods > 0)
            {
                if ((int)MsgBoxResult.Cancel == _errorHandler.DisplayMessageBox(MessageId.M2850, MsgBoxStyle.OkCancel | MsgBoxStyle.Critical | MsgBoxStyle.Question))
                    results.Add("NumberOfPriorPeriods", string.Empty);
            }

            // A null or empty list returns here, so the per-subsidiary checks below run only when
            // there is at least one subsidiary.
            if (request.Subsidiaries == null || request.Subsidiaries.Count < 1)
            {
                var message = _errorHandler.GetMessage(MessageId.M2860);
                results.Add("Subsidiaries", message);
                return;
            }

            // Each subsidiary is checked by its own request that also carries the full list; only
            // invalid results are merged into the main validation result.
            foreach (var subsidiary in request.Subsidiaries)
            {
                SubsidiaryValidateRequest subsidiaryValidate = new SubsidiaryValidateRequest
                {
                    BinderGuid = request.BinderGuid,
                    ConsolidatedDocId = request.ConsolidatedTrialBalanceDocId,
                    Subsidiaries = request.Subsidiaries,
                    Subsidiary = subsidiary
                };
                _context.RequestSink.Handle(subsidiaryValidate);
                if (!subsidiaryValidate.Results.ValidationResult.IsValid)
                {
                    results.Merge(subsidiaryValidate.Results.ValidationResult);
                }
            }
        }

        #region Private Variables

        /// <summary>
        /// Set once in the constructor and never replaced; every sub-request and every message goes
        /// through these two.
        /// </summary>
        private readonly IContext _context;
        private readonly IErrorHandler _errorHandler;

        #endregion Private Variables
    }
}
