/*
 * Flags naming what an implicit-use mark covers: the target itself, its members, or both.
 */
using System;

namespace Galdalin.TrialBalance.BL.Annotations
{
  [Flags]
  public enum ImplicitUseTargetFlags
  {
    Default      = Itself,
    Itself       = 1,
    Members      = 2,
    WithMembers  = Itself | Members
  }
}
