/*
 * The workpaper members a trial balance needs from its host: binder and workpaper identity, index,
 * name, type, file path and trash, conflict and read-only state. IWorkpaperEntity declares each of
 * these members without inheriting this interface.
 */
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.Entities.ProductBridges
{
  public interface IHostWorkpaperEntity
  {
    BinderGuid BinderGuid { get; }

    string Index { get; }

    string Name { get; }

    IBinderEntity Binder { get; }

    WorkpaperGuid WorkpaperGuid { get; }

    AlternateWorkpaperGuid AlternateWorkpaperGuid { get; }

    bool IsTrash { get; }

    bool IsConflict { get; }

    bool IsInTrashOrConflict { get; }

    bool IsReadOnly { get; }

    WorkpaperType WorkpaperType { get; }

    string FilePath { get; }
  }
}
