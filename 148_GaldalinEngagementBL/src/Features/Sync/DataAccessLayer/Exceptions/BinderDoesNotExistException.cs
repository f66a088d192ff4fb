/*
 * Exception for a missing binder, created without arguments and carrying a fixed message.
 */
using System;

namespace Galdalin.Engagement.BL.Features.Sync.DataAccessLayer.Exceptions
{
  public class BinderDoesNotExistException : Exception
  {
    public BinderDoesNotExistException()
      : base("The binder does not exist.")
    {
    }
  }
}
