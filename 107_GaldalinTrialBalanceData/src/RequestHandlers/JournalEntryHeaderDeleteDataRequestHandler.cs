/*
 * Deletes one journal entry header through IJournalEntryDataQueries.DeleteJournalEntryHeader.
 * Handle(object) narrows its argument with `as` and forwards it to the typed Handle. The typed
 * Handle rejects null, copies TrialBalanceIntId and JournalEntryGuid into a new
 * JournalEntryHeaderDataModel and passes that model to the query. Each member routes any exception
 * to its own TraceAspect OnException and rethrows it.
 */
using System;
using PostSharp.Aspects;
using PostSharp.ImplementationDetails_32e75173;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests.JournalEntries;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
	public class JournalEntryHeaderDeleteDataRequestHandler : IRequestHandler
	{
		private readonly IJournalEntryDataQueries _journalEntryDataQueries;

		public JournalEntryHeaderDeleteDataRequestHandler(IJournalEntryDataQueries journalEntryDataQueries)
		{
			try
			{
				_journalEntryDataQueries = journalEntryDataQueries;
			}
			catch (Exception __ex)
			{
				MethodExecutionArgs __args = new MethodExecutionArgs((object)null, null)
				{
					Exception = __ex
				};
				TraceAspectsBlock1920To1922.TraceAspect1920.OnException(__args);
				throw;
			}
		}

		public RequestResult Handle(object request)
		{
			RequestResult req;
			try
			{
				// Any other runtime type arrives as null and ends in ArgumentNullException in the
				// typed overload.
				req = Handle(request as JournalEntryHeaderDeleteDataRequest);
			}
			catch (Exception __ex)
			{
				MethodExecutionArgs __args = new MethodExecutionArgs((object)null, null)
				{
					Exception = __ex
				};
				TraceAspectsBlock1920To1922.TraceAspect1921.OnException(__args);
				throw;
			}
			return req;
		}

		public RequestResult Handle(JournalEntryHeaderDeleteDataRequest request)
		{
			JournalEntryHeaderDataModel dataModel;
			RequestResult req;
			try
			{
				if (request == null)
				{
					throw new ArgumentNullException("request");
				}
				// Only these two fields are set; every other property of the model keeps its
				// default, so the query receives only these two values from the request.
				dataModel = new JournalEntryHeaderDataModel
				{
					TrialBalanceIntId = request.TrialBalanceIntId,
					JournalEntryGuid = request.JournalEntryGuid
				};
				_journalEntryDataQueries.DeleteJournalEntryHeader(dataModel);
				// Set after the delete returns, so an exception from the query propagates to the
				// caller instead of Completed.
				req = RequestResult.Completed;
			}
			catch (Exception __ex)
			{
				MethodExecutionArgs __args = new MethodExecutionArgs((object)null, null)
				{
					Exception = __ex
				};
				TraceAspectsBlock1920To1922.TraceAspect1922.OnException(__args);
				throw;
			}
			return req;
		}
	}
}
