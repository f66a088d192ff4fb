// StaffPhoneDataModel: a row of the StaffPhone table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class StaffPhoneDataModel
    {
        public short? DBFlag { get; set; }
        public bool defaultflag { get; set; }
        public string extension { get; set; }
        public DateTime? lastchangeddate { get; set; }
        public Guid phoneguid { get; set; }
        public string phonenumber { get; set; }
        public short phonetypeid { get; set; }
        public Guid staffguid { get; set; }
    }
}
