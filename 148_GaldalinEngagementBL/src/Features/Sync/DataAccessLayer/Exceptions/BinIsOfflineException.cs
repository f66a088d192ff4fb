/*
 * Exception for a bin that is offline, raised with a fixed message and no arguments.
 */
using System;

namespace Galdalin.Engagement.BL.Features.Sync.DataAccessLayer.Exceptions
{
  public class BinIsOfflineException : Exception
  {
    public BinIsOfflineException()
      : base("The bin is offline.")
    {
    }
  }
}
