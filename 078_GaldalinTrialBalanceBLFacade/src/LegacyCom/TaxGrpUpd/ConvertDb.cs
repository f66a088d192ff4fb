using System.Runtime.InteropServices;
using Galdalin.TrialBalance.BL.Facade.Config;
using Galdalin.TrialBalance.BL.Facade.NonCom;
using Galdalin.TrialBalance.BL.Facade.NonCom.Trace;
using Galdalin.TrialBalance.BL.TaxGroupingUpdate;
using Galdalin.TrialBalance.Infrastructure.Enums;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Facade.LegacyCom.TaxGrpUpd
{
	/// <summary>
	/// COM clients create this class by ProgId and CLSID, so changing either breaks existing
	/// registrations; AutoDual exposes members by their declared order.
	/// </summary>
	[ProgId("TaxGrpUpd.ConvertDB")]
	[Guid("3ACE738A-0F94-413F-A1F6-42BEDFFD8EFA")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	public class ConvertDb : IConvertDb
	{
		#region Constructor(s)

		public ConvertDb()
		{
			// Each COM-created instance runs startup, which only does work the first time in the
			// process.
			FacadeAssemblyStartup.Instance.Start();
		}
		#endregion

		#region Private Fields

		/// <summary>
		/// Holds the value from the last ConvertTaxGrouping call on this instance; stays 0 until
		/// one has run.
		/// </summary>
		private short _prevYear;

		#endregion

		#region Public Interface

		/// <summary>
		/// Accepts and ignores both arguments, so older callers can keep invoking it.
		/// </summary>
		[Trace]
		public void SetVersion(short ignoreInt, string ignoreString = "") { }

		/// <summary>
		/// Gets the previous year set by the last conversion.
		/// </summary>
		/// <returns>Previous year.</returns>
		[Trace]
		public short GetPrevYear() { return _prevYear; }

		/// <summary>
		/// Converts the Tax Grouping.
		/// </summary>
		/// <param name="trialBalanceGuid">GUID of the Tax Binder</param>
		/// <param name="sqlComputerName">Name of the SQL server</param>
		/// <param name="isLocalFileRoom">A value indicating whether the instance is local.</param>
		/// <param name="iBinderYear">Year to be used for conversion</param>
		/// <param name="iVendorTypeId">The id of the tax vendor type.</param>
		/// <param name="intSynchOption">The Synchronization Option</param>
		/// <param name="iGifiMaxYear">Receives the tax year of the conversion.</param>
		/// <returns>The result code of the update.</returns>
		[Trace]
		public short ConvertTaxGrouping(string trialBalanceGuid, string sqlComputerName, bool isLocalFileRoom,
			short iBinderYear, short iVendorTypeId, short intSynchOption, ref short iGifiMaxYear)
		{
			// The shorts are cast straight to the enums with no range check, so an unknown id
			// passes through as an undefined enum value.
			var result = new NonCom.TaxGroupingUpdate().ConvertTaxGrouping(trialBalanceGuid, sqlComputerName, isLocalFileRoom, iBinderYear, (TaxVendorType)iVendorTypeId, (TaxGroupingUpdateAccountClassOption)intSynchOption);

			// Both outputs are set only after the conversion returns; if it throws, iGifiMaxYear
			// and the previous year keep their old values.
			iGifiMaxYear = result.TaxYear;
			_prevYear = result.PrevYear;

			return (short) result.ResultCode;
		}

		#endregion
	}
}
