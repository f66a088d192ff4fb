/*
 * Reads single balance figures for trial balance links from the bin database of a given trial
 * balance. Each public method asks the injected factory for a fresh data context, builds a command
 * on that trial balance's bin connection, binds the trial balance id, the element key and the
 * balance type period mapping, and optionally a fund filter. It then reads only the first column
 * of the first row as a decimal. The methods come in current-period and imported pairs for account
 * types, account classes, ratio classes, groups, subgroups, accounts and groups without subgroups.
 * No state is kept between calls apart from the factory, so calls are independent of each other
 * and of their order.
 */
using System;
using System.Data.SqlClient;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.Queries.TbBin;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    /// <summary>
    /// Each public method runs one database call against the bin connection of the given trial
    /// balance and returns a single decimal. Current-period methods call the ...CurrentPeriod
    /// procedures and imported methods call the ...SelBy... procedures. Every method yields 0 on
    /// NULL or on an empty result; an error reaches the caller, which shows it as #VALUE!.
    /// </summary>
    public class TbLinkDataQueries : ITbLinkDataQueries
    {
        /// <summary>
        /// Factory for data contexts; it is invoked once per query, and the context it returns is
        /// disposed when that query ends. No context or connection is held across calls.
        /// </summary>
        private readonly Func<ISQLTBDataContext> _dataContextFactory;


        /// <summary>
        /// The factory is stored as given and is not invoked here. A null factory is not rejected
        /// at this point and would only fail on the first query.
        /// </summary>
        public TbLinkDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            this._dataContextFactory = dataContextFactory;
        }

        #region GetAccountTypeBalance

        /// <summary>
        /// Current-period balance of one account type within a grouping list. The type is selected
        /// by its abbreviation, and the column is picked by the balance type period mapping id. The
        /// fund pair narrows the figure to one fund only when fundLinkType is non-empty.
        /// </summary>
        public decimal GetAccountTypeBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string accountTypeAbbreviation, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex)
        {
            try
            {
                // A new context per call keeps concurrent spreadsheet recalculations from sharing
                // a context. The using block disposes it even when the method returns from inside
                // the reader loop.
                using (var sqlDataContext = _dataContextFactory())
                {
                    // AddWithValue belongs to SqlParameterCollection, so this is a SqlCommand on a
                    // SqlConnection. ExecuteReader requires that connection to be open, and
                    // nothing in this method opens it, so GetBinConnection has to return it ready
                    // to use.
                    using (var command = sqlDataContext.GetBinConnection(trialBalance).CreateCommand())
                    {
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.CommandText = "USP_TB_Bin_TBLinkSelAccountTypeBalanceCurrentPeriod";
                        command.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalance.TrialBalanceIntId);
                        command.Parameters.AddWithValue("@i_iGroupingListIntID", groupingListIntId);
                        // The account type abbreviation is bound to @i_sName. The class and ratio
                        // class methods bind their abbreviation to @i_sAbbreviation instead, so
                        // the parameter names are not interchangeable between these procedures.
                        command.Parameters.AddWithValue("@i_sName", accountTypeAbbreviation);
                        command.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntId", balanceTypePeriodMappingIntId);

                        // When fundLinkType is null or empty, neither fund parameter is sent and
                        // fundIndex is ignored, even if it holds a value. When fundLinkType is
                        // set, fundIndex is sent exactly as passed, without any check of its own.
                        if (!string.IsNullOrEmpty(fundLinkType))
                        {
                            command.Parameters.AddWithValue("@i_sFundLevel", fundLinkType);
                            command.Parameters.AddWithValue("@i_sfundCharID", fundIndex);
                        }

                        // Disposing the reader at the end of this block closes it before the
                        // command and then the context are disposed. Those objects are disposed in
                        // the reverse order of creation.
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Only column 0 of the first row is read, and any further rows or
                                // columns are ignored. For example, rows 12.50 and 7.00 give
                                // 12.50, and a single NULL row gives 0. GetDecimal does not
                                // convert other types, so a float or int column would throw
                                // InvalidCastException.
                                return (reader.IsDBNull(0)) ? 0 : reader.GetDecimal(0);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // The bare throw rethrows the same exception with its original stack trace, so
                // SqlException and cast errors reach the caller unchanged.
                throw;
            }

            // This point is reached only when the procedure returns no rows, since any row returns
            // from inside the loop.
            return 0;
        }

        /// <summary>
        /// Imported counterpart of GetAccountTypeBalance. It takes the same arguments and binds
        /// them to the same parameter names, but calls the imported-balance procedure for account
        /// types.
        /// </summary>
        public decimal GetAccountTypeImportedBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string accountTypeAbbreviation, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex)
        {
            try
            {
                using (var sqlDataContext = _dataContextFactory())
                {
                    using (var command = sqlDataContext.GetBinConnection(trialBalance).CreateCommand())
                    {
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.CommandText = "USP_TB_Bin_TBLinkSelByAccountType";
                        command.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalance.TrialBalanceIntId);
                        command.Parameters.AddWithValue("@i_iGroupingListIntID", groupingListIntId);
                        command.Parameters.AddWithValue("@i_sName", accountTypeAbbreviation);
                        command.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntId", balanceTypePeriodMappingIntId);

                        // This is the same optional fund filter as in the current-period method.
                        // An empty fundLinkType drops both parameters.
                        if (!string.IsNullOrEmpty(fundLinkType))
                        {
                            command.Parameters.AddWithValue("@i_sFundLevel", fundLinkType);
                            command.Parameters.AddWithValue("@i_sfundCharID", fundIndex);
                        }

                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // This is the same first-row, first-column read, and a NULL in
                                // that column maps to 0.
                                return (reader.IsDBNull(0)) ? 0 : reader.GetDecimal(0);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return 0;
        }

        #endregion GetAccountTypeBalance

        #region GetAccountClassBalance

        public decimal GetAccountClassBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string accountClassAbbreviation, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex)
        {
            try
            {
                using (var sqlDataContext = _dataContextFactory())
                {
                    using (var command = sqlDataContext.GetBinConnection(trialBalance).CreateCommand())
                    {
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.CommandText = "USP_TB_Bin_TBLinkSelAccountClassBalanceCurrentPeriod";
                        command.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalance.TrialBalanceIntId);
                        command.Parameters.AddWithValue("@i_iGroupingListIntID", groupingListIntId);
                        // The abbreviation is passed through exactly as the caller gave it, with
                        // no trimming or case change here. Any matching rule is left to the
                        // procedure.
                        command.Parameters.AddWithValue("@i_sAbbreviation", accountClassAbbreviation);
                        command.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntId", balanceTypePeriodMappingIntId);

                        if (!string.IsNullOrEmpty(fundLinkType))
                        {
                            command.Parameters.AddWithValue("@i_sFundLevel", fundLinkType);
                            command.Parameters.AddWithValue("@i_sfundCharID", fundIndex);
                        }

                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                return (reader.IsDBNull(0)) ? 0 : reader.GetDecimal(0);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return 0;
        }

        /// <summary>
        /// Imported balance of one account class. It mirrors GetAccountClassBalance argument for
        /// argument and differs only in the procedure it calls.
        /// </summary>
        public decimal GetAccountClassImportedBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string accountClassAbbreviation, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex)
        {
            try
            {
                using (var sqlDataContext = _dataContextFactory())
                {
                    using (var command = sqlDataContext.GetBinConnection(trialBalance).CreateCommand())
                    {
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.CommandText = "USP_TB_Bin_TBLinkSelByAccountClass";
                        command.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalance.TrialBalanceIntId);
                        command.Parameters.AddWithValue("@i_iGroupingListIntID", groupingListIntId);
                        command.Parameters.AddWithValue("@i_sAbbreviation", accountClassAbbreviation);
                        command.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntId", balanceTypePeriodMappingIntId);

                        if (!string.IsNullOrEmpty(fundLinkType))
                        {
                            command.Parameters.AddWithValue("@i_sFundLevel", fundLinkType);
                            command.Parameters.AddWithValue("@i_sfundCharID", fundIndex);
                        }

                        // No rows gives 0 from the final return, and a NULL first column gives 0
                        // from the conditional. Both cases therefore look identical to the caller.
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                return (reader.IsDBNull(0)) ? 0 : reader.GetDecimal(0);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return 0;
        }

        #endregion GetAccountClassBalance

        #region GetRatioClassBalance

        public decimal GetRatioClassBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string ratioClassAbbreviation, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex)
        {
            try
            {
                using (var sqlDataContext = _dataContextFactory())
                {
                    using (var command = sqlDataContext.GetBinConnection(trialBalance).CreateCommand())
                    {
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.CommandText = "USP_TB_Bin_TBLinkSelRatioClassBalanceCurrentPeriod";
                        command.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalance.TrialBalanceIntId);
                        command.Parameters.AddWithValue("@i_iGroupingListIntID", groupingListIntId);
                        command.Parameters.AddWithValue("@i_sAbbreviation", ratioClassAbbreviation);
                        command.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntId", balanceTypePeriodMappingIntId);

                        if (!string.IsNullOrEmpty(fundLinkType))
                        {
                            command.Parameters.AddWithValue("@i_sFundLevel", fundLinkType);
                            command.Parameters.AddWithValue("@i_sfundCharID", fundIndex);
                        }

                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                return (reader.IsDBNull(0)) ? 0 : reader.GetDecimal(0);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return 0;
        }


        /// <summary>
        /// Imported balance of one ratio class. It uses the same arguments as GetRatioClassBalance
        /// and differs only in the stored procedure name.
        /// </summary>
        public decimal GetRatioClassImportedBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string ratioClassAbbreviation, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex)
        {
            try
            {
                using (var sqlDataContext = _dataContextFactory())
                {
                    using (var command = sqlDataContext.GetBinConnection(trialBalance).CreateCommand())
                    {
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.CommandText = "USP_TB_Bin_TBLinkSelByRatioClass";
                        command.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalance.TrialBalanceIntId);
                        command.Parameters.AddWithValue("@i_iGroupingListIntID", groupingListIntId);
                        command.Parameters.AddWithValue("@i_sAbbreviation", ratioClassAbbreviation);
                        command.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntId", balanceTypePeriodMappingIntId);

                        if (!string.IsNullOrEmpty(fundLinkType))
                        {
                            command.Parameters.AddWithValue("@i_sFundLevel", fundLinkType);
                            command.Parameters.AddWithValue("@i_sfundCharID", fundIndex);
                        }

                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Only the first value of the result is used. A decimal that the
                                // procedure returns for a ratio is passed on without rounding.
                                return (reader.IsDBNull(0)) ? 0 : reader.GetDecimal(0);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return 0;
        }

        #endregion GetRatioClassBalance

        #region GetGroupBalance

        /// <summary>
        /// Current-period balance of one group, identified by its first-level index inside the
        /// grouping list. Subgroups are not named here, so which subgroups are included is left to
        /// the procedure.
        /// </summary>
        public decimal GetGroupBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string groupIndex, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex)
        {
            try
            {
                using (var sqlDataContext = _dataContextFactory())
                {
                    using (var command = sqlDataContext.GetBinConnection(trialBalance).CreateCommand())
                    {
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.CommandText = "USP_TB_Bin_TBLinkSelGroupBalanceCurrentPeriod";
                        command.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalance.TrialBalanceIntId);
                        command.Parameters.AddWithValue("@i_iGroupingListIntID", groupingListIntId);
                        // The group is identified by its index string, bound to
                        // @i_sFirstLevelIndex, and not by a numeric id. The subgroup methods send
                        // the same index under the same name, together with a second-level index.
                        command.Parameters.AddWithValue("@i_sFirstLevelIndex", groupIndex);
                        command.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntId", balanceTypePeriodMappingIntId);

                        if (!string.IsNullOrEmpty(fundLinkType))
                        {
                            command.Parameters.AddWithValue("@i_sFundLevel", fundLinkType);
                            command.Parameters.AddWithValue("@i_sfundCharID", fundIndex);
                        }

                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                return (reader.IsDBNull(0)) ? 0 : reader.GetDecimal(0);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return 0;
        }


        /// <summary>
        /// Imported balance of one group. It takes the same inputs as GetGroupBalance, bound to the
        /// same parameter names.
        /// </summary>
        public decimal GetGroupImportedBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string groupIndex, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex)
        {
            try
            {
                using (var sqlDataContext = _dataContextFactory())
                {
                    using (var command = sqlDataContext.GetBinConnection(trialBalance).CreateCommand())
                    {
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.CommandText = "USP_TB_Bin_TBLinkSelByGroup";
                        command.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalance.TrialBalanceIntId);
                        command.Parameters.AddWithValue("@i_iGroupingListIntID", groupingListIntId);
                        command.Parameters.AddWithValue("@i_sFirstLevelIndex", groupIndex);
                        command.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntId", balanceTypePeriodMappingIntId);

                        if (!string.IsNullOrEmpty(fundLinkType))
                        {
                            command.Parameters.AddWithValue("@i_sFundLevel", fundLinkType);
                            command.Parameters.AddWithValue("@i_sfundCharID", fundIndex);
                        }

                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                return (reader.IsDBNull(0)) ? 0 : reader.GetDecimal(0);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return 0;
        }

        #endregion GetGroupBalance

        #region GetSubgroupBalance

        /// <summary>
        /// Current-period balance of one subgroup. It needs both the group index (first level) and
        /// the subgroup index (second level), because the subgroup is looked up under its group.
        /// </summary>
        public decimal GetSubgroupBalance(TrialBalanceDataModel trialBalance, int groupingListIntId,  string groupIndex, string subgroupIndex, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex)
        {
            try
            {
                using (var sqlDataContext = _dataContextFactory())
                {
                    using (var command = sqlDataContext.GetBinConnection(trialBalance).CreateCommand())
                    {
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.CommandText = "USP_TB_Bin_TBLinkSelSubGroupBalanceCurrentPeriod";
                        command.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalance.TrialBalanceIntId);
                        command.Parameters.AddWithValue("@i_iGroupingListIntID", groupingListIntId);
                        command.Parameters.AddWithValue("@i_sFirstLevelIndex", groupIndex);
                        // The subgroup index is always sent, even when null or empty. Unlike the
                        // fund pair, it has no condition that leaves it out.
                        command.Parameters.AddWithValue("@i_sSecondLevelIndex", subgroupIndex);
                        command.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntId", balanceTypePeriodMappingIntId);

                        if (!string.IsNullOrEmpty(fundLinkType))
                        {
                            command.Parameters.AddWithValue("@i_sFundLevel", fundLinkType);
                            command.Parameters.AddWithValue("@i_sfundCharID", fundIndex);
                        }

                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                return (reader.IsDBNull(0)) ? 0 : reader.GetDecimal(0);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return 0;
        }

        /// <summary>
        /// Imported balance of one subgroup, taking the same two-level key and optional fund filter
        /// as GetSubgroupBalance.
        /// </summary>
        public decimal GetSubgroupImportedBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string groupIndex, string subgroupIndex, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex)
        {
            try
            {
                using (var sqlDataContext = _dataContextFactory())
                {
                    using (var command = sqlDataContext.GetBinConnection(trialBalance).CreateCommand())
                    {
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        // This procedure name uses "SelectBy" where the other imported queries use
                        // "SelBy", so a search for one spelling will miss it.
                        command.CommandText = "USP_TB_Bin_TBLinkSelectBySubGroup";
                        command.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalance.TrialBalanceIntId);
                        command.Parameters.AddWithValue("@i_iGroupingListIntID", groupingListIntId);
                        command.Parameters.AddWithValue("@i_sFirstLevelIndex", groupIndex);
                        command.Parameters.AddWithValue("@i_sSecondLevelIndex", subgroupIndex);
                        command.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntId", balanceTypePeriodMappingIntId);

                        if (!string.IsNullOrEmpty(fundLinkType))
                        {
                            command.Parameters.AddWithValue("@i_sFundLevel", fundLinkType);
                            command.Parameters.AddWithValue("@i_sfundCharID", fundIndex);
                        }

                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                return (reader.IsDBNull(0)) ? 0 : reader.GetDecimal(0);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return 0;
        }

        #endregion GetSubgroupBalance

        #region GetAccountBalance

        /// <summary>
        /// Current-period balance of a single account, keyed by its account number string within
        /// the trial balance. No grouping list id is sent, because an account is addressed directly
        /// rather than through a grouping.
        /// </summary>
        public decimal GetAccountBalance(TrialBalanceDataModel trialBalance, string accountIndex, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex)
        {
            try
            {
                using (var sqlDataContext = _dataContextFactory())
                {
                    using (var command = sqlDataContext.GetBinConnection(trialBalance).CreateCommand())
                    {
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.CommandText = "USP_TB_Bin_TBLinkSelAccountBalanceCurrentPeriod";
                        command.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalance.TrialBalanceIntId);
                        // The account number is bound to @i_sAccountCharNo as a string, so any
                        // leading zeros or formatting in accountIndex are kept as typed.
                        command.Parameters.AddWithValue("@i_sAccountCharNo", accountIndex);
                        command.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntId", balanceTypePeriodMappingIntId);

                        if (!string.IsNullOrEmpty(fundLinkType))
                        {
                            command.Parameters.AddWithValue("@i_sFundLevel", fundLinkType);
                            command.Parameters.AddWithValue("@i_sfundCharID", fundIndex);
                        }

                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                return (reader.IsDBNull(0)) ? 0 : reader.GetDecimal(0);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return 0;
        }

        /// <summary>
        /// Imported balance of a single account. It accepts no fund arguments, so unlike every
        /// other method here it cannot be narrowed to a fund. It sends a SQL text batch instead of
        /// naming a procedure.
        /// </summary>
        public decimal GetAccountImportedBalance(TrialBalanceDataModel trialBalance, string accountIndex, int balanceTypePeriodMappingIntId)
        {
            try
            {
                using (var sqlDataContext = _dataContextFactory())
                {
                    using (var command = sqlDataContext.GetBinConnection(trialBalance).CreateCommand())
                    {
                        // CommandType is left at its Text default, so this batch runs as given. It
                        // first resolves the account number to AccountIntID in Account, then reads
                        // TrialBalanceTypeIntID from TB_LocalAdmin.dbo.TrialBalance for the same
                        // trial balance, and finally passes both lookups to
                        // USP_TB_Bin_GetAccountBalanceAmount. Both SELECTs use NOLOCK hints. If no
                        // account matches, @l_iAccountIntID stays NULL and is passed on as NULL.
                        command.CommandText = "\r\nDECLARE @l_iAccountIntID AS INT \r\n\r\nSELECT \r\n    @l_iAccountIntID = AccountIntID \r\nFROM Account  with (NOLOCK)\r\nWHERE \r\n        TrialBalanceIntID = @trialBalanceIntID \r\n    AND AccountCharNo = @accountIndex \r\n\r\nDECLARE @l_iTrialBalanceTypeIntID AS INT \r\n\r\nSELECT \r\n    @l_iTrialBalanceTypeIntID = TrialBalanceTypeIntID \r\nFROM \r\n    TB_LocalAdmin.dbo.TrialBalance  with (NOLOCK) \r\nWHERE \r\n        TrialBalanceIntID =  @trialBalanceIntID \r\n\r\nexec USP_TB_Bin_GetAccountBalanceAmount\r\n    @i_iTrialBalanceIntID               = @trialBalanceIntID,\r\n    @i_iAccountIntID                    = @l_iAccountIntID,\r\n    @i_iBalanceTypePeriodMappingIntId   = @balanceTypePeriodMappingIntId ,\r\n    @i_iTrialBalanceTypeIntID           = @l_iTrialBalanceTypeIntID\r\n";
                        // These three names must match the variables the batch uses
                        // (@trialBalanceIntID, @accountIndex and @balanceTypePeriodMappingIntId).
                        // The two @l_ variables are declared inside the batch and are not bound
                        // from C#.
                        command.Parameters.AddWithValue("@trialBalanceIntID", trialBalance.TrialBalanceIntId);
                        command.Parameters.AddWithValue("@accountIndex", accountIndex);
                        command.Parameters.AddWithValue("@balanceTypePeriodMappingIntId", balanceTypePeriodMappingIntId);

                        // The reader returns the first result set the batch produces. The two
                        // assignment SELECTs return no rows, so that first result set comes from
                        // the executed procedure.
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // As elsewhere, only the first value is taken, and NULL maps to 0.
                                // This covers the case where the procedure returns a NULL amount.
                                return (reader.IsDBNull(0)) ? 0 : reader.GetDecimal(0);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return 0;
        }

        #endregion GetAccountBalance

        #region GetGroupSubgroupNoneBalance

        /// <summary>
        /// Current-period balance of a group in the form that carries no subgroup. Like
        /// GetGroupBalance it takes only the first-level index, but it calls the NoSubGroup
        /// procedure.
        /// </summary>
        public decimal GetGroupSubgroupNoneBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string groupIndex, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex)
        {
            try
            {
                using (var sqlDataContext = _dataContextFactory())
                {
                    using (var command = sqlDataContext.GetBinConnection(trialBalance).CreateCommand())
                    {
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.CommandText = "USP_TB_Bin_TBLinkSelGroupBalanceCurrentPeriodNoSubGroup";
                        command.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalance.TrialBalanceIntId);
                        command.Parameters.AddWithValue("@i_iGroupingListIntID", groupingListIntId);
                        command.Parameters.AddWithValue("@i_sFirstLevelIndex", groupIndex);
                        command.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntId", balanceTypePeriodMappingIntId);

                        // The fund filter follows the same rule as in the other group queries.
                        // Both parameters are sent only when fundLinkType has text.
                        if (!string.IsNullOrEmpty(fundLinkType))
                        {
                            command.Parameters.AddWithValue("@i_sFundLevel", fundLinkType);
                            command.Parameters.AddWithValue("@i_sfundCharID", fundIndex);
                        }

                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                return (reader.IsDBNull(0)) ? 0 : reader.GetDecimal(0);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return 0;
        }

        /// <summary>
        /// Imported balance of a group without a subgroup. It pairs with
        /// GetGroupSubgroupNoneBalance and has identical inputs.
        /// </summary>
        public decimal GetGroupSubgroupNoneImportedBalance(TrialBalanceDataModel trialBalance, int groupingListIntId, string groupIndex, int balanceTypePeriodMappingIntId, string fundLinkType, string fundIndex)
        {
            try
            {
                using (var sqlDataContext = _dataContextFactory())
                {
                    using (var command = sqlDataContext.GetBinConnection(trialBalance).CreateCommand())
                    {
                        command.CommandType = System.Data.CommandType.StoredProcedure;
                        command.CommandText = "USP_TB_Bin_TBLinkSelByGroupNoSubGroup";
                        command.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialBalance.TrialBalanceIntId);
                        command.Parameters.AddWithValue("@i_iGroupingListIntID", groupingListIntId);
                        command.Parameters.AddWithValue("@i_sFirstLevelIndex", groupIndex);
                        command.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntId", balanceTypePeriodMappingIntId);

                        if (!string.IsNullOrEmpty(fundLinkType))
                        {
                            command.Parameters.AddWithValue("@i_sFundLevel", fundLinkType);
                            command.Parameters.AddWithValue("@i_sfundCharID", fundIndex);
                        }

                        // The reader is read at most once. Returning on the first row ends the
                        // method, and the using blocks then dispose the reader, the command and
                        // the context.
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                return (reader.IsDBNull(0)) ? 0 : reader.GetDecimal(0);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                throw;
            }

            // A procedure that returns no result rows ends here and yields 0, the same value as a
            // NULL balance.
            return 0;
        }

        #endregion GetGroupSubgroupNoneBalance
    }
}
