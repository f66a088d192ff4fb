namespace Galdalin.TrialBalance.UI.Annotations
{
	using System;

	/// <summary>
	/// Bit flags, so kinds combine with the bitwise OR operator; each member must stay a distinct
	/// power of two.
	/// </summary>
	[Flags]
	public enum ImplicitUseKindFlags
	{
		/// <summary>
		/// Default combines Access, Assign and fixed-signature instantiation, giving the value 7.
		/// </summary>
		Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

		/// <summary> Only entity marked with attribute considered used. </summary>
		Access = 1,

		/// <summary> Indicates implicit assignment to a member. </summary>
		Assign = 2,

		/// <summary> 
		/// Indicates implicit instantiation of a type with fixed constructor signature.
		/// That means any unused constructor parameters won't be reported as such.
		/// </summary>
		InstantiatedWithFixedConstructorSignature = 4,

		/// <summary> Indicates implicit instantiation of a type. </summary>
		InstantiatedNoFixedConstructorSignature = 8
	}

	/// <summary>
	/// Bit flags; WithMembers is the union of Itself and Members, giving the value 3.
	/// </summary>
	[Flags]
	public enum ImplicitUseTargetFlags
	{
		/// <summary>
		/// Default refers to Itself, so both evaluate to 1.
		/// </summary>
		Default = Itself,
		Itself = 1,

		/// <summary> Members of entity marked with attribute are considered used. </summary>
		Members = 2,

		/// <summary> Entity marked with attribute and all its members considered used. </summary>
		WithMembers = Itself | Members
	}
}
