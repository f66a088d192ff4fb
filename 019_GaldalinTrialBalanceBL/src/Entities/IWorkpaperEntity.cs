/*
 * Describes a workpaper in a binder. It gives the workpaper, binder, alternate and trial balance
 * GUIDs, its index, name, type and file path, its preparer and reviewer, and its state flags. Its
 * only action is a freeze or unfreeze request.
 */
using Galdalin.TrialBalance.BL.EntityLists;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.Entities
{
  public interface IWorkpaperEntity : ILazyEntity
  {
    IBinderEntity Binder { get; }

    WorkpaperGuid WorkpaperGuid { get; }

    BinderGuid BinderGuid { get; }

    string Index { get; }

    string Name { get; }

    WorkpaperType WorkpaperType { get; }

    /// <summary>
    /// These three flags sit beside WorkpaperType as separate properties.
    /// </summary>
    bool IsTrialBalance { get; }

    bool IsLSReport { get; }

    bool IsKTWorkpaper { get; }

    string FilePath { get; }

    string Preparer { get; }

    /// <summary>
    /// The prepared and review dates are strings, not DateTime values.
    /// </summary>
    string PreparedDate { get; }

    string Reviewer { get; }

    string ReviewDate { get; }

    bool IsTrash { get; }

    bool IsConflict { get; }

    bool IsInTrashOrConflict { get; }

    bool IsLocked { get; }

    bool IsReadOnly { get; }

    bool IsFrozen { get; }

    bool IsPublished { get; }

    /// <summary>
    /// Carries the same GUID types that IHostWorkpaperEntity and ISubsidiaryEntity use.
    /// </summary>
    AlternateWorkpaperGuid AlternateWorkpaperGuid { get; }

    TrialBalanceGuid TrialBalanceGuid { get; }

    bool IsEmptiedFromTrash { get; }

    void Handle(FreezeUnFreezeRequest request);
  }
}
