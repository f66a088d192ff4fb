using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.Data.Requests
{
	/**
 * @category Galdalin.TrialBalance.Data
 */
	[ExportMetaData]
	public class ConsolidatedPreconsolAndConsulRangeDeleteDataRequest
	{
		/** Public Types and Enums **/

		/** Private/Protected Fields **/
		private long __TrialBalanceId;
		/// <summary>
		/// Start and end are plain shorts with no ordering check; a start above the end is carried
		/// as given.
		/// </summary>
		private short __StartColumnId;
		private short __EndColumnId;

		/** Private/Protected ReadOnly Fields **/

		/** Events **/

		/** ReadOnly Properties **/

		/** Public Properties **/
		public long TrialBalanceId {
			get { return __TrialBalanceId; }
			set { __TrialBalanceId = value; }
		}

		public short StartColumnId {
			get { return __StartColumnId; }
			set { __StartColumnId = value; }
		}

		/// <summary>
		/// Both bounds default to zero, so an unset request names column zero for each.
		/// </summary>
		public short EndColumnId {
			get { return __EndColumnId; }
			set { __EndColumnId = value; }
		}

		/** ReadOnly Protected Properties **/

		/** Public Member Methods **/

		/** ReadOnly Protected Methods **/

		/** Private Methods And Eventhandlers ( those are usually private but in a partial class they might not be) **/
	}
}
