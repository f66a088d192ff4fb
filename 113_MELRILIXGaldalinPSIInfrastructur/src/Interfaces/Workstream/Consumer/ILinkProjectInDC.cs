using System;
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Common;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Workstream;

// Disabling Documentation warnings
#pragma warning disable 1591

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer
{
    /// <summary>
    /// Base link request: it identifies the client and work object through IWorkobjectInfo and the
    /// systems involved through IWorkstreamBase.
    /// </summary>
    public interface ILinkProjectInDC : IWorkstreamBase, IWorkobjectInfo
    {
        /// <summary>
        /// Gets or sets the LinktoExternalProject.
        /// </summary>
        bool LinktoExternalProject
        {
            // When false, the link does not go to an external project.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the DefaultProjectType.
        /// </summary>
        Guid? DefaultProjectType
        {
            // A null value means no default project type was given.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the ProjectMaster.
        /// </summary>
        Guid? ProjectMaster
        {
            // A null value means no project master was given.
            get;
            set;
        }
    }

#pragma warning restore 
}
