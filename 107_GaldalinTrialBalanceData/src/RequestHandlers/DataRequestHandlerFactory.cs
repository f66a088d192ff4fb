/*
 * Maps a request type to a newly built handler that will process it, wiring each handler to the
 * data-access objects it needs. A caller passes a request's Type, the single switch matches its
 * simple class name, and the matching case constructs the handler together with fresh query or
 * command objects. Most of those objects receive a delegate returning TBDataContext.Instance, and
 * the workpaper and staff cases use WMDataContext.Instance, so the context is looked up when the
 * delegate runs, not when the handler is built. No state is kept between calls, and a name with no
 * case yields null.
 */
using System;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.RequestHandlers.BalanceBulkInsertUpdate;
using Galdalin.TrialBalance.Data.RequestHandlers.MapAccounts;
using Galdalin.TrialBalance.Data.Requests.Balances;
using Galdalin.TrialBalance.Data.RequestHandlers.ViewColumn;
using Galdalin.TrialBalance.Data.RequestHandlers.ViewColumn.ConsolidatedViewColumnInsert;
using Galdalin.TrialBalance.Data.RequestHandlers.ViewColumn.ConsolidatedViewColumnUpdate;
using Galdalin.TrialBalance.Data.RequestHandlers.ViewColumn.ConsolidatedViewColumnsDelete;
using Galdalin._Common.Requests;
using Galdalin.TrialBalance.Data.RequestHandlers.Column.ConsolidatedClearSubsidiaryColumnValues;
using Galdalin.TrialBalance.Data.RequestHandlers.Column;
using Galdalin.TrialBalance.Data.RequestHandlers.Column.ConsolidatedSubsidiarySourceColumnsDelete;
using Galdalin.TrialBalance.Data.RequestHandlers.Column.ConsolidatedSubsidiarySourceColumnInsert;
using Galdalin.TrialBalance.Data.RequestHandlers;
using Galdalin.TrialBalance.Data.RequestHandlers.BalancesColumnUpdate;
using Galdalin.TrialBalance.Data.RequestHandlers.Account;
using Galdalin.TrialBalance.Data.RequestHandlers.AsciiImportRequests;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedAccountAllInactiveDelete;
using Galdalin.TrialBalance.Data.Requests.TbBin;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedBalancesClearAll;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedCalculateBalance;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedConsolidateAccount;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedDefaultViewInsert;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedDefaultViewUpdate;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedDynaLinkCreateTempColumnTables;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedDynaLinkCreateTempColumnTablesDropTempTables;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedDynaLinkGetBalanceDelta;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedDynaLinkGetUpdatedAndInsertedTempGroupings;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedGetUpdatedAndInsertedTempGroupings;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedMappedAccountsDelete;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedParentBalanceInsert;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedPeriodInsert;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedPreconsolAndConsolDeleteOnePriorPeriod;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedPreconsolAndConsulRangeDelete;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedPriorPeriodInsert;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedRoundingBalanceInsert;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedSubsidiariesClearExistingData;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedSubsidiaryDelete;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedSubsidiaryInsert;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedSubsidiaryProcessPriorPeriodsAndColumns;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedSubsidiaryRangeReset;
using Galdalin.TrialBalance.Data.RequestHandlers.ConsolidatedCalculateRoundingAccountBalance;
using Galdalin.TrialBalance.Data.RequestHandlers.FederalTaxJournalEntry;
using Galdalin.TrialBalance.Data.RequestHandlers.Grouping;
using Galdalin.TrialBalance.Data.RequestHandlers.ImportEngagementTb;
using Galdalin.TrialBalance.Data.RequestHandlers.JournalEntries;
using Galdalin.TrialBalance.Data.RequestHandlers.LeadSheets;
using Galdalin.TrialBalance.Data.RequestHandlers.WriteupJournal;
using Galdalin.TrialBalance.Data.Requests.JournalEntry;
using Galdalin.TrialBalance.Data.Requests.TBView;
using Galdalin.TrialBalance.Data.Requests.WM.Staff;
using Galdalin.TrialBalance.Data.Requests.WM.Workpapers;
using Galdalin.TrialBalance.Data.RequestHandlers.WpRef;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
	/// <summary>
	/// Stateless implementation of IRequestHandlerFactory: it holds no fields, so one instance can
	/// serve any number of calls, and every handler it returns is independent of the ones returned
	/// before.
	/// </summary>
	public class DataRequestHandlerFactory : IRequestHandlerFactory
	{
		/// <summary>
		/// Returns a handler whose type is chosen only by requestType.Name. A null requestType
		/// throws NullReferenceException when Name is read, before any case is tried. Each call
		/// allocates a new handler and new query objects, so two calls for the same request type
		/// never share a handler instance or a query object; anything shared between them has to
		/// come through the static data-context instances the delegates return.
		/// </summary>
		public IRequestHandler CreateRequestHandler(Type requestType)
		{
            // Type.Name is the simple class name without namespace, so two request classes with
            // the same name in different namespaces reach the same case. The string switch is
            // ordinal and case-sensitive, so each case label must match the request class name
            // exactly; renaming a request class without renaming its label sends it to the default
            // branch.
            switch (requestType.Name)
            {
                // The bulk grouping-map queries take a second dependency, a DocHistoryDataQueries
                // built here, alongside the context delegate.
                case "BulkMapAccountGroupingDataRequest":
                    return new BulkMapAccountGroupingDataRequestHandler(new BulkMapAccountGroupingDataQueries(() => TBDataContext.Instance, new DocHistoryDataQueries()));

                // This bulk-insert name goes to AccountInsertDataRequestHandler, the same handler
                // the AccountInsertDataRequest case builds, with an identically constructed
                // AccountDataQueries.
                case "AccountBulkInsertDataRequest":
                    return new AccountInsertDataRequestHandler(new AccountDataQueries(() => TBDataContext.Instance, new DocHistoryDataQueries()));

                // The first label has no body of its own and falls through, so a fund update and a
                // plain account update both get AccountUpdateDataRequestHandler with the same
                // dependencies.
                case "AccountUpdateFundDataRequest":
                case "AccountUpdateDataRequest":
                    return new AccountUpdateDataRequestHandler(new AccountDataQueries(() => TBDataContext.Instance, new DocHistoryDataQueries()));

                // The three column handlers use the same ColumnDataQueries type, but each case
                // builds its own instance, so a handler never sees another handler's query object.
                case "ColumnAddDataRequest":
                    return new ColumnAddDataRequestHandler(new ColumnDataQueries(() => TBDataContext.Instance));

                case "ColumnUpdateDataRequest":
                    return new ColumnUpdateDataRequestHandler(new ColumnDataQueries(() => TBDataContext.Instance));

                case "ColumnDeleteDataRequest":
                    return new ColumnDeleteDataRequestHandler(new ColumnDataQueries(() => TBDataContext.Instance));

                // Single-column and multiple-column view additions are separate handlers, though
                // both are given a ViewColumnDataQueries over the same context delegate.
                case "ViewColumnAddDataRequest":
                    return new ViewColumnAddDataRequestHandler(new ViewColumnDataQueries(() => TBDataContext.Instance));

                case "ViewColumnAddMultipleDataRequest":
                    return new ViewColumnAddMultipleDataRequestHandler(new ViewColumnDataQueries(() => TBDataContext.Instance));

                case "ViewColumnUpdateDataRequest":
                    return new ViewColumnUpdateDataRequestHandler(new ViewColumnDataQueries(() => TBDataContext.Instance));

                case "ViewColumnDeleteDataRequest":
                    return new ViewColumnDeleteDataRequestHandler(new ViewColumnDataQueries(() => TBDataContext.Instance));

                // This label builds the same handler type, with the same dependency, as the
                // ConsolidatedGroupingListAddDataRequest case further down, so either request name
                // leads to identical behaviour.
                case "NewConsolidatedGroupingList":
                    return new ConsolidatedGroupingListAddDataRequestHandler(new GroupingListDataQueries(() => TBDataContext.Instance));

                // Same handler and dependency as the GroupingListUpdateDataRequest case further
                // down; the two labels are interchangeable names for one route.
                case "UpdateGroupingListDataRequest":
                    return new GroupingListUpdateDataRequestHandler(new GroupingListDataQueries(() => TBDataContext.Instance));

                // Same handler as the JournalEntryHeaderNewDataRequest case further down, built
                // with the same JournalEntryDataQueries construction.
                case "NewJournalEntryHeaderDataRequest":
                    return new JournalEntryHeaderNewDataRequestHandler(new JournalEntryDataQueries(() => TBDataContext.Instance));

                // Same handler as the JournalEntryLineAddDataRequest case further down.
                case "AddNewJournalEntryLineDataRequest":
                    return new JournalEntryLineAddDataRequestHandler(new JournalEntryDataQueries(() => TBDataContext.Instance));

                // Same handler as the JournalEntryLineUpdateDataRequest case further down.
                case "UpdateJournalEntryLineDataRequest":
                    return new JournalEntryLineUpdateDataRequestHandler(new JournalEntryDataQueries(() => TBDataContext.Instance));

                // Lead-sheet format deletion uses ReportLeadSheetFormatDataQueries, the type also
                // given to the consolidated lead-sheet insert case.
                case "LeadSheetFormatDeleteDataRequest":
                    return new LeadSheetFormatDeleteDataRequestHandler(new ReportLeadSheetFormatDataQueries(() => TBDataContext.Instance));

                // Both inactive-account cases reuse AccountDataQueries with a
                // DocHistoryDataQueries, the pairing used by every account case in this switch.
                case "ConsolidatedAccountAllInactiveDeleteDataRequest":
                    return new ConsolidatedAccountAllInactiveDeleteDataRequestHandler(new AccountDataQueries(() => TBDataContext.Instance, new DocHistoryDataQueries()));
                
                case "ConsolidatedAccountInitAllInactiveDataRequest":
                    return new ConsolidatedAccountInitAllInactiveDataRequestHandler(new AccountDataQueries(() => TBDataContext.Instance, new DocHistoryDataQueries()));
                
                // Shares its handler type with the AccountBulkInsertDataRequest case above.
                case "AccountInsertDataRequest":
                    return new AccountInsertDataRequestHandler(new AccountDataQueries(() => TBDataContext.Instance, new DocHistoryDataQueries()));

                case "ConsolidatedAccountUpdateDataRequest":
                    return new ConsolidatedAccountUpdateDataRequestHandler(new AccountDataQueries(() => TBDataContext.Instance, new DocHistoryDataQueries()));

                // The only handler here that takes two separate query objects, journal-entry
                // queries and consolidation queries, each with its own delegate to the same TB
                // context.
                case "ConsolidatedBalancesAndM3JournalEntryClearAllDataRequest":
                    return new ConsolidatedBalancesAndM3JournalEntryClearAllDataRequestHandler(new JournalEntryDataQueries(() => TBDataContext.Instance), new ConsolidationDataQueries(() => TBDataContext.Instance));

                // From here most consolidated cases get a ConsolidationDataQueries; each case
                // still creates a separate instance.
                case "ConsolidatedCalculateBalanceDataRequest":
                    return new ConsolidatedCalculateBalanceDataRequestHandler(new ConsolidationDataQueries(() => TBDataContext.Instance));

                case "ConsolidatedCalculateRoundingAccountBalanceDataRequest":
                    return new ConsolidatedCalculateRoundingAccountBalanceDataRequestHandler(new ConsolidationDataQueries(() => TBDataContext.Instance));

                case "ConsolidatedCalculateSubsidiaryAccountBalanceDataRequest":
                    return new ConsolidatedCalculateSubsidiaryAccountBalanceDataRequestHandler(new ConsolidationDataQueries(() => TBDataContext.Instance));
                
                case "ConsolidatedConsolidateDataRequest":
                    return new ConsolidatedConsolidateDataRequestHandler(new ConsolidationDataQueries(() => TBDataContext.Instance));
                
                // The default-view insert and update handlers both take TbviewDataQueries, not the
                // TbviewDataCommands used by the Tbview add, delete and update cases below.
                case "ConsolidatedDefaultViewInsertDataRequest":
                    return new ConsolidatedDefaultViewInsertDataRequestHandler(new TbviewDataQueries(() => TBDataContext.Instance));

                case "ConsolidatedDefaultViewUpdateDataRequest":
                    return new ConsolidatedDefaultViewUpdateDataRequestHandler(new TbviewDataQueries(() => TBDataContext.Instance));

                // The create and drop temp-table requests build separate handlers with separate
                // ConsolidationDataQueries instances, so nothing passes between them through the
                // query object itself.
                case "ConsolidatedAccountDeltaCreateTempTablesDataRequest":
                    return new ConsolidatedAccountDeltaCreateTempTablesDataRequestHandler(new ConsolidationDataQueries(() => TBDataContext.Instance));

                case "ConsolidatedAccountDeltaDropTempTablesDataRequest":
                    return new ConsolidatedAccountDeltaDropTempTablesDataRequestHandler(new ConsolidationDataQueries(() => TBDataContext.Instance));

                case "ConsolidatedDynaLinkGetBalanceDeltaDataRequest":
                    return new ConsolidatedDynaLinkGetBalanceDeltaDataRequestHandler(new ConsolidationDataQueries(() => TBDataContext.Instance));

                case "ConsolidatedGetUpdatedAndInsertedTempGroupingsDataRequest":
                    return new ConsolidatedGetUpdatedAndInsertedTempGroupingsDataRequestHandler(new ConsolidationDataQueries(() => TBDataContext.Instance));

                // Reached by this label and by NewConsolidatedGroupingList above; both produce the
                // same handler.
                case "ConsolidatedGroupingListAddDataRequest":
                    return new ConsolidatedGroupingListAddDataRequestHandler(new GroupingListDataQueries(() => TBDataContext.Instance));
                
                case "ConsolidatedGroupingResortDataRequest":
                    return new ConsolidatedGroupingResortDataRequestHandler(new GroupingDataQueries(() => TBDataContext.Instance));
                
                case "ConsolidatedLeadSheetFormatInsertDataRequest":
                    return new ConsolidatedLeadSheetFormatInsertDataRequestHandler(new ReportLeadSheetFormatDataQueries(() => TBDataContext.Instance));

                // Mapped-account deletion works through MapAccountGroupingDataQueries, the type
                // the MappedAccountAdd and ungroup cases also use.
                case "ConsolidatedMappedAccountsDeleteDataRequest":
                    return new ConsolidatedMappedAccountsDeleteDataRequestHandler(new MapAccountGroupingDataQueries(() => TBDataContext.Instance));

                // Period and prior-period inserts use their own query types, PeriodDataQueries and
                // PriorPeriodDataQueries, not the consolidation queries of the neighbouring cases.
                case "ConsolidatedPeriodInsertDataRequest":
                    return new ConsolidatedPeriodInsertDataRequestHandler(new PeriodDataQueries(() => TBDataContext.Instance));
                
                case "ConsolidatedPreconsolAndConsolDeleteOnePriorPeriodDataRequest":
                    return new ConsolidatedPreconsolAndConsolDeleteOnePriorPeriodDataRequestHandler(new ConsolidationDataQueries(() => TBDataContext.Instance));

                case "ConsolidatedPreconsolAndConsulRangeDeleteDataRequest":
                    return new ConsolidatedPreconsolAndConsulRangeDeleteDataRequestHandler(new ConsolidationDataQueries(() => TBDataContext.Instance));
                
                case "ConsolidatedPriorPeriodInsertDataRequest":
                    return new ConsolidatedPriorPeriodInsertDataRequestHandler(new PriorPeriodDataQueries(() => TBDataContext.Instance));
                
                case "ConsolidatedSubsidiariesClearExistingDataRequest":
                    return new ConsolidatedSubsidiariesClearExistingDataRequestHandler(new ConsolidationDataQueries(() => TBDataContext.Instance));
                
                case "ConsolidatedSubsidiaryDeleteDataRequest":
                    return new ConsolidatedSubsidiaryDeleteDataRequestHandler(new ConsolidationDataQueries(() => TBDataContext.Instance));
                
                case "ConsolidatedSubsidiaryInsertDataRequest":
                    return new ConsolidatedSubsidiaryInsertDataRequestHandler(new ConsolidationDataQueries(() => TBDataContext.Instance));
                
                case "ConsolidatedSubsidiaryProcessPriorPeriodsAndColumnsDataRequest":
                    return new ConsolidatedSubsidiaryProcessPriorPeriodsAndColumnsDataRequestHandler(new ConsolidationDataQueries(() => TBDataContext.Instance));
                
                // Subsidiary source-column insert and delete go through ColumnDataQueries, the
                // same type as the plain column cases above.
                case "ConsolidatedSubsidiarySourceColumnInsertDataRequest":
                    return new ConsolidatedSubsidiarySourceColumnInsertDataRequestHandler(new ColumnDataQueries(() => TBDataContext.Instance));
                
                case "ConsolidatedSubsidiarySourceColumnsDeleteDataRequest":
                    return new ConsolidatedSubsidiarySourceColumnsDeleteDataRequestHandler(new ColumnDataQueries(() => TBDataContext.Instance));
                
                // The consolidated view-column cases use ViewColumnDataQueries like the plain
                // view-column cases.
                case "ConsolidatedViewColumnInsertDataRequest":
                    return new ConsolidatedViewColumnInsertDataRequestHandler(new ViewColumnDataQueries(() => TBDataContext.Instance));
                
                case "ConsolidatedViewColumnUpdateDataRequest":
                    return new ConsolidatedViewColumnUpdateDataRequestHandler(new ViewColumnDataQueries(() => TBDataContext.Instance));
                
                case "ConsolidatedSubsidiaryViewColumnsDeleteDataRequest":
                    return new ConsolidatedSubsidiaryViewColumnsDeleteDataRequestHandler(new ViewColumnDataQueries(() => TBDataContext.Instance));

                // Same handler as the UpdateGroupingListDataRequest case above.
                case "GroupingListUpdateDataRequest":
                    return new GroupingListUpdateDataRequestHandler(new GroupingListDataQueries(() => TBDataContext.Instance));

                // Same handler as the NewJournalEntryHeaderDataRequest case above.
                case "JournalEntryHeaderNewDataRequest":
                    return new JournalEntryHeaderNewDataRequestHandler(new JournalEntryDataQueries(() => TBDataContext.Instance));

                case "JournalEntryHeaderUpdateDataRequest":
                    return new JournalEntryHeaderUpdateDataRequestHandler(new JournalEntryDataQueries(() => TBDataContext.Instance));

                case "JournalEntryHeaderDeleteDataRequest":
                    return new JournalEntryHeaderDeleteDataRequestHandler(new JournalEntryDataQueries(() => TBDataContext.Instance));

                // Same handler as the AddNewJournalEntryLineDataRequest case above.
                case "JournalEntryLineAddDataRequest":
                    return new JournalEntryLineAddDataRequestHandler(new JournalEntryDataQueries(() => TBDataContext.Instance));

                // Same handler as the UpdateJournalEntryLineDataRequest case above.
                case "JournalEntryLineUpdateDataRequest":
                    return new JournalEntryLineUpdateDataRequestHandler(new JournalEntryDataQueries(() => TBDataContext.Instance));

                case "JournalEntryLineDeleteDataRequest":
                    return new JournalEntryLineDeleteDataRequestHandler(new JournalEntryDataQueries(() => TBDataContext.Instance));

                // The handler is named with its JournalEntries namespace prefix, so the compiler
                // binds to the class in that namespace, whatever else the imported namespaces
                // contain.
                case "JournalEntryDeleteAllDataRequest":
                    return new JournalEntries.JournalEntryDeleteAllDataRequestHandler(new JournalEntryDataQueries(() => TBDataContext.Instance));

                // This handler spans both databases: its balance queries use the TB context, and
                // it also receives a delegate to WMDataContext.Instance.
                case "BulkBalanceUpdateDataRequest":
                    return new BulkBalanceUpdateDataRequestHandler(new BalanceDataQueries(() => TBDataContext.Instance), () => WMDataContext.Instance);
                
                // Takes four dependencies in this order, period queries, balance queries,
                // document-history queries and a raw TB context delegate, so the handler can reach
                // the context directly as well as through the query objects.
                case "BalanceBulkInsertUpdateDataRequest":
                    return new BalanceBulkInsertUpdateDataRequestHandler(new PeriodDataQueries(() => TBDataContext.Instance),
                        new BalanceDataQueries(() => TBDataContext.Instance),
                        new DocHistoryDataQueries(),
                        () => TBDataContext.Instance);

                case "MappedAccountAddDataRequest":
                    return new MappedAccountAddDataRequestHandler(new MapAccountGroupingDataQueries(() => TBDataContext.Instance));
                
                // The Tbview add, delete and update cases pass TbviewDataCommands, named by its
                // DataCommands.TbBin.impl path, not a queries type.
                case "TbviewAddDataRequest":
                    return new TbviewAddDataRequestHandler(new DataCommands.TbBin.impl.TbviewDataCommands(() => TBDataContext.Instance));
                    
                case "TbviewDeleteDataRequest":
                    return new TbviewDeleteDataRequestHandler(new DataCommands.TbBin.impl.TbviewDataCommands(() => TBDataContext.Instance));

                case "TbviewUpdateDataRequest":
                    return new TbviewUpdateDataRequestHandler(new DataCommands.TbBin.impl.TbviewDataCommands(() => TBDataContext.Instance));

                // Single-balance insert and per-column balance update both use BalanceDataQueries
                // over the TB context only, unlike the bulk update case above.
                case "InsertAccountBalanceDataRequest":
                    return new InsertAccountBalanceDataRequestHandler(new BalanceDataQueries(() => TBDataContext.Instance));

                case "UpdateAllAccountBalancesForColumnDataRequest":
                    return new UpdateAllAccountBalancesForColumnDataRequestHandler(new BalanceDataQueries(() => TBDataContext.Instance));

                // Write-up entry, options and type requests each have a dedicated commands class
                // in DataCommands.TbBin.impl, and the add, update and delete cases of a group get
                // the same commands type.
                case "WriteupJournalEntryAddDataRequest":
                    return new WriteupJournalEntryAddDataRequestHandler(new DataCommands.TbBin.impl.WriteupJouralEntryDetailsDataCommands(() => TBDataContext.Instance));

                case "WriteupJournalEntryUpdateDataRequest":
                    return new WriteupJournalEntryUpdateDataRequestHandler(new DataCommands.TbBin.impl.WriteupJouralEntryDetailsDataCommands(() => TBDataContext.Instance));

                case "WriteupJournalEntryDeleteDataRequest":
                    return new WriteupJournalEntryDeleteDataRequestHandler(new DataCommands.TbBin.impl.WriteupJouralEntryDetailsDataCommands(() => TBDataContext.Instance));

                case "WriteupJournalOptionsAddDataRequest":
                    return new WriteupJournalOptionsAddDataRequestHandler(new DataCommands.TbBin.impl.WriteupJournalSettingsDataCommands(() => TBDataContext.Instance));

                case "WriteupJournalOptionsDeleteDataRequest":
                    return new WriteupJournalOptionsDeleteDataRequestHandler(new DataCommands.TbBin.impl.WriteupJournalSettingsDataCommands(() => TBDataContext.Instance));

                case "WriteupJournalTypeAddDataRequest":
                    return new WriteupJournalTypeAddDataRequestHandler(new DataCommands.TbBin.impl.WriteupJournalTypeDataCommands(() => TBDataContext.Instance));

                case "WriteupJournalTypeUpdateDataRequest":
                    return new WriteupJournalTypeUpdateDataRequestHandler(new DataCommands.TbBin.impl.WriteupJournalTypeDataCommands(() => TBDataContext.Instance));

                case "WriteupJournalTypeDeleteDataRequest":
                    return new WriteupJournalTypeDeleteDataRequestHandler(new DataCommands.TbBin.impl.WriteupJournalTypeDataCommands(() => TBDataContext.Instance));
                
                // The import cases all use ImportEngagementTbQueries; current-period, multi and
                // prior-period balance-info requests each get their own handler.
                case "GetImportTbAccountBalanceInfoDataRequest":
                    return new GetImportTbAccountBalanceInfoDataRequestHandler(new ImportEngagementTbQueries(() => TBDataContext.Instance));

                case "GetImportTbAccountBalanceInfoMultiDataRequest":
                    return new GetImportTbAccountBalanceInfoMultiDataRequestHandler(new ImportEngagementTbQueries(() => TBDataContext.Instance));

                    case "GetImportTbPriorPeriodAccountBalanceInfoDataRequest":
                    return new GetImportTbPriorPeriodAccountBalanceInfoDataRequestHandler(new ImportEngagementTbQueries(() => TBDataContext.Instance));

                // The Queries.TbBin prefix binds this ASCII import handler, and the prior-period
                // one below, to the classes in that namespace.
                case "AsciiImportFromEngagementDataRequest":
                    return new Queries.TbBin.AsciiImportFromEngagementDataRequestHandler(new ImportEngagementTbQueries(() => TBDataContext.Instance));

                case "AsciiImportPriorPeriodFromEngagementDataRequest":
                    return new Queries.TbBin.AsciiImportPriorPeriodFromEngagementDataRequestHandler(new ImportEngagementTbQueries(() => TBDataContext.Instance));

                // The handler class is spelled AccountDeleteAllRequestDataHandler, a different
                // word order from the request name; the case label is what routes the request.
                case "AccountDeleteAllDataRequest":
                    return new AccountDeleteAllRequestDataHandler(new AccountDataQueries(() => TBDataContext.Instance, new DocHistoryDataQueries()));

                // Workpaper reference add, update and delete share WorkpaperReferenceDataQueries
                // over the TB context.
                case "WpRefAddDataRequest":
                    return new WpRefAddDataRequestHandler(new WorkpaperReferenceDataQueries(() => TBDataContext.Instance));

                case "WpRefUpdateDataRequest":
                    return new WpRefUpdateDataRequestHandler(new WorkpaperReferenceDataQueries(() => TBDataContext.Instance));

                case "WpRefDeleteDataRequest":
                    return new WpRefDeleteDataRequestHandler(new WorkpaperReferenceDataQueries(() => TBDataContext.Instance));

                // The M3 type update for federal tax entries goes through JournalEntryDataQueries,
                // like the journal entry cases.
                case "UpdateFederalTaxJournalEntriesM3TypeRequest":
                    return new UpdateFederalTaxJournalEntriesM3TypeRequestHandler(new JournalEntryDataQueries(() => TBDataContext.Instance));

                // Grouping add, delete and tax resequence use GroupingDataQueries, the type the
                // consolidated resort case also uses.
                case "GroupingAddDataRequest":
                    return new GroupingAddDataRequestHandler(new GroupingDataQueries(() => TBDataContext.Instance));

                case "GroupingDeleteDataRequest":
                    return new GroupingDeleteDataRequestHandler(new GroupingDataQueries(() => TBDataContext.Instance));

                case "ResequenceTaxGroupingDataRequest":
                    return new ResequenceTaxGroupingDataRequestHandler(new GroupingDataQueries(() => TBDataContext.Instance));
                
                // Ungrouping accounts uses MapAccountGroupingDataQueries, not GroupingDataQueries,
                // since it is built with the mapping queries.
                case "GroupingUngroupAccountsDataRequest":
                    return new GroupingUngroupAccountsDataRequestHandler(new MapAccountGroupingDataQueries(() => TBDataContext.Instance));
                
                // Sign-off and staff lookups use only the WM context, through query classes
                // qualified with Queries.WmBin and Queries.WmAdmin.
                case "GetWorkpaperSignOffsDataRequest":
                    return new GetWorkpaperSignOffsDataRequestHandler(new Queries.WmBin.WorkpaperSignOffDataQueries(() => WMDataContext.Instance));
                
                case "GetStaffDataRequest":
                    return new GetStaffDataRequestHandler(new Queries.WmAdmin.StaffDataQueries(() => WMDataContext.Instance));
                
                // Any name without a case, including a request type never listed here, gets null
                // rather than an exception, so callers must check the result before using it.
                default:
                    return null;
            }
            
		}
	}
}
