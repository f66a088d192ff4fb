  /*
   * Runs the process as a Windows service and hands one SocketService to the service control
   * manager, which then calls its start and stop methods.
   */
  using System.Configuration.Install;
  using Galdalin.CommonLibrary;
  using Galdalin.CommonLibrary.Tracing;
  
  namespace Galdalin.Engagement.SocketService
  {
      [ExceptionTrace]
      static class Program
      {
          /// <summary>
          /// The main entry point for the application.
          /// </summary>
          static void Main()
          {
              // ServiceBase.Run blocks until the service stops, so Main returns only after the
              // service control manager has ended the service.
              System.ServiceProcess.ServiceBase.Run(new System.ServiceProcess.ServiceBase[] {
                  new SocketService()
              });
          }
      }
  }
