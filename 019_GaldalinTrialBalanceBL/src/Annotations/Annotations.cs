// The NotNull annotation of 019's own copy of the JetBrains annotations (src/Annotations), which its other attributes
// carry; that file of the copy is not in the tree.
using System;

namespace Galdalin.TrialBalance.BL.Annotations
{
  /// <summary>
  /// Indicates that the marked parameter, field, or property is <b>not</b> null.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property
                  | AttributeTargets.Method | AttributeTargets.Event | AttributeTargets.Delegate)]
  public sealed class NotNullAttribute : Attribute
  {
  }
}
