/*
 * Buttons a message box can preselect; None is 0 and so the default, and OK is cased unlike Ok in
 * the result enum.
 */
namespace MELRILIX.CommonUIFramework.Controls
{
    public enum GALDALINMessageBoxDefaultButton
    {
        None,
        Save,
        DontSave,
        Delete,
        DontDelete,
        Yes,
        No,
        OK,
        Close,
        Cancel,
        Remove,
        DontRemove,
        Stop,
        Exit,
        Open,
    }
}
