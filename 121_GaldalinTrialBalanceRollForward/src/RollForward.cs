/*
 * Rolls a trial balance forward one period in a SQL database through a RollForwardDAL. The caller
 * constructs the object with target and source ids and bins, may call SetupWUTB and
 * SetupJESetting, then calls RollForwardTrialBalance. That method reads the type, copies the
 * source's three balance tables into per-target temporary tables, saves JE settings, shifts prior
 * period numbers, creates the new current period, recomputes balances in the temporary tables, and
 * writes them back through stored procedures. Type 1 adds per-source consolidation steps and type
 * 2 adds write-up steps. Each private step rethrows failures with its own name prefixed to the
 * message.
 */
using System; 
using System.Data; 
using System.IO; 
using System.Text; 
using System.Collections.Generic; 
using Galdalin.TrialBalance.ServicesDAL; 
using Galdalin.CommonLibrary; 




namespace Galdalin.TrialBalance.RollForward
{
    /// <summary>
    /// Holds the state of one roll forward: ids, bins, temporary table names and the timestamp are
    /// fixed in the constructor, while the type, period numbers and account lists are filled in as
    /// RollForwardTrialBalance runs.
    /// </summary>
    public class RollForward
    {
        protected enum RFBalanceColumn : int
        {
            CBAL_START    = 1,
            BEGIN_BALANCE = 1,
            CBAL_END      = 17,
            IMPORT_BALANCE1 = 18,
            IMPORT_BALANCE2 = 19,
            IMPORT_BALANCE3 = 20,
            LAST_MAIN_CBAL  = 20,
            CTB_BOOK_BAL  = 21,
            FORMULA_FIELD_SIZE = 32
        };

        // Private members
        private readonly DateTime m_CurrentDT;                          // UTC time
        /// <summary>
        /// The constructor accepts null here; RollForwardTrialBalance checks for null before any
        /// work starts.
        /// </summary>
        private readonly RollForwardDAL m_RollForwardDAL;               // SQL DAL
        /// <summary>
        /// Used only in CreateTempBalanceTables to read balances; every write goes to
        /// m_iTrialBalanceIntID.
        /// </summary>
        private readonly long m_iSrcTrialBalanceIntID;                  // Source trial balance to be roll forward
        private readonly long m_iTrialBalanceIntID;                     // Targer TB roll forward to
        /// <summary>
        /// Used only to read the source balance tables; all other DAL calls use m_strLocalBin.
        /// </summary>
        private readonly String m_sSrcLocalBin;                         // source trial balance COnnection string
        /// <summary>
        /// Base names only; the constructor appends the target id to each of the three.
        /// </summary>
        private readonly String m_sTempClientBalance = "TClientBalance";    // Temp table for storing clientBalance content
        private readonly String m_sTempCommonBalance = "TCommonBalance";    // Temp table for storing commonBalanceContent
        private readonly string m_sTempOtherBalance = "TOtherBalance";  // Temp table for storing OtherBalance content
        private readonly string m_strLocalBin;                     // local bin
        /// <summary>
        /// Null unless the type is 1; one entry per consolidation source, holding its mapping id
        /// and the first prior period number of its range.
        /// </summary>
        private List<ConsolidateTB> m_ListConsolidateTB;
        /// <summary>
        /// Filled only for type 2 with year end set, from the UID column of the revenue/expense
        /// query.
        /// </summary>
        private List<int> m_ListRevExpenseAccount;
        /// <summary>
        /// Set only by SetupWUTB; when true, the run stops unless the stored trial balance type is
        /// 2.
        /// </summary>
        private bool m_bIsWriteUpTB;                            // is Write Up Trial balance: default to NO
        private bool m_bIsWriteUpYearEnd;                       // is Write Up has Year End Adjustments: default to NO
        /// <summary>
        /// Period that was current before the roll forward; read before the prior numbers are
        /// shifted, so later steps use it to reach the old current balances.
        /// </summary>
        private int m_iCurrentPeriod;
        private int m_iFirstConsPPNo;                           // first PriorPeriodNO
        /// <summary>
        /// Set in RollForwardPriorColumns to the last PeriodIntNo below 10000 plus one.
        /// </summary>
        private int m_iNewCurrentPeriod;                        // New current period
        /// <summary>
        /// 0 until RollForwardTrialBalance reads it; 1 selects the consolidation steps and 2 the
        /// write-up steps.
        /// </summary>
        private int m_iTrialBalanceType;
        /// <summary>
        /// -1 means no mapping column supplies the write-up beginning balance; only at -1 does
        /// WipeOutZeroBalanceRecord do anything.
        /// </summary>
        private int m_nWTBColIDForBeginningBal;
        /// <summary>
        /// Stays -1 until SetupWUTB or GetRetainedEarningsAccount sets it.
        /// </summary>
        private int m_nWTBRetainedEarningID;
        /// <summary>
        /// Path of the JE settings XML; empty means RollForwardSaveJESettings does nothing.
        /// </summary>
        private string m_strJESettingXML;    
        
        // Public 

