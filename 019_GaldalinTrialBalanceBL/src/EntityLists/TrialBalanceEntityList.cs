/*
 * A concrete list of ITrialBalanceEntity items, adding nothing beyond List<T>.
 */
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.EntityLists
{
	public class TrialBalanceEntityList : LazyEntityList<ITrialBalanceEntity>
	{
		public TrialBalanceEntityList() : base()
		{
		}
	}
}
