namespace Galdalin.TrialBalance.BL.Annotations
{
    /// <summary>
    /// Flags enum: values combine bitwise, so each member is a distinct power of two.
    /// </summary>
    [System.Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default combines the bits 1, 2 and 4, giving 7; InstantiatedNoFixedConstructorSignature
        /// (8) is left out.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        Access = 1,  // means the member is accessed from the code
        Assign = 2,  // means the member is assigned to
        InstantiatedWithFixedConstructorSignature = 4,    // means the type is instantiated with a fixed constructor signature
        InstantiatedNoFixedConstructorSignature = 8,      // means the type is instantiated with a dynamic constructor signature
    };
}
