/*
 * Builds SQL text for trial-balance link lookups and returns it as strings, without opening any
 * connection or running anything itself. Each public method concatenates a fixed statement with
 * its arguments: integers are spliced in as bare numbers, and text values that land inside quoted
 * literals pass through EscapeSqlString first. Several methods add clauses only for certain
 * grouping levels, include flags or fund codes, so one method can yield different statement
 * shapes. The account-detail methods can put a DECLARE and EXEC ahead of the SELECT, so their
 * output must be run as one batch for the variable they declare to stay in scope.
 */
using System;

namespace Galdalin.TrialBalance.Translation
{
  /// <summary>
  /// Stateless holder of query builders; no fields are kept, so every call depends only on its
  /// arguments and calls can come in any order.
  /// </summary>
  public static class TbLinkQuery
  {
    #region GetSequenceNumber

    /// <summary>
    /// Returns a query for the Sequence of one Grouping row, found by grouping list, level,
    /// first-level index and trial balance; secondLevelIndex matters only when groupingLevel is 2.
    /// </summary>
    public static string GetSequenceNumber(int trialBalanceIntID,
                                           int groupingListIntID,
                                           string firstLevelIndex,
                                           int groupingLevel,
                                           string secondLevelIndex)
    {
      string returnString = string.Empty;

      // The integer arguments are written straight into the text, while firstLevelIndex is escaped
      // because it sits inside single quotes.
      returnString = "SELECT     Sequence " +
                     "FROM         Grouping " +
                     "WHERE     (GroupinglistIntID = " + groupingListIntID + ") " +
                     "AND (FirstLevelIndex = '" + EscapeSqlString(firstLevelIndex) + "') " +
                     "AND (GroupingLevel = " + groupingLevel + ") " +
                     "AND (TrialBalanceIntID = " + trialBalanceIntID + ")";

      // Only level 2 narrows by SecondLevelIndex. With groupingLevel 1 the secondLevelIndex
      // argument is ignored, and any level other than 2 leaves the second index free to match
      // anything.
      if (groupingLevel == 2)
      {
        returnString += " AND (SecondLevelIndex = '" + EscapeSqlString(secondLevelIndex) + "')";
      }

      return returnString;
    }

    #endregion

    #region GetTableInfoByBound

    /// <summary>
    /// Returns a query reading one column from a caller-named table between two text bounds for a
    /// trial balance; fieldName and tableName become identifiers, and sign sets the operator for
    /// the lower bound.
    /// </summary>
    public static string GetTableInfoByBound(int trialBalanceIntID,
                                             string fieldName,
                                             string tableName,
                                             string lowerBound,
                                             string upperBound,
                                             string orderBy,
                                             string sign)
    {
      string returnString = string.Empty;

      // fieldName, tableName and sign are inserted as raw SQL text with no escaping, so they must
      // come from fixed values in the calling code. The upper bound is always inclusive (<=),
      // while the lower bound uses whatever comparison sign holds, such as ">" or ">=".
      returnString = "SELECT " + fieldName + " FROM " + tableName + " " +
                     "WHERE     (" + fieldName + " " + sign + " '" + EscapeSqlString(lowerBound) + "') " +
                     "AND (" + fieldName + " <= '" + EscapeSqlString(upperBound) + "') " +
                     "AND (TrialBalanceIntID = " + trialBalanceIntID + ")";

      // Any non-empty orderBy turns on sorting, but the sort column is always fieldName; the text
      // of orderBy is not placed in the query.
      if (!string.IsNullOrEmpty(orderBy))
      {
        returnString += " ORDER BY " + fieldName;
      }

      return returnString;
    }

    #endregion

    #region GetGroupingInfoByBoundSeq

    /// <summary>
    /// Returns a query listing the first and second level indexes, as RootID1 and RootID2, of
    /// Grouping rows whose integer Sequence lies in an inclusive range, within one list, level and
    /// trial balance.
    /// </summary>
    public static string GetGroupingInfoByBoundSeq(int trialBalanceIntID,
                                                   int groupingListIntID,
                                                   int groupingLevel,
                                                   int lowerBound,
                                                   int upperBound)
    {
      string returnString = string.Empty;

      // Both bounds are inclusive integers, so lowerBound 5 and upperBound 8 return the rows with
      // Sequence 5, 6, 7 and 8 that exist; if lowerBound is greater than upperBound no row can
      // match.
      returnString = "SELECT     FirstLevelIndex AS RootID1, SecondLevelIndex AS RootID2 " +
                     "FROM         Grouping " +
                     "WHERE     (GroupingListIntID = " + groupingListIntID + ") " +
                     "AND (GroupingLevel = " + groupingLevel + ") " +
                     "AND (Sequence >= " + lowerBound + ") " +
                     "AND (Sequence <= " + upperBound + ") " +
                     "AND (TrialBalanceIntID = " + trialBalanceIntID + ")";

      return returnString;
    }

    #endregion

    #region GetGroupingInfoByBoundLevel

