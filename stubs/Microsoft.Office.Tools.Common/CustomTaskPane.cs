// Stands in for Microsoft.Office.Tools.CustomTaskPane (VSTO, Microsoft.Office.Tools.Common.dll).
namespace Microsoft.Office.Tools
{
    public partial interface CustomTaskPane
    {
    }
}
