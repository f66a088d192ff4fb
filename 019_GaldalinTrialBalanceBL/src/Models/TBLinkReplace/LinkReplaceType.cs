namespace Galdalin.TrialBalance.BL.Models.TBLinkReplace
{
	/// <summary>
	/// Replace only the selected links, or all of them.
	/// </summary>
	public enum LinkReplaceType
	{
		Selected = 0,
		All = 1,
		// Aliases by which 129's replace dialog names the two choices.
		ReplaceSelectedTBLink = Selected,
		ReplaceAllWithSameSectionLinkText = All,
	}
}
