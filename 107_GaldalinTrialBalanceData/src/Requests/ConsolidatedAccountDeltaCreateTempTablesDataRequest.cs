using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.Data.Requests
{
	/**
 * @category Galdalin.TrialBalance.Data
 */
	[ExportMetaData]
	public class ConsolidatedAccountDeltaCreateTempTablesDataRequest
	{
		/** Public Types and Enums **/

		/** Private/Protected Fields **/
		private bool __IsDynaLink;
		/// <summary>
		/// The two flags are independent booleans, so both may be true at once; both default to
		/// false.
		/// </summary>
		private bool __IsCanada;
		private long __TrialBalanceId;

		/** Private/Protected ReadOnly Fields **/

		/** Events **/

		/** ReadOnly Properties **/

		/** Public Properties **/
		public bool IsDynaLink {
			get { return __IsDynaLink; }
			set { __IsDynaLink = value; }
		}

		public bool IsCanada {
			get { return __IsCanada; }
			set { __IsCanada = value; }
		}

		/// <summary>
		/// The trial balance id defaults to zero when unset; no check rejects it here.
		/// </summary>
		public long TrialBalanceId {
			get { return __TrialBalanceId; }
			set { __TrialBalanceId = value; }
		}

		/** ReadOnly Protected Properties **/

		/** Public Member Methods **/

		/** ReadOnly Protected Methods **/

		/** Private Methods And Eventhandlers ( those are usually private but in a partial class they might not be) **/
	}
}