        /// <summary>
        /// constructor of roll forward object
        /// </summary>
        /// <param name="iTBID">new trial balance IntID</param>
        /// <param name="oRollForwardDAL">rolll forward DAL pointer</param>
        /// <param name="iSrcTBID">source trial balance IntID</param>
        /// <param name="sSrcLocalBin">source trial balance local bin</param>
        /// <param name="sLocalBin">local bin</param>
        public RollForward(
            long iTBID, 
            RollForwardDAL oRollForwardDAL, 
            long iSrcTBID,
            string sSrcLocalBin, 
            string sLocalBin)
        {
            try
            {
                this.m_RollForwardDAL = oRollForwardDAL;
                this.m_iTrialBalanceIntID = iTBID;
                this.m_strLocalBin = sLocalBin;
                // Captured once, so every insert and create in this run carries the same
                // timestamp.
                this.m_CurrentDT = DateTime.Now.ToUniversalTime();
                this.m_iSrcTrialBalanceIntID = iSrcTBID;
                this.m_sSrcLocalBin = sSrcLocalBin;


                // These defaults mean no type read yet, no consolidation or write-up data and no
                // JE settings; the setup methods and RollForwardTrialBalance overwrite them.
                m_iTrialBalanceType = 0;
                m_iCurrentPeriod = 0;
                m_iNewCurrentPeriod = 0;
                m_iFirstConsPPNo = -1;
                m_ListConsolidateTB = null;
                m_ListRevExpenseAccount = null;
                m_bIsWriteUpTB = false;
                m_bIsWriteUpYearEnd = false;
                m_nWTBColIDForBeginningBal = -1;
                m_nWTBRetainedEarningID = -1;
                m_strJESettingXML = string.Empty;

                // Suffixing the target id gives each trial balance its own temporary tables, e.g.
                // id 5021 gives TClientBalance5021; every later step passes these names to the
                // DAL.
                this.m_sTempClientBalance += Convert.ToString(m_iTrialBalanceIntID);
                this.m_sTempOtherBalance += Convert.ToString(m_iTrialBalanceIntID);
                this.m_sTempCommonBalance += Convert.ToString(m_iTrialBalanceIntID);
            }
            catch(Exception Ex)
            {
                throw;
            }

        }   // RollForward method

        /// <summary>
        /// Save JE setting
        /// </summary>
        private void RollForwardSaveJESettings()
        {
            try
            {
                // Runs only after SetupJESetting stored a non-empty path.
                if (string.IsNullOrEmpty(m_strJESettingXML) == false)
                {
                    // Named per target like the balance temp tables, e.g.
                    // RF_JournalEntryHeader5021.
                    String sJETempTable = "RF_JournalEntryHeader";
                    sJETempTable += Convert.ToString(m_iTrialBalanceIntID);

                    DataSet dsTemp = new DataSet("JournalEntryHeader");
                    DataTable dtTemp;


                    // A path that was set but does not exist stops the whole roll forward, since
                    // the catch below rethrows and RollForwardTrialBalance rethrows again.
                    if (File.Exists(m_strJESettingXML) == false)
                    {
                        throw new System.Exception("REQUIRED XML file roll forward JESettings does not exists.");
                    }

                    // load data source file content
                    dsTemp.ReadXml(m_strJESettingXML);
                    // A file with no JournalEntryHeader table, or one with no rows, is skipped
                    // without error.
                    if (dsTemp.Tables.Count > 0)
                    {
                        dtTemp = dsTemp.Tables["JournalEntryHeader"];
                        if (dtTemp != null && dtTemp.Rows.Count > 0)
                        {
                            StringBuilder sBuilder = new StringBuilder();
                            sBuilder.Append("TrialBalanceIntID bigint, JournalEntryGuid varchar(36), ");
                            sBuilder.Append("RecurringOnRollforwardFlg char(1), ReversingOnRollforwardFlg char(1),EmptyRecurringOnRollForwardFlg char(1)");

                            // Stages the XML rows in the temporary table with the column types
                            // above, copies them into the target through the stored procedure
                            // stamped with m_CurrentDT, then drops the staging table.
                            m_RollForwardDAL.BulkInsertFromDataTable(dtTemp, sJETempTable, sBuilder.ToString());
                            m_RollForwardDAL.InsertTableContentsFromTempTable(m_iTrialBalanceIntID, "dbo.USP_TB_Admin_RFJESettingInsSET",
                                                                sJETempTable, 600, m_CurrentDT, m_strLocalBin);


                            m_RollForwardDAL.DropTempTable(sJETempTable);
                        }
                    }
                    
                }
            }
            catch (Exception Ex)
            {
                throw new System.Exception("ERROR RollForwardSaveJESettings: " + Ex.Message);
            }
        }   // RollForwardSaveJESettings method


        /// <summary>
        /// Roll Forward - WRITE UP YEAR END Specific Code - Update Write Up Year Beginning Balance
        /// </summary>
        private void RollForwardWUYRBEG()
        {
            try
            {
                // ZERO out Beginning balance for future write Up in Write Up Year End
                if ((m_iTrialBalanceType==2) && (m_bIsWriteUpYearEnd==true))
                {
                    // Year-end write-up: the stored write-up beginning balances are deleted rather
                    // than rebuilt.
                    m_RollForwardDAL.RF_DeleteWriteUpYearBeginningBalance(m_iTrialBalanceIntID, m_strLocalBin);                    
                }
                else
                {
                    // For each type of Write Up TB - Get JointBalance (ClientBalance) of Current Period
                    DataTable oWriteUpYREBegin;
                    // Any other case reaches this branch, including trial balance types other than
                    // 2; it reads the joint balance of the old current period from the client
                    // balance temp table.
                    oWriteUpYREBegin = m_RollForwardDAL.RF_GetJointBalanceFromTEMP(m_iTrialBalanceIntID, m_iCurrentPeriod,
                                                                    m_sTempClientBalance, m_strLocalBin);

                    // Staging table named per target, e.g. WUYRBEG5021, whose name is then handed
                    // to the insert.
                    String sTempTable = "WUYRBEG";

                    // cearet temporary table and prepare to bulk in 
                    sTempTable += Convert.ToString(m_iTrialBalanceIntID);
                   
                    // Only AccountIntID and BeginningBalance returned - Field SIZE is not important                    
                    m_RollForwardDAL.BulkInsertFromDataTable(oWriteUpYREBegin, sTempTable, "AccountIntID INT, BeginningBalance Money");

                    // Inserts the staged AccountIntID and BeginningBalance pairs as the target's
                    // write-up beginning balances, timestamped with m_CurrentDT.
                    m_RollForwardDAL.RF_InsertWriteUpYearBeginningBalance(m_iTrialBalanceIntID, sTempTable, m_CurrentDT, m_strLocalBin);
                }
            }
            catch (Exception Ex)
            {
                throw new System.Exception("ERROR RollForwardWUYRBEG: " + Ex.Message);
            }
        }   // RollForwardWUYRBEG method




