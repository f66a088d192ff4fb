/*
 * Contract converting an account grouping template database for a grouping list id, returning a
 * TBStatus plus a status message through an out parameter.
 */
using Galdalin.TrialBalance.TBServicesAPILib;

namespace Galdalin.TrialBalance.BL.Models.Integration
{
	public interface IWrapTBServicesAPIForImport
	{
		TBStatus ConvertAccountGroupingTemplateMDB(string strMDBFile, string strMDBPath, string strDBModelPath, string strSqlComputerName,
			int iGroupingListUID, out string strTBStatusMsg);
	}
}
