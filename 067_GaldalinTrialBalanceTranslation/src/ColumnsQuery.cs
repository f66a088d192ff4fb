/*
 * Builds SQL query text that reads column mappings, views and view columns for one trial balance;
 * nothing here opens a connection or runs a query, and callers execute the returned string.
 * Integer arguments are written straight into the text, while string arguments first pass through
 * one of three private helpers: EscapeLiteral for values placed inside single quotes,
 * QuoteIdentifier for column names, and ComparisonOperator for an operator. Most queries join
 * BalanceTypePeriodMapping to luBalanceType on BalanceTypeIntID and filter by TrialBalanceIntID.
 * The class holds no mutable state, so its methods can be called in any order.
 */
using System;

namespace Galdalin.TrialBalance.Translation
{
    public static class ColumnsQuery
    {
        /// <summary>
        /// The allowed operator set. ComparisonOperator matches exact, case-sensitive text after
        /// trimming, so "==" or "LIKE" is rejected.
        /// </summary>
        private static readonly string[] ComparisonOperators = { "=", "<>", "!=", "<", ">", "<=", ">=", "!<", "!>" };

        /// <summary>
        /// Doubles each single quote, so O'Neil becomes O''Neil and stays inside the surrounding
        /// '...' literal. Null returns null, and C# concatenation turns null into an empty string,
        /// so the query then holds ''.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Wraps the name in square brackets and doubles any closing bracket, so "a]b" becomes
        /// "[a]]b]". Null throws ArgumentNullException; an empty name yields "[]".
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Trims first, so " &lt;&gt; " is accepted as "&lt;&gt;". Null stays null after the trim
        /// and is not found, so it throws ArgumentException, like any operator missing from the
        /// list.
        /// </summary>
        private static string ComparisonOperator(string op)
        {
            string trimmed = op == null ? null : op.Trim();
            if (Array.IndexOf(ComparisonOperators, trimmed) < 0)
                throw new ArgumentException("Unsupported comparison operator.", "op");
            return trimmed;
        }

