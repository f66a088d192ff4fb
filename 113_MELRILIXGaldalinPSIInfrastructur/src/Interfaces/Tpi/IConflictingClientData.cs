/*
 * Holds a subordinate ID, a Guid and an email address for a client record.
 */
using System;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IConflictingClientData
    {
        string SubordinateID { get; set; }
        Guid Guid { get; set; }
        string EmailAddress { get; set; }
    }
}
