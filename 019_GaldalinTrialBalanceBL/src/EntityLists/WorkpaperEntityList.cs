/*
 * A concrete list of IWorkpaperEntity items, adding nothing beyond List<T>.
 */
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.EntityLists
{
	public class WorkpaperEntityList : LazyEntityList<IWorkpaperEntity>
	{
		public WorkpaperEntityList() : base()
		{
		}
	}
}
