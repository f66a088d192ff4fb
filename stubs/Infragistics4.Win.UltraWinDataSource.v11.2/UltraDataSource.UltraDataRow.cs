// Stands in for more of Infragistics' UltraDataSource (Infragistics4.Win.UltraWinDataSource.v11.2), as 129's legacy
// report properties view fills it: a row added empty and then set cell by cell through its column key.
using System.Data;

namespace Infragistics.Win.UltraWinDataSource
{
    public partial class UltraDataRowsCollection
    {
        public UltraDataRow Add()
        {
            var row = _table.NewRow();
            _table.Rows.Add(row);
            return new UltraDataRow(row);
        }
    }

    public class UltraDataRow
    {
        private readonly DataRow _row;

        internal UltraDataRow(DataRow row) { _row = row; }

        public object this[string key]
        {
            get => _row[key];
            set => _row[key] = value;
        }
    }
}
