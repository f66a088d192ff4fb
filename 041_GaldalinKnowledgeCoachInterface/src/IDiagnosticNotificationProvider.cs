/*
 * Raises a workpaper drilldown event and accepts workpapers through Subscribe.
 */
namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IDiagnosticNotificationProvider
    {
        event DiagnosticNotificationHandler OnWorkpaperDrilldown;
        void Subscribe(IWorkpaper workpaper);
    }
}
