// Stands in for the Office command bar and document property members that the TorreZa Excel workbook (011) calls to
// build its menus and toolbars and read its custom document properties (office.dll, Microsoft.Office.Core).
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    public partial interface CommandBars
    {
        CommandBarControl FindControl([Optional] object Type, [Optional] object Id, [Optional] object Tag, [Optional] object Visible);
    }

    public partial interface CommandBarControls
    {
        int Count { get; }
    }

    public partial interface CommandBarControl
    {
        string Tag { get; set; }
    }

    public partial interface CommandBarButton
    {
        string ShortcutText { get; set; }
        event _CommandBarButtonEvents_ClickEventHandler Click;
    }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public partial interface CommandBarPopup
    {
        CommandBar CommandBar { get; }
    }

    public partial interface DocumentProperty
    {
        MsoDocProperties Type { get; set; }
    }

    public enum MsoBarPosition
    {
        msoBarLeft = 0,
        msoBarTop = 1,
        msoBarRight = 2,
        msoBarBottom = 3,
        msoBarFloating = 4,
        msoBarPopup = 5,
        msoBarMenuBar = 6
    }
}
