// FirmPhoneDataModel: a row of the FirmPhone table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class FirmPhoneDataModel
    {
        public bool bdefault { get; set; }
        public string extension { get; set; }
        public Guid firmguid { get; set; }
        public DateTime? lastchangeddate { get; set; }
        public Guid lfrguid { get; set; }
        public Guid phoneguid { get; set; }
        public string phonenumber { get; set; }
        public short phonetypeid { get; set; }
    }
}
