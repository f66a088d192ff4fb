/*
 * A generic list base whose items must implement ILazyEntity; subclasses fix the element type.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.EntityLists
{
	public abstract class LazyEntityList<T> : List<T> where T : ILazyEntity
	{
		protected LazyEntityList()
		{
		}
	}
}
