using System;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Queries;

namespace Galdalin.TrialBalance.Commands.Office.Queries
{
    /// <summary>
    /// Represents the EngagementDataQueryExcel class.
    /// </summary>
    public static class EngagementDataQueryExcel
    {
        /// <summary>
        /// Determines whether the workpaper is frozen.
        /// </summary>
        /// <param name="commandContext">Command context.</param>
        /// <returns>True if the workpaper is frozen, otherwise false.</returns>
        public static bool IsWorkpaperFrozen(ICommandContextExcel commandContext)
        {
            using (new FunctionTimer())
            {
                // The frozen flag is read live on every call and is never stored in the state
                // cache, unlike the other queries here.
                return commandContext.IsWorkpaper && commandContext.Workpaper.IsFrozen;
            }
        }

        /// <summary>
        /// Determines if it is the current editor.
        /// </summary>
        /// <param name="commandContext">Command Context</param>
        /// <returns>Returns if it is the current editor.</returns>
        public static bool IsCurrentEditor(ICommandContextExcel commandContext)
        {
            using (new FunctionTimer())
            {
                if (!commandContext.IsWorkpaper)
                {
                    return false;
                }

                // Check state cache
                string val = StateCacheMgr.Instance.GetDocState(commandContext.BinderGuid, commandContext.WorkpaperGuid, nameof(IsCurrentEditor));
                // An empty string from the cache means nothing is stored yet for this document and
                // key, so the value is read from the workpaper and stored as "True" or "False".
                if (val == string.Empty)
                {
                    // Being the current editor is taken to mean the workpaper is not open
                    // read-only.
                    bool res = !commandContext.Workpaper.IsReadOnly;
                    StateCacheMgr.Instance.SetDocState(commandContext.BinderGuid, commandContext.WorkpaperGuid, nameof(IsCurrentEditor), res.ToString());
                    return res;
                }
                else
                {
                    // A cached value that does not parse as a boolean leaves res false, so an
                    // unreadable entry reads as not the editor.
                    bool.TryParse(val, out bool res);
                    return res;
                }
            }
        }

        /// <summary>
        /// Determines whether the binder is finalized.
        /// </summary>
        /// <param name="commandContext">Command context.</param>
        /// <returns>True if the binder is finalized.</returns>
        public static bool IsBinderFinalized(ICommandContextExcel commandContext)
        {
            using (new FunctionTimer())
            {
                if (!commandContext.IsWorkpaper)
                {
                    return false;
                }

                // Check state cache
                string val = StateCacheMgr.Instance.GetBinderState(commandContext.BinderGuid, nameof(IsBinderFinalized));
                // This value is cached per binder, not per document, so every workpaper in the
                // same binder shares one answer.
                if (val == string.Empty)
                {
                    bool res = commandContext.Binder.IsFinalized;
                    StateCacheMgr.Instance.SetBinderState(commandContext.BinderGuid, nameof(IsBinderFinalized), res.ToString());
                    return res;
                }
                else
                {
                    bool.TryParse(val, out bool res);
                    return res;
                }
            }
        }

        /// <summary>
        /// Determines if commandContext's binder contains any trial balance workpaper that is not in trash and is not a conflicting document.
        /// </summary>
        /// <param name="commandContext">Command context.</param>
        /// <returns>True is trial balance is in binder, otherwise false.</returns>
        public static bool IsTbInBinder(ICommandContextExcel commandContext)
        {
            using (new FunctionTimer())
            {
                bool result = false;

                if (commandContext.IsWorkpaper)
                {
                    // Check state cache
                    string val = StateCacheMgr.Instance.GetBinderState(commandContext.BinderGuid, nameof(IsTbInBinder));
                    // Only a true result is trusted from the cache; a cached "False" is recomputed
                    // every time, so a trial balance added later is found without clearing the
                    // cache.
                    if (val == string.Empty || val == Boolean.FalseString)
                    {
                        // The binder is scanned only when the cache holds nothing or "False"; once
                        // "True" is stored, the scan is skipped until the entry changes.
                        result = commandContext.Binder.HasTrialBalanceNotInTrashOrConflict();
                        StateCacheMgr.Instance.SetBinderState(commandContext.BinderGuid, nameof(IsTbInBinder), result.ToString());
                    }
                    else
                    {
                        // Reaching this branch means the cached text is neither empty nor "False",
                        // so any unparsable text gives false here and is not stored again.
                        bool.TryParse(val, out result);
                    }
                }

                // When the context is not a workpaper, the cache is never touched and false is
                // returned.
                return result;
            }
        }

