/*
 * Turns trial-balance import and conversion steps into database calls on an AccessDataLayer
 * connection. Most methods build an EXEC statement as text and hand it to
 * ExecuteStoredProcedureADODB. Inside that text, strings sit in quoted literals with apostrophes
 * doubled or passed through GlobalFunctions.EscapeForSql, booleans become 'T' or 'F', and account
 * ids and amounts are parsed and re-emitted in invariant culture. A few methods chain these calls.
 * SetRoundingAccountFlag clears the flag, looks up the account and then sets it,
 * DeleteMapAccountGrouping looks up a mapping row before deleting it, and
 * PassTypeAndUpdateBalanceTbl reads journal-entry rows and inserts one balance per account.
 * Nothing is kept between calls, so each method receives its trial balance id and connection, or
 * an ITrialBalanceLegacyConnection that carries both.
 */
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using System;
using System.Data;
using System.Globalization;
using System.Linq;

namespace Galdalin.TrialBalance.Data.DataCommands.TbBin
{
    /// <summary>
    /// Stateless static helpers scoped to one trial balance per call. Each try block ends in a bare
    /// throw, so exceptions from the connection or from parsing reach the caller with their
    /// original stack trace.
    /// </summary>
    public class ImportConversionWizardDataCommands
    {

        /// <summary>PasteTBImportGrouping </summary>
        public static void PasteTbImportGrouping(string sImportFilePathForGrouping, int trialBalanceIntId, AccessDataLayer connection)
        {
            // Doubling apostrophes keeps a path such as C:\In\Q'1.txt inside its literal as
            // 'C:\In\Q''1.txt'. A null path turns into the empty literal '', because the ?.
            // operator yields null and string concatenation treats null as empty.
            var sSQL = "EXEC [dbo].[USP_TB_BIN_PasteTBImportGrouping]"
                   + "    @i_iTrialBalanceIntID = " + trialBalanceIntId
                   + " ,@i_sFilePath = '" + sImportFilePathForGrouping?.Replace("'", "''") + "'";
            // This overload takes a complete statement, whereas ResequenceAllGroupingLists and
            // AccountDelAll pass a procedure name and a single named parameter instead.
            connection.ExecuteStoredProcedureADODB(sSQL);

        }



        /// <summary> Ascii Import </summary>
        public static void AsciiImport(bool bUserOverWrite, string sImportFilePath, string sBalanceColumns, int trialBalanceIntId, AccessDataLayer connection)
        {
            string sSQL;
            // The column-description flag and tab-delimiter flag are fixed at 'T'. Only the
            // overwrite flag varies, from bUserOverWrite. The column list is quoted the same way
            // as the path.
            sSQL = " Exec [dbo].[USP_TB_BIN_AsciiImport] "
                + "@i_iTrialBalanceIntID = " + trialBalanceIntId + " "
                + ",@i_cColumnDescriptionFlg='T' "
                + ",@i_cUserOverWriteFLg ='" + (bUserOverWrite ? "T" : "F") + "' "
                + ",@i_sFilePath='" + sImportFilePath?.Replace("'", "''") + "' "
                + ",@i_sColumnList= '" + sBalanceColumns?.Replace("'", "''") + "' "
                + ",@i_cTabDelimiterFLg= 'T'";

            connection.ExecuteStoredProcedureADODB(sSQL);

        }

        /// <summary>Paste TB Import </summary>
        public static void PasteTbImport(bool bUserOverWrite, string sImportFilePath, string sBalanceColumns, bool hasFundColumn, int trialBalanceIntId, AccessDataLayer connection)
        {
            string sSQL;

            // Builds the same statement as AsciiImport against a different procedure, with one
            // extra flag: 'T' when the pasted data includes a fund column.
            sSQL = " Exec [dbo].[USP_TB_BIN_PasteTBImport] "
                + "@i_iTrialBalanceIntID = " + trialBalanceIntId + " "
                + ",@i_cColumnDescriptionFlg='T' "
                + ",@i_cUserOverWriteFLg ='" + (bUserOverWrite ? "T" : "F") + "' "
                + ",@i_sFilePath='" + sImportFilePath?.Replace("'", "''") + "' "
                + ",@i_sColumnList= '" + sBalanceColumns?.Replace("'", "''") + "' "
                + ",@i_cTabDelimiterFLg= 'T' "
                + ",@i_cFundIndexIsIncluded ='" + (hasFundColumn ? "T" : "F") + "'";

            connection.ExecuteStoredProcedureADODB(sSQL);

        }