    /// <summary>
    /// Returns a query for the same RootID1 and RootID2 pair as the sequence version, but selects
    /// rows by text ranges on the index values instead of by Sequence.
    /// </summary>
    public static string GetGroupingInfoByBoundLevel(int trialBalanceIntID,
                                                     int groupingListIntID,
                                                     int groupingLevel,
                                                     string lowerBoundR1,
                                                     string upperBoundR1,
                                                     string lowerBoundR2,
                                                     string upperBoundR2)
    {
      string returnString = string.Empty;

      // The first-level range is applied at every level, and its bounds are compared as text, so
      // both ends are inclusive and the column's string ordering decides what falls inside.
      returnString = "SELECT     FirstLevelIndex AS RootID1, SecondLevelIndex AS RootID2 " +
                     "FROM         Grouping " +
                     "WHERE     (GroupingListIntID = " + groupingListIntID + ") " +
                     "AND (GroupingLevel = " + groupingLevel + ") " +
                     "AND (FirstLevelIndex >= '" + EscapeSqlString(lowerBoundR1) + "') " +
                     "AND (FirstLevelIndex <= '" + EscapeSqlString(upperBoundR1) + "') " +
                     "AND (TrialBalanceIntID = " + trialBalanceIntID + ")";

      // At level 2 each index is tested against its own range. For example, R1 from 'A' to 'C'
      // with R2 from '01' to '05' returns ('B','03') but not ('B','07'). At any other level the R2
      // bounds are ignored.
      if (groupingLevel == 2)
      {
        returnString += " AND (SecondLevelIndex >= '" + EscapeSqlString(lowerBoundR2) + "') " +
                        "AND (SecondLevelIndex <= '" + EscapeSqlString(upperBoundR2) + "')";
      }

      return returnString;
    }

    #endregion

    #region GetJournalEntryHeaderByJEUID

    /// <summary>
    /// Returns a query for the header and detail fields of one journal entry detail row, with the
    /// columns renamed to the bracketed JE_Summary and JE_Detail names that callers read back.
    /// </summary>
    public static string GetJournalEntryHeaderByJEUID(int trialBalanceIntID,
                                                      int journalEntryDetailIntID,
                                                      int journalEntryTypeIntID,
                                                      bool include)
    {
      string returnString = string.Empty;

      // The join matches on both TrialBalanceIntID and JournalEntryGuid, so a header is paired
      // only with detail rows from the same trial balance. The detail ID filter limits the result
      // to the headers of that one detail row.
      returnString = "SELECT     JS.JournalEntryGuid AS [JE_Summary.UID], JS.JournalEntryNo AS [JE_Summary.JE_Num], " +
                     "JS.Description AS [JE_Summary.Description], JS.JournalEntryTypeIntID AS [JE_Summary.Type], " +
                     "JS.WorkpaperReference AS [JE_Summary.WP_Ref], JS.RecurringOnRollforwardFlg AS [JE_Summary.bRecur], " +
                     "JS.ReversingOnRollforwardFlg AS [JE_Summary.bReverse], JS.EmptyRecurringOnRollForwardFlg AS [JE_Summary.bEmptyAmount], " +
                     "JD.JournalEntryDetailIntID AS [JE_Detail.UID], JD.AccountIntID AS [JE_Detail.AccountID], " +
                     "JD.Debit AS [JE_Detail.Debit], JD.Credit AS [JE_Detail.Credit], JD.iM3Type AS [JE_Detail.iM3Type], " +
                     "JS.JournalEntryNo AS [JE_Summary.JE_Num] " +
                     "FROM         JournalEntryHeader JS INNER JOIN " +
                     "JournalEntryDetail JD ON JS.TrialBalanceIntID = JD.TrialBalanceIntID AND JS.JournalEntryGuid = JD.JournalEntryGuid " +
                     "WHERE JS.TrialBalanceIntID = " + trialBalanceIntID +
                     " AND JD.JournalEntryDetailIntID = " + journalEntryDetailIntID;

      // restrict to the given journal entry type
      if (include)
      {
        // When include is false, journalEntryTypeIntID is not used and the row is returned
        // whatever its type.
        returnString += " AND JS.JournalEntryTypeIntID = " + journalEntryTypeIntID;
      }

      return returnString;
    }

    #endregion

    #region GetAccountInfoByBoundHappy

    /// <summary>
    /// Returns a query listing accounts in a text range of account numbers with one period's
    /// balance taken from a caller-named balance table and column, sorted by account number.
    /// </summary>
    public static string GetAccountInfoByBoundHappy(int trialBalanceIntID,
                                                    string balanceName,
                                                    string tableName,
                                                    int periodIntNo,
                                                    string lowerBound,
                                                    string upperBound)
    {
      string returnString = string.Empty;
      // balanceName and tableName are raw identifiers and are not escaped. ColumnID is always the
      // constant 1 and XBRL is always an empty literal, so every row carries these columns even
      // though no table supplies them.
      returnString = "SELECT     B.AccountIntID AS AccountID, B." + balanceName + " AS Balance, 1 AS ColumnID, " +
                     "A.AccountIntID AS UID, A.AccountCharNo AS Account, A.Description, A.InactiveFlg AS Inactive, " +
                     "A.IsRoundingAccountFlg AS Rounding, A.AllowDeleteFlg AS bDelete, '' AS XBRL, " +
                     "A.IsRetainedEarningsAccountFlg AS RetEarn " +
                     "FROM         Account A INNER JOIN " + tableName + " B ON A.TrialBalanceIntID = B.TrialBalanceIntID AND A.AccountIntID = B.AccountIntID " +
                     "WHERE     (A.TrialBalanceIntID = " + trialBalanceIntID + ") and  (A.AccountCharNo >='" + EscapeSqlString(lowerBound) +
                     "' and  A.AccountCharNo <='" + EscapeSqlString(upperBound) + "') and B.PeriodIntNo = " + periodIntNo + " ORDER BY A.AccountCharNo";

      return returnString;
    }

    #endregion

    #region GetAccountWpRefInfoByBound

