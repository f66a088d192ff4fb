// Binder_Staff_AssignedDataModel: a row of the Binder_Staff_Assigned table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class Binder_Staff_AssignedDataModel
    {
        public Guid Bid { get; set; }
        public Guid StaffGuid { get; set; }
        public int dbflag { get; set; }
        public DateTime lastchangeddate { get; set; }
    }
}
