/*
 * Exposes document commands to COM as a dual interface, so both early-bound and late-bound callers
 * can reach them.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// The GUID fixes the COM identity. Changing it, or reordering the members of this dual
    /// interface, breaks clients that are already registered.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("158CF0BC-16F3-49be-A4DD-E3A81283C7A0")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
    public interface IDocumentCommands
    {
        void DragDropProgramStep(string draggedItems);
        void RiskDrillDown(RiskEventArgs refreshargs);         
        void EnableDisableRiskButton(bool isEnabled);
        void ViewAnswerEffects();
        void RefreshWorkpaperFromAddIns();
        void PaneVisibleChange(string title);
    }
}
