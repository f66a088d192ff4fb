using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.Data.Requests
{
	/**
 * @category Galdalin.TrialBalance.Data
 */
	[ExportMetaData]
	public class ConsolidatedPreconsolAndConsolDeleteOnePriorPeriodDataRequest
	{
		/** Public Types and Enums **/

		/** Private/Protected Fields **/
		private long __TrialBalanceId;
		/// <summary>
		/// The two column ids are independent shorts; nothing ties the preconsolidated column to
		/// the consolidated one.
		/// </summary>
		private short __PreconsolidatedColumnId;
		private short __ConsolidatatedColumnId;

		/** Private/Protected ReadOnly Fields **/

		/** Events **/

		/** ReadOnly Properties **/

		/** Public Properties **/
		public long TrialBalanceId {
			get { return __TrialBalanceId; }
			set { __TrialBalanceId = value; }
		}

		public short PreconsolidatedColumnId {
			get { return __PreconsolidatedColumnId; }
			set { __PreconsolidatedColumnId = value; }
		}

		/// <summary>
		/// The property keeps its name as spelled, so callers must use this exact spelling.
		/// </summary>
		public short ConsolidatatedColumnId {
			get { return __ConsolidatatedColumnId; }
			set { __ConsolidatatedColumnId = value; }
		}

		/** ReadOnly Protected Properties **/

		/** Public Member Methods **/

		/** ReadOnly Protected Methods **/

		/** Private Methods And Eventhandlers ( those are usually private but in a partial class they might not be) **/
	}
}
