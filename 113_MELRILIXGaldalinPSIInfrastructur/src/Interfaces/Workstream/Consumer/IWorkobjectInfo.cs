/*
 * Pairs a client Guid with a work object Guid; the project-link and status-update contracts reuse
 * it to name one work object.
 */
using System;

// Disabling Documentation warnings
#pragma warning disable 1591

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer
{
    public interface IWorkobjectInfo
    {
        Guid ClientGuid
        {
            get;
            set;
        }

        Guid WorkobjectGuid
        {
            get;
            set;
        }
    }

#pragma warning restore 
}