        /// <summary>TB_ResequenceGroupingList </summary>
        public static void ResequenceGroupingList(int groupingListId, int trialBalanceIntId, AccessDataLayer connection)
        {
            // Both ids are integers, so they are appended unquoted, directly after each parameter
            // name.
            var sSQL = "Exec USP_TB_Bin_GroupingResequence"
                + "  @i_iTrialBalanceIntID  =" + trialBalanceIntId
                + " ,@i_iGroupingListIntID =" + groupingListId;
            connection.ExecuteStoredProcedureADODB(sSQL);


        }

        /// <summary> TB_ResequenceAllGroupingLists / ConversionManager</summary>    
        public static void ResequenceAllGroupingLists(AccessDataLayer connection, int trialBalanceIntId)
        {
            // No SQL text is assembled here. The connection receives the procedure name, the
            // parameter name and the value separately.
            connection.ExecuteStoredProcedureADODB("USP_TB_Bin_GroupingListResequence", "@i_iTrialBalanceIntID", trialBalanceIntId);

        }

        /// <summary>TB_AsciiImportGroupingInsert </summary>
        public static void AsciiImportGroupingInsert(int trialBalanceIntId, string filePath, AccessDataLayer connection)
        {
            string sSQL;

            // This method and the two after it differ only in the procedure they name. Each sends
            // the trial balance id, a quoted file path and a fixed tab-delimiter flag of 'T'.
            sSQL = "Exec [USP_TB_Bin_ASCIIImportGroupingInsert] "
                + " @i_iTrialBalanceIntID  =" + trialBalanceIntId
                + " ,@i_sFilePath ='" + filePath?.Replace("'", "''") + "'"
                + " ,@i_cTabDelimiterFlg='T'";

            connection.ExecuteStoredProcedureADODB(sSQL);

        }

        /// <summary>TB_AsciiImportMapAccountGroupingInsert </summary>
        public static void AsciiImportMapAccountGroupingInsert(int trialBalanceIntId, string filePath, AccessDataLayer connection)
        {
            string sSQL;
            sSQL = "Exec [USP_TB_Bin_ASCiiImportMapAccountGroupingInsert] "
                + " @i_iTrialBalanceIntID  =" + trialBalanceIntId
                + " ,@i_sFilePath ='" + filePath?.Replace("'", "''") + "'"
                + " ,@i_cTabDelimiterFlg='T'";

            connection.ExecuteStoredProcedureADODB(sSQL);

        }

        /// <summary>TB_AsciiImportMapAccountGroupingByAccountIdGroupId </summary>
        public static void AsciiImportMapAccountGroupingByAccountIdGroupId(string sXmlMapAccGroupingsFilePath, int trialBalanceIntId, AccessDataLayer connection)
        {
            // The parameter named for XML is still sent as @i_sFilePath, with the same quoting and
            // tab flag as the other file-based imports.
            var sSQL = "Exec [USP_TB_Bin_AsciiImportMapAccountGroupingbyAccountIDGroupID]"
                + "  @i_iTrialBalanceIntID  =" + trialBalanceIntId
                + " ,@i_sFilePath ='" + sXmlMapAccGroupingsFilePath?.Replace("'", "''") + "'"
                + " ,@i_cTabDelimiterFlg='T'";
            connection.ExecuteStoredProcedureADODB(sSQL);

        }





        /// <summary> XMLAsciiImport </summary>
        public static void XmlAsciiImport(bool bAppend, string xmlAccountsFilePath, string xmlBalancesFilePath, int trialBalanceIntId, AccessDataLayer connection)
        {
            string sSQL;

            // Unlike the other imports, this one sends two file paths, one for accounts and one
            // for balances, plus an append flag instead of an overwrite flag.
            sSQL = " Exec [dbo].[USP_TB_BIN_XMLAsciiImport] "
                + "@i_iTrialBalanceIntID = " + trialBalanceIntId + " "
                + ",@i_cUserAppendFLg ='" + (bAppend ? "T" : "F") + "' "
                + ",@i_sAccountFilePath='" + xmlAccountsFilePath?.Replace("'", "''") + "' "
                + ",@i_sBalanceFilePath='" + xmlBalancesFilePath?.Replace("'", "''") + "' "
                + ",@i_cTabDelimiterFLg= 'T'";

            connection.ExecuteStoredProcedureADODB(sSQL);

        }