    /// <summary>
    /// Returns a query listing work paper reference text joined to its accounts for one
    /// balance-type/period mapping, limited to a text range of account numbers and sorted by
    /// account number.
    /// </summary>
    public static string GetAccountWpRefInfoByBound(int trialBalanceIntID,
                                                    int balanceTypePeriodMappingIntID,
                                                    string lowerBound, string upperBound)
    {
      string returnString = string.Empty;
      // ColumnID here comes from the mapping ID stored on each row rather than a constant, and
      // XBRL is an empty literal. Each account row repeats once for every reference row that
      // matches it.
      returnString = "SELECT     W.AccountIntID AS AccountID, W.Note, W.BalanceTypePeriodMappingIntID AS ColumnID, " +
                     "W.WorkPaperReferenceName AS WPName, W.WorkPaperReferenceIndex AS WPIndex, W.ScreenTip, " +
                     "W.TypeIntID AS Type, W.YearEndDt AS YEDate, A.AccountIntID AS UID, A.AccountCharNo AS Account, " +
                     "A.Description, A.InactiveFlg AS Inactive, A.IsRoundingAccountFlg AS Rounding, " +
                     "A.AllowDeleteFlg AS bDelete, '' AS XBRL, A.IsRetainedEarningsAccountFlg AS RetEarn " +
                     "FROM         WorkPaperReferenceText AS W INNER JOIN " +
                     "Account AS A ON W.TrialBalanceIntID = A.TrialBalanceIntID AND W.AccountIntID = A.AccountIntID WHERE     (A.TrialBalanceIntID = " + trialBalanceIntID + ") and  " +
                     "W.BalanceTypePeriodMappingIntID = " + balanceTypePeriodMappingIntID +
                     " and  (A.AccountCharNo >='" + EscapeSqlString(lowerBound) + "' and  A.AccountCharNo <='" + EscapeSqlString(upperBound) + "') ORDER BY A.AccountCharNo";
      return returnString;
    }

    #endregion

    #region GetGroupSubgroupByBoundSeq

    /// <summary>
    /// Returns a query listing the grouping rows that sit, by Sequence, after a start row and up to
    /// an end row, with the start and end rows picked by their index values.
    /// </summary>
    public static string GetGroupSubgroupByBoundSeq(int trialBalanceIntID,
                                                    int groupingListIntID,
                                                    int groupingLevel,
                                                    string firstLevelIndex,
                                                    string secondLevelIndex,
                                                    string firstLevelIndex2,
                                                    string secondLevelIndex2)
    {
      string returnString = string.Empty;

      // g2 is the start row and g3 the end row; g1 keeps rows whose Sequence is strictly greater
      // than g2's and no greater than g3's. If the start is Sequence 10 and the end is 30, rows 11
      // through 30 come back and row 10 does not.
      returnString = "SELECT     g1.FirstLevelIndex AS Rootid1,  g1.SecondLevelIndex AS Rootid2 " +
                     "FROM         Grouping AS g1 INNER JOIN " +
                     "Grouping AS g2 ON g1.GroupingListIntID = g2.GroupingListIntID AND g1.TrialBalanceIntID = g2.TrialBalanceIntID " +
                     "AND g1.Sequence > g2.Sequence INNER JOIN " +
                     "Grouping AS g3 ON g1.GroupingListIntID = g3.GroupingListIntID AND g1.TrialBalanceIntID = g3.TrialBalanceIntID " +
                     "AND g1.Sequence <= g3.Sequence WHERE     (g1.TrialBalanceIntID = " + trialBalanceIntID + ") " +
                     "AND (g1.GroupingLevel = " + groupingLevel +
                     " )  AND (g2.GroupingLevel = " + groupingLevel + " )  " +
                     "AND (g3.GroupingLevel = " + groupingLevel + " )  " +
                     "AND (g1.GroupingListIntID = " + groupingListIntID + " ) ";

      // At level 1 only first-level indexes pick the start and end rows, and both second-level
      // arguments are ignored. Any other level takes the else branch and needs both indexes for
      // both rows.
      if (groupingLevel == 1)
      {
        returnString += " AND (g2.FirstLevelIndex = '" + EscapeSqlString(firstLevelIndex) + "') " +
                        "AND (g3.FirstLevelIndex = '" + EscapeSqlString(firstLevelIndex2) + "') ORDER BY g1.Sequence";
      }
      else
      {
        // ORDER BY g1.Sequence is appended in both branches, so the results always come back in
        // grouping order from just past the start row to the end row.
        returnString += " AND (g2.FirstLevelIndex = '" + EscapeSqlString(firstLevelIndex) + "') AND (g2.SecondLevelIndex = '" + EscapeSqlString(secondLevelIndex) + "') " +
                        "AND (g3.SecondLevelIndex = '" + EscapeSqlString(secondLevelIndex2) + "') AND (g3.FirstLevelIndex = '" + EscapeSqlString(firstLevelIndex2) + "') ORDER BY g1.Sequence";
      }

      return returnString;
    }

    #endregion

    #region GetTbLinkJeDetail

    /// <summary>
    /// Returns a query for just the entry number, debit and credit of one journal entry detail row
    /// in a trial balance.
    /// </summary>
    public static string GetTbLinkJeDetail(int trialBalanceIntID,
                                           int journalEntryDetailIntID)
    {
      string returnString = string.Empty;

      returnString = "SELECT     jeh.JournalEntryNo AS JE_Num, jed.Debit, jed.Credit " +
                     "FROM         JournalEntryHeader jeh INNER JOIN " +
                     "JournalEntryDetail jed ON jeh.TrialBalanceIntID = jed.TrialBalanceIntID " +
                     "AND jeh.JournalEntryGuid = jed.JournalEntryGuid " +
                     "WHERE     (jed.JournalEntryDetailIntID = " + journalEntryDetailIntID +
                     ") AND (jeh.TrialBalanceIntID = " + trialBalanceIntID + ")";

      return returnString;
    }

    #endregion

    #region GetAccDetail 

