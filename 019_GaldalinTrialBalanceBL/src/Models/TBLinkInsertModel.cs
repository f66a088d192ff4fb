/*
 * Holds the choices for inserting a trial balance link and moves them between the saved per-binder
 * InsertSettings, a link formula's text and the lookup tables a picker shows. The constructor sets
 * defaults, then loads the saved settings, then parses the given formula, so values read from the
 * formula override the saved ones. Most lookups go through the data-layer object and trial balance
 * id, which only ResetDataAccessObjectAndTbIntId sets. Call it after TbWorkpaperGuid is chosen and
 * before those lookups. SaveTbLinkSettings writes the choices back under BinderGuid,
 * RoundedTbLinkFormula rebuilds a formula from them, and FormatValue passes this model to
 * TBLinkOptions to produce display text.
 */
using System;
using System.Data;
using System.Linq;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.Engagement.DataAccess;
using Galdalin.TrialBalance.BL.Entities;
using static Galdalin.TrialBalance.BL.Enums.TBLinkInsert;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Aspects;
using VB = Microsoft.VisualBasic;
using InsertSettings = Galdalin.TrialBalance.BL.TBLink.InsertSettings;
using EntityGuid = Galdalin.CommonLibrary.Infrastructure.EntityGuid;

namespace Galdalin.TrialBalance.BL.Models
{
	public class TBLinkInsertModel
	{
		private AccessDataLayer _dataLayerAccessObject;
		private int _trialBalanceIntId;

		private InsertSettings _tbLinkInsertSettings;

		private readonly ICommandContext _commandContext;


		/// <summary>
		/// The order of the last two calls matters: LoadTbLinkSettings overwrites the defaults
		/// above, and SetFormula then overrides sign, rounding precision and, for Word field text,
		/// the three styles. TbLinkFormula is assigned here but SetFormula replaces it with the
		/// parsed formula. FundIndex and FundLevel get no default and come only from the loaded
		/// settings.
		/// </summary>
		public TBLinkInsertModel(ICommandContext commandContext, string tbLinkFormula, FontInformation fontInfo)
		{
			_commandContext = commandContext;
			AccountGroupings = string.Empty;
			AccountIndex = string.Empty;
			BalanceType = 0;
			// The binder id is kept as a string because settings are loaded and saved under that
			// string key and it is cast back to BinderGuid for data access.
			BinderGuid = (string)(EntityGuid)commandContext.BinderGuid;
			Format = false;
			LinkType = LinkType.Undefined;
			NegativeStyle = NegativeStyle.Undefined;
			NumericStyle = NumericStyle.Undefined;
			PriorPeriod = 0;
			RoundedTbLinkResultvalue = string.Empty;
			RoundingPrecision = 0;
			Rounding = false;
			SignOption = SignOptions.Undefined;
			TbLinkFormula = tbLinkFormula;
			TbLinkResultvalue = 0;
			TbWorkpaperGuid = (WorkpaperGuid)Guid.Empty;
			ZeroStyle = ZeroStyle.Undefined;
			FontInfo = fontInfo;
			LoadTbLinkSettings();
			SetFormula(tbLinkFormula);
		}

		public string AccountGroupings { get; set; }

		public string AccountIndex { get; set; }

		public int BalanceType { get; set; }

		public string BinderGuid { get; set; }

		public FontInformation FontInfo { get; set; }

		public bool Format { get; set; }

		public string FundIndex { get; set; }

		public int FundLevel { get; set; }

		public LinkType LinkType { get; set; }

		/// <summary>
		/// Defaults to 0 because the constructor never sets it, so SaveTbLinkSettings stores row 0
		/// as the group type unless a caller sets this first.
		/// </summary>
		public int LinkTypeIndexOfSelectedRow { get; set; }

		public NegativeStyle NegativeStyle { get; set; }

		public NumericStyle NumericStyle { get; set; }

		public int PriorPeriod { get; set; }

		/// <summary>
		/// Recomputed from the current fields on every read, so it follows later changes to sign,
		/// rounding or formula.
		/// </summary>
		public string RoundedTbLinkFormula => RoundTbLinkFormula();

		public string RoundedTbLinkResultvalue { get; set; }

		public int RoundingPrecision { get; set; }

		public bool Rounding { get; set; }

