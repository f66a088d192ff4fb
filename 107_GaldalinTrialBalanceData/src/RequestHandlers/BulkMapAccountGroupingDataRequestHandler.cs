/*
 * Hands a BulkMapAccountGroupingDataRequest whole to
 * IBulkMapAccountGroupingDataQueries.MapAccountGroupings. Handle(object) narrows its argument with
 * `as` and calls the typed Handle, which rejects null before querying. Each member passes any
 * exception to its own TraceAspect OnException and rethrows it.
 */
using System;
using PostSharp.Aspects;
using PostSharp.ImplementationDetails_32e75173;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests.MapAccountGrouping;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
	/// <summary>
	/// Passes a grouping request to the data queries and reports Completed when they return.
	/// </summary>
	public class BulkMapAccountGroupingDataRequestHandler : IRequestHandler
	{
		private readonly IBulkMapAccountGroupingDataQueries _dataQueries;

		public BulkMapAccountGroupingDataRequestHandler(IBulkMapAccountGroupingDataQueries dataQueries)
		{
			try
			{
				_dataQueries = dataQueries;
			}
			catch (Exception __ex)
			{
				MethodExecutionArgs __args = new MethodExecutionArgs((object)null, null)
				{
					Exception = __ex
				};
				TraceAspectsBlock1910To1912.TraceAspect1910.OnException(__args);
				throw;
			}
		}

		public RequestResult Handle(object request)
		{
			BulkMapAccountGroupingDataRequest request2;
			RequestResult req;
			try
			{
				// A wrong runtime type becomes null here, so it ends at the typed overload's null
				// check rather than at a cast exception.
				request2 = request as BulkMapAccountGroupingDataRequest;
				req = Handle(request2);
			}
			catch (Exception __ex)
			{
				MethodExecutionArgs __args = new MethodExecutionArgs((object)null, null)
				{
					Exception = __ex
				};
				TraceAspectsBlock1910To1912.TraceAspect1911.OnException(__args);
				throw;
			}
			return req;
		}

		public RequestResult Handle(BulkMapAccountGroupingDataRequest request)
		{
			RequestResult req;
			try
			{
				if (request == null)
				{
					// Null is reported as ArgumentOutOfRangeException, not ArgumentNullException,
					// so callers that catch by exception type must expect this one.
					throw new ArgumentOutOfRangeException("request");
				}
				// The full request is passed, so the query reads its own fields from it.
				_dataQueries.MapAccountGroupings(request);
				req = RequestResult.Completed;
			}
			catch (Exception __ex)
			{
				MethodExecutionArgs __args = new MethodExecutionArgs((object)null, null)
				{
					Exception = __ex
				};
				TraceAspectsBlock1910To1912.TraceAspect1912.OnException(__args);
				throw;
			}
			return req;
		}
	}
}
