/*
 * Pairs two Guid keys with a sync date that may be null.
 */
using System;

namespace Galdalin.Engagement.Data.DataModels.WmBin
{
  public class LastSyncDateDataModel
  {
    public Guid BinderGuid { get; set; }
    public Guid FileRoomGuid { get; set; }
    public Nullable<DateTime> LastSyncDate { get; set; }
  }
}
