// The fields of WordRibbon and Globals that their code reads and sets but that are declared nowhere in the tree
// (Globals' backing fields are in the Visual Studio generated ThisAddIn.Designer.cs, which is not in the tree).
namespace Galdalin.Ribbon.WordAddIn
{
    public partial class WordRibbon
    {
        private bool m_IsEngagementRunning;
        private bool m_IsKTDocument;
        private bool FrozenCurrently;
        private bool RanOnceHandleFreezeUnFreeze;
        private Microsoft.Office.Interop.Word.Application m_WordApp;
    }

    internal sealed partial class Globals
    {
        private static ThisAddIn _ThisAddIn;
        private static ThisRibbonCollection _ThisRibbonCollection;
    }
}
