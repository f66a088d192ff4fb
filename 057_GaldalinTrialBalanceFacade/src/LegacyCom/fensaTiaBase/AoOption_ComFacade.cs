/*
 * Gives COM callers the application path through the AppPath property, after the constructor has
 * run the facade assembly startup.
 */
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Runtime.InteropServices;

namespace Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaBase
{
  [ProgId("fensaTiaBase.AoOption")]
  [Guid("2869CFE3-C350-406D-A496-A24C2F0F1430")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  [ComVisible(true)]
  public class AoOption_ComFacade
  {
    public AoOption_ComFacade()
    {
      Config.FacadeAssemblyStartup.Instance.Start();
    }

    public string AppPath
    {
      // Unlike the other facades, this passes ConfigurableExceptionHandler.Show.Yes as a third
      // argument.
      get { return ApplicationEntryPoint.Invoke(() => GlobalPaths.AppPath, string.Empty, ConfigurableExceptionHandler.Show.Yes); }
    }
  }
}
