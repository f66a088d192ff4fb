using System.Runtime.InteropServices;

namespace Galdalin.Engagement.ComServer32
{
  /// <summary>
  /// Hidden from COM; only the derived classes are exposed.
  /// </summary>
  [ComVisible(false)]
  public class ReferenceCountedObject
  {
    public ReferenceCountedObject()
    {
      // Every construction takes one server lock.
      ExeComServer.Instance.Lock();
    }
  }
}
