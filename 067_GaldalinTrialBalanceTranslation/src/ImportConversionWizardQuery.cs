/*
 * Builds SQL SELECT text for the grouping, account, account-to-grouping mapping and journal entry
 * tables, always filtered to one trial balance, and returns the string without running it. Integer
 * keys are placed in the text through ToString. String filters have their single quotes doubled by
 * EscapeSqlLiteral before going inside a quoted literal, while the journal entry GUID must first
 * pass RequireGuidLiteral. Each public method wraps its work in the same try/catch, which writes
 * any exception to GaldalinTrace and rethrows it. The class keeps no state, so the methods can be
 * called in any order.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Translation;


namespace Galdalin.TrialBalance.Translation
{
    public static class ImportConversionWizardQuery
    {
        /// <summary>
        /// SelectAllGroupingByIDFirstLevelIndex
        /// </summary>
        public static string SelectAllGroupingByIDFirstLevelIndex(int trialBalanceIntID, int groupingListIntID, string FirstLevelIndex)
        {
            try
            {
                // The empty initial value is overwritten at once by the assignment below; it only
                // declares the variable before the query text is built.
                string StrGrouping = String.Empty;

                // All three grouping queries share this column list and differ only in the WHERE
                // clause. The aliases (UID, RootID1, grpLevel and so on) are the column names the
                // result set exposes. SubGroupLength and XBRL are constant empty-string columns,
                // not table data. For example, groupingListIntID 3, FirstLevelIndex "A'B" and
                // trialBalanceIntID 7 end the text with GroupingListIntID =3 AND
                // FirstLevelIndex='A''B' AND TrialBalanceIntID = 7.
                StrGrouping = "SELECT     GroupingIntID AS UID, FirstLevelIndex AS RootID1, SecondLevelIndex AS RootID2, Name, GroupingLevel AS grpLevel, GroupingListIntID AS GroupingListID," +
                 " Sequence, DoNotModifyFlag AS bNoModify, RatioClassIntID AS RatioClassID, AccountClassIntID AS AccClassID, FinancialStatementItemFlg AS bFS, " +
                 "DisplayAsLineItemInFinancialStatementFlg AS bFSLineItem, VendorTypeIntID AS iVendor, SendDataToTaxFlg AS bDetail, TaxCodeIsOverrideFlg AS bOverride, " +
                 "'' AS SubGroupLength, " +
                 "PropertyNum AS iProperty, PageNumInTaxReturn AS TaxPage, LineNumInTaxReturn AS TaxLine, WorkpaperReferenceLink AS WPRef, " +
                 "'' AS XBRL, OptionCode, TaxCodeSupportDetailsFlg, TaxSuffix, DisabledFlg, TaxGroup " +
                 "FROM         Grouping WHERE     GroupingListIntID =" + groupingListIntID.ToString() + " AND       FirstLevelIndex='" + EscapeSqlLiteral(FirstLevelIndex) + "' AND       TrialBalanceIntID = " + trialBalanceIntID.ToString();
                return StrGrouping;
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // A bare throw rethrows the same exception with its original stack trace, after
                // the trace entry has been written.
                throw;
            }
        }


        /// <summary>
        /// SelectAllGroupingByIDFirstLevelSecondLevelIndex
        /// </summary>
        public static string SelectAllGroupingByIDFirstLevelSecondLevelIndex(int trialBalanceIntID, int groupingListIntID, string FirstLevelIndex, string SecondLevelIndex)
        {
            try
            {
                string StrGrouping = String.Empty;

                // Both index values must match. A null index reaches the concatenation as null
                // from EscapeSqlLiteral, and C# concatenation turns it into empty text, so the
                // filter becomes an equality with ''.
                StrGrouping = "SELECT     GroupingIntID AS UID, FirstLevelIndex AS RootID1, SecondLevelIndex AS RootID2, Name, GroupingLevel AS grpLevel, GroupingListIntID AS GroupingListID," +
                 " Sequence, DoNotModifyFlag AS bNoModify, RatioClassIntID AS RatioClassID, AccountClassIntID AS AccClassID, FinancialStatementItemFlg AS bFS, " +
                 "DisplayAsLineItemInFinancialStatementFlg AS bFSLineItem, VendorTypeIntID AS iVendor, SendDataToTaxFlg AS bDetail, TaxCodeIsOverrideFlg AS bOverride, " +
                 "'' AS SubGroupLength, " +
                 "PropertyNum AS iProperty, PageNumInTaxReturn AS TaxPage, LineNumInTaxReturn AS TaxLine, WorkpaperReferenceLink AS WPRef, " +
                 "'' AS XBRL, OptionCode, TaxCodeSupportDetailsFlg, TaxSuffix, DisabledFlg, TaxGroup " +
                 "FROM         Grouping WHERE     GroupingListIntID =" + groupingListIntID.ToString() + " AND       FirstLevelIndex='" + EscapeSqlLiteral(FirstLevelIndex) + "' AND       SecondLevelIndex='" + EscapeSqlLiteral(SecondLevelIndex) + "' AND       TrialBalanceIntID = " + trialBalanceIntID.ToString();

                return StrGrouping;
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// SelectAllGroupingByIDSecondLevelIndex
        /// </summary>
        public static string SelectAllGroupingByIDSecondLevelIndex(int trialBalanceIntID, int groupingListIntID, string SecondLevelIndex)
        {
            try
            {
                string StrGrouping = String.Empty;

                // Only the second-level index is filtered, so rows with any first-level index
                // match as long as the list and trial balance ids agree.
                StrGrouping = "SELECT     GroupingIntID AS UID, FirstLevelIndex AS RootID1, SecondLevelIndex AS RootID2, Name, GroupingLevel AS grpLevel, GroupingListIntID AS GroupingListID," +
                 " Sequence, DoNotModifyFlag AS bNoModify, RatioClassIntID AS RatioClassID, AccountClassIntID AS AccClassID, FinancialStatementItemFlg AS bFS, " +
                 "DisplayAsLineItemInFinancialStatementFlg AS bFSLineItem, VendorTypeIntID AS iVendor, SendDataToTaxFlg AS bDetail, TaxCodeIsOverrideFlg AS bOverride, " +
                 "'' AS SubGroupLength, " +
                 "PropertyNum AS iProperty, PageNumInTaxReturn AS TaxPage, LineNumInTaxReturn AS TaxLine, WorkpaperReferenceLink AS WPRef, " +
                 "'' AS XBRL, OptionCode, TaxCodeSupportDetailsFlg, TaxSuffix, DisabledFlg, TaxGroup " +
                 "FROM         Grouping WHERE     GroupingListIntID =" + groupingListIntID.ToString() + " AND       SecondLevelIndex='" + EscapeSqlLiteral(SecondLevelIndex) + "' AND       TrialBalanceIntID = " + trialBalanceIntID.ToString();

                return StrGrouping;
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public static string SelectAllAccountByAccountCharNo(int TrialBalanceIntId, string AccountCharNo)
        {
            try
            {
                string StrAccount = String.Empty;


                // The account number is compared as a quoted string after quote doubling.
                // Rounding, bDelete and XBRL are constant zero columns, so the result exposes
                // those names without reading them from ACCOUNT.
                StrAccount = "Select  TrialBalanceIntID " +
                ",  AccountIntID AS UID" +
                ",  AccountCharNo AS Account" +
                ",Description, AccountClassIntID, RatioClassIntID, DivisionIntID, ForeignCurrencyExchangeRateTypeIntID, 0 AS Rounding, 0 AS bDelete, " +
                "CurrencySymbol, SignFlg, FlipDisplayFlg, InactiveFlg AS Inactive, 0 AS XBRL, IsRetainedEarningsAccountFlg AS RetEarn, LastUpdatedDtTm " +
                "FROM ACCOUNT  Where AccountCharNo = '" + EscapeSqlLiteral(AccountCharNo) + "' And TrialBalanceIntID = " + TrialBalanceIntId.ToString();
                return StrAccount;
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public static string SelectAllAccountByRounding(int TrialBalanceIntId, string RoundingFlag)
        {
            try
            {
                string StrAccount = String.Empty;

                // Unlike the lookup by account number, this list also returns
                // IsRoundingAccountFlg. The flag is compared as quoted text, so passing "1"
                // produces IsRoundingAccountFlg = '1' and leaves the database to compare that
                // literal with the column.
                StrAccount = "Select  TrialBalanceIntID " +
                ",  AccountIntID AS UID" +
                ",  AccountCharNo AS Account" +
                ",Description, AccountClassIntID, RatioClassIntID, DivisionIntID, ForeignCurrencyExchangeRateTypeIntID, 0 AS Rounding, 0 AS bDelete, " +
                "CurrencySymbol, SignFlg, FlipDisplayFlg, InactiveFlg AS Inactive, 0 AS XBRL, IsRetainedEarningsAccountFlg AS RetEarn,IsRoundingAccountFlg, LastUpdatedDtTm " +
                "FROM ACCOUNT  Where IsRoundingAccountFlg = '" + EscapeSqlLiteral(RoundingFlag) + "' And TrialBalanceIntID = " + TrialBalanceIntId.ToString();

                return StrAccount;
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        #region Mapping

        public static string SelectAllMapAccountGroupingByAccountIDGroupingID(int TrialBalanceIntId, int AccountIntID, int GroupingIntId)
        {
            try
            {
                string StrMapping = String.Empty;

                // Every filter here is an integer, so no quoting or escaping is involved. A row is
                // returned only when the grouping, account and trial balance ids all match.
                StrMapping = " SELECT [TrialBalanceIntID]" +
                             " ,[GroupingIntID] as GroupingID" +
                             ",[AccountIntID] as AccountID" +
                             " ,[LastUpdatedDtTm] " +
                             " FROM MapAccountGrouping " +
                             " Where " +
                             " GroupingIntID= " + GroupingIntId.ToString() + " AND " +
                             " AccountIntID= " + AccountIntID.ToString() + " AND" +
                             " TrialBalanceIntID = " + TrialBalanceIntId.ToString();

                return StrMapping;
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public static string SelectGroupingMapAccountGroupingByAccountIDGroupingListID(int TrialBalanceIntId, int AccountIntID, int GroupingListIntId)
        {
            try
            {
                string StrMapping = String.Empty;

                // The join requires both the grouping id and the trial balance id to agree, so a
                // mapping row from another trial balance with the same grouping id is not paired.
                // The result lists the groupings in one grouping list that the given account is
                // mapped to.
                StrMapping = " select Grouping.GroupingIntId as UID,mapAccountGrouping.AccountIntID as AccountID, Grouping.GroupingListIntID as GroupingListId," +
                             " Grouping.FirstLevelIndex AS RootID1,Grouping.SecondLevelIndex AS RootID2,Grouping.Name,Grouping.LineNumInTaxReturn AS TaxLine " +
                             " from Grouping inner join mapAccountGrouping on Grouping.GroupingIntID = MapAccountGrouping.GroupingIntID" +
                             " and MapAccountGrouping.TrialBalanceIntID = Grouping.TrialBalanceIntID where Grouping.GroupingListIntID = " + GroupingListIntId.ToString() +
                             " And mapAccountGrouping.AccountIntID = " + AccountIntID.ToString() + " And Grouping.TrialBalanceIntID = " + TrialBalanceIntId.ToString();
                return StrMapping;
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        #endregion

        #region Journal Entries

        public static string SelectJESummaryJEDetailAllbyJEType(int TrialBalanceIntId, int JournalEntryTypeIntID)
        {
            try
            {
                string StrJESummary = String.Empty;

                // Header columns repeat on every joined detail row, so an entry with three detail
                // lines yields three rows. The join to luJournalEntryType selects no columns, but
                // as an inner join it drops headers whose type id has no row in that table.
                StrJESummary = " Select JournalEntryHeader.TrialBalanceIntID, " +
                "JournalEntryHeader.JournalEntryGuid as UID, " +
                "JournalEntryHeader.PeriodTypeIntID, " +
                "JournalEntryHeader.PeriodIntNo,  " +
                "JournalEntryHeader.JournalEntryTypeIntID AS Type, " +
                "JournalEntryHeader.TranDate, " +
                "JournalEntryHeader.JournalEntryNo AS JE_Num, " +
                "JournalEntryHeader.Description,  " +
                "JournalEntryHeader.WorkpaperReference AS WP_Ref, " +
                "JournalEntryHeader.RecurringOnRollforwardFlg AS bRecur,  " +
                "JournalEntryHeader.ReversingOnRollforwardFlg AS bReverse, " +
                "JournalEntryHeader.EmptyRecurringOnRollForwardFlg AS bEmptyAmount,  " +
                "JournalEntryHeader.LastUpdatedDtTm, " +
                "JournalEntryHeader.Note, " +
                "JournalEntryDetail.JournalEntryDetailIntId, " +
                "JournalEntryDetail.AccountIntID AS AccountID,  " +
                "JournalEntryDetail.Debit, " +
                "JournalEntryDetail.Credit, " +
                "JournalEntryDetail.iM3Type, " +
                "JournalEntryDetail.JournalEntryGuid AS JE_ID  " +
                "FROM         JournalEntryHeader INNER JOIN " +
                "JournalEntryDetail ON JournalEntryHeader.TrialBalanceIntID = JournalEntryDetail.TrialBalanceIntID AND JournalEntryHeader.JournalEntryGuid = " +
                "JournalEntryDetail.JournalEntryGuid INNER JOIN " +
                "luJournalEntryType ON JournalEntryHeader.JournalEntryTypeIntID = luJournalEntryType.JournalEntryTypeIntID " +
                 "WHERE     JournalEntryHeader.JournalEntryTypeIntID = " + JournalEntryTypeIntID.ToString() + " AND JournalEntryHeader.TrialBalanceIntID = " + TrialBalanceIntId.ToString();

                return StrJESummary;
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public static string SelectBalanceJESummaryDetailByJETypeAccountID(int TrialBalanceIntId, int JournalEntryTypeIntID, int AccountIntId)
        {
            try
            {
                string StrBalanceJE = String.Empty;

                // The query returns a single unnamed column holding the net of debits minus
                // credits for one account and entry type. For example, detail rows of debit 100
                // credit 0 and debit 0 credit 40 give 60. Under standard SQL, SUM over no matching
                // rows yields NULL rather than 0.
                StrBalanceJE = " SELECT     Sum(Debit-Credit) " +
               " FROM         JournalEntryHeader INNER JOIN " +
               "JournalEntryDetail ON JournalEntryHeader.TrialBalanceIntID = JournalEntryDetail.TrialBalanceIntID AND JournalEntryHeader.JournalEntryGuid = " +
               "JournalEntryDetail.JournalEntryGuid INNER JOIN " +
               "luJournalEntryType ON JournalEntryHeader.JournalEntryTypeIntID = luJournalEntryType.JournalEntryTypeIntID " +
                " WHERE   JournalEntryHeader.JournalEntryTypeIntID = " + JournalEntryTypeIntID.ToString() +
                " And JournalEntryDetail.AccountIntId = " + AccountIntId.ToString() +
                " And JournalEntryHeader.TrialBalanceIntID= " + TrialBalanceIntId.ToString();

                return StrBalanceJE;
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        public static string SelectJEDetailAllbyGUID(int TrialBalanceIntId, string JournalEntryGUID)
        {
            try
            {
                string StrJEDetail = String.Empty;
                // The GUID goes into the text only after RequireGuidLiteral has parsed it and
                // wrapped it in quotes. An invalid value throws before any query text is returned.
                StrJEDetail = " SELECT   " +
                " JournalEntryDetail.JournalEntryDetailIntId AS UID," +
                " JournalEntryDetail.AccountIntID AS AccountID, " +
                " JournalEntryDetail.Debit," +
                " JournalEntryDetail.Credit," +
                " JournalEntryDetail.iM3Type, " +
                " JournalEntryDetail.JournalEntryGuid AS JE_ID " +
                " FROM JournalEntryDetail " +
                " WHERE JournalEntryDetail.JournalEntryGuid = " + RequireGuidLiteral(JournalEntryGUID) + " AND JournalEntryDetail.TrialBalanceIntID = " + TrialBalanceIntId.ToString();

                return StrJEDetail;
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }
        #endregion

        /// <summary>
        /// Doubles every single quote so the value stays inside the surrounding quoted literal, for
        /// example O'Brien becomes O''Brien. Other characters pass through unchanged.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // Null comes back as null instead of throwing. The calling concatenation then renders
            // it as empty text.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Checks that the value is a GUID, with or without one pair of surrounding single quotes,
        /// and throws ArgumentException otherwise. Null, empty or malformed input never reaches the
        /// query text. The value comes back wrapped in one pair of single quotes, whether it was
        /// given quoted or bare.
        /// </summary>
        private static string RequireGuidLiteral(string value)
        {
            string inner = value;
            // The length check of at least 2 keeps a lone quote from being stripped. So "'" stays
            // as it is and fails to parse, and "''" strips down to an empty string, which also
            // fails to parse and throws.
            if (inner != null && inner.Length >= 2 && inner[0] == '\'' && inner[inner.Length - 1] == '\'')
            {
                inner = inner.Substring(1, inner.Length - 2);
            }
            Guid parsed;
            // Guid.TryParse accepts several layouts, such as hyphenated, 32 plain hex digits, or
            // braced and parenthesised forms. Any of these passes, while null or empty input
            // returns false and leads to the throw below.
            if (!Guid.TryParse(inner, out parsed))
            {
                // This exception is raised inside SelectJEDetailAllbyGUID's try block, so that
                // method's catch writes it to GaldalinTrace before rethrowing it to the caller.
                throw new ArgumentException("JournalEntryGUID is not a valid GUID.", "JournalEntryGUID");
            }
            // The caller's text is returned, not the parsed Guid, so the caller's formatting
            // carries into the SQL inside a single quoted literal.
            return "'" + inner + "'";
        }
    }
}
