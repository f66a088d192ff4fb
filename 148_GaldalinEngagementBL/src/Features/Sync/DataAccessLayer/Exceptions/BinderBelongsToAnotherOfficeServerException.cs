/*
 * Exception for a binder owned by another office server; its parameterless constructor sets a
 * fixed message.
 */
using System;

namespace Galdalin.Engagement.BL.Features.Sync.DataAccessLayer.Exceptions
{
  public class BinderBelongsToAnotherOfficeServerException : Exception
  {
    public BinderBelongsToAnotherOfficeServerException()
      : base("The binder belongs to another office server.")
    {
    }
  }
}
