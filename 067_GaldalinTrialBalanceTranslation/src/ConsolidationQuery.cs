/*
 * Builds SQL text for reading consolidation setup. Each static method formats a trial balance id
 * into a SELECT over Consolidation, BalanceTypePeriodMapping or Account, and returns the text
 * without running it. Some methods also take a sort choice, a balance type or a subsidiary
 * document GUID. The methods share no state and can be called in any order. Each one traces an
 * exception and then rethrows it.
 */
#pragma warning disable 1591

namespace Galdalin.TrialBalance.Translation
{
	using System;
	using Galdalin.CommonLibrary.Tracing;
	using PostSharp.Extensibility;
	using PostSharp.Aspects;
	using Galdalin.CommonLibrary.Validation;
	using System.Diagnostics.CodeAnalysis;

	public static class ConsolidationQuery
	{
		/// <summary>
		/// Returns one row per consolidation row of the trial balance, with the columns renamed to
		/// short aliases such as subGUID and ConLevel. The orderBy argument chooses only the sort.
		/// </summary>
		public static string GetSubsidiaryTrialBalances(System.Int32 trialBalanceIntId, System.Int32 orderBy)
		{
			try
			{
				string orderByStr;

				// Only orderBy 1 sorts by Sequence. Any other value, including 0 or a negative
				// number, sorts by the bPreference alias in descending order. For id 42 and
				// orderBy 1 the text ends with "TrialBalanceIntID = 42 ORDER BY Sequence".
				if (orderBy == 1)
				{
					orderByStr = "Sequence ";
				}
				else
				{
					orderByStr = "bPreference DESC";
				}

				string sql = string.Format(@"
SELECT     
    SubsidiaryDocGuid AS subGUID, 
    SubsidiaryBalanceTypePeriodMappingIntID AS subColumnUID, 
    SubsidiaryGroupingListIntID AS subGrpListUID, 
    ConsolidateBalanceTypePeriodMappingIntID AS ConColumnID, 
    ConsolidationLevel AS ConLevel, 
    UseNameInThisTrialBalanceFlg AS bPreference, 
    NoOfPriorPeriodToImport AS PPBal, 
    Sequence, 
    RoundToNearestDigit AS RoundNearest,
    LastUpdatedDtTm 
FROM         
    Consolidation 
WHERE     
    TrialBalanceIntID = {0}
ORDER BY {1}", trialBalanceIntId, orderByStr);
				return sql;
			}
			catch(Exception ex)
			{
				// The bare throw rethrows the same exception after it is traced, so callers still
				// see the original stack trace.
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public static string SelectConsRndNearest(System.Int32 trialBalanceIntId)
		{
			try
			{
				string sql;

				// Rows whose RoundToNearestDigit is NULL are filtered out. More than one row comes
				// back if several Consolidation rows of the trial balance have a value set.
				sql = string.Format(@"
SELECT     
    RoundToNearestDigit AS RoundNearest
FROM 
    Consolidation
WHERE 
        RoundToNearestDigit IS NOT NULL 
    AND TrialBalanceIntID = {0}", trialBalanceIntId);
				return sql;

			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public static string GetConsbySubGuid(System.Int32 trialBalanceIntId, String subsidiaryDocGuid)
		{
			try
			{
				// Uses the same columns as GetSubsidiaryTrialBalances, but drops LastUpdatedDtTm,
				// adds an empty TranslationUID and keeps one subsidiary only. The GUID goes in as
				// a quoted literal: null becomes '' and each single quote is doubled, so a'b is
				// written as 'a''b'.
				string sql = string.Format(@"
SELECT     
    SubsidiaryDocGuid AS subGUID, 
    SubsidiaryBalanceTypePeriodMappingIntID AS subColumnUID, 
    SubsidiaryGroupingListIntID AS subGrpListUID,
    ConsolidateBalanceTypePeriodMappingIntID AS ConColumnID, 
    ConsolidationLevel AS ConLevel, 
    UseNameInThisTrialBalanceFlg AS bPreference,
    NoOfPriorPeriodToImport AS PPBal, 
    '' AS TranslationUID, 
    Sequence, 
    RoundToNearestDigit AS RoundNearest
FROM
    Consolidation
WHERE     
        TrialBalanceIntID = {0} 
    AND SubsidiaryDocGuid = '{1}'", trialBalanceIntId, (subsidiaryDocGuid ?? string.Empty).Replace("'", "''"));

				return sql;
			}

			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public static string GetSubisidiarySourceColumns(System.Int32 trialBalanceIntId)
		{
			try
			{
				// Keeps mapping rows with a PriorPeriodNo of 10000 or more that have no
				// referencedmappingintid. PriorPeriodNo is returned as Sequence, and the rows are
				// ordered by mapping id.
				string sql = string.Format(@"
SELECT     
    B.BalanceTypePeriodMappingIntID AS UID, 
    B.Description AS Name,
    B.BalanceTypeIntID AS Type,
    B.Abbreviation AS Abbrev,
    B.Formula, 
    B.PriorPeriodNo AS Sequence,
    B.LastUpdatedDtTm 
FROM         
    BalanceTypePeriodMapping B 
WHERE  
        (B.PriorPeriodNo >= 10000)
    and B.referencedmappingintid is null
    AND     B.TrialBalanceIntID = {0}
order by 
    B.BalanceTypePeriodMappingIntID", trialBalanceIntId);

    
				return sql;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public static string GetConsCurColumns(System.Int32 trialBalanceIntId)
		{
			try
			{
				// Uses the same column list as GetSubisidiarySourceColumns, so both result sets
				// have the same shape. It keeps rows with PriorPeriodNo 0 and a mapping id of at
				// most 3.
				string sql = string.Format(@"
SELECT     
    B.BalanceTypePeriodMappingIntID AS UID, 
    B.Description AS Name,
    B.BalanceTypeIntID AS Type,
    B.Abbreviation AS Abbrev,
    B.Formula, 
    B.PriorPeriodNo AS Sequence,
    B.LastUpdatedDtTm 
FROM         
    BalanceTypePeriodMapping B 
WHERE  
        (B.PriorPeriodNo = 0)
    AND TrialBalanceIntID = {0}
    and b.BalanceTypePeriodMappingIntID <= 3
order by 
    B.BalanceTypePeriodMappingIntID", trialBalanceIntId);

				return sql;

			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public static string GetAllConsAccount(System.Int32 trialBalanceIntId)
		{
			try
			{
				// The constant columns XBRL 'No', Sequence 0 and empty RootID1 and RootID2 give
				// every account row those fields, although no stored value backs them.
				string sql = string.Format(@"
SELECT
    AccountIntID AS UID, 
    AccountCharNo AS Account, 
    Description,
    InactiveFlg AS Inactive, 
    IsRoundingAccountFlg AS Rounding, 
    AllowDeleteFlg AS bDelete,
    'No' as XBRL,
    IsRetainedEarningsAccountFlg AS RetEarn,
    0 as Sequence, 
    '' as RootID1, 
    '' as RootID2 
FROM
    Account
WHERE      
    TrialBalanceIntID = {0}", trialBalanceIntId);
				return sql;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

        public static string GetConsColumnsPP(System.Int32 trialBalanceIntId, int balanceTypeIntID)
        {
            try
            {

                // Placeholder {0} takes balanceTypeIntID and {1} takes trialBalanceIntId, the
                // reverse of the parameter order. Swapping the format arguments would filter on
                // the wrong ids. The rows kept are mappings of that balance type with
                // PriorPeriodNo above 0 whose category is not 5.
                string sql = string.Format(@"
SELECT
    m.BalanceTypePeriodMappingIntID AS UID,
    m.Description AS Name,
    m.Abbreviation AS Abbrev,
    t.CategoryIntID AS Type,
    m.BalanceTypeIntID as CurrentColID,
    m.Formula, 
    m.priorperiodno as Sequence
FROM  
    BalanceTypePeriodMapping m INNER JOIN 
    luBalanceType t ON 
        m.BalanceTypeIntID = t.BalanceTypeIntID
WHERE 
        m.BalanceTypeIntID = {0} 
    AND m.TrialBalanceIntID = {1} 
    AND t.CategoryIntID <> 5
    and m.PriorPeriodNo > 0 ", balanceTypeIntID, trialBalanceIntId);

                return sql;

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
	}
}
#pragma warning restore 1591
