/*
 * Turns Word screen updating off on construction, and the action passed to the base turns it back
 * on.
 */
namespace Galdalin.CommonLibrary.Office.Word
{
    using Microsoft.Office.Interop.Word;
    public class ScopeWordScreenUpdating : ScopeAction
    {
        public ScopeWordScreenUpdating(_Application word) : base(() => word.ScreenUpdating = true)
        {
            word.ScreenUpdating = false;
        }
    }
}