        /// <summary>
        /// ResetJournalEntryNo
        /// </summary>
        private void ResetJournalEntryNo()
        {
            try
            {
                DataTable oTempDT;
                StringBuilder sTextSB;

                sTextSB = new StringBuilder();
                sTextSB.Append(" WHERE TrialBalanceIntID = ");
                sTextSB.Append(m_iTrialBalanceIntID);
                sTextSB.Append(" ORDER BY JournalEntryNo ASC");
                // Reads this trial balance's journal entry headers sorted by their current number.
                oTempDT = m_RollForwardDAL.GetTable("TrialBalanceIntID,JournalEntryGuid,JournalEntryNo", sTextSB.ToString(), "JournalEntryHeader", m_strLocalBin);

                // Renumbers entries 1, 2, 3 and so on in their existing order, closing gaps:
                // entries 3, 7, 9 become 1, 2, 3. With distinct numbers from 1 up, ascending order
                // means each new number is never above the old one, and every entry with a smaller
                // number has already moved.
                int nCount = 1;
                foreach(DataRow Row in oTempDT.Rows)
                {
                    // Passes the new number nCount and the entry's current number.
                    m_RollForwardDAL.RF_UpdateJournalEntryNo(m_iTrialBalanceIntID, nCount, 
                            GaldalinConvert.ToInt16(Row["JournalEntryNo"].ToString()), m_strLocalBin);
                    nCount += 1;
                }
            }
            catch (Exception Ex)
            {
                throw new System.Exception("ERROR ResetJournalEntryNo: " + Ex.Message);
            }
        }   // ResetJournalEntryNo method

        /// <summary>
        /// Update JE TABLES
        /// </summary>
        private void RFJourneyEntries()
        {
            // Runs after the balances are rolled in the temp tables and before RefreshJEColumns
            // recomputes JE balances.
            try
            {
                // Delete all CJE Entries                  
                m_RollForwardDAL.RF_DeleteCJE(m_iTrialBalanceIntID, m_strLocalBin);
                // Called once with true and once with false, so both cases the flag selects are
                // updated.
                m_RollForwardDAL.RF_UpdateJECreditDebit(m_iTrialBalanceIntID, m_strLocalBin, true);
                m_RollForwardDAL.RF_UpdateJECreditDebit(m_iTrialBalanceIntID, m_strLocalBin, false);
                m_RollForwardDAL.RF_ResetJEReversingOnRollforwardFlg(m_iTrialBalanceIntID, m_strLocalBin);

                // Renumbering comes after the deletion above, so gaps it leaves are closed; the
                // write-up deletion below runs after renumbering.
                ResetJournalEntryNo();

                // ZERO out Beginning balance for future write Up in Write Up Year End
                if ((m_iTrialBalanceType == 2) && (m_bIsWriteUpYearEnd == true))
                {
                    // Only for a year-end write-up, matching the beginning balance deletion in
                    // RollForwardWUYRBEG.
                    m_RollForwardDAL.RF_DeleteWriteUpJournalEntry(m_iTrialBalanceIntID, m_strLocalBin);
                }
            }
            catch (Exception Ex)
            {
                throw new System.Exception("ERROR RFJourneyEntries: " + Ex.Message);
            }
        }   // RFJourneyEntries method


        /// <summary>
        /// Wipe out records with 36th prior period number and period p0 balance with zero
        /// </summary>
        private void WipeOutZeroBalanceRecord()
        {
            try
            {
                // Skipped when SetupWUTB gave a beginning balance column other than -1; otherwise
                // the DAL clears zero-balance records across all three temp tables before they are
                // written back.
                if (m_nWTBColIDForBeginningBal == -1)
                {
                    m_RollForwardDAL.RF_WipeOutZeroBalanceFromTEMP(m_iTrialBalanceIntID, m_strLocalBin, m_sTempClientBalance,
                                                                    m_sTempOtherBalance, m_sTempCommonBalance);
                }
            }
            catch (Exception Ex)
            {
                throw new System.Exception("ERROR WipeOutZeroBalanceRecord: " + Ex.Message);
            }
        }   // WipeOutZeroBalanceRecord method

        /// <summary>
        /// REmove 36th Prior Period Number
        /// </summary>
        private void Remove36thPriorPeriodNo()
        {
            int nPeriodIntNo = -1;

            // Looks up the PeriodIntNo whose prior period number is 36 and deletes that entry and
            // its balance rows from the three temp tables, leaving number 36 free for
            // ResetPriorPeriodNo to move 35 into.
            try
            {
                // Delete 36th PeriodIntNo record
                nPeriodIntNo = m_RollForwardDAL.GetPeriodIntNo(m_iTrialBalanceIntID, 36, m_strLocalBin);
                m_RollForwardDAL.RF_Delete36thPriorPeriodNo(m_iTrialBalanceIntID, nPeriodIntNo, 36, m_strLocalBin,
                                                                m_sTempClientBalance,m_sTempOtherBalance, m_sTempCommonBalance);

                m_RollForwardDAL.RF_DeletePeriodIntNoBalance(m_iTrialBalanceIntID, nPeriodIntNo, m_strLocalBin, 
                                                                    m_sTempClientBalance, m_sTempOtherBalance, m_sTempCommonBalance);

                // Each consolidation source keeps its own 36-number range starting at its
                // PriorPeriodNo, so the last number of each range is dropped the same way.
                if (m_iTrialBalanceType == 1 && m_ListConsolidateTB != null)
                {
                    int nCount = 0;

                    foreach (ConsolidateTB oTB in m_ListConsolidateTB)
                    {

                        // Last number of the range: a source starting at 100 covers 100 to 135, so
                        // 135 is removed.
                        nCount = oTB.PriorPeriodNo + 35;
                        nPeriodIntNo = m_RollForwardDAL.GetPeriodIntNo(m_iTrialBalanceIntID, nCount, m_strLocalBin);

                        m_RollForwardDAL.RF_Delete36thPriorPeriodNo(m_iTrialBalanceIntID, nPeriodIntNo, nCount, m_strLocalBin,
                                                                                m_sTempClientBalance,m_sTempOtherBalance, m_sTempCommonBalance);

                        m_RollForwardDAL.RF_DeletePeriodIntNoBalance(m_iTrialBalanceIntID, nPeriodIntNo, m_strLocalBin,
                                                m_sTempClientBalance, m_sTempOtherBalance, m_sTempCommonBalance);
                    }

                }
            }
            catch (Exception Ex)
            {
                throw new System.Exception("ERROR Remove36thPriorPeriodNo: " + Ex.Message);
            }
        }   // Remove36thPriorPeriodNo method

