/*
 * Gives trial balance data to callers as ADO recordsets, strings and XML. InitTBConn must run
 * first: through SetComInteropValues it looks up the trial balance, writes its integer id into
 * TBSummaryGlobalVariables.gTrialBalanceIntID, and builds the connection string. It also keeps the
 * AccessDataLayer connection and the two guids. Each Get…List method then opens its own ADODB
 * connection with that string and filters rows by the global id. The two static methods skip this
 * instance state, fetch a connection per call and pass it to TBSummaryBuilder to write XML.
 */
using System;
using System.Globalization;
using System.Xml;
using PostSharp.Aspects;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Aspects;
using Galdalin.TrialBalance.Infrastructure.Enums;
using ADODB;

namespace Galdalin.TrialBalance.BL.TBSummary
{
	public class TBSummaryTrialBalance
	{
		/// <summary>
		/// Connection returned by TBSummaryGlobalVariables.GetTBConn in InitTBConn;
		/// GetBalanceColumnList only runs its query when this is set.
		/// </summary>
		private AccessDataLayer m_oConn;
		/// <summary>
		/// Stays empty until SetComInteropValues succeeds; every recordset method opens its
		/// connection with it.
		/// </summary>
		private string conectionString = string.Empty;

		private string m_sBinderGuid = string.Empty;

		public string BinderGuid
		{
			[Trace]
			get
			{
				return m_sBinderGuid;
			}
		}

		private string m_sTBGuid = string.Empty;

		public string TBGuid
		{
			[Trace]
			get
			{
				return m_sTBGuid;
			}
		}

		private string m_sTBName = string.Empty;

		public string TBName
		{
			[Trace]
			get
			{
				return m_sTBName;
			}
		}

		/// <summary>
		/// Returns false on any failure instead of throwing. Because SetComInteropValues receives
		/// the global id by ref and sets it to 0 when it fails, later queries then filter on
		/// TrialBalanceIntID = 0.
		/// </summary>
		[Trace]
		public bool InitTBConn(ref string binderGuid, ref string tbGuid)
		{
			try
			{
				string dbName = string.Empty;
				string dbPath = string.Empty;

				// dbPath is empty, so the TrialBalanceGuid passed here is only used if IsValid
				// accepts it; otherwise the lookup goes by binder and workpaper guid.
				SetComInteropValues((BinderGuid)binderGuid, (WorkpaperGuid)tbGuid, ref TBSummaryGlobalVariables.gTrialBalanceIntID, (TrialBalanceGuid)dbPath, ref dbName);
				m_oConn = TBSummaryGlobalVariables.GetTBConn(binderGuid, tbGuid);
				m_sBinderGuid = binderGuid;
				m_sTBGuid = tbGuid;

				// Must come after the guid fields are set, because GetTBInfo reads them.
				m_sTBName = GetTBInfo(1);
				
				return true;
			}
			catch (System.Exception)
			{
				// ?... eat all exceptions
				return false;
			}
		}

		[Trace]
		public bool SetComInteropValues(BinderGuid binderGuid, WorkpaperGuid workpaperGuid
			, ref int trialBalanceIntId, TrialBalanceGuid trialBalanceGuid, ref string dbName)
		{
			try
			{
				using (var context = Context.Instance)
				{
					// A valid trial balance guid takes priority over the binder and workpaper
					// pair.
					var trialBalance = trialBalanceGuid.IsValid ? context.GetTrialBalance(trialBalanceGuid) : context.GetTrialBalance(binderGuid, workpaperGuid);
					// A missing trial balance is turned into an exception so the catch below
					// zeroes the id.
					if (trialBalance == null)
						throw new Exception();

					trialBalanceIntId = (int)trialBalance.DataModel.TrialBalanceIntId;
					dbName = trialBalance.DataModel.BinDatabaseName;

					// The server comes from the logged-on SQL computer name, the catalog from the
					// trial balance's bin database, and the password from DBPasswordManager for
					// that computer.
					conectionString = string.Format(
							"Provider=MSOLEDBSQL;Encrypt=false;TrustServerCertificate=true;Data Source={0}\\PROFXENGAGEMENT;Initial Catalog={1};User Id=se;Password={2};"
							, CurrentUserEntity.LogonSqlComputerName
							, dbName
							, DBPasswordManager.GetPassword(CurrentUserEntity.LogonSqlComputerName));

					return true;
				}
			}
			catch
			{
				// The out value is reset before rethrowing, so a caller holding the global by ref
				// sees 0 rather than a stale id.
				trialBalanceIntId = 0;
				throw;
			}
		}

