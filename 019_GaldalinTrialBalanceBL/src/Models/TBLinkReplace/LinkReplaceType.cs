namespace Galdalin.TrialBalance.BL.Models.TBLinkReplace
{
	/// <summary>
	/// Replace only the selected links, or all of them.
	/// </summary>
	public enum LinkReplaceType
	{
		Selected = 0,
		All = 1,
	}
}
