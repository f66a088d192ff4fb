/*
 * Imports a parsed Galdalin trial balance document into a trial balance database. Execute loads
 * the tax conversions, opens the context and connection, optionally clears existing accounts, and
 * bulk-loads accounts with their balances. It then builds a lead and sub-lead grouping list with
 * account mappings and, when tax conversion is requested, tax-line pseudo-accounts and a tax
 * grouping list. Journal entries for one chosen period come last. All private steps share the
 * request, result, document and ImportContext that Execute stores on the instance. They re-read
 * the trial balance entity after calling Reset whenever they need rows they have just inserted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.DataCommands.TbBin;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.Groupings;
using Galdalin.TrialBalance.Import.Helpers;
using Galdalin.TrialBalance.Import.GaldalinTbXml;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Import.AoConvert;

namespace Galdalin.TrialBalance.Import.GaldalinTb
{
	public class GaldalinTbImporter
	{
		/// <summary>
		/// Base name for the lead and sub-lead list; GetNextValidGroupingListName may return a
		/// different name derived from it, which is what lands in Result.LeadSubLeadGroupName.
		/// </summary>
		internal const string GroupingListNameForLeadAndSublead = "Lead and Sub Lead";
		private readonly AoConvert.AoConvert _aoConvert;
		/// <summary>
		/// Filled at the start of each Execute and read later by AssignAccountsToTaxGroupings.
		/// </summary>
		private List<ITaxGroupingConversionEntity> _taxConversions;
		private IGaldalinTbXmlDocument _galdalinTbXml;
		private readonly Action<int> _updateProgressBar;
		private const string ConcatTax = "TAX_";

		/// <summary>
		/// The callback may be null; UpdateProgressBar then does nothing.
		/// </summary>
		public GaldalinTbImporter(Action<int> updateProgressBar)
		{
			_updateProgressBar = updateProgressBar;
			_aoConvert = new AoConvert.AoConvert();
		}

		/// <summary>
		/// Execute overwrites these on each call, and the private steps read them instead of taking
		/// them as parameters.
		/// </summary>
		private IImportContext ImportContext { get; set; }
		private IGaldalinTbImportRequest Request { get; set; }
		private IGaldalinTbImportResult Result { get; set; }

		/// <summary>
		/// Runs every step in a fixed order and returns true when it finishes; any failing step
		/// throws out of the using block instead of returning false.
		/// </summary>
		public bool Execute(IGaldalinTbImportRequest request, IGaldalinTbImportResult result, IGaldalinTbXmlDocument galdalinTbXml)
		{
			Request = request;
			Result = result;
			_galdalinTbXml = galdalinTbXml;
			_taxConversions = _aoConvert.GetTaxGroupingConversions(ImportSourceType.Odbc, Request.TaxEntityType, Request.TaxVendorType, Request.TaxYear);

			// The context is disposed when the import ends, whether it completes or throws.
			using (var context = Context.Instance)
			{
				var trialBalanceConnection = new TrialBalanceLegacyConnection();
				trialBalanceConnection.Configure(Request.SqlComputerName, Request.TrialBalanceGuid);

				ImportContext = new ImportContext
				{
					TrialBalanceEntity = context.GetTrialBalance(Request.TrialBalanceGuid),
					TrialBalanceConnection = trialBalanceConnection
				};

				UpdateProgressBar(0);

				// Without Append, all existing accounts are deleted before the new ones are
				// loaded, so the import replaces the account list.
				if (!Request.Append)
				{
					ImportConversionWizardDataCommands.AccountDelAll(ImportContext.TrialBalanceConnection.TrialBalanceIntId, ImportContext.TrialBalanceConnection.Connection);
				}

				// Accounts go in first because the later steps find accounts through
				// TrialBalanceEntity by their number.
				result.NumberOfAccountsImported = ImportAccounts(_galdalinTbXml);

				ImportLeadsAndSubleadsAsGroupingList();

				UpdateProgressBar(85);

				if (Request.ConvertTaxCodes)
				{
					var tgiRequest = TaxGroupingImportRequest.CreateForUsa(request, ImportContext.TrialBalanceEntity);
					// Pseudo-accounts are inserted before ImportTaxGroupings, whose Reset calls
					// reload the entity so they can be assigned to tax groups and matched by
					// journal entry details.
					var pseudoAccounts = ImportTaxLinesWithTjesAsPseudoAccounts();
					result.NumberOfAccountsImported+=pseudoAccounts.Count;
					UpdateProgressBar(87);
					ImportTaxGroupings(tgiRequest, _galdalinTbXml.Accounts, pseudoAccounts);
				}

				UpdateProgressBar(98);

				// Runs whether or not tax codes were converted; TJE details whose account cannot
				// be found are skipped.
				ImportJournalEntries(Request.PeriodTypeInfo, Request.StartWithPeriod);

				UpdateProgressBar(100);

				return true;
			}
		}

		private void UpdateProgressBar(int percent)
		{
			if (_updateProgressBar != null)
			{
				_updateProgressBar(percent);
			}
		}

		/// <summary>
		/// Only tax lines that have at least one TJE detail in a monthly period become
		/// pseudo-accounts; the match is a substring test of the period id against the monthly
		/// abbreviation.
		/// </summary>
		private List<PseudoAccount> ImportTaxLinesWithTjesAsPseudoAccounts()
		{
			_galdalinTbXml.GetJustBalanceList();


			var importTaxLinesWithTjesAsPseudoAccounts = (from tl in _galdalinTbXml.TaxLines
				join je in _galdalinTbXml.JournalEntryDetails.Where(je => je.ElementType == GaldalinTbElementType.TjeDetail && je.PeriodId.Contains(PeriodTypeInfo.Get(PeriodType.Monthly).PeriodAbrv)) on tl.Id equals je.AccountOrTaxId
				select tl)
				.Distinct()
				.Select(ImportTaxLineAsPseudoAccount)
				.ToList();
			
			return importTaxLinesWithTjesAsPseudoAccounts;
		}

		/// <summary>
		/// Updates the description when "TAX_" plus the id already exists as an account, otherwise
		/// inserts the account, so running the import again does not duplicate pseudo-accounts.
		/// </summary>
		private PseudoAccount ImportTaxLineAsPseudoAccount(TaxLineElement taxLineElement)
		{
			var accountCharNo = ConcatTax + taxLineElement.Id;
			var description = taxLineElement.Description;
			// A null or empty description becomes "description TAX_<id>", which also means
			// GetValidDescription below never has to substitute one.
			if (string.IsNullOrEmpty(description))
			{
				description = "description " + accountCharNo;
			}

			var accountIntId = GetAccountIntId(accountCharNo);
			if (accountIntId > 0)
			{
				ImportConversionWizardDataCommands.AccountUpd_Description(description, accountIntId.ToString(), ImportContext.TrialBalanceConnection.TrialBalanceIntId, ImportContext.TrialBalanceConnection.Connection);
			}
			else
			{
				ImportConversionWizardDataCommands.ImportTaxLineAsPseudoAccount(accountCharNo, GetValidDescription(accountCharNo, description), ImportContext.TrialBalanceConnection);
			}
			return new PseudoAccount { AccountNumber = accountCharNo, AccountDescription = description, TaxLine = taxLineElement };
		}

		/// <summary>
		/// Writes the accounts to text files, bulk-loads them with the Append flag, and returns how
		/// many accounts the document held rather than how many rows changed.
		/// </summary>
		private int ImportAccounts(IGaldalinTbXmlDocument galdalinTbXml)
		{
			using (var accountBalanceImporter = new AccountsBalancesTextFileImporter())
			{
				var importableAccounts = GetImportableAccounts(galdalinTbXml);

				accountBalanceImporter.WriteFiles(importableAccounts);
				accountBalanceImporter.ImportFromFiles(Request.Append, ImportContext.TrialBalanceConnection);

				return importableAccounts.Count;
			}
		}

		private List<ImportableAccount> GetImportableAccounts(IGaldalinTbXmlDocument galdalinTbXml)
		{
			var trialBalanceEntity = ImportContext.TrialBalanceEntity;
			// The balances each account gets depend on whether the trial balance is a write-up, on
			// the request, and on the document.
			var balanceGetter = new BalanceGetter(trialBalanceEntity.IsWriteUp, Request, galdalinTbXml);
			var importableAccounts = galdalinTbXml.Accounts
				.Select(a => ConfigureImportableAccount(a, balanceGetter))
				.ToList();

			return importableAccounts;
		}

		/// <summary>
		/// Builds the row for one account, turning its balances into a list so the file writer gets
		/// fixed values.
		/// </summary>
		private	ImportableAccount ConfigureImportableAccount(AccountElement account, BalanceGetter balanceGetter)
		{
			var importableAccount = new ImportableAccount
			{
				AccountId = account.Id,
				AccountDescription = account.Description,

				ColumnBalanceList = balanceGetter.GetBalances(account).ToList()

			};
			return importableAccount;
		}

		/// <summary>
		/// Gets a free list name, creates the list or reuses one with that name, reloads the entity
		/// so the new list can be found by id, adds groups, resequences, reloads again, then maps
		/// accounts.
		/// </summary>
		private void ImportLeadsAndSubleadsAsGroupingList()
		{
			Result.LeadSubLeadGroupName = GroupingListHelper.GetNextValidGroupingListName(GroupingListNameForLeadAndSublead, ImportContext.TrialBalanceEntity);
			var groupingListId = AddGroupingList(Result.LeadSubLeadGroupName, 0, 0, 0, ImportContext.TrialBalanceConnection);
			ImportContext.TrialBalanceEntity.Reset();
			// Single throws if the reload does not return exactly one list with this id.
			var groupingListEntity = ImportContext.TrialBalanceEntity.GroupingLists.Single(gl => gl.Id == groupingListId);
			ImportLeadsAndSubleads(Request.ConvertLeadsAndClassifications, groupingListEntity);

			ImportConversionWizardDataCommands.ResequenceGroupingList(groupingListId, ImportContext.TrialBalanceConnection.TrialBalanceIntId, ImportContext.TrialBalanceConnection.Connection);
			ImportContext.TrialBalanceEntity.Reset();

			ImportAccountMappings(groupingListEntity);
		}

		/// <summary>
		/// Fetches the conversions again; when none exist for the request's entity type, vendor and
		/// year, no tax grouping list is created.
		/// </summary>
		private void ImportTaxGroupings(ITaxGroupingImportRequest tgiRequest, IList<AccountElement> accounts, List<PseudoAccount> pseudoAccounts)
		{

			var taxConversions = _aoConvert.GetTaxGroupingConversions(ImportSourceType.Odbc, Request.TaxEntityType, Request.TaxVendorType, Request.TaxYear);
			if (taxConversions != null && taxConversions.Any())
			{
				ImportTaxGroupings(tgiRequest, accounts, pseudoAccounts, taxConversions);
			}
		}

		/// <summary>
		/// Creates the tax grouping list, adds its groups, then adds subgroups only for sub tax
		/// lines with conversions that carry an external grouping, then assigns accounts and
		/// pseudo-accounts. Each stage reloads the entity before reading the list again.
		/// </summary>
		private void ImportTaxGroupings(ITaxGroupingImportRequest tgiRequest, IList<AccountElement> accounts, List<PseudoAccount> pseudoAccounts, List<ITaxGroupingConversionEntity> taxConversions)
		{

			var taxGroupingListName = TaxGroupingName.GetLongName(tgiRequest.TaxYear, tgiRequest.TaxEntityType, tgiRequest.TaxVendorType);
			Result.TaxGroupingListName = GroupingListHelper.GetNextValidGroupingListName(taxGroupingListName, ImportContext.TrialBalanceEntity);
			var taxGroupingListId = AddGroupingList(Result.TaxGroupingListName, tgiRequest.TaxYear, tgiRequest.TaxVendorType, tgiRequest.TaxEntityType, ImportContext.TrialBalanceConnection);

			ImportContext.TrialBalanceEntity.Reset();
			var groupingListEntity = ImportContext.TrialBalanceEntity.GroupingLists.Single(gl => gl.Id == taxGroupingListId);
			GaldalinTbTaxGroupingImporter.ImportTaxGroups(groupingListEntity, taxConversions, ImportContext);

			ImportContext.TrialBalanceEntity.Reset();
			groupingListEntity = ImportContext.TrialBalanceEntity.GroupingLists.Single(gl => gl.Id == taxGroupingListId);
			var taxLines = _galdalinTbXml.TaxLines.Where(taxLine => taxLine.TaxLineId.IsSub);
			var taxConvsWithExternalGroupings = taxConversions.Where(taxConv => taxConv.ExternalGrouping != null).ToList();
			GaldalinTbTaxGroupingImporter.ImportTaxSubgroups(tgiRequest, groupingListEntity, taxLines, taxConvsWithExternalGroupings, ImportContext);

			ImportContext.TrialBalanceEntity.Reset();
			AssignAccountsToTaxGroupings(taxGroupingListId, accounts, pseudoAccounts);

			// For Melrilix, the tax year and vendor type are stored only for years 2002 and later. For
			// any other vendor they are stored whenever the vendor is not Unknown.
			var taxYear2002OrLater = tgiRequest.TaxVendorType == TaxVendorType.Melrilix ? tgiRequest.TaxYear >= 2002 : tgiRequest.TaxVendorType != TaxVendorType.Unknown;
			if (taxYear2002OrLater)
			{
				ImportConversionWizardDataCommands.UpdateGroupingListTaxYear(taxGroupingListId, tgiRequest.TaxYear, tgiRequest.TaxVendorType,
					ImportContext.TrialBalanceConnection.TrialBalanceIntId, ImportContext.TrialBalanceConnection.Connection);

				ImportConversionWizardDataCommands.UpdateGroupingListTaxVendorType(taxGroupingListId, tgiRequest.TaxVendorType, 
					ImportContext.TrialBalanceConnection.TrialBalanceIntId, ImportContext.TrialBalanceConnection.Connection);
			}

			ImportConversionWizardDataCommands.ResequenceGroupingList(taxGroupingListId, ImportContext.TrialBalanceConnection.TrialBalanceIntId, ImportContext.TrialBalanceConnection.Connection);
		}

		/// <summary>
		/// Adds each lead as a group and each of its sub-leads as a subgroup, skipping any whose
		/// indices already exist in the list as loaded. This is how an appending import avoids
		/// duplicate groups.
		/// </summary>
		private void ImportLeadsAndSubleads(bool convertLeadClassifications, IGroupingListEntity groupingListEntity)
		{
			foreach (var leadElement in _galdalinTbXml.Leads)
			{
				var leadExists = groupingListEntity.Groups.Any(g => g.FirstLevelIndex == leadElement.Id);
				if (!leadExists)
				{
					ImportLeadAsGroup(leadElement, groupingListEntity, convertLeadClassifications);
				}

				// Sub-leads are chosen by their LeadId but checked and inserted by their
				// grouping's own group and subgroup indices.
				foreach (var subleadElement in _galdalinTbXml.Subleads
					.Where(sl => sl.LeadId == leadElement.Id)
					.ToList())
				{
					var subleadExists = groupingListEntity.Groups
						.Where(g => g.FirstLevelIndex == subleadElement.Grouping.GroupIndex)
						.SelectMany(g => g.Subgroups)
						.Any(sg => sg.SecondLevelIndex == subleadElement.Grouping.SubgroupIndex);
					if (!subleadExists)
					{
						ImportSubleadAsSubgroup(subleadElement, groupingListEntity, ImportContext.TrialBalanceConnection);
					}
				}
			}
		}

		/// <summary>
		/// An empty description becomes " blank description " plus the lead id; a null description
		/// is passed on unchanged. Both classification ids are -1 when conversion is off or no
		/// match exists.
		/// </summary>
		private void ImportLeadAsGroup(LeadElement leadElement, IGroupingListEntity groupingListEntity, bool convertLeadClassifications)
		{
			var leadDesc = leadElement.Description;
			if (leadDesc == String.Empty) leadDesc = " blank description " + leadElement.Id;
			ImportConversionWizardDataCommands.InsertGrouping(groupingListEntity.Id, leadElement.Id, string.Empty, leadDesc,
				convertLeadClassifications ? GetAccountClassificationIntId(leadElement.ClassificationId) : -1,
				convertLeadClassifications ? GetRatioClassificationIntId(leadElement.ClassificationId) : -1,
				false, ImportContext.TrialBalanceConnection);
		}

		/// <summary>
		/// A null or empty description becomes "description " plus the subgroup index, and both
		/// classification ids are 0.
		/// </summary>
		private static void ImportSubleadAsSubgroup(SubleadElement subleadElement, IGroupingListEntity groupingListEntity, ITrialBalanceLegacyConnection trialBalanceConnection)
		{
			var subgroupDesc = !string.IsNullOrEmpty(subleadElement.Description) ? 
				subleadElement.Description : 
				"description " + subleadElement.Grouping.SubgroupIndex;
			ImportConversionWizardDataCommands.InsertGrouping(groupingListEntity.Id, subleadElement.Grouping.GroupIndex,
				subleadElement.Grouping.SubgroupIndex, subgroupDesc, 0, 0, false, trialBalanceConnection);
		}

		/// <summary>
		/// Maps the external classification through the conversion table to an account class by
		/// abbreviation and returns the first match's id, or -1 when there is none.
		/// </summary>
		private int GetAccountClassificationIntId(string externalClassification)
		{
			return _aoConvert.GetGaldalinTbClassificationConversions().Where(cc => cc.ExternalClassification == externalClassification)
				.Join(ImportContext.TrialBalanceEntity.AccountClasses, cc => cc.EngagementAccountClassification, c => c.Abbreviation, (cc, c) => c.AccountClassIntId)
				.DefaultIfEmpty(-1)
				.FirstOrDefault();
		}

		/// <summary>
		/// Same lookup as above but against ratio classes, also returning -1 when nothing matches.
		/// </summary>
		private int GetRatioClassificationIntId(string externalClassification)
		{
			return _aoConvert.GetGaldalinTbClassificationConversions().Where(cc => cc.ExternalClassification == externalClassification)
				.Join(ImportContext.TrialBalanceEntity.RatioClasses, cc => cc.EngagementRatioClassification, c => c.Abbreviation, (cc, c) => c.RatioClassIntId)
				.DefaultIfEmpty(-1)
				.FirstOrDefault();
		}

		/// <summary>
		/// Maps every document account that has a grouping to that grouping in the given list,
		/// ordered by account number.
		/// </summary>
		private void ImportAccountMappings(IGroupingListEntity groupingListEntity)
		{
			var accountsWithGroupings = _galdalinTbXml.Accounts.Where(a => a.Grouping != null).ToList();
			var accountGroupings = accountsWithGroupings.Select(a => a.Grouping)
				.Distinct();
			// This query is lazy, so it is evaluated again by the delete call and by WriteFile.
			var accountMappings = accountGroupings
				.Join(GetAccountMappings(accountsWithGroupings), g => g.GroupingIndex, am => am.Grouping.GroupingIndex, (g, am) => am)
				.OrderBy(am => am.AccountNumber);

			// When appending, only mappings for these accounts are removed; otherwise every mapped
			// account in the list is cleared before the new mappings are loaded.
			if (Request.Append)
			{
				GroupingHelper.DeleteAccountMappingsInefficiently(groupingListEntity.Id, accountMappings, ImportContext.TrialBalanceEntity, ImportContext.TrialBalanceConnection);
			}
			else
			{
				GroupingHelper.DeleteMappedAccounts(ImportContext.TrialBalanceEntity, groupingListEntity);
			}

			using (var accountMappingsImporter = new AccountMappingsTextFileImporter())
			{
				accountMappingsImporter.WriteFile(ImportContext.TrialBalanceConnection, ImportContext.TrialBalanceEntity, groupingListEntity.Id, accountMappings);
				accountMappingsImporter.ImportFromFile(ImportContext.TrialBalanceConnection);
			}
		}

		private IEnumerable<IAccountMapping> GetAccountMappings(List<AccountElement> accountElements)
		{
			var accountMappings = accountElements
				.Select(a => AccountMapping.Create(a.Id, a.Grouping, -1));

			return accountMappings;
		}

		/// <summary>
		/// Builds assignments for real accounts and for pseudo-accounts separately, then sends both
		/// as one XML import into the tax grouping list.
		/// </summary>
		private void AssignAccountsToTaxGroupings(int taxGroupingListId, IList<AccountElement> accounts, List<PseudoAccount> pseudoAccounts)
		{
			var taxGroupingAssignments=GaldalinTbTaxGroupingImporter.GetTaxGroupingAssignments(accounts, _aoConvert, _taxConversions, _galdalinTbXml);
			var accountAssignments = GaldalinTbTaxGroupingImporter.GetTaxGroupingAssignments(pseudoAccounts, _aoConvert, _taxConversions);

			using (var accountAssignmentXmlImporter = new AccountAssignmentXmlImporter())
			{
				accountAssignmentXmlImporter.BuildXmlText(taxGroupingAssignments.Concat(accountAssignments));
				accountAssignmentXmlImporter.ImportFromXml(ImportContext.TrialBalanceConnection, taxGroupingListId);
			}
		}

		/// <summary>
		/// A period of 0 means no journal entries are imported. Balance columns are updated only
		/// for AJE, RJE and TJE types that imported something; PAJE entries are added without that
		/// update.
		/// </summary>
		private void ImportJournalEntries(PeriodTypeInfo periodType, int startWithPeriod)
		{
			if (startWithPeriod==0) return;

			var numAdjustingJeDetails = ImportJournalEntryType(GaldalinTbElementType.Aje, 4, periodType, startWithPeriod);
			if (numAdjustingJeDetails > 0)
			{
				ImportConversionWizardDataCommands.PassTypeAndUpdateBalanceTbl(4, ImportContext.TrialBalanceConnection.TrialBalanceIntId, ImportContext.TrialBalanceConnection.Connection);
			}

			ImportJournalEntryType(GaldalinTbElementType.Paje, 9998, periodType, startWithPeriod);

			var numReclassingJeDetails = ImportJournalEntryType(GaldalinTbElementType.Rje, 6, periodType, startWithPeriod);
			if (numReclassingJeDetails > 0)
			{
				ImportConversionWizardDataCommands.PassTypeAndUpdateBalanceTbl(6, ImportContext.TrialBalanceConnection.TrialBalanceIntId, ImportContext.TrialBalanceConnection.Connection);
			}

			var numTaxJeDetails = ImportJournalEntryType(GaldalinTbElementType.Tje, 8, periodType, startWithPeriod);
			if (numTaxJeDetails > 0)
			{
				ImportConversionWizardDataCommands.PassTypeAndUpdateBalanceTbl(8, ImportContext.TrialBalanceConnection.TrialBalanceIntId, ImportContext.TrialBalanceConnection.Connection);
			}
		}

		/// <summary>
		/// Returns 0 when the document has no entries of this type. startWithPeriod is 1-based, so
		/// 3 picks the third period of the chosen period type, and a value past the last period
		/// throws.
		/// </summary>
		private int ImportJournalEntryType(GaldalinTbElementType jeElementType, int iJeDetailColumnType, PeriodTypeInfo periodType, int startWithPeriod)
		{
			var jeElements = _galdalinTbXml.JournalEntries.Where(je => je.ElementType == jeElementType).ToList();
			if (!jeElements.Any())
			{
				return 0;
			}

			var jeDetailElements = _galdalinTbXml.JournalEntryDetails.Where(jed => jed.ElementType == JournalEntryDetailElement.GetJeDetailTypeForJeType(jeElementType)).ToList();

			var periodId = _galdalinTbXml.GetPeriods(periodType.PeriodType).ToArray()[startWithPeriod - 1].PeriodId;

			// ImportJournalEntry always returns true, so this counts the entries in the period,
			// not their detail lines.
			var numJeDetailsImported = jeElements.Where(je => je.PeriodId == periodId)
					.Count(jeElement => ImportJournalEntry(jeElementType, periodId, jeElement, iJeDetailColumnType, jeDetailElements));

			return numJeDetailsImported;
		}
		
		/// <summary>
		/// Adds the entry summary, then its details, matched on both JE number and period, so
		/// same-numbered entries in other periods are not attached. A blank description becomes
		/// "description " plus the JE number.
		/// </summary>
		private bool ImportJournalEntry(GaldalinTbElementType jeElementType, string periodId, JournalEntryElement jeElement, int iJeDetailColumnType, 
			List<JournalEntryDetailElement> jeDetailElements)
		{
			var journalEntryGuid = ImportConversionWizardDataCommands.AddJeSummary(
				iJeDetailColumnType, jeElement.WpRef, GetValidDescription(jeElement.JeNumber.ToString(), jeElement.Description), ImportContext.TrialBalanceConnection);
			var jeDetails = jeDetailElements.Where(d => d.JeNumber == jeElement.JeNumber && d.PeriodId == periodId);
			foreach (var detail in jeDetails)
			{
				ImportJournalEntryDetail(jeElementType, detail, journalEntryGuid);
			}
			return true;
		}

		private void ImportJournalEntryDetail(GaldalinTbElementType jeElementType, JournalEntryDetailElement jeDetailElement, Guid journalEntryGuid)
		{
			// TJE details point at an account or tax line, while the other types point at an
			// account.
			var accountId = jeElementType == GaldalinTbElementType.Tje ? jeDetailElement.AccountOrTaxId : jeDetailElement.AccountId;
			
			var accountIntId = ImportContext.TrialBalanceEntity.Accounts
					.Where(a => a.AccountCharNo == accountId)
					.Select(a => a.AccountIntId)
					.DefaultIfEmpty(-1)
					.SingleOrDefault();

			if (accountIntId == -1)
			{
				accountIntId = ImportContext.TrialBalanceEntity.Accounts
					.Where(a => a.AccountCharNo == ConcatTax+accountId)
					.Select(a => a.AccountIntId)
					.DefaultIfEmpty(-1)
					.SingleOrDefault();
			}
			// Details whose account is not found either way are dropped without error.
			if (accountIntId != -1)
			{
				AddJeDetail(journalEntryGuid, accountIntId, jeDetailElement.Debit, jeDetailElement.Credit);
			}
		}

		/// <summary>
		/// Reuses a list with the same name. Otherwise the new list gets the highest existing id
		/// plus one, so at least one list must already exist, because Max throws on an empty
		/// sequence.
		/// </summary>
		private int AddGroupingList(string groupingListName, int taxYear, TaxVendorType taxVendorType, TaxType taxEntityType, ITrialBalanceLegacyConnection trialBalanceConnection)
		{
			var groupingListEntity = ImportContext.TrialBalanceEntity.GroupingLists.FirstOrDefault(gl => gl.Name == groupingListName);
			if (groupingListEntity != null)
			{
				return groupingListEntity.Id;
			}
			return ImportConversionWizardDataCommands.InsertGroupingList(groupingListName, ImportContext.TrialBalanceEntity.GroupingLists.Max(gl => gl.Id) + 1, taxYear, taxVendorType, taxEntityType, trialBalanceConnection);
		}

		/// <summary>
		/// Returns the first account with this number, or -1 when none exists.
		/// </summary>
		private int GetAccountIntId(string accountNumber)
		{
			var accountIntId = ImportContext.TrialBalanceEntity.Accounts
				.Where(a => a.AccountCharNo == accountNumber)
				.Select(a => a.AccountIntId)
				.DefaultIfEmpty(-1)
				.FirstOrDefault();
			return (accountIntId);
		}

		/// <summary>
		/// A null or empty amount counts as 0; any other string is parsed by BalanceFormatter and
		/// converted to double.
		/// </summary>
		private void AddJeDetail(Guid journalEntryGuid, int accountIntId, string debit, string credit)
		{
			double debitAmt = string.IsNullOrEmpty(debit)?0:(double) BalanceFormatter.ExtractBalanceFromString(debit);
			double creditAmt = string.IsNullOrEmpty(credit)?0:(double) BalanceFormatter.ExtractBalanceFromString(credit);
			ImportConversionWizardDataCommands.InsertJournalEntryDetail(journalEntryGuid, accountIntId, debitAmt, creditAmt, ImportContext.TrialBalanceConnection);
		}

		/// <summary>
		/// For example, id "12" with an empty description gives "description 12".
		/// </summary>
		private string GetValidDescription(string id, string description)
		{
			var validDescription = string.IsNullOrEmpty(description)
				? string.Format("{0}{1}", "description ", id)
				: description;
			
			return validDescription;
		}

		/// <summary>
		/// Null gives an empty string. The ampersand is replaced first so the entities added by
		/// later replacements are not escaped again; "a&lt;b" becomes "a&amp;lt;b".
		/// </summary>
		public static string ReplaceInvalidXmlChars(string input)
		{
			return input != null
				? input.Replace("&", "&amp;")
					.Replace("\"", "&quot;")
					.Replace("''", "&apos;")
					.Replace(">", "&gt;")
					.Replace("<", "&lt;")
				: string.Empty;
		}

		/// <summary>
		/// Factory used inside this assembly; same as calling the constructor.
		/// </summary>
		internal static GaldalinTbImporter Create(Action<int> updateProgressBar)
		{
			return new GaldalinTbImporter(updateProgressBar);
		}
	}
}
