/*
 * Keeps the single Excel Application object as static state shared by the in-process add-in code,
 * and runs the assembly startup from the static constructor before any member is first used.
 * ExcelApp must be assigned before it is read, because the getter throws while it is null;
 * HasApplication lets a caller check first, as BringExcelToTop does.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL.Office.Config.Aop;
using Galdalin.TrialBalance.Infrastructure;
using Microsoft.Office.Interop.Excel;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.BL.Office {
	[GaldalinTraceOnly]
	[ExceptionAspect]
	public class ExcelInProcGlobals {

		static ExcelInProcGlobals()
		{
			((IStartup2)Galdalin.TrialBalance.BL.Office.Config.AssemblyStartup.Instance).Start();
			
		}

		private static Application _application;
		public static Application ExcelApp {
			set { _application = value; }
			get {
				if (_application == null) {
					throw new ApplicationException("Invalid call to ExcelInProcGlobals.Application (_application == null)");
				}
				return _application;
			}
		}

		public static bool HasApplication {
			get {
				return _application != null;
			}
		}

		// This method is called from OFFICE AddIn -> Connect.OnStartupComplete
		public static void BringExcelToTop()
		{
			if (HasApplication) {
				ExcelGlobalFunctions.BringToTop(ExcelApp);
			}
		}

	}
}
