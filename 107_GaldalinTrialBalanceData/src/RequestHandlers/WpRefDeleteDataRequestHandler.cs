/*
 * Deletes a workpaper reference by passing request.DataModel to
 * IWorkpaperReferenceDataQueries.Delete. Handle(object) narrows its argument with `as` and
 * forwards it to the typed Handle, which rejects null and returns Completed after Delete returns.
 * Each member routes exceptions to its own TraceAspect OnException and rethrows them.
 */
using System;
using PostSharp.Aspects;
using PostSharp.ImplementationDetails_32e75173;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
	public class WpRefDeleteDataRequestHandler : IRequestHandler
	{
		private readonly IWorkpaperReferenceDataQueries _dataQueries;

		public WpRefDeleteDataRequestHandler(IWorkpaperReferenceDataQueries dataQueries)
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
				TraceAspectsBlock1926To1928.TraceAspect1926.OnException(__args);
				throw;
			}
		}

		public RequestResult Handle(object request)
		{
			RequestResult req;
			try
			{
				// A request of another type becomes null and is rejected by the typed overload
				// with ArgumentNullException.
				req = Handle(request as WpRefDeleteDataRequest);
			}
			catch (Exception __ex)
			{
				MethodExecutionArgs __args = new MethodExecutionArgs((object)null, null)
				{
					Exception = __ex
				};
				TraceAspectsBlock1926To1928.TraceAspect1927.OnException(__args);
				throw;
			}
			return req;
		}

		public RequestResult Handle(WpRefDeleteDataRequest request)
		{
			RequestResult req;
			try
			{
				if (request == null)
				{
					throw new ArgumentNullException("request");
				}
				// The query gets only request.DataModel, so whatever identifies the row to delete
				// must be carried in that model.
				_dataQueries.Delete(request.DataModel);
				// Completed is set only when Delete returns normally.
				req = RequestResult.Completed;
			}
			catch (Exception __ex)
			{
				MethodExecutionArgs __args = new MethodExecutionArgs((object)null, null)
				{
					Exception = __ex
				};
				TraceAspectsBlock1926To1928.TraceAspect1928.OnException(__args);
				throw;
			}
			return req;
		}
	}
}
