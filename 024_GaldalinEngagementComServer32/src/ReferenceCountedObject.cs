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

    ~ReferenceCountedObject()
    {
      // Each collected instance gives its server lock back; the last one ends the server.
      ExeComServer.Instance.Unlock();
    }
  }
}
