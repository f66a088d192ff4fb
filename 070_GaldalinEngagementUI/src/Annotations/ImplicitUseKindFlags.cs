/*
 * Bit flags for kinds of implicit use; Default combines Access, Assign and fixed-signature
 * instantiation, 1 | 2 | 4 = 7, and leaves out the value 8.
 */
using System;

namespace Galdalin.Engagement.UI.Annotations
{
	[Flags]
	public enum ImplicitUseKindFlags
	{
		Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
		Access = 1,
		Assign = 2,
		InstantiatedWithFixedConstructorSignature = 4,

		InstantiatedNoFixedConstructorSignature = 8
	}
}
