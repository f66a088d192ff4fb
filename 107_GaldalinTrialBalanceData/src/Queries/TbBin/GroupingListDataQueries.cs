/*
 * Reads, inserts and updates the grouping lists of a trial balance on its bin connection. GetAll
 * selects every GroupingList row for one trial balance and maps it into GroupingListDataModel,
 * whose property names differ from several column names. NewConsolidatedGroupingList and
 * UpdateGroupingList send a model to stored procedures and choose the connection from the model
 * itself, so the model must already carry its trial balance id and grouping list id. Each method
 * creates and disposes its own data context and command, and calls share nothing except the
 * factory.
 */
using System;
using System.Collections.Generic;
using PostSharp.Aspects;
using Infrastructure.Lib.Transaction;
using Galdalin.CommonLibrary.Data;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.DAL;
using Galdalin.TbCommandLibrary.Logging;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using System.Data.SqlClient;
using System.Data;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public class GroupingListDataQueries : IGroupingListDataQueries
    {
        private readonly Func<ISQLTBDataContext> _dataContextFactory;

        public GroupingListDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public List<GroupingListDataModel> GetAll(TrialBalanceDataModel trialBalance)
        {
            var result = new List<GroupingListDataModel>();

            using (var dataContext = _dataContextFactory()) 
            using (var command = dataContext.GetBinConnection(trialBalance).CreateCommand())
            {
                // With NOLOCK and no ORDER BY, rows are read without shared locks and come back in
                // whatever order the server returns them.
                command.CommandText = @"
select 
    *
from 
    GroupingList  with (NOLOCK)
where
    TrialbalanceIntId = @1
";
                command.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var model = new GroupingListDataModel();

                        // Several columns map to differently named properties, for example
                        // CreationIntYear to CreationYear, GroupingListIntId to Id and M3IntStatus
                        // to M3Status. The year, the status and the tax entity number are read as
                        // shorts.
                        model.CreationYear = reader.GetShort("CreationIntYear");
                        // Flag columns stay strings; no conversion to bool is done here.
                        model.DoNotDeleteFlag = reader.GetString("DoNotDeleteFlg");
                        model.Id = reader.GetInt("GroupingListIntId");
                        model.LastUpdated = reader.GetDateTime("LastUpdatedDtTm");
                        model.M3Status = reader.GetShort("M3IntStatus");
                        model.Name = reader.GetString("Name");
                        model.SelectedGroupingListFlag = reader.GetString("SelectedGroupingListFlg");
                        model.Sequence = reader.GetInt("Sequence");
                        model.TaxEntityNumber = reader.GetShort("TaxEntityNumber");
                        model.TrialBalanceId = reader.GetLong("TrialBalanceIntId");
                        // VendorTypeIntId is the only column read here as nullable, and the insert
                        // and update turn a null back into DBNull.
                        model.VendorTypeId = reader.GetNullableShort("VendorTypeIntId");
                        result.Add(model);
                    }
                }
            }

            return result;
        }

        public void NewConsolidatedGroupingList(GroupingListDataModel model)
        {
            using (var dataContext = _dataContextFactory()) 
            using (var command = dataContext.GetBinConnection(model).CreateCommand())
            {
                command.CommandText = "USP_TB_Bin_ConsGroupingListIns";
                // Because the command runs as a stored procedure, each parameter name must match a
                // parameter the procedure declares.
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@i_iTrialBalanceIntId", model.TrialBalanceId);
                command.Parameters.AddWithValue("@i_iGroupingListIntID", model.Id);
                // A parameter whose value is a C# null sends no value at all, so DBNull.Value is
                // passed to send SQL NULL. The cast to object gives both branches of the
                // conditional one type.
                command.Parameters.AddWithValue("@i_iVendorTypeIntID", !model.VendorTypeId.HasValue ? DBNull.Value : (object)model.VendorTypeId);
                command.Parameters.AddWithValue("@i_sName", model.Name);
                command.Parameters.AddWithValue("@i_iTaxEntityNumber", model.TaxEntityNumber);
                command.Parameters.AddWithValue("@i_cSelectedGroupingListFlg", model.SelectedGroupingListFlag);
                command.Parameters.AddWithValue("@i_iSequence", model.Sequence);
                command.Parameters.AddWithValue("@i_iM3IntStatus", model.M3Status);
                command.Parameters.AddWithValue("@i_iCreationIntYear", model.CreationYear);
                var retVal = command.CreateParameter();
                retVal.Direction = ParameterDirection.Output;
                retVal.ParameterName = "o_iGroupingListIntID";
                retVal.DbType = DbType.Int32;
                command.Parameters.Add(retVal);
                
                command.ExecuteNonQuery();
            }
        }

        public void UpdateGroupingList(GroupingListDataModel model)
        {
            using (var dataContext = _dataContextFactory()) 
            using (var command = dataContext.GetBinConnection(model).CreateCommand())
            {
                command.CommandText = "USP_TB_Bin_GroupingListUpd";
                command.CommandType = CommandType.StoredProcedure;
                // TrialBalanceId and Id identify the row to update, and they are the only values
                // sent without a change flag.
                command.Parameters.AddWithValue("@i_iTrialBalanceIntId", model.TrialBalanceId);
                command.Parameters.AddWithValue("@i_iGroupingListIntID", model.Id);
                command.Parameters.AddWithValue("@i_iVendorTypeIntID", !model.VendorTypeId.HasValue ? DBNull.Value : (object)model.VendorTypeId);
                // Every updatable value is paired with a _ChgFlg parameter, and all seven flags
                // get the same constant 'T'. The full model is sent on each call, with every field
                // flagged alike.
                command.Parameters.AddWithValue("@i_cVendorTypeIntID_ChgFlg", 'T');
                command.Parameters.AddWithValue("@i_sName", model.Name);
                command.Parameters.AddWithValue("@i_cName_ChgFlg", 'T');
                command.Parameters.AddWithValue("@i_iTaxEntityNumber", model.TaxEntityNumber);
                command.Parameters.AddWithValue("@i_cTaxEntityNumber_ChgFlg", 'T');
                command.Parameters.AddWithValue("@i_cSelectedGroupingListFlg", model.SelectedGroupingListFlag);
                command.Parameters.AddWithValue("@i_cSelectedGroupingListFlg_ChgFlg", 'T');
                command.Parameters.AddWithValue("@i_iSequence", model.Sequence);
                command.Parameters.AddWithValue("@i_cSequence_ChgFlg", 'T');
                command.Parameters.AddWithValue("@i_iM3IntStatus", model.M3Status);
                command.Parameters.AddWithValue("@i_cM3IntStatus_ChgFlg", 'T');
                command.Parameters.AddWithValue("@i_iCreationIntYear", model.CreationYear);
                command.Parameters.AddWithValue("@i_cCreationIntYear_ChgFlg", 'T');

 
                command.ExecuteNonQuery();
            }
        }

    }
}
