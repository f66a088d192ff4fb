/*
 * Deletes all journal entries for one trial balance, identified by the request's
 * TrialBalanceIntId. The query is given a new TrialBalanceDataModel with only that id set.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using System;

namespace Galdalin.TrialBalance.Data.RequestHandlers.JournalEntries
{
  public class JournalEntryDeleteAllDataRequestHandler : IRequestHandler
  {
    private readonly IJournalEntryDataQueries _journalEntryDataQueries;

    public JournalEntryDeleteAllDataRequestHandler(IJournalEntryDataQueries journalEntryDataQueries)
    {
      _journalEntryDataQueries = journalEntryDataQueries;
    }

    public RequestResult Handle(object request)
    {
      // Both a null request and a request of another type reach the typed overload as null, so
      // both throw ArgumentNullException("request").
      return Handle(request as JournalEntryDeleteAllDataRequest);
    }

    public RequestResult Handle(JournalEntryDeleteAllDataRequest request)
    {
      if (request == null) throw new ArgumentNullException("request");
      
      // Only TrialBalanceIntId is filled in; every other model property keeps its default value.
      var tbModel = new TrialBalanceDataModel() { TrialBalanceIntId = request.TrialBalanceIntId };
      _journalEntryDataQueries.DeleteAllJournalEntries(tbModel);

      return RequestResult.Completed;
    }
  }
}
