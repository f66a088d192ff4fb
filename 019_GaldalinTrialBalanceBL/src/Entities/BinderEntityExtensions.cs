/*
 * Finds trial balance workpapers in a binder and turns them into trial balance entities. Each
 * query starts from binder.Workpapers and drops workpapers emptied from trash. Kinds are filtered
 * through the classification helpers in WorkpaperEntityExtensions, and the lookup methods convert
 * their match with GetAsTrialBalance. A null binder yields null, an empty list or false rather
 * than an exception, so callers can chain these calls on a binder that may be missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.TrialBalance.BL.Entities
{
    public static class BinderEntityExtensions
    {
        /// <summary>
        /// Trial balances in trash or conflict are skipped, and the rest are ordered by Index with
        /// Name breaking ties. For example, with Index values 2, 1 and 1, where the two at index 1
        /// are named "B" and "A", the one named "A" is returned. A binder with no trial balance
        /// workpapers gives null.
        /// </summary>
        public static ITrialBalanceEntity GetFirstTrialBalance(this IBinderEntity binder)
        {
            if (binder == null)
            {
                return null;
            }

            return binder.GetTrialBalanceWorkpapers()
                .Where(tb => !tb.IsInTrashOrConflict)
                .Select(tb => tb.GetAsTrialBalance())
                .OrderBy(tb => tb.Index)
                .ThenBy(tb => tb.Name)
                .FirstOrDefault();
        }

        /// <summary>
        /// Unlike GetFirstTrialBalance, this lookup and the other GetTrialBalance overloads do not
        /// exclude workpapers in trash or conflict. When no workpaper matches, FirstOrDefault gives
        /// null, and GetAsTrialBalance turns that into a null result instead of throwing.
        /// </summary>
        public static ITrialBalanceEntity GetTrialBalance(this IBinderEntity binder, Infrastructure.WorkpaperGuid workpaperGuid)
        {
            if (binder == null)
            {
                return null;
            }

            return binder.GetTrialBalanceWorkpapers().FirstOrDefault(t => t.WorkpaperGuid == workpaperGuid)
                .GetAsTrialBalance();
        }

        public static ITrialBalanceEntity GetTrialBalance(this IBinderEntity binder, Infrastructure.TrialBalanceGuid trialBalanceGuid)
        {
            if (binder == null)
            {
                return null;
            }

            return binder.GetTrialBalanceWorkpapers()
                .FirstOrDefault(t => t.TrialBalanceGuid == trialBalanceGuid)
                .GetAsTrialBalance();
        }

        public static ITrialBalanceEntity GetTrialBalance(this IBinderEntity binder, Infrastructure.AlternateWorkpaperGuid alternateWorkpaperGuid)
        {
            if (binder == null)
            {
                return null;
            }

            return binder.GetTrialBalanceWorkpapers()
                .FirstOrDefault(t => t.AlternateWorkpaperGuid == alternateWorkpaperGuid)
                .GetAsTrialBalance();
        }

        /// <summary>
        /// Names are compared ordinally, ignoring case, so "tb1" matches "TB1". If several
        /// workpapers match, the first in Workpapers order wins.
        /// </summary>
        public static ITrialBalanceEntity GetTrialBalance(this IBinderEntity binder, string name)
        {
            if (binder == null)
            {
                return null;
            }
            return binder.GetTrialBalanceWorkpapers()
                .FirstOrDefault(t => string.Compare(t.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                .GetAsTrialBalance();
        }

        /// <summary>
        /// ToList builds a new list on every call, so callers may change it without touching the
        /// binder's Workpapers. IsTrialBalance is a flag on the workpaper, separate from the
        /// WorkpaperType mapping used by the consolidated and write-up filters.
        /// </summary>
        public static List<IWorkpaperEntity> GetTrialBalanceWorkpapers(this IBinderEntity binder)
        {
            if (binder == null)
            {
                return new List<IWorkpaperEntity>();
            }
            return binder.Workpapers.Where(w => w.IsTrialBalance && !w.IsEmptiedFromTrash).ToList();
        }

        public static List<IWorkpaperEntity> GetConsolidatedTrialBalanceWorkpapers(this IBinderEntity binder)
        {
            if (binder == null)
            {
                return new List<IWorkpaperEntity>();
            }

            return binder.Workpapers.Where(w => w.IsConsolidatedTrialBalance() && !w.IsEmptiedFromTrash).ToList();
        }

        public static List<IWorkpaperEntity> GetWriteUpTrialBalanceWorkpapers(this IBinderEntity binder)
        {
            if (binder == null)
            {
                return new List<IWorkpaperEntity>();
            }

            return binder.Workpapers.Where(w => w.IsWriteUpTrialBalance() && !w.IsEmptiedFromTrash).ToList();
        }

        /// <summary>
        /// Only consolidated trial balances are excluded, so standard, write-up, fund and any other
        /// workpapers flagged IsTrialBalance remain.
        /// </summary>
        public static List<IWorkpaperEntity> GetNonConsolidatedTrialBalanceWorkpapers(this IBinderEntity binder)
        {
            if (binder == null)
            {
                return new List<IWorkpaperEntity>();
            }

            return binder.Workpapers.Where(w => w.IsTrialBalance && !w.IsConsolidatedTrialBalance() && !w.IsEmptiedFromTrash).ToList();
        }

        /// <summary>
        /// The Has methods use Any, so they stop at the first match and build no list. They also
        /// require that the workpaper is not in trash or conflict, which the list methods above do
        /// not check.
        /// </summary>
        public static bool HasTrialBalanceNotInTrashOrConflict(this IBinderEntity binder)
        {
            if (binder == null)
            {
                return false;
            }

            return binder.Workpapers.Any(w => w.IsTrialBalance && !w.IsEmptiedFromTrash && !w.IsInTrashOrConflict);
        }

        public static bool HasConsolidatedTrialBalanceNotInTrashOrConflict(this IBinderEntity binder)
        {
            if (binder == null)
            {
                return false;
            }

            return binder.Workpapers.Any(w => w.IsConsolidatedTrialBalance() && !w.IsEmptiedFromTrash && !w.IsInTrashOrConflict);
        }

        public static bool HasFundTrialBalanceNotInTrashOrConflict(this IBinderEntity binder)
        {
            if (binder == null)
            {
                return false;
            }

            return binder.Workpapers.Any(w => w.IsFundTrialBalance() && !w.IsEmptiedFromTrash && !w.IsInTrashOrConflict);
        }

        public static bool HasWriteUpTrialBalanceNotInTrashOrConflict(this IBinderEntity binder)
        {
            if (binder == null)
            {
                return false;
            }

            return binder.Workpapers.Any(w => w.IsWriteUpTrialBalance() && !w.IsEmptiedFromTrash && !w.IsInTrashOrConflict);
        }

        public static bool HasNonConsolidatedTrialBalanceNotInTrashOrConflict(this IBinderEntity binder)
        {
            if (binder == null)
            {
                return false;
            }

            return binder.Workpapers.Any(w => w.IsTrialBalance && !w.IsConsolidatedTrialBalance() && !w.IsEmptiedFromTrash && !w.IsInTrashOrConflict);
        }
    }
}
