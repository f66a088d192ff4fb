using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.Data.Requests
{
	/**
 * @category Galdalin.TrialBalance.Data
 */
	[ExportMetaData]
	public class ConsolidatedCalculateBalanceDataRequest
	{
		/** Public Types and Enums **/

		/** Private/Protected Fields **/
		private long __TrialBalanceId;
		/// <summary>
		/// Prior periods are held in a short, so counts are limited to 32767; zero is the default
		/// when unset and nothing here rejects negatives.
		/// </summary>
		private short __NumberOfPriorPeriods;

		/** Private/Protected ReadOnly Fields **/

		/** Events **/

		/** ReadOnly Properties **/

		/** Public Properties **/
		public long TrialBalanceId {
			get { return __TrialBalanceId; }
			set { __TrialBalanceId = value; }
		}

		public short NumberOfPriorPeriods {
			get { return __NumberOfPriorPeriods; }
			set { __NumberOfPriorPeriods = value; }
		}

		/** ReadOnly Protected Properties **/

		/** Public Member Methods **/

		/** ReadOnly Protected Methods **/

		/** Private Methods And Eventhandlers ( those are usually private but in a partial class they might not be) **/
	}
}
