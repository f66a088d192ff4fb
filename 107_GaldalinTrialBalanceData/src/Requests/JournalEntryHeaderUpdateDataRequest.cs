using System;

namespace Galdalin.TrialBalance.Data.Requests
{
	/// <summary>
	/// The request object that is supplied for updating journal entry header data.</summary>
	public class JournalEntryHeaderUpdateDataRequest
	{
		/// <summary>
		/// Gets or sets the trial balance integer id.
		/// </summary>
		/// <value>The trial balance integer id.</value>
		public long TrialBalanceIntId { get; set; }

		/// <summary>
		/// Gets or sets the journal entry unique key.
		/// </summary>
		/// <value>The unique key.</value>
		public Guid JournalEntryGuid { get; set; }

		/// <summary>
		/// Gets or sets the journal entry no.
		/// </summary>
		/// <value>The journal entry no.</value>
		public int JournalEntryNo { get; set; }

		/// <summary>
		/// Gets or sets the journal entry type integer id.
		/// </summary>
		/// <value>The journal entry type integer id.</value>
		public int JournalEntryTypeIntId { get; set; }

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the workpaper reference.
		/// </summary>
		/// <value>The workpaper reference.</value>
		public string WorkpaperReference { get; set; }

		/// <summary>
		/// Gets or sets the recurring on rollforward flg.
		/// </summary>
		/// <value>The recurring on rollforward flg.</value>
		public string RecurringOnRollforwardFlg { get; set; }

		/// <summary>
		/// Gets or sets the empty recurring on roll for ward flg.
		/// </summary>
		/// <value>The empty recurring on roll for ward flg.</value>
		public string EmptyRecurringOnRollForwardFlg { get; set; }

		/// <summary>
		/// Gets or sets the reversing on rollforward flg.
		/// </summary>
		/// <value>The reversing on rollforward flg.</value>
		public string ReversingOnRollforwardFlg { get; set; }

		/// <summary>
		/// Gets or sets the note.
		/// </summary>
		/// <value>The note.</value>
		public string Note { get; set; }

		/// <summary>
		/// Gets or sets the period int no.
		/// </summary>
		/// <value>The period int no.</value>
		public short PeriodIntNo { get; set; }

		/// <summary>
		/// Gets or sets the period type integer id.
		/// </summary>
		/// <value>The period type integer id.</value>
		public short PeriodTypeIntId { get; set; }
	}
}
