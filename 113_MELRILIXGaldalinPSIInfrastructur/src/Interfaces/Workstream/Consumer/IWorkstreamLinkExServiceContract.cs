namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer
{
    /// <summary>
    /// Metadata-carrying versions of LinktoProject and OpenRoutesheet; they raise the same events
    /// as IWorkstreamServiceContract.
    /// </summary>
    public interface IWorkstreamLinkExServiceContract
    {
        /// <summary>
        /// This generates Workstream.Link.Project.CheckIn event that can be consumed by all interested extensions.
        /// This is similar to LinkToProject method of IWorkstreamServiceContract but takes an additional Metadata object 
        /// </summary>
        /// <param name="linkProjectInDC"></param>
        void LinktoProject(ILinkProjectInExDC linkProjectInDC);
        /// <summary>
        /// This generates Workstream.Link.RoutesheetOpen.CheckIn event that can be consumed by all interested extensions.
        /// This is similar to OpenRoutesheet method of IWorkstreamServiceContract but takes an additional Metadata object 
        /// </summary>
        /// <param name="routesheetInDC"></param>
        void OpenRoutesheet(IRoutesheetInExDC routesheetInDC);
    }
}
