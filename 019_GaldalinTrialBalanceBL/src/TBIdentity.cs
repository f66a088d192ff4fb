/*
 * Stores a trial balance's name, integer id and bin string as freely settable properties, with no
 * checks on the values assigned.
 */
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL;

[Log(AttributeExclude = true, AttributeInherit = true, AttributePriority = -99)]
public class TBIdentity
{
	private string _tbName = string.Empty;

	/// <summary>
	/// Stays -1 until a caller sets TbId.
	/// </summary>
	private int _tbId = -1;

	private string _tbBin = string.Empty;

	public string tbName
	{
		get
		{
			return _tbName;
		}
		set
		{
			_tbName = value;
		}
	}

	public int TbId
	{
		get
		{
			return _tbId;
		}
		set
		{
			_tbId = value;
		}
	}

	public string TbBin
	{
		get
		{
			return _tbBin;
		}
		set
		{
			_tbBin = value;
		}
	}
}
