/*
 * Exception for a binder that has no bin; its parameterless constructor supplies a fixed message.
 */
using System;

namespace Galdalin.Engagement.BL.Features.Sync.DataAccessLayer.Exceptions
{
  public class NoBinAssociatedWithBinderException : Exception
  {
    public NoBinAssociatedWithBinderException()
      : base("There is no bin associated with the binder.")
    {
    }
  }
}