        /// <summary>Account Del All / Conversion manager </summary>
        public static void AccountDelAll(int trialBalanceIntId, AccessDataLayer connection)
        {
            // The trial balance id is the only argument, so this call acts on the whole trial
            // balance rather than on a single account.
            connection.ExecuteStoredProcedureADODB("USP_TB_Bin_AccountDelAll", "@i_iTrialBalanceIntId", trialBalanceIntId);

        }

        /// <summary>ImportMapAccountGrouping </summary>
        public static void ImportMapAccountGrouping(int trialBalanceIntId, int groupingListId, string importMapAccountGroupingXml, AccessDataLayer connection)
        {
            // The XML is embedded inline as a single-quoted string literal, not read from a file.
            // Every apostrophe inside it is doubled, and a null value is sent as ''.
            string sSQL =

                 "Exec USP_TB_Bin_ImportMapAccountGrouping @i_iTrialBalanceIntID = " + trialBalanceIntId
                + ", @i_iGroupingListIntID = " + groupingListId
                + ", @i_xAccountGrouping ='" + importMapAccountGroupingXml?.Replace("'", "''") + "'";

            connection.ExecuteStoredProcedureADODB(sSQL);

        }

        /// <summary>UpdateGroupingListTaxVendorType </summary>
        public static void UpdateGroupingListTaxVendorType(int groupingListId, TaxVendorType taxVendorType, int trialBalanceIntId, AccessDataLayer connection)
        {
            // Convert.ToInt32 sends the enum's underlying number. The paired _ChgFlg of 'T'
            // accompanies the vendor type value. This call goes through GetConnDataSetCI rather
            // than ExecuteStoredProcedureADODB.
            var sSQL = "EXEC USP_TB_BIN_GroupingUpdByGroupingListIntId "
                  + " @i_iTrialBalanceIntID = " + trialBalanceIntId
                  + " ,@i_iGroupingListIntID = " + groupingListId
                  + " ,@i_iVendorTypeIntID = " + Convert.ToInt32(taxVendorType)
                  + " ,@i_cVendorTypeIntID_ChgFlg = 'T'";
            connection.GetConnDataSetCI(sSQL);

        }


        /// <summary>
        /// Sends the tax year together with the grouping list and vendor type. The year is appended
        /// as a plain integer.
        /// </summary>
        public static void UpdateGroupingListTaxYear(int groupingListId, int iYear, TaxVendorType taxVendorType, int trialBalanceIntId, AccessDataLayer connection)
        {
            string sSQL;

            sSQL = " Exec USP_TB_BIN_GroupingListUpdByVendorTypeIntId "
                + " @i_iTrialBalanceIntID = " + trialBalanceIntId
                + " ,@i_iGroupingListIntID = " + groupingListId + ""
                + " ,@i_iVendorTypeIntID = " + Convert.ToInt32(taxVendorType) + ""
                + " ,@i_iCreationIntYear = " + iYear + ""
                + " ,@i_cCreationIntYear_ChgFlg= T";
            connection.ExecuteStoredProcedureADODB(sSQL);


        }

        /// <summary>AccountUpd_Description </summary>
        public static void AccountUpd_Description(string sDescription, string uid, int trialBalanceIntId, AccessDataLayer connection)
        {
            string sSql;
            // A null or empty description sends nothing, so this method can never set a
            // description to blank.
            if (!string.IsNullOrEmpty(sDescription))
            {
                // The uid is parsed and rewritten by ToIntegerLiteral, so non-numeric text throws
                // before any SQL is sent. The description is escaped with EscapeForSql, not with
                // the Replace call used elsewhere.
                sSql = "EXEC USP_TB_Bin_AccountUpd @i_iTrialBalanceIntID = " + trialBalanceIntId
                + ", @i_iAccountIntID = " + ToIntegerLiteral(uid)
                + ", @i_sDescription = '" + GlobalFunctions.EscapeForSql(sDescription) + "', @i_cDescription_ChgFlg='T'";
                connection.ExecuteStoredProcedureADODB(sSql);
            }

        }

        /// <summary>AccountUpd_SetRoundingAccountFlg</summary>
        public static void AccountUpd_SetRoundingAccountFlg(string uid, int trialBalanceIntId, AccessDataLayer connection)
        {
            string sSQL;

            // Sets the rounding flag for one account, and also sends its change flag.
            sSQL = "EXEC USP_TB_Bin_AccountUpd @i_iTrialBalanceIntID = " + trialBalanceIntId
                          + ", @i_iAccountIntID = " + ToIntegerLiteral(uid)
                   + ", @i_cIsRoundingAccountFlg = 'T', @i_cIsRoundingAccountFlg_ChgFlg ='T'";
            connection.ExecuteStoredProcedureADODB(sSQL);

        }

