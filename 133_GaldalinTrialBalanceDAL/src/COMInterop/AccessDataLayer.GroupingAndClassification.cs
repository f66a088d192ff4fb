/*
 * Runs lookups for grouping lists, the import conversion wizard, and account and ratio
 * classifications. Each method gets its SQL from a static query builder (BaseQuery,
 * GroupinglistOptionsQuery, ImportConversionWizardQuery or AccountClassificationsQuery) and runs
 * it through GetConnDataSetCI. Most methods hand the resulting recordset straight back to the
 * caller. The Is* checks reduce the result to whether any row matched, and GetM3Status reads a
 * single field from the first row. Every catch block rethrows with a bare throw, so callers
 * receive the original exception and stack trace.
 */
using System;
using Galdalin.TrialBalance.Translation;
using UpgradeHelpers.VB6.DB;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.DAL.COMInterop
{
     
    
    public partial class AccessDataLayer : IAccessDataLayer
    {
         
        
        /// <summary>
        /// Returns the M3IntStatus value of the first row for the given trial balance and grouping
        /// list, and treats a missing row and a null value alike as 0.
        /// </summary>
        public int GetM3Status(int trialBalanceIntID, int groupingListIntID)
        {
            try
            {
				ADORecordSetHelper IDataReader = new ADORecordSetHelper();
				IDataReader = GetConnDataSetCI(BaseQuery.GetM3Status(trialBalanceIntID, groupingListIntID));
				try
				{
					// An empty recordset starts at EOF, so the read is skipped and control falls
					// through to the return of 0 below.
					if (!IDataReader.EOF)
					{
						// Null and DBNull both map to 0. Any other value is converted through its
						// string form, so a stored 3 or "3" yields 3. Text that is not an integer
						// makes int.Parse throw a FormatException, which reaches the caller.
						return (IDataReader["M3IntStatus"] == System.DBNull.Value || IDataReader["M3IntStatus"] == null) ? 0 : int.Parse(IDataReader["M3IntStatus"].ToString());
					}
				}
				finally
				{
                    // Because this sits in a finally block, the recordset is disposed both after
                    // the early return above and after the fall-through.
                    IDataReader?.Dispose();
				}

				// This is reached only when the query returned no rows. Callers therefore cannot
				// tell "no row" apart from a stored status of 0 or null.
				return 0;
                
            }
            catch (Exception)
            {
                throw;
            }
        }

         
        
        /// <summary>
        /// Makes the method visible to COM clients. The recordset is returned without being
        /// disposed here, so disposing it is left to the caller.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public ADORecordSetHelper GetVendorYear(int trialBalanceIntID, int groupingListIntID)
        {
            try
            {
                return GetConnDataSetCI(BaseQuery.GetVendorYear(trialBalanceIntID, groupingListIntID));
            }
            catch (Exception)
            {
                throw;
            }
        }

		#region GroupingListOptions methods

		public ADORecordSetHelper SelectGrpNameByID(int TrialBalanceIntID, int GroupingListIntID)
		{
			try
			{
				return GetConnDataSetCI(GroupinglistOptionsQuery.SelectGrpNameByID(TrialBalanceIntID, GroupingListIntID));
			}
			catch (Exception)
			{
				throw;
			}
		}

		public ADORecordSetHelper SelectIdByGrpName(int TrialBalanceIntID, string glName)
		{
			try
			{
				return GetConnDataSetCI(GroupinglistOptionsQuery.SelectIdByGrpName(TrialBalanceIntID, glName));
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// This is the string-valued overload. The compiler chooses it from the static type of
		/// fieldValue, so a string argument lands here and an int argument goes to the next
		/// overload.
		/// </summary>
		public ADORecordSetHelper SelectCountTableName(int trialBalanceIntID, string fieldName, string tableName, string fieldValue)
		{
			try
			{
				return GetConnDataSetCI(GroupinglistOptionsQuery.SelectCountTableName(trialBalanceIntID, fieldName, tableName, fieldValue));
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// This is the int-valued overload. For example, SelectCountTableName(id, "Field", "Table",
		/// 5) binds here and forwards the int to the matching query builder overload.
		/// </summary>
		public ADORecordSetHelper SelectCountTableName(int trialBalanceIntID, string fieldName, string tableName, int fieldValue)
		{
			try
			{
				return GetConnDataSetCI(GroupinglistOptionsQuery.SelectCountTableName(trialBalanceIntID, fieldName, tableName, fieldValue));
			}
			catch (Exception)
			{
				throw;
			}
		}

		#endregion 

		#region ImportConversionWizard Methods

		public ADORecordSetHelper SelectAllGroupingByUID(int trialBalanceIntID, int groupingIntID)
		{
			try
			{
				return GetConnDataSetCI(GroupinglistOptionsQuery.SelectAllGroupingByUID(trialBalanceIntID, groupingIntID));
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// FirstLevelIndex is passed to the query builder unchanged as a string. The sibling
		/// methods below differ only in which index parts they pass along.
		/// </summary>
		public ADORecordSetHelper SelectAllGroupingByIDFirstLevelIndex(int trialBalanceIntID, int groupingListIntID, string FirstLevelIndex)
		{
			try
			{
				return GetConnDataSetCI(ImportConversionWizardQuery.SelectAllGroupingByIDFirstLevelIndex(trialBalanceIntID, groupingListIntID, FirstLevelIndex));
			}
			catch (Exception)
			{
				throw;
			}
		}

		public ADORecordSetHelper SelectAllGroupingByIDFirstLevelSecondLevelIndex(int trialBalanceIntID, int groupingListIntID, string FirstLevelIndex, string SecondLevelIndex)
		{
			try
			{
				return GetConnDataSetCI(ImportConversionWizardQuery.SelectAllGroupingByIDFirstLevelSecondLevelIndex(trialBalanceIntID, groupingListIntID, FirstLevelIndex, SecondLevelIndex));
			}
			catch (Exception)
			{
				throw;
			}
		}

		public ADORecordSetHelper SelectAllGroupingByIDSecondLevelIndex(int trialBalanceIntID, int groupingListIntID, string SecondLevelIndex)
		{
			try
			{
				return GetConnDataSetCI(ImportConversionWizardQuery.SelectAllGroupingByIDSecondLevelIndex(trialBalanceIntID, groupingListIntID, SecondLevelIndex));
			}
			catch (Exception)
			{
				throw;
			}
		}

		public ADORecordSetHelper SelectAllGroupingByID(int trialBalanceIntID, int groupingIntID)
		{
			try
			{
				return GetConnDataSetCI(GroupinglistOptionsQuery.SelectAllGroupingByID(trialBalanceIntID, groupingIntID));
			}
			catch (Exception)
			{
				throw;
			}
		}

		public ADORecordSetHelper SelectAllAccountLinksByID(int trialBalanceIntID, int groupingIntID)
		{
			try
			{
				return GetConnDataSetCI(GroupinglistOptionsQuery.SelectAllAccountLinksByID(trialBalanceIntID, groupingIntID));
			}
			catch (Exception)
			{
				throw;
			}
		}

		public ADORecordSetHelper SelectAllMapAccountGroupingByAccountIDGroupingID(int TrialBalanceIntId, int AccountIntID, int GroupingIntId)
		{
			try
			{
				return GetConnDataSetCI(ImportConversionWizardQuery.SelectAllMapAccountGroupingByAccountIDGroupingID(TrialBalanceIntId, AccountIntID, GroupingIntId));
			}
			catch (Exception)
			{
				throw;
			}
		}

		public ADORecordSetHelper SelectGroupingMapAccountGroupingByAccountIDGroupingListID(int TrialBalanceIntId, int AccountIntID, int GroupingListIntId)
		{
			try
			{
				return GetConnDataSetCI(ImportConversionWizardQuery.SelectGroupingMapAccountGroupingByAccountIDGroupingListID(TrialBalanceIntId, AccountIntID, GroupingListIntId));
			}
			catch (Exception)
			{
				throw;
			}
		}

		#endregion

		#region Account Classification Methods

		/// <summary>
		/// Runs the same abbreviation query as IsDuplicateClassAbbrev, but returns the rows rather
		/// than a flag.
		/// </summary>
		public ADORecordSetHelper SelectAccClassByAbbrev(int TrialBalanceIntId, string Abbreviation)
		{
			try
			{
				return GetConnDataSetCI(AccountClassificationsQuery.AccountClassSelbyAbbrev(TrialBalanceIntId, Abbreviation));
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Reports a duplicate when at least one account classification in the trial balance has
		/// this description. Matching rules such as case and trimming are decided by the generated
		/// SQL.
		/// </summary>
		public bool IsDuplicateClassDesc(int trialBalanceId, string Description)
		{
			try
			{
				ADORecordSetHelper IDataReader = new ADORecordSetHelper();
				// RecordCount greater than zero means any match. For example, one existing row
				// gives true and an empty result gives false.
				if (GetConnDataSetCI(AccountClassificationsQuery.AccountClassSelbyDescription(trialBalanceId, Description)).RecordCount > 0)
				{
					return true;
				}
				return false;
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Uses the same query as SelectAccClassByAbbrev and returns true when that query yields
		/// one or more rows.
		/// </summary>
		public bool IsDuplicateClassAbbrev(int TrialBalanceId, string Abbreviation)
		{
			try
			{
				ADORecordSetHelper IDataReader = new ADORecordSetHelper();
				if (GetConnDataSetCI(AccountClassificationsQuery.AccountClassSelbyAbbrev(TrialBalanceId, Abbreviation)).RecordCount > 0)
				{
					return true;
				}
				return false;
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Returns true when any ratio classification row references the given account
		/// classification id, and false when none does.
		/// </summary>
		public bool IsClassHasRatio(int TrialBalanceId, int AccountClassIntId)
		{
			try
			{
				ADORecordSetHelper IDataReader = new ADORecordSetHelper();
				if (GetConnDataSetCI(AccountClassificationsQuery.RatioClassSelbyAccountClassId(TrialBalanceId, AccountClassIntId)).RecordCount > 0)
				{
					return true;
				}
				return false;
			}
			catch (Exception)
			{
				throw;
			}
		}


		public ADORecordSetHelper SelectRatioClassByAbbrev(int TrialBalanceIntId, string Abbreviation)
		{
			try
			{
				return GetConnDataSetCI(AccountClassificationsQuery.RatioClassSelbyAbbrev(TrialBalanceIntId, Abbreviation));
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Shares its query with SelectRatioClassByAbbrev and reduces it to whether the ratio
		/// abbreviation already exists in the trial balance.
		/// </summary>
		public bool IsDuplicateRatioAbbrev(int TrialBalanceId, string Abbreviation)
		{
			try
			{
				ADORecordSetHelper IDataReader = new ADORecordSetHelper();
				if (GetConnDataSetCI(AccountClassificationsQuery.RatioClassSelbyAbbrev(TrialBalanceId, Abbreviation)).RecordCount > 0)
				{
					return true;
				}
				return false;
			}
			catch (Exception)
			{
				throw;
			}
		}

		#endregion 
	}
}
