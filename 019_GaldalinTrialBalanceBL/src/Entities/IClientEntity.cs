/*
 * Declares a client as a name, an index and a ClientGuid.
 */
using System;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Entities
{
    public interface IClientEntity
    {
        string Name { get; }
        string Index { get; }
        ClientGuid ClientGuid { get; }
    }
}