        /// <summary> AccountUpdByTBId_ClearIsRoundingAccountFlg</summary>
        public static void AccountUpdByTBId_ClearIsRoundingAccountFlg(int trialBalanceIntId, AccessDataLayer connection)
        {
            string sSQL;

            // Unlike AccountUpd_SetRoundingAccountFlg, this call names no account, so the 'F'
            // value is sent at the scope of the whole trial balance.
            sSQL = "Exec USP_TB_BIN_AccountUpdByTBId @i_iTrialBalanceIntID = " + trialBalanceIntId
                   + ", @i_cIsRoundingAccountFlg = 'F', @i_cIsRoundingAccountFlg_ChgFlg ='T'";
            connection.ExecuteStoredProcedureADODB(sSQL);

        }


        /// <summary>Clears the rounding account flag on the trial balance and sets it on the specified account.</summary>
        /// <param name="accountNumber">
        /// The account number to update. Specify an account identifier as a string.
        /// </param>
        /// <param name="targetTrialBalanceIntId">
        /// The internal identifier of the target trial balance. Specify the trial balance scope for the update.
        /// </param>
        /// <param name="connection">
        /// The Access data layer connection used to perform the database operation.
        /// </param>
        public static void SetRoundingAccountFlag(string accountNumber, int targetTrialBalanceIntId, AccessDataLayer connection)
        {

            try
            {

                // Only the empty string skips the work; an empty number leaves the existing flag
                // untouched. The clear runs before the lookup, so when no account matches, the
                // clear has already been sent and no set follows.
                if (accountNumber != string.Empty)
                {
                    AccountUpdByTBId_ClearIsRoundingAccountFlg(targetTrialBalanceIntId, connection);
                    var adoRecordSet = connection.SelectAllAccountByAccountCharNo(targetTrialBalanceIntId, accountNumber);
                    if (!adoRecordSet.EOF)
                    {
                        // The UID column is converted to a string here and then parsed back to an
                        // integer literal inside AccountUpd_SetRoundingAccountFlg. Only the first
                        // row of the lookup is used.
                        AccountUpd_SetRoundingAccountFlg(Convert.ToString(adoRecordSet["UID"]), targetTrialBalanceIntId, connection);
                    }

                }
            }
            catch (Exception)
            {
                throw;
            }

        }



        public static void MapAccountGroupingDel(int lLinkedGroup, int accountId, int trialBalanceIntId, AccessDataLayer connection)
        {
            var sSQL = "EXEC USP_TB_Bin_MapAccountGroupingDel @i_iTrialBalanceIntID = " + trialBalanceIntId
                + " ,@i_iGroupingIntID = " + lLinkedGroup
                + " ,@i_iAccountIntID = " + accountId;
            connection.ExecuteStoredProcedureADODB(sSQL);

        }

        public static void AccountBalanceIns(int columnUid, string accountUid, string iValue, AccessDataLayer connection, int trialBalanceIntId)
        {
            // Both text values are normalised before they go into the SQL. An account uid of " 17
            // " and an amount of "-12.50" produce @i_iAccountIntID = 17 and @i_iNewBalanceAmount =
            // -12.50.
            var sSQL = "exec USP_TB_Bin_AccountBalanceIns @i_iTrialBalanceIntID = " + trialBalanceIntId
                + " ,@i_iAccountIntID = " + ToIntegerLiteral(accountUid)
                + " ,@i_iBalanceTypePeriodMappingIntID = " + columnUid
                + " ,@i_iNewBalanceAmount = " + ToNumberLiteral(iValue);
            connection.ExecuteStoredProcedureADODB(sSQL);

        }