    /// <summary>
    /// Returns a query listing accounts whose account class belongs to the named account type
    /// within one grouping list. When fundLevel is FD, FS or FT, the query is also limited to one
    /// fund, fund subtype or fund type found by fundID.
    /// </summary>
    public static string GetAccDetailAccountType(int trialBalanceIntID,
                                                 int groupingListIntID,
                                                 string name, string fundLevel = null,
                                                 string fundID = null)
    {
      string returnString = string.Empty;

      // Setup fund level if applicable. this is to get funtype/fundsubtype/fundintidto pass in below
      if (!string.IsNullOrEmpty(fundLevel))
      {
        // For the three fund codes the batch begins by declaring a local integer and filling it
        // through the stored procedure's OUTPUT parameter. The later filter reads that variable,
        // so this prefix must stay first in the same batch. fundLevel is inserted without quotes
        // or escaping, but only after it has matched one of these fixed codes.
        if (fundLevel.CompareTo("FD") == 0 || fundLevel.CompareTo("FS") == 0 || fundLevel.CompareTo("FT") == 0)
        {
          returnString = " DECLARE  @l_FundTypeSubTypeOrFundIntID" + "\tINT " +
                         "EXEC dbo.USP_TB_Bin_TBLinkGetFundTypeSubTypeOrFundIntID " +
                         "@i_iTrialBalanceIntID = " + trialBalanceIntID +
                         " ,@i_sFundLevel = " + fundLevel + " ,@i_sFundCharID = '" + EscapeSqlString(fundID) + "' " +
                         ",@i_cThrowExceptionOnInvalidParameter\t= 'F' " +
                         " ,@o_FundTypeSubTypeOrFundIntegerID = @l_FundTypeSubTypeOrFundIntID OUTPUT\t";
        }
      }

      // A leading space is not needed because either the string is empty or the prefix ends with a
      // tab. The account-type name is the only column here that comes from outside Account.
      returnString += "SELECT     AD.AccountCharNo, AD.Description,ad.TrialBalanceIntID,AT.Name FROM         Account AS AD INNER JOIN AccountClass AS AC ON AD.TrialBalanceIntID = AC.TrialBalanceIntID  " +
                            "INNER JOIN MapAccountGrouping AS AL ON AD.TrialBalanceIntID = AL.TrialBalanceIntID AND AD.AccountIntID = AL.AccountIntID INNER JOIN Grouping AS G ON AC.TrialBalanceIntID = G.TrialBalanceIntID AND AC.AccountClassIntID = G.AccountClassIntID AND AL.TrialBalanceIntID = G.TrialBalanceIntID AND AL.GroupingIntID = G.GroupingIntID INNER JOIN AccountType AT " +
                            "ON AC.TrialBalanceIntID = AT.TrialBalanceIntID and AC.AccountTypeIntID = AT.AccountTypeIntID";


      // The Fund join has to sit after the other joins and before the WHERE clause, so the fund
      // test is split from the prefix code above. A non-empty fundLevel other than FD, FS or FT
      // adds no prefix, no join and no filter.
      if (!string.IsNullOrEmpty(fundLevel))
      {
        if (fundLevel.CompareTo("FD") == 0 || fundLevel.CompareTo("FS") == 0 || fundLevel.CompareTo("FT") == 0)
        {
          returnString += " INNER JOIN Fund " +
                          "ON AD.TrialBalanceIntID = Fund.TrialBalanceIntID AND Fund.FundIntID = AD.FundIntID";
        }
      }

      // The account type name is escaped because it sits inside quotes. The grouping list and
      // trial balance IDs are bare integers.
      returnString += " Where AT.Name ='" + EscapeSqlString(name) + "' and g.groupinglistintid = " + groupingListIntID +
                          " and ad.TrialBalanceIntID = " + trialBalanceIntID + "";

      // this is to designate the specific fundlevel as in FD,FS,FT
      if (!string.IsNullOrEmpty(fundLevel))
      {
        // Each code compares the declared variable with a different Fund column: FD with
        // FundIntID, FS with FundSubTypeIntID and FT with FundTypeIntID.
        if (fundLevel.CompareTo("FD") == 0)
        {
          returnString += " AND Fund.FundIntID = @l_FundTypeSubTypeOrFundIntID";
        }
        else if (fundLevel.CompareTo("FS") == 0)
        {
          returnString += " AND Fund.FundSubTypeIntID = @l_FundTypeSubTypeOrFundIntID";
        }
        else if (fundLevel.CompareTo("FT") == 0)
        {
          returnString += " AND Fund.FundTypeIntID = @l_FundTypeSubTypeOrFundIntID";
        }
      }

      // The sort comes last in every branch, after all the optional filters.
      returnString += " order by AD.AccountCharNo";

      return returnString;
    }

