/*
 * Carries the dialog outcome back to the caller. By default it is not cancelled, and the journal
 * entry type id is -1.
 */
using System.Diagnostics.CodeAnalysis;
using DevExpress.Data.Filtering;

namespace Galdalin.TrialBalance.UI.MVP.LegacyReportGeneralLedgerCreateView
{
	public class LegacyReportGeneralLedgerCreateResult
	{
		#region Private ivars

		private bool _isCancel;
		private int _journalEntryTypeId;

		#endregion

		#region Construction

		public LegacyReportGeneralLedgerCreateResult()
		{
			IsCancel = false;
			// The model lists only ids of 2 or more, so -1 never matches a listed column.
			JournalEntryTypeId = -1;
		}

		#endregion

		#region Public Properties

		public bool IsCancel
		{
			get { return _isCancel; }
			set { _isCancel = value; }
		}

		public int JournalEntryTypeId
		{
			get { return _journalEntryTypeId; }
			set { _journalEntryTypeId = value; }
		}

		#endregion
	}
}
