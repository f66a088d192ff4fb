/*
 * Maps a request type to a new handler object that will process requests of that type.
 * CreateRequestHandler first builds a fixed set of collaborators: an error handler, a quick-link
 * updater, a localizer, an M3 status model, an invalid-character checker and a formula helper. It
 * then takes the current Context instance and switches on the request type's simple name, giving
 * each handler the context plus whichever collaborators its constructor asks for. A few cases,
 * such as the M3 journal entry and writeup journal ones, assemble a small object graph before
 * building the handler. Any name not listed yields null, so callers must check the result before
 * use.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Common.TBTax;
using Galdalin.TrialBalance.BL.Common.TBTax.Context;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Models.BalanceModel;
using Galdalin.TrialBalance.BL.Models.Consolidate;
using Galdalin.TrialBalance.BL.Models.GroupingListOptions;
using Galdalin.TrialBalance.BL.Models.WriteupJournal;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    /// <summary>
    /// Implements IRequestHandlerFactory. Its only per-instance state is the quick-link factory, so
    /// one instance can serve many CreateRequestHandler calls.
    /// </summary>
    public  class RequestHandlerFactory : IRequestHandlerFactory
    {
        /// <summary>
        /// Created once with the factory and reused across calls. Each CreateRequestHandler call
        /// asks it for a quick-link updater through Get rather than constructing one directly.
        /// </summary>
        private readonly ITbQuickLinkUpdateFactory _tbQuickLinkFactory = new TbQuickLinkUpdateFactory();

        /// <summary>
        /// Returns a handler for the given request type, or null when the type's Name matches none
        /// of the cases. A null requestType throws NullReferenceException when its Name is read
        /// inside the try, and that exception reaches the caller.
        /// </summary>
        public IRequestHandler CreateRequestHandler(Type requestType)
        {
           // These collaborators are built on every call before the switch, whatever the request
           // type. A case such as "ColumnAddRequest", which takes only the context, still causes
           // all six to be constructed, and a handler that needs one of them receives this call's
           // instance.
           IErrorHandler errorHandler = new ErrorHandler();
            ITBQuickLinkUpdate tbQuickLinkUpdate = _tbQuickLinkFactory.Get();
            ILocalizer localizer = new Localizer();
            // The M3 status model is composed here from a vendor type model and a tax entity
            // number model. Only the ConsolidatedGroupingListProcessRequest case uses it, wrapped
            // in ConsolidatedGroupingListM3Status.
            IM3StatusModel m3StatusModel = new M3StatusModel(new VendorTypeModel(), new TaxEntityNumberModel());
            IInvalidCharacters invalidCharacter = new InvalidCharacters();
           IFormulaHelper formulaHelper = new FormulaHelper();

            try
            {
                // Context.Instance is read once per call. That same object is passed to every
                // handler and helper built in the call, including the nested helpers in the M3
                // journal entry and writeup journal cases.
                using (var context = Context.Instance)
                {
                    // Matching uses Type.Name, the simple name without namespace, as an exact,
                    // case-sensitive string comparison. Renaming a request class, or adding one
                    // whose name is not listed here, produces null instead of a compile error. Two
                    // request types with the same simple name in different namespaces get the same
                    // handler.
                    switch (requestType.Name)
                    {
                        // Both names fall through to the same handler type, so a fund account
                        // update and a plain account update are processed by one handler class.
                        case "AccountUpdateFundRequest":
                        case "AccountUpdateRequest":
                            return new AccountUpdateRequestHandler(context);
                        case "AccountBulkInsertRequest":
                            return new AccountBulkInsertRequestHandler(context);

                        case "BalanceUpdateRequest":
                            // Handlers in the balance, journal delete, DynaLink, writeup journal
                            // and ungroup cases also receive the quick-link updater. The column
                            // and view cases receive only the context.
                            return new BalanceUpdateRequestHandler(context, tbQuickLinkUpdate);
                        case "BalanceBulkUpdateRequest":
                            return new BalanceBulkUpdateRequestHandler(context, tbQuickLinkUpdate);
                        case "ColumnAddRequest":
                            return new ColumnAddRequestHandler(context);
                        case "ColumnUpdateRequest":
                            return new ColumnUpdateRequestHandler(context);
                        case "ColumnUpdateValidateRequest":
                            return new ColumnUpdateValidateRequestHandler(context);
                        case "ColumnFormulaUpdateRequest":
                            return new ColumnFormulaUpdateRequestHandler(context);
                        case "ColumnDeleteRequest":
                            return new ColumnDeleteRequestHandler(context);
                        case "ViewColumnAddRequest":
                            return new ViewColumnAddRequestHandler(context);
                        case "ViewColumnAddValidateRequest":
                            return new ViewColumnAddValidateRequestHandler(context);
                        case "ViewColumnUpdateRequest":
                            return new ViewColumnUpdateRequestHandler(context);
                        case "ViewColumnDeleteRequest":
                            return new ViewColumnDeleteRequestHandler(context);
                        case "VarianceViewColumnAddRequest":
                            return new VarianceViewColumnAddRequestHandler(context);
                        case "VarianceViewColumnFormulaUpdateRequest":
                            return new VarianceViewColumnFormulaUpdateRequestHandler(context);
                        case "WpRefViewColumnShowRequest":
                            return new WpRefViewColumnShowRequestHandler(context);
                        case "WpRefViewColumnHideRequest":
                            return new WpRefViewColumnHideRequestHandler(context);



                        #region Consolidated Trial Balance

                        case "ConsolidatedGroupingListAddRequest":
                            return new ConsolidatedGroupingListAddRequestHandler(context);

                        #endregion

                        case "GroupingListUpdateRequest":
                            return new GroupingListUpdateRequestHandler(context);
                        case "JournalEntryNewRequest":
                            return new JournalEntryNewRequestHandler(context);
                        case "JournalEntryWithLinesAddRequest":
                            return new JournalEntryWithLinesAddRequestHandler(context);
                        case "JournalEntryWithLinesUpdateRequest":
                            return new JournalEntryWithLinesUpdateRequestHandler(context);
                        case "JournalEntryWithLinesAddValidateRequest":
                            return new JournalEntryWithLinesAddValidateRequestHandler(context);
                        case "JournalEntryWithLinesUpdateValidateRequest":
                            return new JournalEntryWithLinesUpdateValidateRequestHandler(context);
                        case "JournalEntryDeleteRequest":
                            return new JournalEntryDeleteRequestHandler(context, tbQuickLinkUpdate);
                        case "JournalEntryNumberValidateRequest":
                            return new JournalEntryNumberValidateRequestHandler(context);
                        case "JournalEntryLineAddRequest":
                            return new JournalEntryLineAddRequestHandler(context);
                        case "JournalEntryLineUpdateRequest":
                            return new JournalEntryLineUpdateRequestHandler(context);
                        case "JournalEntryLineValidateRequest":
                            return new JournalEntryLineValidateRequestHandler(context);
                        case "JournalEntryLineAccountValidateRequest":
                            return new JournalEntryLineAccountValidateRequestHandler(context);
                        case "JournalEntryLineDebitCreditValidateRequest":
                            return new JournalEntryLineDebitCreditValidateRequestHandler(context);


                        #region Consolidated Trial Balance
                        case "LeadSheetFormatDeleteRequest":
                            return new LeadSheetFormatDeleteRequestHandler(context);
                        case "ConsolidatedAccountConsolidateRequest":
                            return new ConsolidatedAccountConsolidateRequestHandler(context);

                        case "ConsolidatedAddM3BookedBalanceColumnRequest":
                            return new ConsolidatedAddM3BookedBalanceColumnRequestHandler(context);

                        case "ConsolidatedColumnSumBalanceIdsRequest":
                            return new ConsolidatedColumnSumBalanceIdsRequestHandler(context);

                        case "ConsolidatedAddOrUpdatePriorPeriodsAndColumnsRequest":
                            // Handlers that report errors receive this call's errorHandler next to
                            // the context. The consolidate, prior-year sum and validation cases
                            // below follow the same pattern.
                            return new ConsolidatedAddOrUpdatePriorPeriodsAndColumnsRequestHandler(context, errorHandler);

                        case "ConsolidatedDefaultViewColumnsProcessRequest":
                            return new ConsolidatedDefaultViewColumnsProcessRequestHandler(context);

                        case "ConsolidatedDefaultViewProcessRequest":
                            return new ConsolidatedDefaultViewProcessRequestHandler(context);

                        case "ConsolidatedDynaLinkProcessRequest":
                            return new ConsolidatedDynaLinkProcessRequestHandler(context, tbQuickLinkUpdate);

                        case "ConsolidatedDynaLinkSetupRequest":
                            return new ConsolidatedDynaLinkSetupRequestHandler(context, tbQuickLinkUpdate, localizer);

                        case "ConsolidatedMappedAccountEnsureRoundAccountExistsRequest":
                            return new ConsolidatedMappedAccountEnsureRoundAccountExistsRequestHandler(context);

                        case "ConsolidatedGroupingListProcessRequest":
                            // This grouping list processor is the only handler given the M3 status
                            // model, wrapped in a new ConsolidatedGroupingListM3Status. It also
                            // gets a new override member builder created for this call.
                            return new ConsolidatedGroupingListProcessRequestHandler(context, new ConsolidatedGroupingListM3Status(m3StatusModel), new ConsolidatedOverrideGroupingListMemberBuilder());

                        case "ConsolidatedGroupingResortRequest":
                            return new ConsolidatedGroupingResortRequestHandler(context);

                        // This case wires a small object graph: a header builder and one line
                        // updater, both built on the shared context, plus one query object. The
                        // updater and the query object are shared by the account, group and
                        // sub-group line builders.
                        case "ConsolidatedJournalEntryForM3ProcessRequest":
                            var journalEntryHeader = new M3JournalEntryHeader(context);
                            var journalEntryLineUpdater = new ConsolidatedM3JournalEntryLineEntryUpdater(context);
                            var subsidiaryJournalEntryLineQueries = new SubsidiaryM3JournalEntryLineQueries();
                            // The three line builders differ only in type. Passing the same
                            // updater and queries instance to each means all three write through
                            // and query the same objects.
                            var entryLinesForAccounts = new M3JournalEntryLinesForAccounts(journalEntryLineUpdater,
                                subsidiaryJournalEntryLineQueries);
                            var entryLinesForGroups = new M3JournalEntryLinesForGroups(journalEntryLineUpdater,
                                subsidiaryJournalEntryLineQueries);
                            var entryLinesForSubGroups = new M3JournalEntryLinesForSubGroups(journalEntryLineUpdater,
                                subsidiaryJournalEntryLineQueries);
                            // Combines the three builders with the context into one
                            // subsidiary-lines component. That component and the header are all
                            // the handler needs beyond the context.
                            var subsidiaryJournalEntryLines = new M3SubsidiaryJournalEntryLines(context,
                                entryLinesForAccounts,
                                entryLinesForGroups,
                                entryLinesForSubGroups);




                            // The handler receives the context a second time directly, besides the
                            // copies already held by the header and the line components built
                            // above.
                            return new ConsolidatedJournalEntryForM3ProcessRequestHandler(context, journalEntryHeader,
                                subsidiaryJournalEntryLines);

                        case "ConsolidatedLeadSheetFormatUpdateRequest":
                            return new ConsolidatedLeadSheetFormatUpdateRequestHandler(context);

                        case "ConsolidatedMappedAccountGetRoundMappedAccountRequest":
                            return new ConsolidatedMappedAccountGetRoundMappedAccountRequestHandler(context);

                        case "ConsolidatedPriorPeriodInsertRequest":
                            return new ConsolidatedPriorPeriodInsertRequestHandler(context);

                        case "ConsolidatedRoundingAccountProcessRequest":
                            return new ConsolidatedRoundingAccountProcessRequestHandler(context);

                        case "ConsolidatedSubsidiariesClearExistingRequest":
                            return new ConsolidatedSubsidiariesClearExistingRequestHandler(context);

                        case "ConsolidatedSubsidiaryColumnsSetupRequest":
                            return new ConsolidatedSubsidiaryColumnsSetupRequestHandler(context);

                        case "ConsolidatedSubsidiaryProcessRequest":
                            return new ConsolidatedSubsidiaryProcessRequestHandler(context);

                        case "ConsolidatedSubsidiarySourceColumnsDeleteRequest":
                            return new ConsolidatedSubsidiarySourceColumnsDeleteRequestHandler(context);

                        case "ConsolidatedSumBalanceOfPriorYearsRequest":
                            return new ConsolidatedSumBalanceOfPriorYearsRequestHandler(context, errorHandler);

                        case "ConsolidateRequest":
                            return new ConsolidateRequestHandler(context, errorHandler);

                        // Validators that check names receive invalidCharacter in addition to the
                        // error handler. The tbview properties validator further down gets the
                        // same pair.
                        case "SubsidiaryAbbreviationValidateRequest":
                            return new SubsidiaryAbbreviationValidateRequestHandler(context, errorHandler,
                                invalidCharacter);

                        case "SubsidiaryColumnValidateRequest":
                            return new SubsidiaryColumnValidateRequestHandler(context, errorHandler);

                        case "SubsidiaryGroupingListValidateRequest":
                            return new SubsidiaryGroupingListValidateRequestHandler(context, errorHandler);

                        // Three subsidiary validators are built without the context: this one
                        // takes no arguments, and the next two take only the error handler.
                        case "SubsidiaryOverridingValidateRequest":
                            return new SubsidiaryOverridingValidateRequestHandler(); 

                        case "SubsidiaryTrialBalanceValidateRequest":
                            return new SubsidiaryTrialBalanceValidateRequestHandler(errorHandler);

                        case "SubsidiaryValidateRequest":
                            return new SubsidiaryValidateRequestHandler(errorHandler);

                        case "ConsolidatedGetSubsidiaryM3ColumnIdRequest":
                            // This is the only handler that receives the formula helper.
                            return new ConsolidatedGetSubsidiaryM3ColumnIdRequestHandler(context,formulaHelper);

                        #endregion

                        case "TbviewAddRequest":
                            return new TbviewAddRequestHandler(context);
                        case "TbviewCopyAllColumnsRequest":
                            return new TbviewCopyAllColumnsRequestHandler(context);
                        case "TbviewDeleteRequest":
                            return new TbviewDeleteRequestHandler(context);
                        case "TbviewUpdateRequest":
                            return new TbviewUpdateRequestHandler(context);
                        case "TbviewPropertiesValidateRequest":
                            return new TbviewPropertiesValidateRequestHandler(context, errorHandler, invalidCharacter);


                        #region QuikLink
                        case "QuikLinkDynaLinkBreakRequest":
                            return new QuikLinkDynaLinkBreakRequestHandler(context);

                        #endregion


                        #region Writeup Journals
                        // In C#, variables declared inside a switch section are scoped to the
                        // whole switch block. So queries, declared here, is the same variable
                        // reassigned in the WriteupJournalEntryAddRequest case, and that case must
                        // assign it before use.
                        case "WriteupJournalTypeSaveRequest":
                            var queries = new WriteupJournalQueries(context);
                            // The type-save handler gets its validation through this validator,
                            // which combines the error handler with the queries object. The delete
                            // handler below receives the error handler directly instead.
                            var validator = new WriteupJournalTypesValidator(errorHandler, queries);
                            return new WriteupJournalTypeSaveRequestHandler(context, validator);
                        case "WriteupJournalTypeDeleteRequest":
                            return
                                new WriteupJournalTypeDeleteRequestHandler(
                                    context,
                                    errorHandler,
                                    tbQuickLinkUpdate);
                        case "WriteupJournalEntryAddRequest":
                            queries = new WriteupJournalQueries(context);
                            // Unlike the type validator, the entry validator also receives the
                            // context directly, alongside the queries.
                            var entryValidator = new WriteupJournalEntryValidator(context, errorHandler, queries);
                            return new WriteupJournalEntryAddRequestHandler(context, entryValidator, tbQuickLinkUpdate);
                        case "WriteupJournalEntryDeleteRequest":
                            return new WriteupJournalEntryDeleteRequestHandler(context, tbQuickLinkUpdate);
                        case "WriteupJournalEntryUpdateRequest":
                            return new WriteupJournalEntryUpdateRequestHandler(context, tbQuickLinkUpdate);
                        case "WriteupJournalUpdateBalancesRequest":
                            return new WriteupJournalUpdateBalancesRequestHandler(context);
                        case "WriteupJournalOptionsSaveRequest":
                            return new WriteupJournalOptionsSaveRequestHandler(context);
                        #endregion


                        case "ConsolidateValidateRequest":
                            return new ConsolidateValidateRequestHandler(context, errorHandler);
                        case "FreezeUnFreezeRequest":
                            return new FreezeUnFreezeRequestHandler(context);
                        case "WpRefAddUpdateorDeleteRequest":
                            return new WpRefAddUpdateorDeleteRequestHandler(context);

                        // This name has no "Request" suffix. Because matching is by exact type
                        // name, the request class must carry exactly this name. A new
                        // TBLiveEditMgr is created for each handler built here.
                        case "WriteupTrialBalancesAccountsUpdate":
                            return new WriteupTrialBalancesAccountsUpdateHandler(context,new TBLiveEditMgr());
                        case "TaxPropertyAddRequest":
                            return new TaxPropertyAddRequestHandler(context);

                        case "TaxPropertyDeleteRequest":
                            return new TaxPropertyDeleteRequestHandler(context);

                        case "TaxGroupAddRequest":
                            return new TaxGroupAddRequestHandler(context);
                        case "GroupingDeleteRequest":
                            return new GroupingDeleteRequestHandler(context);

                        case "GroupingUngroupAccountsRequest":
                            // Ungrouping accounts gets the quick-link updater, while the grouping
                            // delete and bulk mapping cases around it take only the context.
                            return new GroupingUngroupAccountsRequestHandler(context, tbQuickLinkUpdate);
                        case "BulkMapAccountGroupingRequest":
                            return new BulkMapAccountGroupingRequestHandler(context);

                    }

                    // Reached when no case matched. The method returns null rather than throwing,
                    // so an unknown or misspelled request type shows up at the caller as a null
                    // handler.
                    return null;
                }

            }
            catch (Exception)
            {
                // Rethrows with the original stack trace. Failures in creating a collaborator,
                // reading Context.Instance or constructing a handler therefore reach the caller
                // unchanged.
                throw;
            }
        }
    }
}
