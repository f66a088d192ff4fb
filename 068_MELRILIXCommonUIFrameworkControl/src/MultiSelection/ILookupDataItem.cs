/*
 * Item contract for lookups: an include flag, an untyped ID, display text and a searchable value.
 */
namespace MELRILIX.CommonUIFramework.Controls.MultiSelection
{
    public interface ILookUpDataItem
    {
        bool IsIncluded { get; set; }
        object ID { get; set; }
        string DisplayName { get; set; }
        string SearchFieldValue { get; set; }
    }
}
