// Stands in for Microsoft.Office.Tools.Word.ApplicationFactory (VSTO, Microsoft.Office.Tools.Word.dll): the factory the
// Word host hands an add-in (046 keeps it in Globals.Factory and asks it for the ribbon factory). Word is the host that
// implements it; nothing here does.
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools.Word
{
    public interface ApplicationFactory
    {
        RibbonFactory GetRibbonFactory();
        // VSTO's Factory member (ApplicationFactory extends Factory), which a document customization (013) asks for
        // its actions pane; Factory itself is not declared here, since files that import this namespace and
        // Galdalin.KnowledgeCoach.Interface call the latter's Factory by its plain name.
        ActionsPane CreateActionsPane(System.IServiceProvider serviceProvider, object hostItemProvider, string primaryCookie, string identifier, object containerComponent);
    }
}
