/*
 * Write-up journal entry queries that keep an entity factory supplied through the constructor and
 * declare no query methods of their own.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.Commands.WriteUpJournalEntries;
using Galdalin.TrialBalance.Data.Queries.WriteUpJournalEntries;

namespace Galdalin.TrialBalance.BL.Queries
{
    public class WriteUpJournalEntryQueries : IWriteUpJournalEntryQueries
    {
        /// <summary>
        /// Assigned once in the constructor.
        /// </summary>
        private readonly IEntityFactory _entityFactory;

        #region Methods and Constructor

        public WriteUpJournalEntryQueries(IEntityFactory entityFactory)
        {

            _entityFactory = entityFactory;

        }
        #endregion Methods and Constructor
    }
}
