using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.Data.Requests
{
	/**
 * @category Galdalin.TrialBalance.Data
 */
	[ExportMetaData]
	public class MappedAccountAddDataRequest
	{
		/** Public Types and Enums **/

		/** Private/Protected Fields **/

		private long __TrialBalanceId;
		/// <summary>
		/// Account and group ids are ints while the trial balance id is a long; a value past int
		/// range cannot be carried here.
		/// </summary>
		private int __AccountId;
		private int __GroupId;

		/** Private/Protected ReadOnly Fields **/

		/** Events **/

		/** ReadOnly Properties **/

		/** Public Properties **/
		public long TrialBalanceId {
			get { return __TrialBalanceId; }
			set { __TrialBalanceId = value; }
		}

		public int AccountId {
			get { return __AccountId; }
			set { __AccountId = value; }
		}

		/// <summary>
		/// No check links the group to the trial balance; zero is the unset default.
		/// </summary>
		public int GroupId {
			get { return __GroupId; }
			set { __GroupId = value; }
		}

		/** ReadOnly Protected Properties **/

		/** Public Member Methods **/

		/** ReadOnly Protected Methods **/

		/** Private Methods And Eventhandlers ( those are usually private but in a partial class they might not be) **/
	}
}
