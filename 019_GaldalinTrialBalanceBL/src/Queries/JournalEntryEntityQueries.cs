using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Queries.TbBin;

namespace Galdalin.TrialBalance.BL.Queries;

/// <inheritdoc />
public class JournalEntryEntityQueries: IJournalEntryEntityQueries
{
    private readonly IJournalEntryDataQueries _dataQueries;
    private readonly IEntityFactory _entityFactory;

    /// <summary>
    ///     Injection constructor
    /// </summary>
    /// <param name="entityFactory"></param>
    /// <param name="dataQueries"></param>
    public JournalEntryEntityQueries(IEntityFactory entityFactory, IJournalEntryDataQueries dataQueries)
    {
        // Both dependencies are stored as given; no null checks are made, so a missing one fails
        // only on first use.
        _dataQueries = dataQueries;
        _entityFactory = entityFactory;
    }

    /// <summary>Gets all of the journal entry line items from the database using the
    /// specified journal entry as a base filter</summary>
    /// <param name="journalEntryEntity"> the journal entry entity</param>
    /// <param name="journalEntryHeaderDataModel"></param>
    /// <returns> The Journal Entry Line Entities of lines from the database</returns>
    public List<IJournalEntryLineEntity> AllLines(IJournalEntryEntity journalEntryEntity,
        JournalEntryHeaderDataModel journalEntryHeaderDataModel)
    {
        // Lines are read from the data layer using the trial balance behind the entry plus the
        // header, then each is wrapped by the factory with the same entry as parent. Every call
        // queries again, so a fresh list comes back each time.
        return _dataQueries.GetAllLines(journalEntryEntity.TrialBalance.DataModel, journalEntryHeaderDataModel)
            .Select(dm => _entityFactory.CreateJournalEntryDetail(journalEntryEntity, dm))
            .ToList();
    }

    /// <summary>Creates Journal Entry Line Entities out of the Journal Entry Line Data Models given
    /// for the given journal entry entity</summary>
    /// <param name="journalEntryEntity"> the base journal entry entity</param>
    /// <param name="journalEntryHeaderDataModel"></param>
    /// <param name="journalEntryLineDataModels"> the journal entry line data models</param>
    public List<IJournalEntryLineEntity> AllLines(IJournalEntryEntity journalEntryEntity,
        JournalEntryHeaderDataModel journalEntryHeaderDataModel,
        List<JournalEntryDetailDataModel> journalEntryLineDataModels)
    {
        // This overload reads nothing from the database; it only wraps the given models in order.
        // The header parameter goes unused here, and an empty list gives an empty result.
        return journalEntryLineDataModels.Select(dm => _entityFactory.CreateJournalEntryDetail(journalEntryEntity, dm))
            .ToList();
    }
}