    /// <summary>
    /// Same fund-aware pattern as the account-type method, but it picks accounts whose grouping row
    /// points to the account class with the given abbreviation instead of matching a type name.
    /// </summary>
    public static string GetAccDetailAccountClass(int trialBalanceIntID,
                                                  int groupingListIntID,
                                                  string Abbreviation,
                                                  string fundLevel = null,
                                                  string fundID = null)
    {
      string returnString = string.Empty;

      // Setup fund level if applicable. this is to get funtype/fundsubtype/fundintidto pass in below
      if (!string.IsNullOrEmpty(fundLevel))
      {
        if (fundLevel.CompareTo("FD") == 0 || fundLevel.CompareTo("FS") == 0 || fundLevel.CompareTo("FT") == 0)
        {
          returnString = " DECLARE  @l_FundTypeSubTypeOrFundIntID" + "\tINT " +
                         "EXEC dbo.USP_TB_Bin_TBLinkGetFundTypeSubTypeOrFundIntID " +
                         "@i_iTrialBalanceIntID = " + trialBalanceIntID +
                         " ,@i_sFundLevel = " + fundLevel + " ,@i_sFundCharID = '" + EscapeSqlString(fundID) + "' " +
                         ",@i_cThrowExceptionOnInvalidParameter\t= 'F' " +
                         " ,@o_FundTypeSubTypeOrFundIntegerID = @l_FundTypeSubTypeOrFundIntID OUTPUT\t";
        }
      }

      // Here AccountClass is reached through Grouping.AccountClassIntID, so the class comes from
      // how the account is grouped in the chosen list rather than from the account itself.
      returnString += "SELECT     AD.AccountCharNo, AD.Description,ad.TrialBalanceIntID FROM         Account AD " +
                            "INNER JOIN MapAccountGrouping AL ON AD.TrialBalanceIntID = AL.TrialBalanceIntID AND AD.AccountIntID = AL.AccountIntID INNER JOIN " +
                            "Grouping G ON AL.TrialBalanceIntID = G.TrialBalanceIntID AND AL.GroupingIntID = G.GroupingIntID INNER JOIN AccountClass AC " +
                            "ON AD.TrialBalanceIntID = AC.TrialBalanceIntID AND G.TrialBalanceIntID = AC.TrialBalanceIntID AND G.AccountClassIntID = AC.AccountClassIntID";

      if (!string.IsNullOrEmpty(fundLevel))
      {
        if (fundLevel.CompareTo("FD") == 0 || fundLevel.CompareTo("FS") == 0 || fundLevel.CompareTo("FT") == 0)
        {
          returnString += " INNER JOIN Fund " +
                          "ON AD.TrialBalanceIntID = Fund.TrialBalanceIntID AND Fund.FundIntID = AD.FundIntID";
        }
      }

      // Only the abbreviation is quoted and escaped; the list and trial balance IDs are spliced in
      // as integers.
      returnString += " Where AC.Abbreviation ='" + EscapeSqlString(Abbreviation) + "' and g.groupinglistintid = " + groupingListIntID +
                          " and ad.TrialBalanceIntID = " + trialBalanceIntID + "";

      // this is to designate the specific fundlevel as in FD,FS,FT
      if (!string.IsNullOrEmpty(fundLevel))
      {
        if (fundLevel.CompareTo("FD") == 0)
        {
          returnString += " AND Fund.FundIntID = @l_FundTypeSubTypeOrFundIntID";
        }
        else if (fundLevel.CompareTo("FS") == 0)
        {
          returnString += " AND Fund.FundSubTypeIntID = @l_FundTypeSubTypeOrFundIntID";
        }
        else if (fundLevel.CompareTo("FT") == 0)
        {
          returnString += " AND Fund.FundTypeIntID = @l_FundTypeSubTypeOrFundIntID";
        }
      }

      returnString += " order by AD.AccountCharNo";

      return returnString;
    }

    /// <summary>
    /// Same fund-aware pattern again, keyed on the ratio class abbreviation reached through each
    /// grouping row's RatioClassIntID. The class ID is returned alongside each account.
    /// </summary>
    public static string GetAccDetailRatioClass(int trialBalanceIntID,
                                                int groupingListIntID,
                                                string Abbreviation,
                                                string fundLevel = null,
                                                string fundID = null)
    {
      string returnString = string.Empty;

      // Setup fund level if applicable. this is to get funtype/fundsubtype/fundintidto pass in below
      if (!string.IsNullOrEmpty(fundLevel))
      {
        if (fundLevel.CompareTo("FD") == 0 || fundLevel.CompareTo("FS") == 0 || fundLevel.CompareTo("FT") == 0)
        {
          returnString = " DECLARE  @l_FundTypeSubTypeOrFundIntID" + "\tINT " +
                         "EXEC dbo.USP_TB_Bin_TBLinkGetFundTypeSubTypeOrFundIntID " +
                         "@i_iTrialBalanceIntID = " + trialBalanceIntID +
                         " ,@i_sFundLevel = " + fundLevel + " ,@i_sFundCharID = '" + EscapeSqlString(fundID) + "' " +
                         ",@i_cThrowExceptionOnInvalidParameter\t= 'F' " +
                         " ,@o_FundTypeSubTypeOrFundIntegerID = @l_FundTypeSubTypeOrFundIntID OUTPUT\t";
        }
      }

      // The RatioClass join ties both the account and the grouping row to the same trial balance,
      // so a ratio class from another trial balance cannot match.
      returnString += "SELECT     AD.AccountCharNo, AD.Description,ad.TrialBalanceIntID,RC.RatioClassIntID FROM         Account AD " +
                            "INNER JOIN MapAccountGrouping AL ON AD.TrialBalanceIntID = AL.TrialBalanceIntID AND AD.AccountIntID = AL.AccountIntID INNER JOIN " +
                            "Grouping G ON AL.TrialBalanceIntID = G.TrialBalanceIntID AND AL.GroupingIntID = G.GroupingIntID INNER JOIN RatioClass RC " +
                            "ON AD.TrialBalanceIntID = RC.TrialBalanceIntID AND G.TrialBalanceIntID = RC.TrialBalanceIntID AND G.RatioClassIntID = RC.RatioClassIntID";

      if (!string.IsNullOrEmpty(fundLevel))
      {
        if (fundLevel.CompareTo("FD") == 0 || fundLevel.CompareTo("FS") == 0 || fundLevel.CompareTo("FT") == 0)
        {
          returnString += " INNER JOIN Fund " +
                          "ON AD.TrialBalanceIntID = Fund.TrialBalanceIntID AND Fund.FundIntID = AD.FundIntID";
        }
      }

      // Only the abbreviation goes into a quoted literal, so it alone is escaped.
      returnString += " Where RC.Abbreviation ='" + EscapeSqlString(Abbreviation) + "' and g.groupinglistintid = " + groupingListIntID +
                          " and ad.TrialBalanceIntID = " + trialBalanceIntID + "";

      // this is to designate the specific fundlevel as in FD,FS,FT
      if (!string.IsNullOrEmpty(fundLevel))
      {
        if (fundLevel.CompareTo("FD") == 0)
        {
          returnString += " AND Fund.FundIntID = @l_FundTypeSubTypeOrFundIntID";
        }
        else if (fundLevel.CompareTo("FS") == 0)
        {
          returnString += " AND Fund.FundSubTypeIntID = @l_FundTypeSubTypeOrFundIntID";
        }
        else if (fundLevel.CompareTo("FT") == 0)
        {
          returnString += " AND Fund.FundTypeIntID = @l_FundTypeSubTypeOrFundIntID";
        }
      }

      returnString += " order by AD.AccountCharNo";

      return returnString;
    }

