/*
 * Rebuilds indexes and updates statistics on every knowledge coach bin database listed in the
 * admin database. The typed Handle fetches the database names and opens a connection to each.
 * Unless Force is set, it asks that database when it was last reindexed and skips it if fewer than
 * DaysBetweenReindexing whole days have passed. Databases that are due run the rebuild procedure
 * and then the statistics procedure.
 */
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using PostSharp.Patterns.Diagnostics;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Galdalin.Engagement.Data.Commands.KnowledgeCoach
{
    internal class ReindexKnowledgeCoachBinDatabasesRequestHandler : IRequestHandler<ReindexKnowledgeCoachBinDatabasesRequest>
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public ReindexKnowledgeCoachBinDatabasesRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        [Log(AttributeExclude = true)]
        public RequestResult Handle(object request)
        {
            return Handle(request as ReindexKnowledgeCoachBinDatabasesRequest);
        }

        public RequestResult Handle(ReindexKnowledgeCoachBinDatabasesRequest request)
        {
            using (var dataContext = _dataContextFactory())
            {
                // The names are read through a separate data context inside GetKcBinDatabaseNames
                // before the loop starts.
                foreach (var dbName in GetKcBinDatabaseNames())
                {
                    var connection = dataContext.GetBinConnection(dbName);
                    // With Force set, the short-circuit skips the last-update query entirely.
                    if (!request.Force && !IsTimeToReindex(connection, request))
                    {
                        continue;
                    }

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.CommandText = "USP_KC_Bin_RebuildIndexes";
                        command.ExecuteNonQuery();
                    }

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.CommandText = "USPU_KC_Bin_UpdateStatistics";
                        command.ExecuteNonQuery();
                    }
                }
                return RequestResult.Completed;
            }
        }

        public List<string> GetKcBinDatabaseNames()
        {
            var list = new List<string>();

            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetKcAdminConnection();
                // NOLOCK reads the list without taking shared locks, so rows from uncommitted
                // transactions may appear.
                using (var command = new SqlCommand("SELECT DatabaseName FROM bin  WITH (NOLOCK)", connection))
                using (var readerDr = command.ExecuteReader())
                {
                    while (readerDr.Read())
                    {
                        {
                            list.Add(readerDr.GetString("DatabaseName"));
                        }
                    }
                }
                return list;
            }
        }

        private bool IsTimeToReindex(SqlConnection binConnection, ReindexKnowledgeCoachBinDatabasesRequest request)
        {
            using (var command = binConnection.CreateCommand())
            {
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "USP_KC_Bin_LastIndexStatsUpdateTime";

                // The parameter is output-only and receives the last rebuild time set by the
                // procedure.
                var outputParameter = command.Parameters.Add("@i_LastIndexRebuildDate", SqlDbType.DateTime);
                outputParameter.Direction = ParameterDirection.Output;

                command.ExecuteNonQuery();

                // Days counts whole days only: a rebuild 6 days 23 hours ago gives 6, which is not
                // due when DaysBetweenReindexing is 7, while a value of 0 makes any past rebuild
                // due.
                var timeSpan = DateTime.UtcNow.Subtract((DateTime)outputParameter.Value);
                var dayCountDiff = timeSpan.Days;
                return dayCountDiff >= request.DaysBetweenReindexing;
            }
        }
    }

    /// <summary>
    /// Carries the reindex interval in whole days and the Force flag that bypasses the interval
    /// check.
    /// </summary>
    public class ReindexKnowledgeCoachBinDatabasesRequest
    {
        public int DaysBetweenReindexing { get; set; }
        public bool Force { get; set; }
    }
}