        /// <summary>
        /// Reset PriorPeriondNo
        /// </summary>
        private void ResetPriorPeriodNo()
        {
            try
            {
                StringBuilder sTextSB;
                DataTable oTempDT;

                sTextSB = new StringBuilder();

                // Get PeriodIntNo records in descending order of PriorPeriodNo. and update PriorPeriodNO by + 1
                sTextSB.Append(" WHERE TrialBalanceIntID = ");
                sTextSB.Append(m_iTrialBalanceIntID);
                sTextSB.Append(" AND PriorPeriodNO <= ");
                sTextSB.Append(36);
                sTextSB.Append(" ORDER BY PriorPeriodNO DESC");

                // Main range is prior numbers up to 36; with 36 already removed, 0 to 35 become 1
                // to 36.
                oTempDT = m_RollForwardDAL.GetTable("TrialBalanceIntID,PeriodIntNo,PriorPeriodNo", sTextSB.ToString(), "Period", m_strLocalBin);
                int nTemp = 0;

                // Descending order moves the highest number first, 35 to 36 before 34 to 35, so if
                // the update matches rows by the old number, a row just moved is never matched
                // again.
                foreach(DataRow Row in oTempDT.Rows)
                {
                    // Rows with a null PriorPeriodNo keep their value.
                    if (DBNull.Value != Row["PriorPeriodNO"])
                    {
                        nTemp = 0;
                        nTemp = GaldalinConvert.ToInt16(Row["PriorPeriodNO"].ToString());
                        m_RollForwardDAL.RF_UpdatePriorPeriodNo(m_iTrialBalanceIntID, nTemp + 1, nTemp, m_strLocalBin);
                    }
                }

                // *****************************************************************************
                // WUTB NO NEED TO RESET CP WHEN ROLL FORWARD
                // *****************************************************************************


                // Handle Consolidation TB
                // *****************************************************************************
                // Consolidate Tb Requirement:
                // In Consolidate, different mapping table has different RangeNo/PriorPeriodNo  
                // Since consolidate mapping do NOT share CurrentPeriod
                // +1 has to be done after ALL prior period range done
                if (m_iTrialBalanceType == 1 && m_ListConsolidateTB != null)
                {
                    int nLowRange = 0;
                    int nHighRange = 0;

                    foreach (ConsolidateTB oTB in m_ListConsolidateTB)
                    {

                        // Reset Prior Period No
                        nLowRange = oTB.PriorPeriodNo;
                        // Covers the source's 36 numbers, e.g. start 100 gives 100 to 135; with
                        // 135 removed, 100 to 134 shift to 101 to 135.
                        nHighRange = nLowRange + 35;

                        // Builder is reused, so it is cleared before each source's filter.
                        sTextSB.Remove(0, sTextSB.Length);
                        sTextSB.Append(" WHERE TrialBalanceIntID = ");
                        sTextSB.Append(m_iTrialBalanceIntID);
                        sTextSB.Append(" AND (PriorPeriodNO >= ");
                        sTextSB.Append(nLowRange);
                        sTextSB.Append(" AND PriorPeriodNO <= ");
                        sTextSB.Append(nHighRange);
                        sTextSB.Append(")");
                        sTextSB.Append(" ORDER BY PriorPeriodNO DESC");

                        oTempDT = m_RollForwardDAL.GetTable("TrialBalanceIntID,PeriodIntNo,PriorPeriodNo", sTextSB.ToString(), "Period", m_strLocalBin);

                        foreach (DataRow Row in oTempDT.Rows)
                        {
                            if (DBNull.Value != Row["PriorPeriodNO"])
                            {
                                nTemp = GaldalinConvert.ToInt16(Row["PriorPeriodNO"].ToString());
                                m_RollForwardDAL.RF_UpdatePriorPeriodNo(m_iTrialBalanceIntID, nTemp + 1, nTemp, m_strLocalBin);
                            }
                        }
                    }

                    // Each call passes the source's first number, read at the start of the run,
                    // and its ReferencedMappingIntID.
                    foreach (ConsolidateTB oTB in m_ListConsolidateTB)
                    {
                        m_RollForwardDAL.RF_UpdatePriorPeriodNo(m_iTrialBalanceIntID, oTB.PriorPeriodNo,
                                                oTB.ReferencedMappingIntID, m_strLocalBin);
                    }
                }
            }
            catch (Exception Ex)
            {
                throw new System.Exception("ERROR ResetPriorPeriodNo: " + Ex.Message);
            }
        }   // ResetPriorPeriodNo method

