/*
 * Loads the latest run history for a scheduled task's subtasks. Handle first checks the server
 * name, then calls GetScheduledTaskHistory. That method puts the Constants.ScheduledTasks entry
 * for the type into the request and sends a history query through the context's request sink. It
 * then copies the rows it reads back onto the matching subtasks, so the request is both the input
 * and the output.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Data.Commands;
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.BL.Features.TaskScheduler
{
    public class ScheduledTaskHistoryRequestHandler : IRequestHandler<ScheduledTaskHistoryRequest>
    {
        private readonly IContext _entityContext;

        public ScheduledTaskHistoryRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as ScheduledTaskHistoryRequest);
        }

        public RequestResult Handle(ScheduledTaskHistoryRequest request)
        {
            if (string.IsNullOrEmpty(request.ServerName))
            {
                throw new ArgumentException("Server name cannot be null or empty.", "ServerName");
            }

            GetScheduledTaskHistory(request);

            return RequestResult.Success;
        }

        public void GetScheduledTaskHistory(ScheduledTaskHistoryRequest request)
        {
            // Whatever ScheduledTask the caller supplied is replaced here, so its subtasks are
            // never used.
            request.ScheduledTask = Constants.ScheduledTasks[request.ScheduledTaskType];

            // The query's only input is one model whose TaskID is the task type cast to int.
            ScheduledTaskHistoryDataRequest dataRequest = new ScheduledTaskHistoryDataRequest
            {
                SchTaskHistoryDataModels = new List<SchTaskHistoryDataModel> { new SchTaskHistoryDataModel { TaskID = (int)request.ScheduledTaskType } }
            };

            _entityContext.DataContext.RequestSink.Handle(dataRequest);

            dataRequest.SchTaskHistoryDataModels.ForEach(model =>
            {
                // Rows are matched on TaskID equal to the subtask id as an int; unmatched rows are
                // skipped, and subtasks without a row keep the default result with RunStatus -1.
                var subTask = request.ScheduledTask.SubTasks.Find(st => (int)st.SubTaskId == model.TaskID);

                if (subTask != null)
                {
                    // StartTime is kept as the UTC value, and ToLocalTime converts it to this
                    // machine's time zone.
                    subTask.Result = new SubTaskHistoryResult
                    {
                        RunStatus = model.Status,
                        ExecutionMessage = model.Message,
                        LastRunDateTimeUTC = model.StartTime,
                        LastRunDateTimeLocal = model.StartTime.ToLocalTime()
                    };
                }
            });
        }
    }
}
