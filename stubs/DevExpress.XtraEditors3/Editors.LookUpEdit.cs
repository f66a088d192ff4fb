// Stand-in for the vendor's editors library (DevExpress.XtraEditors*): the lookup editor that 111 (TB conversion
// wizard) shows its clients in: its rows come from Properties.DataSource (a DataTable), the edit value is the
// selected row's ValueMember, and ItemIndex/GetColumnValue read that row.
using System.Data;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A lookup editor: the edit value picks the data source row whose ValueMember column holds it.</summary>
    public class LookUpEdit : LookUpEditBase
    {
        private readonly RepositoryItemLookUpEdit m_LookUpProperties = new RepositoryItemLookUpEdit();
        public new RepositoryItemLookUpEdit Properties { get { return m_LookUpProperties; } }
        protected override RepositoryItem GetProperties() { return m_LookUpProperties; }

        /// <summary>The index of the selected row in the data source; -1 when no row holds the edit value.</summary>
        public int ItemIndex
        {
            get
            {
                var table = Properties.DataSource as DataTable;
                if (table == null || EditValue == null || string.IsNullOrEmpty(Properties.ValueMember)) return -1;
                for (var i = 0; i < table.Rows.Count; i++)
                    if (Equals(table.Rows[i][Properties.ValueMember]?.ToString(), EditValue.ToString())) return i;
                return -1;
            }
        }

        /// <summary>The value of the given column in the selected row (null when no row is selected).</summary>
        public object GetColumnValue(string fieldName)
        {
            var index = ItemIndex;
            return index < 0 ? null : ((DataTable)Properties.DataSource).Rows[index][fieldName];
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public partial class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName, string caption, int width, DevExpress.Utils.FormatType formatType, string formatString,
            bool visible, DevExpress.Utils.HorzAlignment alignment, DevExpress.Data.ColumnSortOrder sortOrder) : this(fieldName, caption, width)
        {
            Visible = visible;
        }
    }
}
