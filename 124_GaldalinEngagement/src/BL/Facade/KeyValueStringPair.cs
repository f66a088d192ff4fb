/*
 * Defines a COM-visible pair of strings, used as the element type of the arrays passed to and from
 * the REST facade; both properties are plain read/write storage with no validation, so either may
 * be null.
 */
using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Diagnostics.Recording;

using System.Runtime.InteropServices;
using System.ServiceModel;

using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Exceptions;

namespace Galdalin.Engagement.BL.Facade
{
  [ProgId("Galdalin.Engagement.BL.Facade.KeyValueStringPair")]
  [GuidAttribute("71F13C79-AA8B-433A-BA25-45EC4BCA5038")]
  [ComVisible(true)]
  [Log]
  public class KeyValueStringPair
  {
    private string _key;
    private string _value;

    public string Key
    {
      get { return _key; }
      set { _key = value; }
    }
    public string Value
    {
      get { return _value; }
      set { _value = value; }
    }
  }
}
