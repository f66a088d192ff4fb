// Stands in for more of the Scripting Runtime's Dictionary (scrrun.dll), as 103's legacy reports use it: the Item
// property (reading a missing key adds it with an empty value, writing replaces or adds, as the runtime does),
// Remove (fails where the key is missing) and the by-reference forms of the type library's Exists, Add and Item.
using System;
using System.Collections.Generic;

namespace Scripting
{
    public partial class Dictionary
    {
        public object this[object Key]
        {
            get
            {
                int index = _items.FindIndex(i => Equals(i.Key, Key));
                if (index >= 0)
                    return _items[index].Value;
                _items.Add(new KeyValuePair<object, object>(Key, null));
                return null;
            }
            set
            {
                int index = _items.FindIndex(i => Equals(i.Key, Key));
                if (index >= 0)
                    _items[index] = new KeyValuePair<object, object>(Key, value);
                else
                    _items.Add(new KeyValuePair<object, object>(Key, value));
            }
        }

        // The type library declares Key (and Item) by reference: COM callers may leave the ref out, which a managed
        // stand-in cannot allow, so it takes both forms its callers use.
        public bool Exists(ref object Key) { return Exists(Key); }

        public void Add(ref object Key, ref object Item) { Add(Key, Item); }

        public object get_Item(ref object Key) { return this[Key]; }

        public void Remove(object Key) { Remove(ref Key); }

        public void Remove(ref object Key)
        {
            object key = Key;
            if (_items.RemoveAll(i => Equals(i.Key, key)) == 0)
                throw new ArgumentException("Element not found");
        }
    }
}
