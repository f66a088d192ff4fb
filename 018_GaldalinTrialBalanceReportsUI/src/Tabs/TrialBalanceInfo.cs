/*
 * Plain data for one trial balance: string GUIDs and a document ID, a numeric Tbid and a short
 * type ID, plus its name, index and full name.
 */
using Galdalin.TrialBalance.Reports.Engine.Data;

namespace Galdalin.TrialBalance.Reports.UI.Tabs
{
    class TrialBalanceInfo
    {
        public string TrialBalanceGuid { get; set; }
        public string EETBGuid { get; set; }
        public string DocumentId { get; set; }
        public string Name { get; set; }
        public string Indx { get; set; }
        public long Tbid { get; set; }
        public short TbTypeid { get; set; }
        public string Full_Name { get; set; }
    }
}
