/*
 * Names identifying columns and returns an integer match result for a source and destination
 * DataRow pair.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
    public interface IIdentifierPattern
    {
        List<String> Columns { get; }

        int DetermineMatch(DataRow rowSource, DataRow rowDestination);
    }
}