        /// <summary>
        /// Roll forward periods
        /// </summary>
        private void RollForwardPriorColumns()
        {

            try
            {
                int nTemp;
                int nMaxPeriodIntNo = -1;

                // Consolidation needs the highest PeriodIntNo before any period is added, because
                // the per-source current periods below are numbered after it; -1 from the DAL
                // stops the run.
                if (m_iTrialBalanceType == 1)
                {
                    nMaxPeriodIntNo = m_RollForwardDAL.RF_GetMAXPeriodIntNo(m_iTrialBalanceIntID, m_strLocalBin);
                    if (nMaxPeriodIntNo == -1)
                    {
                        throw new System.Exception("ERROR RollForwardPriorColumns: Failed to get valid MAX PeriodIntNo(-1). ");
                    }
                }

                // Journal entry periods are updated in two phases: this one before prior periods
                // are removed and shifted, the second after the new current period exists.
                m_RollForwardDAL.RF_UpdateJournalEntryPeriodIntNoP1(m_iTrialBalanceIntID, m_strLocalBin);
                // Order matters: number 36 is removed before the shift so the shift has a free
                // slot.
                Remove36thPriorPeriodNo();
                ResetPriorPeriodNo();


                //Get the max periodIntNo 
                nTemp = m_RollForwardDAL.RF_GetLastPeriodIntNo(m_iTrialBalanceIntID, " AND (PeriodIntNo < 10000)", m_strLocalBin);
                // New current period follows the last PeriodIntNo below 10000, e.g. last 12 gives
                // 13; numbers of 10000 and up are left out of this lookup.
                m_iNewCurrentPeriod = nTemp + 1;
                m_RollForwardDAL.RF_CreateCurrentPeriod(m_iTrialBalanceIntID, m_iNewCurrentPeriod, m_CurrentDT, m_strLocalBin);

                // NEED UPDATE JOURNAL ENTRY TABLE
                m_RollForwardDAL.RF_UpdateJournalEntryPeriodIntNoP2(m_iTrialBalanceIntID, m_iNewCurrentPeriod, m_strLocalBin);


                if (m_iTrialBalanceType == 1 && m_ListConsolidateTB != null)
                {

                    // Per-source current periods take consecutive numbers after the maximum read
                    // at the top: maximum 40 with two sources gives 41 and 42, in list order.
                    nTemp = nMaxPeriodIntNo;

                    foreach(ConsolidateTB oTB in m_ListConsolidateTB)
                    {
                        m_RollForwardDAL.RF_CreateCPConsolidate(m_iTrialBalanceIntID, nTemp + 1,
                                                                oTB.ReferencedMappingIntID, m_CurrentDT, m_strLocalBin);
                        nTemp += 1;
                    }
                }
            }
            catch (Exception Ex)
            {
                throw new System.Exception("ERROR RollForwardPriorColumns: " + Ex.Message);
            }

        }   // RollForwardPriorColumns method

        /// <summary>
        /// Zero out all Journal Entries
        /// </summary>
        /// <param name="PeriodIntNo">PeriodINtNo to zero out</param>
        private void ZeroOutJournalEntries(int PeriodIntNo)
        {
            try
            {

                // Clears JE amounts for the given period in the temp tables only; the target
                // tables change when RollForwardTrialBalance writes the temp tables back.
                m_RollForwardDAL.RF_ZeroJournalEntryBalanceFromTEMP(m_iTrialBalanceIntID, PeriodIntNo, 
                                                                    m_sTempClientBalance, m_sTempOtherBalance, m_sTempCommonBalance);
            }
            catch (Exception Ex)
            {
                throw new System.Exception("ERROR ZeroOutJournalEntries: " + Ex.Message);
            }
        }   // Zero out Journal Entries

        /// <summary>
        /// Calculate Journal Entries
        /// </summary>
        private void CalculateJEBalances()
        {
            try
            {
                // Recomputes JE balances in the three temp tables; RefreshJEColumns calls it after
                // zeroing the affected periods.
                m_RollForwardDAL.RF_CalculateJEBalancesFromTEMP(m_iTrialBalanceIntID, m_CurrentDT, m_strLocalBin, 
                                                                    m_sTempClientBalance, m_sTempOtherBalance, m_sTempCommonBalance);
            }
            catch (Exception Ex)
            {
                throw new System.Exception("ERROR CalculateJEBalances: " + Ex.Message);
            }
        }   // CalculateJEBalances method

