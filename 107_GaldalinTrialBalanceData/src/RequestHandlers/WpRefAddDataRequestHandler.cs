/*
 * Adds a workpaper reference by passing request.DataModel to IWorkpaperReferenceDataQueries.Add.
 * Handle(object) narrows its argument with `as` and calls the typed Handle, which rejects null and
 * returns Completed once Add returns. Every member sends exceptions to its own TraceAspect
 * OnException and rethrows them.
 */
using System;
using PostSharp.Aspects;
using PostSharp.ImplementationDetails_32e75173;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
	public class WpRefAddDataRequestHandler : IRequestHandler
	{
		private readonly IWorkpaperReferenceDataQueries _dataQueries;

		public WpRefAddDataRequestHandler(IWorkpaperReferenceDataQueries dataQueries)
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
				TraceAspectsBlock1923To1925.TraceAspect1923.OnException(__args);
				throw;
			}
		}

		public RequestResult Handle(object request)
		{
			RequestResult req;
			try
			{
				// Other runtime types become null here and then fail the null check with
				// ArgumentNullException.
				req = Handle(request as WpRefAddDataRequest);
			}
			catch (Exception __ex)
			{
				MethodExecutionArgs __args = new MethodExecutionArgs((object)null, null)
				{
					Exception = __ex
				};
				TraceAspectsBlock1923To1925.TraceAspect1924.OnException(__args);
				throw;
			}
			return req;
		}

		public RequestResult Handle(WpRefAddDataRequest request)
		{
			RequestResult req;
			try
			{
				if (request == null)
				{
					throw new ArgumentNullException("request");
				}
				// Only DataModel is handed to the query, not the request itself.
				_dataQueries.Add(request.DataModel);
				// Reached only if Add returns without throwing.
				req = RequestResult.Completed;
			}
			catch (Exception __ex)
			{
				MethodExecutionArgs __args = new MethodExecutionArgs((object)null, null)
				{
					Exception = __ex
				};
				TraceAspectsBlock1923To1925.TraceAspect1925.OnException(__args);
				throw;
			}
			return req;
		}
	}
}
