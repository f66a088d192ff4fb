// Stands in for UpgradeHelpers.VB6.DB.RecordSetHelper (UpgradeHelpers.VB6.DB.dll of the VB6 upgrade tool), the base of
// ADORecordSetHelper: the record set walked one record at a time, to which 103's legacy reports cast their record sets.
// The cursor itself is ADORecordSetHelper's.
using System.Data;

namespace UpgradeHelpers.VB6.DB
{
    public abstract class RecordSetHelper : DataSet
    {
        public abstract object this[int columnIndex] { get; set; }
        public abstract object this[string columnName] { get; set; }
        public abstract int RecordCount { get; }
        public abstract bool EOF { get; }
        public abstract bool BOF { get; }
        public abstract DataColumnCollection FieldsMetadata { get; }
        public abstract void MoveFirst();
        public abstract void MoveNext();
        public abstract void MoveLast();
        public abstract void Close();
    }
}
