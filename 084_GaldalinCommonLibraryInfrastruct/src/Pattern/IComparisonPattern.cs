/*
 * Names the columns compared and returns an integer verdict for a source and destination DataRow
 * pair.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Galdalin.CommonLibrary.Infrastructure.Sync.Pattern
{
    public interface IComparisonPattern
    {
        List<String> Columns { get; }

        int DetermineWinner(DataRow rowSource, DataRow rowDestination);
    }
}
