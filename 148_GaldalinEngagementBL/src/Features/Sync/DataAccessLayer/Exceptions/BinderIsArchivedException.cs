/*
 * Exception for an archived binder, created without arguments and carrying a fixed message.
 */
using System;

namespace Galdalin.Engagement.BL.Features.Sync.DataAccessLayer.Exceptions
{
  public class BinderIsArchivedException : Exception
  {
    public BinderIsArchivedException()
      : base("The binder is archived.")
    {
    }
  }
}
