/*
 * Holds two data model instances as settable properties in one container object.
 */
using Galdalin.Engagement.Data.DataModels.KCAdmin;

namespace Galdalin.Engagement.Data.DataModels.Binder
{
    public class KCBinderDataModels
    {
        public KCBinderDataModel KC_Binder { get; set; }
        public KCBinDataModel KC_Bin { get; set; }
    }
}
