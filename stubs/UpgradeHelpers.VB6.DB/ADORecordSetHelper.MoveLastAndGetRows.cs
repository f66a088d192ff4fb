// Stands in for more of UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper (called by 103's legacy reports): MoveLast, BOF
// (true before the first record, as on an empty set), ADO's GetRows (the remaining records as a [field, record] array,
// leaving the set at its end) and Close (drops the rows read).
using System.Data;

namespace UpgradeHelpers.VB6.DB.ADO
{
    public partial class ADORecordSetHelper
    {
        public override bool BOF
        {
            get { return RecordCount == 0 || _position < 0; }
        }

        public override void MoveLast()
        {
            _position = RecordCount - 1;
            CurrentRow = _position < 0 ? null : Tables[0].Rows[_position];
        }

        public object GetRows()
        {
            int fields = Tables.Count > 0 ? Tables[0].Columns.Count : 0;
            int start = _position < 0 ? 0 : _position;
            object[,] rows = new object[fields, System.Math.Max(RecordCount - start, 0)];
            for (int r = start; r < RecordCount; r++)
                for (int f = 0; f < fields; f++)
                    rows[f, r - start] = Tables[0].Rows[r][f];
            _position = RecordCount;
            CurrentRow = null;
            return rows;
        }

        public override void Close()
        {
            Tables.Clear();
            _position = 0;
            CurrentRow = null;
        }
    }
}

namespace UpgradeHelpers.VB6.DB.ADO
{
    public partial class ADORecordSetHelper
    {
        public ADORecordSetHelper()
        {
        }

        /// <summary>The record set of the named ADO.NET provider factory (the factory the connection brings is used).</summary>
        public ADORecordSetHelper(string factoryName)
        {
        }
    }
}
