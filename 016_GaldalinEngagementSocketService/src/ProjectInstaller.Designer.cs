  using System.Configuration.Install;
  using System.ServiceProcess;
  using Galdalin.CommonLibrary;
  using Galdalin.CommonLibrary.Tracing;
  
  namespace Galdalin.Engagement.SocketService
  {
      [System.ComponentModel.RunInstaller(true)]
      [ExceptionTrace]
      public class ProjectInstaller : Installer
      {
          private System.ComponentModel.IContainer components;

          public ProjectInstaller()
          {
              InitializeComponent();
          }
  
          protected override void Dispose(bool disposing)
          {
              if (disposing && components != null)
              {
                  components.Dispose();
              }
  
              base.Dispose(disposing);
          }
  
          private void InitializeComponent()
          {
               var processInstaller = new ServiceProcessInstaller {
                   Account = ServiceAccount.NetworkService,
                   Password = null,
                   Username = null
               };
  
               var serviceInstaller = new ServiceInstaller {
                   Description = "Galdalin Engagment Socket Service",
                   ServiceName = "Galdalin Engagment Socket Service",
                   StartType = ServiceStartMode.Automatic
               };
  
               Installers.AddRange(new Installer[] {
                  processInstaller,
                  serviceInstaller
               });
          }
      }
  }
