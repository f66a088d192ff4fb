/*
 * Forwards an UpdateFederalTaxJournalEntriesM3TypeRequest unchanged to
 * IJournalEntryDataQueries.UpdateFederalTaxJournalEntriesM3Type and returns Completed.
 * Handle(object) narrows its argument with `as` and calls the typed Handle. Each of the three
 * members passes any exception to its own TraceAspect OnException and rethrows it.
 */
using System;
using PostSharp.Aspects;
using PostSharp.ImplementationDetails_32e75173;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
	/// <summary>
	/// class UpdateFederalTaxJournalEntriesM3TypeRequestHandler : IRequestHandler<UpdateFederalTaxJournalEntriesM3TypeRequest>, IRequestHandler
	/// </summary>
	public class UpdateFederalTaxJournalEntriesM3TypeRequestHandler : IRequestHandler<UpdateFederalTaxJournalEntriesM3TypeRequest>, IRequestHandler
	{
		/// <summary>
		/// Assigned once in the constructor; both Handle overloads call through it.
		/// </summary>
		private readonly IJournalEntryDataQueries _queries;

		/// <summary>
		/// .ctor
		/// </summary>
		/// <param name="queries">The queries.</param>
		public UpdateFederalTaxJournalEntriesM3TypeRequestHandler(IJournalEntryDataQueries queries)
		{
			try
			{
				_queries = queries;
			}
			catch (Exception __ex)
			{
				MethodExecutionArgs __args = new MethodExecutionArgs((object)null, null)
				{
					Exception = __ex
				};
				TraceAspectsBlock1907To1909.TraceAspect1907.OnException(__args);
				throw;
			}
		}

		/// <summary>
		/// Handle
		/// </summary>
		/// <param name="request">The request.</param>
		public RequestResult Handle(UpdateFederalTaxJournalEntriesM3TypeRequest request)
		{
			// Set only after the query returns, so a failing update never reports Completed.
			RequestResult req;
			try
			{
				// No null check is made here, so a null request is passed to the query as it is,
				// including one produced by a failed cast in Handle(object).
				_queries.UpdateFederalTaxJournalEntriesM3Type(request);
				req = RequestResult.Completed;
			}
			catch (Exception __ex)
			{
				MethodExecutionArgs __args = new MethodExecutionArgs((object)null, null)
				{
					Exception = __ex
				};
				TraceAspectsBlock1907To1909.TraceAspect1908.OnException(__args);
				// The bare throw; keeps the original stack trace after the aspect has seen the
				// exception.
				throw;
			}
			return req;
		}

		public RequestResult Handle(object request)
		{
			RequestResult req;
			try
			{
				// A wrong runtime type gives null here rather than an InvalidCastException.
				req = Handle(request as UpdateFederalTaxJournalEntriesM3TypeRequest);
			}
			catch (Exception __ex)
			{
				MethodExecutionArgs __args = new MethodExecutionArgs((object)null, null)
				{
					Exception = __ex
				};
				TraceAspectsBlock1907To1909.TraceAspect1909.OnException(__args);
				throw;
			}
			return req;
		}
	}
}
