namespace Galdalin.TrialBalance.Import.Annotations
{
  /// <summary>
  /// Specify what is considered used implicitly when marked
  /// with an implicit use attribute.
  /// </summary>
  [System.Flags]
  public enum ImplicitUseKindFlags
  {
    /// <summary>
    /// Declared before its members but valued 1 | 2 | 4 = 7, so Default already covers
    /// fixed-signature instantiation.
    /// </summary>
    Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

    /// <summary>
    /// Only entity marked with attribute considered used.
    /// </summary>
    Access = 1,

    /// <summary>
    /// Indicates implicit assignment to a member.
    /// </summary>
    Assign = 2,

    /// <summary>
    /// Indicates implicit instantiation of a type with fixed constructor signature.
    /// That means any unused constructor parameters won't be reported as such.
    /// </summary>
    InstantiatedWithFixedConstructorSignature = 4,

    /// <summary>
    /// Indicates implicit instantiation of a type.
    /// </summary>
    InstantiatedNoFixedConstructorSignature = 8
  }
}
