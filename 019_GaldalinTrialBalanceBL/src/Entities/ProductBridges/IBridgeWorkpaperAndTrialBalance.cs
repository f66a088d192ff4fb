/*
 * Produces an IHostWorkpaperEntity in one of two ways: from a workpaper entity, or from a file
 * room GUID and a trial balance GUID.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Entities.ProductBridges
{
  public interface IBridgeWorkpaperAndTrialBalance
  {
    IHostWorkpaperEntity From(IWorkpaperEntity workpaper);

    IHostWorkpaperEntity GetWorkpaperHost(
      FileRoomGuid fileRoomGuid,
      TrialBalanceGuid trialBalanceGuid);
  }
}
