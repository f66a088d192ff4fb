// Stands in for more of Infragistics' UltraGridColumn and its collection (Infragistics4.Win.UltraWinGrid.v11.2): the
// band's columns (bound ones made from the data source's item properties, unbound ones added by key), the column
// header, width, visibility and auto-sizing to the widest cell text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridColumn
    {
        public UltraGridBand Band { get; internal set; }

        internal PropertyDescriptor Property { get; set; }

        public ColumnHeader Header { get; } = new ColumnHeader();

        public Appearance CellAppearance { get; set; } = new Appearance();

        public int Width { get; set; } = 100;

        public bool Hidden { get; set; }

        public bool IsBound => Property != null;

        public Type DataType => Property?.PropertyType ?? typeof(object);

        public void PerformAutoResize(PerformAutoSizeType autoSizeType, bool includeHeader)
        {
            var grid = Band.Layout.Grid;
            var texts = grid.Rows.Select(r => r.Cells[this].Text);
            if (includeHeader) texts = texts.Concat(new[] { Header.Caption });
            // autoSizeType is ignored here, so every row of the grid is measured. Infragistics
            // measures only the rows the type names, such as the visible rows.
            Width = texts.Select(t => TextRenderer.MeasureText(t ?? string.Empty, grid.Font).Width + 6).DefaultIfEmpty(Width).Max();
        }
    }

    public partial class ColumnHeader
    {
        public string Caption { get; set; }

        public int VisiblePosition { get; set; }
    }

    public partial class ColumnsCollection : IEnumerable<UltraGridColumn>
    {
        private readonly UltraGridBand _band;
        private readonly List<UltraGridColumn> _columns = new List<UltraGridColumn>();

        internal ColumnsCollection(UltraGridBand band) { _band = band; }

        public int Count => _columns.Count;

        public UltraGridColumn this[int index] => _columns[index];

        public UltraGridColumn this[string key] =>
            _columns.FirstOrDefault(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase))
            ?? throw new ArgumentException("Key not found: " + key, nameof(key));

        public bool Exists(string key) => _columns.Any(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase));

        public UltraGridColumn Add(string key) => Add(key, key);

        public UltraGridColumn Add(string key, string caption)
        {
            var column = new UltraGridColumn(key, _columns.Count) { Band = _band };
            column.Header.Caption = caption;
            _columns.Add(column);
            return column;
        }

        /// <summary>Adds the columns a designer laid out, in order.</summary>
        public void AddRange(object[] columns)
        {
            foreach (UltraGridColumn column in columns)
            {
                column.Band = _band;
                column.Index = _columns.Count;
                if (column.Header.Caption == null) column.Header.Caption = column.Key;
                _columns.Add(column);
            }
        }

        public IEnumerator<UltraGridColumn> GetEnumerator() => _columns.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
