/*
 * Supplies an IWorkpaperEntity that keeps only a workpaper identifier. Every other member returns
 * an empty string, false, null, an empty Guid, an empty list or a fixed default, and requests are
 * ignored.
 */
using Galdalin.CommonLibrary.Bus;
using Galdalin.CommonLibrary.Exceptions;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.Data.DataModels;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Entities
{
    internal class NullWorkpaperEntity : IWorkpaperEntity, IComparable
    {
        public NullWorkpaperEntity()
        {
            this.WorkpaperGuid = (WorkpaperGuid)Guid.Empty;
        }

        public NullWorkpaperEntity(WorkpaperGuid workpaperGuid)
        {
            this.WorkpaperGuid = workpaperGuid;
        }

        public WorkpaperGuid WorkpaperGuid { get; private set; }

        /// <summary>
        /// Each read builds a new NullBinderEntity, so two reads never share a reference.
        /// </summary>
        public IBinderEntity Binder => new NullBinderEntity();

        public WorkpaperDataModels DataModel => new WorkpaperDataModels();

        public ITabEntity Tab => null;

        public string Index => string.Empty;

        public string Name => string.Empty;

        public WorkpaperType WorkpaperType => WorkpaperType.Undefined;

        public string FilePath => string.Empty;

        public bool IsTrash => false;

        public bool IsConflict => false;

        public bool IsInTrashOrConflict => false;

        public bool IsLocked => false;

        public bool IsFrozen => false;

        public bool IsPublished => false;

        public IStaffEntity CheckedOutBy => null;

        public ILocalFileRoomEntity CheckedOutByFileRoom => null;

        public AlternateWorkpaperGuid AlternateWorkpaperId => (AlternateWorkpaperGuid)Guid.Empty;

        public TrialBalanceGuid TrialBalanceId => (TrialBalanceGuid)Guid.Empty;

        public DateTime? ModifiedDate => null;

        /// <summary>
        /// Unlike the false and empty members, roll-forward defaults to inclusion.
        /// </summary>
        public RollForward RollForward => RollForward.IncludeInRollForward;

        public string ReplaceFileWith => null;

        public bool IsEmptiedFromTrash => false;

        /// <summary>
        /// Each get returns a fresh list, so anything added is lost on the next read. Notes and
        /// Signoffs behave the same way.
        /// </summary>
        public List<IWorkpaperHistoryEntity> History => new List<IWorkpaperHistoryEntity>();

        public List<IWorkpaperNoteEntity> Notes => new List<IWorkpaperNoteEntity>();

        public List<IWorkpaperSignOffEntity> Signoffs => new List<IWorkpaperSignOffEntity>();

        /// <summary>
        /// Any request, whatever its runtime type, is accepted and dropped with no effect.
        /// </summary>
        public void Handle(dynamic request)
        {
        }

        /// <summary>
        /// Returning zero reports equality with any argument, including null or an unrelated type.
        /// </summary>
        public int CompareTo(object obj)
        {
            return 0;
        }
    }
}
