using System.ServiceProcess;
using System.Configuration.Install;

namespace PortalToEngagementService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[]
            {
                new P2EWinService1()
            };
            // Blocks while the service runs; the process hosts just this one service.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
