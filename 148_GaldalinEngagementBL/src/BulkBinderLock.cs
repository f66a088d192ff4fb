/*
 * Locks a set of binders by grouping them per file room and taking one ResourceLock per group,
 * keeping every lock it creates so that Dispose releases them all. Callers either pass binders to
 * the constructor and then check BinderLocksSuccessful, or use the parameterless constructor and
 * call LockBinders themselves, usually inside a using block.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galdalin.CommonLibrary;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL
{
    public class BulkBinderLock : IDisposable
    {
        /// <summary>
        /// Holds every ResourceLock created, including one whose lock attempt failed, so that
        /// UnlockBinders disposes each of them.
        /// </summary>
        private readonly List<ResourceLock> _binderLocks;
        /// <summary>
        /// Set only by the locking constructor, so it stays false after the parameterless
        /// constructor.
        /// </summary>
        public bool BinderLocksSuccessful;

        public BulkBinderLock(string computer, IEnumerable<IBinderEntity> binders, string lockOwner, int access = (int)ResourceLockAccess.ReadUpdateDelete, int shareAccess = (int)ResourceLockAccess.ReadUpdateDelete)
        {
            _binderLocks = new List<ResourceLock>();
            BinderLocksSuccessful = LockBinders(computer, binders, lockOwner, access, shareAccess);
        }

        public BulkBinderLock()
        {
            _binderLocks = new List<ResourceLock>();
        }

        public void Dispose()
        {
            UnlockBinders();
        }

        public bool LockBinders(string computer, IEnumerable<IBinderEntity> binders, string lockOwner, int access, int shareAccess)
        {
            // Three binders spread over two file rooms give two entries, so each file room gets
            // one lock call.
            var fileroomBinders = binders.GroupBy(b => (Guid)b.FileRoom.FileRoomGuid)
                                         .ToDictionary(g => g.Key, g => g.Select(b => b.BinderGuid).ToList());

            return LockBinders(computer, fileroomBinders, lockOwner, access, shareAccess);
        }

        public bool LockBinders(string computer, Dictionary<Guid, List<BinderGuid>> fileroomBinders, string lockOwner, int access, int shareAccess)
        {
            foreach (var binders in fileroomBinders)
            {
                var locker = new ResourceLock();
                // The lock is added before it is tried, so it is still disposed if the attempt
                // fails.
                _binderLocks.Add(locker);

                var guids = binders.Value.Select(b => (Guid)b).ToList();
                if (!locker.LockBinders(computer, binders.Key, guids, lockOwner, access, shareAccess))
                {
                    // Stops at the first failing file room, and locks from earlier file rooms stay
                    // held until Dispose; an empty dictionary returns true.
                    return false;
                }
            }

            return true;
        }

        private void UnlockBinders()
        {
            foreach (var binderLock in _binderLocks)
            {
                binderLock.Dispose();
            }
            // After clearing, a second Dispose finds nothing left to release.
            _binderLocks.Clear();
        }
    }
}
