// Stands in for Office's CommandBar (office.dll): its index among the host's bars and its docking position, which
// 037's command bar helper and tickmark toolbars read. The host's bars are not here: nothing implements the interface.
namespace Microsoft.Office.Core
{
    public partial interface CommandBar
    {
        int Index { get; }
        MsoBarPosition Position { get; set; }
        MsoBarProtection Protection { get; set; }
    }

    // The bar's protection flags, which 037's trial balance toolbar sets; and the text, width and list of the combo
    // boxes on it.
    public enum MsoBarProtection
    {
        msoBarNoProtection = 0,
        msoBarNoCustomize = 1,
        msoBarNoResize = 2,
        msoBarNoMove = 4,
        msoBarNoChangeVisible = 8,
        msoBarNoChangeDock = 16,
        msoBarNoVerticalDock = 32,
        msoBarNoHorizontalDock = 64
    }

    public partial interface CommandBarControl
    {
        int Width { get; set; }
    }

    public partial interface CommandBarComboBox
    {
        string Text { get; set; }
        int ListIndex { get; set; }
        void Clear();
        void AddItem(string Text, [System.Runtime.InteropServices.Optional] object Index);
    }

    // The control whose click runs the current macro, which 037's tickmark inserts read their tickmark from.
    public partial interface CommandBars
    {
        CommandBarControl ActionControl { get; }
    }
}
