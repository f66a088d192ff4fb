/*
 * Fills header cells of the report's Excel sheet, sets up the report object, and builds account
 * and trial-balance queries. The SetRow methods all write through the shared
 * LegacyReportsGlobalVariables.oxlAPP around the same base_row field: SetRow10 writes one row
 * above it, SetRow11 writes on it, and SetRow12 writes one row below. GetTBType runs its query on
 * the connection it is given. The two account methods only return SQL text for a caller to run.
 */
using System;
using System.Data.Common;
using UpgradeHelpers.VB6;
using UpgradeHelpers.VB6.DB.ADO;
using Microsoft.Office.Interop.Excel;
namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyGeneralLedgerReport
	{
		/// <summary>
		/// Takes its row from base_row, so base_row must be set before this is called.
		/// </summary>
		private void SetRow10()
		{
			try
			{
				SetTitle(base_row - 1);
			LegacyReportsGlobalVariables.oxlAPP.Cells[base_row - 1, 7].Value2 = con_TxtBegEnd;
				LegacyReportsGlobalVariables.oxlAPP.Cells[base_row - 1, 12].Value2 = con_END_OF_LINE;
				
			}
			catch (Exception ex)
			{

				throw;
			}
		}
		private void SetRow11()
		{
			try
			{
				SetTitle(base_row);
				LegacyReportsGlobalVariables.oxlAPP.Cells[base_row, 1].Value2 = -2;
				
			}
			catch (Exception ex)
			{

				throw;
			}
		}

		private void SetRow12()
		{
			try
			{
				LegacyReportsGlobalVariables.oxlAPP.Cells[base_row + 1, 1].Value2 = -2;
				
			}
			catch (Exception ex)
			{

				throw;
			}
		}

		/// <summary>
		/// Stores the progress bar factory without calling it. The date format is read from the
		/// localizer once, here at construction.
		/// </summary>
		public LegacyGeneralLedgerReport(System.Func<Infrastructure.Interfaces.IProgressBar> progressBarFactory)
		{
			try
			{
				_progressBarFactory = progressBarFactory;
				m_sDateFormat = TrialBalance.Infrastructure.Localizer.DateFormatShort;
				g_GlobalTBLinkSearch = new DAL.TBSearchController();
				
			}
			catch (Exception ex)
			{

				throw;
			}
		}

		private int GetTBType(DbConnection oCN, int lTbid)
		{
			int result = 0;
			try
			{
				string sSQL = "";

				sSQL = sSQL + "SELECT     TrialBalanceTypeIntID AS Type " + " FROM         TB_LocalAdmin.dbo.TrialBalance " + " WHERE     TrialBalanceIntID =  " + Convert.ToString(lTbid) + "";

				ADORecordSetHelper recordset = ADORecordSetHelper.Open(sSQL, oCN, string.Empty);
				// Only the first matching row's Type is read.
				if (!recordset.EOF)
				{
					result = Convert.ToInt32(recordset["Type"]);
				}
				else
				{
					// A trial balance id with no matching row yields -1 rather than an exception.
					result = -1;
				}

			}
			catch (Exception ex)
			{

				throw;
			}
			return result;
		}
		/// <summary>
		/// Every row gets Rounding, bDelete and XBRL as the constant 0. GetAccountInfoByUID instead
		/// reads the stored rounding and allow-delete flags.
		/// </summary>
		private string SelectAllAccountsList(int trialbalanceid)
		{
			string result = String.Empty;
			try
			{
				string sql = "SELECT   TrialBalanceIntID " +
				",  AccountIntID AS UID" +
				",  AccountCharNo AS Account" +
				",Description" +
				", AccountClassIntID" +
				", RatioClassIntID" +
				", DivisionIntID" +
				", ForeignCurrencyExchangeRateTypeIntID" +
				", 0 AS Rounding" +
				", 0 AS bDelete" + //Allow Delete
				", CurrencySymbol" +
				", SignFlg" +
				", FlipDisplayFlg" +
				", InactiveFlg AS Inactive" +
				", 0 AS XBRL" +
				", IsRetainedEarningsAccountFlg AS RetEarn" +
				", LastUpdatedDtTm " +
				"FROM ACCOUNT WHERE TrialBalanceIntID = " + trialbalanceid + " ORDER BY AccountCharNo";
			 
			
				result = sql;

			}
			catch (Exception ex)
			{

				throw;
			}
			return result;
		}
		/// <summary>
		/// Uses the same column aliases as SelectAllAccountsList, so both result sets can be read
		/// the same way, but it is filtered to a single AccountIntId.
		/// </summary>
		private string GetAccountInfoByUID(int trialbalanceid, int accountintid)
		{
			string result = String.Empty;
			try
			{
				string sql = "SELECT   TrialBalanceIntID " +
				",  AccountIntID AS UID" +
				",  AccountCharNo AS Account" +
				",Description" + 
				", AccountClassIntID" +
				", RatioClassIntID" +
				", DivisionIntID" +
				", ForeignCurrencyExchangeRateTypeIntID" +
				", IsRoundingAccountFlg AS Rounding" +
				", AllowDeleteFlg AS bDelete" + 
				", CurrencySymbol" +
				", SignFlg" +
				", FlipDisplayFlg" +
				", InactiveFlg AS Inactive" +
				", 0 AS XBRL" +
				", IsRetainedEarningsAccountFlg AS RetEarn" +
				", LastUpdatedDtTm " +
				"FROM ACCOUNT WHERE TrialBalanceIntID = " + trialbalanceid + " AND AccountIntId = " + accountintid + " ORDER BY AccountCharNo";
				result = sql;

			}
			catch (Exception ex)
			{

				throw;
			}
			return result;
		}
	}
}