    /// <summary>
    /// Returns a query listing accounts mapped into one group of a grouping list, or into a range
    /// of Sequence values when include is 1, with the optional fund filter.
    /// </summary>
    public static string GetAccDetailGroup(int trialBalanceIntID,
                                           int groupingListIntID,
                                           string firstLevelIndex, string lowerSeqNum,
                                           string upperSeqNum, int include,
                                           string fundLevel = null, string fundID = null)
    {
      string returnString = string.Empty;

      // Setup fund level if applicable. this is to get funtype/fundsubtype/fundintidto pass in below
      if (!string.IsNullOrEmpty(fundLevel))
      {
        if (fundLevel.CompareTo("FD") == 0 || fundLevel.CompareTo("FS") == 0 || fundLevel.CompareTo("FT") == 0)
        {
          returnString = " DECLARE  @l_FundTypeSubTypeOrFundIntID" + "\tINT " +
                         "EXEC dbo.USP_TB_Bin_TBLinkGetFundTypeSubTypeOrFundIntID " +
                         "@i_iTrialBalanceIntID = " + trialBalanceIntID +
                         " ,@i_sFundLevel = " + fundLevel + " ,@i_sFundCharID = '" + EscapeSqlString(fundID) + "' " +
                         ",@i_cThrowExceptionOnInvalidParameter\t= 'F' " +
                         " ,@o_FundTypeSubTypeOrFundIntegerID = @l_FundTypeSubTypeOrFundIntID OUTPUT\t";
        }
      }

      // This query has no WHERE of its own. The list and trial balance conditions, and the include
      // choice that follows, are added to the ON clause of the Grouping join, which filters rows
      // just as a WHERE would for an inner join.
      returnString += "SELECT     AD.AccountCharNo, AD.Description " +
                            "FROM         Account AD INNER JOIN " +
                            "MapAccountGrouping AL ON AD.TrialBalanceIntID = AL.TrialBalanceIntID AND AD.AccountIntID = AL.AccountIntID INNER JOIN " +
                            "Grouping G ON AL.TrialBalanceIntID = G.TrialBalanceIntID AND AL.GroupingIntID = G.GroupingIntID" +
                            " and g.groupinglistintid = " + groupingListIntID + " and ad.TrialBalanceIntID = " + trialBalanceIntID;

      // this is to determin including all subgroups of the main group or not. 1 = true 
      if (include == 1)
      {
        // The sequence bounds are put in quotes and escaped, so Sequence is compared with text
        // literals. In this branch firstLevelIndex is ignored.
        returnString += " and (Sequence >= '" + EscapeSqlString(lowerSeqNum) + "' AND Sequence <=  '" + EscapeSqlString(upperSeqNum) + "')";
      }
      else
      {
        // Any include value other than 1, including 0 or a negative number, falls through to an
        // exact match on the first-level index, and the sequence bounds are ignored.
        returnString += " and g.FirstLevelIndex ='" + EscapeSqlString(firstLevelIndex) + "'";
      }

      // this is to designate the specific fundlevel as in FD,FS,FT
      if (!string.IsNullOrEmpty(fundLevel))
      {
        // Because the earlier conditions sit in the ON clause, the Fund join can follow them
        // directly, and only here is a WHERE keyword added, holding just the fund test. Without a
        // fund code the query ends without any WHERE.
        if (fundLevel.CompareTo("FD") == 0 || fundLevel.CompareTo("FS") == 0 || fundLevel.CompareTo("FT") == 0)
        {
          returnString += " INNER JOIN Fund " +
                          "ON AD.TrialBalanceIntID = Fund.TrialBalanceIntID AND Fund.FundIntID = AD.FundIntID";

          if (fundLevel.CompareTo("FD") == 0)
          {
            returnString += " WHERE Fund.FundIntID = @l_FundTypeSubTypeOrFundIntID";
          }
          else if (fundLevel.CompareTo("FS") == 0)
          {
            returnString += " WHERE Fund.FundSubTypeIntID = @l_FundTypeSubTypeOrFundIntID";
          }
          else if (fundLevel.CompareTo("FT") == 0)
          {
            returnString += " WHERE Fund.FundTypeIntID = @l_FundTypeSubTypeOrFundIntID";
          }
        }
      }

      returnString += " order by AD.AccountCharNo";

      return returnString;
    }

