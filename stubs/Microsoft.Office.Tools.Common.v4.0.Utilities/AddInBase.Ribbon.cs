// Stands in for Microsoft.Office.Tools.AddInBase.CreateRibbonExtensibilityObject (VSTO): Office asks the add-in for
// its ribbon through this member; an add-in with a ribbon overrides it, one without has none (null).
namespace Microsoft.Office.Tools
{
    public partial class AddInBase
    {
        protected virtual Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return null;
        }
    }
}
