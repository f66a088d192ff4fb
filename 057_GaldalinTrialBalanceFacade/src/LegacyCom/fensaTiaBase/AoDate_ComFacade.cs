using System;
using System.Runtime.InteropServices;

using Galdalin.TrialBalance.Facade.Config;
using Galdalin.CommonLibrary;

using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL;

namespace Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaBase
{
	/// <summary>
	/// AutoDual COM class; renaming or reordering these date functions changes the interface COM
	/// callers are bound to.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisibleAttribute(true)]
	[ProgId("fensaTiaBase.AoDate")]
	[Guid("80DC602E-69D4-443F-8EC7-481156028798")]
	public class AoDate_ComFacade
	{
		#region Constructor
		
		public AoDate_ComFacade()
		{
			FacadeAssemblyStartup.Instance.Start();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns the binder's period sequence type name, or an empty string when the binder is
		/// not found or any call fails.
		/// </summary>
		public string PERIODSQ(string binderGuid)
		{
			return ApplicationEntryPoint.Invoke(() =>
			{
				// The context is disposed on every call, so nothing read from it outlives this
				// lambda.
				using (var c = Context.Instance) 
				{
					IBinderEntity binder = c.GetBinder(binderGuid);
					return binder != null ? binder.PeriodSequenceTypeName : string.Empty;
				}
			}, string.Empty);
		}

		/// <summary>
		/// CYBDATE (binderguid)
		///   returns String data type
		///   returns the textual date of this year's beginning.
		/// </summary>
		public string CYBDATE(string binderGuid)
		{
			return ApplicationEntryPoint.Invoke(() =>
				AutoAppProxy.CYBDATE(binderGuid)
			, string.Empty);
		}

		/// <summary>
		/// CYEDATE (bindergUID)
		///   returns String data type
		///   returns the textual date of the end of the year in this binder.
		/// </summary>
		public string CYEDATE(string binderGuid)
		{
			return ApplicationEntryPoint.Invoke(() =>
			{
				using (var c = Context.Instance)
				{
					IBinderEntity binder = c.GetBinder(binderGuid);
					// An unknown binder and an unset year-end date both give an empty string, so
					// callers cannot tell the two apart.
					return binder == null || !binder.CyeDate.HasValue ? string.Empty : binder.CyeDate.Value.ToString(Localizer.DateFormatLong);
				}
			}, string.Empty);
		}


		/// <summary>
		/// CPEDATE (bindergUID)
		///   returns String data type
		///   returns the textual date of the end of the current period in this binder.
		/// </summary>
		public string CPEDATE(string binderGuid)
		{
			return ApplicationEntryPoint.Invoke(() =>
			{
				using (var c = Context.Instance)
				{
					IBinderEntity binder = c.GetBinder(binderGuid);
					// Same empty-string rule as CYEDATE, applied to the current period end.
					return binder == null || !binder.CpeDate.HasValue ? string.Empty : binder.CpeDate.Value.ToString(Localizer.DateFormatLong);
				}
			}, string.Empty);
		}

		/// <summary>
		/// CPBDATE (bindergUID)
		///   returns String data type
		///   returns the textual date of the beginning of the current period in this binder.
		/// </summary>
		public string CPBDATE(string binderGuid)
		{
			return ApplicationEntryPoint.Invoke(() =>
			{
				using (var c = Context.Instance)
				{
					IBinderEntity binder = c.GetBinder(binderGuid);
					// Same empty-string rule as CYEDATE, applied to the current period beginning.
					return binder == null || !binder.CpbDate.HasValue ? string.Empty : binder.CpbDate.Value.ToString(Localizer.DateFormatLong);
				}
			}, string.Empty);
		}

		/// <summary>
		///   Given a binder and a period number, this function returns the date in 
		///   textual format.
		///   
		/// PYEDATE (bindergUID,  nPeriod)
		///   returns String data type
		/// </summary>
		/// <param name="binderGuid">Binder UID</param>
		/// <param name="nPeriod">Period As Integer - The Period Index to get the date for</param>
		public string PYEDATE(string binderGuid, int nPeriod)
		{
			return ApplicationEntryPoint.Invoke(() =>
				AutoAppProxy.PYEDATE(binderGuid, nPeriod)
			, string.Empty);
		}

		/// <summary>
		/// Beginning date of period nPeriod as text; empty string if the call fails.
		/// </summary>
		public string PPBDATE(string binderGuid, int nPeriod)
		{
			return ApplicationEntryPoint.Invoke(() =>
				AutoAppProxy.PPBDATE(binderGuid, nPeriod)
			, string.Empty);
		}

		/// <summary>
		/// End date of period nPeriod as text; empty string if the call fails.
		/// </summary>
		public string PPEDATE(string binderGuid, int nPeriod)
		{
			return ApplicationEntryPoint.Invoke(() =>
				AutoAppProxy.PPEDATE(binderGuid, nPeriod)
			, string.Empty);
		}

		/// <summary>
		/// Rewrites typed date text in the local format; empty string when the input cannot be
		/// handled.
		/// </summary>
		public string CleanUpDate(string inputDate)
		{
			return ApplicationEntryPoint.Invoke(() =>
				DateFunctions.LocalizeTextualDate(inputDate)
			, string.Empty);
		}

		#endregion
	}
}
