/*
 * Builds SQL SELECT text for checks on grouping lists, groupings, periods and trial balance type,
 * scoped by the ids passed in and returned for another layer to execute. Several queries are
 * shaped to yield exactly one row, by counting, by COALESCE over an aggregate, or by selecting a
 * variable, so callers can read a scalar without handling an empty result. Exceptions raised while
 * building the text are traced and rethrown.
 */
using Galdalin.CommonLibrary.Tracing;
using System;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.Translation
{
    public static class BaseQuery
    {
        #region TaxEntityNumber
        /// <summary>
        /// COUNT(*) without GROUP BY returns one row, so a trial balance with no qualifying
        /// grouping lists yields Count = 0 rather than no rows. A list counts when its
        /// TaxEntityNumber lies strictly between 0 and 6.
        /// </summary>
        [Log(AttributePriority = 3)]
        public static String IsAnyUSTaxExist(int TrialBalanceIntID)
        {
            try
            {
                String query = String.Empty;
                query = "SELECT     COUNT(*) AS Count "
                    + "FROM         GroupingList "
                    + "WHERE     TrialBalanceIntID =  " + TrialBalanceIntID.ToString()
                    + " AND (TaxEntityNumber > 0) AND (TaxEntityNumber < 6)";

                return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }

        /// <summary>
        /// Returns the creation year and TaxEntityNumber of one grouping list. The inner join to
        /// luVendorType means a list whose VendorTypeIntID has no match there returns no row at
        /// all.
        /// </summary>
        public static String GetVendorYear(int trialBalanceIntID, int groupingListIntID)
        {
            try
            {
                String query = String.Empty;
                query = "SELECT     GroupingList.CreationIntYear AS iYear, GroupingList.TaxEntityNumber AS iTax "
                    + "FROM         luVendorType INNER JOIN GroupingList ON luVendorType.VendorTypeIntID = GroupingList.VendorTypeIntID "
                    + "WHERE     GroupingList.GroupingListIntID = " + groupingListIntID.ToString()
                    + " AND GroupingList.TrialBalanceIntID = " + trialBalanceIntID.ToString();
                return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }

        #endregion

        #region M3IntStatus

        /// <summary>
        /// MIN over the matching lists gives NULL when none match, and COALESCE turns that into 0.
        /// With statuses 2 and 5 the result is 2; with no rows it is 0.
        /// </summary>
        public static String GetM3Status(int trialBalanceIntID, int groupingListIntID)
        {
            try
            {
                String query = String.Empty;
                query = "SELECT  COALESCE(MIN(M3IntStatus),0)   AS M3IntStatus "
                    + "FROM         GroupingList "
                    + "WHERE     GroupingList.GroupingListIntID = " + groupingListIntID.ToString()
                    + " AND GroupingList.TrialBalanceIntID = " + trialBalanceIntID.ToString();
                return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }
        #endregion

        #region TBTypeInt
        /// <summary>
        /// Reads TrialBalance in the TB_LocalAdmin database by its three-part name, so the query
        /// works whichever database on that server the connection currently uses.
        /// </summary>
        [Log(AttributePriority = 3)]
        public static String GetTbType(int TrialBalanceIntID)
        {
            try
            {
                String query = String.Empty;
                query = "SELECT     TrialBalanceTypeIntID AS Type "
                    + " FROM         TB_LocalAdmin.dbo.TrialBalance "
                    + " WHERE     TrialBalanceIntID =  " + TrialBalanceIntID.ToString();
                return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }
        #endregion
        #region BDetail

        /// <summary>
        /// Reads the SendDataToTaxFlg of the level-1 grouping whose FirstLevelIndex equals the
        /// given text. The index is compared as a quoted string, so '10' and '010' are different
        /// keys, and a null index matches only an empty one.
        /// </summary>
        public static String IsBDetail(int trialBalanceIntID, int groupingListIntID, string firstLevelIndex)
        {
            try
            {

                String query = String.Empty;
                query = "select SendDataToTaxFlg "
                    + " FROM Grouping "
                    + "WHERE GroupingListIntID = " + groupingListIntID.ToString()
                    + " AND " + " FirstLevelIndex = '" + (firstLevelIndex ?? String.Empty).Replace("'", "''") + "'"
                    + " AND GroupingLevel = 1"
                   + " AND TrialBalanceIntID =  " + trialBalanceIntID.ToString();
                return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }

        /// <summary>
        /// Runs as a batch: the variable is assigned from the mapping joined to its balance type
        /// and to the period with the same PriorPeriodNo, then selected. If nothing matches, no
        /// assignment happens and the final SELECT still returns one row with PeriodIntNo NULL. If
        /// several periods match, the variable keeps whichever row was assigned last.
        /// </summary>
        public static String GetColumnPeriodIntNo(int TrialBalanceIntID, int balanceTypePeriodMappingIntID)
        {
            try
            {
                String query = String.Empty;
                query = "		DECLARE @PeriodIntNo		INT "
                    + "SELECT @PeriodIntNo = p.PeriodIntNo "
                    + "FROM luBalanceType t INNER JOIN BalanceTypePeriodMapping m ON ( "
                    + "m.balanceTypeIntID = t.BalanceTypeIntID ) INNER JOIN Period p ON ( "
                    + "p.PriorPeriodNo = m.PriorPeriodNo AND m.TrialBalanceIntID = p.TrialBalanceIntID) "
                    + "WHERE m.TrialBalanceIntID = " + TrialBalanceIntID.ToString()
                    + " AND m.BalanceTypePeriodMappingIntID = " + balanceTypePeriodMappingIntID.ToString()
                    + " select @PeriodIntNo as PeriodIntNo";
                return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Groups the list's groupings by first and second level index and keeps the pairs that
        /// occur more than once, so an empty result means no duplicates. The count column has no
        /// alias, and rows whose indexes are NULL are grouped together.
        /// </summary>
        [Log(AttributePriority = 3)]
        public static String HasDuplicateGrouping(int trialBalanceIntID, int groupingListIntID)
        {
            try
            {
                String query = String.Empty;
                query = "select firstlevelindex, secondlevelindex, count(*) "
                    + "FROM         Grouping "
                    + "WHERE     GroupingListIntID = " + groupingListIntID.ToString()
                    + " AND TrialBalanceIntID = " + trialBalanceIntID.ToString()
                    + " GROUP BY firstlevelindex, secondlevelindex having count(*) >1";
                return query;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                throw;
            }
        }
    }
}
