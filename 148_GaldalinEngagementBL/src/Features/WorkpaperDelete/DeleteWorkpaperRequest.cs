/*
 * Carries the inputs for deleting one workpaper: which file room, binder and paper to delete, the
 * calling machine, whether the deletion is central, and who performs it.
 */
using System;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.WorkpaperDelete
{
  public class DeleteWorkpaperRequest
  {
    public bool IsCentral { get; set; }
    public String MachineName { get; set; }
    public FileRoomGuid FileRoomGuid { get; set; }
    public BinderGuid BinderGuid { get; set; }
    public WorkpaperGuid WorkpaperGuid { get; set; }
    public IStaffEntity ModifiedBy { get; set; }
  }
}
