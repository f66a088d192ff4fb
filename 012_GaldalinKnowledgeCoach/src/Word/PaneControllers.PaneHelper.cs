using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Word
{
    // Each pane controller talks to its own kind of pane (the pane add-in registered with BasePaneController): its
    // PaneHelper is the base one as that pane's interface (declared nowhere in the tree).
    public partial class RiskPaneController
    {
        public new IRiskPaneHelper PaneHelper { get { return (IRiskPaneHelper)base.PaneHelper; } }
    }

    public partial class TipPaneController
    {
        public new ITipPaneHelper PaneHelper { get { return (ITipPaneHelper)base.PaneHelper; } }
    }

    public partial class ProgramStepPaneController
    {
        public new IProgramStepPaneHelper PaneHelper { get { return (IProgramStepPaneHelper)base.PaneHelper; } }
    }
}