        /// <summary>
        /// Integer style allows surrounding whitespace and a leading sign, but no thousands
        /// separator. " -7 " becomes "-7", while "1,000" throws FormatException.
        /// </summary>
        private static string ToIntegerLiteral(string value)
        {
            return long.Parse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Float style under invariant culture accepts a '.' decimal point and an exponent, and
        /// decimal keeps the scale. "3.40" stays "3.40", while "3,40" throws, so the SQL always
        /// sees a dot no matter what culture the machine uses.
        /// </summary>
        private static string ToNumberLiteral(string value)
        {
            return decimal.Parse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Looks up the mapping between the account and the grouping list, then deletes it using
        /// that row's UID. When the lookup returns no rows, nothing is sent.
        /// </summary>
        public static void DeleteMapAccountGrouping( string sAccountNumber, int groupingListId, AccessDataLayer connection, long trialBalanceIntId, int accountId)
        {

            try
            {
                var adoRecordSet = connection.SelectGroupingMapAccountGroupingByAccountIDGroupingListID((int)trialBalanceIntId, accountId, groupingListId);
                if (!adoRecordSet.EOF)
                {
                    // Only the first matching row is deleted, even if the lookup returns several.
                    adoRecordSet.MoveFirst();
                    MapAccountGroupingDel(Convert.ToInt32(adoRecordSet["UID"]), accountId, (int)trialBalanceIntId, connection);
                }
            }
            catch (Exception)
            {
                throw;
            }

        }



        /// <summary> InsertTaxGroupingList </summary>
        /// <returns>int</returns>
        public static int InsertTaxGroupingList(Galdalin.TrialBalance.Infrastructure.Enums.TaxType taxEntityType,
             Galdalin.TrialBalance.Infrastructure.Enums.TaxVendorType taxVendorType,
             int taxYear,
             string taxGroupingListName,
             int groupingListSequence,
             int trialBalanceIntId,
              Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer connection)
        {
            try
            {
                // The group name is escaped with EscapeForSql. The enums are sent as their numeric
                // values, and the fixed "F" and 0 arguments are the same as in InsertGroupingList.
                // The new id from the connection is returned unchanged.
                return connection.InsertGroupingList(trialBalanceIntId,
                       Convert.ToInt32(taxVendorType),
                       GlobalFunctions.EscapeForSql(taxGroupingListName),
                       Convert.ToInt32(taxEntityType),
                       "F", groupingListSequence, 0, taxYear);
            }
            catch (Exception)
            {
                throw;
            }
        }



        /// <summary>PassTypeAndUpdateBalanceTbl </summary>
        public static void PassTypeAndUpdateBalanceTbl(int iType, int trialBalanceIntId, AccessDataLayer connection)
        {

            try
            {

                string sSQL = " Exec USP_TB_Bin_BalanceDelByPeriodAndBalanceType "
                    + " @i_iBalanceTypePeriodMappingIntId = " + iType
                    + ",@i_iTrialBalanceIntID = " + trialBalanceIntId;

                // Rows are read for this journal-entry type. For each row, the account's total is
                // fetched and inserted as a balance under the same type number.
                var adoRecordSet = connection.SelectJESummaryJEDetailAllbyJEType(trialBalanceIntId, iType);

                // For types 9998 and above, the recordset is still fetched but no balances are
                // inserted.
                if (iType < 9998)
                {
                    while (!adoRecordSet.EOF)
                    {
                        int accountIntId = adoRecordSet.GetInt("AccountID", 0);
                        // The total comes back as text and goes through AccountBalanceIns to
                        // ToNumberLiteral. Account 42 with a total of "150.25" produces a balance
                        // of 150.25 for account 42 under column iType.
                        var iValue = SelectBalanceJESummaryDetailByJETypeAccountID(iType, trialBalanceIntId, connection, accountIntId);
                        AccountBalanceIns(iType, accountIntId.ToString(), iValue, connection, trialBalanceIntId);
                        adoRecordSet.MoveNext();

                    }

                }

            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary> SelectBalanceJESummaryDetailByJETypeAccountID</summary>
        /// <returns>string</returns>
        private static string SelectBalanceJESummaryDetailByJETypeAccountID(int iType, int trialBalanceIntId, AccessDataLayer connection, int accountIntId)
        {
            try
            {
                var adoRecordSetBalanceJESummaryDetail = connection.SelectBalanceJESummaryDetailByJETypeAccountID(trialBalanceIntId, iType, accountIntId);
                // Reads column 0 and asks GetString to fall back to "0". That fallback value still
                // parses as a number in ToNumberLiteral.
                return adoRecordSetBalanceJESummaryDetail.GetString(columnIndex: 0, defaultValue: "0");
            }

            catch (Exception)
            {
                throw;
            }
        }

        /// <summary> InsertGrouping</summary>
        /// <returns>int</returns>
        public static int InsertGrouping(int groupingListIntId, 
            string groupIndex, 
            string subgroupIndex, 
            string validDescription, 
            int accountClassIntId,
            int ratioClassId, 
            bool bTax,
            Galdalin.TrialBalance.BL.ITrialBalanceLegacyConnection<AccessDataLayer> trialBalanceConnection)
        {

            try
            {
                // Only an exact empty subgroup index counts as none. Such a call sends the text
                // "NULL" and level 1; any other value, null included, sends the subgroup and level
                // 2. Math.Max turns negative class ids into 0, so ratioClassId -1 is sent as 0.
                return trialBalanceConnection.Connection.InsertGrouping(
                    trialBalanceConnection.TrialBalanceIntId, 
                    GlobalFunctions.EscapeForSql(groupIndex),
                    GlobalFunctions.EscapeForSql(subgroupIndex != string.Empty ? subgroupIndex : "NULL"), 
                    GlobalFunctions.EscapeForSql(validDescription),
                    subgroupIndex != string.Empty ? 2 : 1, 
                    groupingListIntId,
                    0, 
                    bTax ? "T" : "F", 
                    Math.Max(ratioClassId, 0), 
                    Math.Max(accountClassIntId, 0),
                    "F", 
                    "F",
                    0, 
                    "F", 
                    "F", 
                    0, 
                    0, 
                    0,
                    string.Empty, 
                    string.Empty,
                    string.Empty);
            }

            catch (Exception)
            {
                throw;
            }
        }

        /// <summary> InsertGroupingList </summary>
        /// <returns>int</returns>
        public static int InsertGroupingList(string groupingListName, 
            int sequence, 
            int taxYear, 
            Galdalin.TrialBalance.Infrastructure.Enums.TaxVendorType taxVendorType,
            Galdalin.TrialBalance.Infrastructure.Enums.TaxType taxEntityType, 
            Galdalin.TrialBalance.BL.ITrialBalanceLegacyConnection<AccessDataLayer> trialBalanceConnection)
        {

            try
            {
                // Same call as InsertTaxGroupingList, except that the trial balance id and
                // connection come from trialBalanceConnection instead of separate arguments.
                return trialBalanceConnection.Connection.InsertGroupingList(
                    trialBalanceConnection.TrialBalanceIntId, 
                    Convert.ToInt32(taxVendorType),
                    GlobalFunctions.EscapeForSql(groupingListName),
                    Convert.ToInt32(taxEntityType),
                    "F", 
                    sequence, 
                    0, 
                    taxYear);
            }
            catch (System.Exception)
            {
                throw;
            }
        }


        /// <summary>ImportTaxLineAsPseudoAccount</summary>
        public static void ImportTaxLineAsPseudoAccount(string accountNumber, string validDescription, Galdalin.TrialBalance.BL.ITrialBalanceLegacyConnection<AccessDataLayer> trialBalanceConnection)
        {
            try
            {
                // The account number is trimmed but not escaped; only the description goes through
                // EscapeForSql. All other arguments are fixed, so each tax line becomes an account
                // that differs only by number and description.
                trialBalanceConnection.Connection.InsertAccount(
                    trialBalanceConnection.TrialBalanceIntId, 
                    0,
                    accountNumber.Trim(), 
                    GlobalFunctions.EscapeForSql(validDescription), 
                    0,
                    0, 0, 0,
                    "F", "F", "$",
                    "-", "F", "F", "F");
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>AddJeSummary</summary>
        /// <returns>System.guid</returns>
        public static Guid AddJeSummary(int iType,
            string wpRef,
            string validDescription,
            Galdalin.TrialBalance.BL.ITrialBalanceLegacyConnection<AccessDataLayer> trialBalanceConnection)
        {

            try
            {
                // The header insert returns text that new Guid parses. If the text is not in a
                // GUID format, FormatException is thrown after the insert has already run.
                return new Guid(trialBalanceConnection.Connection.InsertJournalEntryHeader(
                    trialBalanceConnection.TrialBalanceIntId, 0, iType,
                    0, 0, GlobalFunctions.EscapeForSql(validDescription), wpRef, "F", "F", "F", string.Empty));
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary> InsertJournalEntryDetail</summary>
        public static void InsertJournalEntryDetail(Guid journalEntryGuid, int accountIntId,
                                                     double dDebit, double dCredit, Galdalin.TrialBalance.BL.ITrialBalanceLegacyConnection<AccessDataLayer> trialBalanceConnection)
        {
            try
            {
                // The Guid is passed as text in its default hyphenated form, such as
                // 0f8fad5b-d9cb-469f-a165-70867728950e. Debit and credit stay as doubles.
                trialBalanceConnection.Connection.InsertJournalEntryDetail(trialBalanceConnection.TrialBalanceIntId, journalEntryGuid.ToString(), accountIntId, dDebit, dCredit, 0);
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}
