// Stands in for Office's DocumentProperties collection (office.dll): its count, which 037's document property helper
// walks down from when it deletes every property.
namespace Microsoft.Office.Core
{
    public partial interface DocumentProperties
    {
        int Count { get; }
    }
}