        /// <summary>
        /// Determines whether the workpaper is locked.
        /// </summary>
        /// <param name="commandContext">Command context.</param>
        /// <returns>True if the workpaper is locked, otherwise false.</returns>
        public static bool IsWorkpaperLock(ICommandContextExcel commandContext)
        {
            using (new FunctionTimer())
            {
                if (!commandContext.IsWorkpaper)
                {
                    return false;
                }

                // Check state cache
                string val = StateCacheMgr.Instance.GetDocState(commandContext.BinderGuid, commandContext.WorkpaperGuid, nameof(IsWorkpaperLock));
                // Lock state is cached per document, keyed by both the binder and the workpaper
                // guid.
                if (val == string.Empty)
                {
                    bool res = commandContext.Workpaper.IsLocked;
                    StateCacheMgr.Instance.SetDocState(commandContext.BinderGuid, commandContext.WorkpaperGuid, nameof(IsWorkpaperLock), res.ToString());
                    return res;
                }
                else
                {
                    bool.TryParse(val, out bool res);
                    return res;
                }
            }
        }

        /// <summary>
        /// Determines whether the workpaper contains a conflict.
        /// </summary>
        /// <param name="commandContext">Command context.</param>
        /// <returns>True if the conflict is in a workpaper, otherwise false.</returns>
        public static bool IsWorkpaperContainConflict(ICommandContextExcel commandContext)
        {
            using (new FunctionTimer())
            {
                if (!commandContext.IsWorkpaper)
                {
                    return false;
                }

                // Check state cache
                string val = StateCacheMgr.Instance.GetDocState(commandContext.BinderGuid, commandContext.WorkpaperGuid, nameof(IsWorkpaperContainConflict));
                // A conflict flag stored here stays the same until the cache entry for this
                // document is replaced.
                if (val == string.Empty)
                {
                    bool res = commandContext.Workpaper.IsConflict;
                    StateCacheMgr.Instance.SetDocState(commandContext.BinderGuid, commandContext.WorkpaperGuid, nameof(IsWorkpaperContainConflict), res.ToString());
                    return res;
                }
                else
                {
                    bool.TryParse(val, out bool res);
                    return res;
                }
            }
        }

        /// <summary>
        /// Determines whether the workpaper is a published document.
        /// </summary>
        /// <param name="commandContext">Command context.</param>
        /// <returns>True if the workpaper is published, otherwise false.</returns>
        public static bool IsPublishedDocument(ICommandContextExcel commandContext)
        {
            using (new FunctionTimer())
            {
                if (!commandContext.IsWorkpaper)
                {
                    return false;
                }

                // Check state cache
                string val = StateCacheMgr.Instance.GetDocState(commandContext.BinderGuid, commandContext.WorkpaperGuid, nameof(IsPublishedDocument));
                if (val == string.Empty)
                {
                    bool res = commandContext.Workpaper.IsPublished;
                    StateCacheMgr.Instance.SetDocState(commandContext.BinderGuid, commandContext.WorkpaperGuid, nameof(IsPublishedDocument), res.ToString());
                    return res;
                }
                else
                {
                    bool.TryParse(val, out bool res);
                    return res;
                }
            }
        }

        /// <summary>
        /// Determines whether the workpaper is in the trash.
        /// </summary>
        /// <param name="commandContext">Command context.</param>
        /// <returns>True if the workpaper is in the trash, otherwise false.</returns>
        public static bool IsWorkpaperInTrash(ICommandContextExcel commandContext)
        {
            using (new FunctionTimer())
            {
                if (!commandContext.IsWorkpaper)
                {
                    return false;
                }

                // Check state cache
                string val = StateCacheMgr.Instance.GetDocState(commandContext.BinderGuid, commandContext.WorkpaperGuid, nameof(IsWorkpaperInTrash));
                // Trash state is cached per document, so it keeps the stored answer until the
                // cache entry for this document is replaced.
                if (val == string.Empty)
                {
                    bool res = commandContext.Workpaper.IsTrash;
                    StateCacheMgr.Instance.SetDocState(commandContext.BinderGuid, commandContext.WorkpaperGuid, nameof(IsWorkpaperInTrash), res.ToString());
                    return res;
                }
                else
                {
                    bool.TryParse(val, out bool res);
                    return res;
                }
            }
        }

