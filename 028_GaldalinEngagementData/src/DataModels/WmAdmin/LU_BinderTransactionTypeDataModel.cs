/*
 * Pairs a short BinderTransactionTypeID with its Name, with no logic.
 */
namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
	public class LU_BinderTransactionTypeDataModel
    {
        public short BinderTransactionTypeID { get; set; }
        public string Name { get; set; }
    }
}
