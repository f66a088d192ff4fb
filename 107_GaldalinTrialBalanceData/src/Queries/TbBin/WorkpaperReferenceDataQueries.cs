/*
 * Reads and writes workpaper reference text rows in a trial balance's bin database. Each public
 * method creates its own data context from the factory, takes the bin connection for the model
 * passed in, runs one command and disposes both, so calls share no state and no transaction is
 * opened here. GetAll reads the WorkPaperReferenceText table directly and maps each row through
 * GetWorkpaperReferenceTextDataModel. Add, Update and Delete call stored procedures keyed by the
 * trial balance, account and balance-type-period mapping ids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public class WorkpaperReferenceDataQueries : IWorkpaperReferenceDataQueries
    {
        private readonly Func<ISQLTBDataContext> _dataContextFactory;

        public WorkpaperReferenceDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Returns every row for the model's trial balance id, or an empty list when there are
        /// none. The same model both picks the connection and supplies the filter value.
        /// </summary>
        public List<WorkPaperReferenceTextDataModel> GetAll(TrialBalanceDataModel trialBalance)
        {
            List<WorkPaperReferenceTextDataModel> outData;
            
            using (var context = _dataContextFactory())
            using (SqlCommand command = context.GetBinConnection(trialBalance).CreateCommand())
            {
                outData = new List<WorkPaperReferenceTextDataModel>();
                command.CommandText = @"
SELECT * 
FROM WorkPaperReferenceText  with (NOLOCK)
WHERE TrialBalanceIntId = @1";
                command.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var wpRef = GetWorkpaperReferenceTextDataModel(reader);
                        outData.Add(wpRef);
                    }
                }

            }

            return outData;
        }

        /// <summary>
        /// Note is the only text taken from the model, and it is sent as both the note and the
        /// reference name. The index and screen tip are sent as empty strings and the type as 0, so
        /// those properties on the model are not passed.
        /// </summary>
        public void Add(WorkPaperReferenceTextDataModel wpRef)
        {
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(wpRef).CreateCommand())
            {
                command.CommandText = "USP_TB_BIN_WorkPaperReferenceTextIns";
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@i_iTrialBalanceIntID", wpRef.TrialBalanceIntId);
                command.Parameters.AddWithValue("@i_iAccountIntID", wpRef.AccountIntId);
                command.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntID", wpRef.BalanceTypePeriodMappingIntId);
                command.Parameters.AddWithValue("@i_sNote", wpRef.Note);
                command.Parameters.AddWithValue("@i_sWorkPaperReferenceName", wpRef.Note);
                command.Parameters.AddWithValue("@i_sWorkPaperReferenceIndex", string.Empty);
                command.Parameters.AddWithValue("@i_sScreenTip", string.Empty);
                command.Parameters.AddWithValue("@i_iTypeIntId", 0);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Sends the note and the reference name, both taken from Note, each with a 'T' change
        /// flag. No other text field is passed.
        /// </summary>
        public void Update(WorkPaperReferenceTextDataModel wpRef)
        {
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(wpRef).CreateCommand())
            {
                command.CommandText = "USP_TB_BIN_WorkPaperReferenceTextUpd";
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@i_iTrialBalanceIntID", wpRef.TrialBalanceIntId);
                command.Parameters.AddWithValue("@i_iAccountIntID", wpRef.AccountIntId);
                command.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntID", wpRef.BalanceTypePeriodMappingIntId);
                command.Parameters.AddWithValue("@i_sNote", wpRef.Note);
                command.Parameters.AddWithValue("@i_cNote_ChgFlg", 'T');
                command.Parameters.AddWithValue("@i_sWorkPaperReferenceName", wpRef.Note);
                command.Parameters.AddWithValue("@i_cWorkPaperReferenceName_ChgFlg", 'T');
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The row is identified by the same three ids that key Add and Update, and no text is
        /// sent.
        /// </summary>
        public void Delete(WorkPaperReferenceTextDataModel wpRef)
        {
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(wpRef).CreateCommand())
            {
                command.CommandText = "USP_TB_Bin_WorkPaperReferenceTextDel";
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@i_iTrialBalanceIntID", wpRef.TrialBalanceIntId);
                command.Parameters.AddWithValue("@i_iAccountIntID", wpRef.AccountIntId);
                command.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntID", wpRef.BalanceTypePeriodMappingIntId);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Columns are read by name, so the order of the SELECT * columns does not matter, but
        /// every column listed here must be present in the result.
        /// </summary>
        private WorkPaperReferenceTextDataModel GetWorkpaperReferenceTextDataModel(IDataReader reader)
        {
            var wpRef = new WorkPaperReferenceTextDataModel
            {
                TrialBalanceIntId = reader.GetLong("TrialBalanceIntId"),
                BalanceTypePeriodMappingIntId = reader.GetShort("BalanceTypePeriodMappingIntId"),
                AccountIntId = reader.GetInt("AccountIntId"),
                Note = reader.GetString("Note"),
                WorkPaperReferenceName = reader.GetString("WorkPaperReferenceName"),
                WorkPaperReferenceIndex = reader.GetString("WorkPaperReferenceIndex"),
                ScreenTip = reader.GetString("ScreenTip"),
                TypeIntId = reader.GetShort("TypeIntId"),
                YearEndDt = reader.GetDateTime("YearEndDt"),
                LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm")
            };
            return wpRef;
        }
    }
}
