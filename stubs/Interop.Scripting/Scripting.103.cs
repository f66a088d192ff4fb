// Stands in for more of the Scripting Runtime's Dictionary (scrrun.dll), as 103's legacy reports use it: the Item
// property (reading a missing key adds it with an empty value, writing replaces or adds, as the runtime does) and
// Remove (fails where the key is missing).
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

        public void Remove(ref object Key)
        {
            object key = Key;
            if (_items.RemoveAll(i => Equals(i.Key, key)) == 0)
                throw new ArgumentException("Element not found");
        }
    }
}
