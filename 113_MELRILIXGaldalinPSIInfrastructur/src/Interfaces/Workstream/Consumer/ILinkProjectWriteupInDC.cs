/*
 * Extends project-link input with a beginning date, FYE, business Guid and tax identifier; unlike
 * the base contract's Guid? fields, these cannot be null.
 */
using System;
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Common;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Workstream.Consumer
{
    public interface ILinkProjectWriteupInDC : ILinkProjectInDC
    {
        DateTime BeginningDate
        {
            get;
            set;
        }

        DateTime FYE
        {
            get;
            set;
        }

        Guid BusinessID
        {
            get;
            set;
        }

        string TaxIdentifier
        {
            get;
            set;
        }
    }
}
