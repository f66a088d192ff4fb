// CFRServerDataModel: a row of the CFRServer table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class CFRServerDataModel
    {
        public string DCDReportPath { get; set; }
        public string Description { get; set; }
        public string ServerName { get; set; }
        public short? dbflag { get; set; }
        public DateTime? lastchangeddate { get; set; }
        public DateTime? lastsyncdate { get; set; }
        public bool? localflag { get; set; }
        public bool? mainflag { get; set; }
        public DateTime? mainflaglastchangeddate { get; set; }
        public bool? offline { get; set; }
        public Guid serverguid { get; set; }
        public string title { get; set; }
    }
}
