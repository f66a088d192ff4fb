// LFRDataModel: a row of the LFR table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class LFRDataModel
    {
        public bool DefaultLFR { get; set; }
        public string ItemXML { get; set; }
        public DateTime? LastLogOnDate { get; set; }
        public bool ShareLFRFlag { get; set; }
        public short? dbflag { get; set; }
        public bool disabled { get; set; }
        public DateTime? lastchangeddate { get; set; }
        public Guid lfrguid { get; set; }
        public string lfrname { get; set; }
        public string lfrsharepath { get; set; }
        public bool? localflag { get; set; }
        public string location { get; set; }
        public Guid staffguid { get; set; }
        public string title { get; set; }
        public double? version { get; set; }
    }
}
