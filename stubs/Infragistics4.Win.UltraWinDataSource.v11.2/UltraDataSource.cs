// Stands in for Infragistics' UltraDataSource (Infragistics4.Win.UltraWinDataSource.v11.2): an in-memory list a grid
// binds to, with the columns a designer lays out on its band and the rows added to it, held in a DataTable whose
// default view is the bound list.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;

namespace Infragistics.Win.UltraWinDataSource
{
    public class UltraDataSource : Component, IListSource, ISupportInitialize
    {
        private readonly DataTable _table = new DataTable("Band 0");

        public UltraDataSource()
        {
            Band = new UltraDataBand(_table);
            Rows = new UltraDataRowsCollection(_table);
        }

        public UltraDataSource(IContainer container) : this() { container?.Add(this); }

        public UltraDataBand Band { get; }

        public UltraDataRowsCollection Rows { get; }

        public bool ContainsListCollection => false;

        public IList GetList() => _table.DefaultView;

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class UltraDataBand
    {
        internal UltraDataBand(DataTable table) { Columns = new UltraDataColumnsCollection(table); }

        public UltraDataColumnsCollection Columns { get; }
    }

    public class UltraDataColumn
    {
        public UltraDataColumn(string key) { Key = key; }

        public string Key { get; }

        public Type DataType { get; set; } = typeof(string);
    }

    public class UltraDataColumnsCollection
    {
        private readonly DataTable _table;

        internal UltraDataColumnsCollection(DataTable table) { _table = table; }

        public int Count => _table.Columns.Count;

        public UltraDataColumn Add(string key) => Add(key, typeof(string));

        public UltraDataColumn Add(string key, Type dataType)
        {
            var column = new UltraDataColumn(key) { DataType = dataType };
            AddRange(new object[] { column });
            return column;
        }

        public void AddRange(object[] columns)
        {
            foreach (UltraDataColumn column in columns) _table.Columns.Add(column.Key, column.DataType);
        }
    }

    public partial class UltraDataRowsCollection
    {
        private readonly DataTable _table;

        internal UltraDataRowsCollection(DataTable table) { _table = table; }

        public int Count => _table.Rows.Count;

        public void Add(object[] cellValues) => _table.Rows.Add(cellValues);

        public void Clear() => _table.Rows.Clear();
    }
}
