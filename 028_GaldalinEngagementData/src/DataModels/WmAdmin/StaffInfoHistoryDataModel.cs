// StaffInfoHistoryDataModel: a row of the StaffInfoHistory table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class StaffInfoHistoryDataModel
    {
        public short? DBFlag { get; set; }
        public DateTime? EndDate { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public Guid StaffGuid { get; set; }
        public Guid StaffInfoGUID { get; set; }
        public string StaffInitial { get; set; }
        public DateTime StartDate { get; set; }
    }
}
