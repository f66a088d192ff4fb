// Stands in for UpgradeHelpers.VB6.DB's ADORecordSetHelper.Delete (called by 129's legacy report create dialog on the
// format rows it drops): the current record is marked deleted; it keeps its place, so MoveNext goes on from it, and it
// is written back with the other changes at the next Update (ADORecordSetHelper.AddNewAndUpdate.cs).
namespace UpgradeHelpers.VB6.DB.ADO
{
    public partial class ADORecordSetHelper
    {
        public void Delete()
        {
            CurrentRow.Delete();
        }
    }
}
