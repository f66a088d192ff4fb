/*
 * Exception for an invalid bin database name, with a fixed message and no constructor arguments.
 */
using System;

namespace Galdalin.Engagement.BL.Features.Sync.DataAccessLayer.Exceptions
{
  public class InvalidBinDatabaseNameException : Exception
  {
    public InvalidBinDatabaseNameException()
      : base("The bin database name is invalid.")
    {
    }
  }
}
