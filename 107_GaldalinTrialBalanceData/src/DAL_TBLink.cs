/*
 * Returns the Sequence of one grouping row, at level 1 or level 2 depending on whether a subgroup
 * index is given, or 0 when no row matches.
 */
using System;
using System.Data;
using System.Windows.Forms;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.TrialBalance.DAL.COMInterop;
using PostSharp.Aspects;
namespace Galdalin.TrialBalance.Data
{
	public static class DAL_TBLink
	{

        private static int GetLinkValueAsInt(DataSet dataset)
        {
            int value;
            if (dataset.Tables[0].Rows.Count > 0)
            {

                // The unboxing cast needs the first column to hold a boxed int; a DBNull or
                // another numeric type throws InvalidCastException.
                value = (int)dataset.Tables[0].Rows[0][0];
                return value;
            }
            else
            {

                value = 0;

                return value;
            }
        }

		public static int GetGroupSequenceNumber(int trialBalanceIntID, int groupingListIntID, string groupIndex, string subgroupIndex, AccessDataLayer accessDataLayer)
		{
            string sQuery = string.Format(@"
SELECT 
    Sequence 
FROM 
    Grouping with (NOLOCK)
WHERE 
        TrialBalanceIntID = {0} 
    AND GroupinglistIntID = {1} 
    AND FirstLevelIndex = '{2}'", trialBalanceIntID, groupingListIntID, groupIndex == null ? null : groupIndex.Replace("'", "''"));

			// A null or empty subgroupIndex selects level 1, so groupIndex A gives FirstLevelIndex
			// = 'A' AND GroupingLevel = 1. Otherwise the second-level index is matched too and
			// level 2 is required.
			if (string.IsNullOrEmpty(subgroupIndex))
			{
                sQuery += " AND GroupingLevel = 1";
			}
			else
			{
                sQuery += " AND SecondLevelIndex = '" + subgroupIndex.Replace("'", "''") + "' AND GroupingLevel = 2";
			}

            int value = GetLinkValueAsInt(accessDataLayer.GetConnDataSetCI(sQuery));

            return value;
		}
	}
}
