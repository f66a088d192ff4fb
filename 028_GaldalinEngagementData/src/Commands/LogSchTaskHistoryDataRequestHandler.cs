/*
 * Writes one scheduled-task history row. The handler traces the request, opens a data context from
 * the injected factory, and inserts the request's six values into SchTaskhistory with a
 * parameterized text command. Both Handle overloads lead to the typed one, which does the insert
 * before returning Completed.
 */
using System;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.Data.Commands
{
    public class LogSchTaskHistoryDataRequestHandler : IRequestHandler<LogSchTaskHistoryDataRequest>
    {
        /// <summary>
        /// The factory is called once per insert, so each call gets its own context, which is
        /// disposed when the insert ends.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public LogSchTaskHistoryDataRequestHandler(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public RequestResult Handle(object request)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            // The as cast yields null for a request of another type, so that case ends in the
            // typed overload's ArgumentNullException rather than an InvalidCastException.
            return Handle(request as LogSchTaskHistoryDataRequest);
        }

        public RequestResult Handle(LogSchTaskHistoryDataRequest dataRequest)
        {
            if (dataRequest == null)
                throw new ArgumentNullException("dataRequest");

            // Completed is returned only if the insert finishes; any database exception propagates
            // out of Handle instead.
            var result = RequestResult.Completed;
            InsertSchTaskHistory(dataRequest);
            return result;
        }

        private void InsertSchTaskHistory(LogSchTaskHistoryDataRequest dataRequest)
        {
            GaldalinTrace.WriteLine(3u, dataRequest.ToString());
            using (var context = _dataContextFactory())
            {
                var connection = context.GetAdminConnection();
                if (connection == null)
                    throw new Exception("unable to acquire db connection");

                // The request's values are bound as parameters and are never concatenated into
                // this text.
                const string commandText =
	            @"
	            INSERT INTO SchTaskhistory (
			             TaskID			    ,Status			,Message
    		            ,StartTime			,EndTime			,State
	            )
                 VALUES (
			             @TaskID			,@Status			,@Message
	    	            ,@StartTime			,@EndTime			,@State
                )";

                using (var cmd = new System.Data.SqlClient.SqlCommand(commandText, connection))
                {
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.AddWithValue("@TaskID", dataRequest.TaskId);
                    cmd.AddWithValue("@Status", dataRequest.Status);
                    cmd.AddWithValue("@Message", dataRequest.Message);
                    cmd.AddWithValue("@StartTime", dataRequest.StartTime);
                    cmd.AddWithValue("@EndTime", dataRequest.EndTime);
                    cmd.AddWithValue("@State", dataRequest.State);

                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
