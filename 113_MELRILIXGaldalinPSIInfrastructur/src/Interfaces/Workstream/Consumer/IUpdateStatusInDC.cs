using System.Collections.Generic;
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Common;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Workstream;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer
{
    /// <summary>
    /// To be used for updating status of given project workobject
    /// </summary>
    public interface IUpdateStatusInDC : IWorkstreamBase
    {
        /// <summary>
        /// Gets or sets list of Work objects(Documents) for which status is to be updated
        /// </summary>
        List<IWorkobjectInfo> WorkobjectList
        {
            // Each entry identifies one client and work object whose status is to be updated.
            get;
            set;
        }
    }
}
