using PostSharp.Patterns.Diagnostics;
using System;

namespace Galdalin.TrialBalance.Data.Requests
{
	/**
 * @category Galdalin.TrialBalance.Data
 */
	[ExportMetaData]
	public class JournalEntryLineDeleteDataRequest
	{
		/** Public Types and Enums **/

		/** Private/Protected Fields **/

		private long __TrialBalanceIntId;
		/// <summary>
		/// The id widths differ on purpose: the trial balance id is a long while the entry detail
		/// id is an int, so keep each matching its own key.
		/// </summary>
		private Guid __JournalEntryGuid;
		private int __JournalEntryDetailIntId;

		/** Private/Protected ReadOnly Fields **/

		/** Events **/

		/** ReadOnly Properties **/

		/** Public Properties **/
		public long TrialBalanceIntId {
			get { return __TrialBalanceIntId; }
			set { __TrialBalanceIntId = value; }
		}

		public Guid JournalEntryGuid {
			get { return __JournalEntryGuid; }
			set { __JournalEntryGuid = value; }
		}

		/// <summary>
		/// Nothing checks that this detail id belongs to the entry Guid; callers must pass a
		/// matching pair.
		/// </summary>
		public int JournalEntryDetailIntId {
			get { return __JournalEntryDetailIntId; }
			set { __JournalEntryDetailIntId = value; }
		}

		/** ReadOnly Protected Properties **/

		/** Public Member Methods **/

		/** ReadOnly Protected Methods **/

		/** Private Methods And Eventhandlers ( those are usually private but in a partial class they might not be) **/
	}
}
