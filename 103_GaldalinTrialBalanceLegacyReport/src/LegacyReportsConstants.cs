namespace Galdalin.TrialBalance.LegacyReports
{
	///<summary>
	///  This is a static class that includes all Legacy Reports Constants.
	///</summary>
	public static class LegacyReportsConstants
	{
	    public const int con_iCurrentTBVersion = 40;
        // ReSharper disable once UnusedMember.Global
		internal const int con_NumberOfTBSheets = 5;
		internal const int con_BaseRowofPivotTable = 10;
		internal const string con_HiddenPivotTableName = "PivotTable1";
		// ReSharper disable once UnusedMember.Global
		internal const int con_ColPEforWURPT = 4;
		// ReSharper disable once UnusedMember.Global
		internal const int con_ColPEforJERPT = 3;
		// ReSharper disable once UnusedMember.Global
		internal const int con_RowPBforGLRPT = 3;
		// ReSharper disable once UnusedMember.Global
		internal const int con_RowPEforGLRPT = 4;
		/// <summary>
		/// These three constants hold the same text, so editing one does not change the others.
		/// </summary>
		internal const string TB_Tool_CPYTD = "CP/YTD";
		internal const string TB_Tool_CPYTDTXT = "CP/YTD";
		internal const string TB_Tool_CPYTDTip = "CP/YTD";
		/// <summary>
		/// Same value as DbColumnType.VarianceColumnType; change both together so the two stay
		/// equal.
		/// </summary>
		internal const int con_iCOLUMNTYPE_VARIANCE = 4;

		public const string con_Account = "Account";
		public const string con_Description = "Description";
		/// <summary>
		/// Holds the same text as con_TRIALBALANCEAccDetailName.
		/// </summary>
		internal const string con_ACCOUNT_DETAIL = "Account Detail";
		// ReSharper disable once UnusedMember.Global
		internal const string CONTENT_TYPE_EXCEL = "7";
		/// <summary>
		/// The -1 stays apart from the 0 of con_EPACEWP.
		/// </summary>
		internal const int con_NONEPACE = -1;
		internal const int con_EPACEWP = 0;
		internal const string con_TRIALBALANCEAccDetailName = "Account Detail";
		public const bool con_DefaultTBHeaderBold = true;
		internal const int WPNAME_SIZE = 64;
		internal const int INDEX_SIZE = 8;
		internal const string con_Sheet1 = "Sheet1";
	}
}
