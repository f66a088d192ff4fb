using System;
namespace Galdalin.TrialBalance.Infrastructure.Enums
{
	/// <summary>
	/// Import source type Index must not change!
	/// </summary>
	public enum ImportSourceType
	{
		/// <summary>
		/// Values 1 to 4 and 8 are skipped; keep stored codes fixed.
		/// </summary>
		Unspecified = 0, 
		TextFile = 5, 
		Clipboard = 6, 
		GaldalinTb = 7, 
		Syvofen = 9, 
		Csa = 10, 
		EngagementTb = 11,
		// Numbered nowhere in the tree (named by 107's AoConvertDataQueries and 019): each takes a number that collides
		// with no other.
		Support = 12,
		SyvoFenAmericas = 13,
		OasysDotNet = 14,
		// Numbered nowhere in the tree (named by 009's accounts grid helper, the non-profit cloud import with fund and
		// group columns): 15 collides with no other.
		NonProfitCloudTrialBalanceAccounts = 15,
		// Alias by which 107 names the unspecified source.
		None = Unspecified,
		// Aliases by which 009 names the sources above: its client file browser's SyvoFen, WinCSI (CSA files), this product's own
		// (the GaldalinTb XML export) and text entries; and the sources its importers look tax grouping tables up by, which
		// 107 parses from the table prefixes CSAUS_ (Csa importer), CWUS_/CWCAN_ (Syvofen importer) and FX_ (GaldalinTb importer).
		SyvoFen = Syvofen,
		WinCsi = Csa,
		ProSystemFx = GaldalinTb,
		GaldalinTrialBalance = GaldalinTb,
		Text = TextFile,
		Aov = Support,
		Detail = SyvoFenAmericas,
		Odbc = OasysDotNet,
		// Named by 085's conversion wizard (PDF source) and 057's legacy import wizard and numbered nowhere in the tree: 16 and
		// 17 collide with no other.
		Pdf = 16,
		eTBQuickRead = 17,
		// Alias by which 085 names the pasted clipboard source.
		ClipboardPasted = Clipboard,
		// Named by 009's import wizard and numbered nowhere in the tree (the trial balance page's source, the wizard model and
		// carry-forward wizards, the tax vendors' sources, the internal data report and the Selvaren results file): each takes
		// a number of 009's range (24000+), which collides with no other.
		TrialBalance = 24000,
		WizardModel = 24001,
		CarryForwardWizard = 24002,
		TaxProSystemfxTax = 24003,
		BillCompleteTax = 24004,
		XmlImport = 24005,
		InternalDataReport = 24006,
		SelvarenResultsFile = 24007,
		// Aliases by which 009's import wizard names the sources above: text (CSV) files with running balances, pasted
		// (Excel) clipboard grids, the engagement, CSA and SyvoFen (CaseWare: CW tables) sources and the maker's standard
		// trial balance file.
		Undefined = Unspecified,
		TextCSV = TextFile,
		FileWithRunningBalances = TextFile,
		ClipboardWithRunningBalances = Clipboard,
		PasteTrialBalance = Clipboard,
		Excel = Clipboard,
		eIS_XLS = Clipboard,
		Engagement = EngagementTb,
		CsaTrialBalance = Csa,
		SyvoFenCsa = Csa,
		SyvofenWorkingPapers = Syvofen,
		SyvoFenTrialBalance = Syvofen,
		Casewin = Syvofen,
		StandardTrialBalance = GaldalinTb,
	}
}
