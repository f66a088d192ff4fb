/*
 * Holds a short brand number and a boolean configured state.
 */
namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
	public class BrandDataModel
	{
		public short BrandID
		{
			get;
			set;
		}

		public bool Configured
		{
			get;
			set;
		}
	}
}
