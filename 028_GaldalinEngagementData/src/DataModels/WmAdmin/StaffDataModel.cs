// StaffDataModel: a row of the Staff table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class StaffDataModel
    {
        public string ARMLoginID { get; set; }
        public string ARMPassword { get; set; }
        public Guid? HomeCFRServer { get; set; }
        public string NextGenSSOAccountNo { get; set; }
        public string NextGenSSOLoginID { get; set; }
        public string NextGenSSOPassword { get; set; }
        public string PortalLoginID { get; set; }
        public string PortalPassword { get; set; }
        public bool active { get; set; }
        public string archive { get; set; }
        public bool builtin { get; set; }
        public Guid createdby { get; set; }
        public DateTime createddate { get; set; }
        public short? dbflag { get; set; }
        public short departmentid { get; set; }
        public string firstname { get; set; }
        public string homeemail { get; set; }
        public string jobtitle { get; set; }
        public Guid lastchangedby { get; set; }
        public DateTime lastchangeddate { get; set; }
        public string lastname { get; set; }
        public string login { get; set; }
        public string machinename { get; set; }
        public string middlename { get; set; }
        public string personaltitle { get; set; }
        public string pwd { get; set; }
        public string pwd2 { get; set; }
        public string ssn { get; set; }
        public Guid staffguid { get; set; }
        public string staffinitial { get; set; }
        public short stafftitleid { get; set; }
        public double? version { get; set; }
        public string workemail { get; set; }
    }
}
