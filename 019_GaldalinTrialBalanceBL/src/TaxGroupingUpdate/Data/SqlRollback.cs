/*
 * Finds and rolls back grouping lists of one trial balance whose top-level groupings carry an
 * unexpected name at one of a fixed set of first-level index codes, chosen per TaxEntityNumber.
 * IsRollBackNeeded runs that test directly and reports whether any such list exists for a vendor
 * type and creation year. The two query methods only return T-SQL text for the caller to execute.
 * The first copies the matching lists into #GroupingList and rewrites their groupings from
 * #Groups_RollBack; the second renumbers and renames the lists held in #groupinglist. Both depend
 * on session temp tables, so they must run in that order on the same connection. #Groups_RollBack
 * must already exist and be filled, since neither batch creates it.
 */
namespace Galdalin.TrialBalance.BL.TaxGroupingUpdate.Data
{
    using System.Data;
    using System.Data.SqlClient;

	using PostSharp.Patterns.Diagnostics;

	internal static class SqlRollback
    {
        /// <summary>
        /// Returns true when at least one joined row exists and false when the reader yields no
        /// row; all three filters are typed parameters rather than text in the query.
        /// </summary>
        internal static bool IsRollBackNeeded(int rollbackYear, int taxVendorTypeIntId, long trialBalanceIntId, SqlConnection trialBalanceConnection)
        {
            string strSQL;
            // A list qualifies when, for the given vendor type and creation year, it has a
            // grouping with no second-level index whose firstlevelindex is one of the codes listed
            // for the list's TaxEntityNumber, while its Name differs from the text paired with
            // that code. Names are compared after CAST to VARBINARY(MAX), so the test is
            // byte-for-byte and ignores column collation: a name that differs only in letter case
            // counts as different. Entity numbers outside 1 to 5 never match. For example, a list
            // with TaxEntityNumber 5 can match only through code 'C01.01'.
            strSQL = " Select TOP 1 1" +
                     "  FROM GroupingList gl INNER JOIN Grouping g " +
                     "        ON (" +
                     "            gl.TrialBalanceIntID = g.TrialBalanceIntID " +
                     "                AND gl.GroupingListIntId = g.GroupingListIntId " +
                     "                AND(" +
                     "                    (gl.TaxEntityNumber IN (1, 2, 3) " +
                     "                   AND  g.firstlevelindex = '01A.01' AND CAST(g.Name AS VARBINARY(MAX)) <> CAST('Gross receipts/sales, M-3 Detail'AS VARBINARY(MAX)))" +
                     "                    OR (gl.TaxEntityNumber IN (5) " +
                     "                  AND  g.firstlevelindex = 'C01.01' AND CAST(g.Name AS VARBINARY(MAX)) <> CAST('Gross Receipts or Sales'AS VARBINARY(MAX)))" +
                     "                    OR (gl.TaxEntityNumber IN ( 4) AND   " +
                     "                 (g.firstlevelindex = '11-05'  AND   CAST(g.Name AS VARBINARY(MAX)) <>    CAST('Net Unrlzd gain/loss invest.-990' AS VARBINARY(MAX)))" +
                     " or (g.firstlevelindex = '11-06' AND   CAST(g.Name AS VARBINARY(MAX)) <> CAST('Donated Services/use facil.-990' AS VARBINARY(MAX)) ) " +
                     "                    or (g.firstlevelindex = '11-07' AND   CAST(g.Name AS VARBINARY(MAX)) <> CAST('Investment Expenses-990' AS VARBINARY(MAX))  )" +
                     " or (g.firstlevelindex = '11-08'  AND   CAST(g.Name AS VARBINARY(MAX)) <> CAST('Prior Period adjustments-990' AS VARBINARY(MAX)))" +
                     "   or (g.firstlevelindex = '11-09' AND   CAST(g.Name AS VARBINARY(MAX)) <> CAST('Other Changes in net assets-990' AS VARBINARY(MAX)))" +
                     " or (g.firstlevelindex = 'D11-01' AND   CAST(g.Name AS VARBINARY(MAX)) <>    CAST('Total Revenue&gains per books-990' AS VARBINARY(MAX)) ) " +
                     " or (g.firstlevelindex = 'D11-02A' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Net Unrlzd gains on invest.-990' AS VARBINARY(MAX))) " +
                     "  or (g.firstlevelindex = 'D11-02B' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Donated Services/use facil.-990' AS VARBINARY(MAX))) " +
                     "  or (g.firstlevelindex = 'D11-02C' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Recoveries Prior year grants-990' AS VARBINARY(MAX))) " +
                     " or (g.firstlevelindex = 'D11-02D' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Oth Revenue on books not incl 990' AS VARBINARY(MAX)))   " +
                     " or (g.firstlevelindex = 'D11-04A' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Invest. Exps not incl. Form 990' AS VARBINARY(MAX)) )  " +
                     " or (g.firstlevelindex = 'D11-04B' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Oth Revenue incl 990 not on books' AS VARBINARY(MAX))) " +
                     "  or (g.firstlevelindex = 'D12-01' AND   CAST(g.Name AS VARBINARY(MAX)) <>    CAST('Total Exps&losses per books-990' AS VARBINARY(MAX)) ) " +
                     "or (g.firstlevelindex = 'D12-02A' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Donated Services/use facil.-990' AS VARBINARY(MAX))  ) " +
                     "  or (g.firstlevelindex = 'D12-02B' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Prior Year adjustments-990' AS VARBINARY(MAX)) ) " +
                     " or (g.firstlevelindex = 'D12-02C' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Losses Reported on Form 990' AS VARBINARY(MAX)) )  " +
                     "  or (g.firstlevelindex = 'D12-02D' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Oth Exps on books not incl 990' AS VARBINARY(MAX)) )   " +
                     " or (g.firstlevelindex = 'D12-04A' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Invest. Exps not incl. Form 990' AS VARBINARY(MAX)) )   " +
                     "  or (g.firstlevelindex = 'D12-04B' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Other Exps incl 990 not on books' AS VARBINARY(MAX)) )  " +
                     "  ) " +
                     "                ) " +
                     "            )" +
                     "    WHERE gl.trialBalanceIntId = @trialBalanceIntId" +
                     "   AND gl.vendortypeIntId = @taxVendorTypeIntId" +
                     "   AND g.secondlevelIndex IS NULL " +
                     "    AND gl.CreationIntYear = @rollbackYear";
            using (var trialBalanceCommand = trialBalanceConnection.CreateCommand())
            {
                // CommandType stays at its default Text, so this runs as a parameterized ad hoc
                // query rather than a procedure call.
                trialBalanceCommand.CommandText = strSQL;
                trialBalanceCommand.Parameters.AddWithValue("@trialBalanceIntId", trialBalanceIntId);
                trialBalanceCommand.Parameters.AddWithValue("@taxVendorTypeIntId", taxVendorTypeIntId);
                trialBalanceCommand.Parameters.AddWithValue("@rollbackYear", rollbackYear);
                using (var dr = trialBalanceCommand.ExecuteReader())
                {
                    // TOP 1 1 yields at most one row, holding 1, so a row present means true; an
                    // empty result means no list needs rolling back.
                    if (dr.Read())
                    {
                        return dr.GetInt32(0) > 0;
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// The returned batch embeds the three numbers directly as text, so it runs without
        /// parameters. The caller must keep the same session for the follow-up name query, because
        /// #GroupingList lives only in that session.
        /// </summary>
        internal static string GetRollBackGroupingListQuery(short rollbackYear, int vendorTypeIntId,
            long trialBalanceIntId)
        {
            string query;
            // Any #GroupingList left by an earlier run in this session is dropped first, so SELECT
            // INTO can create it fresh. The selection repeats the join and code/name test of
            // IsRollBackNeeded. DISTINCT is needed because a list with several mismatched
            // groupings would otherwise be copied once per match. The clustered index on
            // #Groups_RollBack covers iYear, iTax and NewRootID1, the keys the final join uses. It
            // is created only when missing, so a rerun does not fail on a duplicate index name.
            query = " IF EXISTS (  SELECT * " +
                    " FROM tempdb.sys.objects" +
                    " WHERE object_id = OBJECT_ID('tempdb..#GroupingList')" +
                    " AND type = 'U'" +
                    " )  BEGIN DROP TABLE #GroupingList END" +
                    " IF not exists ( select * FROM tempdb.sys.objects where object_id = OBJECT_ID('tempdb..#GroupingList')) BEGIN SELECT distinct gl.* " +
                    " INTO #GroupingList" +
                    " FROM GroupingList gl INNER JOIN Grouping g " +
                    "        ON (" +
                    "            gl.TrialBalanceIntID = g.TrialBalanceIntID " +
                    "                AND gl.GroupingListIntId = g.GroupingListIntId " +
                    "                AND(" +
                    "                    (gl.TaxEntityNumber IN (1, 2, 3) " +
                    "                   AND  g.firstlevelindex = '01A.01' AND CAST(g.Name AS VARBINARY(MAX)) <> CAST('Gross receipts/sales, M-3 Detail'AS VARBINARY(MAX)))" +
                    "                    OR (gl.TaxEntityNumber IN (5) " +
                    "                  AND  g.firstlevelindex = 'C01.01' AND CAST(g.Name AS VARBINARY(MAX)) <> CAST('Gross Receipts or Sales'AS VARBINARY(MAX)))" +
                    "                    OR (gl.TaxEntityNumber IN ( 4) AND   " +
                    "                  (g.firstlevelindex = '11-05' AND   CAST(g.Name AS VARBINARY(MAX)) <>    CAST('Net Unrlzd gain/loss invest.-990' AS VARBINARY(MAX)))" +
                    " or (g.firstlevelindex = '11-06' AND   CAST(g.Name AS VARBINARY(MAX)) <> CAST('Donated Services/use facil.-990' AS VARBINARY(MAX))) " +
                    "    or (g.firstlevelindex = '11-07' AND   CAST(g.Name AS VARBINARY(MAX)) <> CAST('Investment Expenses-990' AS VARBINARY(MAX))  )" +
                    " or (g.firstlevelindex = '11-08' AND   CAST(g.Name AS VARBINARY(MAX)) <> CAST('Prior Period adjustments-990' AS VARBINARY(MAX)))" +
                    "   or (g.firstlevelindex = '11-09' AND   CAST(g.Name AS VARBINARY(MAX)) <> CAST('Other Changes in net assets-990' AS VARBINARY(MAX)))" +
                    " or (g.firstlevelindex = 'D11-01' AND   CAST(g.Name AS VARBINARY(MAX)) <>    CAST('Total Revenue&gains per books-990' AS VARBINARY(MAX))) " +
                    " or (g.firstlevelindex = 'D11-02A' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Net Unrlzd gains on invest.-990' AS VARBINARY(MAX))) " +
                    "  or (g.firstlevelindex = 'D11-02B' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Donated Services/use facil.-990' AS VARBINARY(MAX))) " +
                    "  or (g.firstlevelindex = 'D11-02C' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Recoveries Prior year grants-990' AS VARBINARY(MAX))) " +
                    " or (g.firstlevelindex = 'D11-02D' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Oth Revenue on books not incl 990' AS VARBINARY(MAX)))   " +
                    " or (g.firstlevelindex = 'D11-04A' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Invest. Exps not incl. Form 990' AS VARBINARY(MAX))) " +
                    " or (g.firstlevelindex = 'D11-04B' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Oth Revenue incl 990 not on books' AS VARBINARY(MAX))) " +
                    "  or (g.firstlevelindex = 'D12-01'  AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Total Exps&losses per books-990' AS VARBINARY(MAX)) ) " +
                    "or (g.firstlevelindex = 'D12-02A' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Donated Services/use facil.-990' AS VARBINARY(MAX))  ) " +
                    "  or (g.firstlevelindex = 'D12-02B' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Prior Year adjustments-990' AS VARBINARY(MAX))) " +
                    " or (g.firstlevelindex = 'D12-02C' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Losses Reported on Form 990' AS VARBINARY(MAX)))  " +
                    "  or (g.firstlevelindex = 'D12-02D' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Oth Exps on books not incl 990' AS VARBINARY(MAX))) " +
                    " or (g.firstlevelindex = 'D12-04A' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Invest. Exps not incl. Form 990' AS VARBINARY(MAX)) )   " +
                    "  or (g.firstlevelindex = 'D12-04B' AND   CAST(g.Name AS VARBINARY(MAX)) <>   CAST('Other Exps incl 990 not on books' AS VARBINARY(MAX)) )  " +
                    "  ) " +
                    "                ) " +
                    "            )" +
                    "  WHERE gl.TrialBalanceIntID = " + trialBalanceIntId + " AND gl.vendortypeIntId = " + vendorTypeIntId + " " +
                    "AND g.secondlevelIndex IS NULL AND gl.CreationIntYear =" + rollbackYear + " END" +
                    "  IF NOT EXISTS (select * from tempdb.sys.indexes where object_id = object_id('tempdb..#Groups_RollBack') and name = 'IND_#Groups_RollBack')" +
                    "  BEGIN" +
                    "  CREATE CLUSTERED INDEX IND_#Groups_RollBack ON #Groups_RollBack (iYear, iTax, NewRootID1)" +
                    "  END" +
                    "  UPDATE Grouping" +
                    "  SET firstlevelindex = r.RootID1,Name= CASE WHEN g.SecondLevelIndex IS NULL THEN r.Name ELSE g.Name END" +
                    "  FROM Grouping g " +
                    "  inner join #GroupingList gl " +
                    "    on ( g.groupinglistintid = gl.groupinglistintid AND g.trialbalanceintid = gl.trialbalanceintid)" +
                    "   inner join #Groups_RollBack r" +
                    "     on (g.FirstLevelIndex = r.NewRootID1 AND gl.TaxEntityNumber= r.iTax AND gl.CreationIntYear = r.iYear)" +
                    "  where g.trialbalanceintid = " + trialBalanceIntId + " " +
                    " ";
            // In the batch's final UPDATE, every grouping of a copied list, at any level, gets a
            // new RootID1 when its FirstLevelIndex matches a NewRootID1 row for the list's
            // TaxEntityNumber and CreationIntYear. Only rows with no SecondLevelIndex also take
            // r.Name, so child groupings keep their names. Example: a parent and two children
            // sharing one NewRootID1 all move to its RootID1, but only the parent is renamed.
            // Groupings with no match in #Groups_RollBack stay unchanged.
            return query;
        }

        /// <summary>
        /// Takes no arguments because it works only from #groupinglist, so it must run after the
        /// GetRollBackGroupingListQuery batch in the same session; every list in that table gets a
        /// new year and name.
        /// </summary>
        internal static string GetRollBackGroupingListNameQuery()
        {
            string query;
            // The identity column numbers the copied lists 1, 2, 3 and so on, in TaxEntityNumber
            // then GroupingListIntId order, and the derived table finds the lowest number for each
            // entity number. Each list's CreationIntYear becomes the year literal below. Its name
            // becomes that year and a space, then a fixed label for entity numbers 1 through 5
            // (empty for any other), then a suffix. The suffix is empty for the first list of an
            // entity number and otherwise a space plus its offset from that first list. Example:
            // three entity-4 lists numbered 3, 4 and 5 get suffixes '', ' 1' and ' 2'.
            query = " IF EXISTS (  SELECT * " +
                    " FROM tempdb.sys.objects" +
                    " WHERE object_id = OBJECT_ID('tempdb..#GroupingListSeq')" +
                    " AND type = 'U'" +
                    " )  BEGIN DROP TABLE #GroupingListSeq END" +
                    " create table #groupinglistSeq ( taxentitynumber int, groupinglistintid int, sequence int identity(1,1)) insert into #groupinglistSeq select taxentitynumber, groupinglistintid " +
                    " from #groupinglist order by taxentitynumber, groupinglistintid" +
                    " UPDATE GroupingList " +
                    "  SET CreationIntYear= 2011" +
                    "          ,Name= '2011 '" +
                    "          + CASE l.TaxEntityNumber" +
                    "                  WHEN 1 THEN 'C-Corp-ProSystem fx Tax'" +
                    "                  WHEN 2 THEN 'S-Corp-ProSystem fx Tax'" +
                    "                  WHEN 3 THEN 'Partnership-ProSystem fx Tax'" +
                    "                  WHEN 4 THEN 'Exempt Org-ProSystem fx Tax'" +
                    "                  WHEN 5 THEN 'Individual-ProSystem fx Tax'" +
                    "                  ELSE ''" +
                    "              END" +
                    "              + CASE WHEN s.sequence = a.MIN_TaxTypeSequence THEN '' ELSE SPACE(1) + CAST((s.sequence-a.MIN_TaxTypeSequence) AS VARCHAR(20)) END" +
                    "  FROM GroupingList l " +
                    "   inner join #groupinglist t" +
                    "      on ( l.TrialBalanceIntID = t.trialbalanceintid and t.groupinglistintid = l.GroupingListIntID)" +
                    "      inner join #groupinglistSeq s" +
                    "      on ( s.groupinglistintid = t.groupinglistintid)" +
                    "    inner join (" +
                    "         select min(sequence) as MIN_TaxTypeSequence, taxentitynumber" +
                    "         from  #groupinglistSeq " +
                    "        group by taxentitynumber" +
                    "        ) a " +
                    "         on ( a.taxentitynumber = s.TaxEntityNumber )";
            return query;
        }
    }
}
