// Stands in for office.dll (Microsoft.Office.Core): the command bar, control, button, pop-up and combo box members
// that 058 (Galdalin.CommonLibrary.Office) calls to find, add, enable, show and delete the menus of Excel and Word.
// Office is the host that implements them; nothing here does.
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    public partial interface CommandBars
    {
        CommandBar Add([Optional] object Name, [Optional] object Position, [Optional] object MenuBar, [Optional] object Temporary);
    }

    public partial interface CommandBar
    {
        string Name { get; set; }
        bool Enabled { get; set; }
        bool Visible { get; set; }
        CommandBarControls Controls { get; }
        void Reset();
        void Delete();
    }

    [ComImport, Guid("000C0306-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface CommandBarControls : IEnumerable
    {
        CommandBarControl this[object Index] { get; }
        CommandBarControl Add([Optional] object Type, [Optional] object Id, [Optional] object Parameter, [Optional] object Before, [Optional] object Temporary);
    }

    public partial interface CommandBarControl
    {
        int Id { get; }
        string Caption { get; set; }
        bool Visible { get; set; }
        bool BeginGroup { get; set; }
        string OnAction { get; set; }
        string Parameter { get; set; }
        string TooltipText { get; set; }
        void Delete([Optional] object Temporary);
    }

    [ComImport, Guid("000C030E-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface CommandBarButton : CommandBarControl
    {
        MsoButtonState State { get; set; }
        MsoButtonStyle Style { get; set; }
        stdole.IPictureDisp Picture { get; set; }
        stdole.IPictureDisp Mask { get; set; }
    }

    [ComImport, Guid("000C030A-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface CommandBarPopup : CommandBarControl
    {
        CommandBarControls Controls { get; }
    }

    [ComImport, Guid("000C030C-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface CommandBarComboBox : CommandBarControl
    {
    }

    public enum MsoControlType
    {
        msoControlButton = 1,
        msoControlEdit = 2,
        msoControlDropdown = 3,
        msoControlPopup = 10
    }

    public enum MsoButtonStyle
    {
        msoButtonAutomatic = 0,
        msoButtonIcon = 1,
        msoButtonCaption = 2,
        msoButtonIconAndCaption = 3,
        msoButtonIconAndWrapCaption = 7,
        msoButtonIconAndCaptionBelow = 11,
        msoButtonWrapCaption = 14,
        msoButtonIconAndWrapCaptionBelow = 15
    }

    public enum MsoButtonState
    {
        msoButtonDown = -1,
        msoButtonUp = 0,
        msoButtonMixed = 2
    }
}
