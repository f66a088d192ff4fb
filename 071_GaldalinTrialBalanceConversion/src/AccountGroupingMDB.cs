/*
 * Converts an Access grouping database into SQL through the Access and SQL DAL objects held by the
 * Conversion base class. ConvertToSQL runs a fixed sequence and then branches on whether the
 * Access source has a GroupedAccount table. Without that table, accounts come from AccountDetail
 * or, if AccountDetail is missing, from dummy accounts; the accounts are then mapped and the
 * transaction committed. With it, the transaction is committed first and the grouped rows are
 * copied into a uniquely named temp table. Both paths end with the template backup, and errors are
 * rethrown as plain Exceptions prefixed with the method name.
 */
using System;
using System.Data;
using Galdalin.TrialBalance.AccessDAL;
using Galdalin.TrialBalance.ServicesDAL;

namespace Galdalin.TrialBalance.Conversion
{
    public class AccountGroupingMDB : Conversion
    {
        private readonly int m_iGroupingListIntID;
        private readonly string m_sSaveFolder;
        private string m_sBackupFolder;

        /// <summary>
        /// The trial balance id and both DALs go to the base; the grouping list id and save folder
        /// are used later by the template backup.
        /// </summary>
        public AccountGroupingMDB(long iTrialBalanceIntID, int iGroupingListIntID, string sBackupFolder, string sSaveFolder, 
                                  AdminDAL pAdminDAL, AccessDAL.AccessDAL pAccessDAL, string strLocalBin)
            : base(iTrialBalanceIntID, pAdminDAL, pAccessDAL, strLocalBin)
        {
            m_iGroupingListIntID = iGroupingListIntID;
            m_sBackupFolder = sBackupFolder;
            m_sSaveFolder = sSaveFolder;
        }

        /// <summary>
        /// The temp table name is the base name plus the trial balance id, so "DummyAccount" with
        /// id 42 gives "DummyAccount42". If any step throws, DropTempTable is skipped.
        /// </summary>
        private void InsertDummyAccountUsingTempTable(string strSQLTable, string strColumns)
        {
            try
            {
                string sTempTable = strSQLTable;
                sTempTable += Convert.ToString(m_iTrialBalanceIntID);

                DataTable oTable = m_AccessDAL.GetDistinctAccountIDFromAccountLinks();
                m_AdminDAL.BulkInsertFromDataTable(oTable, sTempTable, strColumns);
                m_AdminDAL.InsertSET_TempTable(strSQLTable, m_iTrialBalanceIntID, sTempTable, m_CurrentDT, m_strLocalBin);
                m_AdminDAL.DropTempTable(sTempTable);
            }
            catch (Exception ex) 
            {
                throw new Exception("ERROR ProcessConvertUsingTempTable: " + ex.Message);
            }  
        }

        private void AddDummyAccounts()
        {
            try
            {
                // This throw sits outside the inner try, so the outer catch rethrows it unchanged.
                // DAL failures inside get a second "ERROR AddDummyAccounts: " prefix.
                if (m_AccessDAL == null || m_AdminDAL == null)
                    throw new Exception("ERROR AddDummyAccounts: Require Access or SQL DAL object does not exists.");

                try
                {
                    InsertDummyAccountUsingTempTable("DummyAccount", "AccountID INT");
                }
                catch (Exception ex)
                {
                    throw new Exception("ERROR AddDummyAccounts: " + ex.Message);
                }
            }
            catch (Exception e) { throw; }
        }

        private void InsertGroupedAccountIntoTempTable(string sTempTable)
        {
            try
            {
                //Using temporary table to import Grouped Account Links
                DataTable oTable = m_AccessDAL.GetTable("GroupedAccount");                
                // The non-transactional variant is used because ConvertToSQL calls this only after
                // CommitTransaction.
                m_AdminDAL.BulkInsertFromDataTableNoTransaction
                           (oTable, sTempTable, "RootID1 VARCHAR(32), RootID2 VARCHAR(32), Account VARCHAR(64)");
            }
            catch (Exception ex) 
            {
                throw new Exception("ERROR InsertGroupedAccountIntoTempTable: " + ex.Message);
            }
        }

        private void AddDefaultAccountType()
        {
            try
            {
                // Like in AddDummyAccounts, this exception bypasses the inner catch and keeps its
                // type when rethrown.
                if (m_AdminDAL == null)
                    throw new NullReferenceException("ERROR AddDefaultAccountType: Require SQL DAL object does not exists.");

                try
                {
                    m_AdminDAL.InsertAccountTypeDefaultContents(m_iTrialBalanceIntID, m_CurrentDT, m_strLocalBin);
                }
                catch (Exception ex)
                {
                    throw new Exception("ERROR AddDefaultAccountType: " + ex.Message);
                }
            }
            catch (Exception e) { throw; }
        }

        public override void ConvertToSQL()
        {
            try
            {
                // Default account types and the grouping, class and ratio conversions run before
                // any branch, so both paths build on them.
                AddDefaultAccountType();
                Convert_groupinglist();
                Convert_accountclass();
                Convert_ratioclass();
                Convert_grouping();
                // Stays empty on the path without GroupedAccount and is passed to the backup as
                // is.
                string strGroupTemplateColHeading = string.Empty;
                if (!m_AccessDAL.IsTableExists("GroupedAccount"))
                {
                    if (m_AccessDAL.IsTableExists("AccountDetail"))
                    {
                        Convert_account();
                    }
                    else
                        AddDummyAccounts();
                    
                    Convert_mapaccountgrouping();
                    // Commits only after the accounts are mapped; the other branch commits before
                    // touching the temp table.
                    m_AdminDAL.CommitTransaction();
                }
                else
                {
                    m_AdminDAL.CommitTransaction();
                    // The GUID's four hyphens become underscores, leaving 36 characters. The same
                    // string names the "#"-prefixed temp table and serves as the backup's column
                    // heading.
                    strGroupTemplateColHeading = Guid.NewGuid().ToString();
                    strGroupTemplateColHeading = strGroupTemplateColHeading.Replace("-", "_");
                    string sTempTable = "#GroupedAccount_" + strGroupTemplateColHeading;
                    InsertGroupedAccountIntoTempTable(sTempTable);
                }
                // Runs on both branches, after the commit.
                m_AdminDAL.BackupAccountGroupingTemplate(m_iTrialBalanceIntID, m_iGroupingListIntID, m_sSaveFolder, strGroupTemplateColHeading, m_strLocalBin);
            }
            catch (Exception ex) 
            {
                throw new Exception("ERROR Convert (Access_AZG to SQL): " + ex.Message);
            }
        }
    }
}