        /// <summary>
        /// Update Current Columns
        /// </summary>
        private void RollForwardCurrentColumns()
        {
            try
            {
                // Recalculates balances for the old current period in the temp tables, for every
                // trial balance type.
                m_RollForwardDAL.RF_CalculateBalanceCurrentPeriodFromTEMP(m_iTrialBalanceIntID, m_iCurrentPeriod, 
                                                                    m_iTrialBalanceType, m_strLocalBin, 
                                                                    m_sTempClientBalance, m_sTempOtherBalance, m_sTempCommonBalance);

                if (m_iTrialBalanceType == 1)
                {
                    // Consolidation also recalculates beginning balances, then repeats the current
                    // period calculation once per source, passing the source's
                    // ReferencedMappingIntID where the period number goes.
                    m_RollForwardDAL.RF_CalculateBeginningBalanceFromTEMP(m_iTrialBalanceIntID, m_iCurrentPeriod,
                                                            m_iTrialBalanceType, m_strLocalBin, 
                                                            m_sTempClientBalance, m_sTempOtherBalance, m_sTempCommonBalance);

                    if (m_ListConsolidateTB != null)
                    {
                        foreach(ConsolidateTB oTB in m_ListConsolidateTB)
                        {
                            m_RollForwardDAL.RF_CalculateBalanceCurrentPeriodFromTEMP(m_iTrialBalanceIntID, oTB.ReferencedMappingIntID, 
                                                                    m_iTrialBalanceType, m_strLocalBin, 
                                                                    m_sTempClientBalance, m_sTempOtherBalance, m_sTempCommonBalance);
                        }
                    }
                }

                // For Write Up Trial balance
                if (m_iTrialBalanceType == 2)
                {
                    // Stays 0 unless year-end accounts remain after leaving out the retained
                    // earnings account.
                    double dRevExpTotal = 0.0;


                    StringBuilder sIdSB = new StringBuilder();

                    // YEar end for WUTB
                    m_RollForwardDAL.RF_CalculateBeginningBalanceFromTEMP(m_iTrialBalanceIntID, m_iCurrentPeriod,
                                                                m_iTrialBalanceType, m_strLocalBin, m_sTempClientBalance,
                                                                m_sTempOtherBalance, m_sTempCommonBalance);

                    // Year end only: joins the revenue/expense account ids into a comma list
                    // without the retained earnings account, e.g. 4000, 5010, 6100 with retained
                    // earnings 5010 gives 4000,6100.
                    if (m_bIsWriteUpYearEnd == true && m_ListRevExpenseAccount != null && (m_ListRevExpenseAccount.Count > 0))
                    {
                        // Preparation for update cash/DEBIT and Revenue/Expense/CREDIT balances into RetainedEarning adjustment
                        for (int nCount = 0; nCount < m_ListRevExpenseAccount.Count; ++nCount)
                        {
                            if (m_ListRevExpenseAccount[nCount] != m_nWTBRetainedEarningID)
                            {
                                sIdSB.Append(Convert.ToString(m_ListRevExpenseAccount[nCount]));
                                sIdSB.Append(",");
                            }
                        }

                        if (sIdSB.Length > 0)
                        {
                            // Drops the trailing comma.
                            sIdSB.Remove((sIdSB.Length - 1), 1);
                            
                            // Total of the listed accounts for the old current period, read
                            // through the beginning balance mapping column.
                            dRevExpTotal = 
                            m_RollForwardDAL.RF_GetRevExpenseTotalFromTEMP(m_iTrialBalanceIntID, m_nWTBColIDForBeginningBal, 
                                                                    m_iCurrentPeriod, sIdSB.ToString(), m_strLocalBin, 
                                                                    m_sTempClientBalance, m_sTempOtherBalance, m_sTempCommonBalance);
                        }
                    }

                    // IF surce mapping is NOT nullregion
                    if (m_nWTBColIDForBeginningBal != -1)
                    {
                        // Update Beginning balance on new CP
                        string sColName;

                        // Looks up the balance column for the mapping id; an empty name skips the
                        // update.
                        sColName = m_RollForwardDAL.RF_GetBalanceTypeTableColumnName(m_nWTBColIDForBeginningBal, m_strLocalBin);

                        if (sColName != String.Empty)
                        {
                            // Sets the new current period's beginning balance from the old current
                            // period using that column.
                            m_RollForwardDAL.RF_WUTBSetBeginningBalanceFromTEMP(m_iTrialBalanceIntID, m_iCurrentPeriod, 
                                                                    m_iNewCurrentPeriod,
                                                                    m_nWTBColIDForBeginningBal,
                                                                    sColName, m_CurrentDT, m_strLocalBin, 
                                                                    m_sTempClientBalance, m_sTempOtherBalance, m_sTempCommonBalance);
                        }
                    }

                    // Does Write Up Year End adjustment
                    if (m_bIsWriteUpYearEnd == true && m_ListRevExpenseAccount != null && sIdSB.Length > 0)
                    {
                        // Before Year END Adjustment Only - also ZERO out current period value for all revenue/expense
                        m_RollForwardDAL.RF_UpdateRetainedEarningAccountBalanceFromTEMP(m_iTrialBalanceIntID, m_nWTBRetainedEarningID,
                                                m_iNewCurrentPeriod, dRevExpTotal, m_sTempClientBalance);


                        // Runs after the total was posted to retained earnings on the new current
                        // period; zeroes the listed accounts' beginning balance there, in the
                        // client balance temp table only. sIdSB is non-empty here, so dRevExpTotal
                        // came from the query above.
                        m_RollForwardDAL.RF_ZeroOutBeginningBalanceAIDFromTEMP(m_iTrialBalanceIntID, m_iNewCurrentPeriod,
                                                                        sIdSB.ToString(), m_sTempClientBalance);
                    }
                }

            }
            catch (Exception Ex)
            {
                throw new System.Exception("ERROR RollForwardCurrentColumns: " + Ex.Message);
            }
        }   // RollForwardCurrentColumns

        /// <summary>
        /// Get the Retained Earnings account
        /// </summary>
        private void GetRetainedEarningsAccount()
        {
            try
            {
                int nRetainedEarningsAID = -1;

                // Queries the stored account even when SetupWUTB already supplied one.
                nRetainedEarningsAID = m_RollForwardDAL.RF_GetRetainedEarningAccount(m_iTrialBalanceIntID, m_strLocalBin);
                // The SetupWUTB id wins; the stored account is used only when that id is -1, and
                // both being -1 stops the run. Setup -1 with stored 5010 gives 5010; setup 3000
                // keeps 3000.
                if (nRetainedEarningsAID == -1 && m_nWTBRetainedEarningID == -1)
                {
                    throw new System.Exception("ERROR NO Retained Earnings Account provided for Write Up trial balance. ");
                }

                if (m_nWTBRetainedEarningID == -1)
                {
                    m_nWTBRetainedEarningID = nRetainedEarningsAID;
                }
                else if (m_nWTBRetainedEarningID != -1)
                {
                    // Do nothing
                }
            }
            catch(Exception Ex)
            {
                throw new System.Exception("ERROR GetRetainedEarningsAccount: " + Ex.Message);
            }
        }   // GetRetainedEarningsAccount method


        /// <summary>
        /// Refresh balance of journal entries
        /// </summary>
        private void RefreshJEColumns()
        {
            // Zeroes JE amounts for the old current period, then for whichever period now has
            // prior number 0 if that is a different one, so no period is zeroed twice, and finally
            // recomputes JE balances.
            try
            {

                // Rollforward current year columns
                ZeroOutJournalEntries(m_iCurrentPeriod);

                // Runs after the prior numbers were shifted and the new current period was
                // created, so number 0 is looked up on the rolled periods.
                int nVal = m_RollForwardDAL.GetPeriodIntNo(m_iTrialBalanceIntID, 0, m_strLocalBin);
                if (nVal != m_iCurrentPeriod)
                {
                    ZeroOutJournalEntries(nVal);
                }

                CalculateJEBalances();
            }
            catch(Exception Ex)
            {
                throw new System.Exception("ERROR RefreshJEColumns: " + Ex.Message);
            }
        }   // RefreshJEColumns method


