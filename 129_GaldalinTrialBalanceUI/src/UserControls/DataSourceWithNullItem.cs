using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace Galdalin.TrialBalance.UI.UserControls
{
    /// <summary>
    /// A lookup's list: a blank first item followed by the rows of <c>data</c>, so that a value can be cleared. The
    /// blank item holds an empty text in the named column (the one the user sees) and no value in the others.
    /// </summary>
    internal class DataSourceWithNullItem : IList, ITypedList
    {
        private readonly DataView _data;
        private readonly string _blankColumn;
        private readonly object _nullItem = new object();

        public DataSourceWithNullItem(DataView data, string blankColumn)
        {
            _data = data;
            _blankColumn = blankColumn;
        }

        public object this[int index] { get { return index == 0 ? _nullItem : _data[index - 1]; } set { throw new NotSupportedException(); } }
        public int Count { get { return _data.Count + 1; } }
        public bool IsReadOnly { get { return true; } }
        public bool IsFixedSize { get { return true; } }
        public object SyncRoot { get { return this; } }
        public bool IsSynchronized { get { return false; } }
        public int Add(object value) { throw new NotSupportedException(); }
        public void Clear() { throw new NotSupportedException(); }
        public void Insert(int index, object value) { throw new NotSupportedException(); }
        public void Remove(object value) { throw new NotSupportedException(); }
        public void RemoveAt(int index) { throw new NotSupportedException(); }
        public bool Contains(object value) { return IndexOf(value) >= 0; }
        public int IndexOf(object value)
        {
            if (value == _nullItem) return 0;
            for (var i = 0; i < _data.Count; i++)
                if (_data[i] == value) return i + 1;
            return -1;
        }
        public void CopyTo(Array array, int index) { foreach (var item in this) array.SetValue(item, index++); }
        public IEnumerator GetEnumerator() { for (var i = 0; i < Count; i++) yield return this[i]; }

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return new PropertyDescriptorCollection(((ITypedList)_data).GetItemProperties(listAccessors)
                .Cast<PropertyDescriptor>().Select(field => (PropertyDescriptor)new Field(field, this)).ToArray());
        }
        public string GetListName(PropertyDescriptor[] listAccessors) { return ((ITypedList)_data).GetListName(listAccessors); }

        /// <summary>A field of the rows that reads the blank item as empty.</summary>
        private class Field : PropertyDescriptor
        {
            private readonly PropertyDescriptor _field;
            private readonly DataSourceWithNullItem _owner;
            public Field(PropertyDescriptor field, DataSourceWithNullItem owner) : base(field) { _field = field; _owner = owner; }
            public override Type ComponentType { get { return _field.ComponentType; } }
            public override bool IsReadOnly { get { return _field.IsReadOnly; } }
            public override Type PropertyType { get { return _field.PropertyType; } }
            public override object GetValue(object component)
            {
                if (component != _owner._nullItem) return _field.GetValue(component);
                return Name == _owner._blankColumn ? string.Empty : null;
            }
            public override void SetValue(object component, object value) { if (component != _owner._nullItem) _field.SetValue(component, value); }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }
        }
    }
}
