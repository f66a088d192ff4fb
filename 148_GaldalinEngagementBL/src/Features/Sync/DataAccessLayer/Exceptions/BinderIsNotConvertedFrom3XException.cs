/*
 * Exception for a binder not converted from 3.X; its parameterless constructor sets a fixed
 * message.
 */
using System;

namespace Galdalin.Engagement.BL.Features.Sync.DataAccessLayer.Exceptions
{
  public class BinderIsNotConvertedFrom3XException : Exception
  {
    public BinderIsNotConvertedFrom3XException()
      : base("The binder is not converted from 3.X.")
    {
    }
  }
}
