/*
 * Builds the objects a caller needs for the trial balance API. CreateApiContext signs a user in
 * and returns a context holding the machine, central flag, staff GUID, broker token and license
 * flags. Each Create...Api method wraps a new ApiInvoker around a new BrokerClientFactory. The API
 * classes shown here pass that context to ApiInvoker, which checks its token and license flag
 * before running a call.
 */
using System;
using System.Linq;
using Galdalin.Engagement.BL.Features.Broker;

namespace Galdalin.TrialBalance.Api
{
	public class ApiFactory
	{
		public static IApiContext CreateApiContext(string machineName, bool isCentral, string userName, string password)
		{
			// Sign-in sets and clears the same process-wide data settings that ApiInvoker guards.
			lock (ApiInvoker.DataContextLock)
			{
				// If authentication fails, a plain Exception is thrown before any data setting
				// changes, so the previous machine name and central flag stay in place.
				var isAuthenticated = Galdalin.Engagement.Commands.Authentication.AuthenticateUserCommand.InvokeNoUi(machineName, isCentral, userName, password);
				if (!isAuthenticated)
				{
					throw new Exception("Authentication failure");
				}

				// The engagement data context is pointed at the signed-in machine only after
				// authentication succeeds, and before Context.Instance below reads staff and
				// licenses from it.
				Galdalin.Engagement.Data.DataContext.SingletonSqlComputerName = machineName;
				Galdalin.Engagement.Data.DataContext.SingletonIsCentral = isCentral;

				using (var engagementContext = Galdalin.Engagement.BL.Context.Instance)
				{
					var staff = engagementContext.GetStaffByUserId(userName);
					var isDefaultUser = staff.StaffGuid.Equals(Galdalin.Engagement.BL.Entities.Constants.DefaultAdminStaffGuid);
					// True only if at least one trial balance license belongs to this staff member
					// and is not marked unassigned. Licenses of other types, other staff or
					// unassigned ones do not count.
					var hasTBLicense =
						engagementContext.GetAllLicenses()
							.Where(l => l.LicenseType.LicenseGuid == Galdalin.Engagement.BL.Entities.Enums.LicenseTypeGuidConstants.TrialBalance)
							.Where(l => l.Staff.StaffGuid == staff.StaffGuid)
							.Where(l => !l.Unassigned)
							.ToList()
							.Count > 0;

					var factory = new BrokerClientFactory();
					// The broker client is disposed once it has granted the token, while the
					// factory itself is handed on to the ApiContext.
					using (var client = factory.CreateBrokerClient(new EngagementBrokerInfo(machineName)))
					{
						var token = client.GrantToken();
						return new ApiContext(machineName, isCentral, staff.StaffGuid.Guid, token, factory, hasTBLicense, isDefaultUser);
					}
				}
			}
		}

		/// <summary>
		/// Each Create...Api method builds its own ApiInvoker and BrokerClientFactory, so API
		/// objects share no instance state. They share only ApiInvoker's static lock and the
		/// process-wide data settings it sets.
		/// </summary>
		public static IAccountClassApi CreateAccountClassApi()
		{
			return new AccountClassApi(new ApiInvoker(new BrokerClientFactory()));
		}

		public static IAccountTypeApi CreateAccountTypeApi()
		{
			return new AccountTypeApi(new ApiInvoker(new BrokerClientFactory()));
		}

		public static IAccountApi CreateAccountApi()
		{
			return new AccountApi(new ApiInvoker(new BrokerClientFactory()));
		}

		public static IFundApi CreateFundApi()
		{
			return new FundApi(new ApiInvoker(new BrokerClientFactory()));
		}
		public static IFundTypeApi CreateFundTypeApi()
		{
			return new FundTypeApi(new ApiInvoker(new BrokerClientFactory()));
		}

		public static IFundSubTypeApi CreateFundSubTypeApi()
		{
			return new FundSubTypeApi(new ApiInvoker(new BrokerClientFactory()));
		}

		public static IGroupingApi CreateGroupingApi()
		{
			return new GroupingApi(new ApiInvoker(new BrokerClientFactory()));
		}

		public static IGroupingListApi CreateGroupingListApi()
		{
			return new GroupingListApi(new ApiInvoker(new BrokerClientFactory()));
		}
		public static ISubGroupApi CreateSubGroupApi()
		{
			return new SubGroupApi(new ApiInvoker(new BrokerClientFactory()));
		}

		public static IPeriodBalanceTypeApi CreatePeriodBalanceTypeApi()
		{
			return new PeriodBalanceTypeApi(new ApiInvoker(new BrokerClientFactory()));
		}

		public static IRatioClassApi CreateRatioClassApi()
		{
			return new RatioClassApi(new ApiInvoker(new BrokerClientFactory()));
		}
	}
}
