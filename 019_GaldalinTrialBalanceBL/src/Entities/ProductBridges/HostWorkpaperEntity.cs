/*
 * Holds one workpaper's details as a read-only value object. The constructor assigns each of its
 * twelve arguments to the matching property. Every setter is private, so the values cannot change
 * after construction.
 */
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.Entities.ProductBridges
{
    /// <summary>
    /// Represents an entity in the Host Workpaper table.
    /// </summary>
    public class HostWorkpaperEntity : IHostWorkpaperEntity
    {
        /// <summary>
        /// No argument is checked or derived. Nulls, and flags that disagree (for example
        /// IsInTrashOrConflict false while IsTrash is true), are stored exactly as given.
        /// </summary>
        public HostWorkpaperEntity(AlternateWorkpaperGuid alternateWorkpaperGuid, IBinderEntity binder, BinderGuid binderGuid, string filePath, string index, bool isConflict, bool isInTrashOrConflict, bool isReadOnly, bool isTrash, string name, WorkpaperGuid workpaperGuid, WorkpaperType workpaperType)
        {
            this.AlternateWorkpaperGuid = alternateWorkpaperGuid;
            this.Binder = binder;
            this.BinderGuid = binderGuid;
            this.FilePath = filePath;
            this.Index = index;
            this.IsConflict = isConflict;
            this.IsInTrashOrConflict = isInTrashOrConflict;
            this.IsReadOnly = isReadOnly;
            this.IsTrash = isTrash;
            this.Name = name;
            this.WorkpaperGuid = workpaperGuid;
            this.WorkpaperType = workpaperType;
        }

        public BinderGuid BinderGuid { get; private set; }
        public string Index { get; private set; }
        public string Name { get; private set; }
        /// <summary>
        /// Binder and BinderGuid are assigned separately, so nothing here ensures they refer to the
        /// same binder.
        /// </summary>
        public IBinderEntity Binder { get; private set; }
        public WorkpaperGuid WorkpaperGuid { get; private set; }
        public AlternateWorkpaperGuid AlternateWorkpaperGuid { get; private set; }
        public bool IsTrash { get; private set; }
        public bool IsConflict { get; private set; }
        public bool IsInTrashOrConflict { get; private set; }
        public bool IsReadOnly { get; private set; }
        public WorkpaperType WorkpaperType { get; private set; }
        /// <summary>
        /// FilePath and Index are kept exactly as passed, with no trimming or path normalization.
        /// </summary>
        public string FilePath { get; private set; }
    }
}
