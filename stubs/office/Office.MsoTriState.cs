// Stands in for Microsoft.Office.Core (office.dll): the tri-state that 118 (TorreZa Word) passes. Values are Office's.
namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0,
        msoCTrue = 1
    }
}

namespace Microsoft.Office.Core
{
    // The control's position in its bar (from 1), which 118's menus and tick mark toolbar read.
    public partial interface CommandBarControl
    {
        int Index { get; }
    }
}