        /// <summary>
        /// Placeholders map as {0} catId1, {1} catId2, {2} trialBalanceIntId, {3} the checked
        /// operator and {4} balanceTypePeriodMappingIntId, which is compared with
        /// luBalanceType.BalanceTypeIntID. For example, glSign "&gt;" with 5 gives
        /// "luBalanceType.BalanceTypeIntID &gt; 5". A row qualifies when PriorPeriodNo is 0 or its
        /// balance type is 103. ComparisonOperator runs while the arguments are evaluated, so a bad
        /// operator throws before any text is built. The verbatim string keeps its line breaks in
        /// the SQL.
        /// </summary>
        public static string GetColumnsByTypeId(int trialBalanceIntId, int balanceTypePeriodMappingIntId, int catId1, int catId2, string glSign)
        {
            return String.Format(@"
SELECT     
    BalanceTypePeriodMapping.BalanceTypePeriodMappingIntID AS UID, 
    BalanceTypePeriodMapping.Description AS Name,
    BalanceTypePeriodMapping.Abbreviation AS Abbrev
FROM         
    BalanceTypePeriodMapping INNER JOIN
    luBalanceType ON 
        BalanceTypePeriodMapping.BalanceTypeIntID = luBalanceType.BalanceTypeIntID
WHERE
    (
            luBalanceType.CategoryIntID = {0} 
        OR  luBalanceType.CategoryIntID = {1}
    ) 
    AND TrialBalanceIntID = {2} 
    AND (
            BalanceTypePeriodMapping.PriorPeriodNo = 0 
        or BalanceTypePeriodMapping.BalanceTypeIntID = 103
    )
    AND luBalanceType.BalanceTypeIntID {3} {4} 
ORDER BY 
    UID", catId1, catId2, trialBalanceIntId, ComparisonOperator(glSign), balanceTypePeriodMappingIntId);
        }

        /// <summary>
        /// The same query as GetColumnsByTypeId, built by concatenation on a single line and
        /// accepting four categories instead of two. The operator is checked in the same way and
        /// throws before the query is returned.
        /// </summary>
        public static string GetColumnsByTypeIDConsolidated(int trialBalanceIntID, int balanceTypePeriodMappingIntID,int catId1, int catId2, int catId3, int catId4, string glSign)
        {
            string query = string.Empty;

            query= "SELECT     " +
                    "BalanceTypePeriodMapping.BalanceTypePeriodMappingIntID AS UID, " +
                    "BalanceTypePeriodMapping.Description AS Name," +
                    "BalanceTypePeriodMapping.Abbreviation AS Abbrev " +
                      "FROM         " +
                        "BalanceTypePeriodMapping INNER JOIN luBalanceType ON BalanceTypePeriodMapping.BalanceTypeIntID = luBalanceType.BalanceTypeIntID " +
                        "WHERE     (luBalanceType.CategoryIntID = " + catId1.ToString() + " OR     luBalanceType.CategoryIntID = " + catId2.ToString() + " OR     luBalanceType.CategoryIntID = " + catId3.ToString() + " OR     luBalanceType.CategoryIntID = " + catId4.ToString() + ") AND TrialBalanceIntID = " + trialBalanceIntID.ToString() + " AND (BalanceTypePeriodMapping.PriorPeriodNo = 0 or BalanceTypePeriodMapping.BalanceTypeIntID = 103) AND luBalanceType.BalanceTypeIntID " + ComparisonOperator(glSign) + " " + balanceTypePeriodMappingIntID.ToString() + " ORDER BY UID";
   

            return query; 
        }


        /// <summary>
        /// Category filter fixed at 2 or 6. Rows with a ReferencedMappingIntID are left out.
        /// CurrentColID is always the raw BalanceTypeIntID, with no -1 substitution, and Sequence
        /// is the raw PriorPeriodNo.
        /// </summary>
        public static string GetBalanceColumns(int trialBalanceIntID)
        {
            string query = string.Empty;


	        query = "SELECT     BalanceTypePeriodMapping.BalanceTypePeriodMappingIntID AS UID, " +
                                        "BalanceTypePeriodMapping.Description AS Name," +
                                        "BalanceTypePeriodMapping.BalanceTypeIntID AS CurrentColID," +
                                        "BalanceTypePeriodMapping.Abbreviation AS Abbrev," +
                                        "BalanceTypePeriodMapping.Formula, " +
                                        "BalanceTypePeriodMapping.PriorPeriodNo AS Sequence " +
                    "FROM         BalanceTypePeriodMapping INNER JOIN luBalanceType ON BalanceTypePeriodMapping.BalanceTypeIntID = luBalanceType.BalanceTypeIntID " +
                    "WHERE     (luBalanceType.CategoryIntID = 2  OR luBalanceType.CategoryIntID = 6) AND TrialBalanceIntID = " + trialBalanceIntID.ToString() + " AND " +
                    " BalanceTypePeriodMapping.ReferencedMappingIntID IS NULL " +
                    "ORDER BY UID";


            return query;
        }


        /// <summary>
        /// Looks up a single mapping by id within a trial balance; {0} is the mapping id and {1}
        /// the trial balance. CurrentColID is -1 when PriorPeriodNo is 0 and the balance type
        /// otherwise. Sequence is the mapping's own id when PriorPeriodNo is 0 and PriorPeriodNo
        /// otherwise. Example: id 42 of type 7 with PriorPeriodNo 0 gives CurrentColID -1 and
        /// Sequence 42; with PriorPeriodNo 2 it gives 7 and 2.
        /// </summary>
        public static string GetColumnsByUID(int trialBalanceIntID, int balanceTypePeriodMappingIntID)
        {
            string query = string.Empty;


            return String.Format(@"
SELECT     
    m.BalanceTypePeriodMappingIntID AS UID, 
    m.Description AS Name,
    m.Abbreviation AS Abbrev, 
    t.CategoryIntID AS Type,
    case 
        when 
            m.PriorPeriodNo = 0 then 
                -1
            else 
                m.balancetypeintid
        end AS CurrentColID, 
    m.Formula,
    case 
        when 
            m.PriorPeriodNo = 0 then 
                m.BalanceTypePeriodMappingIntID
            else 
                m.PriorPeriodNo
        end AS Sequence 
FROM         
    BalanceTypePeriodMapping m INNER JOIN 
    luBalanceType t ON 
        m.BalanceTypeIntID = t.BalanceTypeIntID
WHERE 
        m.BalanceTypePeriodMappingIntID = {0} 
    and trialbalanceintid = {1}",balanceTypePeriodMappingIntID,trialBalanceIntID);
        }

        /// <summary>
        /// Matches only when the mapping's PriorPeriodNo is 0, so a prior-period id returns no
        /// rows. Columns are not passed through CASE as in GetColumnsByUID, so CurrentColID is the
        /// balance type and Sequence is 0.
        /// </summary>
        public static string GetCurrentColumnsByUID(int trialBalanceIntID, int balanceTypePeriodMappingIntID)
        {
            string query = string.Empty;


	        query = "SELECT     m.BalanceTypePeriodMappingIntID AS UID, m.Description AS Name, m.Abbreviation AS Abbrev, t.CategoryIntID AS Type, m.BalanceTypeIntID AS CurrentColID, m.Formula, m.PriorPeriodNo AS Sequence " +
                    " FROM         BalanceTypePeriodMapping m INNER JOIN luBalanceType t ON m.BalanceTypeIntID = t.BalanceTypeIntID WHERE m.BalanceTypePeriodMappingIntID = " + balanceTypePeriodMappingIntID.ToString() +
                    " AND m.PriorPeriodNo=0 " +
                    "  AND m.trialbalanceintid = " + trialBalanceIntID.ToString();

        
            return query;
        }

        

        	/// <summary>
        	/// Returns every prior-period mapping (PriorPeriodNo &gt; 0) of one balance type.
        	/// Ordering by the Sequence alias sorts by PriorPeriodNo ascending.
        	/// </summary>
        	public static string GetPPColumnsByType(int trialBalanceIntID, int balanceTypeIntID)
            {

                string query = string.Empty;


	            query = "SELECT     m.BalanceTypePeriodMappingIntID AS UID, m.Description AS Name, m.Abbreviation AS Abbrev, t.CategoryIntID AS Type, m.BalanceTypeIntID AS CurrentColID, m.Formula, m.PriorPeriodNo AS Sequence " +
                            " FROM         BalanceTypePeriodMapping m INNER JOIN luBalanceType t ON m.BalanceTypeIntID = t.BalanceTypeIntID WHERE m.BalanceTypeIntID = " + balanceTypeIntID.ToString() +
                            " AND m.PriorPeriodNo > 0 " +
                            "  AND m.trialbalanceintid = " + trialBalanceIntID.ToString() + " ORDER BY Sequence";
               

            
                return query;
            }


            /// <summary>
            /// Returns distinct (CurrentColID, Type) pairs for category 2. All rows with
            /// PriorPeriodNo 0 collapse into one -1 entry. Because the filter fixes Type at 2, each
            /// CurrentColID appears once.
            /// </summary>
            public static string GetDistinctBalanceTypePeriodMappings(int trialBalanceIntID)
            {

                string query = string.Empty;


                query = " Select Distinct     CASE PriorPeriodNo " +
                            "         WHEN   0\tTHEN -1 " +
                            "        ELSE\tm.BalanceTypeIntID " +
                            "     END    AS CurrentColID,t.CategoryIntID AS Type " +
                            " FROM BalanceTypePeriodMapping m INNER JOIN luBalanceType t ON m.BalanceTypeIntID = t.BalanceTypeIntID WHERE " +
                            " t.CategoryIntId=2 " +
                            " AND m.trialbalanceintid = " + trialBalanceIntID.ToString() + " Order By CurrentColID ";
                

            
                return query;
            }


            


            /// <summary>
            /// The join to ViewColumns keeps only mappings used by some view of the same trial
            /// balance. It yields one row per view that uses the mapping, which DISTINCT then
            /// merges. Ids must be strictly greater than start. Rows come category 6 first, then
            /// category 2, each group in UID order.
            /// </summary>
            public static string SelectDistinctBalanceColumns(int trialBalanceIntID, int start)
            {
                string query = string.Empty;

	            
            query = " Select Distinct      m.BalanceTypePeriodMappingIntID AS UID, m.Description AS Name, m.Abbreviation AS Abbrev, " +
                        " m.BalanceTypeIntID,t.CategoryIntId " +
	                    " FROM         BalanceTypePeriodMapping m INNER JOIN luBalanceType t ON m.BalanceTypeIntID = t.BalanceTypeIntID" +
                        " INNER JOIN ViewColumns v ON m.TrialBalanceIntID = v.TrialBalanceIntID AND m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID" +
	                    " WHERE " +
	                    " (t.CategoryIntId = 2 OR t.CategoryIntId = 6) AND " +
                        " m.BalanceTypePeriodMappingIntId > " +  start.ToString() +
                        " AND m.trialbalanceintid = " + trialBalanceIntID.ToString() + " ORDER BY t.CategoryIntId DESC, UID";
            
            return query;
            }


            /// <summary>
            /// Category 2 only, with the same -1 rule for CurrentColID when PriorPeriodNo is 0.
            /// Sequence stays the raw PriorPeriodNo. The \t escapes in the non-verbatim parts are
            /// tab characters and act only as whitespace.
            /// </summary>
            public static string GetConfigHeadingBalanceColumns(int trialBalanceIntID)
            {
                string query = string.Empty;



                query = @" SELECT     BalanceTypePeriodMapping.BalanceTypePeriodMappingIntID AS UID, BalanceTypePeriodMapping.Description AS Name, CASE PriorPeriodNo" +
                        "  WHEN 0\tTHEN -1" +
                        "  ELSE\tBalanceTypePeriodMapping.BalanceTypeIntID" +
                        "   END\t AS CurrentColID, BalanceTypePeriodMapping.Abbreviation AS Abbrev,BalanceTypePeriodMapping.Formula, BalanceTypePeriodMapping.PriorPeriodNo AS Sequence" +
                        " FROM         BalanceTypePeriodMapping INNER JOIN luBalanceType ON BalanceTypePeriodMapping.BalanceTypeIntID = luBalanceType.BalanceTypeIntID" +
                        " WHERE     (luBalanceType.CategoryIntID = 2 ) AND TrialBalanceIntID = " + trialBalanceIntID.ToString() +
                        " ORDER BY UID";
                

            return query;
            }


            /// <summary>
            /// Lists all views of a trial balance, exposing DoNotDeleteFlg under the alias
            /// bNoDelete.
            /// </summary>
            public static string GetViewList(int trialBalanceIntID)
            {
                string query = string.Empty;


	            query = "SELECT     viewIntID AS UID, Name,  DoNotDeleteFlg AS bNoDelete FROM         ViewList " +
                        "WHERE     TrialBalanceIntID = " + trialBalanceIntID.ToString() + " ORDER BY UID";
                


            return query;
            }


            /// <summary>
            /// Matches the name exactly after its quotes are doubled. Whether letter case matters
            /// is left to the database collation.
            /// </summary>
            public static string GetViewListByName(int trialBalanceIntID, String name)
            {
                string query = string.Empty;


	            query = "SELECT     viewIntID AS UID, Name, DoNotDeleteFlg AS bNoDelete FROM         ViewList " +
                        "WHERE     TrialBalanceIntID = " + trialBalanceIntID.ToString() +
                        " AND     Name = '"+ EscapeLiteral(name) +"' ORDER BY UID";
                     

            
            return query;
            }


            /// <summary>
            /// Looks up a single view by id within the trial balance, returning the same columns as
            /// GetViewList.
            /// </summary>
            public static string GetViewListByUID(int trialBalanceIntID, int viewIntID)
            {

                string query = string.Empty;


	            query = "SELECT     viewIntID AS UID, Name, DoNotDeleteFlg AS bNoDelete FROM         ViewList " +
                        "WHERE     TrialBalanceIntID = " + trialBalanceIntID.ToString() +
                        " AND     viewIntID = " + viewIntID.ToString() + " ORDER BY UID";
                  

            
                return query;
            }

            
            /// <summary>
            /// Returns the column ids of one view in that view's Sequence order, for example to
            /// rebuild the column layout.
            /// </summary>
            public static string GetViewColumnByViewID(int trialBalanceIntID, int viewIntID)
            {

                string query = string.Empty;


	            query = "SELECT     viewIntID as ViewID, BalanceTypePeriodMappingIntID AS ColumnID, Sequence " +
                        "FROM         ViewColumns WHERE     viewIntID = " + viewIntID.ToString() +
                        " AND     TrialBalanceIntID = " + trialBalanceIntID.ToString() +
                        " ORDER BY Sequence";

            
                return query;
            }


            /// <summary>
            /// Returns the columns of one view, excluding category 5, ordered by the view's own
            /// sequence. The balanceTypePeriodMappingIntID argument is compared with
            /// t.BalanceTypeIntID. The bracketed aliases hold dots, which bracket quoting allows.
            /// bNoDelete and FormatID always come back as empty strings.
            /// </summary>
            public static string GetColumnsViewList(int trialBalanceIntID, int balanceTypePeriodMappingIntID, int viewIntID)
            {

                string query = string.Empty;


	         query= "SELECT  m.BalanceTypePeriodMappingIntID\t\tAS UID, " +
                    "m.Description\t\t\t\t\t\tAS Name, " +
                    "m.Abbreviation\t\t\t\t\t\tAS Abbrev, " +
                    "t.CategoryIntID\t\t\t\t\t\tAS Type, " +
                    "CASE WHEN m.PriorPeriodNo = 0 " +
                    "THEN -1 ELSE m.BalanceTypeIntID END\t\t\t\t\t\t\t\t\tAS\tCurrentColID , " +
                    "m.Formula, m.PriorPeriodNo as [Columns.Sequence], '' as bNoDelete, '' as FormatID, " +
                    " v.sequence as [ColumnLinks.Sequence] FROM  " +
                        "BalanceTypePeriodMapping m INNER JOIN luBalanceType t ON (m.BalanceTypeIntID = t.BalanceTypeIntID ) " +
                        "INNER JOIN ViewColumns v ON (\tm.TrialBalanceIntID = v.TrialBalanceIntID AND m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID) " +
                        "where m.TrialBalanceIntID = " + trialBalanceIntID.ToString() + " and t.CategoryIntID <> 5 and v.viewIntID = " +
                        viewIntID.ToString() + " AND t.BalanceTypeIntID > " + balanceTypePeriodMappingIntID.ToString() + " order by [ColumnLinks.Sequence]";

             
            return query;
            }


            /// <summary>
            /// Returns the Formula of category 5 mappings that sit in the given view and whose
            /// ReferencedMappingIntID equals currentColumn. More than one row can be returned.
            /// </summary>
            public static string GetWpRefFormula(int trialBalanceIntID, int viewIntID, int currentColumn)
            {

                string query = string.Empty;


            query = "SELECT     BalanceTypePeriodMapping.Formula"+
                    " FROM         BalanceTypePeriodMapping INNER JOIN" +
                    " luBalanceType ON BalanceTypePeriodMapping.BalanceTypeIntID = luBalanceType.BalanceTypeIntID INNER JOIN"+
                    " ViewColumns ON BalanceTypePeriodMapping.TrialBalanceIntID = ViewColumns.TrialBalanceIntID AND"+
                     " BalanceTypePeriodMapping.BalanceTypePeriodMappingIntID = ViewColumns.BalanceTypePeriodMappingIntID"+
                     " WHERE     luBalanceType.CategoryIntID = 5 AND ViewColumns.viewIntID = " + viewIntID.ToString()+
                     " AND BalanceTypePeriodMapping.ReferencedMappingIntID = " + currentColumn.ToString()+
                     " AND BalanceTypePeriodMapping.TrialBalanceIntID = " + trialBalanceIntID.ToString();

                        

                return query;
            }

            /// <summary>
            /// Matches the formula text exactly after its quotes are doubled, in addition to the
            /// view, category 5 and reference filters. There is no ORDER BY, so with several
            /// matches the row order is up to the database.
            /// </summary>
            public static string GetWpRefUIDLinkColumn(int trialBalanceIntID, int viewIntID, int currentColumn, string formula)
            {

                string query = string.Empty;

	
	
	          query = "SELECT     m.BalanceTypePeriodMappingIntID AS UID"+
                                " FROM         BalanceTypePeriodMapping " +
                                        " m INNER JOIN ViewColumns v ON m.TrialBalanceIntID = v.TrialBalanceIntID AND m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID" +
                                         " INNER JOIN luBalanceType  t ON m.BalanceTypeIntID = t.BalanceTypeIntID"+
                                    " WHERE     t.CategoryIntID = 5 AND m.Formula = '" + EscapeLiteral(formula) + "' AND v.viewIntID = " + viewIntID.ToString() + " AND m.ReferencedMappingIntID = " + currentColumn.ToString() + " AND m.TrialBalanceIntID = " + trialBalanceIntID.ToString();


                return query;
            }


        /// <summary>
        /// Like GetWpRefUIDLinkColumn but with no view filter. ORDER BY UID puts the lowest
        /// matching id first.
        /// </summary>
        public static string GetWpRefUID(int trialBalanceIntID, int currentColumn, string formula)
        {

            string query = string.Empty;



            query = "SELECT     m.BalanceTypePeriodMappingIntID AS UID"+
                            " FROM         BalanceTypePeriodMapping m INNER JOIN luBalanceType t ON m.BalanceTypeIntID = t.BalanceTypeIntID"+
                            " WHERE     t.CategoryIntID = 5 AND m.Formula = '" + EscapeLiteral(formula) + "' AND m.ReferencedMappingIntID = " + currentColumn.ToString() +" AND m.TrialBalanceIntID = " + trialBalanceIntID.ToString() + " ORDER BY UID";


                return query;
        }


           /// <summary>
           /// Same filter as the three-argument GetWpRefUID, also returning Abbrev, but without an
           /// ORDER BY.
           /// </summary>
           public static string GetWpRefUIDAbbrev(int trialBalanceIntID, int currentColumn, string formula)
           {
               string query = string.Empty;



               query = "SELECT     m.BalanceTypePeriodMappingIntID AS UID, m.Abbreviation AS Abbrev" +
                               " FROM         BalanceTypePeriodMapping m INNER JOIN luBalanceType t ON m.BalanceTypeIntID = t.BalanceTypeIntID" +
                               " WHERE     t.CategoryIntID = 5 AND m.Formula = '" + EscapeLiteral(formula) + "' AND m.ReferencedMappingIntID = " + currentColumn.ToString() + " AND m.TrialBalanceIntID = " + trialBalanceIntID.ToString();


               return query;
           }


           /// <summary>
           /// Overload without a formula: returns every category 5 mapping that references
           /// currentColumn, in UID order.
           /// </summary>
           public static string GetWpRefUID(int trialBalanceIntID, int currentColumn)
           {

               string query = string.Empty;



               query = "SELECT     m.BalanceTypePeriodMappingIntID AS UID" +
                               " FROM         BalanceTypePeriodMapping m INNER JOIN luBalanceType t ON m.BalanceTypeIntID = t.BalanceTypeIntID" +
                               " WHERE     t.CategoryIntID = 5 AND m.ReferencedMappingIntID = " + currentColumn.ToString() + " AND m.TrialBalanceIntID = " + trialBalanceIntID.ToString() + " ORDER BY UID";


               return query;
           }


            /// <summary>
            /// m1 is a second alias of BalanceTypePeriodMapping used as an anchor, picked where its
            /// [tableName] column equals tableValue. For example, "Abbreviation" and "X" give
            /// m1.[Abbreviation] = 'X'. An anchor must be a current row (PriorPeriodNo 0) with type
            /// below 100, or a type 103 row. m joins it either by sharing a type below 100 with no
            /// reference, or by referencing a type 103 anchor, in the same trial balance. Only
            /// prior-period m rows above the type threshold remain. Output is one row per matching
            /// (m, m1) pair.
            /// </summary>
            public static string GetColumnsPP(int trialBalanceIntID, string tableName, string tableValue, int balanceTypePeriodMappingIntID)
            {

                string query = string.Empty;


                // Sequence here is ROW_NUMBER over the mapping id, so it numbers the rows 1, 2, 3
                // in id order rather than carrying PriorPeriodNo.
                query = "SELECT    m.BalanceTypePeriodMappingIntID AS UID, m.Description AS Name, m.Abbreviation AS Abbrev, t.CategoryIntID AS Type, m.BalanceTypeIntID as CurrentColID, m.Formula,  ROW_NUMBER() OVER (ORDER BY m.BalanceTypePeriodMappingIntID) AS 'Sequence' " +
                "FROM         BalanceTypePeriodMapping AS m INNER JOIN luBalanceType as t ON m.BalanceTypeIntID = t.BalanceTypeIntID INNER JOIN " +
                "BalanceTypePeriodMapping as m1 ON (((m.BalanceTypeIntID = m1.BalanceTypeIntID AND m1.BalanceTypeIntID < 100 AND m.ReferencedMappingIntID IS NULL )  OR (m.ReferencedMappingIntID = m1.BalanceTypePeriodMappingIntID AND m1.BalanceTypeIntID = 103)) AND m.trialbalanceintid = m1.trialbalanceintid) WHERE m.trialbalanceintid = " + trialBalanceIntID.ToString() + " and\tm1." + QuoteIdentifier(tableName) + " = '" + EscapeLiteral(tableValue) + "' AND ((m1.PriorPeriodNo = 0 AND m1.BalanceTypeIntID < 100 ) OR (m1.BalanceTypeIntID = 103)) and m.priorperiodno > 0  and t.BalanceTypeIntID > " + balanceTypePeriodMappingIntID.ToString() + " order by uid ";


                return query;
            }


            /// <summary>
            /// An exact lookup on trial balance, prior period number and balance type. Passing
            /// priorPeriodNo 0 selects the current-period row or rows.
            /// </summary>
            public static string GetColumnsByBalancetypePP(int trialBalanceIntID, int balanceTypeIntID, int priorPeriodNo)
            {

                string query = string.Empty;

                query = "SELECT     m.BalanceTypePeriodMappingIntID AS UID, m.Description AS Name, m.Abbreviation AS Abbrev, t.CategoryIntID AS Type, m.BalanceTypeIntID AS CurrentColID, m.Formula, m.PriorPeriodNo AS Sequence" +
                        " FROM         BalanceTypePeriodMapping AS m INNER JOIN luBalanceType AS t ON m.BalanceTypeIntID = t.BalanceTypeIntID WHERE     (m.TrialBalanceIntID = " + trialBalanceIntID.ToString() + ") AND" +
                        " (m.PriorPeriodNo = " + priorPeriodNo.ToString() + ")" +
                        " AND (m.BalanceTypeIntID = " + balanceTypeIntID.ToString() + ")";
               
            
                return query;
            }

	    /// <summary>
	    /// Reads the mapping table alone, without a luBalanceType join, so a mapping is returned
	    /// even if its balance type has no lookup row.
	    /// </summary>
	    public static string GetColumnsNameByUid(int trialBalanceIntID, int BalanceTypePeriodMappingIntID)
	    {
		    string query = string.Empty;

		    query = "SELECT     Description AS Name, Abbreviation as Abbrev FROM         BalanceTypePeriodMapping WHERE     BalanceTypePeriodMappingIntID = " + BalanceTypePeriodMappingIntID.ToString() +
				    " AND TrialBalanceIntID = " + trialBalanceIntID.ToString();


                return query;
       	}
        
        /// <summary>
        /// Takes the MAX of a 10-character SUBSTRING of the field, starting at 1-based position
        /// startPos. It considers only rows whose field begins with sign, in the given view,
        /// outside category 5. For example, field "Abbreviation", sign "V" and startPos 2 turn
        /// "V12" into "12". MAX compares text, so "9" ranks above "10". With no matching rows MAX
        /// yields NULL.
        /// </summary>
        public static string GetUniqueVariance(int trialBalanceIntID, int viewIntID, string sign, string fieldName, int startPos)
        {
            string query = string.Empty;


            query = "SELECT     MAX(SUBSTRING(m." + QuoteIdentifier(fieldName) + ", " + startPos.ToString() + ", 10)) AS MaxValue " +
                    "FROM         BalanceTypePeriodMapping m INNER JOIN luBalanceType t ON m.BalanceTypeIntID = t.BalanceTypeIntID INNER JOIN ViewColumns v ON m.TrialBalanceIntID = v.TrialBalanceIntID AND m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID " +
                    "WHERE     (t.CategoryIntID <> 5) AND (m.TrialBalanceIntID = " + trialBalanceIntID.ToString() + " )" +
                    " AND (m." + QuoteIdentifier(fieldName) + " LIKE '" + EscapeLiteral(sign) + "%')  AND (v.ViewIntID = " + viewIntID.ToString() + ")";

            
            return query;
        }


        	
        /// <summary>
        /// Counts mappings in the trial balance whose [tableName] column equals name, excluding the
        /// mapping with the given id. A result of 0 means no other mapping holds that value. An id
        /// that matches nothing excludes no row.
        /// </summary>
        public static string GetColumnsCountByName(int trialBalanceIntID, string tableName, string name, int balanceTypePeriodMappingIntID)
	    {
		    string query = string.Empty;


	    	query = "SELECT     COUNT(*) AS Count FROM         BalanceTypePeriodMapping " +
					    "WHERE "+ QuoteIdentifier(tableName) + " = '" + EscapeLiteral(name) + "' AND " +
					    " BalanceTypePeriodMappingIntID <> " + balanceTypePeriodMappingIntID.ToString() +
					    " AND  TrialBalanceIntID = " + trialBalanceIntID.ToString();

		    return query;
	    }

        /// <summary>
        /// The argument named balanceTypePeriodMappingIntID is compared with BalanceTypeIntID. The
        /// query returns that type's prior-period rows in UID order.
        /// </summary>
        public static string GetColumnPPStart(int trialBalanceIntID, int balanceTypePeriodMappingIntID)
	    {
            string query = string.Empty;


		    query = "SELECT     BalanceTypePeriodMappingIntID as UID,BalanceTypeIntID as CurrentColID,Abbreviation AS Abbrev FROM         BalanceTypePeriodMapping " +
					    "WHERE     TrialBalanceIntID = " + trialBalanceIntID.ToString() + " AND BalanceTypeIntID = " + balanceTypePeriodMappingIntID.ToString() +
					    " AND (PriorPeriodNo > 0) order by uid";

		    return query;
    	}
 
        /// <summary>
        /// Uses &gt;= rather than equality, so it returns every mapping from the given id upward,
        /// with the same CurrentColID and Sequence CASE rules as GetColumnsByUID and no ORDER BY.
        /// </summary>
        public static string GetConsolidatedColumnsByUID(int trialBalanceIntID, int balanceTypePeriodMappingIntID)
	    {
		    string query = string.Empty;

    		query = "SELECT     m.BalanceTypePeriodMappingIntID AS UID, m.Description AS Name, m.Abbreviation AS Abbrev, t.CategoryIntID AS Type, case when m.PriorPeriodNo=0 then -1 else m.balancetypeintid end AS CurrentColID, " +
                "m.Formula, case when m.PriorPeriodNo = 0 then m.BalanceTypePeriodMappingIntID else m.PriorPeriodNo end AS Sequence  " +
                "FROM         BalanceTypePeriodMapping m INNER JOIN luBalanceType t ON m.BalanceTypeIntID = t.BalanceTypeIntID" +
			    " WHERE m.BalanceTypePeriodMappingIntID >= " + balanceTypePeriodMappingIntID.ToString() + " and trialbalanceintid = " + trialBalanceIntID.ToString();


        
		    return query;
	    }
 
        
     	/// <summary>
     	/// typeID is matched against t.CategoryIntID. The result has both t.Abbreviation and
     	/// m.Abbreviation, and both t.Formula and m.Formula, under the same column names, so
     	/// reading those columns by name must account for the duplicates.
     	/// </summary>
     	public static string GetColumnsByCategory(int trialBalanceIntID, int typeID)
    	{
            string query = string.Empty;



            query = "SELECT   m.BalanceTypePeriodMappingIntID AS UID, m.Description AS Name," +
                    "t.BalanceTypeIntID, t.Name AS BalanceTypeName, t.Abbreviation, t.CategoryIntID, t.TableName, t.TableColumnName, " +
                    "t.ViewName, t.ViewColumnName, t.Formula, t.TableColumnFormula, m.TrialBalanceIntID, m.ReferencedMappingIntID, " +
                    "m.BalanceTypeIntID, m.PriorPeriodNo, m.Abbreviation, m.Formula " +
                    "FROM    luBalanceType AS t " +
                    "INNER JOIN " +
                    "BalanceTypePeriodMapping AS m " +
                    " ON    m.BalanceTypeIntID = t.BalanceTypeIntID " +
                    " WHERE    (m.TrialBalanceIntID = " + trialBalanceIntID.ToString() + ") AND " +
                    "   (t.CategoryIntID = " + typeID.ToString() + ")";


    	    return query;
    	}
    }
}
