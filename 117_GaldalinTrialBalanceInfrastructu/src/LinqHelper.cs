/*
 * Lazily splits a sequence into consecutive chunks of the given size, so seven items with size
 * three yield chunks of 3, 3 and 1.
 */
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.TrialBalance.Infrastructure
{
	public class LinqHelper
	{
		public static IEnumerable<IEnumerable<T>> Partition<T>(IEnumerable<T> source, int size)
		{
			List<T> partition = new List<T>(size);
			int count = 0;
			foreach (var item in source)
			{
				partition.Add(item);
				count++;
				if (count % size == 0)
				{
					// Yields a copy because the buffer is cleared and reused next.
					yield return partition.ToList();
					partition.Clear();
					count = 0;
				}
			}
			if (count != 0)
			{
				yield return partition;
			}
		}
	}
}
