using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.DataModels.TbBin.TempTables;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Aspects;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    [ExceptionLogger]
    [EntryLogger]
    public class ConsolidationDataQueries : IConsolidationDataQueries
    {
        private const int CommandTimeout = 300;
        private readonly Func<ISQLTBDataContext> _dataContextFactory;

        public ConsolidationDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public List<ConsolidationDataModel> GetAll(TrialBalanceDataModel trialBalance)
        {
            var models = new List<ConsolidationDataModel>();
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(trialBalance).CreateCommand())
            {
                command.CommandTimeout = CommandTimeout;
                command.CommandText = @"
select
    *
from
    consolidation with (NOLOCK)
where
    TrialBalanceIntId = @1";
                command.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var model = new ConsolidationDataModel
                        {
                            ConsolidatedColumnId = reader.GetShort("ConsolidateBalanceTypePeriodMappingIntID"),
                            TrialBalanceIntId = reader.GetLong("TrialBalanceIntID"),
                            ConsolidationLevel = reader.GetShort("ConsolidationLevel"),
                            LastUpdated = reader.GetDateTime("LastUpdatedDtTm"),
                            NumberOfPriorPeriodsToImport = reader.GetShort("NoOfPriorPeriodToImport"),
                            RoundToNearestDigit = reader.GetShort("RoundToNearestDigit"),
                            Sequence = reader.GetShort("Sequence"),
                            SubsidiaryColumnId = reader.GetShort("SubsidiaryBalanceTypePeriodMappingIntID"),
                            SubsidiaryDocGuid = reader.GetGuid("SubsidiaryDocGuid"),
                            SubsidiaryGroupingListIntId = reader.GetInt("SubsidiaryGroupingListIntID"),
                            UseNameInThisTrialBalanceFlg = reader.GetString("UseNameInThisTrialBalanceFlg"),
                        };
                        models.Add(model);
                    }
                }
            }

            return models;
        }

        public void DeleteSubsidiaries(ConsolidationDataModel model)
        {
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(model).CreateCommand())
            {
                command.CommandTimeout = CommandTimeout;
                command.CommandText = "USP_TB_Bin_ConsolidationDel";
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@i_iTrialBalanceIntID", model.TrialBalanceIntId);
                command.ExecuteNonQuery();
            }
        }

        public void ProcessSubsidiaryPriorPeriodsAndColumns(
            ConsolidatedSubsidiaryProcessPriorPeriodsAndColumnsDataRequest request)
        {
            using (var context = _dataContextFactory())
            {
                var trialBalance = new TrialBalanceDataModel
                {
                    TrialBalanceIntId = request.ConsolidatedTrialBalanceId,
                };
                using (var command = context.GetBinConnection(trialBalance).CreateCommand())
                {
                    command.CommandTimeout = CommandTimeout;
                    command.CommandText = "USP_TB_Bin_ProcessPPColumnsTable";
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@i_iTrialBalanceIntID", request.ConsolidatedTrialBalanceId);
                    command.Parameters.AddWithValue("@i_iSubTrialBalanceIntId", request.SubsidiaryTrialBalanceId);
                    command.Parameters.AddWithValue("@i_ibalanceTypeIntID", request.SubsidiaryColumnBalanceId);
                    command.Parameters.AddWithValue("@i_sBinName", request.SubsidiaryBinName);
                    command.Parameters.AddWithValue("@i_iCurrentColumn", request.ConsolidatedColumnId);
                    command.Parameters.AddWithValue("@i_sAbbrev", request.SubsidiaryAbbreviation);
                    command.ExecuteNonQuery();
                }
            }
        }

        public void InsertSubsidiary(ConsolidationDataModel model)
        {
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(model).CreateCommand())
            {
                command.CommandTimeout = CommandTimeout;
                command.CommandText = "USP_TB_Bin_ConsolidationIns";
                command.CommandType = CommandType.StoredProcedure;
                command.AddWithValue("@i_iTrialBalanceIntID", model.TrialBalanceIntId);
                command.AddWithValue("@i_uSubsidiaryDocGuid", model.SubsidiaryDocGuid);
                command.AddWithValue("@i_iSubsidiaryBalanceTypePeriodMappingIntID", model.SubsidiaryColumnId);
                command.AddWithValue("@i_iSubsidiaryGroupingListIntID", model.SubsidiaryGroupingListIntId);
                command.AddWithValue("@i_iConsolidateBalanceTypePeriodMappingIntID", model.ConsolidatedColumnId);
                command.AddWithValue("@i_iConsolidationLevel", model.ConsolidationLevel);
                command.AddWithValue("@i_cUseNameInThisTrialBalanceFlg", model.UseNameInThisTrialBalanceFlg);
                command.AddWithValue("@i_iNoOfPriorPeriodToImport", model.NumberOfPriorPeriodsToImport);
                command.AddWithValue("@i_iSequence", model.Sequence);
                command.AddWithValue("@i_iRoundToNearestDigit", model.RoundToNearestDigit);
                command.ExecuteNonQuery();
            }
        }

        public void DeleteSubsidiary(ConsolidationDataModel model)
        {
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(model).CreateCommand())
            {
                command.CommandTimeout = CommandTimeout;
                command.CommandText = "USP_TB_Bin_ConsolidationBySubGUIDDel";
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@i_iTrialBalanceIntID", model.TrialBalanceIntId);
                command.Parameters.AddWithValue("@i_uSubsidiaryDocGuid", model.SubsidiaryDocGuid);
                command.ExecuteNonQuery();
            }
        }

        public void SetupAccountDeltaTempTables(ConsolidatedAccountDeltaCreateTempTablesDataRequest dataRequest)
        {
            var createTableStatement = string.Format(
                @"
DECLARE @BinVar varbinary(128)
Declare @Number bigint
Set @Number = {0}
SET @BinVar = CONVERT(varbinary(128), @Number)
SET CONTEXT_INFO @BinVar                  
Create Table #ConsolidatedBalance_delta (
    AccountCharNo       varchar(256)    DEFAULT ('') NOT NULL
);
Create Table #ConsolidatedGroupingAccount_deleted (
    AccountIntId int NOT NULL ,
    AccountCharNo       varchar(256)    DEFAULT ('') NOT NULL , 
    [GroupingIntID] [int] NOT NULL, 
    [Name] [varchar](256) DEFAULT ('') NOT NULL, 
    [GroupingListIntID] [int] NOT NULL, 
    [FirstLevelIndex] [varchar](32) NOT NULL,
    [SecondLevelIndex] [varchar](32) NULL, 
    [LineNumInTaxReturn] [int] NOT NULL
);
Create Table #ConsolidatedGroupingAccount_insert (AccountIntId int NOT NULL ,
    AccountCharNo       varchar(256)    DEFAULT ('') NOT NULL , 
    [GroupingIntID] [int] NOT NULL, 
    [Name] [varchar](256) DEFAULT ('') NOT NULL, 
    [GroupingListIntID] [int] NOT NULL, 
    [FirstLevelIndex] [varchar](32) NOT NULL,
    [SecondLevelIndex] [varchar](32) NULL, 
    [LineNumInTaxReturn] [int] NOT NULL
);
Create Table #ConsolidatedGroupingAccount_PriortoConsolidation (
    AccountIntId int NOT NULL ,
    AccountCharNo       varchar(256)    DEFAULT ('') NOT NULL , 
    [GroupingIntID] [int] NOT NULL, 
    [Name] [varchar](256) DEFAULT ('') NOT NULL, 
    [GroupingListIntID] [int] NOT NULL, 
    [FirstLevelIndex] [varchar](32) NOT NULL,
    [SecondLevelIndex] [varchar](32) NULL, 
    [LineNumInTaxReturn] [int] NOT NULL
);", dataRequest.TrialBalanceId);
            using (var context = _dataContextFactory())
            {
                var trialBalance = new TrialBalanceDataModel { TrialBalanceIntId = dataRequest.TrialBalanceId, };
                using (var command = context.GetBinConnection(trialBalance).CreateCommand())
                {
                    command.CommandTimeout = CommandTimeout;
                    command.CommandText = createTableStatement;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                }
            }
        }

        public void DropAccountDeltaTempTables(ConsolidatedAccountDeltaDropTempTablesDataRequest dataRequest)
        {
            using (var context = _dataContextFactory())
            {
                var trialBalance = new TrialBalanceDataModel { TrialBalanceIntId = dataRequest.TrialBalanceId, };
                using (var command = context.GetBinConnection(trialBalance).CreateCommand())
                {
                    command.CommandTimeout = CommandTimeout;
                    command.CommandText =
                        @"
IF EXISTS ( SELECT * FROM TEMPDB.SYS.OBJECTS WHERE OBJECT_ID = OBJECT_ID('tempdb..#ConsolidatedBalance_delta')) 
BEGIN 
    DROP TABLE #ConsolidatedBalance_delta 
END 
IF EXISTS ( SELECT * FROM TEMPDB.SYS.OBJECTS WHERE OBJECT_ID = OBJECT_ID('tempdb..#ConsolidatedGroupingAccount_deleted')) 
BEGIN 
    DROP TABLE #ConsolidatedGroupingAccount_deleted 
END 
IF EXISTS ( SELECT * FROM TEMPDB.SYS.OBJECTS WHERE OBJECT_ID = OBJECT_ID('tempdb..#ConsolidatedGroupingAccount_insert')) 
BEGIN 
    DROP TABLE #ConsolidatedGroupingAccount_insert 
END 
IF EXISTS ( SELECT * FROM TEMPDB.SYS.OBJECTS WHERE OBJECT_ID = OBJECT_ID('tempdb..#ConsolidatedGroupingAccount_PriortoConsolidation')) 
BEGIN 
    DROP TABLE #ConsolidatedGroupingAccount_PriortoConsolidation 
END ";
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                }
            }
        }
        
        public void GetDynaLinkUpdatedAndInsertedTempGroupings(
            ConsolidatedGetUpdatedAndInsertedTempGroupingsDataRequest dataRequest)
        {
            var models = new List<TempConsolidatedGroupingInsertDeleteUnionDataModel>();
            using (var context = _dataContextFactory())
            {
                var trialBalance = new TrialBalanceDataModel { TrialBalanceIntId = dataRequest.TrialBalanceId, };
                using (var command = context.GetBinConnection(trialBalance).CreateCommand())
                {
                    command.CommandTimeout = CommandTimeout;
                    command.CommandText = @"
Select 
    Distinct GroupingIntID,
    GroupingListIntID,
    FirstLevelIndex as RootID1,
    SecondLevelIndex as RootID2, 
    Name,
    LineNumInTaxReturn AS TaxLine 
From 
    #ConsolidatedGroupingAccount_deleted 
UNION
Select 
    Distinct GroupingIntID,
    GroupingListIntID,
    FirstLevelIndex as RootID1,
    SecondLevelIndex as RootID2, 
    Name,
    LineNumInTaxReturn AS TaxLine 
from 
    #ConsolidatedGroupingAccount_insert ";
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var model = new TempConsolidatedGroupingInsertDeleteUnionDataModel
                            {
                                GroupingIntId = reader.GetInt("GroupingIntID"),
                                GroupingListIntId = reader.GetInt("GroupingListIntID"),
                                FirstLevelIndex = reader.GetString("RootID1"),
                                SecondLevelIndex = reader.GetString("RootID2"),
                                Name = reader.GetString("Name"),
                                LineNumInTaxReturn = reader.GetInt("TaxLine"),
                            };
                            models.Add(model);
                        }

                        dataRequest.Results.Unions = models;
                    }
                }
            }
        }

        public void PreconsolAndConsulDelete(
            ConsolidatedPreconsolAndConsolDeleteOnePriorPeriodDataRequest dataRequest)
        {
            using (var context = _dataContextFactory())
            {
                var trialBalance = new TrialBalanceDataModel { TrialBalanceIntId = dataRequest.TrialBalanceId, };
                using (var command = context.GetBinConnection(trialBalance).CreateCommand())
                {
                    command.CommandTimeout = CommandTimeout;
                    command.CommandText = "USP_TB_Bin_PreConAndConsDel";
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@i_iTrialBalanceIntID", dataRequest.TrialBalanceId);
                    command.Parameters.AddWithValue(
                        "@i_iFirstBalanceTypePeriodMappingIntID",
                        dataRequest.PreconsolidatedColumnId);
                    command.Parameters.AddWithValue(
                        "@i_iSecondBalanceTypePeriodMappingIntID",
                        dataRequest.ConsolidatatedColumnId);
                    command.ExecuteNonQuery();
                }
            }
        }

        public void PreconsolAndConsulRangeDelete(
            ConsolidatedPreconsolAndConsulRangeDeleteDataRequest dataRequest)
        {
            using (var context = _dataContextFactory())
            {
                var trialBalance = new TrialBalanceDataModel { TrialBalanceIntId = dataRequest.TrialBalanceId, };
                using (var command = context.GetBinConnection(trialBalance).CreateCommand())
                {
                    command.CommandTimeout = CommandTimeout;
                    command.CommandText = "USP_TB_Bin_PreConAndConsRangeDel";
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@i_iTrialBalanceIntID", dataRequest.TrialBalanceId);
                    command.Parameters.AddWithValue(
                        "@i_iStartBalanceTypePeriodMappingIntID",
                        dataRequest.StartColumnId);
                    command.Parameters.AddWithValue(
                        "@i_iEndBalanceTypePeriodMappingIntID",
                        dataRequest.EndColumnId);
                    command.ExecuteNonQuery();
                }
            }
        }

        public void ConsolidateCalculateBalance(ConsolidatedCalculateBalanceDataRequest dataRequest)
        {
            using (var context = _dataContextFactory())
            {
                var trialBalance = new TrialBalanceDataModel { TrialBalanceIntId = dataRequest.TrialBalanceId, };
                using (var command = context.GetBinConnection(trialBalance).CreateCommand())
                {
                    command.CommandTimeout = CommandTimeout;
                    command.CommandText = "USP_TB_Bin_ConsolidateCalculateBalance";
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@i_iTrialBalanceIntID", dataRequest.TrialBalanceId);
                    command.Parameters.AddWithValue("@i_iNumPriorPeriod", dataRequest.NumberOfPriorPeriods);
                    command.ExecuteNonQuery();
                }
            }
        }

        public void GetDynaLinkTempBalanceDeltas(ConsolidatedDynaLinkGetBalanceDeltaDataRequest dataRequest)
        {
            dataRequest.Results.Deltas = new List<TempConsolidatedBalanceDeltaDataModel>();
            using (var context = _dataContextFactory())
            {
                var trialBalance = new TrialBalanceDataModel { TrialBalanceIntId = dataRequest.TrialBalanceId, };
                using (var command = context.GetBinConnection(trialBalance).CreateCommand())
                {
                    command.CommandTimeout = CommandTimeout;
                    command.CommandText = @" 
Select 
    AccountCharNo 
from 
    #ConsolidatedBalance_delta ";
                    command.CommandType = CommandType.Text;
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var model = new TempConsolidatedBalanceDeltaDataModel
                            {
                                AccountCharNo = reader.GetString("AccountCharNo"),
                            };
                            dataRequest.Results.Deltas.Add(model);
                        }
                    }
                }
            }
        }

        public void CalculateRoundAccountBalance(ConsolidatedCalculateRoundingAccountBalanceDataRequest dataRequest)
        {
            using (var context = _dataContextFactory())
            {
                var trialBalance = new TrialBalanceDataModel { TrialBalanceIntId = dataRequest.TrialBalanceId, };
                var roundingDigit = RoundingDigitDesiredBySP(dataRequest.RoundingDigit);
                using (var command = context.GetBinConnection(trialBalance).CreateCommand())
                {
                    command.CommandTimeout = CommandTimeout;
                    command.CommandText = "USP_TB_Bin_ConsCalculateRoundingAccountBalance";
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@i_iTrialBalanceIntID", dataRequest.TrialBalanceId);
                    command.Parameters.AddWithValue("@i_iRoundingDigit", roundingDigit);
                    command.Parameters.AddWithValue("@i_iAccountIntID", dataRequest.AccountId);
                    command.Parameters.AddWithValue("@i_iNumberOfPriorPeriod", dataRequest.NumberOfPriorPeriods);
                    command.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntID", dataRequest.ColumnId);
                    command.ExecuteNonQuery();
                }
            }
        }

        //Calculate Rounding Balance Of Sub Account
        public void CalculateSubsidiaryAccountBalance(
            ConsolidatedCalculateSubsidiaryAccountBalanceDataRequest dataRequest)
        {
            using (var context = _dataContextFactory())
            {
                var trialBalance = new TrialBalanceDataModel { TrialBalanceIntId = dataRequest.TrialBalanceId, };
                var roundingDigit = RoundingDigitDesiredBySP(dataRequest.RoundingDigit);
                using (var command = context.GetBinConnection(trialBalance).CreateCommand())
                {
                    command.CommandTimeout = CommandTimeout;
                    command.CommandText = "USP_TB_Bin_ConsCalculateSubRoundingAccountBalance";
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@i_iTrialBalanceIntID", dataRequest.TrialBalanceId);
                    command.Parameters.AddWithValue("@i_iRoundingDigit", roundingDigit);
                    command.Parameters.AddWithValue("@i_iAccountIntID", dataRequest.AccountId);
                    command.Parameters.AddWithValue("@i_iNumberOfPriorPeriod", dataRequest.NumberOfPriorPeriods);
                    command.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntID", dataRequest.ColumnId);
                    command.ExecuteNonQuery();
                }
            }
        }

        //Delete Consolidate Balance.
        public void DeleteSubsidiaryBalances(TrialBalanceDataModel model)
        {
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(model).CreateCommand())
            {
                command.CommandTimeout = CommandTimeout;
                command.CommandText = "USP_TB_Bin_ConsBalanceDel";
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@i_iTrialBalanceIntID", model.TrialBalanceIntId);
                command.ExecuteNonQuery();
            }
        }

        public void SetCurrentColumnBalanceToZero(ColumnDataModel model)
        {
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(model).CreateCommand())
            {
                command.CommandTimeout = CommandTimeout;
                command.CommandText = "USP_TB_Bin_BalanceDelByPeriodAndBalanceType";
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@i_iTrialBalanceIntID", model.TrialBalanceId);
                command.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntId", model.Id);
                command.ExecuteNonQuery();
            }
        }

        public void DropConsolidationTempTables(ConsolidatedConsolidateDataRequest request)
        {
            using (var context = _dataContextFactory())
            {
                var trialBalance = new TrialBalanceDataModel { TrialBalanceIntId = request.ConsolidatedTrialBalanceId, };
                using (var command = context.GetBinConnection(trialBalance).CreateCommand())
                {
                    command.CommandTimeout = CommandTimeout;
                    command.CommandText =
                        @"
IF EXISTS ( SELECT * FROM TEMPDB.SYS.OBJECTS WHERE OBJECT_ID = OBJECT_ID('tempdb..#AccountType')) 
    BEGIN 
        DROP TABLE #AccountType 
    END 
IF EXISTS ( SELECT * FROM TEMPDB.SYS.OBJECTS WHERE OBJECT_ID = OBJECT_ID('tempdb..#AccountClass')) 
    BEGIN 
        DROP TABLE #AccountClass 
    END 
IF EXISTS ( SELECT * FROM TEMPDB.SYS.OBJECTS WHERE OBJECT_ID = OBJECT_ID('tempdb..#Grouping')) 
    BEGIN 
        DROP TABLE #Grouping 
    END 
IF EXISTS ( SELECT * FROM TEMPDB.SYS.OBJECTS WHERE OBJECT_ID = OBJECT_ID('tempdb..#RatioClass')) 
    BEGIN 
        DROP TABLE #RatioClass 
    END ";
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                }
            }
        }

        public void CreateConsolidationTempTables(ConsolidatedConsolidateDataRequest request)
        {
            var createTablesStatement = string.Format(
                @"
select * into #Grouping from [{0}]..grouping with (NOLOCK) where 1 = 2 
select * into #AccountType from [{0}]..AccountType with (NOLOCK) where 1 = 2 
select * into #AccountClass from [{0}]..AccountClass with (NOLOCK) where 1 = 2 
select * into #RatioClass from [{0}]..RatioClass with (NOLOCK) where 1 = 2 
ALTER TABLE #Grouping ADD NewGroupingIntID INT NULL DEFAULT 0",
                request.SubsidiaryBinDatabaseName?.Replace("]", "]]"));
            using (var context = _dataContextFactory())
            {
                var trialBalance = new TrialBalanceDataModel { TrialBalanceIntId = request.ConsolidatedTrialBalanceId, };
                using (var command = context.GetBinConnection(trialBalance).CreateCommand())
                {
                    command.CommandTimeout = CommandTimeout;
                    command.CommandText = createTablesStatement;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                }
            }
        }

        public void AddDataToConsolidationTempTables(ConsolidatedConsolidateDataRequest request)
        {
            var populateTableStatement = string.Format(
                @"
insert into #Grouping 
    select 
        *, 0 AS  NewGroupingIntID 
    from [{0}]..grouping  with (NOLOCK)
    where 
            TrialBalanceIntID = @subsidiaryTrialBalanceId 
        AND GroupingListIntID = @subsidiaryGroupingListId 
insert into #AccountType 
    select 
        * 
    from [{0}]..AccountType  with (NOLOCK)
    where TrialBalanceIntID = @subsidiaryTrialBalanceId 
insert into #AccountClass 
    select 
        * 
    from [{0}]..AccountClass  with (NOLOCK)
    where TrialBalanceIntID = @subsidiaryTrialBalanceId 
insert into #RatioClass 
    select 
        * 
    from [{0}]..RatioClass  with (NOLOCK)
    where TrialBalanceIntID = @subsidiaryTrialBalanceId",
                request.SubsidiaryBinDatabaseName?.Replace("]", "]]"));
            using (var context = _dataContextFactory())
            {
                var trialBalance = new TrialBalanceDataModel { TrialBalanceIntId = request.ConsolidatedTrialBalanceId, };
                using (var command = context.GetBinConnection(trialBalance).CreateCommand())
                {
                    command.CommandTimeout = CommandTimeout;
                    command.CommandText = populateTableStatement;
                    command.CommandType = CommandType.Text;
                    command.Parameters.AddWithValue(
                        "@subsidiaryTrialBalanceId",
                        request.SubsidiaryTrialBalanceId);
                    command.Parameters.AddWithValue("@subsidiaryGroupingListId", request.SubsidiaryGroupingListId);
                    command.ExecuteNonQuery();
                }
            }
        }

        public void SynchronizeClasses(ConsolidatedConsolidateDataRequest request)
        {
            using (var context = _dataContextFactory())
            {
                var trialBalance = new TrialBalanceDataModel { TrialBalanceIntId = request.ConsolidatedTrialBalanceId, };
                using (var command = context.GetBinConnection(trialBalance).CreateCommand())
                {
                    command.CommandTimeout = CommandTimeout;
                    command.CommandText = "USP_TB_Bin_SyncClasses";
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue(
                        "@i_iTargetTrialBalanceIntID",
                        trialBalance.TrialBalanceIntId);
                    command.ExecuteNonQuery();
                }
            }
        }

        public void Consolidate(ConsolidatedConsolidateDataRequest request)
        {
            var isOverride = request.SubsidiaryIsOverride ? "T" : "F";
            var isM3Eligible = request.SubsidiaryGroupingListIsM3Eligible ? "T" : "F";
            var isReconsolidate = request.IsReconsolidate ? "T" : "F";
            using (var context = _dataContextFactory())
            {
                var trialBalance = new TrialBalanceDataModel { TrialBalanceIntId = request.ConsolidatedTrialBalanceId, };
                using (var command = context.GetBinConnection(trialBalance).CreateCommand())
                {
                    command.CommandTimeout = CommandTimeout;
                    command.CommandText = "USP_TB_Bin_ConsolidateImportSubsidiaryTB";
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue(
                        "@i_iConsolidateTrialBalanceIntID",
                        request.ConsolidatedTrialBalanceId);
                    command.Parameters.AddWithValue(
                        "@i_iSubsidiaryTrialBalanceIntID",
                        request.SubsidiaryTrialBalanceId);
                    command.Parameters.AddWithValue(
                        "@i_iSubsidiaryTBDBName",
                        request.SubsidiaryBinDatabaseName);
                    command.Parameters.AddWithValue(
                        "@i_iSubsidiaryBalanceTypeIntIDInSourceTB",
                        request.SubsidiaryColumnId);
                    command.Parameters.AddWithValue(
                        "@i_iSubsidiaryMappingIntIDInConsolidateTB",
                        request.ConsolidatedColumnId);
                    command.Parameters.AddWithValue(
                        "@i_iMaxPriorPeriodNo",
                        request.NumberOfPriorPeriods);
                    command.Parameters.AddWithValue(
                        "@i_iConsolidateGroupingListIntID",
                        request.ConsolidatedGroupingListId);
                    command.Parameters.AddWithValue(
                        "@i_iSubsidiaryGroupingListIntID",
                        request.SubsidiaryGroupingListId);
                    command.Parameters.AddWithValue("@i_cOverwriteTB", isOverride);
                    command.Parameters.AddWithValue("@i_iConsolidationBasedOnOption", request.ImportLevel);
                    command.Parameters.AddWithValue(
                        "@i_iBookedBalanceMappingIntIDInSourceTB",
                        request.BookedBalanceMappingIntIdInSourceTb);
                    command.Parameters.AddWithValue("@i_cImportBookedBalanceFlg", isM3Eligible);
                    command.Parameters.AddWithValue("@i_cIsReconsolidationFlg", isReconsolidate);
                    command.ExecuteNonQuery();
                }
            }
        }

        private short RoundingDigitDesiredBySP(short roundingDigit)
        {
            switch (roundingDigit)
            {
                case (short)TrialBalanceShared.RoundingDigit.Digits1:
                    return 0;
                case (short)TrialBalanceShared.RoundingDigit.Digits100:
                    return 1;
                case (short)TrialBalanceShared.RoundingDigit.Digits10000:
                    return 10;
                case (short)TrialBalanceShared.RoundingDigit.Digits1000000:
                    return 100;
                case (short)TrialBalanceShared.RoundingDigit.Digits100000000:
                    return 1000;
                default:
                    return 0;
            }
        }
    }
}
