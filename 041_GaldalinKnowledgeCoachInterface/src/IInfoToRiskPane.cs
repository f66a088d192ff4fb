/*
 * Adds risk type, render type, and working title and workpaper instance IDs to the pane
 * information. CopyData takes another IInfoToRiskPane.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IInfoToRiskPane: IInfoToPane
    {
        RiskType RiskType { set; get; }
        WorkpaperRenderType RenderType { set; get; }
        string WorkingTitleID { set; get; }
        string WorkingWorkpaperInstanceID { set; get; }
        void CopyData(IInfoToRiskPane infoToRiskPane);
    }
}
