/*
 * Exposes one tax call to COM clients as fensaTiaBase.AoDBTax. The constructor runs the facade
 * startup, and UpdateTaxSuffix then passes the binder, workpaper and grouping-list ids unchanged
 * to AoDBTax.UpdateTaxSuffix and returns its boolean result.
 */
using System;
using System.Runtime.InteropServices;

using Galdalin.TrialBalance.BL.Tax;
using Galdalin.TrialBalance.Facade.Config;
using Galdalin.CommonLibrary;

using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.TaxBaseWrappers;

using BinderGuid = System.String;
using WorkpaperGuid = System.String;
using WorkpaperType = System.String;


namespace Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaBase
{
	/// <summary>
	/// AutoDual builds a class interface from the public methods, so both late-bound and
	/// early-bound COM clients can call them through the ProgId and Guid.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisibleAttribute(true)]
	[ProgId("fensaTiaBase.AoDBTax")]
	[Guid("238F9805-1E0F-452E-95B8-1C8440A0F1A0")]
	public class AoDBTax_ComFacade
	{
		#region Constructor
		
		public AoDBTax_ComFacade()
		{
			FacadeAssemblyStartup.Instance.Start();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Update tax suffix on WP
		/// </summary>
		[LanteLio.RefactoringTask.DoAsDescribed("Refactor Facade")]
		public bool UpdateTaxSuffix(string binderGuid, string workpaperGuid, int lGroupingListid)
		{
			// Unlike the date functions, which pass string.Empty as a fallback to
			// ApplicationEntryPoint.Invoke, this call passes no fallback value.
			return ApplicationEntryPoint.Invoke(() =>
				AoDBTax.UpdateTaxSuffix(binderGuid, workpaperGuid, lGroupingListid)
			);
		}

		#endregion
	}
}