		[Trace]
		public string GetTBInfo(int eInfoWanted)
		{
			// The int is cast straight to TrialBalanceInfoIndex, and the stored binder and
			// workpaper guids pick the trial balance.
			return TrialBalanceEntityQueries.GetTBInfo((BinderGuid)m_sBinderGuid
				, (WorkpaperGuid)m_sTBGuid, (TrialBalanceInfoIndex)eInfoWanted);
		}

		[Trace]
		public ADODB.Recordset GetAccountDetailList()
		{
			try
			{
				// A new connection is opened on each call and is not closed here; the returned
				// recordset stays tied to it.
				var oConn = new ADODB.ConnectionClass();
				var oRS = new ADODB.RecordsetClass();

				// Left joins keep accounts with no grouping mapping, so their grouping columns
				// come back null. G1 finds the level-1 grouping with the same first-level index to
				// name the parent group. Rounding turns the 'F' flag into 0 and any other value
				// into 1.
				string sSQL = " SELECT A.AccountIntID AS UID, A.AccountCharNo AS Account, A.Description AS Description,  " +
					" Case A.IsRoundingAccountFlg WHEN 'F' THEN 0 ELSE 1 END AS Rounding, " + 
					" A.AllowDeleteFlg AS bDelete, A.InactiveFlg AS Inactive, A.IsRetainedEarningsAccountFlg AS RetEarn, " +
					" G.Name AS [Name], G.FirstLevelIndex AS RootID1, G.SecondLevelIndex AS RootID2, G.GroupingLevel AS grplevel, " +
					" G.GroupingListIntID AS GroupingListID, " +
					" Case G.GroupingLevel WHEN NULL THEN 'None' Else 'Group : [' + G.FirstLevelIndex + '] ' + G1.Name END AS Groups, " +
					" Case G.GroupingLevel WHEN NULL THEN 'None' Else " + 
					" Case G.GroupingLevel WHEN 2 THEN 'Subgroup : [' + G.SecondLevelIndex + '] ' + G.Name Else 'None' End END As SubGroups "  +
					" FROM Account A" +
					" LEFT JOIN MapAccountGrouping M " +
					" ON (A.AccountIntID = M.AccountIntID AND A.TrialBalanceIntID = M.TrialBalanceIntID) " +
					" LEFT JOIN Grouping G " +
					" ON (G.GroupingIntID= M.GroupingIntID AND G.TrialBalanceIntID = M.TrialBalanceIntID) " +
					" LEFT JOIN Grouping G1 " +
					" ON (G1.FirstLevelIndex = G.FirstLevelIndex AND G1.GroupingLevel = 1 AND G.TrialBalanceIntID = G1.TrialBalanceIntID) " +
					" WHERE A.TrialBalanceIntID = " + TBSummaryGlobalVariables.gTrialBalanceIntID.ToString() +
					" ORDER BY G.GroupingListIntID, G.FirstLevelIndex, G.SecondLevelIndex ";

				oConn.Open(conectionString, null, null, 0);
				oRS.Open(sSQL, oConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockOptimistic, -1);

				return oRS;
			}
			catch ( System.Exception  exc)
			{
				// Rethrows unchanged, so the caller gets the original exception and stack.
				throw ;
			}
		}

		[Trace]
		public ADODB.Recordset GetGroupingListList()
		{
			try
			{
				var oConn = new ADODB.ConnectionClass();
				var oRS = new ADODB.RecordsetClass();

				// Grouping lists of the current trial balance, in their Sequence order.
				string sSQL = "SELECT GroupingListIntID AS UID, Name AS GrpName FROM GroupingList WHERE TrialBalanceIntID = " +
					TBSummaryGlobalVariables.gTrialBalanceIntID.ToString() + " ORDER BY Sequence";

				oConn.Open(conectionString, null, null, 0);
				oRS.Open(sSQL, oConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockOptimistic, -1);

				return oRS;
			}
			catch ( System.Exception  exc)
			{
				throw ;
			}
		}

