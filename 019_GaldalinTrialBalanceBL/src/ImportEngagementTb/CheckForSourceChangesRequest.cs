/*
 * Holds the inputs for a check of whether a source trial balance has changed since it was imported
 * into a destination binder. The check covers the destination binder and trial balance, the source
 * client, binder, workpaper and trial balance, the optional current and prior period source
 * columns, and an integer window handle. Each value sits in a private field behind a plain get/set
 * property with no validation. ToString joins all nine into one labelled line.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.UpgradeHelpers.WinAPI;
namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
    public class CheckForSourceChangesRequest {
		private Galdalin.TrialBalance.Infrastructure.BinderGuid destinationBinderGuid;

		private Galdalin.TrialBalance.Infrastructure.TrialBalanceGuid destinationTrialBalanceGuid;

		private Galdalin.TrialBalance.Infrastructure.ClientGuid sourceClientGuid;

		private Galdalin.TrialBalance.Infrastructure.BinderGuid sourceBinderGuid;

		private Galdalin.TrialBalance.Infrastructure.WorkpaperGuid sourceWorkpaperGuid;

		private Galdalin.TrialBalance.Infrastructure.TrialBalanceGuid sourceTrialBalanceGuid;

		/// <summary>
		/// Null means no current period source column was given; a set value is passed through as
		/// is.
		/// </summary>
		private int? sourceCurrentPeriodColumnId;

		/// <summary>
		/// Null means no prior period source column was given, kept apart from the current period
		/// column.
		/// </summary>
		private int? sourcePriorPeriodColumnId;

		/// <summary>
		/// Stored as a plain int, so any value is accepted, zero included.
		/// </summary>
		private int windowHandle;

		public Galdalin.TrialBalance.Infrastructure.BinderGuid DestinationBinderGuid {
			get {
				return destinationBinderGuid;
			}
			set {
				destinationBinderGuid = value;
			}
		}

		public Galdalin.TrialBalance.Infrastructure.TrialBalanceGuid DestinationTrialBalanceGuid {
			get {
				return destinationTrialBalanceGuid;
			}
			set {
				destinationTrialBalanceGuid = value;
			}
		}

		public Galdalin.TrialBalance.Infrastructure.ClientGuid SourceClientGuid {
			get {
				return sourceClientGuid;
			}
			set {
				sourceClientGuid = value;
			}
		}

		public Galdalin.TrialBalance.Infrastructure.BinderGuid SourceBinderGuid {
			get {
				return sourceBinderGuid;
			}
			set {
				sourceBinderGuid = value;
			}
		}

		public Galdalin.TrialBalance.Infrastructure.WorkpaperGuid SourceWorkpaperGuid {
			get {
				return sourceWorkpaperGuid;
			}
			set {
				sourceWorkpaperGuid = value;
			}
		}

		public Galdalin.TrialBalance.Infrastructure.TrialBalanceGuid SourceTrialBalanceGuid {
			get {
				return sourceTrialBalanceGuid;
			}
			set {
				sourceTrialBalanceGuid = value;
			}
		}

		public int? SourceCurrentPeriodColumnId {
			get {
				return sourceCurrentPeriodColumnId;
			}
			set {
				sourceCurrentPeriodColumnId = value;
			}
		}

		public int? SourcePriorPeriodColumnId {
			get {
				return sourcePriorPeriodColumnId;
			}
			set {
				sourcePriorPeriodColumnId = value;
			}
		}

		public int WindowHandle {
			get {
				return windowHandle;
			}
			set {
				windowHandle = value;
			}
		}

		/// <summary>
		/// Writes the labelled values in declaration order, destinations first and then sources. A
		/// null column id prints as an empty string, so an unset column shows as
		/// "SourceCurrentPeriodColumnId: ," in the text.
		/// </summary>
		public override string ToString() {
			return string.Format("DestinationBinderGuid: {0}, DestinationTrialBalanceGuid: {1}, SourceClientGuid: {2}, SourceBinderGuid: {3}, SourceWorkpaperGuid: {4}, SourceTrialBalanceGuid: {5}, SourceCurrentPeriodColumnId: {6}, SourcePriorPeriodColumnId: {7}, WindowHandle: {8}", DestinationBinderGuid, DestinationTrialBalanceGuid, SourceClientGuid, SourceBinderGuid, SourceWorkpaperGuid, SourceTrialBalanceGuid, SourceCurrentPeriodColumnId, SourcePriorPeriodColumnId, WindowHandle);
		}
	}
}
