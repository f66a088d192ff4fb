/*
 * Reads and writes rows of the Period table for one trial balance. Each call opens its own data
 * context from the injected factory and creates a command on the connection that context returns
 * for the given model. GetAll runs a parameterized select filtered by the trial balance's integer
 * id and maps every row into a PeriodDataModel by column name. Insert passes one model's fields to
 * a stored procedure as named parameters. The factory is the only state shared between calls, so
 * the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Data;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using ISQLTBDataContext = Galdalin.TrialBalance.Data.ISQLTBDataContext;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    /// <summary>
    /// Default implementation of Period Data Queries.
    /// </summary>
    public class PeriodDataQueries : IPeriodDataQueries
    {
        /// <summary>
        /// Invoked once per method call, so each query gets a new context that its using block
        /// disposes.
        /// </summary>
        private readonly Func<ISQLTBDataContext> _dataContextFactory;

        /// <summary>
        /// Initializes an instance of <see cref="PeriodDataQueries"/>.
        /// </summary>
        /// <param name="dataContextFactory">Data context factory.</param>
        public PeriodDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Retrieves all Periods in a Trial Balance
        /// </summary>
        /// <param name="trialBalance">Trial Balance on which to operate.</param>
        /// <returns>A list of Periods in the given Trial Balance.</returns>
        /// <exception cref="Exception">A general exception occurred.</exception>
        public List<PeriodDataModel> GetAll(TrialBalanceDataModel trialBalance)
        {
            // Stays empty, not null, when no Period rows match the id.
            var results = new List<PeriodDataModel>();
            // The two using blocks dispose in reverse order: the command first, then the context.
            using (var ctx = _dataContextFactory())
            using (var con = ctx.GetBinConnection(trialBalance).CreateCommand())
            {
                // NOLOCK reads without taking shared locks, so rows that other transactions are
                // still changing can appear in the result.
                con.CommandText = @"
select
    *
from 
    Period  with (NOLOCK)
where
    TrialBalanceIntId = @1";
                // The id is bound as a parameter instead of being concatenated into the SQL text,
                // and AddWithValue infers the SQL type from the value's .NET type.
                con.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);

                using (var reader = con.ExecuteReader())
                    while (reader.Read())
                    {
                        // Columns are read by name, so the column order from select * does not
                        // matter, but each name here must match a column in the Period table.
                        var model = new PeriodDataModel()
                        {
                            TrialBalanceIntId = reader.GetLong("TrialBalanceIntId"),
                            PeriodIntId = reader.GetInt("PeriodIntID"),
                            PeriodTypeIntId = reader.GetShort("PeriodTypeIntID"),
                            PeriodIntNo = reader.GetShort("PeriodIntNo"),
                            BeginDt = reader.GetDateTime("BeginDt"),
                            EndDt = reader.GetDateTime("EndDt"),
                            IntYear = reader.GetShort("IntYear"),
                            PriorYearNo = reader.GetShort("PriorYearNo"),
                            IsCurrentPeriodFlg = reader.GetString("IsCurrentPeriodFlg"),
                            PeriodNoInYear = reader.GetShort("PeriodNoInYear"),
                            IsOpenFlg = reader.GetString("IsOpenFlg"),
                            PriorPeriodNo = reader.GetShort("PriorPeriodNo"),
                            LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm")
                        };

                        results.Add(model);
                    }
            }

            return results;
        }

        /// <summary>
        /// Task to Insert tb.Period
        /// </summary>
        /// <param name="model">A Period model to add.</param> 
        /// <exception cref="Exception">A general exception occurred.</exception>
        public void Insert(PeriodDataModel model)
        {
            using (var ctx = _dataContextFactory())
            using (var con = ctx.GetBinConnection(model).CreateCommand())
            {
                con.CommandText = "USP_TB_Bin_PeriodIns";
                // Without this line, CommandText would be sent as SQL text rather than run as a
                // procedure name.
                con.CommandType = System.Data.CommandType.StoredProcedure;
                // These names must match the procedure's declared parameters; the caller supplies
                // PeriodIntId, and no output value is read back after execution.
                con.Parameters.AddWithValue("@i_iTrialBalanceIntId", model.TrialBalanceIntId);
                con.Parameters.AddWithValue("@i_iPeriodTypeIntID", model.PeriodTypeIntId);
                con.Parameters.AddWithValue("@i_iPeriodIntNo", model.PeriodIntNo);
                con.Parameters.AddWithValue("@i_iPeriodIntID", model.PeriodIntId);
                con.Parameters.AddWithValue("@i_iIntYear", model.IntYear);
                con.Parameters.AddWithValue("@i_iPriorYearNo", model.PriorYearNo);
                con.Parameters.AddWithValue("@i_cIsCurrentPeriodFlg", model.IsCurrentPeriodFlg);
                con.Parameters.AddWithValue("@i_iPeriodNoInYear", model.PeriodNoInYear);
                con.Parameters.AddWithValue("@i_cIsOpenFlg", model.IsOpenFlg);
                con.Parameters.AddWithValue("@i_iPriorPeriodNo", model.PriorPeriodNo);
                // The affected-row count returned by ExecuteNonQuery is discarded, so the caller
                // gets no confirmation beyond the absence of an exception.
                con.ExecuteNonQuery();
            }
        }
    }
}
