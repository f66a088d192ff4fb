using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Workstream;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer
{
    /// <summary>
    /// Version 1 workstream operations; see IWorkstreamServiceContract20 for the versioned data
    /// contracts.
    /// </summary>
    public interface IWorkstreamServiceContract
    {
        /// <summary>
        /// This generates Workstream.Link.Project.CheckIn event that can be consumed by 
        /// all interested extensions.
        /// </summary>
        /// <param name="linkProjectInDC"></param>
        void LinktoProject(ILinkProjectInDC linkProjectInDC);

        /// <summary>
        /// Called by Workstream Extensions to update the status of Project and WorkObject to the given status
        /// </summary>
        /// <param name="updateStatusInDC"></param>
        /// <returns></returns>
        UpdateWorkobjectStatus UpdateStatus(IUpdateStatusInDC updateStatusInDC);    

        /// <summary>
        //This generate Workstream.Link.RoutesheetOpen.CheckIn event that can be consumed by 
        // all interested extensions.
        /// </summary>
        /// <param name="routesheetInDC"></param>
        void OpenRoutesheet(IRoutesheetInDC routesheetInDC);
    }
}
