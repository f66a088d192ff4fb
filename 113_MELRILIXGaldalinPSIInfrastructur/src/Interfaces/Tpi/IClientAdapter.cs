/*
 * Loads offices, and business units for a given office Guid, into a caller-chosen type T.
 */
using System;
using Melrilix.ProSystemFx.GaldalinExceptions;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IClientAdapter
    {
        T LoadOffices<T>();
        T LoadBusinessUnits<T>(Guid officeGuid);
    }
}
