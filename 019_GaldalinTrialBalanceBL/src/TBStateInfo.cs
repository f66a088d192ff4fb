/*
 * Groups a location value, a process value and a binder GUID string in public fields, with no
 * checks on what is stored.
 */
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL;

[Log(AttributeExclude = true, AttributeInherit = true, AttributePriority = -99)]
public class TBStateInfo
{
	public TBLocation eTBLocation;

	public TBProcess eTBProcess;

	public string binderGuid = string.Empty;
}
