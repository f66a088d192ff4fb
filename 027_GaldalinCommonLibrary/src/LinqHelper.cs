using System.Collections.Generic;
using System.Linq;
using PostSharp.Patterns.Diagnostics;
using Galdalin.Patterns.Exceptions;
using Galdalin.Patterns.Exceptions.Logging;

namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// Splits any sequence into consecutive batches of at most size items, keeping the source
    /// order.
    /// </summary>
    public class LinqHelper
    {
        /// <summary>
        /// Partitions an IEnumerable into a collextion of IEnumerables with a maximum size
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="size"></param>
        /// <returns>IEnumerable<IEnumerable<T>></returns>
        /// <example>
        /// var testSet = new[] { 3, 9, 4, 6, 1, 2, 7, 8, 5, 0 };
        /// 
        /// var result = Partition(testSet, 3);
        /// 
        /// Assert.AreEqual(4, result.Count());
        /// Assert.AreEqual(3, result.First().Count());
        /// Assert.AreEqual(3, result.Skip(1).First().Count());
        /// Assert.AreEqual(3, result.Skip(2).First().Count());
        /// Assert.AreEqual(1, result.Skip(3).First().Count());
        /// </example>
        public static IEnumerable<IEnumerable<T>> Partition<T>(IEnumerable<T> source, int size)
        {
            // One buffer is reused for every batch; full batches are yielded as copies, so
            // clearing the buffer does not empty a batch already handed out.
            var partition = new List<T>(size);
            var counter = 0;

            foreach (var item in source)
            {
                partition.Add(item);
                counter++;

                // Size must be positive; zero makes the modulo throw DivideByZeroException on the
                // first item, and an empty source yields no batches.
                if (counter % size == 0)
                {
                    yield return partition.ToList();
                    partition.Clear();
                    counter = 0;
                }
            }

            // The trailing short batch is the buffer itself, not a copy, which is safe only
            // because nothing writes to it afterwards. For example, 10 items with size 3 give
            // batches of 3, 3, 3 and 1.
            if (counter != 0) yield return partition;
        }
    }
}
