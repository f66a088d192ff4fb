/*
 * Each call to Get returns a new TBQuickLinkUpdate instance.
 */
namespace Galdalin.TrialBalance.BL.TBTaxLink
{
	public class TbQuickLinkUpdateFactory : ITbQuickLinkUpdateFactory
	{
		public ITBQuickLinkUpdate Get()
		{
			return new TBQuickLinkUpdate();
		}
	}
}
