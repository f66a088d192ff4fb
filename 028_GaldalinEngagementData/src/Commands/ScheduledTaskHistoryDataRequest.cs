/*
 * Holds the task-history models that ScheduledTaskHistoryDataRequestHandler fills in place; the
 * constructor starts the list empty rather than null.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.Data.Commands
{
    public class ScheduledTaskHistoryDataRequest
    {
        public ScheduledTaskHistoryDataRequest()
        {
            SchTaskHistoryDataModels = new List<SchTaskHistoryDataModel>();
        }

        public List<SchTaskHistoryDataModel> SchTaskHistoryDataModels { get; set; }
    }
}
