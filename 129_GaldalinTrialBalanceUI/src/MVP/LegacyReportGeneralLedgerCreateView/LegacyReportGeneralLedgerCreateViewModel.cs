/*
 * Holds the dialog's editable state: a bindable list of journal columns, a cancel flag and the
 * chosen journal type. It starts out cancelled, with type -1 and an empty list. Note that its
 * cancel default is the opposite of the result object's.
 */
using Galdalin.TrialBalance.Infrastructure;
using System.ComponentModel;
using System.Diagnostics;

namespace Galdalin.TrialBalance.UI.MVP.LegacyReportGeneralLedgerCreateView
{
	public class LegacyReportGeneralLedgerCreateViewModel
	{
		#region Private ivars

		/// <summary>
		/// Hides the backing fields in the debugger, leaving only the properties shown.
		/// </summary>
		[DebuggerBrowsable( DebuggerBrowsableState.Never )]
		private BindingList<ColumnViewModel> _journalEntryColumns;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _wasCanceled;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _journalEntryType;

		#endregion

		#region Construction

		public LegacyReportGeneralLedgerCreateViewModel()
		{
			WasCanceled = true;
			JournalEntryType = -1;
			// The list starts empty rather than null, so binding to it works before any columns
			// are loaded.
			JournalEntryColumns = new BindingList<ColumnViewModel>();
		}

		#endregion

		#region Public Properties

		public BindingList<ColumnViewModel> JournalEntryColumns
		{
			get { return _journalEntryColumns; }
			set { _journalEntryColumns = value; }
		}

		public bool WasCanceled
		{
			get { return _wasCanceled; }
			set { _wasCanceled = value; }
		}

		public int JournalEntryType
		{
			get { return _journalEntryType; }
			set { _journalEntryType = value; }
		}

		#endregion
	}
}
