/*
 * Counts the non-deleted Fund account segments of one trial balance by building a SQL string from
 * its id and returning the record count of the result.
 */
namespace Galdalin.TrialBalance.Import.Data
{
	using PostSharp.Patterns.Diagnostics;
	using Galdalin.TrialBalance.DAL.COMInterop;
	using Galdalin.TrialBalance.Import;
	
	internal class SqlQueriesWithoutEntity
	{
		[Log(AttributeExclude = false)]
		internal static int CountFundAccountSegments(int trialBalanceIntId, AccessDataLayer connection)
		{
			string SQL = null;
			UpgradeHelpers.VB6.DB.RecordSetHelper recordSet = null;
			int count = 0;
			// The id is an int, so concatenation inserts only its digits.
			SQL = " Select segmentIntID from AccountSegment WHERE AccountSegmentTypeCd = 'Fund' AND IsDeletedFlg='F' AND TrialBalanceIntID =" + (trialBalanceIntId.ToString()) + "";
			recordSet = connection.GetConnDataSetCI((SQL));
			count = recordSet.RecordCount;
			return count;
		}
	}
}
