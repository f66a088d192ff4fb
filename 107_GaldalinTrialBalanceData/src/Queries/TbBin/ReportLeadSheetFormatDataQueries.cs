/*
 * Reads, deletes and inserts the lead-sheet report format rows of a trial balance. These rows live
 * in that trial balance's Bin database, not in the admin database. Each method creates its own
 * data context from the injected factory and gets a Bin connection from it, passing either the
 * trial balance model or the format model itself. GetAll maps each RptLeadSheetFormat row for one
 * TrialBalanceIntId into a model. Delete and Insert hand the work to stored procedures.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public class ReportLeadSheetFormatDataQueries : IReportLeadSheetFormatDataQueries
    {
        private readonly Func<ISQLTBDataContext> _dataContextFactory;

        public ReportLeadSheetFormatDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public List<RptLeadSheetFormatDataModel> GetAll(TrialBalanceDataModel trialBalance)
        {
            var returnList = new List<RptLeadSheetFormatDataModel>();
            using (var db = _dataContextFactory())
            using (var cmd = db.GetBinConnection(trialBalance).CreateCommand())
            {
                // select * is mapped by column name below, so every name read there must exist in
                // the table.
                cmd.CommandText = @"
select
    *
from 
    RptLeadSheetFormat  with (NOLOCK)
where
    TrialBalanceIntId = @1";

                cmd.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var dataModel = new RptLeadSheetFormatDataModel
                        {
                            TrialBalanceIntId = reader.GetLong("TrialBalanceIntId"),
                            RptLeadSheetFormatGuid = reader.GetGuid("RptLeadSheetFormatGuid"),
                            ColumnId = reader.GetShort("BalanceTypePeriodMappingIntID"),
                            ReferencedMappingIntId = reader.GetNullableShort("RefeencedMappingIntID"),
                            BalanceTypeIntId = reader.GetShort("BalanceTypeIntID"),
                            PriorPeriodNo = reader.GetShort("PriorPeriodNo"),
                            Description = reader.GetString("Description"),
                            Abbreviation = reader.GetString("Abbreviation"),
                            Formula = reader.GetString("Formula"),
                            Sequence = reader.GetInt("Sequence"),
                            DoNotDeleteFlg = reader.GetString("DoNotDeleteFlg"),
                            FormatIntId = reader.GetShort("FormatIntId"),
                            BlockedFlg = reader.GetString("BlockedFlg"),
                            ReportListIntId = reader.GetInt("ReportListIntId"),
                            ShowDetailFlg = reader.GetString("ShowDetailFlg"),
                            LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm"),
                        };
                        returnList.Add(dataModel);
                    }
                }
            }
            return returnList;
        }

        /// <summary>
        /// Only TrialBalanceIntId is sent to the procedure; the row's RptLeadSheetFormatGuid and
        /// other fields are not passed.
        /// </summary>
        public void Delete(RptLeadSheetFormatDataModel dataModel)
        {
            using (var db = _dataContextFactory())
            using (var cmd = db.GetBinConnection(dataModel).CreateCommand())
            {
                cmd.CommandText = "USP_TB_Bin_RPTLeadSheetFormatDel";
                cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", dataModel.TrialBalanceIntId);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
            }
        }

        public void Insert(RptLeadSheetFormatDataModel dataModel)
        {
            using (var db = _dataContextFactory())
            using (var cmd = db.GetBinConnection(dataModel).CreateCommand())
            {
                // Neither RptLeadSheetFormatGuid nor LastUpdatedDtTm is passed; only the
                // parameters below reach the procedure.
                cmd.CommandText = "USP_TB_Bin_RptLeadSheetFormatIns";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", dataModel.TrialBalanceIntId);
                cmd.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntID", dataModel.ColumnId);
                // A nullable value is unwrapped or replaced with DBNull.Value, because a parameter
                // whose value is a plain null is not sent as SQL NULL.
                cmd.Parameters.AddWithValue("@i_iReferencedMappingIntID", dataModel.ReferencedMappingIntId.HasValue ? (object)dataModel.ReferencedMappingIntId.Value : DBNull.Value);
                cmd.Parameters.AddWithValue("@i_iBalanceTypeIntID", dataModel.BalanceTypeIntId);
                cmd.Parameters.AddWithValue("@i_sDescription", dataModel.Description);
                cmd.Parameters.AddWithValue("@i_sAbbreviation", dataModel.Abbreviation);
                cmd.Parameters.AddWithValue("@i_sFormula", dataModel.Formula);
                cmd.Parameters.AddWithValue("@i_iSequence", dataModel.Sequence);
                cmd.Parameters.AddWithValue("@i_cDoNotDeleteFlg", dataModel.DoNotDeleteFlg);
                // Maps 0 to NULL and any other number to itself, so 0 gives NULL and 2 gives 2;
                // the object cast lets both branches of the conditional share one type.
                cmd.Parameters.AddWithValue("@i_iPriorPeriodNo", dataModel.PriorPeriodNo == 0 ? DBNull.Value : (object)dataModel.PriorPeriodNo);
                cmd.Parameters.AddWithValue("@i_iFormatIntID", dataModel.FormatIntId);
                cmd.Parameters.AddWithValue("@i_cBlockedFlg", dataModel.BlockedFlg);
                cmd.Parameters.AddWithValue("@i_iReportListIntID", dataModel.ReportListIntId);
                cmd.Parameters.AddWithValue("@i_cShowDetailFlg", dataModel.ShowDetailFlg);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