		[Trace]
		public ADODB.Recordset GetBalanceColumnList()
		{
			try
			{
				var oConn = new ADODB.ConnectionClass();
				var oRS = new ADODB.RecordsetClass();

				// With no stored connection the recordset is returned unopened.
				if (m_oConn != null)
				{
					// Write-up trial balances keep every mapping id above 0. Others keep only ids
					// above 2, so mappings 1 and 2 are left out. Only category 2 balance types for
					// the current period (PriorPeriodNo 0) are returned.
					int iBalType = AoDB.IsWriteUpTBByConn(m_oConn, TBSummaryGlobalVariables.gTrialBalanceIntID) ? 0 : 2;
					string sSQL = " SELECT  m.BalanceTypePeriodMappingIntID AS UID, m.Abbreviation AS Abbrev, " +
						" m.Description AS Name, t.CategoryIntID AS Type " +
						" FROM  BalanceTypePeriodMapping m " +
						" INNER JOIN luBalanceType t ON m.BalanceTypeIntID = t.BalanceTypeIntID " +
						" WHERE (t.CategoryIntID = 2) " +
						" AND m.PriorPeriodNo=0 " +
						" AND m.trialbalanceintid = " + TBSummaryGlobalVariables.gTrialBalanceIntID.ToString() +
						" AND m.BalanceTypePeriodMappingIntID >" + iBalType.ToString() +
						" ORDER BY m.BalanceTypePeriodMappingIntID ";

					oConn.Open(conectionString, null, null, 0);
					oRS.Open(sSQL, oConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockOptimistic, -1);
				}

				return oRS;
			}
			catch ( System.Exception  exc)
			{
				throw ;
			}
		}

		[Trace]
		public ADODB.Recordset GetPPBalanceColumnList(int iCurBalanceCol)
		{
			try
			{
				var oConn = new ADODB.ConnectionClass();
				var oRS = new ADODB.RecordsetClass();

				// Lists the prior-period mappings (PriorPeriodNo > 0) of one current balance type,
				// in ascending period order. Type is fixed at 6 for every row.
				string sSQL = "SELECT    m.BalanceTypePeriodMappingIntID as UID, m.Abbreviation AS Abbrev, " +
					"m.Description AS Name,6 as Type, m.PriorPeriodNo AS PriPeriod, t.BalanceTypeIntID as CurrentColID " +
					"FROM    BalanceTypePeriodMapping as m INNER JOIN luBalanceType as t ON m.BalanceTypeIntID = t.BalanceTypeIntID " +
					"WHERE m.trialBalanceIntID = " + TBSummaryGlobalVariables.gTrialBalanceIntID.ToString() +
					" AND m.BalanceTypeIntID = " + iCurBalanceCol.ToString() + " AND (m.PriorPeriodNo > 0) ORDER BY m.PriorPeriodNo";

				oConn.Open(conectionString, null, null, 0);
				oRS.Open(sSQL, oConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockOptimistic, -1);

				return oRS;

			}
			catch (Exception exc)
			{
				throw ;
			}
		}

		[Trace]
		public ADODB.Recordset GetPPBalanceColumn(int iCurBalanceCol, int iPeriod)
		{
			try
			{
				var oConn = new ADODB.ConnectionClass();
				var oRS = new ADODB.RecordsetClass();

				// Same source as GetPPBalanceColumnList but narrowed to one period; for example
				// iPeriod 1 returns only the first prior period of that balance type.
				string sSQL = "SELECT    m.BalanceTypePeriodMappingIntID as UID, m.Abbreviation AS Abbrev, " +
					"m.Description AS Name, m.PriorPeriodNo AS PriPeriod, t.BalanceTypeIntID as CurrentColID " +
					"FROM    BalanceTypePeriodMapping as m INNER JOIN luBalanceType as t ON m.BalanceTypeIntID = t.BalanceTypeIntID " +
					"WHERE m.trialBalanceIntID = " + TBSummaryGlobalVariables.gTrialBalanceIntID.ToString() +
					" AND m.BalanceTypeIntID = " + iCurBalanceCol.ToString() + " AND m.PriorPeriodNo = " +
					iPeriod.ToString() + " ORDER BY m.PriorPeriodNo";

				oConn.Open(conectionString, null, null, 0);
				oRS.Open(sSQL, oConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockOptimistic, -1);

				return oRS;

			}
			catch( System.Exception  exc)
			{
				throw ;
			}
		}

