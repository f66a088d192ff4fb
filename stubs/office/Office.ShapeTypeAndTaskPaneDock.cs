// Stands in for office.dll (Microsoft.Office.Core): the popup command bar, the shape type and the task pane dock
// position that the knowledge-coach back end (012) uses. Values are Office's. Office implements the interfaces.
namespace Microsoft.Office.Core
{
    public partial interface CommandBar
    {
        void ShowPopup(object x, object y);
    }

    public enum MsoShapeType
    {
        msoOLEControlObject = 12,
        msoComment = 4,
        msoLinkedOLEObject = 10,
        msoTextBox = 17
    }

    public enum MsoCTPDockPosition
    {
        msoCTPDockPositionLeft = 0,
        msoCTPDockPositionTop = 1,
        msoCTPDockPositionRight = 2,
        msoCTPDockPositionBottom = 3,
        msoCTPDockPositionFloating = 4
    }
}

namespace Microsoft.Office.Core
{
    // 012 looks through the command bars by type.
    public partial interface CommandBars : System.Collections.IEnumerable
    {
    }
}

namespace Microsoft.Office.Core
{
    // 012's context menu gives its buttons Office's built-in face ids.
    public partial interface CommandBarButton
    {
        int FaceId { get; set; }
    }
}
