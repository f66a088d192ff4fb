/*
 * Reads and maintains the balance-type period mappings of a trial balance in the bin database,
 * exposing each mapping row as a ColumnDataModel. GetAll selects a trial balance's mappings
 * directly, while the add, update and delete paths each call a stored procedure with the model's
 * fields as parameters. Every method creates its own data context from the factory and gets the
 * bin connection from the model it is given, so calls share no connection or transaction. Add
 * writes the ID generated by its procedure back into the model, whereas AddSubsidiarySourceColumn
 * sends the caller's ID and changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public class ColumnDataQueries : IColumnDataQueries
    {
        private readonly Func<ISQLTBDataContext> _dataContextFactory;

        public ColumnDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Excluded from PostSharp logging. Filters by the trial balance's ID and returns an empty
        /// list when it has no mappings.
        /// </summary>
        [Log(AttributePriority = 2, AttributeExclude = true)]
        public List<ColumnDataModel> GetAll(TrialBalanceDataModel trialBalance)
        {
            var result = new List<ColumnDataModel>();

            using (var context = _dataContextFactory())
            {
                using (SqlCommand command = context.GetBinConnection(trialBalance).CreateCommand())
                {
                    command.CommandText = @"
select
    *
from
    BalanceTypePeriodMapping with (NOLOCK)
where
    TrialBalanceIntId = @1";

                    command.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);
                    using (SqlDataReader rdr = command.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            // Database column names differ from the model's property names:
                            // BalanceTypeIntId maps to BalanceId, BalanceTypePeriodMappingIntId to
                            // Id, PriorPeriodNo to PriorPeriodNumber and ReferencedMappingIntId to
                            // ReferencedId.
                            var model = new ColumnDataModel();
                            model.Abbreviation = rdr.GetString("Abbreviation");
                            model.BalanceId = rdr.GetShort("BalanceTypeIntId");
                            model.Description = rdr.GetString("Description");
                            model.Formula = rdr.GetString("Formula");
                            model.Id = rdr.GetShort("BalanceTypePeriodMappingIntId");
                            model.LastUpdated = rdr.GetDateTime("LastUpdatedDtTm");
                            // These two columns are read through the nullable helper because the
                            // model holds them as nullable values, matching the DBNull handling on
                            // the write paths.
                            model.PriorPeriodNumber = rdr.GetNullableShort("PriorPeriodNo");
                            model.ReferencedId = rdr.GetNullableShort("ReferencedMappingIntId");
                            model.TrialBalanceId = rdr.GetLong("TrialBalanceIntId");
                            result.Add(model);
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Inserts a new mapping and then replaces column.Id with the ID the procedure returns, so
        /// the caller's model can be used for later Update or Delete calls.
        /// </summary>
        [Log(AttributePriority = 2, AttributeExclude = true)]
        public void Add(ColumnDataModel column)
        {
            using (var context = _dataContextFactory())
            {
                using (SqlCommand command = context.GetBinConnection(column).CreateCommand())
                {
                    command.CommandText = "USP_TB_Bin_BalanceTypePeriodMappingIns";
                    command.CommandType = CommandType.StoredProcedure;

                    command.Parameters.AddWithValue("@i_iTrialBalanceIntID", column.TrialBalanceId);
                    // The current Id only seeds the parameter's value and inferred type. Marking
                    // the parameter Output makes the procedure's value readable after execution.
                    command.Parameters.AddWithValue("@o_iBalanceTypePeriodMappingIntID", column.Id);
                    command.Parameters["@o_iBalanceTypePeriodMappingIntID"].Direction = ParameterDirection.Output;
                    // A null nullable boxes to null, and ADO.NET treats a parameter whose Value is
                    // null as not supplied, so DBNull.Value is sent instead. For example, a null
                    // ReferencedId becomes SQL NULL, while 5 is sent as 5.
                    command.Parameters.AddWithValue("@i_iReferencedMappingIntID", (object)column.ReferencedId ?? DBNull.Value);
                    command.Parameters.AddWithValue("@i_iBalanceTypeIntID", column.BalanceId);
                    command.Parameters.AddWithValue("@i_iPriorPeriodNo", (object)column.PriorPeriodNumber ?? DBNull.Value);
                    command.Parameters.AddWithValue("@i_sDescription", column.Description);
                    command.Parameters.AddWithValue("@i_sAbbreviation", column.Abbreviation);
                    command.Parameters.AddWithValue("@i_sFormula", column.Formula);

                    command.ExecuteNonQuery();
                    // The output value is unboxed directly as short, and it can only be read after
                    // ExecuteNonQuery has completed.
                    column.Id = (short)command.Parameters["@o_iBalanceTypePeriodMappingIntID"].Value;
                }
            }
        }

        /// <summary>
        /// Inserts a mapping through a different procedure that takes the caller-supplied Id as an
        /// input rather than generating one, and does not change the model afterwards.
        /// </summary>
        [Log(AttributePriority = 2, AttributeExclude = true)]
        public void AddSubsidiarySourceColumn(ColumnDataModel model)
        {
            using (var context = _dataContextFactory())
            {
                using (SqlCommand command = context.GetBinConnection(model).CreateCommand())
                {
                    command.CommandText = "USP_TB_Bin_BalanceTypePeriodMappingByMaxIDIns";
                    command.CommandType = CommandType.StoredProcedure;

                    command.Parameters.AddWithValue("@i_iTrialBalanceIntID", model.TrialBalanceId);
                    command.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntID", model.Id);
                    command.Parameters.AddWithValue("@i_iReferencedMappingIntID", model.ReferencedId ?? (object)DBNull.Value);
                    command.Parameters.AddWithValue("@i_iBalanceTypeIntID", model.BalanceId);
                    command.Parameters.AddWithValue("@i_iPriorPeriodNo", model.PriorPeriodNumber ?? (object)DBNull.Value);
                    command.Parameters.AddWithValue("@i_sDescription", model.Description);
                    command.Parameters.AddWithValue("@i_sAbbreviation", model.Abbreviation);
                    command.Parameters.AddWithValue("@i_sFormula", model.Formula);

                    command.ExecuteNonQuery();
                }            
            }
        }

        /// <summary>
        /// Sends every field with a change flag of 'T', so each call marks all six editable fields
        /// as changed; this method cannot update only a subset of them.
        /// </summary>
        [Log(AttributePriority = 2, AttributeExclude = true)]
        public void Update(ColumnDataModel column)
        {
            using (var context = _dataContextFactory())
            {
                using (SqlCommand command = context.GetBinConnection(column).CreateCommand())
                {
                    command.CommandText = "USP_TB_Bin_BalanceTypePeriodMappingUpd";
                    command.CommandType = CommandType.StoredProcedure;

                    command.Parameters.AddWithValue("@i_iTrialBalanceIntID", column.TrialBalanceId);
                    command.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntID", column.Id);
                    command.Parameters.AddWithValue("@i_iReferencedMappingIntID", (object)column.ReferencedId ?? DBNull.Value);
                    command.Parameters.AddWithValue("@i_cReferencedMappingIntID_ChgFlg", 'T');
                    command.Parameters.AddWithValue("@i_iBalanceTypeIntID", column.BalanceId);
                    command.Parameters.AddWithValue("@i_cBalanceTypeIntID_ChgFlg", 'T');
                    command.Parameters.AddWithValue("@i_iPriorPeriodNo", (object)column.PriorPeriodNumber ?? DBNull.Value);
                    command.Parameters.AddWithValue("@i_cPriorPeriodNo_ChgFlg", 'T');
                    command.Parameters.AddWithValue("@i_sDescription", column.Description);
                    command.Parameters.AddWithValue("@i_cDescription_ChgFlg", 'T');
                    command.Parameters.AddWithValue("@i_sAbbreviation", column.Abbreviation);
                    command.Parameters.AddWithValue("@i_cAbbreviation_ChgFlg", 'T');
                    command.Parameters.AddWithValue("@i_sFormula", column.Formula);
                    command.Parameters.AddWithValue("@i_cFormula_ChgFlg", 'T');

                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Identifies the row to remove by the pair of trial balance ID and mapping Id; no other
        /// fields are sent.
        /// </summary>
        [Log(AttributePriority = 2, AttributeExclude = true)]
        public void Delete(ColumnDataModel column)
        {
            using (var context = _dataContextFactory())
            {
                using (SqlCommand command = context.GetBinConnection(column).CreateCommand())
                {
                    command.CommandText = "USP_TB_Bin_BalanceTypePeriodMappingDel";
                    command.CommandType = CommandType.StoredProcedure;

                    command.Parameters.AddWithValue("@i_iTrialBalanceIntID", column.TrialBalanceId);
                    command.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntID", column.Id);

                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Uses the consolidation delete procedure and passes the model's Id as the column ID. It
        /// allows 60 seconds instead of the SqlCommand default of 30 before timing out.
        /// </summary>
        [Log(AttributePriority = 2, AttributeExclude = true)]
        public void DeleteSubsidiarySourceColumn(ColumnDataModel model)
        {
            using (var context = _dataContextFactory())
            {
                using (SqlCommand command = context.GetBinConnection(model).CreateCommand())
                {
                    command.CommandText = "USP_TB_Bin_ConsBalanceTypePeriodMappingDel";
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandTimeout = 60;

                    command.Parameters.AddWithValue("@i_iTrialBalanceIntID", model.TrialBalanceId);
                    command.Parameters.AddWithValue("@i_iColumnIntID", model.Id);

                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
