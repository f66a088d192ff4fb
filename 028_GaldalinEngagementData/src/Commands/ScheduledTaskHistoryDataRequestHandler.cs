/*
 * Fills caller-supplied task-history models with each task's latest run. The handler runs
 * USP_Admin_SchTaskHistorySelLastRuns and copies Status, Message and StartTime from each returned
 * row onto the model with the same TaskID. The only return value is Completed, and the result is
 * the mutated list inside the request. Callers must therefore create the models, with their
 * TaskIDs set, before calling Handle.
 */
using System;
using System.Linq;
using System.Data;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.Data.Commands
{
    public class ScheduledTaskHistoryDataRequestHandler : IRequestHandler<ScheduledTaskHistoryDataRequest>
    {
        public ScheduledTaskHistoryDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as ScheduledTaskHistoryDataRequest);
        }

        public RequestResult Handle(ScheduledTaskHistoryDataRequest request)
        {
            // A null or empty list is rejected up front, since no row could be matched to it.
            if(request.SchTaskHistoryDataModels == null || !request.SchTaskHistoryDataModels.Any())
            {
                throw new ArgumentException("Scheduled task history data models cannot be null or empty.", nameof(request.SchTaskHistoryDataModels));
            }

            var result = RequestResult.Completed;
            GetScheduledTaskHistory(request);
            return result;
        }

        public void GetScheduledTaskHistory(ScheduledTaskHistoryDataRequest request)
        {
            using (new FunctionTimer())
            {
                try
                {
                    using (var context = _dataContextFactory())
                    {
                        var connection = context.GetAdminConnection();
                        using (var cmd = new System.Data.SqlClient.SqlCommand("", connection))
                        {
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = $"EXEC USP_Admin_SchTaskHistorySelLastRuns";

                            var sqlReader = cmd.ExecuteReader();
                            while (sqlReader.Read())
                            {
                                // Rows whose TaskID matches no model are skipped, and if two rows
                                // share a TaskID, the later one wins. The row's TaskID is
                                // converted again for every model compared.
                                var schHistory = request.SchTaskHistoryDataModels.FirstOrDefault(s => s.TaskID == Convert.ToInt32(sqlReader["TaskID"]));
                                if (schHistory != null)
                                {
                                    schHistory.Status = Convert.ToInt32(sqlReader["Status"]);
                                    // A database null Message becomes an empty string here, while
                                    // a null Status or StartTime makes the Convert call throw.
                                    schHistory.Message = sqlReader["Message"].ToString();
                                    schHistory.StartTime = Convert.ToDateTime(sqlReader["StartTime"]);
                                }
                            }
                            sqlReader.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception is traced and then rethrown with throw; so the caller still
                    // receives it with its original stack trace.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        private readonly Func<ISqlDataContext> _dataContextFactory;
    }
}
