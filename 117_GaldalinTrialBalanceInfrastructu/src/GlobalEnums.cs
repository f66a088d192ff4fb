using PostSharp.Aspects;
using PostSharp.Aspects.Configuration;
using PostSharp.Aspects.Dependencies;
using PostSharp.Extensibility;

namespace Galdalin.TrialBalance.Infrastructure
{
  public class GlobalEnums
  {
    /// <summary>
    /// Values are not contiguous; con_MsgSuccess is 99 and is kept apart from the others.
    /// </summary>
    public enum EnumMessageResult
    {
      con_MsgNone = 0,
      con_MsgCancel = 2,
      con_MsgBreak = 3,
      con_MsgRetry = 4,
      con_MsgSuccess = 99,
    }
  }
}
