/*
 * Defines the names of the custom document properties that record a trial balance import, and the
 * string flags stored in some of them. Keys holds the property names and Values holds the accepted
 * flag values.
 */
#region using

using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;

#endregion

namespace Galdalin.TrialBalance.BL.Diagnostics
{
	public class ImportTrialBalance
	{
		public ImportTrialBalance()
		{
		}

		/// <summary>
		/// The source client, binder, workpaper, trial balance and period-column values are stored
		/// under these names, along with the import mode, import date and log display setting.
		/// </summary>
		public class Keys
		{
			public const string SourceClientGuid = "ImportTB_ClientGUID";
			public const string SourceBinderGuid = "ImportTB_BinderGUID";
			public const string SourceTrialBalanceWorkpaperGuid = "ImportTB_TB";
			public const string SourceTrialBalanceGuid = "ImportTB_TBGUID";
			public const string ImportCurrentPeriodColumn = "ImportTB_SelectCPB";
			public const string SourceCurrentPeriodColumnName = "ImportTB_CPB";
			public const string SourceCurrentPeriodColumnId = "ImportTB_CPBUID";
			public const string ImportPriorPeriodColumn = "ImportTB_SelectPPB";
			public const string SourcePriorPeriodColumnName = "ImportTB_PPB";
			public const string SourcePriorPeriodColumnId = "ImportTB_PPBUID";
			public const string AppendOverwrite = "ImportTB_Append_Overwrite";
			public const string ImportDate = "ImportTB_ImportDate";
			public const string DisplayLog = "ImportTB_DisplayLOG";
		}

		/// <summary>
		/// Flags are stored as strings, so readers compare them textually against these values
		/// rather than parsing them as numbers.
		/// </summary>
		public class Values
		{
			public const string ImportCurrentPeriodColumnYes = "1";

			public const string ImportPriorPeriodBalanceYesValue = "1";

			/// <summary>
			/// Append and Overwrite share one property, AppendOverwrite, which stores "1" or "0".
			/// </summary>
			public const string Append = "1";
			public const string Overwrite = "0";
		}
	}
}
