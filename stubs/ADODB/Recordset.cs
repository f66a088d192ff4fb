// Stands in for ADODB.Recordset, Fields and Field (Microsoft ActiveX Data Objects 2.x interop): a recordset
// opened without a source or connection is an in-memory (disconnected) one whose fields are appended before
// Open and whose rows are added with AddNew; opening one on a source needs a connection, which cannot open here.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ADODB
{
    public class Recordset
    {
        private readonly List<object[]> _rows = new List<object[]>();
        private int _position = -1;
        private bool _open;

        public Recordset()
        {
            Fields = new Fields(this);
        }

        public Fields Fields { get; }
        public CursorLocationEnum CursorLocation { get; set; } = CursorLocationEnum.adUseServer;
        public CursorTypeEnum CursorType { get; set; } = CursorTypeEnum.adOpenForwardOnly;
        public LockTypeEnum LockType { get; set; } = LockTypeEnum.adLockUnspecified;

        public int State
        {
            get { return _open ? (int)ObjectStateEnum.adStateOpen : (int)ObjectStateEnum.adStateClosed; }
        }

        public int RecordCount
        {
            get { return _rows.Count; }
        }

        public bool EOF
        {
            get { return _position < 0 || _position >= _rows.Count; }
        }

        public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType = CursorTypeEnum.adOpenUnspecified, LockTypeEnum LockType = LockTypeEnum.adLockUnspecified, int Options = -1)
        {
            bool noSource = Source == null || Source is Missing;
            bool noConnection = ActiveConnection == null || ActiveConnection is Missing;
            // A connection string passed as ActiveConnection throws here, where ADO would open a
            // connection from it.
            if (!(noSource && noConnection))
            {
                var connection = ActiveConnection as Connection;
                if (connection == null || connection.State != (int)ObjectStateEnum.adStateOpen)
                {
                    throw AdoErrors.ConnectionClosed();
                }
            }
            if (CursorType != CursorTypeEnum.adOpenUnspecified)
            {
                this.CursorType = CursorType;
            }
            if (LockType != LockTypeEnum.adLockUnspecified)
            {
                this.LockType = LockType;
            }
            _open = true;
            _position = _rows.Count > 0 ? 0 : -1;
        }

        public void AddNew(object FieldList, object Values)
        {
            if (!_open)
            {
                throw AdoErrors.ObjectClosed();
            }
            // FieldList and Values are ignored, so the new row starts all null, unlike ADO, which
            // assigns them.
            _rows.Add(new object[Fields.Count]);
            _position = _rows.Count - 1;
        }

        public void MoveFirst()
        {
            _position = 0;
        }

        public void MoveNext()
        {
            _position++;
        }

        internal object GetValue(int ordinal)
        {
            // Reading a field at EOF gives null here, while ADO raises an error instead.
            if (EOF)
            {
                return null;
            }
            return _rows[_position][ordinal];
        }

        internal void SetValue(int ordinal, object value)
        {
            if (EOF)
            {
                throw AdoErrors.ObjectClosed();
            }
            _rows[_position][ordinal] = value;
        }

        internal bool IsOpen
        {
            get { return _open; }
        }
    }

    public class Field
    {
        private readonly Recordset _owner;
        private readonly int _ordinal;

        internal Field(Recordset owner, int ordinal, string name, DataTypeEnum type, int definedSize, FieldAttributeEnum attributes)
        {
            _owner = owner;
            _ordinal = ordinal;
            Name = name;
            Type = type;
            DefinedSize = definedSize;
            Attributes = (int)attributes;
        }

        public string Name { get; }
        public DataTypeEnum Type { get; }
        public int DefinedSize { get; }
        public int Attributes { get; }

        public object Value
        {
            get { return _owner.GetValue(_ordinal); }
            set { _owner.SetValue(_ordinal, value); }
        }
    }

    public class Fields
    {
        private readonly Recordset _owner;
        private readonly List<Field> _items = new List<Field>();

        internal Fields(Recordset owner)
        {
            _owner = owner;
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public Field this[object Index]
        {
            get { return AdoErrors.Item(_items, Index, f => f.Name); }
        }

        public void Append(string Name, DataTypeEnum Type, int DefinedSize = 0, FieldAttributeEnum Attrib = FieldAttributeEnum.adFldUnspecified, object FieldValue = null)
        {
            if (_owner.IsOpen)
            {
                throw new System.Runtime.InteropServices.COMException("Operation is not allowed in this context.", unchecked((int)0x800A0C93));
            }
            _items.Add(new Field(_owner, _items.Count, Name, Type, DefinedSize, Attrib));
        }
    }
}
