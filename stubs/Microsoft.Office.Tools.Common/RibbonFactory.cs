// Stands in for Microsoft.Office.Tools.Ribbon.RibbonFactory (VSTO, Microsoft.Office.Tools.Common.dll).
namespace Microsoft.Office.Tools.Ribbon
{
    public partial interface RibbonFactory
    {
    }
}