        /// <summary>
        /// Determines whether the user have no right to freeze.
        /// </summary>
        /// <param name="commandContext">Command context.</param>
        /// <returns>True if the user do not have right to freeze, otherwise false.</returns>
        public static bool IsRestrictedRightFreeze(ICommandContextExcel commandContext)
        {
            using (new FunctionTimer())
            {
                if (!commandContext.IsWorkpaper)
                {
                    return false;
                }

                bool result = false;

                // Check state cache
                string val = StateCacheMgr.Instance.GetBinderState(commandContext.BinderGuid, nameof(IsRestrictedRightFreeze));
                // The freeze right is cached per binder; the stored value is the negated right, so
                // "True" means the user lacks the right.
                if (val == string.Empty)
                {
                    // The result stays false unless the query reports no freeze right.
                    if (!BinderEntityQueries.GetUserFreezeRight(commandContext.BinderGuid))
                    {
                        result = true;
                    }

                    StateCacheMgr.Instance.SetBinderState(commandContext.BinderGuid, nameof(IsRestrictedRightFreeze), result.ToString());
                }
                else
                {
                    bool.TryParse(val, out result);
                }

                return result;
            }
        }

        /// <summary>
        /// Determines whether the user have no right to unfreeze.
        /// </summary>
        /// <param name="commandContext">Command context.</param>
        /// <returns>True if the user do not have right to unfreeze, otherwise false.</returns>
        public static bool IsRestrictedRightUnFreeze(ICommandContextExcel commandContext)
        {
            using (new FunctionTimer())
            {
                if (!commandContext.IsWorkpaper)
                {
                    return false;
                }

                // Check state cache
                string val = StateCacheMgr.Instance.GetBinderState(commandContext.BinderGuid, nameof(IsRestrictedRightUnFreeze));
                if (val == string.Empty)
                {
                    // As with freeze, the stored value is inverted: true means the unfreeze right
                    // is missing.
                    bool res = !BinderEntityQueries.GetUserUnFreezeRight(commandContext.BinderGuid);
                    StateCacheMgr.Instance.SetBinderState(commandContext.BinderGuid, nameof(IsRestrictedRightUnFreeze), res.ToString());
                    return res;
                }
                else
                {
                    bool.TryParse(val, out bool res);
                    return res;
                }
            }
        }

        /// <summary>
        /// Determines whether the user has a trial balance license.
        /// </summary>
        /// <param name="commandContext">Command context.</param>
        /// <returns>True if the user has a trial balance license, otherwise false.</returns>
        public static bool HasFensatiaLicense(ICommandContextExcel commandContext)
        {
            using (new FunctionTimer())
            {
                if (!commandContext.IsWorkpaper)
                {
                    return false;
                }

                // Check state cache
                string val = StateCacheMgr.Instance.GetBinderState(commandContext.BinderGuid, nameof(HasFensatiaLicense));
                // The licence check does not depend on the binder, yet the answer is stored under
                // the binder key, so each binder holds its own copy.
                if (val == string.Empty)
                {
                    bool res = LicenseEntityQueries.HasTBLicense();
                    StateCacheMgr.Instance.SetBinderState(commandContext.BinderGuid, nameof(HasFensatiaLicense), res.ToString());
                    return res;
                }
                else
                {
                    bool.TryParse(val, out bool res);
                    return res;
                }
            }
        }

        /// <summary>
        /// Determines if commandContext's binder contains any write up trial balance workpaper that is not in trash and is not a conflicting document.
        /// </summary>
        /// <param name="commandContext">Command context.</param>
        /// <returns>True is write up trial balance is in binder, otherwise false.</returns>
        public static bool IsWUTbInBinder(ICommandContextExcel commandContext)
        {
            using (new FunctionTimer())
            {
                if (!commandContext.IsWorkpaper)
                {
                    return false;
                }

                // Check state cache
                string val = StateCacheMgr.Instance.GetBinderState(commandContext.BinderGuid, nameof(IsWUTbInBinder));

                // Unlike IsTbInBinder, a cached "False" is returned as is here, so a write-up
                // trial balance added later is not seen until the entry changes.
                if (val == string.Empty)
                {
                    bool result = commandContext.Binder.HasWriteUpTrialBalanceNotInTrashOrConflict();
                    StateCacheMgr.Instance.SetBinderState(commandContext.BinderGuid, nameof(IsWUTbInBinder), result.ToString());
                    return result;
                }
                else
                {
                    bool.TryParse(val, out bool result);
                    return result;
                }
            }
        }

        /// <summary>
        /// Determines whether the binder and workpape guids are valid.
        /// </summary>
        /// <param name="commandContext">Command context.</param>
        /// <returns>True is workpapers and binder are valid, otherwise false.</returns>
        public static bool HasValidBinderAndWorkpaperGuid(ICommandContextExcel commandContext)
        {
            using (new FunctionTimer())
            {
                // Both guids must be valid; this check does not require the context to be a
                // workpaper.
                return commandContext.BinderGuid.IsValid && commandContext.WorkpaperGuid.IsValid;
            }
        }
    }
}
