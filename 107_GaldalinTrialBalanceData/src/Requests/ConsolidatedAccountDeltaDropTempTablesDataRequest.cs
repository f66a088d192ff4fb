using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.Data.Requests
{
	/**
 * @category Galdalin.TrialBalance.Data
 */
	[ExportMetaData]
	public class ConsolidatedAccountDeltaDropTempTablesDataRequest
	{
		/** Public Types and Enums **/

		/** Private/Protected Fields **/
		private bool __IsDynaLink;
		/// <summary>
		/// These flags and the id mirror the create request, so a drop should be given the same
		/// values used to create the tables.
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
		/// The trial balance id defaults to zero when unset and is not checked here.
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
