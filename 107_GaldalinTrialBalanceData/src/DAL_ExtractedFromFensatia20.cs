/*
 * Looks up a maximum field value for a table through a stored procedure, escaping the table and
 * field names as quoted literals. With the defaults, the trial balance id is 0 and the field name
 * is an empty literal.
 */
using System;
using Galdalin.CommonLibrary;
using System.Data;
using System.Windows.Forms;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.TrialBalance.DAL.COMInterop;
using PostSharp.Aspects;
namespace Galdalin.TrialBalance.Data
{
	public static class DAL_ExtractedFromFensatia20
	{

		public static int GetMaxUID(AccessDataLayer oConn, string sTableName, int lTbid = 0, string sFieldName = "")
		{
			int result;
			string Sql = "";
			ADORecordSetHelper rs;
			int lMaxUID = 0;

			Sql = string.Format(@"
exec USP_TB_Bin_GetMaxFieldValue 
    @i_sTableName='{0}',
    @i_sFieldName='{1}',
    @i_iTrialBalanceIntID= {2}",
                sTableName == null ? null : sTableName.Replace("'", "''"),
                sFieldName == null ? null : sFieldName.Replace("'", "''"),
                lTbid);

            rs = oConn.GetConnDataSetCI(Sql);
			// Both no rows and a DBNull first field give a result of 0.
			if (rs.RecordCount > 0)
			{
				lMaxUID = (Convert.IsDBNull(rs[0])? 0 : GaldalinConvert.ToInt32(rs[0]));
			}

			result = lMaxUID;
			return result;
		}
	}
}
