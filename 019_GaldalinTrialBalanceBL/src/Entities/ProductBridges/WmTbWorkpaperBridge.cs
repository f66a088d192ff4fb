/*
 * Finds the workpaper that belongs to a trial balance and converts it into a host workpaper
 * entity. GetWorkpaperHost checks the requested file room against the logged-in one from Context.
 * It then scans each binder's workpapers in order and passes the first match to From.
 */
using System;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Entities.ProductBridges
{
  public class WmTbWorkpaperBridge : IBridgeWorkpaperAndTrialBalance
  {
    public WmTbWorkpaperBridge()
    {
    }

    /// <summary>
    /// Passes twelve workpaper values to the HostWorkpaperEntity constructor by position, so this
    /// argument order must match its parameter order.
    /// </summary>
    public IHostWorkpaperEntity From(IWorkpaperEntity workpaper)
    {
      return new HostWorkpaperEntity(workpaper.AlternateWorkpaperGuid, workpaper.Binder, workpaper.BinderGuid, 
                                     workpaper.FilePath, workpaper.Index, workpaper.IsConflict, workpaper.IsInTrashOrConflict,
                                     workpaper.IsReadOnly, workpaper.IsTrash, workpaper.Name, workpaper.WorkpaperGuid,
                                     workpaper.WorkpaperType);
    }

    public IHostWorkpaperEntity GetWorkpaperHost(FileRoomGuid fileRoomGuid, TrialBalanceGuid trialBalanceGuid)
    {
      // The using block disposes the context on every exit, including the early return and the
      // throw.
      using( IContext context = Context.Instance )
      {
        ILocalFileRoomEntity fileRoom = context.LoggedInLocalFileRoom;

        // Only the logged-in file room is searched, and any other GUID throws instead of returning
        // null.
        if( fileRoomGuid != fileRoom.LocalFileRoomGuid )
        {
          throw new ArgumentOutOfRangeException("fileRoomGuid");
        }

        foreach( IBinderEntity binder in fileRoom.Binders )
        {
          foreach( IWorkpaperEntity workpaper in binder.Workpapers )
          {
            if( workpaper.TrialBalanceGuid == trialBalanceGuid )
            {
              return this.From(workpaper);
            }
          }
        }
      }
      // Reached when no workpaper in any binder has the trial balance GUID.
      return null;
    }
  }
}