    /// <summary>
    /// Same as the group version but for second-level groupings: it either takes an inclusive
    /// Sequence range or needs both the first-level and second-level index to match.
    /// </summary>
    public static string GetAccDetailSubGroup(int trialBalanceIntID,
                                              int groupingListIntID,
                                              string firstLevelIndex,
                                              string secondLevelIndex,
                                              string lowerSeqNum,
                                              string upperSeqNum, int include,
                                              string fundLevel = null, string fundID = null)
    {
      string returnString = string.Empty;

      // Setup fund level if applicable. this is to get funtype/fundsubtype/fundintidto pass in below
      if (!string.IsNullOrEmpty(fundLevel))
      {
        if (fundLevel.CompareTo("FD") == 0 || fundLevel.CompareTo("FS") == 0 || fundLevel.CompareTo("FT") == 0)
        {
          returnString = " DECLARE  @l_FundTypeSubTypeOrFundIntID" + "\tINT " +
                         "EXEC dbo.USP_TB_Bin_TBLinkGetFundTypeSubTypeOrFundIntID " +
                         "@i_iTrialBalanceIntID = " + trialBalanceIntID +
                         " ,@i_sFundLevel = " + fundLevel + " ,@i_sFundCharID = '" + EscapeSqlString(fundID) + "' " +
                         ",@i_cThrowExceptionOnInvalidParameter\t= 'F' " +
                         " ,@o_FundTypeSubTypeOrFundIntegerID = @l_FundTypeSubTypeOrFundIntID OUTPUT\t";
        }
      }

      returnString += "SELECT     AD.AccountCharNo, AD.Description " +
                            "FROM         Account AD INNER JOIN " +
                            "MapAccountGrouping AL ON AD.TrialBalanceIntID = AL.TrialBalanceIntID AND AD.AccountIntID = AL.AccountIntID INNER JOIN " +
                            "Grouping G ON AL.TrialBalanceIntID = G.TrialBalanceIntID AND AL.GroupingIntID = G.GroupingIntID" +
                            " and g.groupinglistintid = " + groupingListIntID + " and ad.TrialBalanceIntID = " + trialBalanceIntID;

      // this is to determin including all subgroups of the main group or not. 1 = true 
      if (include == 1)
      {
        // In range mode both index arguments are ignored, so the range alone decides which
        // subgroups, and even which parent groups, are included.
        returnString += " and (Sequence >= '" + EscapeSqlString(lowerSeqNum) + "' AND Sequence <=  '" + EscapeSqlString(upperSeqNum) + "')";
      }
      else
      {
        // Both indexes must match, because a second-level index alone could repeat under different
        // first-level groups.
        returnString += " and g.FirstLevelIndex ='" + EscapeSqlString(firstLevelIndex) + "' and g.SecondLevelIndex ='" + EscapeSqlString(secondLevelIndex) + "'";
      }

      // this is to designate the specific fundlevel as in FD,FS,FT
      if (!string.IsNullOrEmpty(fundLevel))
      {
        if (fundLevel.CompareTo("FD") == 0 || fundLevel.CompareTo("FS") == 0 || fundLevel.CompareTo("FT") == 0)
        {
          // As in the group version, this join follows the ON-clause conditions, and the WHERE
          // added below holds only the fund comparison.
          returnString += " INNER JOIN Fund " +
                          "ON AD.TrialBalanceIntID = Fund.TrialBalanceIntID AND Fund.FundIntID = AD.FundIntID";

          if (fundLevel.CompareTo("FD") == 0)
          {
            returnString += " WHERE Fund.FundIntID = @l_FundTypeSubTypeOrFundIntID";
          }
          else if (fundLevel.CompareTo("FS") == 0)
          {
            returnString += " WHERE Fund.FundSubTypeIntID = @l_FundTypeSubTypeOrFundIntID";
          }
          else if (fundLevel.CompareTo("FT") == 0)
          {
            returnString += " WHERE Fund.FundTypeIntID = @l_FundTypeSubTypeOrFundIntID";
          }
        }
      }

      returnString += " order by AD.AccountCharNo";

      return returnString;
    }

    /// <summary>
    /// Returns a query listing accounts by account number, either one exact number or an inclusive
    /// range when include is 1, optionally limited by fund; no grouping tables are joined, so no
    /// grouping list is involved.
    /// </summary>
    public static string GetAccDetailAccount(int trialBalanceIntID,
                                             string accountCharNo,
                                             string lowerBound, string upperBound,
                                             int include,
                                             string fundLevel = null, string fundID = null)
    {
      string returnString = string.Empty;

      // Setup fund level if applicable. this is to get funtype/fundsubtype/fundintidto pass in below
      if (!string.IsNullOrEmpty(fundLevel))
      {
        if (fundLevel.CompareTo("FD") == 0 || fundLevel.CompareTo("FS") == 0 || fundLevel.CompareTo("FT") == 0)
        {
          returnString = " DECLARE  @l_FundTypeSubTypeOrFundIntID" + "\tINT " +
                         "EXEC dbo.USP_TB_Bin_TBLinkGetFundTypeSubTypeOrFundIntID " +
                         "@i_iTrialBalanceIntID = " + trialBalanceIntID +
                         " ,@i_sFundLevel = " + fundLevel + " ,@i_sFundCharID = '" + EscapeSqlString(fundID) + "' " +
                         ",@i_cThrowExceptionOnInvalidParameter\t= 'F' " +
                         " ,@o_FundTypeSubTypeOrFundIntegerID = @l_FundTypeSubTypeOrFundIntID OUTPUT\t";
        }
      }

      // UID carries the account's integer ID so callers get a key as well as the displayed number
      // and description.
      returnString += "SELECT     AD.AccountCharNo, AD.Description, AD.AccountIntID as UID FROM         Account AD";

      if (!string.IsNullOrEmpty(fundLevel))
      {
        if (fundLevel.CompareTo("FD") == 0 || fundLevel.CompareTo("FS") == 0 || fundLevel.CompareTo("FT") == 0)
        {
          returnString += " INNER JOIN Fund " +
                          "ON AD.TrialBalanceIntID = Fund.TrialBalanceIntID AND Fund.FundIntID = AD.FundIntID";
        }
      }

      returnString += " Where ad.TrialBalanceIntID = " + trialBalanceIntID;

      if (include == 1)
      {
        // BETWEEN includes both ends and compares as text, so lowerBound '200' and upperBound
        // '299' also take in '2000' but not '3'. accountCharNo is ignored in this branch.
        returnString += " AND AD.AccountCharNo BETWEEN '" + EscapeSqlString(lowerBound) + "' AND '" + EscapeSqlString(upperBound) + "'";
      }
      else
      {
        // Any include other than 1 uses only accountCharNo and ignores both bounds.
        returnString += " AND AD.AccountCharNo = '" + EscapeSqlString(accountCharNo) + "'";
      }

      // this is to designate the specific fundlevel as in FD,FS,FT
      if (!string.IsNullOrEmpty(fundLevel))
      {
        if (fundLevel.CompareTo("FD") == 0)
        {
          returnString += " AND Fund.FundIntID = @l_FundTypeSubTypeOrFundIntID";
        }
        else if (fundLevel.CompareTo("FS") == 0)
        {
          returnString += " AND Fund.FundSubTypeIntID = @l_FundTypeSubTypeOrFundIntID";
        }
        else if (fundLevel.CompareTo("FT") == 0)
        {
          returnString += " AND Fund.FundTypeIntID = @l_FundTypeSubTypeOrFundIntID";
        }
      }

      returnString += " order by AD.AccountCharNo";

      return returnString;
    }

