using ADODB;
using System.Data;
using UpgradeHelpers.VB6.DB;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.DAL.COMInterop
{
    public partial class AccessDataLayer : IAccessDataLayer
	{
		/// <summary>
		/// Returns the recordset built by GetConnDataSetCI from the SQL text that TbLinkQuery
		/// generates; this method only passes the four arguments through unchanged.
		/// </summary>
		public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetJournalEntryHeaderByJEUID(int trialBalanceIntID, int journalEntryDetailIntID, int journalEntryTypeIntID, bool include)
		{
			//'TBRegistry 5/6/2019 Changing query with date format to ISO format
			return GetConnDataSetCI(Galdalin.TrialBalance.Translation.TbLinkQuery.GetJournalEntryHeaderByJEUID(trialBalanceIntID, journalEntryDetailIntID, journalEntryTypeIntID, include));
		}

		public ADORecordSetHelper ReadTBCollection(int trialBalanceIntId, int orderBy)
		{
			// orderBy is passed straight to the query builder, so the row order of the returned
			// subsidiaries depends only on ConsolidationQuery.
			return GetConnDataSetCI(Galdalin.TrialBalance.Translation.ConsolidationQuery.GetSubsidiaryTrialBalances(trialBalanceIntId, orderBy));
		}

		public ADORecordSetHelper SelectConsRndNearest(int trialBalanceIntId)
		{
			return GetConnDataSetCI(Galdalin.TrialBalance.Translation.ConsolidationQuery.SelectConsRndNearest(trialBalanceIntId));
		}

		public ADORecordSetHelper GetConsbySubGuid(int trialBalanceIntId, string SubsidiaryDocGuid)
		{
			return GetConnDataSetCI(Galdalin.TrialBalance.Translation.ConsolidationQuery.GetConsbySubGuid(trialBalanceIntId, SubsidiaryDocGuid));
		}

		/// <summary>
		/// Unlike its neighbours this returns DataSet, so the GetConnDataSetCI overload chosen here
		/// is the one whose result converts to DataSet.
		/// </summary>
		public DataSet SelectDistinctBalanceColumns(int trialBalanceIntID, int start)
		{
			return GetConnDataSetCI(Galdalin.TrialBalance.Translation.ColumnsQuery.SelectDistinctBalanceColumns(trialBalanceIntID, start));
		}

		public ADORecordSetHelper GetConsCurColumns(int trialBalanceIntId)
		{
			return GetConnDataSetCI(Galdalin.TrialBalance.Translation.ConsolidationQuery.GetConsCurColumns(trialBalanceIntId));
		}

		public ADORecordSetHelper GetSubisidiarySourceColumns(int trialBalanceIntId)
		{
			return GetConnDataSetCI(Galdalin.TrialBalance.Translation.ConsolidationQuery.GetSubisidiarySourceColumns(trialBalanceIntId));
		}

		public ADORecordSetHelper GetConsColumnsPP(int trialBalanceIntId, int balanceTypeIntID)
		{
			//'TBRegistry -27/6/2019: To get period packages of selected background
			//'balance subset using BalSubsetBalancePeriodMapping
			return GetConnDataSetCI(Galdalin.TrialBalance.Translation.ConsolidationQuery.GetConsColumnsPP(trialBalanceIntId, balanceTypeIntID));
		}

		public ADORecordSetHelper SelectAllGroupingByIDGrpLevel(int trialBalanceIntID, int groupingListIntID, int groupingLevel)
		{
			return GetConnDataSetCI(Galdalin.TrialBalance.Translation.GroupinglistOptionsQuery.SelectAllGroupingByIDGrpLevel(trialBalanceIntID, groupingListIntID, groupingLevel));
		}

		public ADORecordSetHelper IsBDetail(int trialBalanceIntID, int groupingListIntID, string firstLevelIndex)
		{
			//'TBRegistry - 10/7/2019 This function returns true if this node is a detail.
			//'This is done bu checking if that node has no attachments. Other logics
			//'will called this, to populate balances in the dataset
			return GetConnDataSetCI(Galdalin.TrialBalance.Translation.BaseQuery.IsBDetail(trialBalanceIntID, groupingListIntID, firstLevelIndex));
		}

		public ADORecordSetHelper GetColumnsByTypeIDConsolidated(int trialBalanceIntID, int balanceTypePeriodMappingIntID, int catId1, int catId2, int catId3, int catId4, string glSign)
		{
			//'TBRegistry- 13/8/2019 This function is used to get consolidated columns.
			//'Consolidated columns either have source columns linked
			//'Or have a formula

			return GetConnDataSetCI(Galdalin.TrialBalance.Translation.ColumnsQuery.GetColumnsByTypeIDConsolidated(trialBalanceIntID, balanceTypePeriodMappingIntID, catId1, catId2, catId3, catId4, glSign));
		}

		/// <summary>
		/// conString is ignored and no connection is opened; callers always get a new empty DataSet
		/// with no tables.
		/// </summary>
		public DataSet GetConnect(string conString)
		{
			return new DataSet();
		}
		/// <summary>
		/// Both arguments are ignored; the result is always a new empty DataSet.
		/// </summary>
		public DataSet GetTest(int a, string b)
		{
			return new DataSet();
		}

		//' 13/6/2020 - New approach
		public ADORecordSetHelper GetConnDataSetCINew(string sqlString)
		{
			Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteFunctionCall(sqlString);
			ADORecordSetHelper rstRS;
			// This helper is replaced on the next line, so the value returned is always whatever
			// DataManager gives back.
			rstRS = new ADORecordSetHelper();
			rstRS = DataManager.GetRecordsetSetFromInlineQuery_StoredProc(sqlString);
			return rstRS;
		}

		//' 13/6/2020

		public DataSet GetConnDataSetCIForNesting(string sqlString)
		{

			DataSet rstRS;
			// The SQL text is traced before it runs, so it is recorded even when execution throws.
			Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteFunctionCall(sqlString);

			rstRS = DataManager.GetRecordsetSetFromNestingSP_StoredProc(sqlString);

			return rstRS;
		}

		public ADORecordSetHelper GetRecordsetSetFromNestingSP_StoredProcNewGroupinglist(string sqlString, string sp, string strSelect)
		{
			// sqlString, sp and strSelect reach DataManager unchanged; how they are combined is
			// decided there.
			return DataManager.GetRecordsetSetFromNestingSP_StoredProcNew(sqlString, sp, strSelect);
		}

		public ADORecordSetHelper GetRecordsetforConsolideteTB_StoredProc(string sSQL, string sCTSQL, string sITSQL, string sSyncSQL, string sCISubSQL)
		{

			//'13-12-2018
			//'This function is copy of GetRecordsetSetFromNestingSP_StoredProc function
			//'and converting the code to call in COM dll
			//'This function was earlier written for LeadSheetDesigner work but this
			//'was failing as call from COM dll was not successful

			ADORecordSetHelper rstRS;
			// The five SQL strings are handed over in this fixed order, so a caller must supply
			// them in the same parameter positions.
			rstRS = DataManager.GetRecordsetforConsolideteTB_StoredProc(sSQL, sCTSQL, sITSQL, sSyncSQL, sCISubSQL);
			return rstRS;
		}


		//this method to support the TB.DLL classes to execute storedprocedure in Connection object
		//'TBRegistry 4/11/2019 - Updated to remove SP
		public void ExecuteStoredProcedureADODB(string sqlString)
		{
			// Despite the name, the text goes to DataManager.ExecuteQuery as a plain query and
			// nothing is returned to the caller.
			DataManager.ExecuteQuery(sqlString);
		}

		public void ExecuteMultipleQuery(params string[] query)
		{
			// The whole params array is forwarded as one call; an empty array is passed on as it
			// is.
			DataManager.ExecuteMultipleQuery(query);
		}
	}
}
