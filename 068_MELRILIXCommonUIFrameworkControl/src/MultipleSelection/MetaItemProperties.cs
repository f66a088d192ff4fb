/*
 * Holds one settable flag, IsSingleSelectableItem, with no behaviour of its own.
 */
namespace MELRILIX.CommonUIFramework.Controls.MultipleSelection
{
    public class MetaItemProperties
    {
        public bool IsSingleSelectableItem { get; set; }
    }
}
