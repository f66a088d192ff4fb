/*
 * Extends the work object identity with a list of WorkObjectRight entries; IUpdateStatusInDC20
 * carries a list of these in place of plain IWorkobjectInfo.
 */
using System.Collections.Generic;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Workstream;

// Disabling Documentation warnings
#pragma warning disable 1591

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer
{
    public interface IWorkobjectInfo20 : IWorkobjectInfo
    {
        List<WorkObjectRight> WorkObjectRights
        {
            get;
            set;
        }
    }

#pragma warning restore 
}
