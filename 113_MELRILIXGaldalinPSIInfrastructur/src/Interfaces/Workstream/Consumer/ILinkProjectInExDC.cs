using System;
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Common;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Workstream;

// Disabling Documentation warnings
#pragma warning disable 1591

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer
{
    /// <summary>
    /// Link request that adds metadata and an optional prior-year work object to the base request.
    /// </summary>
    public interface ILinkProjectInExDC : ILinkProjectInDC, IWorkstreamBase
    {
        /// <summary>
        /// Gets or sets the Metadata.
        /// </summary>
        MetadataBaseDataContract Metadata
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the PriorYearWorkObjectId.
        /// </summary>
        Guid? PriorYearWorkObjectId
        {
            // A null value means there is no prior-year work object.
            get;
            set;
        }
    }

#pragma warning restore 
}
