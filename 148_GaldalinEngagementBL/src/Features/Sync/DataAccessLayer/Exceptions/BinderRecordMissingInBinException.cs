/*
 * Exception for a binder record absent from its bin; the parameterless constructor sets a fixed
 * message.
 */
using System;

namespace Galdalin.Engagement.BL.Features.Sync.DataAccessLayer.Exceptions
{
  public class BinderRecordMissingInBinException : Exception
  {
    public BinderRecordMissingInBinException()
      : base("The binder record is missing from the bin.")
    {
    }
  }
}
