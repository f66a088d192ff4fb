/*
 * Deletes every account of one trial balance through IAccountDataQueries.DeleteAllAccounts and
 * returns Completed. Handle(object) narrows its argument with `as` and forwards it to the typed
 * Handle, which passes request.TrialBalanceId to the query. Each of the three members wraps its
 * body so that any exception goes to its own TraceAspect OnException and is then rethrown.
 */
using System;
using PostSharp.Aspects;
using PostSharp.ImplementationDetails_32e75173;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
	/// <summary>
	/// class AccountDeleteAllRequestDataHandler : IRequestHandler<AccountDeleteAllDataRequest>, IRequestHandler
	/// </summary>
	public class AccountDeleteAllRequestDataHandler : IRequestHandler<AccountDeleteAllDataRequest>, IRequestHandler
	{
		/// <summary>
		/// Set once by the constructor and shared by both Handle overloads.
		/// </summary>
		private readonly IAccountDataQueries _dataQueries;

		/// <summary>
		/// .ctor
		/// </summary>
		/// <param name="dataQueries">The data queries.</param>
		public AccountDeleteAllRequestDataHandler(IAccountDataQueries dataQueries)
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
				// A bare throw; after the aspect call keeps the original exception and its stack
				// trace for the caller.
				TraceAspectsBlock1913To1915.TraceAspect1913.OnException(__args);
				throw;
			}
		}

		/// <summary>
		/// Handle
		/// </summary>
		/// <param name="request">The request.</param>
		public RequestResult Handle(AccountDeleteAllDataRequest request)
		{
			RequestResult req;
			try
			{
				_dataQueries.DeleteAllAccounts(request.TrialBalanceId);
				// Assigned only after DeleteAllAccounts returns, so a query that throws never
				// yields Completed.
				req = RequestResult.Completed;
			}
			catch (Exception __ex)
			{
				MethodExecutionArgs __args = new MethodExecutionArgs((object)null, null)
				{
					Exception = __ex
				};
				TraceAspectsBlock1913To1915.TraceAspect1914.OnException(__args);
				throw;
			}
			return req;
		}

		public RequestResult Handle(object request)
		{
			RequestResult req;
			try
			{
				// `as` gives null for any other runtime type instead of throwing, so in that case
				// the typed overload receives null.
				req = Handle(request as AccountDeleteAllDataRequest);
			}
			catch (Exception __ex)
			{
				MethodExecutionArgs __args = new MethodExecutionArgs((object)null, null)
				{
					Exception = __ex
				};
				TraceAspectsBlock1913To1915.TraceAspect1915.OnException(__args);
				throw;
			}
			return req;
		}
	}
}
