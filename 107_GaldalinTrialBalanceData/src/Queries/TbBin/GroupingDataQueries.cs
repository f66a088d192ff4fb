/*
 * Reads and writes grouping rows for one trial balance in the bin database, using a connection
 * chosen from the model passed to each call. Reads run an inline query and turn each row into a
 * GroupingDataModel. Inserts, updates, deletes and re-sorting go through stored procedures. Add
 * writes the generated key back onto the model it was given, so callers read Id after it returns.
 * ResequenceTaxGrouping copies rows from an Aoptx table into a temp table on the bin connection,
 * then runs a procedure that reads that table, so both steps must share that one connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using Galdalin.CommonLibrary.Data;
using Galdalin.TrialBalance.Data.DataModels.Aoptx;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Helpers;
using Galdalin.TrialBalance.Data.Queries.Aoptx;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public class GroupingDataQueries : IGroupingDataQueries
    {
        /// <summary>
        /// The factory is the only state this class holds. Each method that touches the database
        /// calls it once and disposes the context it returns before leaving.
        /// </summary>
        private readonly Func<ISQLTBDataContext> _dataContextFactory;

        public GroupingDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Returns every grouping of the given list within the given trial balance, matched on
        /// trialBalance.TrialBalanceIntId and groupingList.Id. When no rows match, the result is an
        /// empty list, not null. The connection is chosen from the trial balance, not from the
        /// grouping list.
        /// </summary>
        public List<GroupingDataModel> GetAll(TrialBalanceDataModel trialBalance, GroupingListDataModel groupingList)
        {
            List<GroupingDataModel> result = new List<GroupingDataModel>();

            using (var dataContext = _dataContextFactory())
            using (var cmd = dataContext.GetBinConnection(trialBalance).CreateCommand())
            {
                // NOLOCK lets this read go ahead without waiting on open writes, but it may then
                // see rows that are not committed. Columns are picked by name in
                // ToGroupingDataModel, so their order does not matter, but every column read there
                // must be present in the result.
                cmd.CommandText = @"
select
    *
from
    grouping  with (NOLOCK)
where
        TrialBalanceIntId = @1
        AND GroupingListIntId = @2
";

                // The parameters @1 and @2 bind to the placeholders in the query text by name.
                cmd.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);
                cmd.Parameters.AddWithValue("@2", groupingList.Id);
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        GroupingDataModel groupingData = ToGroupingDataModel(reader);
                        result.Add(groupingData);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Leaves the re-ordering of the model's grouping list to the procedure. Of the model, only
        /// TrialBalanceId and GroupingListId are sent, plus whatever GetBinConnection reads from it
        /// to choose the connection.
        /// </summary>
        public void ResortGroupings(GroupingDataModel model)
        {
            using (var dataContext = _dataContextFactory())
            using (var cmd = dataContext.GetBinConnection(model).CreateCommand())
            {
                // With a single {0}, string.Format returns the procedure name unchanged. Every
                // procedure call in this class uses the same pattern.
                cmd.CommandText = string.Format("{0}", "USP_TB_Bin_ConsolidateResortGrouping");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", model.TrialBalanceId);
                cmd.Parameters.AddWithValue("@i_iGroupingListIntID", model.GroupingListId);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Maps the reader's current row by column name, so the caller must already have advanced
        /// the reader with Read. Column names differ from property names: Flg becomes Flag and
        /// IntId becomes Id, except DoNotModifyFlag, which is spelled out in the column as well.
        /// Only AccountClass, FlipToGrouping, FlipType, RatioClass and VendorType ids are read
        /// through the nullable helpers.
        /// </summary>
        private GroupingDataModel ToGroupingDataModel(SqlDataReader reader)
        {
            return new GroupingDataModel
            {
                AccountClassId = reader.GetNullableInt("AccountClassIntId"),
                CompanyOrFundCode = reader.GetString("CompanyOrFundCode"),
                DisabledFlag = reader.GetString("DisabledFlg"),
                DisplayAsLineItemInFinancialStatementFlag = reader.GetString("DisplayAsLineItemInFinancialStatementFlg"),
                DoNotModifyFlag = reader.GetString("DoNotModifyFlag"),
                FinancialStatementItemFlag = reader.GetString("FinancialStatementItemFlg"),
                FirstLevelIndex = reader.GetString("FirstLevelIndex"),
                FlipToGroupingId = reader.GetNullableInt("FlipToGroupingIntId"),
                FlipTypeId = reader.GetNullableShort("FlipTypeIntId"),
                GroupingIndex = reader.GetString("GroupingIndex"),
                GroupingLevel = reader.GetShort("GroupingLevel"),
                GroupingListId = reader.GetInt("GroupingListIntId"),
                Id = reader.GetInt("GroupingIntId"),
                LastUpdated = reader.GetDateTime("LastUpdatedDtTm"),
                LineNumInTaxReturn = reader.GetInt("LineNumInTaxReturn"),
                MappingTypeId = reader.GetShort("MappingTypeIntId"),
                Name = reader.GetString("Name"),
                OptionCode = reader.GetString("OptionCode"),
                PageNumInTaxReturn = reader.GetInt("PageNumInTaxReturn"),
                PropertyNum = reader.GetInt("PropertyNum"),
                RatioClassId = reader.GetNullableInt("RatioClassIntId"),
                SecondLevelIndex = reader.GetString("SecondLevelIndex"),
                SendDataToTaxFlag = reader.GetString("SendDataToTaxFlg"),
                Sequence = reader.GetInt("Sequence"),
                TaxCodeIsOverrideFlag = reader.GetString("TaxCodeIsOverrideFlg"),
                TaxCodeSupportDetailsFlag = reader.GetString("TaxCodeSupportDetailsFlg"),
                TaxGroup = reader.GetString("TaxGroup"),
                TaxSuffix = reader.GetString("TaxSuffix"),
                TrialBalanceId = reader.GetLong("TrialBalanceIntId"),
                VendorTypeId = reader.GetNullableShort("VendorTypeIntId"),
                WorkpaperReferenceLink = reader.GetString("WorkpaperReferenceLink")
            };
        }

        /// <summary>
        /// Inserts the model through the procedure and stores the new key in model.Id.
        /// CompanyOrFundCode, DisabledFlag, FlipToGroupingId, FlipTypeId, MappingTypeId,
        /// TaxCodeSupportDetailsFlag, TaxGroup, TaxSuffix and LastUpdated are not sent.
        /// </summary>
        public void Add(GroupingDataModel model)
        {
            using (var dataContext = _dataContextFactory())
            using (var cmd = dataContext.GetBinConnection(model).CreateCommand())
            {
                cmd.CommandText = string.Format("{0}", "USP_TB_Bin_GroupingIns");
                cmd.CommandType = CommandType.StoredProcedure;
                // A nullable id without a value is sent as DBNull.Value. ADO.NET does not send a
                // parameter whose value is a C# null, so the procedure would find it missing;
                // DBNull.Value sends SQL NULL instead.
                cmd.Parameters.AddWithValue("@i_iAccountClassIntID", model.AccountClassId.HasValue ? (object)model.AccountClassId.GetValueOrDefault() : DBNull.Value);
                cmd.Parameters.AddWithValue("@i_cDisplayAsLineItemInFinancialStatementFlg", model.DisplayAsLineItemInFinancialStatementFlag);
                cmd.Parameters.AddWithValue("@i_cDoNotModifyFlag", model.DoNotModifyFlag);
                cmd.Parameters.AddWithValue("@i_cFinancialStatementItemFlg", model.FinancialStatementItemFlag);
                cmd.Parameters.AddWithValue("@i_sFirstLevelIndex", model.FirstLevelIndex);
                cmd.Parameters.AddWithValue("@i_sGroupingIndex", model.GroupingIndex);
                cmd.Parameters.AddWithValue("@i_iGroupingListIntID", model.GroupingListId);
                cmd.Parameters.AddWithValue("@i_iGroupingLevel", model.GroupingLevel);
                cmd.Parameters.AddWithValue("@i_iLineNumInTaxReturn", model.LineNumInTaxReturn);
                cmd.Parameters.AddWithValue("@i_sName", model.Name);
                cmd.Parameters.AddWithValue("@i_sOptionCode", model.OptionCode);
                cmd.Parameters.AddWithValue("@i_iPageNumInTaxReturn", model.PageNumInTaxReturn);
                cmd.Parameters.AddWithValue("@i_iPropertyNum", model.PropertyNum);
                cmd.Parameters.AddWithValue("@i_iRatioClassIntID", model.RatioClassId.HasValue ? (object)model.RatioClassId.GetValueOrDefault() : DBNull.Value);
                // SecondLevelIndex is the only string turned into DBNull here, so a null second
                // level is stored as SQL NULL.
                cmd.Parameters.AddWithValue("@i_sSecondLevelIndex", model.SecondLevelIndex ?? (object)DBNull.Value);
                cmd.Parameters.AddWithValue("@i_cSendDataToTaxFlg", model.SendDataToTaxFlag);
                cmd.Parameters.AddWithValue("@i_iSequence", model.Sequence);
                cmd.Parameters.AddWithValue("@i_cTaxCodeIsOverrideFlg", model.TaxCodeIsOverrideFlag);
                cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", model.TrialBalanceId);
                cmd.Parameters.AddWithValue("@i_iVendorTypeIntID", model.VendorTypeId.HasValue ? (object)model.VendorTypeId.GetValueOrDefault() : DBNull.Value);
                cmd.Parameters.AddWithValue("@i_sWorkpaperReferenceLink", model.WorkpaperReferenceLink);
                // The output parameter is built by hand so that its direction and Int32 type can
                // be set. The procedure fills it with the new GroupingIntId.
                var idParam = cmd.CreateParameter();
                idParam.ParameterName = "@o_iGroupingIntID";
                idParam.Direction = ParameterDirection.Output;
                idParam.DbType = DbType.Int32;
                cmd.Parameters.Add(idParam);

                cmd.ExecuteNonQuery();
                // An output value is only available after the command has run. If the procedure
                // leaves it NULL, casting DBNull to int throws InvalidCastException and model.Id
                // is left unchanged.
                model.Id = (int)idParam.Value;
            }
        }

        /// <summary>
        /// Deletes by GroupingIntId within the model's trial balance. Other model fields are not
        /// sent; the model is also used to choose the connection.
        /// </summary>
        public void Delete(GroupingDataModel model)
        {
            using (var dataContext = _dataContextFactory())
            using (var cmd = dataContext.GetBinConnection(model).CreateCommand())
            {
                cmd.CommandText = string.Format("{0}", "USP_TB_Bin_GroupingDel");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@i_iGroupingIntID", model.Id);
                cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", model.TrialBalanceId);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Resets the groupings of a list from an Aoptx table chosen by taxVendorYear, keeping only
        /// the rows whose [Client Type Uid] equals the list's TaxEntityNumber.
        /// </summary>
        public void ResequenceTaxGrouping(GroupingListDataModel groupingList, TaxVendorYearDataModel taxVendorYear)
        {
            using (var dataContext = _dataContextFactory())
            {
                var aoptxTableName = AoptxDataQueries.GetAoptxTableName(taxVendorYear);
                // The # prefix makes a SQL Server local temp table, which is visible only to the
                // session that created it. That is why the one bin connection held here is used
                // for the drop, the bulk copy and the procedure call.
                var tbBinTempTableName = "#" + aoptxTableName;
                var binConnection = dataContext.GetBinConnection(groupingList);

                // The Aoptx context supplies the source connection for the copy. It is disposed as
                // soon as the copy finishes, before the procedure runs.
                using (var aoptxDataContext = AoptxDataContext.Instance)
                {
                    // Example: for table name T and TaxEntityNumber 12, the query is SELECT * FROM
                    // T WHERE [Client Type Uid]=12.
                    var commandText = string.Format("SELECT * FROM {0} WHERE [Client Type Uid]={1}", aoptxTableName, groupingList.TaxEntityNumber);
                    SqlTempTable.DropTempTable(tbBinTempTableName, binConnection);
                    // The temp table's column definitions come from the vendor id through
                    // GetColumnsToInsertForResequenceTaxGrouping. The source query runs on the
                    // Aoptx connection and the target is the bin connection.
                    SqlTempTable.BulkInsertToTempTable(commandText, tbBinTempTableName, GetColumnsToInsertForResequenceTaxGrouping(taxVendorYear.AoptxVendorId), aoptxDataContext.GetConnection(), binConnection);
                }
                
                using (var cmd = binConnection.CreateCommand())
                {
                    cmd.CommandText = string.Format("{0}", "USP_TB_BIN_GroupingUpdSequencefromAOPTX");
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@i_iGroupingListIntID", groupingList.Id);
                    cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", groupingList.TrialBalanceId);
                    // The procedure receives the temp table's name, not its rows, and reads the
                    // table on the same session.
                    cmd.Parameters.AddWithValue("@i_sTempTable", tbBinTempTableName);
                    cmd.ExecuteNonQuery();
                }
            }            
        }

        /// <summary>
        /// Returns temp-table column definitions by Aoptx vendor id. Vendors 1 and 4 differ only in
        /// the width of [MELRILIX Description], 39 characters versus 100. Any other id returns an
        /// empty string.
        /// </summary>
        internal static string GetColumnsToInsertForResequenceTaxGrouping(short aoptxTaxVendor)
        {
            switch (aoptxTaxVendor)
            { 
                case 1:
                    return "[Client Type Uid] INT NULL,[AO Code] VARCHAR(10) NULL,[Tax Code] VARCHAR(10) NULL, QuiklinkTaxCode VARCHAR(6) NULL, [Property Number] INT NULL,[MELRILIX Description] VARCHAR(39)NULL,Type VARCHAR(1) NULL,bDetail BIT NULL, [Balance Or Income] INT NULL, [Record Format] INT NULL,AccClassID INT NULL,GroupType VARCHAR(1), iM3Default INT NULL, Sequence INT NULL, OptionCodeID VARCHAR(10) NULL";
                case 4:
                    return "[Client Type Uid] INT NULL,[AO Code] VARCHAR(10) NULL,[Tax Code] VARCHAR(10) NULL, QuiklinkTaxCode VARCHAR(6) NULL, [Property Number] INT NULL,[MELRILIX Description] VARCHAR(100)NULL,Type VARCHAR(1) NULL,bDetail BIT NULL, [Balance Or Income] INT NULL, [Record Format] INT NULL,AccClassID INT NULL,GroupType VARCHAR(1), iM3Default INT NULL, Sequence INT NULL, OptionCodeID VARCHAR(10) NULL";
                default:
                    return string.Empty;
            }            
        }

        /// <summary>
        /// Updates one grouping identified by TrialBalanceId and Id. Each value parameter that has
        /// a paired _ChgFlg parameter gets that flag set to the constant 'T' on every call.
        /// CompanyOrFundCode, FlipToGroupingId, FlipTypeId and MappingTypeId are not sent.
        /// </summary>
        public void Update(GroupingDataModel model)
        {
            using (var dataContext = _dataContextFactory())
            using (var cmd = dataContext.GetBinConnection(model).CreateCommand())
            {
                cmd.CommandText = string.Format("{0}", "USP_TB_Bin_GroupingUpd");
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", model.TrialBalanceId);
                cmd.Parameters.AddWithValue("@i_iGroupingIntID", model.Id);

                cmd.Parameters.AddWithValue("@i_iGroupingListIntID", model.GroupingListId);
                cmd.Parameters.AddWithValue("@i_cGroupingListIntID_ChgFlg", 'T');
                cmd.Parameters.AddWithValue("@i_sFirstLevelIndex", model.FirstLevelIndex);
                cmd.Parameters.AddWithValue("@i_cFirstLevelIndex_ChgFlg", 'T');
                // A null SecondLevelIndex is sent as SQL NULL. The nullable ids below follow the
                // same HasValue-or-DBNull pattern as Add.
                cmd.Parameters.AddWithValue("@i_sSecondLevelIndex", model.SecondLevelIndex ?? (object) DBNull.Value);
                cmd.Parameters.AddWithValue("@i_cSecondLevelIndex_ChgFlg", 'T');
                cmd.Parameters.AddWithValue("@i_sName", model.Name);
                cmd.Parameters.AddWithValue("@i_cName_ChgFlg", 'T');
                cmd.Parameters.AddWithValue("@i_sGroupingIndex", model.GroupingIndex);
                cmd.Parameters.AddWithValue("@i_cGroupingIndex_ChgFlg", 'T');
                cmd.Parameters.AddWithValue("@i_iGroupingLevel", model.GroupingLevel);
                cmd.Parameters.AddWithValue("@i_cGroupingLevel_ChgFlg", 'T');
                cmd.Parameters.AddWithValue("@i_iSequence", model.Sequence);
                cmd.Parameters.AddWithValue("@i_cSequence_ChgFlg", 'T');
                cmd.Parameters.AddWithValue("@i_iAccountClassIntID", model.AccountClassId.HasValue ? (object)model.AccountClassId.GetValueOrDefault() : DBNull.Value);
                cmd.Parameters.AddWithValue("@i_cAccountClassIntID_ChgFlg", 'T');
                cmd.Parameters.AddWithValue("@i_iRatioClassIntID", model.RatioClassId.HasValue ? (object)model.RatioClassId.GetValueOrDefault() : DBNull.Value);
                cmd.Parameters.AddWithValue("@i_cRatioClassIntID_ChgFlg", 'T');
                // DoNotModifyFlag, FinancialStatementItemFlg and
                // DisplayAsLineItemInFinancialStatementFlg are sent the constant 'T' rather than
                // the model's values, and they have no paired change flag.
                // TaxCodeSupportDetailsFlg and TaxCodeIsOverrideFlg below are handled the same
                // way.
                cmd.Parameters.AddWithValue("@i_cDoNotModifyFlag", 'T');
                cmd.Parameters.AddWithValue("@i_cFinancialStatementItemFlg", 'T');
                cmd.Parameters.AddWithValue("@i_cDisplayAsLineItemInFinancialStatementFlg", 'T');
                cmd.Parameters.AddWithValue("@i_cSendDataToTaxFlg", model.SendDataToTaxFlag);
                cmd.Parameters.AddWithValue("@i_cSendDataToTaxFlg_ChgFlg", 'T');
                cmd.Parameters.AddWithValue("@i_cTaxCodeSupportDetailsFlg", 'T');
                cmd.Parameters.AddWithValue("@i_cTaxCodeIsOverrideFlg", 'T');
                cmd.Parameters.AddWithValue("@i_iPropertyNum", model.PropertyNum);
                cmd.Parameters.AddWithValue("@i_cPropertyNum_ChgFlg", 'T');
                cmd.Parameters.AddWithValue("@i_iPageNumInTaxReturn", model.PageNumInTaxReturn);
                cmd.Parameters.AddWithValue("@i_cPageNumInTaxReturn_ChgFlg", 'T');
                cmd.Parameters.AddWithValue("@i_iLineNumInTaxReturn", model.LineNumInTaxReturn);
                cmd.Parameters.AddWithValue("@i_cLineNumInTaxReturn_ChgFlg", 'T');
                cmd.Parameters.AddWithValue("@i_iVendorTypeIntID", model.VendorTypeId.HasValue ? (object)model.VendorTypeId.GetValueOrDefault() : DBNull.Value);
                cmd.Parameters.AddWithValue("@i_cVendorTypeIntID_ChgFlg", 'T');
                // TaxSuffix, and further down DisabledFlg and TaxGroup, are sent by Update
                // although Add leaves them out.
                cmd.Parameters.AddWithValue("@i_sTaxSuffix", model.TaxSuffix);
                cmd.Parameters.AddWithValue("@i_cTaxSuffix_ChgFlg", 'T');

                cmd.Parameters.AddWithValue("@i_sWorkpaperReferenceLink", model.WorkpaperReferenceLink);
                cmd.Parameters.AddWithValue("@i_cWorkpaperReferenceLink_ChgFlg", 'T');

                cmd.Parameters.AddWithValue("@i_cDisabledFlg", model.DisabledFlag);
                cmd.Parameters.AddWithValue("@i_cDisabledFlg_ChgFlg", 'T');

                cmd.Parameters.AddWithValue("@i_sTaxGroup", model.TaxGroup);
                cmd.Parameters.AddWithValue("@i_cTaxGroup_ChgFlg", 'T');

                cmd.Parameters.AddWithValue("@i_sOptionCode", model.OptionCode);
                cmd.Parameters.AddWithValue("@i_cOptionCode_ChgFlg", 'T');

                cmd.ExecuteNonQuery();
            }
        }
    }
}