    /// <summary>
    /// Returns a query listing accounts mapped to grouping rows whose first-level index equals one
    /// value, or falls in an inclusive text range when include is 1, optionally limited by fund.
    /// </summary>
    public static string GetAccDetailAccountLevel(int trialBalanceIntID,
                                                  string firstLevelIndex,
                                                  string lowerBound, string upperBound, int include,
                                                  string fundLevel = null, string fundID = null)
    {
      string returnString = string.Empty;

      // Setup fund level if applicable. this is to get funtype/fundsubtype/fundintidto pass in below
      if (!string.IsNullOrEmpty(fundLevel))
      {
        if (fundLevel.CompareTo("FD") == 0 || fundLevel.CompareTo("FS") == 0 || fundLevel.CompareTo("FT") == 0)
        {
          returnString = " DECLARE  @l_FundTypeSubTypeOrFundIntID" + "\tINT " +
                         "EXEC dbo.USP_TB_Bin_TBLinkGetFundTypeSubTypeOrFundIntID " +
                         "@i_iTrialBalanceIntID = " + trialBalanceIntID +
                         " ,@i_sFundLevel = " + fundLevel + " ,@i_sFundCharID = '" + EscapeSqlString(fundID) + "' " +
                         ",@i_cThrowExceptionOnInvalidParameter\t= 'F' " +
                         " ,@o_FundTypeSubTypeOrFundIntegerID = @l_FundTypeSubTypeOrFundIntID OUTPUT\t";
        }
      }

      // The joins here carry only key matches, unlike the group methods, so the filters below need
      // an explicit WHERE and the Fund join must come before it.
      returnString += "SELECT     AD.AccountCharNo, AD.Description " +
                            "FROM         Account AD INNER JOIN " +
                            "MapAccountGrouping  " +
                            "AL ON AD.TrialBalanceIntID = AL.TrialBalanceIntID AND AD.AccountIntID = AL.AccountIntID INNER JOIN " +
                            "Grouping G ON AL.TrialBalanceIntID = G.TrialBalanceIntID AND AL.GroupingIntID = G.GroupingIntID";

      if (!string.IsNullOrEmpty(fundLevel))
      {
        if (fundLevel.CompareTo("FD") == 0 || fundLevel.CompareTo("FS") == 0 || fundLevel.CompareTo("FT") == 0)
        {
          returnString += " INNER JOIN Fund " +
                          "ON AD.TrialBalanceIntID = Fund.TrialBalanceIntID AND Fund.FundIntID = AD.FundIntID";
        }
      }

      returnString += " Where AD.TrialBalanceIntID = " + trialBalanceIntID;

      if (include == 1)
      {
        // The range is applied to G.FirstLevelIndex rather than to account numbers, so accounts
        // are chosen by where they are grouped; no grouping list ID is among the conditions.
        returnString += " AND G.FirstLevelIndex BETWEEN '" + EscapeSqlString(lowerBound) + "' AND '" + EscapeSqlString(upperBound) + "'";
      }
      else
      {
        returnString += " AND G.FirstLevelIndex = '" + EscapeSqlString(firstLevelIndex) + "'";
      }

      // this is to designate the specific fundlevel as in FD,FS,FT
      if (!string.IsNullOrEmpty(fundLevel))
      {
        if (fundLevel.CompareTo("FD") == 0)
        {
          returnString += " AND Fund.FundIntID = @l_FundTypeSubTypeOrFundIntID";
        }
        else if (fundLevel.CompareTo("FS") == 0)
        {
          returnString += " AND Fund.FundSubTypeIntID = @l_FundTypeSubTypeOrFundIntID";
        }
        else if (fundLevel.CompareTo("FT") == 0)
        {
          returnString += " AND Fund.FundTypeIntID = @l_FundTypeSubTypeOrFundIntID";
        }
      }

      returnString += " order by AD.AccountCharNo";

      return returnString;
    }

    #endregion

    #region GetTrialBalanceLinkFormula

    /// <summary>
    /// Returns a query listing every link formula stored for a trial balance, with its ID renamed
    /// to UID and sorted by name.
    /// </summary>
    public static string GetTrialBalanceLinkFormula(int trialBalanceIntID)
    {
      string returnString = string.Empty;

      returnString = "SELECT     FormulaIntID as UID, Name, Description, Formula FROM         " +
                          "TrialBalanceLinkFormula where TrialBalanceIntID = " + trialBalanceIntID + " order by Name";

      return returnString;
    }
    #endregion

    #region EscapeSqlString

    // doubles single quotes so a value stays inside its SQL string literal
    private static string EscapeSqlString(string value)
    {
      // A null value comes back as null rather than an empty string. Otherwise each apostrophe is
      // doubled, so "it's" becomes "it''s" and the SQL literal ends only at the closing quote
      // added by the caller. Only values placed inside quotes pass through here; identifiers and
      // operators do not.
      return value == null ? null : value.Replace("'", "''");
    }

    #endregion
  }
}
