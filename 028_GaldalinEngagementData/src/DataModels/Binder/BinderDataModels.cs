/*
 * Holds three binder-related data models in one object so they can be passed together.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.Data.DataModels.Binder
{
    public class BinderDataModels
    {
        public BinderDataModel AdminBinder { get; set; }
        public Bin_BinderDataModel BinBinder { get; set; }
        public BinDataModel Bin { get; set; }
    }
}
