/*
 * Passes trial balance inserts, temp database handling and three record lookups to lower layers
 * through thin wrappers. Each Insert method hands its arguments to DataManager and returns what it
 * gives back, sometimes after turning double amounts into decimal or the result into a string. The
 * three Get/Select methods instead pass a query built by a query class to GetConnDataSetCI and
 * return the ADORecordSetHelper it yields. No method keeps state of its own, and every catch block
 * rethrows, so failures reach the caller unchanged.
 */
using System;
using System.Windows.Forms;
using Galdalin.TrialBalance.DAL.AdoTemp;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.TrialBalance.Translation;
using System.Data.Common;

namespace Galdalin.TrialBalance.DAL.COMInterop
{
    public partial class AccessDataLayer : IAccessDataLayer
    {
        public int InsertPriorPeriod(int trialBalanceIntId, int priorPeriodNo, string name, string abbreviation)
        {   
            try
            {
                // The int from DataManager is returned as is; this layer does not check or
                // interpret it.
                return DataManager.InsertPriorPeriod(trialBalanceIntId, priorPeriodNo, name, abbreviation);
            }
            catch (Exception)
            {
                // A bare throw rethrows the caught exception with its original stack trace, so the
                // caller sees DataManager's failure exactly as raised; every method in this class
                // follows the same pattern.
                throw;
            }
        }
        
