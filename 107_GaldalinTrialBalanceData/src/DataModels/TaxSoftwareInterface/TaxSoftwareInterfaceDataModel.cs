using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Data.DataModels.TaxSoftwareInterface
{
	/// <summary>
	/// TB data model for Tax Software Interface module import file
	/// </summary>
	public class TaxSoftwareInterfaceDataModel
	{
		/// <summary>
		/// Every field here is a plain backing field, and the setters do no checks. Null or empty
		/// values are stored and returned unchanged, so readers must handle them.
		/// </summary>
		private BinderGuid _binderGuid;
		private WorkpaperGuid _workpaperGuid;
		private string _taxProduct;
		/// <summary>
		/// The tax year is kept as text exactly as given. Nothing here checks that it is numeric or
		/// within a valid year range.
		/// </summary>
		private string _taxYear;
		private string _taxReturnID;
		private string _taxSoftware;
		/// <summary>
		/// The view, grouping and column ids are raw strings. They are not checked here against
		/// existing workpaper items.
		/// </summary>
		private string _tbViewId;
		private string _groupingListId;
		private string _columnId;
		/// <summary>
		/// Both link flags are strings rather than booleans, and nothing here converts them.
		/// Writers and readers must agree on the text used for each state.
		/// </summary>
		private string _dynaLinkFlag;
		private string _quikLinkFlag;
		/// <summary>
		/// Engagement binder guid
		/// </summary>
		public BinderGuid BinderGuid { get => _binderGuid; set => _binderGuid = value; }
		/// <summary>
		/// Trial balance workpaper guid
		/// </summary>
		public WorkpaperGuid WorkpaperGuid { get => _workpaperGuid; set => _workpaperGuid = value; }
		/// <summary>
		/// Tax product name from tax software
		/// </summary>
		public string TaxProduct { get => _taxProduct; set => _taxProduct = value; }
		/// <summary>
		/// Tax year from tax software
		/// </summary>
		public string TaxYear { get => _taxYear; set => _taxYear = value; }
		/// <summary>
		/// Tax return reference ID from tax software
		/// </summary>
		public string TaxReturnId { get => _taxReturnID; set => _taxReturnID = value; }
		/// <summary>
		/// Tax software package name (enum)
		/// </summary>
		public string TaxSoftware { get => _taxSoftware; set => _taxSoftware = value; }
		/// <summary>
		/// Trial balance workpaper view Id
		/// </summary>
		public string TbViewId { get => _tbViewId; set => _tbViewId = value; }
		/// <summary>
		/// Trial balance workpaper group list Id
		/// </summary>
		public string GroupingListId { get => _groupingListId; set => _groupingListId = value; }
		/// <summary>
		/// Trial balance workpaper column layout Id
		/// </summary>
		public string ColumnId { get => _columnId; set => _columnId = value; }
		/// <summary>
		/// Dyna-Link Flag
		/// </summary>
		public string DynaLinkFlag { get => _dynaLinkFlag; set => _dynaLinkFlag = value; }
		/// <summary>
		/// Quik-Link Flag
		/// </summary>
		public string QuikLinkFlag { get => _quikLinkFlag; set => _quikLinkFlag = value; }
	}
}

namespace Galdalin.TrialBalance.Data.DataModels.Aoptx
{
	/// <summary>
	/// TB data model for account data to be exported from Tax Software interface module import file
	/// </summary>
	public class AoptxAccountClassDataModel
	{
		/// <summary>
		/// Uid is 0 until it is set. Nothing here stops two entries from sharing the same code.
		/// </summary>
		private int _uid;
		private string _abbrev;
		private string _name;
		/// <summary>
		/// Type is stored as free text. Nothing here checks it against a known set of prefixes.
		/// </summary>
		private string _type;
		/// <summary>
		/// Account code for the import file
		/// </summary>
		public int Uid { get => _uid; set => _uid = value; }
		/// <summary>
		/// Abbreviation for the import file
		/// </summary>
		public string Abbrev { get => _abbrev; set => _abbrev = value; }
		/// <summary>
		/// Name for the import file
		/// </summary>
		public string Name { get => _name; set => _name = value; }
		/// <summary>
		/// Account prefix used to derive Current Year balance
		/// </summary>
		public string Type { get => _type; set => _type = value; }
	}
}
