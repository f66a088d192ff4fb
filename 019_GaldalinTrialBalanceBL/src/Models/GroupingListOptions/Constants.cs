/*
 * Holds fixed values for grouping list options: defaults, id, name and sequence limits, data file
 * names with path suffixes, the column names of the select-all result, and single-letter text
 * flags.
 */
namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
	public static class Constants
	{
		public static class CreationYear
		{
			private const int Zero = 0;
			public const int Default = Zero;
		}

		public static class DoNotDeleteFlag
		{
			/// <summary>
			/// Flags are stored as the text "F" or "T", not as booleans. The default, NoDelete, is
			/// "F".
			/// </summary>
			public const string NoDelete = "F";
			public const string YesDelete = "T";
			public const string Default = NoDelete;
		}

		public static class FileSystem
		{
			public const string SharePathSeparator = "\\";
			public const string ImportFileName = "filelist.lst";
			public const string AccessFileName = "GPTemp.mdb";
			/// <summary>
			/// Each suffix puts the backslash separator in front of the file name, so
			/// ImportFileNameSuffix is \filelist.lst and AccessSuffix is \GPTemp.mdb, ready to
			/// append after a directory path.
			/// </summary>
			public const string ImportFileNameSuffix = SharePathSeparator + ImportFileName;
			public const string AccessSuffix = SharePathSeparator + AccessFileName;
			public const string AccountFileName = "Account.tbk";
			public const string AccountClassFileName = "AccountClass.tbk";
			public const string AccountTypeFileName = "AccountType.tbk";
			public const string GroupedaccountFileName = "GroupedAccount.tbk";
			public const string GroupingFileName = "Grouping.tbk";
			public const string GroupingListFileName = "GroupingList.tbk";
			public const string MapAccountGroupingFileName = "MapAccountGrouping.tbk";
			public const string RatioClassFileName = "RatioClass.tbk";
			public const string TrialBalanceFileName = "TrialBalance.tbk";
		}

		public static class Id
		{
			/// <summary>
			/// Id 0 is the consolidated list, and Max caps ids at 99999.
			/// </summary>
			public const int Consolidated = 0;
			public const int Max = 99999;
		}

		public static class Name
		{
			public const int CopyPrefixLength = 8;
			public const string Consolidation = "Consolidation";
			public const int MaxLength = 64;
			public const string New = "<new>";
		}

		public static class SelectAll
		{
			/// <summary>
			/// These are column names of the select-all result table, M3IsSelected among them.
			/// </summary>
			public const string Name = "GrpName";
			public const string Id = "UID";
			public const string TaxEntityNumber = "iTax";
			public const string DoNotDeleteFlag = "bNoDelete";
			public const string VendorTypeId = "VendorTypeID";
			public const string IsSelected = "Selected";
			public const string Sequence = "Sequence";
			public const string M3Status = "iM3Status";
			public const string CreationYear = "iYear";
			public const string M3IsSelected = "M3IsSelected";
		}

		public static class SelectedFlag
		{
			public const string NotSelected = "F";
			public const string Selected = "T";
		}

		public static class Sequence
		{
			public const int Default = 0;
			public const int Max = 10000;
		}

		public static class TaxEntityNumber
		{
			public const int Default = 0;
			/// <summary>
			/// None equals Default, so a tax entity number of 0 means none.
			/// </summary>
			public const int None = Default;
		}
	}
}
