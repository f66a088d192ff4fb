/*
 * Supplies fund index lists and balance type period rows as DataSets. GetFundIndexDataSet picks
 * one of three queries by fund level. GetBalanceTypePeriod chooses between its own query and
 * AccessDataLayer.GetColumnPPStart.
 */
using System.Data;
using System.Windows.Forms;
using Galdalin.TrialBalance.DAL.COMInterop;
using PostSharp.Aspects;
namespace Galdalin.TrialBalance.Data
{
	public class DAL_TBLinkInsert
	{
        public static DataSet GetFundIndexDataSet(int fundLevel, AccessDataLayer dataAccessObject, int trialBalanceIntId)
		{
            string sQuery;
            DataSet returnvalDataset;

            // Level 1 lists fund types, level 2 lists fund subtypes keyed type|subtype, and level
            // 3 lists single funds keyed by FundCharID. Every other level, 0 included, builds no
            // query.
            switch (fundLevel)
            {
                case 0:
                    sQuery = string.Empty;
                    break;
                case 1:
                    sQuery = string.Format(@"
Select 
    FundTypeIndex as findex, 
    Description 
From 
    FundType with (NOLOCK)
Where 
    TrialBalanceIntID = {0}
Order By Sequence", trialBalanceIntId);
                    break;
                case 2:
                    // fIndex joins the two indexes with a pipe, so type A and subtype B give A|B.
                    // The inner join leaves out fund types that have no subtypes.
                    sQuery = string.Format(@"
SELECT 
    FundType.FundTypeIndex + '|' + FundSubType.FundSubTypeIndex as fIndex, 
    FundSubType.Description, 
    FundType.FundTypeIndex, 
    FundSubType.FundSubTypeIndex 
FROM 
    FundType  with (NOLOCK) INNER JOIN FundSubType with (NOLOCK) ON 
            FundType.TrialBalanceIntID = FundSubType.TrialBalanceIntID 
        AND FundType.FundTypeIntID = FundSubType.FundTypeIntID 
WHERE 
    FundType.TrialBalanceIntID = {0} 
ORDER BY FundSubType.Sequence", trialBalanceIntId);
                    break;
                case 3:
            // The left outer join keeps funds that have no subtype. The CASE appends " | subtype"
            // only when the subtype index is non-null and non-empty, so a fund of type A with no
            // subtype shows Description | A.
            sQuery = string.Format(@"
SELECT 
    Fund.FundCharID AS fIndex, 
    Fund.Description 
    + ' | ' + FundType.FundTypeIndex 
	+ CASE
		WHEN (ISNULL(FundSubType.FundSubTypeIndex, '') = '') THEN ''
		ELSE ' | ' + FundSubType.FundSubTypeIndex
	  END
    as Description,
    FundType.FundTypeIndex, 
    FundSubType.FundSubTypeIndex
FROM 
    Fund with (NOLOCK) INNER JOIN FundType with (NOLOCK) ON 
            Fund.TrialBalanceIntID = FundType.TrialBalanceIntID 
        AND Fund.FundTypeIntID = FundType.FundTypeIntID 
        LEFT OUTER JOIN  FundSubType with (NOLOCK) ON 
                Fund.TrialBalanceIntID = FundSubType.TrialBalanceIntID 
            AND Fund.FundSubTypeIntID = FundSubType.FundSubTypeIntID 
            AND FundType.TrialBalanceIntID = FundSubType.TrialBalanceIntID 
            And FundType.FundTypeIntID = FundSubType.FundTypeIntID 
WHERE 
    Fund.TrialBalanceIntID = {0} 
ORDER BY fIndex", trialBalanceIntId);
                    break;
                default:
                    sQuery = string.Empty;
                    break;
            }

            if (!string.IsNullOrEmpty(sQuery))
            {
                returnvalDataset = dataAccessObject.GetConnDataSetCI(sQuery);

            }
            else
            {
                // With no query, this returns a DataSet holding one table with no rows, so
                // Tables[0] exists but is empty.
                returnvalDataset = new DataSet("empty data set");
                returnvalDataset.Tables.Add();
            }

            return returnvalDataset;
		}

		public static DataSet GetBalanceTypePeriod(int columnUid, int trialBalanceIntId, bool consolidated, AccessDataLayer accessDataLayer)
		{
            DataSet dataSet;
            string sQuery;

            // Only a consolidated request with columnUid above 9999 uses the query below. It
            // returns mappings whose Referencedmappingintid equals columnUid and whose
            // PriorPeriodNo is above 0, ordered by UID. So columnUid 10000 with consolidated true
            // runs this query, while 9999, or any value with consolidated false, goes to
            // GetColumnPPStart.
            if (consolidated && columnUid > 9999)
            {
                sQuery = string.Format(@"
SELECT 
    BalanceTypePeriodMappingIntID as UID,
    BalanceTypeIntID as CurrentColID,
    Abbreviation AS Abbrev 
FROM 
    BalanceTypePeriodMapping with (NOLOCK) 
WHERE     
        TrialBalanceIntID = {0} 
    AND Referencedmappingintid = {1} 
    AND (PriorPeriodNo > 0) 
order by 
    uid", trialBalanceIntId, columnUid);

                dataSet = accessDataLayer.GetConnDataSetCI(sQuery);
            }
            else
            {
                dataSet = accessDataLayer.GetColumnPPStart(trialBalanceIntId, columnUid);
            }

            return dataSet;
		}
	}

}
