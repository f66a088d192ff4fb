/*
 * Applies account updates through IAccountDataQueries and picks the query by request type.
 * UpdateAccount gets only the request's Account, and UpdateAccountFund gets the whole request.
 * Handle(object) is the dispatcher: it chooses one of two typed overloads by runtime type. Each
 * overload rejects null, calls one query and returns Completed. Every member hands any exception
 * to its own TraceAspect OnException and rethrows it unchanged.
 */
using System;
using PostSharp.Aspects;
using PostSharp.ImplementationDetails_32e75173;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
	public class AccountUpdateDataRequestHandler : IRequestHandler
	{
		private readonly IAccountDataQueries _dataQueries;

		public AccountUpdateDataRequestHandler(IAccountDataQueries dataQueries)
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
				TraceAspectsBlock1916To1919.TraceAspect1916.OnException(__args);
				throw;
			}
		}

		public RequestResult Handle(object request)
		{
			RequestResult req;
			try
			{
				// Anything that is not an AccountUpdateDataRequest goes to the fund branch. Null
				// passes that cast and then fails the null check with ArgumentNullException. Any
				// other type throws InvalidCastException at the cast.
				if (request is AccountUpdateDataRequest)
				{
					req = Handle((AccountUpdateDataRequest)request);
				}
				else
				{
					req = Handle((AccountUpdateFundDataRequest)request);
				}
			}
			catch (Exception __ex)
			{
				MethodExecutionArgs __args = new MethodExecutionArgs((object)null, null)
				{
					Exception = __ex
				};
				TraceAspectsBlock1916To1919.TraceAspect1917.OnException(__args);
				throw;
			}
			return req;
		}

		public RequestResult Handle(AccountUpdateDataRequest request)
		{
			RequestResult req;
			try
			{
				if (request == null)
				{
					throw new ArgumentNullException("request");
				}
				// Unlike the fund overload, only request.Account is passed here, not the request
				// itself.
				_dataQueries.UpdateAccount(request.Account);
				req = RequestResult.Completed;
			}
			catch (Exception __ex)
			{
				MethodExecutionArgs __args = new MethodExecutionArgs((object)null, null)
				{
					Exception = __ex
				};
				TraceAspectsBlock1916To1919.TraceAspect1918.OnException(__args);
				throw;
			}
			return req;
		}

		public RequestResult Handle(AccountUpdateFundDataRequest request)
		{
			RequestResult req;
			try
			{
				if (request == null)
				{
					throw new ArgumentNullException("request");
				}
				// The whole request is handed over, so the query reads the fields it needs from
				// it.
				_dataQueries.UpdateAccountFund(request);
				req = RequestResult.Completed;
			}
			catch (Exception __ex)
			{
				MethodExecutionArgs __args = new MethodExecutionArgs((object)null, null)
				{
					Exception = __ex
				};
				TraceAspectsBlock1916To1919.TraceAspect1919.OnException(__args);
				throw;
			}
			return req;
		}
	}
}
