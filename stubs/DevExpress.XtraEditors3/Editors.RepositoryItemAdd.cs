// Stands in for the vendor editors' repository item collection (DevExpress.XtraEditors.Repository): adding one
// item, as the knowledge-coach services part's diagnostic grid (036) does with its picture editor.
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCollection
    {
        public int Add(RepositoryItem item) { return List.Add(item); }
    }
}
