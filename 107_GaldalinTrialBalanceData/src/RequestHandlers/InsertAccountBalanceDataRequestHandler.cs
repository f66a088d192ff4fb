/*
 * Inserts one amount for an account and column of a trial balance through
 * IBalanceDataQueries.InsertAccountBalance. Both Handle overloads bracket their work with a
 * FunctionTraceAspect OnEntry and OnExit pair, and the argument is carried in through __args.
 * Exceptions are routed to an ExceptionTraceAspect and then rethrown. Handle(object) rejects null,
 * narrows the request and calls the typed overload, so a single call passes through two entry/exit
 * pairs.
 */
using System;
using PostSharp.Aspects;
using PostSharp.ImplementationDetails_32e75173;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
	public class InsertAccountBalanceDataRequestHandler : IRequestHandler
	{
		private readonly IBalanceDataQueries _dataQueries;

		public InsertAccountBalanceDataRequestHandler(IBalanceDataQueries dataQueries)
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
				AspectCache4.ExceptionTraceAspect141.OnException(__args);
				throw;
			}
		}

		public RequestResult Handle(object request)
		{
			// Starts at default so the finally block has a value to report even when an exception
			// is thrown before the assignment.
			RequestResult requestResult = default(RequestResult);
			MethodExecutionArgs __args = new MethodExecutionArgs((object)null, new global::PostSharp.Aspects.Internals.Arguments<global::System.Object>
			{
				Arg0 = request
			});
			// OnEntry sees the incoming argument through __args before any check runs.
			AspectCache4.FunctionTraceAspect143.OnEntry(__args);
			try
			{
				if (request == null)
				{
					throw new ArgumentNullException("request");
				}
				// A non-null object of another type becomes null through `as`, and the typed
				// overload then throws ArgumentNullException.
				requestResult = Handle(request as InsertAccountBalanceDataRequest);
				return requestResult;
			}
			catch (Exception __ex)
			{
				__args.Exception = __ex;
				AspectCache4.ExceptionTraceAspect142.OnException(__args);
				throw;
			}
			finally
			{
				// Runs on both exit paths. After a return it holds the result; after an exception
				// it still holds default(RequestResult).
				__args.ReturnValue = requestResult;
				AspectCache4.FunctionTraceAspect143.OnExit(__args);
			}
		}

		public RequestResult Handle(InsertAccountBalanceDataRequest request)
		{
			RequestResult requestResult = default(RequestResult);
			MethodExecutionArgs __args = new MethodExecutionArgs((object)null, new global::PostSharp.Aspects.Internals.Arguments<global::Galdalin.TrialBalance.Data.Requests.InsertAccountBalanceDataRequest>
			{
				Arg0 = request
			});
			AspectCache4.FunctionTraceAspect145.OnEntry(__args);
			try
			{
				if (request == null)
				{
					throw new ArgumentNullException("request");
				}
				// The request's four values are read out and passed separately; no other request
				// field reaches the query.
				_dataQueries.InsertAccountBalance(request.TrialBalance, request.ColumnId, request.AccountId, request.Amount);
				requestResult = RequestResult.Completed;
				return requestResult;
			}
			catch (Exception __ex)
			{
				__args.Exception = __ex;
				AspectCache4.ExceptionTraceAspect144.OnException(__args);
				throw;
			}
			finally
			{
				__args.ReturnValue = requestResult;
				AspectCache4.FunctionTraceAspect145.OnExit(__args);
			}
		}
	}
}
