/*
 * Runs stored procedures for the trial balance bin. Two methods import tab-delimited engagement
 * files, one for the current period and one for the prior period. The other three fill a request's
 * result list with each source account's balance next to its matching destination account. Each
 * method builds a fresh data context from the factory and opens a command on the bin connection
 * chosen by one trial balance id. The using blocks dispose that command and context even when the
 * procedure throws. No state is kept between calls except the factory.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.TrialBalance.DAL.Model.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.Requests.ImportEngagementTb;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public class ImportEngagementTbQueries : IImportEngagementTbQueries
    {
        /// <summary>
        /// This factory is invoked once per Handle call, so contexts are never shared between calls
        /// or threads through this class.
        /// </summary>
        private readonly Func<ISQLTBDataContext> _dataContextFactory;

        public ImportEngagementTbQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public void Handle(AsciiImportFromEngagementDataRequest request)
        {
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(new TrialBalanceDataModel { TrialBalanceIntId = request.TrialBalanceIntId }).CreateCommand())
            {
                command.CommandText = "USP_TB_Bin_ASCiiImportFromEngagementTB";
                command.CommandType = CommandType.StoredProcedure;

                command.AddWithValue("@i_iTrialBalanceIntID", request.TrialBalanceIntId);
                command.AddWithValue("@i_sFilePath", request.FilePath);
                // The delimiter flag is fixed to "T", so these imports always ask the procedure
                // for tab-delimited parsing.
                command.AddWithValue("@i_cTabDelimiterFlg", "T");
                // Flags are sent as single characters: Append = true sends "T", and Append = false
                // sends "F".
                command.AddWithValue("@i_cAppendFlg", request.Append ? "T" : "F");
                // The procedure returns nothing that is read here. Its only effect is in the
                // database, and any error it raises propagates after the command and context are
                // disposed.
                command.ExecuteNonQuery();
            }            
        }

        /// <summary>
        /// This method matches the current-period import step for step, with the same four
        /// parameters, and differs only in the procedure it calls.
        /// </summary>
        public void Handle(AsciiImportPriorPeriodFromEngagementDataRequest request)
        {
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(new TrialBalanceDataModel { TrialBalanceIntId = request.TrialBalanceIntId }).CreateCommand())
            {
                command.CommandText = "USP_TB_Bin_ASCiiImportFromEngagementPriorPeriodTB";
                command.CommandType = CommandType.StoredProcedure;

                command.AddWithValue("@i_iTrialBalanceIntID", request.TrialBalanceIntId);
                command.AddWithValue("@i_sFilePath", request.FilePath);
                command.AddWithValue("@i_cTabDelimiterFlg", "T");
                command.AddWithValue("@i_cAppendFlg", request.Append ? "T" : "F");
                command.ExecuteNonQuery();
            }
        }

        public void Handle(GetImportTbAccountBalanceInfoMultiDataRequest request)
        {
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(new TrialBalanceDataModel
            {
                TrialBalanceIntId = request.DestinationTrialBalanceIntId
            }).CreateCommand())
            {
                // The list is cleared before the procedure runs. If it then fails, the caller
                // finds an empty list rather than rows left over from an earlier call.
                request.Results.AccountBalanceInfos.Clear();
                command.CommandText = "USP_TB_Bin_GetImportTBAccountBalanceInfoMulti";
                command.CommandType = CommandType.StoredProcedure;

                command.AddWithValue("@i_iSourceTrialBalanceIntID", request.SourceTrialBalanceIntId);
                command.AddWithValue("@i_iDestinationTrialBalanceIntID", request.DestinationTrialBalanceIntId);
                command.AddWithValue("@i_uSourceTrialBalanceGUID", request.SourceTrialBalanceGuid);
                command.AddWithValue("@i_uDestinationTrialBalanceGUID", request.DestinationTrialBalanceGuid);
                command.AddWithValue("@i_sSourceColumns", request.SourceColumn);
                command.AddWithValue("@i_iDestinationColumn", request.DestinationColumnId);
                command.AddWithValue("@i_iDestinationTrialBalanceTypeIntID", request.DestinationTrialBalanceTypeId);
                command.AddWithValue("@i_iSourceTrialBalanceTypeIntID", request.SourceTrialBalanceTypeId);

                using (var reader = command.ExecuteReader())
                {
                    // Exactly one model is appended per result row, in the order the procedure
                    // returns them.
                    while (reader.Read())
                    {
                        // The source id and balance use non-nullable getters, while the
                        // destination id and balance use nullable ones. A source account with no
                        // destination match therefore yields, for example, DestinationAccountId =
                        // null and DestinationBalance = null.
                        var model = new AccountBalanceDifferenceModel
                        {
                            SourceAccountId = reader.GetInt("SrcUID"),
                            SourceAccountCharNo = reader.GetString("SrcAccount"),
                            SourceAccountDescription = reader.GetString("SrcDescription"),
                            SourceBalance = reader.GetDecimal("SrcBalance"),
                            DestinationAccountId = reader.GetNullableInt("UID"),
                            DestinationAccountCharNo = reader.GetString("Account"),
                            DestinationAccountDescription = reader.GetString("Description"),
                            DestinationBalance = reader.GetNullableDecimal("Balance")
                        };

                        request.Results.AccountBalanceInfos.Add(model);
                    }
                }
            }
        }

        /// <summary>
        /// Results are returned through dataRequest.Results rather than a return value, as in the
        /// other lookups. A repeat call replaces the list rather than adding to it.
        /// </summary>
        public void Handle(GetImportTbAccountBalanceInfoDataRequest dataRequest)
        {
            using (var context = _dataContextFactory())
            using (var command =
                context.GetBinConnection(new TrialBalanceDataModel
                {
                    TrialBalanceIntId = dataRequest.DestinationTrialBalanceIntId
                }).CreateCommand())
            {
                // The list is cleared before execution, for the same reason as in the multi-column
                // lookup.
                dataRequest.Results.AccountBalanceInfos.Clear();
                command.CommandText = "USP_TB_Bin_GetImportTBAccountBalanceInfo";
                command.CommandType = CommandType.StoredProcedure;

                command.AddWithValue("@i_iSourceTrialBalanceIntID", dataRequest.SourceTrialBalanceIntId);
                command.AddWithValue("@i_iDestinationTrialBalanceIntID", dataRequest.DestinationTrialBalanceIntId);
                command.AddWithValue("@i_uSourceTrialBalanceGUID", dataRequest.SourceTrialBalanceGuid);
                command.AddWithValue("@i_uDestinationTrialBalanceGUID", dataRequest.DestinationTrialBalanceGuid);
                command.AddWithValue("@i_iSourceColumn", dataRequest.SourceColumnId);
                command.AddWithValue("@i_iDestinationColumn", dataRequest.DestinationColumnId);
                command.AddWithValue("@i_iDestinationTrialBalanceTypeIntID", dataRequest.DestinationTrialBalanceTypeId);
                command.AddWithValue("@i_iSourceTrialBalanceTypeIntID", dataRequest.SourceTrialBalanceTypeId);

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The column mapping is identical to the multi-column lookup, so both
                        // procedures must return the same column names: SrcUID, SrcAccount,
                        // SrcDescription, SrcBalance, UID, Account, Description and Balance.
                        var model = new AccountBalanceDifferenceModel
                        {
                            SourceAccountId = reader.GetInt("SrcUID"),
                            SourceAccountCharNo = reader.GetString("SrcAccount"),
                            SourceAccountDescription = reader.GetString("SrcDescription"),
                            SourceBalance = reader.GetDecimal("SrcBalance"),
                            DestinationAccountId = reader.GetNullableInt("UID"),
                            DestinationAccountCharNo = reader.GetString("Account"),
                            DestinationAccountDescription = reader.GetString("Description"),
                            DestinationBalance = reader.GetNullableDecimal("Balance")
                        };

                        dataRequest.Results.AccountBalanceInfos.Add(model);
                    }
                }
            }
        }

        /// <summary>
        /// Instead of one source column, one destination column and the trial balance type ids,
        /// this lookup sends a start and end column id. The rows it returns therefore span several
        /// columns.
        /// </summary>
        public void Handle(GetImportTbPriorPeriodAccountBalanceInfoDataRequest dataRequest)
        {
            using (var context = _dataContextFactory())
            using (var command =
                context.GetBinConnection(new TrialBalanceDataModel
                {
                    TrialBalanceIntId = dataRequest.DestinationTrialBalanceIntId
                }).CreateCommand())
            {
                // The list is cleared up front so each call returns only this call's rows.
                dataRequest.Results.AccountBalanceInfos.Clear();
                command.CommandText = "USP_TB_Bin_GetImportTBPriorPeriodAccountBalanceInfo";
                command.CommandType = CommandType.StoredProcedure;

                command.AddWithValue("@i_iSourceTrialBalanceIntID", dataRequest.SourceTrialBalanceIntId);
                command.AddWithValue("@i_iDestinationTrialBalanceIntID", dataRequest.DestinationTrialBalanceIntId);
                command.AddWithValue("@i_uSourceTrialBalanceGUID", dataRequest.SourceTrialBalanceGuid);
                command.AddWithValue("@i_uDestinationTrialBalanceGUID", dataRequest.DestinationTrialBalanceGuid);
                command.AddWithValue("@i_iStartColumnID", dataRequest.StartColumnId);
                command.AddWithValue("@i_iEndColumnID", dataRequest.EndColumnId);

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Each row also records its source column, which is required, and a
                        // destination column read from BalanceTypePeriodMappingIntID, which is
                        // nullable. A source balance with no mapped destination period gets
                        // DestinationColumnId = null.
                        var model = new PriorPeriodAccountBalanceDifferenceModel
                        {
                            SourceAccountId = reader.GetInt("SrcUID"),
                            SourceAccountCharNo = reader.GetString("SrcAccount"),
                            SourceAccountDescription = reader.GetString("SrcDescription"),
                            SourceColumnId = reader.GetInt("SrcColumnId"),
                            SourceBalance = reader.GetDecimal("SrcBalance"),
                            DestinationAccountId = reader.GetNullableInt("UID"),
                            DestinationAccountCharNo = reader.GetString("Account"),
                            DestinationAccountDescription = reader.GetString("Description"),
                            DestinationColumnId = reader.GetNullableInt("BalanceTypePeriodMappingIntID"),
                            DestinationBalance = reader.GetNullableDecimal("Balance")
                        };

                        // Rows are stored in the request's result list as
                        // PriorPeriodAccountBalanceDifferenceModel instances in reader order.
                        dataRequest.Results.AccountBalanceInfos.Add(model);
                    }
                }
            }
        }
    }
}
