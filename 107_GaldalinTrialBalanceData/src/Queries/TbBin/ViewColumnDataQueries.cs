/*
 * Loads and maintains the column rows attached to one view of a trial balance. Each method creates
 * its own data context from the injected factory, gets the connection tied to the passed model and
 * disposes both when done, so calls share no connection or transaction. Reads use a parameterized
 * select keyed by trial balance and view id. Inserts, updates and deletes go through stored
 * procedures keyed by the trial balance, view and balance type period mapping ids. The collection
 * overload of Add only repeats the single-row insert.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Data;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using System;
using System.Collections.Generic;
using System.Data;
using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Model;
using Galdalin.Common.TraceHelpers.Logging;
using Galdalin.Common.TraceHelpers;
using Galdalin.Common.UpgradeHelpers.VB6;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public class ViewColumnDataQueries : IViewColumnDataQueries
    {
        /// <summary>
        /// Invoked once per method call and disposed at the end of that call, so the factory must
        /// return a new context each time.
        /// </summary>
        private readonly Func<ISQLTBDataContext> _dataContextFactory;

        public ViewColumnDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            this._dataContextFactory = dataContextFactory;
        }

        public List<ViewColumnDataModel> GetAll(TbviewDataModel tbview)
        {
            // Comes back empty rather than null when the view has no columns.
            var result = new List<ViewColumnDataModel>();

            using (var dataContext = this._dataContextFactory())
            using (var cmd = dataContext.GetBinConnection(tbview).CreateCommand())
            {
                // Both ids must match, so rows of a view with the same id under another trial
                // balance are excluded; NOLOCK lets the read skip shared locks and may return
                // uncommitted rows.
                cmd.CommandText =
@"
SELECT
    *
FROM
    ViewColumns  with (NOLOCK)
WHERE
    TrialBalanceIntId = @1
AND ViewIntId = @2";
                cmd.Parameters.AddWithValue("@1", tbview.TrialBalanceIntId);
                cmd.Parameters.AddWithValue("@2", tbview.TbviewIntId);

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The BalanceTypePeriodMappingIntId column becomes ColumnId and ViewIntId
                        // becomes TbviewIntId; the write methods send ColumnId back under the
                        // mapping id parameter.
                        var model = new ViewColumnDataModel
                        {
                            ColumnId = reader.GetShort("BalanceTypePeriodMappingIntId"),
                            LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm"),
                            Sequence = reader.GetShort("Sequence"),
                            TrialBalanceIntId = reader.GetLong("TrialBalanceIntId"),
                            TbviewIntId = reader.GetShort("ViewIntId")
                        };

                        result.Add(model);
                    }
                }

            }

            return result;
        }

        public void Add(ViewColumnDataModel viewColumn)
        {
            using (var dataContext = this._dataContextFactory())
            using (var cmd = dataContext.GetBinConnection(viewColumn).CreateCommand())
            {
                // Sends the three ids and Sequence; the model's LastUpdatedDtTm is not passed.
                cmd.CommandText = "USP_TB_Bin_ViewColumnsIns";
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", viewColumn.TrialBalanceIntId);
                cmd.Parameters.AddWithValue("@i_iViewIntID", viewColumn.TbviewIntId);
                cmd.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntID", viewColumn.ColumnId);
                cmd.Parameters.AddWithValue("@i_iSequence", viewColumn.Sequence);


                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts one row at a time through the single-row Add, each with its own context and
        /// command. An empty sequence does nothing. No transaction is opened here, so if one insert
        /// throws, the loop stops after the earlier inserts have already executed and the later
        /// rows are never sent.
        /// </summary>
        public void Add(IEnumerable<ViewColumnDataModel> viewColumns)
        {

            foreach (var viewColumn in viewColumns)
            {
                Add(viewColumn);
            }
        }

        public void Update(ViewColumnDataModel viewColumn)
        {
            using (var dataContext = this._dataContextFactory())
            using (var cmd = dataContext.GetBinConnection(viewColumn).CreateCommand())
            {
                // Sends the same four parameters as the single-row Add, to a different procedure.
                cmd.CommandText = "USP_TB_Bin_ViewColumnsUpd";
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", viewColumn.TrialBalanceIntId);
                cmd.Parameters.AddWithValue("@i_iViewIntID", viewColumn.TbviewIntId);
                cmd.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntID", viewColumn.ColumnId);
                cmd.Parameters.AddWithValue("@i_iSequence", viewColumn.Sequence);

                cmd.ExecuteNonQuery();
            }
        }

        public void Delete(ViewColumnDataModel viewColumn)
        {
            using (var dataContext = this._dataContextFactory())
            using (var cmd = dataContext.GetBinConnection(viewColumn).CreateCommand())
            {
                // Identifies the row by trial balance, view and mapping id only; Sequence is not
                // sent.
                cmd.CommandText = "USP_TB_Bin_ViewColumnsDel";
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", viewColumn.TrialBalanceIntId);
                cmd.Parameters.AddWithValue("@i_iViewIntID", viewColumn.TbviewIntId);
                cmd.Parameters.AddWithValue("@i_iBalanceTypePeriodMappingIntID", viewColumn.ColumnId);

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes the ViewColumns for the given view.
        /// </summary>
        public void DeleteViewColumns(ConsolidatedSubsidiaryViewColumnsDeleteDataRequest dataRequest)
        {
            // The request carries only ids, so a temporary trial balance model holding just
            // TrialBalanceIntId is built to obtain the connection.
            using (var dataContext = this._dataContextFactory())
            using (var cmd = dataContext.GetBinConnection(new TrialBalance.Data.DataModels.TbAdmin.TrialBalanceDataModel { TrialBalanceIntId = dataRequest.TrialBalanceId }).CreateCommand())
            {
                cmd.CommandText = "USP_TB_Bin_ConsViewColumnsDel";
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", dataRequest.TrialBalanceId);
                // Unlike Delete, no mapping id is passed, so the procedure is given only the trial
                // balance and view to act on.
                cmd.Parameters.AddWithValue("@i_iViewIntID", dataRequest.ViewId);

                cmd.ExecuteNonQuery();
            }
        }
    }
}
