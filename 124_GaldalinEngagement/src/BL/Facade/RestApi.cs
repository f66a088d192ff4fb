/*
 * Registers a COM-visible class under a fixed ProgId and GUID that implements IRestApi. Its single
 * PostRequest method takes and returns arrays of KeyValueStringPair and is recorded by the
 * PostSharp Log aspect.
 */
using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Diagnostics.Recording;

using System.Runtime.InteropServices;
using System.ServiceModel;

using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Exceptions;

namespace Galdalin.Engagement.BL.Facade
{
  [ProgId("Galdalin.Engagement.BL.Facade.RestApi")]
  [GuidAttribute("9B54C267-E7F7-4E97-9F48-13DC6EC7521D")]
  [ComVisible(true)]
  public class RestApi : IRestApi
  {
    [Log]
    public KeyValueStringPair[] PostRequest(KeyValueStringPair[] request)
    {
      return null;
    }
  }
}
