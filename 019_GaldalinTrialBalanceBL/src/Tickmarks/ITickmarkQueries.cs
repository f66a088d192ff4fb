/*
 * Tickmark lookups; unlike ITickmarkData, TickmarkExists here takes the id as a string.
 */
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Tickmarks
{
    public interface ITickmarkQueries
    {
        bool TickmarkExists(string tickmarkId);

        bool TickmarkNameIsUsed(int? tickmarkId, string name);

        bool TickmarkNameIsUnused(int? tickmarkId, string name);

        List<TickmarkRequestModel> AllTickmarks();
    }
}
