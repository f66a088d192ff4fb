/*
 * Runs an action on an UltraGrid while painting, layout, row synchronization and summary updates
 * are suspended and a wait cursor is shown, and restores them in finally even if the action
 * throws. Each kind is suspended only if it was not already suspended, so nested calls leave
 * resuming to the outermost one. SuspendFor is the extension-method form and forwards here.
 */
using System;
using System.Collections.Concurrent;
using Infragistics.Win.UltraWinGrid;
using Galdalin.CommonLibrary.CommonUI;

namespace Galdalin.TrialBalance.Import
{
    public static class UltraGridExtensions
    {
        /// <summary>
        /// Only the presence of an entry matters and the Guid value is never read. The stack is
        /// static and shared by every grid.
        /// </summary>
        private static readonly ConcurrentStack<Guid> LayoutSuspendedStack = new ConcurrentStack<Guid>();

        public static void SuspendGridFor(UltraGrid grid, Action<UltraGrid> a)
        {
            if (grid == null) throw new ArgumentNullException("grid");
            if (a == null) throw new ArgumentNullException("a");

            using (new ScopeWaitCursor(grid.FindForm()))
            {
                // Each flag records the state before this call, and the same flag later decides
                // whether this call undoes it.
                var isUpdating = grid.IsUpdating;
                if (!isUpdating) grid.BeginUpdate();
                Guid layoutSuspendedHandle;
                // While any call holds an entry, calls on the same grid or another grid skip both
                // SuspendLayout and ResumeLayout.
                var isLayoutAlreadySuspended = LayoutSuspendedStack.TryPeek(out layoutSuspendedHandle);
                if (!isLayoutAlreadySuspended)
                {
                    LayoutSuspendedStack.Push(Guid.Empty);
                    grid.SuspendLayout();
                }

                var isRowSynchronizationSuspended = grid.RowSynchronizationSuspended;
                if (!isRowSynchronizationSuspended) grid.SuspendRowSynchronization();
                var isSummaryUpdatesSuspended = grid.SummaryUpdatesSuspended;
                if (!isSummaryUpdatesSuspended) grid.SuspendSummaryUpdates();

                try
                {
                    a(grid);
                }
                finally
                {
                    // The grid is resumed in reverse order of suspension, and EndUpdate comes
                    // last.
                    if (!isSummaryUpdatesSuspended) grid.ResumeSummaryUpdates(true);
                    if (!isRowSynchronizationSuspended) grid.ResumeRowSynchronization();
                    if (!isLayoutAlreadySuspended)
                    {
                        grid.ResumeLayout();
                        LayoutSuspendedStack.TryPop(out layoutSuspendedHandle);
                    }

                    if (!isUpdating) grid.EndUpdate();
                }
            }
        }

        public static void SuspendFor(this UltraGrid grid, Action<UltraGrid> a)
        {
            if (grid == null) throw new ArgumentNullException("grid");
            if (a == null) throw new ArgumentNullException("a");

            SuspendGridFor(grid, a);
        }
    }
}
