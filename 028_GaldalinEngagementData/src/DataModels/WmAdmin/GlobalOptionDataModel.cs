// GlobalOptionDataModel: a row of the GlobalOption table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class GlobalOptionDataModel
    {
        public string OptionValue { get; set; }
        public string XMLData { get; set; }
        public short? dbflag { get; set; }
        public bool? enableflag { get; set; }
        public DateTime? lastchangeddate { get; set; }
        public int optionid { get; set; }
    }
}
