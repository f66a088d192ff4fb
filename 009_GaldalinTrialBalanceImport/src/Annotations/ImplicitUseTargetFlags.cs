using System;

namespace Galdalin.TrialBalance.Import.Annotations
{
  /// <summary>
  /// Specify what is considered used implicitly 
  /// when marked with an implicit use attribute.
  /// </summary>
  [Flags]
  public enum ImplicitUseTargetFlags
  {
    /// <summary>
    /// Equals Itself (1), so Default and Itself cannot be told apart when tested as flags.
    /// </summary>
    Default = Itself,
    Itself = 1,

    /// <summary>Members of entity marked with attribute are considered used.</summary>
    Members = 2,

    /// <summary> Entity marked with attribute and all its members considered used.</summary>
    WithMembers = Itself | Members
  }
}
