/*
 * Reads a trial balance XML file into typed lists of element wrappers, each list filled by one
 * XPath query. LoadFile is the entry point. It loads the root and fills every list in a fixed
 * order. It then requires at least one period, year and account, and finally runs a character
 * cleaner over the whole document, storing the bool the cleaner returns. Accounts resolve their
 * grouping against the subleads. Years come from the year-end adjusted periods, paired with labels
 * from the first account's annual unadjusted balances, and each period sharing a year string then
 * receives that year's index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Import.GaldalinTbXml
{
	[Trace]
	public class GaldalinTbXmlDocument : IGaldalinTbXmlDocument
	{
		readonly string _filePath;
		/// <summary>
		/// Root and every list stay null until LoadFile runs, so the getters and the Get methods
		/// are only usable after loading.
		/// </summary>
		XElement _root;
		bool _isUnderScoreApplied;
		IList<PeriodElement> _periods;
		IList<LeadElement> _leads;
		IList<SubleadElement> _subleads;
		IList<ClassificationElement> _classifications;
		IList<AccountElement> _accounts;
		IList<JournalEntryElement> _journalEntries;
		IList<JournalEntryDetailElement> _journalEntryDetails;
		IList<TaxLineElement> _taxLines;
		IList<Year> _years;
		
		public GaldalinTbXmlDocument(string filePath)
		{
			_filePath = filePath;

		}

		public XElement Root
		{
			get => _root;
			private set => _root = value;
		}

		public bool IsUnderScoreApplied
		{
			get => _isUnderScoreApplied;
			private set => _isUnderScoreApplied = value;
		}

		public string FilePath => _filePath;

		public IList<PeriodElement> Periods
		{
			get => _periods;
			private set => _periods = value;
		}

		public IList<LeadElement> Leads
		{
			get => _leads;
			private set => _leads = value;
		}

		public IList<SubleadElement> Subleads
		{
			get => _subleads;
			private set => _subleads = value;
		}

		public IList<ClassificationElement> Classifications
		{
			get => _classifications;
			private set => _classifications = value;
		}

		public IList<AccountElement> Accounts
		{
			get => _accounts;
			private set => _accounts = value;
		}

		public IList<JournalEntryElement> JournalEntries
		{
			get => _journalEntries;
			private set => _journalEntries = value;
		}

		public IList<JournalEntryDetailElement> JournalEntryDetails
		{
			get => _journalEntryDetails;
			private set => _journalEntryDetails = value;
		}

		public IList<TaxLineElement> TaxLines
		{
			get => _taxLines;
			private set => _taxLines = value;
		}

		public IList<Year> Years
		{
			get => _years;
			private set => _years = value;
		}


		public bool LoadFile()
		{
			// The path is turned into a file URI for loading, and parse or IO errors from
			// XElement.Load are not caught here, so they surface as exceptions rather than a false
			// result.
			Root = XElement.Load($"file:///{FilePath}");

			LoadElements();

			// When validation fails the cleaner is skipped and IsUnderScoreApplied keeps its
			// default false.
			if (!ValidateRequiredElementsFound())
			{
				return false; 
			}

			var cleaner = new InvalidCharacterCleaner2();
			IsUnderScoreApplied = cleaner.Clean(this);
			
			return true; 
		}

		bool ValidateRequiredElementsFound()
		{
			return Periods.Any() 
				&& Years.Any()
				&& Accounts.Any(); 
		}

		/// <summary>
		/// The order matters: subleads must exist before accounts resolve against them, and periods
		/// and accounts must exist before LoadYears reads them.
		/// </summary>
		void LoadElements()
		{
			LoadPeriodElements();
			LoadTaxLineElements();
			LoadJournalEntryElements();
			LoadJournalEntryDetailElements();
			LoadClassificationElements();
			LoadLeadElements();
			LoadSubleadElements();
			LoadAccountElements();
			LoadYears();
		}

		private void LoadPeriodElements()
		{
			Periods = Root.XPathSelectElements(Xpath.GetXpath(GaldalinTbElementType.Period))
				.Select(e => new PeriodElement(e))
				.ToList(); 
		}

		public void LoadLeadElements()
		{
			Leads = Root.XPathSelectElements(Xpath.GetXpath(GaldalinTbElementType.Lead))
				.Select(e => new LeadElement(e))
				.ToList(); 
		}

		public void LoadSubleadElements()
		{
			Subleads = Root.XPathSelectElements(Xpath.GetXpath(GaldalinTbElementType.Sublead))
				.Select(e => new SubleadElement(e))
				.ToList(); 
		}

		public void LoadClassificationElements()
		{

			Classifications = Root.XPathSelectElements(Xpath.GetXpath(GaldalinTbElementType.Classification))
				.Select(e => new ClassificationElement(e))
				.ToList();

		}

		public void LoadAccountElements()
		{
			Accounts = Root.XPathSelectElements(Xpath.GetXpath(GaldalinTbElementType.Account))
				.Select(e => new AccountElement(e))
				.ToList();

			foreach(var account in Accounts)
			{
				account.ResolveGroupingIdentity(Subleads);
			}
		}

		private void LoadJournalEntryElements()
		{
			// The XPath union operator joins the four entry kinds into one query, so all of them
			// land in a single list in document order.
			JournalEntries = Root.XPathSelectElements(string.Join("|",
				Xpath.GetXpath(GaldalinTbElementType.Aje),
				Xpath.GetXpath(GaldalinTbElementType.Paje),
				Xpath.GetXpath(GaldalinTbElementType.Rje),
				Xpath.GetXpath(GaldalinTbElementType.Tje)
			))
				.Select(e => new JournalEntryElement(e))
				.ToList();
		}

		private void LoadJournalEntryDetailElements()
		{
			JournalEntryDetails = Root.XPathSelectElements(string.Join("|",
				Xpath.GetXpath(GaldalinTbElementType.AjeDetail),
				Xpath.GetXpath(GaldalinTbElementType.PajeDetail),
				Xpath.GetXpath(GaldalinTbElementType.RjeDetail),
				Xpath.GetXpath(GaldalinTbElementType.TjeDetail)
			))
				.Select(e => new JournalEntryDetailElement(e))
				.ToList();
		}

		private void LoadTaxLineElements()
		{
			TaxLines = Root.XPathSelectElements(Xpath.GetXpath(GaldalinTbElementType.TaxLine))
				.Select(e => new TaxLineElement(e))
				.ToList();
		}

		public IEnumerable<PeriodElement> GetPeriods(PeriodType periodType)
		{
			// A period matches when its PeriodType equals the PeriodType that PeriodTypeInfo.Get
			// returns for the requested type.
			return Periods.Where(p => p.PeriodTypeInfo.PeriodType == PeriodTypeInfo.Get(periodType).PeriodType);
		}

		void LoadYears()
		{
			// With no accounts Years is left empty, which makes validation fail and avoids calling
			// First() on an empty list.
			if (!Accounts.Any())
			{
				Years = new List<Year>();
				return;
			}

			var yearLabels = LoadYearLabelsFromUnadj();

			var i = 0; 
			Years = new List<Year>(); 
			foreach(var p in GetPeriods(PeriodType.YearEndAdjusted))
			{
				// The i-th year-end adjusted period gets index i and the i-th annual label. For
				// example, 3 such periods but only 2 labels makes the third step throw on the
				// array index.
				Years.Add(new Year(p, i, yearLabels[i]));
				i++; 
			}

			// The join on YearString sets YearIndex on periods of every type that share a year
			// with a year-end adjusted period. Periods without a match are left unchanged, and a
			// period matching two years ends with the later index.
			foreach(var pyg in Periods
				.Join(Years, 
					p => p.YearString, 
					y => y.PeriodElement.YearString, 
					(p, y) => new { Period = p, Year = y }))
			{
				pyg.Period.YearIndex = pyg.Year.YearIndex; 
			}

		}

		string[] LoadYearLabelsFromUnadj()
		{
			// First() throws when no account was loaded, so LoadYears calls this only after
			// LoadAccountElements and only when an account was found.
			return Accounts.First().UnadjustedBalances
				.Where(b => b.PeriodTag == PeriodTypeInfo.Annual.Prefix)
				.Select(b => b.YearLabel)
				.ToArray(); 
		}
		

		public string GetSubleadIdFromSubleadRecordNumber(string subleadRecordNumber)
		{
			// Equals on RecordNumber is an ordinal, case-sensitive match; the first match wins,
			// and no match gives an empty string.
			SubleadElement subleadElement = this.Subleads.FirstOrDefault(subleadElement1 => subleadElement1.RecordNumber.Equals(subleadRecordNumber));
			return subleadElement == null ? string.Empty : subleadElement.Id;
		}

		public void GetJustBalanceList()
		{
			IEnumerable<UnadjustedBalanceElement> unadjustedBalances = null;
			// Each pass overwrites the variable, so after the loop only the last account's
			// unadjusted balances are held.
			foreach (AccountElement acctElement2 in this.Accounts)
				unadjustedBalances = acctElement2.UnadjustedBalances;
			if (unadjustedBalances == null)
				return;
			// Every balance of that last account has its text set to 0.00. With no accounts,
			// nothing is changed.
			foreach (UnadjustedBalanceElement unadjustedBalanceElement1 in unadjustedBalances)
				unadjustedBalanceElement1.InnerText = "0.00";
		}

		public override string ToString()
		{
			return _filePath;
		}
	}
}