		public SignOptions SignOption { get; set; }

		public string TbLinkFormula { get; set; }

		public double TbLinkResultvalue { get; set; }

		public string TbLinkResultValueText { get; set; }

		public WorkpaperGuid TbWorkpaperGuid { get; set; }

		public ZeroStyle ZeroStyle { get; set; }

		private AccessDataLayer DataLayerAccessObject => _dataLayerAccessObject;

		/// <summary>
		/// Stays 0 until ResetDataAccessObjectAndTbIntId has run.
		/// </summary>
		public int TrialBalanceIntId => _trialBalanceIntId;
		public InsertSettings TbLinkInsertSettings
		{
			get
			{
				// Created and loaded once on first access and then cached, so Load and later Save
				// act on the same settings object.
				if (_tbLinkInsertSettings == null)
				{
					_tbLinkInsertSettings = new InsertSettings();
					_tbLinkInsertSettings.Load(BinderGuid);
				}
				return _tbLinkInsertSettings;
			}
		}

		public void LoadTbLinkSettings()
		{
			try
			{
				AccountGroupings = TbLinkInsertSettings.AccountGrouping.ToString(System.Globalization.CultureInfo.InvariantCulture);
				AccountIndex = TbLinkInsertSettings.AccountNumber;
				BalanceType = TbLinkInsertSettings.BalanceType;

				FundIndex = TbLinkInsertSettings.FundIndex;
				FundLevel = TbLinkInsertSettings.FundLevel;
				// GroupType is stored as a row position in the link type table, not as an id. The
				// row's ID column is converted to the enum here. A stored position past the last
				// row throws, and the exception is rethrown to the caller.
				var id = GetTypes().Tables[0].Rows[TbLinkInsertSettings.GroupType]["ID"];
				LinkType = (LinkType) Convert.ToInt32(id);

				PriorPeriod = TbLinkInsertSettings.Period;
				RoundingPrecision = TbLinkInsertSettings.DecimalPlaces;
				// The setting is an int, and any value above 0 counts as on. SaveTbLinkSettings
				// writes back only 1 or 0.
				Rounding = TbLinkInsertSettings.Rounding > 0;
				SignOption = (SignOptions) TbLinkInsertSettings.SignOption;
				TbWorkpaperGuid = (WorkpaperGuid) TbLinkInsertSettings.TrialBalanceName;

				// The three display styles are read and saved only under Word. Elsewhere they keep
				// their current values, which are Undefined when this runs from the constructor.
				if (_commandContext.HostedByWord)
				{
					NegativeStyle = (NegativeStyle) TbLinkInsertSettings.NegativeStyle;
					NumericStyle = (NumericStyle) TbLinkInsertSettings.NumericStyle;
					ZeroStyle = (ZeroStyle) TbLinkInsertSettings.ZeroStyle;
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		public void SaveTbLinkSettings()
		{
			try
			{
				// The workpaper guid is stored as a string, in the same format GetTrialBalances
				// uses for its ID column.
				TbLinkInsertSettings.TrialBalanceName = (string)(EntityGuid)TbWorkpaperGuid;

				// An empty grouping or account index, or a negative row index, leaves the stored
				// value as it was instead of overwriting it.
				if (!string.IsNullOrEmpty(AccountGroupings))
				{
					TbLinkInsertSettings.AccountGrouping = GaldalinConvert.ToInt32(AccountGroupings);
				}

				if (LinkTypeIndexOfSelectedRow >= 0)
				{
					TbLinkInsertSettings.GroupType = LinkTypeIndexOfSelectedRow;
				}

				TbLinkInsertSettings.Period = PriorPeriod;
				TbLinkInsertSettings.BalanceType = BalanceType;

				if (!string.IsNullOrEmpty(AccountIndex))
				{
					TbLinkInsertSettings.AccountNumber = AccountIndex;
				}

				TbLinkInsertSettings.Rounding = (Rounding ? 1 : 0);
				// Val turns the int into a double and Convert turns it back, so the saved
				// precision equals RoundingPrecision.
				TbLinkInsertSettings.DecimalPlaces = Convert.ToInt32(VB.Conversion.Val(RoundingPrecision));

				TbLinkInsertSettings.FundLevel = FundLevel;
				TbLinkInsertSettings.FundIndex = FundIndex;

				TbLinkInsertSettings.SignOption = (int) SignOption;

				if (_commandContext.HostedByWord)
				{
					TbLinkInsertSettings.NegativeStyle = (int) NegativeStyle;
					TbLinkInsertSettings.NumericStyle = (int) NumericStyle;
					TbLinkInsertSettings.ZeroStyle = (int) ZeroStyle;
				}

				TbLinkInsertSettings.Save(BinderGuid);
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// This method and the next two return tables from StaticDataHelper and need neither the
		/// data layer nor a trial balance id.
		/// </summary>
		public DataSet GetPriorPeriods()
		{
			try
			{
				return StaticDataHelper.PriorPeriodData;
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		public DataSet GetTypes()
		{
			try
			{
				return StaticDataHelper.TypeData;
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		public DataSet GetFundLevels()
		{
			try
			{
				return StaticDataHelper.FundLevelData;
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Copies the grouping rows into a new two-column table, mapping UID to ID and GrpName to
		/// Name, so pickers can bind the same ID/Name shape used by GetTrialBalances.
		/// </summary>
		public DataSet GetAccountGroupings()
		{
			try
			{
				var allGroupings = DataLayerAccessObject.SelectAllGroupingList(TrialBalanceIntId);

				var allGroupingsDataSet = new DataSet();
				allGroupingsDataSet.Tables.Add();
				allGroupingsDataSet.Tables[0].Columns.Add("ID");
				allGroupingsDataSet.Tables[0].Columns.Add("Name");

				if (allGroupings.Tables[0].Rows != null)
				{
					foreach (DataRow allGroupingsRow in allGroupings.Tables[0].Rows)
					{
						allGroupingsDataSet.Tables[0].Rows.Add(allGroupingsRow["UID"], allGroupingsRow["GrpName"]);
					}
				}

				return allGroupingsDataSet;
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Adds a string Display column that joins index and description with " | ", with the
		/// subtype index in the middle when one is named. For example, Abbrev "CA" and Name
		/// "Current Assets" give "CA | Current Assets". The width of 1 only pads an empty value to
		/// a single space. Because the column is added each time, a dataset that already has a
		/// Display column makes this throw.
		/// </summary>
		private static void AppendDisplayColumn(string indexColumnName, string descriptionColumnName, ref DataSet dataset, string subtypeIndexColumnName = "")
		{
			try
			{
				dataset.BeginInit();
				dataset.Tables[0].Columns.Add("Display", typeof(string));
				foreach (DataRow dataRow in dataset.Tables[0].Rows)
				{
					dataRow["Display"] = string.IsNullOrEmpty(subtypeIndexColumnName)
						? $"{dataRow[indexColumnName],-1} | {dataRow[descriptionColumnName],1}"
						: $"{dataRow[indexColumnName],-1} | {dataRow[subtypeIndexColumnName],-1} | {dataRow[descriptionColumnName],1}";
				}
				dataset.EndInit();
			}
			catch (Exception)
			{
				throw;
			}
		}

		public DataSet GetAccountType()
		{
			try
			{
				DataSet accountTypeDataset = DataLayerAccessObject.AccountTypeSelAll(TrialBalanceIntId);
				//[Asset,Liability,Equity,I&E] => [Asset,Equity,Liability,I&E]
				if (accountTypeDataset.Tables.Count > 0 && accountTypeDataset.Tables[0].Rows.Count >= 3)
				{
					var tempCol0 = accountTypeDataset.Tables[0].Rows[1][0].ToString();
					var tempCol1 = accountTypeDataset.Tables[0].Rows[1][1].ToString();
					var tempCol2 = accountTypeDataset.Tables[0].Rows[1][2].ToString();
					var tempCol3 = accountTypeDataset.Tables[0].Rows[1][3].ToString();
					accountTypeDataset.Tables[0].Rows[1][0] = accountTypeDataset.Tables[0].Rows[2][0].ToString();
					accountTypeDataset.Tables[0].Rows[1][1] = accountTypeDataset.Tables[0].Rows[2][1].ToString();
					accountTypeDataset.Tables[0].Rows[1][2] = accountTypeDataset.Tables[0].Rows[2][2].ToString();
					accountTypeDataset.Tables[0].Rows[1][3] = accountTypeDataset.Tables[0].Rows[2][3].ToString();
					accountTypeDataset.Tables[0].Rows[2][0] = tempCol0;
					accountTypeDataset.Tables[0].Rows[2][1] = tempCol1;
					accountTypeDataset.Tables[0].Rows[2][2] = tempCol2;
					accountTypeDataset.Tables[0].Rows[2][3] = tempCol3;
				}

				AppendDisplayColumn("Name", "Description", ref accountTypeDataset);

				return accountTypeDataset;
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		public DataSet GetAccountClass()
		{
			try
			{
				DataSet accountClassDataSet = DataLayerAccessObject.AccountClassSelAll(TrialBalanceIntId);

				AppendDisplayColumn("Abbrev", "Name", ref accountClassDataSet);

				return accountClassDataSet;
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		public DataSet GetAccountRatioClass()
		{
			try
			{
				DataSet ratioClassDatasetView = DataLayerAccessObject.RatioClassSelAll(TrialBalanceIntId);
				AppendDisplayColumn("Abbrev", "Name", ref ratioClassDatasetView);

				return ratioClassDatasetView;
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		public DataSet GetAccountDetails()
		{
			try
			{
				DataSet accountDataset = DataLayerAccessObject.SelectAllAccountsList(TrialBalanceIntId);
				AppendDisplayColumn("Account", "Description", ref accountDataset);

				return accountDataset;
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		public DataSet GetAccountGroups()
		{
			try
			{
				// AccountGroupings holds the selected grouping id as text and is converted to an
				// int for the query.
				return
					DataLayerAccessObject.SelectAllGroupingByID(TrialBalanceIntId, GaldalinConvert.ToInt32(AccountGroupings));
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		public DataSet GetTrialBalances()
		{
			try
			{
				// Every row value is a plain string copied out before the context is disposed, so
				// the returned table does not depend on the context.
				using (IContext context = Context.Instance)
				{
					var allTbDataset = new DataSet("TrialbalanceCombo");
					allTbDataset.Tables.Add("DTable");
					allTbDataset.Tables[0].Columns.Add("ID");
					allTbDataset.Tables[0].Columns.Add("Name");

					var binderEntity = context.GetBinder((BinderGuid) BinderGuid);
					// Leaves out trashed workpapers and sorts the rest by name. The ID column
					// holds each workpaper guid as a string.
					var tbEntities = binderEntity.GetTrialBalanceWorkpapers()
						.Where(tb => !tb.IsTrash)
						.OrderBy(tb => tb.Name)
						;
					foreach (var tbEntity in tbEntities)
					{
						allTbDataset.Tables[0].Rows.Add((string)(EntityGuid)tbEntity.WorkpaperGuid, tbEntity.Name);
					}

					return allTbDataset;
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		public DataSet GetFundIndexs()
		{
			try
			{
				var fundIndexDataset = DAL_TBLinkInsert.GetFundIndexDataSet(FundLevel, DataLayerAccessObject, TrialBalanceIntId);
				// The Display format depends on the fund level: the subtype level gets three parts
				// and the type and fund levels get two. Any other level is returned without a
				// Display column.
				switch ((FundLevelType)FundLevel)
				{
					case FundLevelType.FundType:
					case FundLevelType.Fund:
						AppendDisplayColumn("findex", "Description", ref fundIndexDataset);
						break;
					case FundLevelType.FundSubType:
						AppendDisplayColumn("FundTypeIndex", "Description", ref fundIndexDataset, "FundSubTypeIndex");
						break;
				}

				return fundIndexDataset;
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		public DataSet GetBalanceTypes()
		{
			try
			{
				const int CONSOLIDATED_ENGAGEMENT_TYPE = 1;
				const int UC = 6;

				var engagementType = 0;
				var includeColumns = 0;
				var balanceType = 0;
				DataSet dataSetBalanceTypes = null;

				// Returns null when the data layer has not been configured yet.
				if (DataLayerAccessObject != null)
				{
					dataSetBalanceTypes = DataLayerAccessObject.GetTbType(TrialBalanceIntId);
					if (dataSetBalanceTypes.Tables.Count > 0 && dataSetBalanceTypes.Tables[0].Rows.Count > 0)
					{
						// Engagement type stays 0 when the type query returns no rows.
						engagementType = Convert.ToInt32(dataSetBalanceTypes.Tables[0].Rows[0]["Type"]);
					}

					// Example: with PriorPeriod 1 and engagement type 0, balanceType is 2 and
					// includeColumns is 2. With PriorPeriod 0 and a consolidated engagement,
					// balanceType is 3 and includeColumns stays 0.
					balanceType = PriorPeriod > 0 ? 2 : 3;

					if (engagementType != 2 && engagementType != CONSOLIDATED_ENGAGEMENT_TYPE)
					{
						includeColumns = 2;
					}

					if (engagementType == CONSOLIDATED_ENGAGEMENT_TYPE) //consolidated Engagement
					{
						dataSetBalanceTypes = DataLayerAccessObject.GetColumnsByTypeIDConsolidated(
							TrialBalanceIntId,
							includeColumns,
							2,
							balanceType,
							UC,
							UC,
							">");
					}
					else
					{
						dataSetBalanceTypes = DataLayerAccessObject.GetColumnsByTypeID(
							TrialBalanceIntId,
							includeColumns,
							2,
							balanceType,
							">");
					}
				}

				return dataSetBalanceTypes;
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		public DataSet GetTrialBalanceLinkFormula()
		{
			try
			{
				return DataLayerAccessObject.GetTrialBalanceLinkFormula(TrialBalanceIntId);
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		public DataSet SelectAllGroupingByUid()
		{
			try
			{
				// AccountIndex is passed as the uid, converted to an int.
				return
					DataLayerAccessObject.SelectAllGroupingByUID(TrialBalanceIntId, GaldalinConvert.ToInt32(AccountIndex));
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		public void SetFormula(string tbLinkFormulaText)
		{
			try
			{
				// A null or empty text clears TbLinkFormula and leaves every other option as it
				// was.
				if (!string.IsNullOrEmpty(tbLinkFormulaText))
				{
					// Keeps only the text after the "\&" marker when it is present, and otherwise
					// the text after "=". "\&" is checked first, so an "=" inside text that has
					// the marker is never used as a split point.
					if (tbLinkFormulaText.IndexOf("\\&", StringComparison.Ordinal) >= 0)
					{
						tbLinkFormulaText = GlobalFunctions.FindAfter(tbLinkFormulaText, "\\&");
					}
					else
					{
						if (tbLinkFormulaText.IndexOf('=') >= 0)
						{
							tbLinkFormulaText = GlobalFunctions.FindAfter(tbLinkFormulaText, "=");
						}
					}

					// Text with a "\*" switch is parsed as a Word field. Anything else is parsed
					// as an Excel formula.
					if (tbLinkFormulaText.IndexOf("\\*", StringComparison.CurrentCulture) >= 0)
					{
						SetFormulaForWord(tbLinkFormulaText);
					}
					else
					{
						SetFormulaForExcel(tbLinkFormulaText);
					}
				}
				else
				{
					TbLinkFormula = string.Empty;
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		private void SetFormulaForExcel(string tbLinkFormulaText)
		{
			try
			{
				TbLinkFormula = tbLinkFormulaText;
				// ROUND( counts only if it starts within the first 8 characters, so "-(ROUND(" is
				// found but "ABS(ROUND(" is not. Only the precision is taken from the text, and
				// the Rounding flag keeps its loaded value.
				if (VB.Strings.Left(tbLinkFormulaText, 8).ToUpper().IndexOf("ROUND(", StringComparison.CurrentCulture) >= 0)
				{
					// The precision is the number after the last comma, read by Val. For example,
					// "ROUND(TB(1),0)" leaves "0)", which gives 0. Without ROUND the precision
					// becomes 2.
					var commaIndex = tbLinkFormulaText == string.Empty ? 0 : tbLinkFormulaText.LastIndexOf(",", StringComparison.CurrentCulture) + 1;
					string roundingPrecisionForExcel = VB.Strings.Right(tbLinkFormulaText, tbLinkFormulaText.Length - commaIndex);
					RoundingPrecision = Convert.ToInt32(VB.Conversion.Val(roundingPrecisionForExcel));
				}
				else
				{
					RoundingPrecision = 2;
				}

				// ABS( within the first 12 characters means Absolute. Otherwise a '-' within the
				// first 9 means Reverse, and anything else means Actual.
				if (VB.Strings.Left(tbLinkFormulaText, 12).ToUpper().IndexOf("ABS(", StringComparison.CurrentCulture) >= 0)
				{
					SignOption = SignOptions.Absolute;
				}
				else if (VB.Strings.Left(tbLinkFormulaText, 9).IndexOf('-') >= 0)
				{
					SignOption = SignOptions.Reverse;
				}
				else
				{
					SignOption = SignOptions.Actual;
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		private void SetFormulaForWord(string tbLinkFormulaText)
		{
			try
			{
				// The formula is the part before the first "\*". The options come from the section
				// between that switch and the next one.
				TbLinkFormula = GlobalFunctions.FindBefore(tbLinkFormulaText, "\\*");
				tbLinkFormulaText = GlobalFunctions.FindAfter(tbLinkFormulaText, "\\*");
				tbLinkFormulaText = GlobalFunctions.FindBefore(tbLinkFormulaText, "\\*");

				// The comma-separated tokens are read in a fixed order: numeric style, sign,
				// negative style, zero style. Each step peels one token off the front of the
				// remaining text, so changing the order would assign tokens to the wrong options.
				// For example, a section starting "NT,NR,SP,ZY," gives Thousands, Reverse,
				// SignBeforeNumber and Hyphen.
				var commaSeparatedValues = GlobalFunctions.FindBefore(tbLinkFormulaText, ",");
				tbLinkFormulaText = GlobalFunctions.FindAfter(tbLinkFormulaText, ",");
				SetFormula_NumericStyle(commaSeparatedValues);
				commaSeparatedValues = GlobalFunctions.FindBefore(tbLinkFormulaText, ",");

				tbLinkFormulaText = GlobalFunctions.FindAfter(tbLinkFormulaText, ",");
				SetFormula_SignOption(commaSeparatedValues);
				commaSeparatedValues = GlobalFunctions.FindBefore(tbLinkFormulaText, ",");

				tbLinkFormulaText = GlobalFunctions.FindAfter(tbLinkFormulaText, ",");
				SetFormula_NegativeStyle(commaSeparatedValues);
				commaSeparatedValues = GlobalFunctions.FindBefore(tbLinkFormulaText, ",");

				tbLinkFormulaText = GlobalFunctions.FindAfter(tbLinkFormulaText, ",");
				SetFormula_ZeroStyle(commaSeparatedValues);
				// The precision is the leading number Val finds in the text that follows ",[D" in
				// what is left after the fourth comma.
				commaSeparatedValues = GlobalFunctions.FindAfter(tbLinkFormulaText, ",[D");
				RoundingPrecision = Convert.ToInt32(VB.Conversion.Val(commaSeparatedValues));
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Each token parser below tests for substrings in a fixed order and assigns its last case
		/// to any token it doesn't recognise. For zero style that last case is Blank.
		/// </summary>
		private void SetFormula_ZeroStyle(string formula)
		{
			try
			{
				if (formula.IndexOf("ZY", StringComparison.CurrentCulture) >= 0)
				{
					ZeroStyle = ZeroStyle.Hyphen;
				}
				else
				{
					if (formula.IndexOf("Z0", StringComparison.CurrentCulture) >= 0)
					{
						ZeroStyle = ZeroStyle.Comma;
					}
					else
					{
						ZeroStyle = ZeroStyle.Blank;
					}
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		private void SetFormula_NegativeStyle(string formula)
		{
			try
			{
				if (formula.IndexOf("SR", StringComparison.CurrentCulture) >= 0)
				{
					NegativeStyle = NegativeStyle.Paranthesis;
				}
				else if (formula.IndexOf("SP", StringComparison.CurrentCulture) >= 0)
				{
					NegativeStyle = NegativeStyle.SignBeforeNumber;
				}
				else
				{
					NegativeStyle = NegativeStyle.SignAfterNumber;
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Unlike the Excel path, whose default is Actual, a sign token that is neither NA nor NR
		/// gives Absolute here.
		/// </summary>
		private void SetFormula_SignOption(string formula)
		{
			try
			{
				if (formula.IndexOf("NA", StringComparison.CurrentCulture) >= 0)
				{
					SignOption = SignOptions.Actual;
				}
				else if (formula.IndexOf("NR", StringComparison.CurrentCulture) >= 0)
				{
					SignOption = SignOptions.Reverse;
				}
				else
				{
					SignOption = SignOptions.Absolute;
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Any token other than NC or NT gives Percent.
		/// </summary>
		private void SetFormula_NumericStyle(string formula)
		{
			try
			{
				if (formula.IndexOf("NC", StringComparison.CurrentCulture) >= 0)
				{
					NumericStyle = NumericStyle.Currency;
				}
				else if (formula.IndexOf("NT", StringComparison.CurrentCulture) >= 0)
				{
					NumericStyle = NumericStyle.Thousands;
				}
				else
				{
					NumericStyle = NumericStyle.Percent;
				}
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		public void FormatValue()
		{
			try
			{
				// The request wraps this model, and the formatted text is copied back from the
				// request once TBLinkOptions has run.
				var tbLinkInsertRequest = new TBLinkInsertRequest(this, null);
				var tbLinkOptions = new TBLinkOptions(tbLinkInsertRequest, _commandContext);
				
				tbLinkOptions.FormatValue();

				TbLinkResultValueText = tbLinkInsertRequest.TbLinkResultValueText;
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		private string RoundTbLinkFormula()
		{
			try
			{
				var formula = TbLinkFormula;

				if (string.IsNullOrWhiteSpace(formula))
				{
					return string.Empty;
				}

				// A leading "=" is removed before wrapping, so the sign wrapper goes around the
				// bare expression.
				if (VB.Strings.Left(formula, 1) == "=")
				{
					formula = VB.Strings.Right(formula, (formula.Length - 1));
				}

				// Example: "=TB(1)" with Reverse, Rounding on and precision 2 becomes "-(TB(1))"
				// and then "ROUND(-(TB(1)),2)". With Actual the expression is not wrapped.
				if (SignOption == SignOptions.Reverse)
				{
					formula = "-(" + formula + ")";
				}
				else
				{
					if (SignOption == SignOptions.Absolute)
					{
						formula = "ABS(" + formula + ")";
					}
				}

				// Execute the rounding method
				formula = ApplyRounding(formula, Rounding, RoundingPrecision);

				return formula;
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Wraps the formula in ROUND(...,precision) only when rounding is on. The precision is a
		/// decimal, so an int value such as 2 is written as "2".
		/// </summary>
		public string ApplyRounding(string tbLinkformula, bool roundTheResult, decimal roundingPrecision)
		{
			try
			{
				var result = tbLinkformula;

				// if round selected
				if (roundTheResult)
				{
					//If there are any total text formulas in the Tb Link formula then exclude them from rounding.
					if ((tbLinkformula.ToUpper().IndexOf("[ACCOUNT]", StringComparison.CurrentCulture) + 1) == 0 &&
						(tbLinkformula.ToUpper().IndexOf("UQ-", StringComparison.CurrentCulture) + 1) == 0 &&
						(tbLinkformula.ToUpper().IndexOf("[DESCRIPTION]", StringComparison.CurrentCulture) + 1) == 0)
					{
						// Leaves alone a formula that already starts with "ROUND(" and ends with
						// ")", or starts with "(ROUND(" and ends with "))", so rebuilding does not
						// add a second rounding.
						if ((VB.Strings.Left(tbLinkformula, 6).ToUpper() != "ROUND(") ||
							(VB.Strings.Right(tbLinkformula, 1) != ")"))
						{
							if ((VB.Strings.Left(tbLinkformula, 7).ToUpper() != "(ROUND(") ||
								(VB.Strings.Right(tbLinkformula, 2) != "))"))
							{
								result = "ROUND(" + tbLinkformula + "," + roundingPrecision + ")";
							}
						}
					}
				}

				return result;
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		public void ResetDataAccessObjectAndTbIntId()
		{
			try
			{
				// The field is cleared before Configure, which receives both fields by ref and can
				// set the data layer and the trial balance id from the binder and the selected
				// workpaper.
				_dataLayerAccessObject = null;
				AoDB.Configure((BinderGuid) BinderGuid, TbWorkpaperGuid, ref _trialBalanceIntId, ref _dataLayerAccessObject);
			}
			catch (Exception ex)
			{
				throw;
			}
		}
	}
}
