// KCBinDataModel: a row of the KCBin table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.KCAdmin
{
    public class KCBinDataModel
    {
        public int BinIntID { get; set; }
        public string BinName { get; set; }
        public string DataBaseName { get; set; }
        public int DataBaseSize { get; set; }
        public char IsFullFlg { get; set; }
    }
}
