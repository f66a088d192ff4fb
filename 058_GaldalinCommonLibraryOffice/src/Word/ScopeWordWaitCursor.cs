/*
 * Shows Word's wait cursor on construction, and the base action resets it to the normal cursor
 * rather than the previous one.
 */
namespace Galdalin.CommonLibrary.Office.Word
{
    using Microsoft.Office.Interop.Word;
    public class ScopeWordWaitCursor : ScopeAction
    {
        public ScopeWordWaitCursor(_Application word) : base(() => word.System.Cursor = WdCursorType.wdCursorNormal)
        {
            word.System.Cursor = WdCursorType.wdCursorWait;
        }
    }
}