        public int InsertConsolidation(int trialBalanceIntId, string subsidiaryDocGuid, int subsidiaryBalanceTypePeriodMappingIntId, int subsidiaryGroupingListIntId, int consolidateBalanceTypePeriodMappingIntId, 
        int consolidationLevel, string nameInThisTrialBalanceFlg, int noOfPriorPeriodToImport, int sequence, int roundToNearestDigit)
        {
            try
            {
                // Arguments are forwarded by position. Several neighbouring parameters are ints,
                // so swapping two of them here would still compile and only show up as wrong data.
                // Flags such as nameInThisTrialBalanceFlg stay strings and are passed through
                // without checking.
                return DataManager.InsertConsolidation(trialBalanceIntId, subsidiaryDocGuid, subsidiaryBalanceTypePeriodMappingIntId, subsidiaryGroupingListIntId,
                consolidateBalanceTypePeriodMappingIntId, consolidationLevel, nameInThisTrialBalanceFlg, noOfPriorPeriodToImport, sequence, roundToNearestDigit);
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        public int InsertViewColumns(int trialBalanceIntId, int viewIntID, int balanceTypePeriodMappingIntID, int Sequence)
        {
            try
            {
                // Sequence is passed on unchanged; no ordering or uniqueness is enforced at this
                // level.
                return DataManager.InsertViewColumns(trialBalanceIntId, viewIntID, balanceTypePeriodMappingIntID, Sequence);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int InsertViewList(int trialBalanceIntId,string Name, string DoNotDeleteFlg)
        {
            try
            {
                // Unlike InsertConsViewList below, no view id is supplied here, and DoNotDeleteFlg
                // is forwarded as given.
                return DataManager.InsertViewList(trialBalanceIntId, Name, DoNotDeleteFlg);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int InsertConsViewList(int trialBalanceIntId, int viewIntID, string name, string doNotDeleteFlg)
        {
            try
            {
                return DataManager.InsertConsViewList(trialBalanceIntId, viewIntID, name, doNotDeleteFlg);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int InsertRptLeadSheetFormat(int trialBalanceIntId, int balanceTypePeriodMappingIntID, int referencedMappingIntID, int balanceTypeIntID, int priorPeriodNo, 
	    string description, string abbreviation, string formula, int sequence, string doNotDeleteFlg, int formatIntID, string blockedFlg, int reportListIntID, string showDetailFlg)
        {
            try
            {
                // Fourteen arguments go through in declaration order, so any change to this
                // signature must keep DataManager's parameter order in step.
                return DataManager.InsertRptLeadSheetFormat(trialBalanceIntId, balanceTypePeriodMappingIntID, referencedMappingIntID, balanceTypeIntID, priorPeriodNo, description,
                                                    abbreviation, formula, sequence, doNotDeleteFlg, formatIntID, blockedFlg, reportListIntID, showDetailFlg);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int InsertGrouping(int trialBalanceIntId, string firstLevelIndex, string secondLevelIndex, string name, int groupingLevel, 
        int groupingListIntID, int sequence, string doNotModifyFlag, int ratioClassIntID, int accountClassIntID, string financialStatementItemFlg, 
        string displayAsLineItemInFinancialStatementFlg, int vendorTypeIntID, string sendDataToTaxFlg, string taxCodeIsOverrideFlg, int propertyNum, 
        int pageNumInTaxReturn,  int lineNumInTaxReturn, string workpaperReferenceLink, string optionCode, string groupingIndex)        
        {
            try
            {   
                  // Twenty-one arguments are forwarded positionally with no defaults or
                  // validation; the string flags and indexes reach DataManager exactly as the
                  // caller sent them.
                  return DataManager.InsertGrouping(trialBalanceIntId, firstLevelIndex, secondLevelIndex, name, groupingLevel, 
                   groupingListIntID, sequence, doNotModifyFlag, ratioClassIntID, accountClassIntID, financialStatementItemFlg, 
                   displayAsLineItemInFinancialStatementFlg, vendorTypeIntID, sendDataToTaxFlg, taxCodeIsOverrideFlg, propertyNum, 
                   pageNumInTaxReturn,  lineNumInTaxReturn, workpaperReferenceLink, optionCode, groupingIndex);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void InsertMapAccountGrouping(int trialBalanceIntId, int groupingIntID, int accountIntID)
        {
            try
            {
                // DataManager's call returns nothing to pass back, so success is silent and
                // failure is known only by the exception rethrown below.
                DataManager.InsertMapAccountGrouping(trialBalanceIntId, groupingIntID, accountIntID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The balance arrives as a double, like the journal entry amounts, and is passed on as a
        /// decimal, so an amount like 12345678.91 keeps its cents.
        /// </summary>
        public int InsertBalance(int trialBalanceIntId, int accountIntID, int balanceTypePeriodMappingIntID, double newBalanceAmount)
        {
            try
            {
                 // The Decimal(double) constructor keeps at most 15 significant digits, so
                 // 1234567890123.456 (16 digits) becomes 1234567890123.46. NaN, infinity or a
                 // magnitude beyond decimal's range throws OverflowException before DataManager is
                 // called.
                 return DataManager.InsertBalance(trialBalanceIntId, accountIntID, balanceTypePeriodMappingIntID, new Decimal(newBalanceAmount));
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int InsertAccountClass(int trialBalanceIntId, string abbreviation, string description, int accountTypeIntId, int sequence)
        {
            try
            {
                // The int result is returned directly, with no conversion on either side of the
                // call.
                return DataManager.InsertAccountClass(trialBalanceIntId, abbreviation, description, accountTypeIntId, sequence);                
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int InsertAccount(int trialBalanceIntId, int AccountIntId, string sAccountCharNo, string sDescription, int AccountClassIntID, int RatioClassIntID, int DivisionIntID, 
        int ForeignCurrencyExchangeRateTypeIntID, string AllowDeleteFlg, string IsRoundingAccountFlg, string CurrencySymbol, string SignFlg, string FlipDisplayFlg, 
        string InactiveFlg, string IsRetainedEarningsAccountFlg)
        {
            try
            {   
                // The account id comes from the caller rather than being created here, and the
                // fifteen arguments, many of them string flags, are forwarded in order.
                return DataManager.InsertAccount(trialBalanceIntId, AccountIntId, sAccountCharNo, sDescription, AccountClassIntID, RatioClassIntID, DivisionIntID, 
                ForeignCurrencyExchangeRateTypeIntID, AllowDeleteFlg, IsRoundingAccountFlg, CurrencySymbol, SignFlg, FlipDisplayFlg, 
                InactiveFlg, IsRetainedEarningsAccountFlg);                            
    
            }
            catch (Exception)
            {
                throw;
            }
        }

        public string InsertWriteUPJournalEntry(int trialBalanceIntId, int WriteUpJournalTypeIntID, int PeriodTypeIntID, int PeriodIntNo, int AccountIntID, string Description,
        System.DateTime TransactionDT, double Amount, string WorkpaperReference, string Note)
        {
            try
            {
                // Unlike InsertBalance and InsertJournalEntryDetail, Amount stays a double and is
                // not turned into decimal here. The result is turned into text with
                // Convert.ToString before it is returned.
                return Convert.ToString(DataManager.InsertWriteUPJournalEntry(trialBalanceIntId, WriteUpJournalTypeIntID, PeriodTypeIntID, PeriodIntNo, AccountIntID, Description, TransactionDT, 
                                                                                Amount, WorkpaperReference, Note));
            }
            catch (Exception)
            {
                throw;
            }
        }

        public string InsertJournalEntryHeader(int trialBalanceIntId, int PeriodTypeIntID, int JournalEntryTypeIntID, int PeriodIntNo, int JournalEntryNo, string Description,
	    string WorkpaperReference, string RecurringOnRollforwardFlg, string ReversingOnRollforwardFlg, string EmptyRecurringOnRollForwardFlg, string Note)
        {
            try
            {
                 // The value DataManager returns is handed back as a string via Convert.ToString,
                 // not in its own type.
                 return Convert.ToString(DataManager.InsertJournalEntryHeader(trialBalanceIntId, PeriodTypeIntID, JournalEntryTypeIntID, PeriodIntNo, JournalEntryNo, Description, WorkpaperReference,
	                                                             RecurringOnRollforwardFlg, ReversingOnRollforwardFlg, EmptyRecurringOnRollForwardFlg, Note));
             
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int InsertJournalEntryDetail(int trialBalanceIntId, string JournalEntryGuidString, int AccountIntID, double dDebit, double dCredit, int M3TypeIntID)
        {
            try
            {   
                // Both amounts are converted before the call, so a conversion failure in either,
                // such as NaN or a value outside decimal's range, throws before DataManager is
                // reached. For example, dDebit 250.5 and dCredit 0 arrive as 250.5m and 0m.
                decimal decDebit = new Decimal(dDebit);
                decimal decCredit = new Decimal(dCredit);

                // JournalEntryGuidString is passed on as text; this method does not parse or check
                // it.
                return DataManager.InsertJournalEntryDetail(trialBalanceIntId, JournalEntryGuidString, AccountIntID, decDebit, decCredit, M3TypeIntID);
                     
            }
            catch (Exception)
            {
                throw;
            }
        }

        public string CreateTempDatabaseFromBackup(string backupDatabaseFolder, string backupDatabaseFile, int tempTBDatabaseType)
        {
            try
            {
                // The folder, file name and type number are forwarded unchanged, and the string
                // DataManager returns is passed straight back.
                return DataManager.CreateTempDatabaseFromBackup(backupDatabaseFolder, backupDatabaseFile, tempTBDatabaseType);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void DropTempDatabase(string tempDatabaseName)
        {
            try
            {
                // tempTBDatabaseType plays no part here; only the name is handed over.
                DataManager.DropTempDatabase(tempDatabaseName);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int InsertRatioClass(int trialBalanceIntId, string abbreviation, string description, int accountClassIntId)
        {
            try
            {
                // Forwarded unchanged; accountIntId is not checked against existing account
                // classes at this level.
                return DataManager.InsertRatioClass(trialBalanceIntId, abbreviation, description, accountClassIntId);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetColumnsByCategory(int trialBalanceIntID, int typeid)
        {
            try
            {
                // ColumnsQuery builds the query from the two ids and GetConnDataSetCI runs it. An
                // exception from either step is rethrown below.
                return GetConnDataSetCI(ColumnsQuery.GetColumnsByCategory(trialBalanceIntID, typeid));
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetAccountInfoByUID(int trialBalanceIntID, int accountintid)
        {
            try
            {
                // Same build-then-run path as GetColumnsByCategory, using ChartOfAccountsQuery to
                // select one account by its int id.
                return GetConnDataSetCI(ChartOfAccountsQuery.GetAccountInfoByUID(trialBalanceIntID, accountintid));
                
            }
            catch (Exception)
            {
                throw;
            }
        }

        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper SelectJEDetailAllbyGUID(int trialBalanceIntID, string JournalEntryGUID)
        {
            try
            {
                // JournalEntryGUID reaches the query builder as a raw string, so whatever format
                // it has is what the query receives.
                return GetConnDataSetCI(ImportConversionWizardQuery.SelectJEDetailAllbyGUID(trialBalanceIntID, JournalEntryGUID));
                }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
