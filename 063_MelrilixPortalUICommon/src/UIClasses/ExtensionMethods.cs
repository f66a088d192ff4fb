/*
 * Extension helpers that copy a sequence into a new list of a caller-chosen type, optionally
 * running an action on each item, or that run an action over a sequence.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Melrilix.Portal.UI.Common.UIClasses
{
    public static class ExtensionMethods
    {
        public static TList ToCustomList<TItem, TList>(this IEnumerable<TItem> data)
            where TList : IList<TItem>, new()
        {
            var list = new TList();
            // The data is enumerated once in order, and null data throws here.
            foreach (var item in data)
            {
                list.Add(item);
            }
            return list;
        }

        public static TList ToCustomList<TItem, TList>(this IEnumerable<TItem> data, System.Action<TItem> action)
            where TList : IList<TItem>, new()
        {
            var list = new TList();
            foreach (var item in data)
            {
                // The action runs before each Add, so an exception part-way leaves the partly
                // filled list unreturned.
                action(item);
                list.Add(item);
            }
            return list;
        }

        public static BindingList<T> ToBindingList<T>(this IEnumerable<T> data)
        {
            // For example, [3, 1] yields a BindingList holding 3 then 1.
            return data.ToCustomList<T, BindingList<T>>();
        }
        public static void ForEach<T>(this IEnumerable<T> items, System.Action<T> action)
        {
            // This runs eagerly and keeps nothing.
            foreach (var item in items)
            {
                action(item);
            }
        }
    }
}
