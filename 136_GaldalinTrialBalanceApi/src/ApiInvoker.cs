/*
 * Runs API calls against the database named by the caller's context. It validates the context
 * first. Then, under one static lock, it points the Engagement, TB and WM data contexts at the
 * context's machine and central flag and runs the call. The lock is held for the whole call, so
 * another thread cannot switch those process-wide settings partway through.
 */
using System;
using Galdalin.Engagement.BL.Features.Broker;
using Galdalin.TrialBalance.Api.Properties;
using Galdalin.TrialBalance.Data;
using DataContext = Galdalin.Engagement.Data.DataContext;

namespace Galdalin.TrialBalance.Api
{
	internal class ApiInvoker : IApiInvoker
	{
		private readonly IBrokerClientFactory _brokerClientFactory;

		/// <summary>
		/// ApiFactory.CreateApiContext takes the same lock, because it changes the same engagement
		/// settings during sign-in.
		/// </summary>
		internal static readonly object DataContextLock = new object();

		public ApiInvoker() :
			this(new BrokerClientFactory())
		{
		}

		public ApiInvoker(IBrokerClientFactory brokerClientFactory)
		{
			_brokerClientFactory = brokerClientFactory;
		}

		public T Invoke<T>(IApiContext apiContext, Func<T> apiCall, bool requireLicense = false)
		{
			// Validation runs outside the lock, so a missing license or a bad token fails without
			// waiting on other calls.
			ValidateContext(apiContext, requireLicense);

			lock (DataContextLock)
			{
				Engagement.Data.DataContext.SingletonSqlComputerName = apiContext.MachineName;
				Engagement.Data.DataContext.SingletonIsCentral = apiContext.IsCentral;

				Data.TBDataContext.SingletonSqlComputerName = apiContext.MachineName;
				Data.TBDataContext.SingletonIsCentral = apiContext.IsCentral;

				Data.WMDataContext.SingletonSqlComputerName = apiContext.MachineName;
				Data.WMDataContext.SingletonIsCentral = apiContext.IsCentral;

				return apiCall.Invoke();
			}
		}
		public void Invoke(IApiContext apiContext, Action apiCall, bool requireLicense = false)
		{
			// Wraps the action in a function that returns true, so validation and locking live in
			// the single generic path.
			Invoke(apiContext, () => { apiCall.Invoke(); return true; }, requireLicense);
		}

        protected virtual void ValidateContext(IApiContext apiContext, bool RequireLicense)
		{
			if (apiContext == null)
				throw new ArgumentNullException("apiContext");

			if (RequireLicense && !apiContext.HasTbLicense)
			{
				throw new UnauthorizedAccessException(Resource.TB_LICENSE_REQUIRED);
			}

			using (var client = _brokerClientFactory.CreateBrokerClient(new EngagementBrokerInfo(apiContext.MachineName)))
			{
				// The token is checked with the broker on the context's machine on every call, so
				// a token that has expired since sign-in is rejected with ArgumentException.
				if (!client.IsTokenValid(apiContext.Token))
					throw new ArgumentException(Resource.EXPIRED_TOKEN);
			}
		}
	}
}
