/*
 * Declares one query that lists the names of all bin databases as strings.
 */
using System.Collections.Generic;

namespace Galdalin.TrialBalance.Data.Queries.WmAdmin
{
    public interface IBinDataQueries
    {
        List<string> GetAllBinDatabaseNames();
    }
}
