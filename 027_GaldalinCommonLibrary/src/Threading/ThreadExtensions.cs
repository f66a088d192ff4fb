using Galdalin.CommonLibrary.Tracing;
using System;
using System.Linq;

namespace Galdalin.CommonLibrary.Threading
{
  /// <summary>
  /// Provides methods for extending the <see cref="System.Threading.Thread"/> class.
  /// </summary>
  public static class ThreadExtensions
  {
    /// <summary>
    /// Joins the thread but does not throw exceptions.
    /// </summary>
    /// <remarks>Instead, exceptions are written to <see cref="GaldalinTrace.WriteException(System.Exception)"/>.</remarks>
    public static void JoinSafely(this System.Threading.Thread thread)
    {
      // A null thread is ignored, and an exception from Join is traced instead of being thrown.
      try
      {
        if (thread != null)
          thread.Join();
      }
      catch (Exception ex)
      {
        GaldalinTrace.WriteException(ex);
      }
    }
  }
}