		[Trace]
		public ADODB.Recordset GetGrouping(int iGroupingListUID)
		{
			try
			{
				var oConn = new ADODB.ConnectionClass();
				var oRS = new ADODB.RecordsetClass();

				// Groupings of one grouping list, sorted so each first-level entry is followed by
				// its second-level entries.
				string sSQL = "SELECT " +
					"  GroupingIntID AS UID, FirstLevelIndex AS RootID1, SecondLevelIndex AS RootID2, Name, GroupingLevel As grpLevel, GroupingListIntID As GroupingListID " +
					"FROM " +
					"  Grouping " +
					"WHERE " +
					" (GroupingListIntID = " + iGroupingListUID.ToString() + ") " +
					"AND TrialBalanceIntID = " + TBSummaryGlobalVariables.gTrialBalanceIntID.ToString() +
					" ORDER BY FirstLevelIndex, SecondLevelIndex ";

				oConn.Open(conectionString, null, null, 0);
				oRS.Open(sSQL, oConn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockOptimistic, -1);
				return oRS;

			}
			catch (System.Exception  exc)
			{
				throw ;
			}
		}

		[Trace]
		public string GetTBLinkRatioClass(int eTBLinkRatioClass)
		{
			// Each of these three methods casts the int to its enum and returns the abbreviation
			// from GlobalFunctions.
			return GlobalFunctions.GetRatioClassAbbrev((RatioClass)eTBLinkRatioClass);
		}

		[Trace]
		public string GetTBLinkAccountType(int eTBLinkAccountType)
		{
			return GlobalFunctions.GetAccountTypeAbbrev((AccountType)eTBLinkAccountType);
		}

		[Trace]
		public string GetTBLinkAccountClass(int eTBLinkAccountClass)
		{
			return GlobalFunctions.GetAccountClassAbbrev((AccountClass)eTBLinkAccountClass);
		}

		[Trace]
		public static string GetTBGroupingAndColumn(string binderGuid, string tbGuid)
		{
			try
			{
				string sXML = string.Empty;
				// Gets its own connection by guid and does not use InitTBConn state. When no
				// connection is found an empty string is returned.
				AccessDataLayer oConnection = TBSummaryGlobalVariables.GetTBConn(binderGuid, tbGuid);
				if (oConnection != null)
				{
					var oXBuilder = new TBSummaryXmlBuilder();
					XmlNode oRoot = oXBuilder.InitRoot("TBGRPCOL");

					// Groupings are appended to the TBGRPCOL root before columns.
					TBSummaryBuilder.BuildTBGrouping(oXBuilder, oRoot, oConnection);
					TBSummaryBuilder.BuildTBColumn(oXBuilder, oRoot, oConnection);

					sXML = oXBuilder.GetXmlString();
				}
				return sXML;
			}
			catch (System.Exception  exc)
			{
				throw ;
			}
		}

		[Trace]
		public static string GetTBDetail(string binderGuid, string tbGuid, string sGrouping, ref string sColumn)
		{
			try
			{
				string sXML = string.Empty;
				// A blank grouping returns an empty string and leaves sColumn untouched.
				if (sGrouping.Trim() != string.Empty)
				{
					// The column is checked with the current culture, and sColumn is passed by ref
					// so the caller sees any change. For example, "abc" or "  " becomes "0".
					if (sColumn.Trim() == string.Empty ||
						double.TryParse(sColumn, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out double dblValue) == false)
					{
						sColumn = "0";
					}

					AccessDataLayer oConnection = TBSummaryGlobalVariables.GetTBConn(binderGuid, tbGuid);
					if (oConnection != null)
					{
						var oXBuilder = new TBSummaryXmlBuilder();
						XmlNode oRoot = oXBuilder.InitRoot("TBDETAIL");

						// Sections go under TBDETAIL in this order: quick view, diagnostics,
						// journal entry list, then import date and time.
						TBSummaryBuilder.BuildTBQuickView(oXBuilder, oRoot, oConnection, binderGuid, tbGuid, sGrouping, sColumn);

						TBSummaryBuilder.BuildTBDiagnostics(oXBuilder, oRoot, oConnection);
						// The connection is passed by ref, so this call may replace it.
						TBSummaryBuilder.BuildTBJEList(oXBuilder, oRoot, ref oConnection);

						// The workpaper's file path is looked up by the same binder and workpaper
						// guids.
						TBSummaryBuilder.BuildTBImportTBDateTime(oXBuilder, oRoot, binderGuid, tbGuid
							, WorkpaperEntityQueries.GetFilePath((BinderGuid)binderGuid, (WorkpaperGuid)tbGuid)
							);

						sXML = oXBuilder.GetXmlString();
					}
				}
				return sXML;
			}
			catch (System.Exception  exc)
			{
				throw ;
			}
		}
	}
}
