// ClientDataModel: a row of the Client table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class ClientDataModel
    {
        public string accams_acctnum { get; set; }
        public DateTime? acquireddate { get; set; }
        public string alternatetaxid { get; set; }
        public string busactivitycode { get; set; }
        public Guid clientguid { get; set; }
        public string clientid { get; set; }
        public Guid createdby { get; set; }
        public DateTime createddate { get; set; }
        public string credithold { get; set; }
        public short dbflag { get; set; }
        public short entitytypeid { get; set; }
        public string fedempid { get; set; }
        public DateTime? fiscalyearend { get; set; }
        public short industrytypeid { get; set; }
        public Guid lastchangedby { get; set; }
        public DateTime lastchangeddate { get; set; }
        public string name { get; set; }
        public string name2 { get; set; }
        public string password { get; set; }
        public string primaryemail { get; set; }
        public string prospect { get; set; }
        public string secondaryemail { get; set; }
        public string sortname { get; set; }
        public Guid staffmanager { get; set; }
        public Guid staffpartner { get; set; }
        public string stateid { get; set; }
        public DateTime? systemmodifieddate { get; set; }
        public DateTime? termdate { get; set; }
        public string url { get; set; }
        public string userid { get; set; }
    }
}
