/*
 * Right-click behaviour; None is last, so the default value 0 is SelectRecord.
 */
namespace MELRILIX.CommonUIFramework.Controls
{
    public enum RightClickAction
    {
        SelectRecord,
        SelectCell,
        None
    }
}
