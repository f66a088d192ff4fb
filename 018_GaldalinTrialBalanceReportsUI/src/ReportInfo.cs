/*
 * Holds the settings of one trial balance report or trial balance view workpaper and converts them
 * to and from XML parameter blocks. GetXML first picks a definition name through
 * GetReportDefinitionName. It then expands the group choice into one properties element per
 * workpaper, giving each a unique name through SetReportName. It fills in fund rows from
 * ReportsDAL and hands column building to UserColumn. SetXML does the reverse: it reads
 * commonSettings and then the parameters in document order into ReportGroup, ReportFunds,
 * ReportSettings and ReportFormatColumns. Some parameters rely on values that earlier ones have
 * already set, so the element order GetXML writes is part of the contract.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Engine.Data;
using Galdalin.TrialBalance.Reports.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Galdalin.TrialBalance.Reports.UI
{
	/// <summary>
	/// The PostSharp Log aspect adds logging to this class. The state lives in four settings
	/// objects plus BinderID and _lfrGuid. GetXML and SetXML must stay symmetric, because every
	/// parameter or setting name written by one is matched by the other after Trim().ToUpper().
	/// </summary>
	[Log]
	public class ReportInfo
	{
		/// <summary>
		/// Builds a report with no workpaper type (NA) and fresh, empty settings objects. Callers
		/// fill these in directly or through SetXML before calling GetXML.
		/// </summary>
		public ReportInfo(string bid, string lfrGuid)
		{
			BinderID = bid;
			_lfrGuid = lfrGuid;
			EditMode = false;
			ReportGroup = new GroupsInfo();
			ReportFunds = new FundsInfo();
			ReportSettings = new SettingsInfo();
			ReportFormatColumns = new FormatColumnsInfo();
			WorkpaperType = WorkpaperTypeInFund.NA;
		}

		/// <summary>
		/// Used for trial balance views. When wpType is TrialBalanceView, GetReportDefinitionName
		/// returns tbViewDefName unchanged instead of deriving a name from the group and fund
		/// settings.
		/// </summary>
		public ReportInfo(string bid, string lfrGuid, string tbViewDefName, WorkpaperTypeInFund wpType)
		{
			BinderID = bid;
			_lfrGuid = lfrGuid;
			EditMode = false;
			ReportGroup = new GroupsInfo();
			ReportFunds = new FundsInfo();
			ReportSettings = new SettingsInfo();
			ReportFormatColumns = new FormatColumnsInfo();
			WorkpaperType = wpType;
			ReportDefinitionName = tbViewDefName;
		}

		/// <summary>
		/// Same as the first constructor but with an explicit workpaper type. ReportDefinitionName
		/// stays null, so a TrialBalanceView built this way yields a null definition name.
		/// </summary>
		public ReportInfo(string bid, string lfrGuid, WorkpaperTypeInFund wpType)
		{
			BinderID = bid;
			_lfrGuid = lfrGuid;
			EditMode = false;
			ReportGroup = new GroupsInfo();
			ReportFunds = new FundsInfo();
			ReportSettings = new SettingsInfo();
			ReportFormatColumns = new FormatColumnsInfo();
			WorkpaperType = wpType;
		}

		public string BinderID { get; set; }

		/// <summary>
		/// Passed with BinderID to every LocalAdminDAL call and written as the lfrguid parameter.
		/// SetXML has no case for lfrguid, so this value comes only from the constructor.
		/// </summary>
		private string _lfrGuid { get; set; }
		private string _globalGuid { get; set; }

		/// <summary>
		/// Chooses between the plain definition names and the fund-aware ones in
		/// GetReportDefinitionName. It is neither written to nor read from XML here.
		/// </summary>
		public bool IsFundTB { get; set; }

		/// <summary>
		/// When true, a detail report (SummaryType 3) that does not combine groups produces a
		/// single 'OTHERS' workpaper instead of one workpaper per first-level index.
		/// </summary>
		public bool EditMode { get; set; }

		public GroupsInfo ReportGroup { get; set; }

		public FundsInfo ReportFunds { get; set; }

		public SettingsInfo ReportSettings { get; set; }

		public FormatColumnsInfo ReportFormatColumns { get; set; }

		public string ReportDefinitionName { get; set; }

		/// <summary>
		/// Assigned by GetXML from the UserColumn builder's return value. It keeps its previous
		/// value when DisplayFunds is neither 1 nor 2.
		/// </summary>
		public int ReportColumnCount { get; set; }

		/// <summary>
		/// Separate from ReportGroup.TrialBalanceIntID. GetXML passes this one only to
		/// CreateFundsUserColumnsForView; every other query uses ReportGroup's value.
		/// </summary>
		public long TrialBalanceIntID { get; set; }

		public readonly char[] invalidChars = new char[] { ':', '\\', '/', '?', '*', '[', ']' };

		/// <summary>
		/// The constants below are both the values GetReportDefinitionName returns and the labels
		/// SetXML's RPTDEFNNAME switch matches after Trim().ToUpper(), so they must stay upper
		/// case. The text distinguishes classified or unclassified, group, subgroup or detail, by
		/// fund, and in column.
		/// </summary>
		private const string RPT_C_G = "TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP";

		private const string RPT_C_SG = "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP";

		private const string RPT_C_D = "TRIAL BALANCE CLASSIFIED DETAIL";

		private const string RPT_U_G = "TRIAL BALANCE UNCLASSIFIED SUMMARY BY GROUP";

		private const string RPT_U_SG = "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP";

		private const string RPT_U_D = "TRIAL BALANCE UNCLASSIFIED DETAIL";

		/// <summary>
		/// Every constructor overwrites this initial NA. It is compared against TrialBalanceView
		/// throughout GetXML and passed as a string to CommonFunctions.IsReport.
		/// </summary>
		public WorkpaperTypeInFund WorkpaperType = WorkpaperTypeInFund.NA;

		private const string RPT_C_D_F = "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND";

		private const string RPT_C_G_F = "TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP BY FUND";

		private const string RPT_C_SG_F = "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND";

		private const string RPT_U_G_F = "TRIAL BALANCE UNCLASSIFIED SUMMARY BY GROUP BY FUND";

		private const string RPT_U_SG_F = "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP BY FUND";

		private const string RPT_U_D_F = "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND";

		private const string RPT_U_D_F_C = "TRIAL BALANCE UNCLASSIFIED DETAIL BY FUND IN COLUMN";

		private const string RPT_U_G_F_C = "TRIAL BALANCE UNCLASSIFIED SUMMARY BY GROUP BY FUND IN COLUMN";

		private const string RPT_U_SG_F_C = "TRIAL BALANCE UNCLASSIFIED SUMMARY BY SUBGROUP BY FUND IN COLUMN";

		private const string RPT_C_D_F_C = "TRIAL BALANCE CLASSIFIED DETAIL FOR FUND IN COLUMN";

		private const string RPT_C_G_F_C = "TRIAL BALANCE CLASSIFIED SUMMARY BY GROUP BY FUND IN COLUMN";

		private const string RPT_C_SG_F_C = "TRIAL BALANCE CLASSIFIED SUMMARY BY SUBGROUP BY FUND IN COLUMN";

		/// <summary>
		/// Derives the name from IsFundTB, ReportFunds.DisplayFunds, whether any fund is chosen,
		/// ReportGroup.SummaryType (1 group, 2 subgroup, 3 detail) and Classified. Example:
		/// IsFundTB true, DisplayFunds 2, ListFunds holding one id, SummaryType 2 and Classified
		/// Unchecked gives RPT_U_SG_F_C. The same settings with DisplayFunds 1 give RPT_U_SG_F.
		/// </summary>
		public string GetReportDefinitionName()
		{
			try
			{
				// Trial balance views return the caller-supplied name; none of the group or fund
				// settings below are consulted.
				if (WorkpaperType == WorkpaperTypeInFund.TrialBalanceView)
				{
					return ReportDefinitionName;
				}

				// Non-fund trial balances ignore ReportFunds entirely and choose only between the
				// six plain names.
				if (!IsFundTB)
				{
					if (ReportGroup.SummaryType == 1)
					{
						return ReportGroup.Classified == CheckState.Checked ? RPT_C_G : RPT_U_G;
					}

					if (ReportGroup.SummaryType == 2)
					{
						return ReportGroup.Classified == CheckState.Checked ? RPT_C_SG : RPT_U_SG;
					}

					if (ReportGroup.SummaryType == 3)
					{
						return ReportGroup.Classified == CheckState.Checked ? RPT_C_D : RPT_U_D;
					}
				}
				else if (ReportFunds.DisplayFunds == 2
						 && (ReportFunds.ListFunds.Count > 0 || !String.IsNullOrEmpty(ReportFunds.SelectedTreeViewData)))
				{
					// Reached for a fund trial balance whose DisplayFunds is 2 and that has at
					// least one listed fund or non-empty tree view data. The IN COLUMN names apply
					// here.
					if (ReportGroup.SummaryType == 1)
					{
						return ReportGroup.Classified == CheckState.Checked
							? RPT_C_G_F_C
							: RPT_U_G_F_C;
					}

					if (ReportGroup.SummaryType == 2)
					{
						return ReportGroup.Classified == CheckState.Checked
							? RPT_C_SG_F_C
							: RPT_U_SG_F_C;
					}

					if (ReportGroup.SummaryType == 3)
					{
						return ReportGroup.Classified == CheckState.Checked
							? RPT_C_D_F_C
							: RPT_U_D_F_C;
					}
				}
				else if (ReportFunds.DisplayFunds == 1
						 && (ReportFunds.ListFunds.Count > 0 || !String.IsNullOrEmpty(ReportFunds.SelectedTreeViewData)))
				{
					// DisplayFunds 1 with at least one listed fund or tree selection uses the BY
					// FUND / FOR FUND names.
					if (ReportGroup.SummaryType == 1)
					{
						return ReportGroup.Classified == CheckState.Checked ? RPT_C_G_F : RPT_U_G_F;
					}

					if (ReportGroup.SummaryType == 2)
					{
						return ReportGroup.Classified == CheckState.Checked
							? RPT_C_SG_F
							: RPT_U_SG_F;
					}

					if (ReportGroup.SummaryType == 3)
					{
						return ReportGroup.Classified == CheckState.Checked ? RPT_C_D_F : RPT_U_D_F;
					}
				}
				else if (ReportFunds.DisplayFunds == 1)
				{
					// DisplayFunds 1 with no funds and no tree data falls back to the same plain
					// names a non-fund trial balance gets.
					if (ReportGroup.SummaryType == 1)
					{
						return ReportGroup.Classified == CheckState.Checked ? RPT_C_G : RPT_U_G;
					}

					if (ReportGroup.SummaryType == 2)
					{
						return ReportGroup.Classified == CheckState.Checked ? RPT_C_SG : RPT_U_SG;
					}

					if (ReportGroup.SummaryType == 3)
					{
						return ReportGroup.Classified == CheckState.Checked ? RPT_C_D : RPT_U_D;
					}
				}
				// Empty when SummaryType is outside 1–3, or when a fund trial balance has
				// DisplayFunds 2 with nothing selected, or has any DisplayFunds value other than 1
				// or 2.
				return String.Empty;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		/// <summary>
		/// Returns one properties element per workpaper to create. Each element carries a
		/// parameters block (identifiers, groups, funds, user columns) and a commonSettings block
		/// of boolean options. isLegacyReport keeps the plain group name instead of prefixing the
		/// group index. Exceptions are logged by both the inner and the outer catch and then
		/// rethrown.
		/// </summary>
		public List<XElement> GetXML(bool isLegacyReport = false)
		{
			try
			{
				List<XElement> lstProperties = new List<XElement>();
				List<string> lstGroups = null;

				// Computed once before the loop, so every workpaper in the batch shares the same
				// definition name and the same column builders see it.
				string reportDefname = GetReportDefinitionName();
				try
				{
					var sqlDAL = new LocalAdminDAL();
					sqlDAL.Connect();
					sqlDAL.GetWorkpaperNames(BinderID, _lfrGuid);
					sqlDAL.dbClose();

					// journalEntryTypeIntIds is read once and reused by every UserColumn call in
					// the loop. dal is closed here and reconnected inside each iteration.
					var dal = new ReportsDAL();
					dal.Connect();
					List<int> journalEntryTypeIntIds = dal.GetJournalEntryTypeIDs(ReportGroup.TrialBalanceIntID);
					dal.dbClose();

					// Group and subgroup summaries always produce a single workpaper covering all
					// groups.
					if (ReportGroup.SummaryType == 1)
					{
						lstGroups = new List<string>();
						lstGroups.Add("ALL");
					}
					else if (ReportGroup.SummaryType == 2)
					{

						lstGroups = new List<string>();
						lstGroups.Add("ALL");
					}
					else if (ReportGroup.SummaryType == 3)
					{

						// For detail reports, combined groups give one 'ALL' workpaper, edit mode
						// gives one 'OTHERS' workpaper, and otherwise there is one workpaper per
						// first-level index.
						if (ReportGroup.CombineGroups == CheckState.Checked)
						{
							lstGroups = new List<string>();
							lstGroups.Add("ALL");
						}
						else
						{
							if (EditMode)
							{
								lstGroups = new List<string>();
								lstGroups.Add("OTHERS");
							}
							else
							{
								// GetRange over the full count yields a new list, so later changes
								// to ReportGroup.ListFirstLevelIndex do not affect this loop.
								// SummaryType must be 1, 2 or 3 here; otherwise lstGroups stays
								// null and the foreach throws.
								lstGroups = ReportGroup.ListFirstLevelIndex.GetRange(0, ReportGroup.ListFirstLevelIndex.Count);
							}
						}
					}

					foreach (string group in lstGroups)
					{
						XElement reportProperties = new XElement("properties");
						XElement reportParams = new XElement("parameters");
						XElement reportCommonSettings = new XElement("commonSettings");


						string wpName = null;

						if (CommonFunctions.IsReport(WorkpaperType.ToString()))
						{
							// A per-group workpaper puts the group index in front of the name:
							// group 'A100' with name 'Cash' gives 'A100 Cash'. 'ALL' groups and
							// legacy reports keep the plain name.
							wpName = group == "ALL" || isLegacyReport ? ReportGroup.Name : group + " " + ReportGroup.Name;
							// SetReportName appends a number when the binder already has a
							// workpaper with this name and index.
							wpName = SetReportName(wpName, ReportGroup.Index);
						}
						else if (WorkpaperType == WorkpaperTypeInFund.TrialBalanceView)
						{
							wpName = "Trial Balance View Workpaper";
							wpName = SetReportName(wpName, ReportGroup.Index);
						}

						// Every parameter is tagged type string whatever its value. XAttribute
						// formats numbers and bools with XmlConvert, so bools become lowercase
						// 'true' or 'false'.
						reportProperties.Add(new XAttribute("type", WorkpaperType.ToString()));
						reportProperties.Add(reportParams);
						reportProperties.Add(reportCommonSettings);

						reportParams.Add(
							new XElement("parameter",
										 new XAttribute("type", "string"),
										 new XAttribute("name", "FundLayout"),
										 new XAttribute("value", ReportFunds.DisplayFunds)
							)
						);

						reportParams.Add(
							new XElement("parameter",
										 new XAttribute("type", "string"),
										 new XAttribute("name", "wpguid"),
										 new XAttribute("value", ReportGroup.WBGuid)
							)
						);

						reportParams.Add(
							new XElement("parameter",
										 new XAttribute("type", "string"),
										 new XAttribute("name", "tbguid"),
										 new XAttribute("value", ReportGroup.TBGuid)
							)
						);
						reportParams.Add(
							new XElement("parameter",
										 new XAttribute("type", "string"),
										 new XAttribute("name", "tbIntID"),
										 new XAttribute("value", ReportGroup.TrialBalanceIntID)
							)
						);

						reportParams.Add(
							new XElement("parameter",
								new XAttribute("type", "string"),
								new XAttribute("name", "tbTypeID"),
								new XAttribute("value", ReportGroup.TrialBalanceTypeIntID)
							)
						);

						reportParams.Add(
							new XElement("parameter",
										 new XAttribute("type", "string"),
										 new XAttribute("name", "bguid"),
										 new XAttribute("value", BinderID)
							)
						);
						reportParams.Add(
							new XElement("parameter",
									new XAttribute("type", "string"),
									new XAttribute("name", "lfrguid"),
									new XAttribute("value", _lfrGuid)
							)
						);

						reportParams.Add(
							new XElement("parameter",
										 new XAttribute("type", "string"),
										 new XAttribute("name", "columnviewid"),
										 new XAttribute("value", ReportFormatColumns.ViewIntID)
							)
						);

						reportParams.Add(
							new XElement("parameter",
										 new XAttribute("type", "string"),
										 new XAttribute("name", "groupinglistintid"),
										 new XAttribute("value", ReportGroup.GroupingListIntID)
							)
						);

						// SetXML's RPTDEFNNAME case derives SummaryType, IncludeGroup and
						// Classified from this name. Because includegroup and summarytype are
						// written after it, their values overwrite those when the block is read
						// back in order.
						reportParams.Add(
							new XElement("parameter",
										 new XAttribute("type", "string"),
										 new XAttribute("name", "rptdefnname"),
										 new XAttribute("value", reportDefname)
							)
						);

						reportParams.Add(
							new XElement("parameter",
										 new XAttribute("type", "string"),
										 new XAttribute("name", "wpName"),
										 new XAttribute("value", wpName)
							)
						);

						reportParams.Add(
							new XElement("parameter",
										 new XAttribute("type", "string"),
										 new XAttribute("name", "tabGuid"),
										 new XAttribute("value", ReportGroup.Location)
							)
						);

						// '<Various>' is stored as an empty index, the same substitution
						// SetReportName makes when it calls IsWorkpaperUnique.
						reportParams.Add(
							new XElement("parameter",
										 new XAttribute("type", "string"),
										 new XAttribute("name", "wpIndex"),
										 new XAttribute("value", ReportGroup.Index == "<Various>" ? String.Empty : ReportGroup.Index)
							)
						);

						reportParams.Add(
							new XElement("parameter",
									new XAttribute("type", "string"),
									new XAttribute("name", "tbglobalguid"),
									new XAttribute("value", ReportGroup.EETBGuid)
							)
						);

						reportParams.Add(
							new XElement("parameter",
										 new XAttribute("type", "string"),
										 new XAttribute("name", "combinegroup"),
										 new XAttribute("value", (ReportGroup.CombineGroups == CheckState.Checked).ToString())));

						reportParams.Add(
							new XElement("parameter",
										 new XAttribute("type", "string"),
										 new XAttribute("name", "includegroup"),
										 new XAttribute("value", ReportGroup.IncludeGroup.ToString())));

						reportParams.Add(
							new XElement("parameter",
										 new XAttribute("type", "string"),
										 new XAttribute("name", "summarytype"),
										 new XAttribute("value", ReportGroup.SummaryType.ToString())));

						// The 'ALL' workpaper records whether every group is wanted or lists the
						// chosen ones. SetXML's GROUPS case compares 'all' case-insensitively with
						// 'True', so both 'true' and bool.ToString() output match.
						if (group == "ALL")
						{
							XElement paramGroups = null;
							// Views always request all groups. Reports request them only when
							// IncludeGroup is 2, and SetXML then reloads every group from the
							// database.
							if (WorkpaperType == WorkpaperTypeInFund.TrialBalanceView)
							{
								paramGroups = new XElement("parameter",
														   new XAttribute("type", "list"),
														   new XAttribute("name", "Groups"),
														   new XAttribute("all", "true"));
							}
							else
							{
								paramGroups = new XElement("parameter",
														   new XAttribute("type", "list"),
														   new XAttribute("name", "Groups"),
														   new XAttribute("all",
																		 (ReportGroup.IncludeGroup == 2).ToString()));
							}

							// IncludeGroup 1 writes each first-level index as a selection; SetXML
							// reads these back when 'all' is not 'true'.
							if (ReportGroup.IncludeGroup == 1)
							{
								foreach (string group1 in ReportGroup.ListFirstLevelIndex)
								{
									paramGroups.Add(
										new XElement("selection",
													 new XAttribute("value", group1)));
								}
							}

							reportParams.Add(paramGroups);
						}
						else if (group == "OTHERS")
						{
							// This block carries an 'OTHERS' attribute instead of 'all'. SetXML
							// checks only 'all', so on reading it falls through to the selection
							// elements.
							XElement paramGroups = null;
							if (WorkpaperType == WorkpaperTypeInFund.TrialBalanceView)
							{
								paramGroups = new XElement("parameter",
														   new XAttribute("type", "list"),
														   new XAttribute("name", "Groups"),
														   new XAttribute("OTHERS", "true"));
							}
							else
							{
								paramGroups = new XElement("parameter",
														   new XAttribute("type", "list"),
														   new XAttribute("name", "Groups"),
														   new XAttribute("OTHERS",
																		 (ReportGroup.IncludeGroup == 2).ToString()));
							}

							if (ReportGroup.IncludeGroup == 1)
							{
								foreach (string group1 in ReportGroup.ListFirstLevelIndex)
								{
									paramGroups.Add(
										new XElement("selection",
													 new XAttribute("value", group1)));
								}
							}

							reportParams.Add(paramGroups);
						}
						else
						{

							// A single named group becomes a Groups list with exactly one
							// selection.
							var paramGroups = new XElement("parameter",
														   new XAttribute("type", "list"),
														   new XAttribute("name", "Groups")
								);
							paramGroups.Add(
								new XElement("selection",
											 new XAttribute("value", group)));

							reportParams.Add(paramGroups);
						}

						// Views ask GetFundNoneDetails for fund-column data and reports do not.
						// The same flag affects nothing else below.
						bool hasFundColumns = false;
						if (WorkpaperType == WorkpaperTypeInFund.TrialBalanceView)
						{
							hasFundColumns = true;
						}

						// SelectedTreeViewData is stored as an attribute here and read back from
						// that attribute further down for views.
						XElement paramFunds = new XElement("parameter",
														   new XAttribute("type", "list"),
														   new XAttribute("name", "Funds"),
														   new XAttribute("FundLevel", ReportFunds.DisplayFundLevel),
														   new XAttribute("FundIndex", ReportFunds.DisplayFundIndex),
														   new XAttribute("SelectedTreeViewData", ReportFunds.SelectedTreeViewData));

						// Reconnected for every iteration and closed after the fund queries, then
						// opened again for the DisplayFunds 2 column work.
						dal.Connect();

						// Row order matters to the fund column builders. For DisplayFunds 2 the
						// first 'none' row, if there is one, comes first, followed by every fund
						// row in query order.
						List<DataRow> lstDrDetails = new List<DataRow>();

						if (ReportFunds.DisplayFunds == 2)
						{
							DataTable dtNoneDetails = dal.GetFundNoneDetails(ReportGroup.TrialBalanceIntID, hasFundColumns);
							if (dtNoneDetails.Rows.Count > 0)
							{
								lstDrDetails.Add(dtNoneDetails.Rows[0]);
							}
						}

						DataTable dtFundDetails = null;

						if (WorkpaperType != WorkpaperTypeInFund.TrialBalanceView)
						{
							dtFundDetails = dal.GetFundAllDetails(ReportGroup.TrialBalanceIntID,
																  ReportFunds.ListFunds);
						}
						else
						{
							string FundTypeParam = string.Empty;
							string FundSubTypeParam = string.Empty;
							string FundsParam = string.Empty;

							string temp = paramFunds.Attribute("SelectedTreeViewData").Value;

							// The check is case-insensitive through ToUpper, so 'All' or 'all'
							// loads every fund, passing the hide-empty-fund and hide-empty-total
							// options to the query.
							if (temp.ToUpper() == "ALL")
							{
								dtFundDetails = dal.GetFundForViewRefreshAll(ReportGroup.TrialBalanceIntID, ReportFunds.HideFundsWithNoAccount == CheckState.Checked, ReportFunds.HideTotalColumnsWithNoAccount == CheckState.Checked);
							}
							else
							{
								// Any other value is a comma-separated tree selection, which
								// UserColumn turns into separate fund type, sub type and fund
								// filter strings.
								string[] f = temp.Split(',');
								FundTypeParam = UserColumn.GetFundTypeParamInString(f);
								FundSubTypeParam = UserColumn.GetSubFundParamInString(f);
								FundsParam = UserColumn.GetFundParamInString(f);

								dtFundDetails = dal.GetFundAllDetailsForTBView(ReportGroup.TrialBalanceIntID, FundTypeParam, FundSubTypeParam, FundsParam, ReportFunds.HideFundsWithNoAccount == CheckState.Checked, ReportFunds.HideTotalColumnsWithNoAccount == CheckState.Checked);
							}
						}

						if (dtFundDetails != null && dtFundDetails.Rows.Count > 0)
						{
							foreach (DataRow dr in dtFundDetails.Rows)
							{
								// The name is FundCharID and Description joined by ':' — 'G01' and
								// 'General' give 'G01:General'. It is empty when FundCharID is
								// empty. Each row is also appended to lstDrDetails.
								paramFunds.Add(
									new XElement("selection",
												 new XAttribute("value", dr["FundIntID"]),
												new XAttribute("name",
															   !String.IsNullOrEmpty(dr["FundCharID"].ToString()) ? (dr["FundCharID"]?.ToString() + ":" + dr["Description"]?.ToString()) : String.Empty),
												 new XAttribute("fundtypeintid", dr["FundTypeIndex"]),
												 new XAttribute("fundsubtypeintid", dr["FundSubTypeIndex"]),
												 new XAttribute("fundsubtypeid", dr["FundSubTypeIntID"]),
												 new XAttribute("fundtypeid", dr["FundTypeIntID"])));
								lstDrDetails.Add(dr);


							}
						}
						dal.dbClose();

						reportParams.Add(paramFunds);

						XElement userColumns = new XElement("parameter",
															new XAttribute("type", "list"),
															new XAttribute("name", "usercolumns")
							);
						XElement selectedBalanceTypeList = null;

						// DisplayFunds 1 builds ordinary columns and 2 builds fund columns. Any
						// other value leaves usercolumns empty and ReportColumnCount unchanged.
						if (ReportFunds.DisplayFunds == 1)
						{
							ReportColumnCount = UserColumn.CreateUserColumns(this,
																			 WorkpaperType,
																			 reportDefname,
																			 userColumns,
																			 journalEntryTypeIntIds,
																			 BinderID);
						}
						else if (ReportFunds.DisplayFunds == 2)
						{
							dal.Connect();
							SelectedColumnInfo columnInfo = null;
							if (WorkpaperType == WorkpaperTypeInFund.TrialBalanceView)
							{
								// Only the first row whose BalanceTypePeriodMappingIntID equals
								// ReportFunds.BalanceType is used; with no match, columnInfo stays
								// null.
								DataTable dtBalanceType = dal.GetbalanceTypes(ReportGroup.TrialBalanceIntID, ReportFunds.PeriodId);
								foreach (DataRow balanceTypeRow in dtBalanceType.Rows)
								{
									if (ReportFunds.BalanceType == Convert.ToInt16(balanceTypeRow["BalanceTypePeriodMappingIntID"]))
									{
										columnInfo = new SelectedColumnInfo
										{
											Abbrev = balanceTypeRow["Abbreviation"].ToString(),
											Name = balanceTypeRow["Abbreviation"].ToString(),
											BalanceTypePeriodMappingIntID = Convert.ToInt16(balanceTypeRow["BalanceTypePeriodMappingIntID"]),
											BalanceTypeIntID = Convert.ToInt16(balanceTypeRow["BalanceTypeIntID"]),
											PriorPeriodNo = Convert.ToInt16(ReportFunds.PeriodId.ToString()),
										};
										break;
									}
								}
							}

							// The two fund summary views use the view builder with the column
							// chosen above. Every other fund layout uses CreateFundsUserColumns
							// and also gets a selectedbalancetypelist.
							if (WorkpaperType == WorkpaperTypeInFund.TrialBalanceView && (reportDefname == "FUND SUB GROUP SUMMARY VIEW" || reportDefname == "FUND GROUP SUMMARY VIEW"))
							{
								ReportColumnCount = UserColumn.CreateFundsUserColumnsForView(TrialBalanceIntID,
															 (WorkpaperTypeInFund)ReportGroup.TrialBalanceTypeIntID,
																									 lstDrDetails,
																									 userColumns,
																									 columnInfo,
																									 ReportFunds,
																									 BinderID);
							}
							else
							{
								ReportColumnCount = UserColumn.CreateFundsUserColumns(this,
																					  lstDrDetails,
																					  userColumns,
																					  journalEntryTypeIntIds,
																					  ReportSettings.ShowWPRef == CheckState.Checked,
																					  WorkpaperType,
																					  reportDefname,
																					  BinderID);

								// Written after usercolumns, which SetXML relies on: it uses this
								// list only when usercolumns left no selected columns.
								selectedBalanceTypeList = new XElement("parameter",
																	   new XAttribute("type", "list"),
																	   new XAttribute("name", "selectedbalancetypelist")
									);
								UserColumn.CreateSelectedBalanceTypeColumns(this, selectedBalanceTypeList);
							}

							dal.dbClose();
						}

						reportParams.Add(userColumns);
						if (selectedBalanceTypeList != null)
						{
							reportParams.Add(selectedBalanceTypeList);
						}

						XElement balanceTypeFund = null;
						XElement isFundSelected = null;

						// The parameter name 'balancyTypeFund' must match SetXML's BALANCYTYPEFUND
						// case after upper-casing, so its spelling cannot change on one side only.
						if (WorkpaperType == WorkpaperTypeInFund.TrialBalanceView)
						{
							balanceTypeFund = new XElement("parameter",
														   new XAttribute("type", "string"),
														   new XAttribute("name", "balancyTypeFund"),
														   new XAttribute("BalanceTypeId", ReportFunds.BalanceType),
														   new XAttribute("PeriodId", ReportFunds.PeriodId));
							reportParams.Add(balanceTypeFund);

							isFundSelected = new XElement("parameter",
														   new XAttribute("type", "string"),
														   new XAttribute("name", "isFundSelected"),
														   new XAttribute("fundsSelected", ReportFunds.fundsSelected));
							reportParams.Add(isFundSelected);
						}



						// Each setting stores a CheckState as a boolean. SetXML turns it back into
						// Checked or Unchecked through Convert.ToBoolean.
						reportCommonSettings.Add(new XElement("setting",
															  new XAttribute("name", "HideEmptyGroupsandSubGroups"),
															  new XAttribute("value", (ReportSettings.HideEmpty == CheckState.Checked))));

						reportCommonSettings.Add(new XElement("setting",
															  new XAttribute("name", "HideZeroAccountBalance"),
															  new XAttribute("value", (ReportSettings.HideAccounts == CheckState.Checked))));

						reportCommonSettings.Add(new XElement("setting",
															  new XAttribute("name", "ShowWPRefColumns"),
															  new XAttribute("value", (ReportSettings.ShowWPRef == CheckState.Checked))));

						reportCommonSettings.Add(new XElement("setting",
															  new XAttribute("name", "PrintAsBlackAndWhite"),
															  new XAttribute("value", (ReportSettings.PrintBW == CheckState.Checked))));


						// ShowJEDetails is written with an empty value, and SetXML has no case for
						// it, so this value is never parsed.
						reportCommonSettings.Add(new XElement("setting",
															  new XAttribute("name", "ShowJEDetails"),
															  new XAttribute("value", String.Empty)));


						reportCommonSettings.Add(new XElement("setting",
															  new XAttribute("name", "SumAccountGroupsAtBottom"),
															  new XAttribute("value", (ReportSettings.IncludeSum == CheckState.Checked))));

						reportCommonSettings.Add(new XElement("setting",
															  new XAttribute("name", "NetIncomeAtBottom"),
															  new XAttribute("value", (ReportSettings.IncludeNetIncome == CheckState.Checked))));

						// HideHeader is filled from IncludeHeader, and SetXML's HIDEHEADER case
						// writes back to IncludeHeader, so the pair round-trips.
						reportCommonSettings.Add(new XElement("setting",
															  new XAttribute("name", "HideHeader"),
															  new XAttribute("value", (ReportSettings.IncludeHeader == CheckState.Checked))));

						reportCommonSettings.Add(new XElement("setting",
															  new XAttribute("name", "IncludeTotalColumn"),
															  new XAttribute("value", (ReportFunds.IncludeTotal == CheckState.Checked))));

						reportCommonSettings.Add(new XElement("setting",
																new XAttribute("name", "ShowFundTotalColumnOnly"),
																new XAttribute("value", (ReportFunds.ShowFundTotalOnly == CheckState.Checked))));

						// The five fund-hiding options are written only for views; for reports
						// SetXML leaves those ReportFunds fields untouched.
						if (WorkpaperType == WorkpaperTypeInFund.TrialBalanceView)
						{
							reportCommonSettings.Add(new XElement("setting",
																  new XAttribute("name", "HideAllFunds"),
																  new XAttribute("value", (ReportFunds.HideAllFunds == CheckState.Checked))));

							reportCommonSettings.Add(new XElement("setting",
																  new XAttribute("name", "HideSubTypeTotal"),
																  new XAttribute("value", (ReportFunds.HideSubTypeTotalColumns == CheckState.Checked))));

							reportCommonSettings.Add(new XElement("setting",
																  new XAttribute("name", "HideTypeTotal"),
																  new XAttribute("value", (ReportFunds.HideTypeTotalColumns == CheckState.Checked))));

							reportCommonSettings.Add(new XElement("setting",
																	new XAttribute("name", "HideEmptyFunds"),
																	new XAttribute("value", (ReportFunds.HideFundsWithNoAccount == CheckState.Checked))));

							reportCommonSettings.Add(new XElement("setting",
																new XAttribute("name", "HideSubTypeTypeTotalWithNoFunds"),
																new XAttribute("value", (ReportFunds.HideTotalColumnsWithNoAccount == CheckState.Checked))));
						}
						// One properties element per lstGroups entry, in the same order.
						lstProperties.Add(reportProperties);
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
				return lstProperties;

			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}

		}

		/// <summary>
		/// Returns wpName, or wpName with a number appended, so that IsWorkpaperUnique accepts the
		/// result for this binder, _lfrGuid and index. '&lt;Various&gt;' as the index is checked as
		/// an empty index.
		/// </summary>
		private string SetReportName(string wpName, string reportGroupIndex)
		{
			try
			{
				string reportName = wpName;
				// A name of '<Various>' skips the database check and is returned unchanged.
				if (reportName != "<Various>")
				{
					LocalAdminDAL localAdminDal = new LocalAdminDAL();
					localAdminDal.Connect();
					if (!localAdminDal.IsWorkpaperUnique(BinderID,
														_lfrGuid,
														wpName,
														reportGroupIndex == "<Various>"
															? String.Empty
															: reportGroupIndex))
					{
						// The set workpaper name is not unique - add a number to the end
						var name = reportName;
						int i = 1;
						// The loop first re-tests the original name and then tries 'name 2', 'name
						// 3' and so on. If 'Cash' and 'Cash 2' exist, it returns 'Cash 3'.
						while (!localAdminDal.IsWorkpaperUnique(BinderID,
																_lfrGuid,
																reportName,
																reportGroupIndex == "<Various>"
																	? String.Empty
																	: reportGroupIndex))
						{
							i++;
							reportName = name + " " + i.ToString();
						}
					}
					localAdminDal.dbClose();
				}
				return reportName;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		/// <summary>
		/// Rebuilds ReportFunds.ListFunds from a tree of fund keys split on ':' into id, level and
		/// index fields. A level-1 key (type) whose index is listed adds all its funds. A level-2
		/// key whose 'typeIndex|subIndex' is listed adds the leading id of each item. A listed
		/// level-3 key adds its own id. Example: 'T1,T2|S3' takes every fund of type T1 plus
		/// subtype S3 under T2.
		/// </summary>
		private void FillReportFundsOnDisplayFundIndex(string displayFundIndex, SortedList<string, SortedList<string, List<string>>> trialBalanceFund)
		{

			try
			{
				ReportsDAL dal = new ReportsDAL();
				{
					// Cleared first, so the list reflects only this call's selection.
					ReportFunds.ListFunds.Clear();
					// 'All' is compared exactly, with case, and adds level-2 items and level-3
					// keys under every type without checking any index.
					if (displayFundIndex == "All")
					{
						foreach (KeyValuePair<string, SortedList<string, List<string>>> fundType in trialBalanceFund)
						{
							foreach (KeyValuePair<string, List<string>> fundSubType in fundType.Value)
							{
								if (fundSubType.Key.ToString().Split(':')[1] == "2")
								{
									foreach (string item in fundSubType.Value)
									{
										ReportFunds.ListFunds.Add(Convert.ToInt32(item.Split(':')[0]));
									}
								}
								else if (fundSubType.Key.ToString().Split(':')[1] == "3")
								{
									ReportFunds.ListFunds.Add(Convert.ToInt32(fundSubType.Key.Split(':')[0]));
								}
							}
						}
					}
					else if (!String.IsNullOrEmpty(displayFundIndex))
					{
						foreach (KeyValuePair<string, SortedList<string, List<string>>> fundType in trialBalanceFund)
						{
							bool isFundtypeChecked = false;
							// Each comma-separated entry of displayFundIndex is compared with the
							// type key's third field through IsStringEqual.
							if (fundType.Key.ToString().Split(':')[1] == "1" && displayFundIndex.Split(',').Where(param => param.IsStringEqual(fundType.Key.ToString().Split(':')[2])).FirstOrDefault() != null)
							{
								isFundtypeChecked = true;
								foreach (KeyValuePair<string, List<string>> fundSubType in fundType.Value)
								{
									if (fundSubType.Key.ToString().Split(':')[1] == "2")
									{
										foreach (string item in fundSubType.Value)
										{
											ReportFunds.ListFunds.Add(Convert.ToInt32(item.Split(':')[0]));
										}
									}
									else if (fundSubType.Key.ToString().Split(':')[1] == "3")
									{
										ReportFunds.ListFunds.Add(Convert.ToInt32(fundSubType.Key.Split(':')[0]));
									}
								}
							}
							// Types that were not selected as a whole are searched for
							// individually selected subtypes and level-3 keys.
							if (!isFundtypeChecked)
							{
								foreach (KeyValuePair<string, List<string>> fundSubType in fundType.Value)
								{
									bool isFundSubTypeChecked = false;
									// Subtypes are matched on the combined
									// 'typeIndex|subtypeIndex' text, such as 'T2|S3'.
									if (fundSubType.Key.ToString().Split(':')[1] == "2" && displayFundIndex.Split(',').Where(param => param.IsStringEqual(fundType.Key.ToString().Split(':')[2] + "|" + fundSubType.Key.ToString().Split(':')[2])).FirstOrDefault() != null)
									{
										isFundSubTypeChecked = true;
										foreach (string item in fundSubType.Value)
										{
											ReportFunds.ListFunds.Add(Convert.ToInt32(item.Split(':')[0]));
										}
									}
									else if (fundSubType.Key.ToString().Split(':')[1] == "3" && displayFundIndex.Split(',').Where(param => param.IsStringEqual(fundSubType.Key.ToString().Split(':')[2])).FirstOrDefault() != null)
									{
										ReportFunds.ListFunds.Add(Convert.ToInt32(fundSubType.Key.Split(':')[0]));
									}

									// isFundSubTypeChecked is set only for level 2, so a listed
									// level-3 key reaches this block as well. Its own id was added
									// above, and the leading id of each of its items is added
									// here.
									if (!isFundSubTypeChecked)
									{
										if (fundSubType.Value != null)
										{
											foreach (string item in fundSubType.Value)
											{
												if (fundSubType.Key.ToString().Split(':')[1] == "3")
												{
													if (displayFundIndex.Split(',').Where(param => param.IsStringEqual(fundSubType.Key.ToString().Split(':')[2])).FirstOrDefault() != null)
													{
														ReportFunds.ListFunds.Add(Convert.ToInt32(item.Split(':')[0]));
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		/// <summary>
		/// Fills oInfo from a FUNCTION variance column. The mapping id comes from tag, the labels
		/// from HeaderText and Description, and the two compared column ids and the threshold from
		/// binding and varianceThreshold. A missing attribute or an unparsable number throws, and
		/// the exception is logged and rethrown.
		/// </summary>
		private void SetVarianceXML(XElement column, SelectedColumnInfo oInfo)
		{
			try
			{
				// tag may carry a '-' suffix; only the part before the first '-' is parsed as the
				// mapping id.
				if (column.Attribute("tag").Value.Contains("-"))
				{
					oInfo.BalanceTypePeriodMappingIntID = Convert.ToInt16(column.Attribute("tag").Value.Split('-')[0].Trim());
				}
				else
				{
					oInfo.BalanceTypePeriodMappingIntID = Convert.ToInt16(column.Attribute("tag").Value);
				}
				oInfo.IsVariance = true;
				oInfo.Abbrev = column.Attribute("HeaderText").Value;
				oInfo.Name = column.Attribute("Description").Value;
				oInfo.BalanceTypeIntID = Convert.ToInt16(column.Attribute("balancetypeintid").Value);
				oInfo.VariancePercent = false;

				// The first nine characters are dropped and every trailing ')' is trimmed. For
				// example 'FUNCTION(PDIFF({12}<>{15}))' becomes 'PDIFF({12}<>{15}'.
				string param_string = column.Attribute("binding").Value;
				param_string = param_string.Substring(9);
				param_string = param_string.TrimEnd(')');

				// The prefix chooses percent or amount and absolute or signed, and the prefix plus
				// its '(' is cut off: 'PDIFF({12}<>{15}' becomes '{12}<>{15}'. APDIFF does not
				// start with PDIFF, so the order of the checks does not matter.
				if (param_string.Trim().ToUpper().StartsWith("PDIFF"))
				{
					oInfo.VarianceAbsolute = CheckState.Unchecked;
					param_string = param_string.Substring(6);
					oInfo.VariancePercent = true;
				}
				else if (param_string.Trim().ToUpper().StartsWith("APDIFF"))
				{
					oInfo.VarianceAbsolute = CheckState.Checked;
					param_string = param_string.Substring(7);
					oInfo.VariancePercent = true;
				}
				else if (param_string.Trim().ToUpper().StartsWith("DDIFF"))
				{
					oInfo.VarianceAbsolute = CheckState.Unchecked;
					param_string = param_string.Substring(6);
				}
				else
				{
					oInfo.VarianceAbsolute = CheckState.Checked;
					param_string = param_string.Substring(7);
				}

				param_string = CommonFunctions.ConvertOldParameterString(param_string);

				// Splitting on '<>' yields the two operands. Braces are trimmed and any '-suffix'
				// is dropped, so '{12}' gives 12 and '{15-2}' gives 15. With fewer than two parts,
				// the second index throws IndexOutOfRangeException.
				string[] _variance_parameters = Regex.Split(param_string, "<>");
				string temp = _variance_parameters[0].TrimStart('{');
				temp = temp.TrimEnd('}');
				if (temp.Contains("-"))
				{
					oInfo.VarianceColumn1 = Convert.ToInt16(temp.Split('-')[0].Trim());
				}
				else
				{
					oInfo.VarianceColumn1 = Convert.ToInt16(temp);
				}

				temp = _variance_parameters[1].TrimStart('{');
				temp = temp.TrimEnd('}');
				if (temp.Contains("-"))
				{
					oInfo.VarianceColumn2 = Convert.ToInt16(temp.Split('-')[0].Trim());
				}
				else
				{
					oInfo.VarianceColumn2 = Convert.ToInt16(temp);
				}

				// The threshold goes to VariancePT for percentage variances and to VarianceDT for
				// amount variances.
				if (oInfo.VariancePercent)
				{
					oInfo.VariancePT = column.Attribute("varianceThreshold").Value.ToString();
				}
				else
				{
					oInfo.VarianceDT = column.Attribute("varianceThreshold").Value.ToString();
				}

				return;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		/// <summary>
		/// Loads this object from one properties element of the form GetXML writes. Common settings
		/// are applied first, then parameters in document order, and the ReportsDAL connection
		/// stays open for the GROUPS and column lookups.
		/// </summary>
		public void SetXML(XElement reportParams)
		{

			using (new FunctionTimer())
			{
				// Element returns null for a missing child, and calling Elements on that throws,
				// so both parameters and commonSettings must be present.
				IEnumerable<XElement> settings = reportParams.Element("parameters").Elements();
				IEnumerable<XElement> commonSettings = reportParams.Element("commonSettings").Elements();
				string name = String.Empty;
				string value = String.Empty;
				ReportsDAL reports = new ReportsDAL();
				try
				{
					reports.Connect();
					// Unknown setting names are ignored. Convert.ToBoolean accepts 'true' or
					// 'false' in any case and throws FormatException for anything else.
					foreach (XElement setting in commonSettings)
					{
						name = setting.Attribute("name").Value;
						value = setting.Attribute("value").Value;

						switch (name.Trim().ToUpper())
						{
							case "HIDEEMPTYGROUPSANDSUBGROUPS":
								ReportSettings.HideEmpty = (Convert.ToBoolean(value) ? CheckState.Checked : CheckState.Unchecked);
								break;
							case "HIDEZEROACCOUNTBALANCE":
								ReportSettings.HideAccounts = (Convert.ToBoolean(value) ? CheckState.Checked : CheckState.Unchecked);
								break;
							case "SHOWWPREFCOLUMNS":
								ReportSettings.ShowWPRef = Convert.ToBoolean(value) ? CheckState.Checked : CheckState.Unchecked;
								break;
							case "PRINTASBLACKANDWHITE":
								ReportSettings.PrintBW = (Convert.ToBoolean(value) ? CheckState.Checked : CheckState.Unchecked);
								break;
							case "SUMACCOUNTGROUPSATBOTTOM":
								ReportSettings.IncludeSum = (Convert.ToBoolean(value) ? CheckState.Checked : CheckState.Unchecked);
								break;
							case "NETINCOMEATBOTTOM":
								ReportSettings.IncludeNetIncome = (Convert.ToBoolean(value) ? CheckState.Checked : CheckState.Unchecked);
								break;
							case "HIDEHEADER":
								ReportSettings.IncludeHeader = (Convert.ToBoolean(value) ? CheckState.Checked : CheckState.Unchecked);
								break;
							case "INCLUDETOTALCOLUMN":
								ReportFunds.IncludeTotal = (Convert.ToBoolean(value) ? CheckState.Checked : CheckState.Unchecked);
								break;
							case "SHOWFUNDTOTALCOLUMNONLY":
								ReportFunds.ShowFundTotalOnly = (Convert.ToBoolean(value) ? CheckState.Checked : CheckState.Unchecked);
								break;
							case "HIDESUBTYPETOTAL":
								ReportFunds.HideSubTypeTotalColumns = (Convert.ToBoolean(value) ? CheckState.Checked : CheckState.Unchecked);
								break;
							case "HIDETYPETOTAL":
								ReportFunds.HideTypeTotalColumns = (Convert.ToBoolean(value) ? CheckState.Checked : CheckState.Unchecked);
								break;
							case "HIDEEMPTYFUNDS":
								ReportFunds.HideFundsWithNoAccount = (Convert.ToBoolean(value) ? CheckState.Checked : CheckState.Unchecked);
								break;
							case "HIDESUBTYPETYPETOTALWITHNOFUNDS":
								ReportFunds.HideTotalColumnsWithNoAccount = (Convert.ToBoolean(value) ? CheckState.Checked : CheckState.Unchecked);
								break;
							case "HIDEALLFUNDS":
								ReportFunds.HideAllFunds = (Convert.ToBoolean(value) ? CheckState.Checked : CheckState.Unchecked);
								break;
						}
					}

					// State shared across iterations: balanceTypeExists is set by USERCOLUMNS and
					// gates SELECTEDBALANCETYPELIST, and the mapping table is fetched at most
					// once.
					bool balanceTypeExists = false;
					DataTable dtbalanceTypePeriod = null;
					List<short> selectedBalanceColumns = null;

					// Later parameters overwrite earlier ones. The GROUPS lookup needs
					// TrialBalanceIntID and GroupingListIntID, which GetXML writes before Groups.
					foreach (XElement setting in settings)
					{
						name = setting.Attribute("name").Value;

						switch (name.Trim().ToUpper())
						{
							case "WPNAME":
								ReportGroup.Name = setting.Attribute("value").Value;
								break;
							case "SUMMARYTYPE":
								ReportGroup.SummaryType = Convert.ToInt16(setting.Attribute("value").Value);
								break;
							case "WPINDEX":
								ReportGroup.Index = setting.Attribute("value").Value;
								break;
							case "TABGUID":
								ReportGroup.Location = setting.Attribute("value").Value;
								break;
							case "FUNDLAYOUT":
								ReportFunds.DisplayFunds = Convert.ToInt32(setting.Attribute("value").Value);
								break;
							case "WPGUID":
								ReportGroup.WBGuid = setting.Attribute("value").Value;
								break;
							case "TBGUID":
								ReportGroup.TBGuid = setting.Attribute("value").Value;
								break;
							case "TBINTID":
								ReportGroup.TrialBalanceIntID = Convert.ToInt32(setting.Attribute("value").Value);
								break;
							case "TBTYPEID":
								ReportGroup.TrialBalanceTypeIntID = Convert.ToInt16(setting.Attribute("value").Value);
								break;
							case "BGUID":
								BinderID = setting.Attribute("value").Value;
								break;
							case "GROUPINGLISTINTID":
								ReportGroup.GroupingListIntID = Convert.ToInt32(setting.Attribute("value").Value);
								break;
							case "COMBINEGROUP":
								ReportGroup.CombineGroups = (Convert.ToBoolean(setting.Attribute("value").Value) ? CheckState.Checked : CheckState.Unchecked);
								break;
							case "INCLUDEGROUP":
								ReportGroup.IncludeGroup = Convert.ToInt32(setting.Attribute("value").Value);
								break;
							case "TBGLOBALGUID":
								ReportGroup.EETBGuid = setting.Attribute("value").Value;
								break;

							// Sets SummaryType, IncludeGroup, Classified and the worksheet title
							// from the definition name; unknown names change nothing. The
							// classified names select all groups (IncludeGroup 2) and the
							// unclassified ones individual groups (1).
							case "RPTDEFNNAME":
								switch (setting.Attribute("value").Value.Trim().ToUpper())
								{
									case RPT_C_G:
									case RPT_C_G_F:
									case RPT_C_G_F_C:
										ReportGroup.SummaryType = 1;
										ReportGroup.IncludeGroup = 2;
										ReportGroup.Classified = CheckState.Checked;
										ReportGroup.ReportWorkSheetName = "Classified Group Summary";
										break;

									case RPT_C_SG:
									case RPT_C_SG_F:
									case RPT_C_SG_F_C:
										ReportGroup.SummaryType = 2;
										ReportGroup.IncludeGroup = 2;
										ReportGroup.Classified = CheckState.Checked;
										ReportGroup.ReportWorkSheetName = "Classified Sub-Group Summary";
										break;

									case RPT_C_D:
									case RPT_C_D_F:
									case RPT_C_D_F_C:
										ReportGroup.SummaryType = 3;
										ReportGroup.IncludeGroup = 2;
										ReportGroup.Classified = CheckState.Checked;
										ReportGroup.ReportWorkSheetName = "Classified Detail Summary";
										break;

									case RPT_U_G:
									case RPT_U_G_F:
									case RPT_U_G_F_C:
										ReportGroup.SummaryType = 1;
										ReportGroup.IncludeGroup = 1;
										ReportGroup.Classified = CheckState.Unchecked;
										ReportGroup.ReportWorkSheetName = "Account Group Summary";
										break;

									case RPT_U_SG:
									case RPT_U_SG_F:
									case RPT_U_SG_F_C:
										ReportGroup.SummaryType = 2;
										ReportGroup.IncludeGroup = 1;
										ReportGroup.Classified = CheckState.Unchecked;
										ReportGroup.ReportWorkSheetName = "Account Sub-Group Summary";
										break;

									case RPT_U_D:
									case RPT_U_D_F:
									case RPT_U_D_F_C:
										ReportGroup.SummaryType = 3;
										ReportGroup.IncludeGroup = 1;
										ReportGroup.Classified = CheckState.Unchecked;
										ReportGroup.ReportWorkSheetName = "Account Group Details";
										break;

									// Both fund views map to an unclassified detail layout
									// (SummaryType 3) with individually chosen groups.
									case "FUND GROUP SUMMARY VIEW":
										ReportGroup.SummaryType = 3;
										ReportGroup.IncludeGroup = 1;
										ReportGroup.Classified = CheckState.Unchecked;
										ReportGroup.ReportWorkSheetName = "Fund Group Summary";
										break;

									case "FUND SUB GROUP SUMMARY VIEW":
										ReportGroup.SummaryType = 3;
										ReportGroup.IncludeGroup = 1;
										ReportGroup.Classified = CheckState.Unchecked;
										ReportGroup.ReportWorkSheetName = "Fund Sub-Group Summary";
										break;
								}
								break;

							// Indexes are appended to ListFirstLevelIndex without clearing it
							// first. 'all' equal to 'True' in any case loads every first-level
							// index of the grouping list from the database; otherwise only the
							// listed selections are added.
							case "GROUPS":
								if (setting.Attribute("all") != null
									&& setting.Attribute("all").Value.Trim().ToUpper() == bool.TrueString.Trim().ToUpper())
								{
									DataTable dtGroup = reports.GetGrouping(ReportGroup.TrialBalanceIntID, ReportGroup.GroupingListIntID);
									foreach (DataRow dr in dtGroup.Rows)
									{
										ReportGroup.ListFirstLevelIndex.Add(dr["FirstLevelIndex"].ToString());
									}
								}
								else
								{
									foreach (var item in setting.Elements("selection"))
									{
										ReportGroup.ListFirstLevelIndex.Add(item.Attribute("value").Value);
									}
								}
								break;

							case "FUNDS":
								// Each fund attribute is optional; an absent one leaves the
								// current ReportFunds value.
								if (setting.Attribute("FundLevel") != null)
								{
									ReportFunds.DisplayFundLevel = setting.Attribute("FundLevel").Value;
								}
								if (setting.Attribute("FundIndex") != null)
								{
									ReportFunds.DisplayFundIndex = setting.Attribute("FundIndex").Value;
								}
								if (setting.Attribute("SelectedTreeViewData") != null)
								{
									ReportFunds.SelectedTreeViewData = setting.Attribute("SelectedTreeViewData").Value;
								}
								break;

							// Skipped unless a usercolumns parameter came earlier and left
							// ListSelectedColumns empty.
							case "SELECTEDBALANCETYPELIST":
								if (!balanceTypeExists || ReportFormatColumns.ListSelectedColumns.Count > 0)
								{
									break;
								}

								IEnumerable<XElement> columns_selected_bt = setting.Elements("selection");
								selectedBalanceColumns = new List<short>();

								if (dtbalanceTypePeriod == null)
								{
									dtbalanceTypePeriod = reports.GetBalanceTypePeriodMapping(ReportGroup.TrialBalanceIntID);
								}

								foreach (XElement column in columns_selected_bt)
								{
									// Bindings containing '#' or '@' are ignored, and entries
									// already recorded in selectedBalanceColumns are added only
									// once.
									if (!column.Attribute("binding").Value.Contains("#") && !column.Attribute("binding").Value.Contains("@"))
									{
										SelectedColumnInfo columnInfo = new SelectedColumnInfo();
										if (!column.Attribute("binding").Value.Trim().ToUpper().StartsWith("FUNCTION"))
										{
											// A non-FUNCTION column takes its mapping id from
											// balancetypeintid, passing 0 as the second argument
											// of GetShortSafely. A missing viewid means view 0.
											columnInfo.BalanceTypePeriodMappingIntID = CommonFunctions.GetShortSafely(column.Attribute("balancetypeintid").Value, 0);
											columnInfo.Abbrev = column.Attribute("HeaderText").Value;
											columnInfo.ViewIntID = column.Attribute("viewid") != null ? Convert.ToInt16(column.Attribute("viewid").Value) : (short)0;
										}
										else
										{
											SetVarianceXML(column, columnInfo);
										}

										if (!selectedBalanceColumns.Contains(columnInfo.BalanceTypePeriodMappingIntID))
										{
											ReportFormatColumns.ListSelectedColumns.Add(columnInfo);
											selectedBalanceColumns.Add(columnInfo.BalanceTypePeriodMappingIntID);
										}
									}
								}
								break;

							// Rebuilds the column selection from usercolumns and marks
							// balanceTypeExists, so a following selectedbalancetypelist fills in
							// only if nothing was selected here.
							case "USERCOLUMNS":
								IEnumerable<XElement> columns_selected = setting.Elements("selection");

								if (dtbalanceTypePeriod == null)
								{
									dtbalanceTypePeriod = reports.GetBalanceTypePeriodMapping(ReportGroup.TrialBalanceIntID);
								}

								selectedBalanceColumns = new List<short>();
								balanceTypeExists = true;

								foreach (XElement column in columns_selected)
								{
									if (!column.Attribute("binding").Value.Trim().ToUpper().StartsWith("FUNCTION"))
									{
										if (!column.Attribute("binding").Value.Contains("#") && !column.Attribute("binding").Value.Contains("@"))
										{
											// Fund columns take their mapping id from
											// balancetypeintid. They are added once per id, and
											// only when there is no refmapid attribute.
											if (column.Attribute("IsFundColumn") != null
											   && column.Attribute("IsFundColumn").Value.IsStringEqual(bool.TrueString))
											{
												SelectedColumnInfo columnInfo = new SelectedColumnInfo();
												columnInfo.BalanceTypePeriodMappingIntID = CommonFunctions.GetShortSafely(column.Attribute("balancetypeintid").Value, 0);
												columnInfo.Abbrev = column.Attribute("HeaderText").Value;
												columnInfo.ViewIntID = column.Attribute("viewid") != null ? Convert.ToInt16(column.Attribute("viewid").Value) : (short)0;

												if ((!selectedBalanceColumns.Contains(columnInfo.BalanceTypePeriodMappingIntID))
													&& column.Attribute("refmapid") == null)
												{
													ReportFormatColumns.ListSelectedColumns.Add(columnInfo);
													// Linked WP reference columns are the mapping rows
													// that point at this column through
													// ReferencedMappingIntID and have BalanceTypeIntID
													// 102 and the same ViewIntID. Formula '1' fills the
													// left link and '2' the right; with several matches,
													// the last one wins.
													var WPRefRows = dtbalanceTypePeriod.AsEnumerable()
																					   .Where(pred => !DBNull.Value.Equals(pred["ReferencedMappingIntID"])
																							&& Convert.ToInt16(pred["ReferencedMappingIntID"]) == columnInfo.BalanceTypePeriodMappingIntID
																							&& pred["BalanceTypeIntID"].ToString() == "102"
																							&& Convert.ToInt16(pred["ViewIntID"]) == columnInfo.ViewIntID);

													if (WPRefRows != null && WPRefRows.Count() > 0)
													{
														foreach (var row in WPRefRows)
														{
															if (row["Formula"] != null)
															{
																var wpRefInfo = new SelectedColumnInfo();
																wpRefInfo.BalanceTypePeriodMappingIntID = Convert.ToInt16(row["BalanceTypePeriodMappingIntID"]);
																wpRefInfo.Abbrev = row["Abbreviation"].ToString();
																wpRefInfo.Formula = row["Formula"].ToString();
																if (wpRefInfo.Formula == "1")
																{
																	columnInfo.LeftWpRefInfo = wpRefInfo;
																}
																if (wpRefInfo.Formula == "2")
																{
																	columnInfo.RightWpRefInfo = wpRefInfo;
																}
															}
														}
													}
													selectedBalanceColumns.Add(columnInfo.BalanceTypePeriodMappingIntID);
												}
											}
											else
											{
												SelectedColumnInfo columnInfo = new SelectedColumnInfo();
												// Non-fund columns take their mapping id from the
												// binding text itself. Exists prevents a second list
												// entry with the same id.
												columnInfo.BalanceTypePeriodMappingIntID = CommonFunctions.GetShortSafely(column.Attribute("binding").Value, 0);
												columnInfo.Abbrev = column.Attribute("HeaderText").Value;
												columnInfo.ViewIntID = column.Attribute("viewid") != null ? Convert.ToInt16(column.Attribute("viewid").Value) : (short)0;

												if (column.Attribute("refmapid") == null)
												{
													if (!ReportFormatColumns.ListSelectedColumns.Exists(param => param.BalanceTypePeriodMappingIntID == columnInfo.BalanceTypePeriodMappingIntID))
													{
														ReportFormatColumns.ListSelectedColumns.Add(columnInfo);
													}
													var WPRefRows = dtbalanceTypePeriod.AsEnumerable()
																					   .Where(pred => !DBNull.Value.Equals(pred["ReferencedMappingIntID"])
																							&& Convert.ToInt16(pred["ReferencedMappingIntID"]) == columnInfo.BalanceTypePeriodMappingIntID
																							&& pred["BalanceTypeIntID"].ToString() == "102"
																							&& Convert.ToInt16(pred["ViewIntID"]) == columnInfo.ViewIntID);

													if (WPRefRows != null && WPRefRows.Count() > 0)
													{
														foreach (var row in WPRefRows)
														{
															if (row["Formula"] != null)
															{
																var wpRefInfo = new SelectedColumnInfo();
																wpRefInfo.BalanceTypePeriodMappingIntID = Convert.ToInt16(row["BalanceTypePeriodMappingIntID"]);
																wpRefInfo.Abbrev = row["Abbreviation"].ToString();
																wpRefInfo.Formula = row["Formula"].ToString();
																if (wpRefInfo.Formula == "1")
																{
																	columnInfo.LeftWpRefInfo = wpRefInfo;
																}
																if (wpRefInfo.Formula == "2")
																{
																	columnInfo.RightWpRefInfo = wpRefInfo;
																}
															}
														}
													}
												}
											}
										}
									}
									else
									{
										// FUNCTION bindings are variance columns. They are added
										// unless an entry with the same tag mapping id is already
										// listed.
										SelectedColumnInfo columnInfo = new SelectedColumnInfo();
										SetVarianceXML(column, columnInfo);
										if (!ReportFormatColumns.ListSelectedColumns.Exists(param => param.BalanceTypePeriodMappingIntID == columnInfo.BalanceTypePeriodMappingIntID))
										{
											ReportFormatColumns.ListSelectedColumns.Add(columnInfo);
										}
									}
								}
								break;

							case "BALANCYTYPEFUND":
								// int.Parse throws FormatException for a non-numeric BalanceTypeId
								// or PeriodId.
								if (setting.Attribute("BalanceTypeId") != null)
								{
									ReportFunds.BalanceType = int.Parse(setting.Attribute("BalanceTypeId").Value);
								}
								if (setting.Attribute("PeriodId") != null)
								{
									ReportFunds.PeriodId = int.Parse(setting.Attribute("PeriodId").Value);
								}
								break;

							case "ISFUNDSELECTED":
								if (setting.Attribute("fundsSelected") != null)
								{
									ReportFunds.fundsSelected = setting.Attribute("fundsSelected").Value;
								}
								break;
						}
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
				finally
				{
					// The connection opened at the start is closed whether parsing succeeds or
					// throws.
					reports.dbClose();
				}
			}
		}
	}
}
