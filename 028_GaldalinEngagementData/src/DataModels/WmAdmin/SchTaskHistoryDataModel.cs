// SchTaskHistoryDataModel: a row of the SchTaskHistory table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class SchTaskHistoryDataModel
    {
        public int TaskID { get; set; }
        public int Status { get; set; }
        public string Message { get; set; }
        public DateTime StartTime { get; set; }
    }
}
