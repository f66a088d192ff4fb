/*
 * Runs the policy listener and the engagement service as one Windows service. OnStart creates a
 * PolicyRequestService and an AppService and starts them in that order, and OnStop shuts them down
 * in the same order. Both fields are assigned only in OnStart, so OnStop relies on OnStart having
 * run.
 */
using System.ServiceProcess;
using PortalToEngagementService;

namespace PortalToEngagementService
{
    public partial class P2EWinService1 : ServiceBase
    {
        #region Data Members
        private PolicyRequestService PolicySvc;
        private AppService EngageSvc;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public P2EWinService1()
        {
            InitializeComponent();
        }
        #endregion

        #region On Start and Stop Service
        /// <summary>
        /// onstart service
        /// </summary>
        /// <param name="args"></param>
        protected override void OnStart(string[] args)
        {
            PolicySvc = new PolicyRequestService();
            EngageSvc = new AppService();

            // PolicySvc.Startup returns once its listener threads are launched, so EngageSvc
            // starts without waiting for the policy sockets to bind.
            PolicySvc.Startup();
            EngageSvc.Startup();
        }

        /// <summary>
        /// OnStop Service
        /// </summary>
        protected override void OnStop()
        {
            PolicySvc.Shutdown();
            EngageSvc.Shutdown();
        }
        #endregion
    }
}
