/*
 * Target flags in which Default equals Itself (1) and WithMembers is 1 | 2 = 3.
 */
using System;

namespace Galdalin.Engagement.UI.Annotations
{
	[Flags]
	public enum ImplicitUseTargetFlags
	{
		Default = Itself,
		Itself = 1,
		Members = 2,
		WithMembers = Itself | Members
	}
}