        /// <summary>
        /// Creaet Balance amount in temporary tables to improve performance
        /// </summary>
        private void CreateTempBalanceTables()
        {
            try
            {
                // Reads from the source trial balance on m_sSrcLocalBin and stages into temp
                // tables through the same DAL, so the balance steps work on copies written back at
                // the end.
                StringBuilder sWhereSB = new StringBuilder();
                DataTable dtTemp = null;

                sWhereSB.Append(" WHERE TrialBalanceIntID = ");
                sWhereSB.Append(Convert.ToString(m_iSrcTrialBalanceIntID));

                StringBuilder strSB = new StringBuilder();
                // The list starts with a comma and does not name TrialBalanceIntID, which the temp
                // schema below puts first; RF_GetBalanceTable also receives the target id. Keep
                // each select list and its schema in the same column order and count when adding a
                // column.
                strSB.Append(",PeriodTypeIntID,PeriodIntNo,AccountIntID,BeginningBalance,");
                strSB.Append("YearToDateBeginningBalance,ClientJournalEntries,UnadjustedYearToDateBalance,LastUpdatedDtTm");
                dtTemp = m_RollForwardDAL.RF_GetBalanceTable(strSB.ToString(), sWhereSB.ToString(), "ClientBalance",
                                            m_iTrialBalanceIntID, m_sSrcLocalBin);

                // create SQL local Temp table on MB - ClientBalance
                strSB.Remove(0, strSB.Length);
                // Money columns hold the amounts; LastUpdatedDtTm is staged as varchar(30).
                strSB.Append("TrialBalanceIntID bigint,PeriodTypeIntID smallint,PeriodIntNo smallint,AccountIntID int,");
                strSB.Append("BeginningBalance money,YearToDateBeginningBalance money,ClientJournalEntries money,UnadjustedYearToDateBalance money,");
                strSB.Append("LastUpdatedDtTm varchar(30)");
                m_RollForwardDAL.BulkInsertFromDataTable(dtTemp, m_sTempClientBalance, strSB.ToString());


                strSB.Remove(0, strSB.Length);
                // Same pattern for OtherBalance: a select list, then a schema in matching order.
                strSB.Append(",PeriodTypeIntID,PeriodIntNo,AccountIntID,StateTaxJournalEntries,");
                strSB.Append("StateTaxBalance,ProposedJournalEntries,ProposedBalance,IFRSJournalEntries,IFRSBalance,");
                strSB.Append("OtherJournalEntriesOne,OtherBalanceOne,OtherJournalEntriesTwo,OtherBalanceTwo,OtherJournalEntriesThree,");
                strSB.Append("OtherBalanceThree,OtherImportedBalanceOne,OtherImportedBalanceTwo,OtherImportedBalanceThree,LastUpdatedDtTm");
                dtTemp = m_RollForwardDAL.RF_GetBalanceTable(strSB.ToString(), sWhereSB.ToString(), "OtherBalance",
                                        m_iTrialBalanceIntID, m_sSrcLocalBin);

                // create SQL local Temp table on MB - OtherBalance
                strSB.Remove(0, strSB.Length);
                strSB.Append("TrialBalanceIntID bigint,PeriodTypeIntID smallint,PeriodIntNo smallint,AccountIntID int,");
                strSB.Append("StateTaxJournalEntries money,StateTaxBalance money,ProposedJournalEntries money,ProposedBalance money,");
                strSB.Append("IFRSJournalEntries money,IFRSBalance money,OtherJournalEntriesOne money,OtherBalanceOne money,");
                strSB.Append("OtherJournalEntriesTwo money,OtherBalanceTwo money,OtherJournalEntriesThree money,OtherBalanceThree money,");
                strSB.Append("OtherImportedBalanceOne money,OtherImportedBalanceTwo money,OtherImportedBalanceThree money,");
                strSB.Append("LastUpdatedDtTm varchar(30)");
                m_RollForwardDAL.BulkInsertFromDataTable(dtTemp, m_sTempOtherBalance, strSB.ToString());


                strSB.Remove(0, strSB.Length);
                // Same pattern for CommonBalance.
                strSB.Append(",PeriodTypeIntID,PeriodIntNo,AccountIntID,UnadjustedBalance,");
                strSB.Append("AdjustingJournalEntries,AdjustedBalance,ReclassifyingJournalEntries,FinalBalance,");
                strSB.Append("FederalTaxJournalEntries,FederalTaxBalance,LastUpdatedDtTm");
                dtTemp = m_RollForwardDAL.RF_GetBalanceTable(strSB.ToString(), sWhereSB.ToString(), "CommonBalance",
                                        m_iTrialBalanceIntID, m_sSrcLocalBin);

                // create SQL local Temp table on MB - CommonBalance
                strSB.Remove(0, strSB.Length);
                strSB.Append("TrialBalanceIntID bigint,PeriodTypeIntID smallint,PeriodIntNo smallint,AccountIntID int,");
                strSB.Append("UnadjustedBalance money,AdjustingJournalEntries money,AdjustedBalance money,ReclassifyingJournalEntries money,");
                strSB.Append("FinalBalance money,FederalTaxJournalEntries money,FederalTaxBalance money,");
                strSB.Append("LastUpdatedDtTm varchar(30)");
                m_RollForwardDAL.BulkInsertFromDataTable(dtTemp, m_sTempCommonBalance, strSB.ToString());
            }
            catch(Exception Ex)
            {
                throw new System.Exception("ERROR CreateTempBalanceTables: " + Ex.Message);
            }
        }   // CreateTempBalanceTables method


