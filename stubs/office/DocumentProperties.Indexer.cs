// Stands in for Microsoft.Office.Core.DocumentProperties (office.dll): the indexer by name or number that the
// knowledge-coach Excel workbook (038) reads its binder, title and workpaper ids through. Office implements it.
namespace Microsoft.Office.Core
{
    public partial interface DocumentProperties
    {
        DocumentProperty this[object Index] { get; }
    }
}
