/*
 * Exception for a full bin; its only constructor takes no arguments and sets a fixed message.
 */
using System;

namespace Galdalin.Engagement.BL.Features.Sync.DataAccessLayer.Exceptions
{
  public class BinIsFullException : Exception
  {
    public BinIsFullException()
      : base("The bin is full.")
    {
    }
  }
}
