/*
 * Enumerations for code-inspection annotation attributes: one assertion condition kind, plus three
 * flag sets describing collection access, how a symbol is implicitly used, and which targets that
 * use covers. Flag members combine with bitwise OR.
 */
using System;

namespace Galdalin.TrialBalance.Data.Annotations
{
    /// <summary>
    /// ReSharper annotations to help it inspect VB6 interop code:
    /// https://www.jetbrains.com/help/resharper/Reference__Code_Annotation_Attributes.html
    /// https://github.com/JetBrains/resharper-unity/blob/master/resharper/resharper-unity/src/Src/CodeAnnotations/JetBrainsAnnotations.cs
    /// </summary>
    public enum AssertionConditionType
    {
        IS_TRUE = 0,
        IS_FALSE = 1,
        IS_NULL = 2,
        IS_NOT_NULL = 3
    }

    [Flags]
    public enum CollectionAccessType
    {
        None = 0,
        Read = 1,
        ModifyExistingContent = 2,
        /// <summary>
        /// Equals 6, which is ModifyExistingContent (2) plus the 4 bit, so a test for the
        /// ModifyExistingContent bit also matches this value.
        /// </summary>
        UpdatedContent = 6
    }

    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Evaluates to 1 | 2 | 4 = 7.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8,
    }

    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1,
        Members = 2,
        WithMembers = Itself | Members,
    }
}
