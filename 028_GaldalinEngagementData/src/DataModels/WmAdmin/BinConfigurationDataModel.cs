// BinConfigurationDataModel: a row of the BinConfiguration table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class BinConfigurationDataModel
    {
        public Guid ActiveBin { get; set; }
        public int AlertThreshold { get; set; }
        public DateTime BinCreationStartTime { get; set; }
        public byte BinCreationStatus { get; set; }
        public int BinCreationTimeOut { get; set; }
        public int BinderCreationTimeOut { get; set; }
        public bool DBSizeIsLimited { get; set; }
        public DateTime LastChangedDate { get; set; }
        public DateTime LastReportedDate { get; set; }
        public int MaxBinders { get; set; }
        public int MaxDBSizeInMB { get; set; }
        public int ServerID { get; set; }
        public string ServerName { get; set; }
        public bool SingleBin { get; set; }
        public int WarnThreshold { get; set; }
    }
}
