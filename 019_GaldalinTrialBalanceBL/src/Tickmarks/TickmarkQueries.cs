/*
 * Answers tickmark lookups by passing name and existence checks to the injected ITickmarkData and
 * copying its records into TickmarkRequestModel objects. The data-access reference is its only
 * state.
 */
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL.Tickmarks;

namespace Galdalin.TrialBalance.BL.Tickmarks
{
    public class TickmarkQueries : ITickmarkQueries
    {
        private readonly ITickmarkData _dal;

        public TickmarkQueries(ITickmarkData dal)
        {
            _dal = dal;
        }

        public bool TickmarkNameIsUnused(int? tickmarkId, string name)
        {
            return !TickmarkNameIsUsed(tickmarkId, name);
        }

        public bool TickmarkNameIsUsed(int? tickmarkId, string name)
        {
            return _dal.TickmarkNameIsUsed(tickmarkId, name);
        }

        public bool TickmarkExists(string tickmarkId)
        {
            // A null or blank id counts as absent without a data call. Any other text must parse
            // as an int, because Convert.ToInt32 throws on input such as "abc".
            if (string.IsNullOrWhiteSpace(tickmarkId))
            {
                return false;
            }

            var id = System.Convert.ToInt32(tickmarkId);
            return _dal.TickmarkExists(id);
        }

        public List<TickmarkRequestModel> AllTickmarks()
        {
            // Each record becomes a new model with its own empty error dictionary, so no error
            // state is shared between results.
            return _dal.AllTickmarks().Select(
                t => new TickmarkRequestModel
                {
                    Id = t.Id,
                    Name = t.Name,
                    Description = t.Description,
                    Filename = t.Filename
                }).ToList();
        }
    }
}
