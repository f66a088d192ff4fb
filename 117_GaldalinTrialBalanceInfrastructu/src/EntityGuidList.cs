/*
 * A typed list of entity identifiers, filled either by converting each string through a factory
 * the caller supplies or by copying an identifier array in order.
 */
using Galdalin.CommonLibrary.Infrastructure;
using System;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.Infrastructure
{
    public class EntityGuidList<T> : List<T> where T : EntityGuid
    {
        public EntityGuidList() : base()
        {

        }

        /// <summary>
        /// A null array leaves the list empty, with a capacity of one.
        /// </summary>
        public EntityGuidList(string[] array, Func<string, T> funcNew) : base((array != null ? array.Length : 1))
        {
            if (array != null)
            {
                foreach (string guid in array) Add(funcNew(guid));
            }
        }

        public EntityGuidList(T[] array) : base((array != null ? array.Length : 1))
        {
            if (array != null)
            {
                foreach (T item in array) Add(item);
            }
        }
    }
}
