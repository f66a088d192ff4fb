namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer
{
    /// <summary>
    /// Provides a wrapper for members in IWorkstreamServiceContract which pass versioned data contracts
    /// </summary>
    public interface IWorkstreamServiceContract20
    {
        /// <summary>
        /// Takes the same request type as the version 1 contract.
        /// </summary>
        void LinktoProject(ILinkProjectInDC linkProjectInDC);

        /// <summary>
        /// Version 2.0 status update; each work object in the request also carries its rights.
        /// </summary>
        Constants.Workstream.UpdateWorkobjectStatus UpdateStatus(IUpdateStatusInDC20 updateStatusInDC);
                
        /// <summary>
        /// Takes the version 2.0 route sheet request.
        /// </summary>
        void OpenRoutesheet(IRoutesheetInDC20 routesheetInDC);        
    }
}
