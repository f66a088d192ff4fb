/*
 * Signs a user in and builds API objects. CreateApiContext checks the credentials and points the
 * shared data settings at the machine. It then loads the staff record, rejects inactive staff and
 * asks the broker for a token, which it wraps in an ApiContext. Each other method builds one API
 * object over a new ApiInvoker and BrokerClientFactory. The invoker takes the context on each
 * call, so the same context works with every API object.
 */
using System;
using Galdalin.Engagement.API.Binder;
using Galdalin.Engagement.API.Client;
using Galdalin.Engagement.API.FileRoom;
using Galdalin.Engagement.API.License;
using Galdalin.Engagement.API.SignOff;
using Galdalin.Engagement.API.SignOffs;
using Galdalin.Engagement.API.Staff;
using Galdalin.Engagement.API.Staff.StaffRightsGroup;
using Galdalin.Engagement.API.Tab;
using Galdalin.Engagement.API.Team;
using Galdalin.Engagement.API.Workpaper;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.Broker;
using Galdalin.Engagement.Commands.Authentication;
using Galdalin.Engagement.Data;

namespace Galdalin.Engagement.API
{
    public class ApiFactory
    {
        public static IApiContext CreateApiContext(string machineName, bool isCentral, string userName, string password)
        {
            // Sign-in sets and clears the same process-wide data settings that ApiInvoker guards.
            lock (ApiInvoker.DataContextLock)
            {
                // Credentials are checked before the data settings are pointed at this machine
                // below; sign-in leaves them cleared whether or not it succeeds.
                if (!AuthenticateUserCommand.InvokeNoUi(machineName, isCentral, userName, password))
                {
                    throw new Exception("Authentication failure");
                }

                // Set while the lock is held, so no ApiInvoker call can repoint these settings
                // while the staff lookup below runs.
                DataContext.SingletonSqlComputerName = machineName;
                DataContext.SingletonIsCentral = isCentral;

                using (IContext context = Context.Instance)
                {
                    var staff = context.GetStaffByUserId(userName);

                    if (!staff.Active)
                    {
                        // Same message as a bad password, so callers cannot tell an inactive
                        // account from wrong credentials.
                        throw new Exception("Authentication failure");
                    }

                    var brokerClientFactory = new BrokerClientFactory();
                    // This client is disposed on return, but the token outlives it;
                    // ApiContext.Dispose later revokes it through a new client from the same
                    // factory.
                    using (var broker = brokerClientFactory.CreateBrokerClient(new EngagementBrokerInfo(machineName)))
                    {
                        IToken token = broker.GrantToken();

                        // The context keeps the factory so it can reach the broker again when
                        // disposed.
                        var _apiContext = new ApiContext(machineName, isCentral, staff.StaffGuid, token, brokerClientFactory);

                        return _apiContext;
                    }
                }
            }
        }

        public static IClientApi CreateClientApi()
        {
            // A new factory per API object; nothing is shared between API objects except the
            // static lock inside ApiInvoker.
            return new ClientApi(new ApiInvoker(new BrokerClientFactory()));
        }

        public static IBinderApi CreateBinderApi()
        {
            return new BinderApi(new ApiInvoker(new BrokerClientFactory()));
        }

        public static IStaffApi CreateStaffApi()
        {
            return new StaffApi(new ApiInvoker(new BrokerClientFactory()));
        }

        public static ITeamApi CreateTeamApi()
        {
            return new TeamApi(new ApiInvoker(new BrokerClientFactory()));
        }

        public static ILicenseApi CreateLicenseApi()
        {
            return new LicenseApi(new ApiInvoker(new BrokerClientFactory()));
        }

        public static IStaffRightsGroupApi CreateStaffRightsGroupApi()
        {
            return new StaffRightsGroupApi(new ApiInvoker(new BrokerClientFactory()));
        }

        public static IWorkpaperApi CreateWorkpaperApi()
        {
            return new WorkpaperApi(new ApiInvoker(new BrokerClientFactory()));
        }

        public static ITabApi CreateTabApi()
        {
            return new TabApi(new ApiInvoker(new BrokerClientFactory()));
        }

        public static IFileRoomApi CreateFileRoomApi()
        {
            return new FileRoomApi(new ApiInvoker(new BrokerClientFactory()));
        }

        public static ISignoffApi CreateSignoffsApi()
        {
            return new SignoffApi(new ApiInvoker(new BrokerClientFactory()));
        }
    }
}