        /// <summary>
        /// Public Method: Setup Write Up TB setting
        /// </summary>
        /// <param name="bYearEnd">true: Write Up Year End false: Write Up Tax Package</param>
        /// <param name="nColID">MappingIntID to provid beggining balance</param>
        /// <param name="nAcctGroupID">Account Grou ID to use to provide Revenu/expense Grouping</param>
        /// <param name="nRetainedEarningsID">5010 Retained Earning ID</param>
        public void SetupWUTB(bool bYearEnd, int nColID, int nAcctGroupID, int nRetainedEarningsID)
        {
            try
            {
                // Must be called before RollForwardTrialBalance. The flag makes the run fail
                // unless the stored type is 2; nColID -1 means no beginning balance column; a
                // retained earnings id of -1 lets GetRetainedEarningsAccount read it from the
                // database.
                m_bIsWriteUpTB = true;
                m_bIsWriteUpYearEnd = bYearEnd;
                m_nWTBColIDForBeginningBal = nColID;
                m_nWTBRetainedEarningID = nRetainedEarningsID;
            }
            catch(Exception Ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Setup JE XML setting during roll forward
        /// </summary>
        /// <param name="sJESettingXML"></param>
        public void SetupJESetting(string sJESettingXML)
        {
            try
            {
                // Stores the path only; the file is checked and read during
                // RollForwardTrialBalance, and null or empty skips that step.
                m_strJESettingXML = sJESettingXML;
            }
            catch(Exception Ex)
            {
                throw;
            }

        }   // SetupJESetting method

        /// <summary>
        /// Public: Roll forward Trial balance
        /// </summary>
        public void RollForwardTrialBalance()
        {
            try
            {
                // A null DAL is thrown from here and rethrown unchanged by the outer catch;
                // failures after this point are wrapped by the inner catch.
                if (m_RollForwardDAL == null)
                {
                    throw new NullReferenceException("ERROR RollForwardTrialBalance: Require SQL DAL object does not exists.");
                }

                try
                {
                    // Get Trial Balance Type
                    m_iTrialBalanceType = m_RollForwardDAL.GetTrialBalanceType(m_iTrialBalanceIntID);

                    // Checked before anything is written.
                    if (m_bIsWriteUpTB == true && m_iTrialBalanceType != 2)
                    {
                        throw new System.Exception("Selected Trial Balance is not a Write Up Trial Balance.");
                    }

                    // Get First Consolidate Prior Period No 
                    // COnsolidate First Range and handle Bx,S,CB
                    if (m_iTrialBalanceType == 1)
                    {
                        m_iFirstConsPPNo = m_RollForwardDAL.RF_GetFirstConsPriorPeriodNo(m_iTrialBalanceIntID, m_strLocalBin);
                        m_iFirstConsPPNo--;

                        DataTable oTemp;
                        ConsolidateTB oTB = null;

                        // One ConsolidateTB per consolidation source row, keyed by
                        // BalanceTypePeriodMappingIntID; the next loop fills each source's first
                        // prior period number, and -1 for any source stops the run.
                        oTemp = m_RollForwardDAL.RF_GetAllConsolidationSourceID(m_iTrialBalanceIntID, m_strLocalBin);
                        m_ListConsolidateTB = new List<ConsolidateTB>();

                        foreach (DataRow Row in oTemp.Rows)
                        {
                            oTB = null;
                            oTB = new ConsolidateTB();

                            oTB.ReferencedMappingIntID = GaldalinConvert.ToInt16(Row["BalanceTypePeriodMappingIntID"].ToString());
                            m_ListConsolidateTB.Add(oTB);
                        }

                        int nTemp = -1;

                        foreach (ConsolidateTB oTB2 in m_ListConsolidateTB)
                        {
                            nTemp = -1;
                            nTemp = m_RollForwardDAL.RF_GetConsolidateTBFirstPPNo(m_iTrialBalanceIntID, oTB2.ReferencedMappingIntID, m_strLocalBin);
                            if (nTemp == -1)
                            {
                                throw new System.Exception("ERROR Consolidate TB(s) do not have valid PriorPeriodNo in BalanceTypePeriodMapping table. ");
                            }

                            oTB2.PriorPeriodNo = nTemp;
                        }
                    }


                    // Get Account ID for RetainedEarnings and Revenue Account
                    if (m_iTrialBalanceType == 2 && m_bIsWriteUpYearEnd==true)
                    {
                        DataTable oTemp;

                        // Revenue/expense ids come from the UID column, then the retained earnings
                        // account is resolved.
                        oTemp = m_RollForwardDAL.RF_GetRevExpenseAccount(m_iTrialBalanceIntID, m_strLocalBin);
                        m_ListRevExpenseAccount = new List<int>();
                        
                        foreach (DataRow Row in oTemp.Rows)
                        {
                            m_ListRevExpenseAccount.Add(Convert.ToInt32(Row["UID"].ToString()));
                        }

                        GetRetainedEarningsAccount();
                    }
                    
                    // Create Local Balance Tables
                    CreateTempBalanceTables();
                    // Temp tables must exist before the steps below, which all work on them.
                    // m_iCurrentPeriod is read right after this, before RollForwardPriorColumns
                    // shifts the prior numbers, so it keeps the old current period for later
                    // steps.
                    RollForwardSaveJESettings();

                    // Get Current Column Name
                    m_iCurrentPeriod = m_RollForwardDAL.GetPeriodIntNo(m_iTrialBalanceIntID, 0, m_strLocalBin);

                    //Move to its prior columns
                    RollForwardPriorColumns();

                    // Write Up TB Year End Adjustment
                    RollForwardWUYRBEG();

                    // Update sum
                    RollForwardCurrentColumns();

                    // Update JE table
                    RFJourneyEntries();

                    //Refreshing Balance of new current year column
                    RefreshJEColumns();

                    // Wipe out records with 36th prior period number and period p0 balance with zero
                    WipeOutZeroBalanceRecord();


                    // Update and insert balances on MTD
                    m_RollForwardDAL.InsertTableContentsFromTempTable(m_iTrialBalanceIntID, "dbo.USP_TB_Admin_CommonBalanceInsSET",
                                                m_sTempCommonBalance, 1500, m_CurrentDT, m_strLocalBin);
                    // Write-back runs last, common then client then other, each from its temp
                    // table through its stored procedure stamped with m_CurrentDT.
                    m_RollForwardDAL.InsertTableContentsFromTempTable(m_iTrialBalanceIntID, "dbo.USP_TB_Admin_ClientBalanceInsSET",
                                                m_sTempClientBalance, 1500, m_CurrentDT, m_strLocalBin);
                    m_RollForwardDAL.InsertTableContentsFromTempTable(m_iTrialBalanceIntID, "dbo.USP_TB_Admin_OtherBalanceInsSET",
                                                m_sTempOtherBalance, 1500, m_CurrentDT, m_strLocalBin);

                }
                catch (Exception Ex)
                {
                    // Puts this method's name before the failing step's own prefix, e.g. "ERROR
                    // RollForwardTrialBalance: ERROR ResetPriorPeriodNo: ...".
                    throw new System.Exception("ERROR RollForwardTrialBalance: " + Ex.Message);
                }
            }
            catch (Exception Ex)
            {
                throw;
            }

        }   // RollForwardTrialBalance method
    }

}
