/*
 * Gives COM clients the funds entry points as fensaTiaFrm.GaldalinTrialBalanceFunds. Each instance
 * runs the facade startup before any call. LoadFundsSetup builds a legacy COM command context from
 * the binder, the workpaper and the converted location, then runs FundsSetupCommand through
 * ApplicationEntryPoint.Invoke. LoadPasteFundImport is only a placeholder that rejects every call.
 */
using System;


using System.Runtime.InteropServices;
using System.Security.Principal;


using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Interop;


using Galdalin.TrialBalance;
using Galdalin.TrialBalance.Commands;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Operations;
using Galdalin.TrialBalance.Commands.Extensions;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Facade.Config;
using Galdalin.TrialBalance.Infrastructure;


using HWND = System.Int32;


namespace Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaFrm
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	[ProgId("fensaTiaFrm.GaldalinTrialBalanceFunds")]
	[Guid("069A54FB-894E-4986-ACD0-3716E5D1A6C6")]
	public class GaldalinTrialBalanceFunds_ComFacade
	{
		#region Constructor
		
		public GaldalinTrialBalanceFunds_ComFacade()
		{
			FacadeAssemblyStartup.Instance.Start();
		}

		#endregion
		

		#region Methods

		public string LoadPasteFundImport(string binderGuid, string workpaperGuid, Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaBase.EnumTBLocation eTBLocation)
		{
			// The exception message is the name of this method, as returned by
			// Reflector.GetFunctionName.
			throw new NotSupportedException(Reflector.GetFunctionName(true));
		}

		/// <summary>
		/// COM callers that leave out the location get eBinder.
		/// </summary>
		public string LoadFundsSetup(string binderGuid, string workpaperGuid, Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaBase.EnumTBLocation eTBLocation = Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaBase.EnumTBLocation.eBinder)
		{
			// The context tags the call as fensaTia and CommandId.FundsSetup. ConvertEnumSafely
			// turns the COM-facing EnumTBLocation into the value the context needs. The command's
			// result is cast to WorkpaperGuid and returned as the string.
			return (WorkpaperGuid)ApplicationEntryPoint.Invoke(() =>
				FundsSetupCommand.Invoke(
					CommandContextLegacyCom.CreateInstance(HostProcessType.fensaTia, CommandId.FundsSetup, binderGuid, workpaperGuid, eTBLocation.ConvertEnumSafely()))
			);
		}

		#endregion
	}
}
