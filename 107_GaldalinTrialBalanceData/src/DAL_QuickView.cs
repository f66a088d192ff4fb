/*
 * Reads the grouping lists of one trial balance into a DataSet through the supplied access layer,
 * giving each column the short alias callers read.
 */
using System.Data;
using Galdalin.TrialBalance.DAL.COMInterop;
using PostSharp.Extensibility;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Data
{
	public class DAL_QuickView
	{
		
		public static DataSet DAL_GetGrouping(int trialBalanceIntId, AccessDataLayer accessDataLayer)
		{
			string sql;
			DataSet famTemp;
			// The id is put into the text by string.Format, so 42 gives TrialBalanceIntID = 42,
			// and rows come back sorted by GroupingListIntID; bNoDelete is always an empty-string
			// column.
			sql = string.Format("\r\n" + 
				"SELECT \r\n" + 
				"    Name AS GrpName, \r\n" + 
				"    GroupingListIntID AS UID, \r\n" + 
				"    TaxEntityNumber AS iTax,  \r\n" + 
				"    '' AS bNoDelete,\r\n" +
				"    VendorTypeIntID AS VendorTypeID,  \r\n" + 
				"    SelectedGroupingListFlg AS Selected, \r\n" + 
				"    Sequence, \r\n" + 
				"    M3IntStatus AS iM3Status, \r\n" + 
				"    CreationIntYear AS iYear  \r\n" + 
				"FROM  \r\n" + 
				"    GroupingList with (NOLOCK)\r\n" + 
				"WHERE \r\n" + 
				"    TrialBalanceIntID = {0} \r\n" + 
				"ORDER BY \r\n" + 
				"    GroupingListIntID", trialBalanceIntId);
			famTemp = accessDataLayer.GetConnDataSetCI(sql);
			return famTemp;
		}
	}
}
