// What Visual Studio generates beside a workbook customization's Globals (ThisWorkbook.Designer.cs, the sheets'
// designer files and the ribbon collection are not in the tree): the backing fields, the three sheet host items the
// template has, and the ribbon collection made from the host's ribbon factory.
using Microsoft.Office.Tools.Ribbon;

namespace Galdalin.KnowledgeCoach.Excel
{
    internal sealed partial class Globals
    {
        private static ThisWorkbook _ThisWorkbook;
        private static Sheet1 _Sheet1;
        private static Sheet2 _Sheet2;
        private static Sheet3 _Sheet3;
        private static ThisRibbonCollection _ThisRibbonCollection;
    }

    public sealed partial class Sheet1 { }
    public sealed partial class Sheet2 { }
    public sealed partial class Sheet3 { }

    internal sealed partial class ThisRibbonCollection
    {
        private readonly RibbonFactory m_Factory;

        internal ThisRibbonCollection(RibbonFactory factory)
        {
            m_Factory = factory;
        }
    }
}
