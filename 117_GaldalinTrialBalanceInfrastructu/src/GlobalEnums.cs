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
      // Answers that 019's quick link checks name and that the tree numbers nowhere: each takes a number that collides
      // with no other.
      Yes = 100,
      No = 101,
      Continue = 102,
      NoRewriting = 103,
      RevertToOrignalValue = 104,
      // Aliases by which 019 names the answers above.
      Cancel = con_MsgCancel,
      Retry = con_MsgRetry,
      OK = con_MsgSuccess,
      enmMessageResult_None = con_MsgNone,
      enmMessageResult_Cancel = con_MsgCancel,
      enmMessageResult_Break = con_MsgBreak,
      enmMessageResult_Ok = con_MsgSuccess,
      EnumMessage_No = No,
      // Alias by which 129's error forms name the break answer.
      Break = con_MsgBreak,
      // Aliases by which 037 names the cancel and break answers of a quick link check.
      Canceled = con_MsgCancel,
      Stop = con_MsgBreak,
    }
  }
}
