using System.Collections.Generic;
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Common;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Workstream;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer
{
    /// <summary>
    /// Version 2.0 of the status update request; each work object also carries its rights.
    /// </summary>
    public interface IUpdateStatusInDC20 : IWorkstreamBase
    {
        /// <summary>
        /// Gets or sets list of Work objects(Documents) for which status is to be updated
        /// </summary>
        List<IWorkobjectInfo20> WorkobjectList
        {
            // Entries of IWorkobjectInfo20, which add rights to each work object.
            get;
            set;
        }
    }
}
