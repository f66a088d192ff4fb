using System;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Diagnostics;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Entities
{
    /// <summary>
    /// Null workpaper to represent a non-existent workpaper
    /// </summary>
     
    class NullWorkpaperEntity : IWorkpaperEntity, EntityLists.ILazyEntity
    {
        /// <summary>
        /// Backing field for WorkpaperGuid; only the constructors assign it, through the private
        /// setter, so the value stays fixed after creation.
        /// </summary>
        private WorkpaperGuid _workpaperGuid;

        /// <summary>
        /// Ctor
        /// </summary>
         public NullWorkpaperEntity()
        {
            // The parameterless form stands for a workpaper with no identity at all, so its guid
            // is WorkpaperGuid.Empty.
            WorkpaperGuid = (WorkpaperGuid)Guid.Empty;
        }

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="workpaperGuid">guid</param>
         public NullWorkpaperEntity(WorkpaperGuid workpaperGuid)
        {
            // Keeps the caller's guid so a missing workpaper can still be reported by the id that
            // was asked for, while every other member returns empty or false.
            WorkpaperGuid = workpaperGuid;
        }

        /// <summary>
        /// binder
        /// </summary>
         public IBinderEntity Binder => new NullBinderEntity();

        /// <summary>
        /// guid
        /// </summary>
         public WorkpaperGuid WorkpaperGuid
        {
            // This is the only member whose value can differ between instances; the rest are
            // constants.
            get { return _workpaperGuid; }
            private set { _workpaperGuid = value; }
        }

        /// <summary>
        /// binder guid
        /// </summary>
         public BinderGuid BinderGuid => (BinderGuid)Guid.Empty;

        /// <summary>
        /// Index
        /// </summary>
         public string Index => string.Empty;

        /// <summary>
        /// Name
        /// </summary>
         public string Name => string.Empty;

        /// <summary>
        /// Workpaper type
        /// </summary>
         public WorkpaperType WorkpaperType => WorkpaperType.None;

        /// <summary>
        /// True if it is the trial balance
        /// </summary>
         public bool IsTrialBalance => false;

        /// <summary>
        /// True if it is a L/S report
        /// </summary>
         public bool IsLSReport => false;

        /// <summary>
        /// True if it is a Trial Balance Workpaper type
        /// </summary>
         public bool IsKTWorkpaper => false;

        /// <summary>
        /// path
        /// </summary>
         public string FilePath => string.Empty;

        /// <summary>
        /// Preparer 
        /// </summary>
         public string Preparer => string.Empty;

        /// <summary>
        /// Prepared Date
        /// </summary>
         public string PreparedDate => string.Empty;

        /// <summary>
        /// Reviewer
        /// </summary>
         public string Reviewer => string.Empty;

        /// <summary>
        /// Review Date
        /// </summary>
         public string ReviewDate => string.Empty;

        /// <summary>
        /// True if it is in the trash
        /// </summary>
         public bool IsTrash => false;

        /// <summary>
        /// True if it is a conflict
        /// </summary>
         public bool IsConflict => false;

        /// <summary>
        /// True wp is in trash or conflict folder
        /// </summary>
         public bool IsInTrashOrConflict => false;

        /// <summary>
        /// Is it locked?
        /// </summary>
         public bool IsLocked => false;

        /// <summary>
        /// True if it id readonly
        /// </summary>
         public bool IsReadOnly => false;

        /// <summary>
        /// True if it is frozen
        /// </summary>
         public bool IsFrozen => false;

        /// <summary>
        /// True if it is published for external review
        /// </summary>
         public bool IsPublished => false;

        /// <summary>
        /// Alternate workpaper guid
        /// </summary>
         public AlternateWorkpaperGuid AlternateWorkpaperGuid => (AlternateWorkpaperGuid)Guid.Empty;

        /// <summary>
        /// trial balance guid
        /// </summary>
         public TrialBalanceGuid TrialBalanceGuid => (TrialBalanceGuid)Guid.Empty;

        /// <summary>
        /// True if the user emptied the trash of their workpaper wiuthout restoring or releasing it
        /// </summary>
         public bool IsEmptiedFromTrash => false;

     
         /// <summary>
         /// Freeze and unfreeze requests are accepted and ignored, so a caller can send them
         /// without first checking for a real workpaper.
         /// </summary>
         public void Handle(Requests.FreezeUnFreezeRequest request)
        {
        }
    }
}
