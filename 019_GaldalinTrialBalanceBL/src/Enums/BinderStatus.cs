/*
 * Three binder states numbered 0, 1 and 2 in order, so Inprogress is the default value.
 */
namespace Galdalin.TrialBalance.BL.Enums
{
  public enum BinderStatus
  {
    Inprogress,
    SignedOff,
    Archived,
  }
}
