// Stands in for Infragistics.Shared (Infragistics4.Shared.v11.2): the keyed sub-object base of grid columns and tree
// nodes, and the collection base their collections count and enumerate through.
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Shared
{
    public abstract class SubObjectBase
    {
        public object Tag { get; set; }
    }

    public abstract class KeyedSubObjectBase : SubObjectBase
    {
        protected KeyedSubObjectBase(string key) { Key = key; }

        public virtual string Key { get; set; }
    }

    public abstract class DisposableObjectCollectionBase : IEnumerable
    {
        protected readonly List<object> List = new List<object>();

        public int Count => List.Count;

        public IEnumerator GetEnumerator() => List.GetEnumerator();
    }

    public abstract class KeyedSubObjectsCollectionBase : DisposableObjectCollectionBase
    {
        public bool Exists(string key) => IndexOf(key) >= 0;

        public int IndexOf(string key) => List.FindIndex(o => o is KeyedSubObjectBase k && k.Key == key);
    }
}
